/*
 * Runs live distance measurement for the sensor form, either as an Ethernet stream owned by the
 * SensorCollection singleton or as the measure thread of the current serial sensor. Starting locks
 * the settings controls, writes parameters, subscribes the form's handlers, sizes the profile and
 * launches the thread; stopping unsubscribes, unlocks controls, can reload saved data and
 * recomputes statistics. Handlers never touch controls directly: they store values in shared
 * fields (lastMeasure, values, ccnt, currentSpeedInThread, currentSpeedRealInThread, range) or
 * capture them, then queue UI work with BeginInvoke. The remaining handlers detach the sensor on
 * port changes, zoom the graph, import and export the profile, and save known sensor sets to
 * addons.xml.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;
using System.Xml;
using System.IO;
using Core.Structure;
using Scanner;


namespace LannoVel
{
    public partial class SensorForm3 : Form
    {
        /// <summary>
        /// Settings controls are locked and parameters written only when a serial sensor is
        /// connected, but the Ethernet stream starts either way. Each call adds the five
        /// SensorCollection handlers with +=, so they should be removed before the next start or
        /// every event will fire them more than once.
        /// </summary>
        private void startStreamEth()
        {
            if (SensorCollection.Instance.currentSensor != null && SensorCollection.Instance.currentSensor.isConnected)
            {
                groupBox5.Enabled = false;
                checkBox3.Enabled = false;
                bInvert.Enabled = false;
                groupBox.Enabled = false;
                groupBox4.Enabled = false;
                groupBox6.Enabled = false;
                tlbCAN.Enabled = false;
                tlbAnalog.Enabled = false;
                writeAllParams();
            }

            // The Ethernet text box must hold an integer. An ID of 0 is shown as no sensor
            // detected, and the SN handler later falls back to this stored ID when the packet
            // reports 0.
            SensorCollection.Instance.sensorID = Int32.Parse(textEthernet.Text.Trim());
            if (SensorCollection.Instance.sensorID != 0)
                statusLbl.Text = "Current sensor: " + Convert.ToString(SensorCollection.Instance.sensorID) + ". Waiting UDP packet...";
            else
                statusLbl.Text = "Current sensor: Not detected. Waiting UDP packet...";

            // Queued rather than called, so clearProfileSafe runs on the UI thread only after this
            // click handler has returned.
            this.BeginInvoke(new InvokeDelegate(clearProfileSafe));

            measureCountLbl.Text = "-";
            // isWriteThread is handed to the thread here, and the stop paths use the same flag to
            // decide whether to reload data with LoadSpecial.
            SensorCollection.Instance.setMeasThr(isWriteThread);
            SensorCollection.Instance.sensorMeasureThread += new SensorCollection.SensorMeasureThread(SensorCollection_sensorMeasureThread);
            SensorCollection.Instance.sensorMeasureThreadTime += new SensorCollection.SensorMeasureThreadTime(SensorCollection_sensorMeasureThreadTime);
            SensorCollection.Instance.sensorMeasureThreadTimeR += new SensorCollection.SensorMeasureThreadTimeR(SensorCollection_sensorMeasureThreadTimeR);
            SensorCollection.Instance.sensorMeasureThreadStop += new SensorCollection.SensorMeasureThreadStop(SensorCollection_sensorMeasureThreadStop);
            SensorCollection.Instance.sensorMeasureThreadSN += new SensorCollection.SensorMeasureThreadSN(SensorCollection_sensorMeasureThreadSN);
            // Capacity comes from the text box and must parse as an unsigned integer. It is
            // applied before the thread receives the profile.
            profile.setCapacity(uint.Parse(capacityText.Text.Trim()));
            SensorCollection.Instance.startEthernetMeasureThread(profile);
            startMeasureThreadBtn.Text = LanguagePack.RFLanguage.Instance.sensor_lang.MeasureStreamStop;
            clearStats();
        }

        /// <summary>
        /// A single button toggles streaming. When the Ethernet box is ticked, only the Ethernet
        /// stream is started or stopped. Otherwise there are three cases for the serial sensor:
        /// disconnected (clean up), running (stop) and idle (start).
        /// </summary>
        private void startMeasureThreadBtn_Click(object sender, EventArgs e)
        {
            currentMeasureLbl.Visible = false;

            if (checkEthernet.Checked)
            {
                if (!SensorCollection.Instance.isInEthernetMeasureThreadNow())
                {
                    startStreamEth();
                }
                else
                {
                    stopStreamEth();
                }
                return;
            }

            if (SensorCollection.Instance.currentSensor == null)
                return;

            // This runs only with a non-null sensor because of the early return above, so in
            // practice it is the disconnected case. It removes every handler and restores the
            // controls without calling scanMeasureStop. Removing a freshly created delegate works
            // because delegate removal matches the target object and the method.
            if (SensorCollection.Instance.currentSensor == null || !SensorCollection.Instance.currentSensor.isConnected)
            {
                SensorCollection.Instance.currentSensor.setTimeOuts(100);
                checkBox3.Enabled = false;
                startMeasureThreadBtn.Text = LanguagePack.RFLanguage.Instance.sensor_lang.MeasureStream;
                SensorCollection.Instance.currentSensor.sensorMeasureThread -= new Sensor.SensorMeasureThread(currentSensor_sensorMeasureThread);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadStop -= new Sensor.SensorMeasureThreadStop(currentSensor_sensorMeasureThreadStop);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadRepaint -= new Sensor.SensorMeasureThreadRepaint(currentSensor_sensorMeasureThreadRepaint);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadBuffer -= new Sensor.SensorMeasureThreadBuffer(currentSensor_sensorMeasureThreadBuffer);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadTime -= new Sensor.SensorMeasureThreadTime(currentSensor_sensorMeasureThreadTime);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadTimeReal -= new Sensor.SensorMeasureThreadTimeReal(currentSensor_sensorMeasureThreadTimeReal);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadTimeStopVisualisation -= new Sensor.SensorMeasureThreadTimeStopVisualisation(currentSensor_sensorMeasureThreadTimeStopVisualisation);
                groupBox.Enabled = true;
                groupBox4.Enabled = true;
                groupBox6.Enabled = true;
                tlbCAN.Enabled = true;
                tlbAnalog.Enabled = true;
                // A profile with two or fewer points is treated as empty and cleared rather than
                // kept for statistics.
                if (profile.points.Count <= 2)
                    profile.Clear();
                // LoadSpecial is called on each of the 20 iterations, with a one-second sleep
                // after any IOException. If every attempt fails, the UI thread is held for about
                // 20 seconds.
                if (isWriteThread)
                    for (int i = 0; i < 20; i++)
                    {
                        try
                        {
                            profile.LoadSpecial();
                        }
                        catch (IOException)
                        {
                            Thread.Sleep(1000);
                        }
                    }

                calculateStats();
                return;
            }

            // The running case stops the scan first and restores the idle timeout of 100 before
            // removing all seven handlers, so events that arrive during shutdown still find their
            // handlers.
            if (SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
            {
                SensorCollection.Instance.currentSensor.scanMeasureStop();
                SensorCollection.Instance.currentSensor.setTimeOuts(100);
                checkBox3.Enabled = true;
                SensorCollection.Instance.currentSensor.sensorMeasureThread -= new Sensor.SensorMeasureThread(currentSensor_sensorMeasureThread);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadStop -= new Sensor.SensorMeasureThreadStop(currentSensor_sensorMeasureThreadStop);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadRepaint -= new Sensor.SensorMeasureThreadRepaint(currentSensor_sensorMeasureThreadRepaint);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadBuffer -= new Sensor.SensorMeasureThreadBuffer(currentSensor_sensorMeasureThreadBuffer);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadTime -= new Sensor.SensorMeasureThreadTime(currentSensor_sensorMeasureThreadTime);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadTimeReal -= new Sensor.SensorMeasureThreadTimeReal(currentSensor_sensorMeasureThreadTimeReal);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadTimeStopVisualisation -= new Sensor.SensorMeasureThreadTimeStopVisualisation(currentSensor_sensorMeasureThreadTimeStopVisualisation);
                startMeasureThreadBtn.Text = LanguagePack.RFLanguage.Instance.sensor_lang.MeasureStream;
                bInvert.Enabled = true;
                groupBox.Enabled = true;
                groupBox4.Enabled = true;
                groupBox6.Enabled = true;
                tlbCAN.Enabled = true;
                tlbAnalog.Enabled = true;
                if (profile.points.Count <= 2)
                    profile.Clear();
                // This is the same reload as the disconnected case, but with two attempts, so at
                // most about 2 seconds of sleeping.
                if (isWriteThread)
                    for (int i = 0; i < 2; i++)
                    {
                        try
                        {
                            profile.LoadSpecial();
                        }
                        catch (IOException)
                        {
                            Thread.Sleep(1000);
                        }
                    }

                calculateStats();
                // Unlike the disconnected case, this one redraws the graph after the statistics
                // are updated.
                DrawGraph();
            }
            else
            {
                // The idle case writes parameters first so the thread measures with the current
                // settings. refreshTime is reset to 0 for the new run.
                writeAllParams();
                refreshTime = 0;
                // Trigger mode is detected by comparing the combo box text with the localized
                // trigger label, so a change of language pack must keep these two in step.
                if (samplingMode.Text == LanguagePack.RFLanguage.Instance.sensor_lang.CPSMTrigger)
                {
                    currentMeasureLbl.Text = "The sensor is waiting for trigger";
                    currentMeasureLbl.Visible = true;
                    SensorCollection.Instance.currentSensor.isIntTriggerMode = true;
                }
                else
                    SensorCollection.Instance.currentSensor.isIntTriggerMode = false;

                this.BeginInvoke(new InvokeDelegate(clearProfileSafe));

                measureCountLbl.Text = "-";
                SensorCollection.Instance.currentSensor.setMeasThr(isWriteThread);
                // The sensor timeout is 10 while streaming and 100 whenever a stop path runs.
                SensorCollection.Instance.currentSensor.setTimeOuts(10);
                checkBox3.Enabled = false;
                // All seven handlers are attached before startMeasureThread, so events fired as
                // soon as the thread starts are not lost.
                SensorCollection.Instance.currentSensor.sensorMeasureThread += new Sensor.SensorMeasureThread(currentSensor_sensorMeasureThread);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadBuffer += new Sensor.SensorMeasureThreadBuffer(currentSensor_sensorMeasureThreadBuffer);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadTime += new Sensor.SensorMeasureThreadTime(currentSensor_sensorMeasureThreadTime);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadTimeStopVisualisation += new Sensor.SensorMeasureThreadTimeStopVisualisation(currentSensor_sensorMeasureThreadTimeStopVisualisation);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadStop += new Sensor.SensorMeasureThreadStop(currentSensor_sensorMeasureThreadStop);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadTimeReal += new Sensor.SensorMeasureThreadTimeReal(currentSensor_sensorMeasureThreadTimeReal);
                SensorCollection.Instance.currentSensor.sensorMeasureThreadRepaint += new Sensor.SensorMeasureThreadRepaint(currentSensor_sensorMeasureThreadRepaint);
                profile.setCapacity(uint.Parse(capacityText.Text.Trim()));
                SensorCollection.Instance.currentSensor.startMeasureThread(profile);
                startMeasureThreadBtn.Text = LanguagePack.RFLanguage.Instance.sensor_lang.MeasureStreamStop;
                bInvert.Enabled = false;
                groupBox.Enabled = false;
                groupBox4.Enabled = false;
                groupBox6.Enabled = false;
                tlbCAN.Enabled = false;
                tlbAnalog.Enabled = false;
                clearStats();
            }
        }

        public void setNewPoint()
        {
        }

        /// <summary>
        /// Runs on the UI thread, queued by the buffer handler, and reads the shared values and
        /// ccnt fields. Each raw wMeasure is scaled by the device range over 16384: with a raw
        /// value of 8192 and a range of 50, the result is 25 mm. X continues from the last point
        /// plus one, starting at 1 on an empty profile. Any exception is swallowed, so a bad frame
        /// shows nothing.
        /// </summary>
        public void setResBuffer()
        {
            try
            {
                for (int i = 0; i < ccnt; i++)
                {
                    double lastX = 0;

                    // lastX is re-read inside the loop, so points from one buffer get consecutive
                    // X values, for example 11, 12, 13 after a last X of 10.
                    if (profile.points.Count > 0)
                        lastX = profile.points[profile.points.Count - 1].X;

                    if (profile != null)
                        profile.AddPoint(new Point2D((float)lastX + 1, values[i].wMeasure * (float)Scanner.SensorCollection.Instance.currentSensor.ha.wDeviceRange / 16384f, 0));
                    // Only the final value of the buffer is shown in the label. Earlier values are
                    // kept only as graph points.
                    lastMeasure = values[i].wMeasure * (float)Scanner.SensorCollection.Instance.currentSensor.ha.wDeviceRange / 16384f;
                }

                // An empty buffer shows a dash instead of a number.
                if (ccnt == 0)
                    measureLbl.Text = " - " + LanguagePack.RFLanguage.Instance.sensor_lang.mm;
                else
                {
                    // digitCapacity picks between 5 and 2 decimal places. Any other value leaves
                    // the label text unchanged.
                    if (digitCapacity == 5)
                        measureLbl.Text = lastMeasure.ToString(" 0.00000 ") + LanguagePack.RFLanguage.Instance.sensor_lang.mm;
                    if (digitCapacity == 4)
                        measureLbl.Text = lastMeasure.ToString(" 0.0000 ") + LanguagePack.RFLanguage.Instance.sensor_lang.mm;
                    if (digitCapacity == 3)
                        measureLbl.Text = lastMeasure.ToString(" 0.000 ") + LanguagePack.RFLanguage.Instance.sensor_lang.mm;
                    if (digitCapacity == 2)
                        measureLbl.Text = lastMeasure.ToString(" 0.00 ") + LanguagePack.RFLanguage.Instance.sensor_lang.mm;

                }
                measureLbl.Refresh();
                // This only invalidates the graph rather than calling DrawGraph, unlike the
                // single-value path in setRes.
                zedGraph.Invalidate();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Adds lastMeasure as one point at the last X, truncated to an int, plus one. For example,
        /// a last X of 7.9 gives a new X of 8.
        /// </summary>
        public void setRes()
        {
            int lastX = 0;

            try
            {
                if (profile.points.Count > 0)
                {
                    lastX = (int)profile.points[profile.points.Count - 1].X;
                }

                profile.AddPoint(new Point2D(lastX + 1, (float)lastMeasure, 0));

                // The value 191919 is still stored as a point, but the label shows a dash instead
                // of the number.
                if (lastMeasure == 191919d)
                {
                    measureLbl.Text = " - " + LanguagePack.RFLanguage.Instance.sensor_lang.mm;
                }
                else
                {
                    if (digitCapacity == 5)
                        measureLbl.Text = lastMeasure.ToString(" 0.00000 ") + LanguagePack.RFLanguage.Instance.sensor_lang.mm;
                    if (digitCapacity == 4)
                        measureLbl.Text = lastMeasure.ToString(" 0.0000 ") + LanguagePack.RFLanguage.Instance.sensor_lang.mm;
                    if (digitCapacity == 3)
                        measureLbl.Text = lastMeasure.ToString(" 0.000 ") + LanguagePack.RFLanguage.Instance.sensor_lang.mm;
                    if (digitCapacity == 2)
                        measureLbl.Text = lastMeasure.ToString(" 0.00 ") + LanguagePack.RFLanguage.Instance.sensor_lang.mm;
                }

                measureLbl.Refresh();

                DrawGraph();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The trigger message appears only once more than five points exist, which separates a
        /// running trigger stream from the waiting message set at start.
        /// </summary>
        private void setTriggerMode()
        {
            if (samplingMode.Text == LanguagePack.RFLanguage.Instance.sensor_lang.CPSMTrigger && profile.points.Count > 5)
            {
                currentMeasureLbl.Text = "Sensor in trigger mode.";
                currentMeasureLbl.Visible = true;
            }
        }

        private void setSpeedThread()
        {
            // The speed is written over the whole label text, which also removes any frequency
            // suffix added by setSpeedThreadReal.
            measureCountLbl.Text = currentSpeedInThread.ToString(" 0.000 ");
            measureCountLbl.Invalidate();
        }

        private void setSpeedThreadReal()
        {
            // The Contains check appends the frequency only once. It appears again only after
            // setSpeedThread has replaced the text.
            if (!measureCountLbl.Text.Contains("Measurement frequency"))
            {
                measureCountLbl.Text += " Measurement frequency[kHz]: " + currentSpeedRealInThread.ToString(" 0.000 ");
                measureCountLbl.Invalidate();
                statusStrip.Refresh();
            }
        }

        void currentSensor_sensorMeasureThreadTimeStopVisualisation(EventArgs args)
        {
        }

        /// <summary>
        /// The rate goes into a shared field before the update is queued. If a newer event
        /// overwrites the field first, the queued call shows the newer rate.
        /// </summary>
        void currentSensor_sensorMeasureThreadTime(float res, EventArgs args)
        {
            currentSpeedInThread = res;
            this.BeginInvoke(new InvokeDelegate(setSpeedThread));
        }

        void currentSensor_sensorMeasureThreadTimeReal(float res, EventArgs args)
        {
            currentSpeedRealInThread = res;
            this.BeginInvoke(new InvokeDelegate(setSpeedThreadReal));
        }

        /// <summary>
        /// This is the Ethernet counterpart of the serial time handler and updates the same field
        /// and label.
        /// </summary>
        void SensorCollection_sensorMeasureThreadTime(float res, EventArgs args)
        {
            currentSpeedInThread = res;
            this.BeginInvoke(new InvokeDelegate(setSpeedThread));
        }

        void SensorCollection_sensorMeasureThreadTimeR(float res, EventArgs args)
        {
            currentSpeedRealInThread = res;
            this.BeginInvoke(new InvokeDelegate(setSpeedThreadReal));
        }

        /// <summary>
        /// A stop event from the Ethernet thread resets the button and the statistics on the UI
        /// thread. An exception from BeginInvoke, for example after the form has closed, is
        /// ignored.
        /// </summary>
        void SensorCollection_sensorMeasureThreadStop(EventArgs args)
        {
            try
            {
                this.BeginInvoke(new InvokeDelegate(reloadStreamSafety));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Decimal places are chosen automatically only when the user has not picked a value. A
        /// range below 1 gives 5, 1 up to under 10 gives 4, 10 up to under 100 gives 3, and 100 or
        /// more gives 2. Items are indexed as digitCapacity minus 2, so the combo's first four
        /// items must stand for 2 to 5 digits. For example, a range of 50 gives 3 digits and
        /// selects item 1.
        /// </summary>
        private void setDigitCapacity()
        {
            if (dCapacity.Text == "" || dCapacity.SelectedItem == null)
            {
                if (range < 1)
                    digitCapacity = 5;
                else if (range < 10 && range >= 1)
                    digitCapacity = 4;
                else if (range < 100 && range >= 10)
                    digitCapacity = 3;
                else if (range >= 100)
                    digitCapacity = 2;

                dCapacity.SelectedItem = dCapacity.Items[digitCapacity - 2];
            }
        }

        /// <summary>
        /// A reported ID of 0 falls back to the sensorID typed at start. range is assigned on the
        /// calling thread before setDigitCapacity is queued, so the queued call reads the new
        /// range.
        /// </summary>
        void SensorCollection_sensorMeasureThreadSN(int res, ushort range_, EventArgs args)
        {
            this.BeginInvoke(new InvokeDelegate(delegate
            {
                if (res == 0)
                    statusLbl.Text = "Current sensor: " + SensorCollection.Instance.sensorID + " via Ethernet ";
                else
                    statusLbl.Text = "Current sensor: " + res + " via Ethernet ";
            }));
            range = range_;
            this.BeginInvoke(new InvokeDelegate(setDigitCapacity));
        }

        /// <summary>
        /// lastMeasure is assigned inside the queued delegate, not here, so each value and its
        /// setRes call run together on the UI thread and a later event cannot replace the value
        /// before it is displayed.
        /// </summary>
        void SensorCollection_sensorMeasureThread(double res, EventArgs args)
        {
            try
            {
                if (res == 191919d)
                {
                    this.BeginInvoke(new InvokeDelegate(delegate { lastMeasure = 191919d; setRes(); }));
                }
                else
                {
                    this.BeginInvoke(new InvokeDelegate(delegate { lastMeasure = res; setRes(); }));
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This is the serial counterpart of the Ethernet handler. It also queues setTriggerMode
        /// ahead of the value, so the trigger message is checked before each point is added.
        /// </summary>
        private void currentSensor_sensorMeasureThread(double res, EventArgs args)
        {
            try
            {
                this.BeginInvoke(new InvokeDelegate(setTriggerMode));
                if (res == 191919d)
                {
                    this.BeginInvoke(new InvokeDelegate(delegate { lastMeasure = 191919d; setRes(); }));
                }
                else
                {
                    this.BeginInvoke(new InvokeDelegate(delegate { lastMeasure = res; setRes(); }));
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The count and the array are passed to the UI thread together, through the shared values
        /// and ccnt fields, inside one queued delegate.
        /// </summary>
        private void currentSensor_sensorMeasureThreadBuffer(uint cnt, Core.Profiles.Profile.RF60x_STREAM_VALUE[] values_, EventArgs args)
        {
            try
            {
                this.BeginInvoke(new InvokeDelegate(setTriggerMode));
                if (cnt == 0)
                {
                    this.BeginInvoke(new InvokeDelegate(delegate { ccnt = 0; setResBuffer(); }));
                }
                else
                {
                    // Cloning gives the queued delegate its own array, so if the sender refills
                    // slots of values_ afterwards, setResBuffer does not see those changes.
                    Core.Profiles.Profile.RF60x_STREAM_VALUE[] copy = (Core.Profiles.Profile.RF60x_STREAM_VALUE[])values_.Clone();
                    this.BeginInvoke(new InvokeDelegate(delegate { values = copy; ccnt = cnt; setResBuffer(); }));
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only the statistics and the button caption are reset here. The settings controls stay as
        /// they are.
        /// </summary>
        private void reloadStreamSafety()
        {
            calculateStats();
            startMeasureThreadBtn.Text = LanguagePack.RFLanguage.Instance.sensor_lang.MeasureStream;
        }

        private void currentSensor_sensorMeasureThreadStop(EventArgs args)
        {
            try
            {
                this.BeginInvoke(new InvokeDelegate(reloadStreamSafety));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shown when the sensor thread raises its repaint event. The text says the visualization
        /// mode has been changed because the frequency is too high.
        /// </summary>
        private void reloadStreamMethodSafety()
        {
            currentMeasureLbl.Text = "Too big frequency! The visualization mode is changed.";
            currentMeasureLbl.Visible = true;
            currentMeasureLbl.Invalidate();
        }

        private void currentSensor_sensorMeasureThreadRepaint(EventArgs args)
        {
            try
            {
                this.BeginInvoke(new InvokeDelegate(reloadStreamMethodSafety));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// In cyclic mode both the list and the points are emptied before the new capacity is set.
        /// Clearing on the UI thread is queued only while the serial measure thread is running.
        /// </summary>
        private void setCapacity_Click(object sender, EventArgs e)
        {
            if (profile.cyclic)
            {
                profile.list.Clear();
                profile.points.Clear();
            }
            profile.setCapacity(uint.Parse(capacityText.Text.Trim()));

            if (SensorCollection.Instance.currentSensor != null)
                if (SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
                    this.BeginInvoke(new InvokeDelegate(clearProfileSafe));
        }

        private void refreshBtn_Click(object sender, EventArgs e)
        {
            profile.setCyclic();
        }

        /// <summary>
        /// A new COM port always detaches the sensor. Changes to baud rate and address detach it
        /// only when no connection is open.
        /// </summary>
        private void comPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            detach();
        }

        private void baudRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
                if (!SensorCollection.Instance.currentSensor.isConnected)
                    detach();
        }

        private void comAddress_TextChanged(object sender, EventArgs e)
        {
            int adr;
            // Non-numeric text is reset to "1". Setting Text raises this handler again, and that
            // second pass parses and goes on to the detach check.
            if (!int.TryParse(comAddress.Text, out adr))
            {
                comAddress.Text = "1";
            }

            if (SensorCollection.Instance.currentSensor != null)
                if (!SensorCollection.Instance.currentSensor.isConnected)
                    detach();
        }

        /// <summary>
        /// The thread is stopped before the port is closed so that it does not read from a closed
        /// connection. Any Ethernet stream is stopped too. After that, parameters are cleared,
        /// currentSensor is set to null and every measurement control is disabled until the next
        /// identification.
        /// </summary>
        private void detach()
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                if (SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
                    SensorCollection.Instance.currentSensor.scanMeasureStop();

                if (SensorCollection.Instance.currentSensor.isConnected)
                    SensorCollection.Instance.currentSensor.close();
            }

            if(SensorCollection.Instance.isInEthernetMeasureThreadNow())
                stopStreamEth();

            setParametersStructure(null);
            SensorCollection.Instance.currentSensor = null;
            connectBtn.Text = LanguagePack.RFLanguage.Instance.sensor_lang.DeviceIdentification;
            tlbSensorData.Enabled = false;
            groupBox.Enabled = false;
            groupBox4.Enabled = false;
            groupBox6.Enabled = false;
            tlbCAN.Enabled = false;
            tlbAnalog.Enabled = false;
            getSingleMeasureBtn.Enabled = false;
            startMeasureThreadBtn.Enabled = false;
        }

        private void zoomIn_Click(object sender, EventArgs e)
        {

        }

        private void zoomDefault_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each bound moves by a tenth of its own value. X from 0 to 100 becomes 0 to 90, because a
        /// zero minimum never moves, while a minimum of -50 becomes -55 and widens that side.
        /// </summary>
        private void zoomIn_Click_1(object sender, EventArgs e)
        {
            GraphPane pane = zedGraph.GraphPane;

            pane.XAxis.Scale.Min = pane.XAxis.Scale.Min + pane.XAxis.Scale.Min / 10;
            pane.XAxis.Scale.Max = pane.XAxis.Scale.Max - pane.XAxis.Scale.Max / 10;

            pane.YAxis.Scale.Min = pane.YAxis.Scale.Min + pane.YAxis.Scale.Min / 10;
            pane.YAxis.Scale.Max = pane.YAxis.Scale.Max - pane.YAxis.Scale.Max / 10;

            // AxisChange recalculates the axis layout before the invalidate triggers a repaint.
            zedGraph.AxisChange();
            zedGraph.Invalidate();
        }

        private void streamView_Click(object sender, EventArgs e)
        {
            streamView = !streamView;
        }

        private void bImport_Click(object sender, EventArgs e)
        {
            // Import is ignored while the serial thread runs, so the file does not replace the
            // profile the thread is filling.
            if (SensorCollection.Instance.currentSensor != null && SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
                return;
                
            profile.Load();
            if (profile.points.Count > 0)
            {
                DrawGraph();
                // Export and invert become available only after a load that produced at least one
                // point.
                bExport.Enabled = true;
                bInvert.Enabled = true;
            }
        }

        private void bExport_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null && SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
                return;
            
            profile.Save();
        }

        private void bInvert_Click(object sender, EventArgs e)
        {
            // Inversion is blocked during streaming for the same reason as import, then the graph
            // is redrawn.
            if (SensorCollection.Instance.currentSensor != null && SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
                return;

            profile.invertZ();
            DrawGraph();
        }
        private void bStream_Click(object sender, EventArgs e)
        {
            // The caption names the view that the next click will switch to.
            streamView = !streamView;
            if (streamView)
            {
                bStream.Text = "Full view";
            }
            else
            {
                bStream.Text = "Stream view";
            }
        }

        private void SensorForm3_MaximizedBoundsChanged(object sender, EventArgs e)
        {
        }

        private void SensorForm3_RegionChanged(object sender, EventArgs e)
        {
        }

        private void SensorForm3_Resize(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// A set is built from the connected sensor's serial number, port, speed and address and is
        /// added only if no entry matches all fields. rs_ is compared but left as the constructor
        /// sets it. The set list is opened whenever a sensor exists, even if it is not connected.
        /// </summary>
        private void addCurrentSensorSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                if (SensorCollection.Instance.currentSensor.isConnected)
                {
                    RF603Set set = new RF603Set();
                    set.name = SensorCollection.Instance.currentSensor.ha.wDeviceSerial + " " + SensorCollection.Instance.currentSensor.port + "-" + SensorCollection.Instance.currentSensor.speed.ToString() + "-" + SensorCollection.Instance.currentSensor.address.ToString();
                    set.port = SensorCollection.Instance.currentSensor.port;
                    set.speed = SensorCollection.Instance.currentSensor.speed;
                    set.address = SensorCollection.Instance.currentSensor.address;
                    bool isSetFind = false;

                    foreach (RF603Set v in setList)
                    {
                        if (v.rs_ == set.rs_ && v.name == set.name && v.port == set.port && v.address == set.address && v.speed == set.speed)
                            isSetFind = true;
                    }

                    if (!isSetFind)
                    {
                        setList.Add(set);
                        saveSetList();
                    }
                }

                openSetList();
            }
        }

        /// <summary>
        /// If the file is missing, it is first created with an empty LannoVels root. The second
        /// writer then overwrites the whole file with one RF603Set element per list entry, so the
        /// file always mirrors setList, and rs_ is not written.
        /// </summary>
        private void saveSetList()
        {
            if (!File.Exists("addons.xml"))
            {
                File.Create("addons.xml").Dispose();

                using (XmlWriter writer = XmlWriter.Create("addons.xml"))
                {
                    writer.WriteStartElement("LannoVels");
                    writer.WriteEndElement();
                }

            }

            using (XmlWriter writer = XmlWriter.Create("addons.xml"))
            {
                writer.WriteStartElement("LannoVels");

                foreach (RF603Set v in setList)
                {
                    writer.WriteStartElement("RF603Set");
                    writer.WriteAttributeString("name", v.name);
                    writer.WriteAttributeString("port", v.port);
                    writer.WriteAttributeString("speed", v.speed.ToString());
                    writer.WriteAttributeString("address", v.address.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
    }
}
