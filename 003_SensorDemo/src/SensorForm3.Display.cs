/*
 * Keeps the form's sensor panel in step with the current sensor and the live measurement profile.
 * Events from the sensor collection and the profile are passed to the UI thread with BeginInvoke.
 * drawGraphSafety then rescales the ZedGraph axes and refreshes the statistics, and
 * setParametersStructure fills the identification and interface fields. Three connection paths
 * pick the current sensor from the SensorCollection singleton, connect it, read its parameter
 * structure and enable or disable the control groups: the discovery dialog, the discovery-ready
 * event and the manual port check. State shared across these methods includes profile, cpnt,
 * digitCapacity, connectMode and refreshTime.
 */
using System;
using System.Windows.Forms;
using Core.Profiles;
using Scanner;
using System.Net;
using ZedGraph;
using LanguagePack;

namespace LannoVel
{
	public partial class SensorForm3 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Runs on the UI thread, queued by DrawGraph. With two or fewer points it only restores
        /// the dashed grid styles and redraws. Otherwise it sets the X window and the Y range from
        /// the profile before redrawing.
        /// </summary>
        private void drawGraphSafety()
        {
            // There are too few points to scale from, so the current axis limits are kept and only
            // the grid is restyled.
            if (profile.points.Count <= 2)
            {
                GraphPane pane = this.zedGraph.GraphPane;
                pane.XAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.DashOn = 10f;
                pane.XAxis.MajorGrid.DashOff = 5f;
                pane.YAxis.MajorGrid.IsVisible = true;
                pane.YAxis.MajorGrid.DashOn = 10f;
                pane.YAxis.MajorGrid.DashOff = 5f;
                pane.YAxis.MinorGrid.IsVisible = true;
                pane.YAxis.MinorGrid.DashOn = 1f;
                pane.YAxis.MinorGrid.DashOff = 2f;
                pane.XAxis.MinorGrid.IsVisible = true;
                pane.XAxis.MinorGrid.DashOn = 1f;
                pane.XAxis.MinorGrid.DashOff = 2f;
                // ToFileTimeUtc counts 100-nanosecond ticks, so 30000000 is three seconds, and the
                // whole form is repainted at most once every three seconds while the profile is
                // this short. A refreshTime of 0 means no timestamp has been taken yet.
                if (refreshTime == 0L)
                    refreshTime = DateTime.Now.ToFileTimeUtc();
                currentTime = DateTime.Now.ToFileTimeUtc();
                if ((currentTime - refreshTime) > 30000000)
                {
                    this.Refresh();
                    refreshTime = DateTime.Now.ToFileTimeUtc();
                }
                // Any exception from recomputing the axes or invalidating the control is
                // swallowed, so it does not escape the queued call.
                try
                {
                    this.zedGraph.AxisChange();
                    this.zedGraph.Invalidate();
                }  
                catch (Exception) {}	
            }
            else
            {
                GraphPane pane = this.zedGraph.GraphPane;
                double minX = profile.getMinX();
                double maxX = profile.getMaxX();
                if (refreshTime == 0L)
                    refreshTime = DateTime.Now.ToFileTimeUtc();
                currentTime = DateTime.Now.ToFileTimeUtc();
                // calculateStatsBanch posts the new label text through showStats. That queued call
                // runs only after this method returns, so these Refresh calls repaint the text
                // already in the labels.
                calculateStatsBanch();
                this.minValLbl.Refresh();
                this.MaxValLbl.Refresh();
                this.ppValLbl.Refresh();
                this.averageValLbl.Refresh();
                // Outside stream view the X axis spans the whole profile. In stream view the full
                // span is also used until the profile holds visualCapacity points. After that the
                // axis shows a window of width visualCapacity ending at the newest point.
                if (!streamView)
                {
                    pane.XAxis.Scale.Min = minX;
                    pane.XAxis.Scale.Max = maxX;
                }
                else
                if (visualCapacity > profile.points.Count)
                {
                    pane.XAxis.Scale.Min = minX;
                    pane.XAxis.Scale.Max = maxX;
                }
                else
                {
                    // Example: a newest X of 1000 with visualCapacity 300 gives 700..1000; a
                    // negative start is clamped to 0.
                    pane.XAxis.Scale.Min = profile.points[profile.points.Count - 1].X - visualCapacity;
                    if (pane.XAxis.Scale.Min < 0)
                        pane.XAxis.Scale.Min = 0.0;
                    pane.XAxis.Scale.Max = profile.points[profile.points.Count - 1].X;
                }
                // Y follows the profile extremes when automapping is on, and also while the
                // Ethernet measure thread runs. Out-of-range extremes are overwritten in the
                // profile itself: a maximum above 10000 or below 0 becomes 10, and a minimum above
                // 10000 or below -10000 becomes 0.
                if (automapping || SensorCollection.Instance.isInEthernetMeasureThreadNow())
                {
                    if (profile.maxPoint.Y > 10000)
                        profile.maxPoint.Y = 10;
                    if(profile.maxPoint.Y < 0)
                        profile.maxPoint.Y = 10;
                    if (profile.minPoint.Y > 10000)
                        profile.minPoint.Y = 0;
                    if (profile.minPoint.Y < -10000)
                        profile.minPoint.Y = 0;
                    pane.YAxis.Scale.Min = profile.minPoint.Y;
                    pane.YAxis.Scale.Max = profile.maxPoint.Y;
                }
                else
                if (this.cpnt == 0)
                {
                    pane.YAxis.Scale.Min = 0;
                    pane.YAxis.Scale.Max = SensorCollection.Instance.currentSensor.ha.wDeviceRange;
                }
                else
                {
                    // Any cpnt above 32000 is treated as negative by subtracting 65536, then
                    // scaled by range/16384 to shift the axis down. Example: range 100 with cpnt
                    // 8192 gives zero = 50 and an axis of -50..50. With cpnt 60000 the value
                    // becomes -5536, zero ≈ -33.79, and the axis ≈ 33.79..133.79.
                    int zeroPoint = this.cpnt;
                    if (zeroPoint > 32000) 
                        zeroPoint -= 65536;
                    float zero = ((float)SensorCollection.Instance.currentSensor.ha.wDeviceRange * (float)zeroPoint) / 16384.0f;
                    pane.YAxis.Scale.Min = -zero;
                    pane.YAxis.Scale.Max = SensorCollection.Instance.currentSensor.ha.wDeviceRange - zero;
                }
                // A zero-height range, such as a flat signal under automapping, is widened by 10
                // each way so the axis has a span to draw.
                if (pane.YAxis.Scale.Min == pane.YAxis.Scale.Max)
                {
                    pane.YAxis.Scale.Min -= 10.0;
                    pane.YAxis.Scale.Max += 10.0;
                }
                // Redraw failures are swallowed here as well, for the same reason as in the
                // short-profile branch.
                try
                {
                    this.zedGraph.AxisChange();
                    this.zedGraph.Invalidate();
                }
                catch (Exception) {}	
            }
        }

        /// <summary>
        /// Shows or hides the major and minor grids on both axes according to checkBox1. It touches
        /// the control directly, so it is meant to run on the UI thread.
        /// </summary>
        private void setGridSafety()
        {
            GraphPane pane = this.zedGraph.GraphPane;
            pane.XAxis.MajorGrid.IsVisible = this.checkBox1.Checked;
            pane.XAxis.MinorGrid.IsVisible = this.checkBox1.Checked;
            pane.YAxis.MajorGrid.IsVisible = this.checkBox1.Checked;
            pane.YAxis.MinorGrid.IsVisible = this.checkBox1.Checked;
            this.zedGraph.Invalidate();
        }

        /// <summary>
        /// Queues setGridSafety onto the UI thread and returns before the grid has changed.
        /// </summary>
        private void setGridGraph()
        {
            this.BeginInvoke(
                        new SensorForm3.InvokeDelegate(this.setGridSafety));

        }

        /// <summary>
        /// Redraw entry point, called from profile_profileUpdated. BeginInvoke needs the form's
        /// window handle to exist already.
        /// </summary>
        private void DrawGraph()
        {
            this.BeginInvoke(
                       new SensorForm3.InvokeDelegate(this.drawGraphSafety));
        }

        /// <summary>
        /// A null sensor and a sensor reporting a device range of 0 are both treated as absent: the
        /// settings are blanked and the identification labels show '-'. Otherwise identification is
        /// filled in before the settings.
        /// </summary>
        public void setParametersStructure(Sensor s)
        {
            if (s == null)
            {
                this.setSettings(null);
                this.clearInfo();
                return;
            }
            if (s.ha.wDeviceRange == 0) 
            {
                this.setSettings(null);
                this.clearInfo();
                return;
            }
            setInfo(s.ha); 
            setSettings(s);
        }
	
        /// <summary>
        /// Copies a sensor's parameter structure into the form controls. A null sensor blanks the
        /// CAN, Ethernet and analog fields and sets ipBoxD, ipBoxG, ipBoxS and ipBoxIP to 0.0.0.0.
        /// It leaves the RS and measurement fields as they were.
        /// </summary>
        public void setSettings(Sensor sensor)
        {
	        if(sensor == null)
	        {
		        this.CANOnOff.Text = "";
		        this.bRate.Text = "";
		        this.sIndent.Text = "";
		        this.eIdent.Text =  "";
		        this.iIdent.Text = "";
		        this.remInterface.Text = "";
		        this.ipBoxD.SetIPAddress(System.Net.IPAddress.Parse("0.0.0.0"));
		        this.ipBoxG.SetIPAddress(System.Net.IPAddress.Parse("0.0.0.0"));
		        this.ipBoxS.SetIPAddress(System.Net.IPAddress.Parse("0.0.0.0"));
		        this.ipBoxIP.SetIPAddress(System.Net.IPAddress.Parse("0.0.0.0"));
		        this.interfaceOnOff.Text = "";
		        this.outOnOff.Text = "";
		        this.wControl.Text = "";
		        this.wBegin.Text = "";
		        this.wEnd.Text = "";
		        return;
	        }
            // A pModeTransferData of 1 shows the stream caption; any other value shows the single
            // caption.
            if (sensor.pModeTransferData == 1)
                this.mainStreamCombo.Text = RFLanguage.Instance.sensor_lang.ICPRSMODTByStream;
            else
                this.mainStreamCombo.Text = RFLanguage.Instance.sensor_lang.ICPRSMODTBySingle;

            if (sensor.sampleSync)
                this.samplingMode.Text = RFLanguage.Instance.sensor_lang.CPSMTrigger;
            else
                this.samplingMode.Text = RFLanguage.Instance.sensor_lang.CPSMTime;

            this.samplingPeriod.Text = sensor.samplingPeriod.ToString();

            this.baudRate.Text = sensor.speed.ToString();
            this.comAddress.Text = sensor.address.ToString();

            // The br2 and ca2 handlers are detached while their text is set from the sensor, then
            // reattached. This keeps filling the form from firing comboBox3_SelectedIndexChanged
            // or ca2_TextChanged.
            this.br2.SelectedIndexChanged -= this.comboBox3_SelectedIndexChanged;
            this.ca2.TextChanged -= this.ca2_TextChanged;
            this.br2.Text = sensor.speed.ToString();
            this.ca2.Text = sensor.address.ToString();
            this.br2.SelectedIndexChanged += this.comboBox3_SelectedIndexChanged;
            this.ca2.TextChanged += this.ca2_TextChanged;

            // Mode 0 counts in 'cnt' and mode 1 in milliseconds. Any other mode leaves both the
            // method box and the unit label unchanged.
            switch (sensor.averagedMode)
            {
                case 0x0000: this.averageMethod.Text = RFLanguage.Instance.sensor_lang.CPMA_1;
                    this.averagedValLbl.Text = "cnt";
                    break;
                case 0x0001: this.averageMethod.Text = RFLanguage.Instance.sensor_lang.CPMA_2;
                    this.averagedValLbl.Text = RFLanguage.Instance.sensor_lang.ms;
                    break;
                default: break;
            }
            this.averagedValNum.Text = sensor.averagedValue.ToString();
            this.lockRes.Text = sensor.lockTimeResult.ToString();
            this.integrationLimit.Text = sensor.maxIntegrationTime.ToString();
            // ALMode is updated only when the sensor is enabled and a current sensor exists. Codes
            // 0–3 map in order to the four CPALOM captions; other codes leave the box as it was.
            if ((sensor.sensorEnabled) && (SensorCollection.Instance.currentSensor != null))
            switch (sensor.conALMode)
            {
                case 0x00: this.ALMode.Text = RFLanguage.Instance.sensor_lang.CPALOM_1; break;
                case 0x01: this.ALMode.Text = RFLanguage.Instance.sensor_lang.CPALOM_2; break;
                case 0x02: this.ALMode.Text = RFLanguage.Instance.sensor_lang.CPALOM_3; break;
                case 0x03: this.ALMode.Text = RFLanguage.Instance.sensor_lang.CPALOM_4; break;
                default: break;
            }
	        if(sensor.pCANOnOff)
		        this.CANOnOff.Text = RFLanguage.Instance.sensor_lang._on;
	        else
                this.CANOnOff.Text = RFLanguage.Instance.sensor_lang._off;
	        this.bRate.Text = sensor.pCANBR.ToString();
            // X2 prints at least two upper-case hex digits, so 10 becomes 0A.
            this.sIndent.Text = sensor.pCAN_Standard_Ident.ToString("X2");
            this.eIdent.Text = sensor.pCAN_Extended_Ident.ToString("X2");
	        this.iIdent.Text = sensor.pCAN_Ident.ToString();
	        if(sensor.pCAN_Mode == 1)
		        this.remInterface.Text = RFLanguage.Instance.sensor_lang.ICPRSMODTByStream;
	        else
		        this.remInterface.Text = RFLanguage.Instance.sensor_lang.ICPRSMODTBySingle;
	        // IPAddress.Parse throws on a null or malformed string. Nothing here catches that, so
	        // the exception reaches the caller and the fields after it stay unfilled.
	        this.ipBoxD.SetIPAddress(System.Net.IPAddress.Parse(sensor.pLAN_Destination_IP_Addr));
	        this.ipBoxG.SetIPAddress(System.Net.IPAddress.Parse(sensor.pLAN_Gateway_IP_Addr));
	        this.ipBoxS.SetIPAddress(System.Net.IPAddress.Parse(sensor.pLAN_Subnet_Mask));
	        this.ipBoxIP.SetIPAddress(System.Net.IPAddress.Parse(sensor.pLAN_Source_IP_Addr));
	        if(sensor.pLAN_Mode == 1)
		        this.intOnOff.Text = RFLanguage.Instance.sensor_lang._on;
	        else
		        this.intOnOff.Text = RFLanguage.Instance.sensor_lang._off;
	        if(sensor.pAnalog_Output_On_Off == 1)
		        this.outOnOff.Text = RFLanguage.Instance.sensor_lang._on;
	        else
                this.outOnOff.Text = RFLanguage.Instance.sensor_lang._off;
	        // A window control of 0 shows the window caption; any other value shows the full-range
	        // caption.
	        if(sensor.pAnalog_Window_Con == 0)
		        this.wControl.Text = RFLanguage.Instance.sensor_lang.ICPAWindow;
	        else
                this.wControl.Text = RFLanguage.Instance.sensor_lang.ICPAFull;
            this.wBegin.Text = sensor.pAnalog_Window_Beg.ToString();
            this.wEnd.Text = sensor.pAnalog_Window_End.ToString();
        }

        /// <summary>
        /// Writes each hello-answer field as a plain number using ToString.
        /// </summary>
        public void setInfo(Sensor.RF60x_HELLO_ANSWER ha)
        {
            this.deviceType.Text = ha.bDeviceType.ToString();
            this.firmwareRelease.Text = ha.bcDeviceModificaton.ToString();
            this.serialNum.Text = ha.wDeviceSerial.ToString();
            this.baseDistance.Text = ha.wDeviceMaxDistance.ToString();
            this.measureRange.Text = ha.wDeviceRange.ToString();
        }
    
        /// <summary>
        /// Resets the identification labels to '-', the same placeholder clearStats uses for the
        /// statistics.
        /// </summary>
        public void clearInfo()
        {
            this.deviceType.Text = "-";
            this.serialNum.Text = "-";
            this.baseDistance.Text = "-";
            this.measureRange.Text = "-";
            this.firmwareRelease.Text = "-";
        }

        /// <summary>
        /// Handler for SensorCollection.sensorNew. If s is already the current sensor, it is simply
        /// re-read and redisplayed. Otherwise the connected and not-tested handlers are subscribed
        /// first. Each later call with a sensor that is not current subscribes them again, so those
        /// events then reach this form once per subscription.
        /// </summary>
        public void newSensorSet(Sensor s, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
                if (SensorCollection.Instance.currentSensor == s)
                {
                    s.readParametersStructure();
                    setParametersStructure(s);
                    return;
                }
            s.sensorConnected += new Scanner.Sensor.SensorConnected(s_sensorConnected);
            s.sensorNotTested += new Scanner.Sensor.SensorNotTested(s_sensorNotTested);
            s.readParametersStructure();
            setParametersStructure(s);
        }

        /// <summary>
        /// Reached through s_sensorNotTested on the UI thread. It detaches, disables the settings
        /// menus that s_sensorConnected enables, and shows the not-connected message in the status
        /// strip.
        /// </summary>
        public void detachsafely()
        {
            detach();
            writeSettingsToolStripMenuItem.Enabled = false;
            flushSettingsToolStripMenuItem.Enabled = false;
            currentMeasureLbl.Text = "Sensor is not connected!";
            this.statusLbl.Text = "";
            currentMeasureLbl.Visible = true;
            startMeasureThreadBtn.Text = RFLanguage.Instance.sensor_lang.MeasureStream;
        }

        /// <summary>
        /// This event may be raised off the UI thread, so the work is queued with BeginInvoke.
        /// </summary>
        public void s_sensorNotTested(EventArgs e)
        {
            this.BeginInvoke(new InvokeDelegate(this.detachsafely));
        }

        /// <summary>
        /// Enables the write and flush settings menus before any null check. It reloads parameters
        /// when the current sensor is connected, and copies a positive zero value into cpnt,
        /// truncated to ushort, for drawGraphSafety's Y offset. The status line is built the same
        /// way whatever b is: caption, serial, port and speed.
        /// </summary>
        public void s_sensorConnected(bool b, EventArgs e)
        {
	        writeSettingsToolStripMenuItem.Enabled = true;
	        flushSettingsToolStripMenuItem.Enabled = true;
	        if(SensorCollection.Instance.currentSensor != null) 
                if (SensorCollection.Instance.currentSensor.isConnected)
			        SensorCollection.Instance.readCurrentParameters();
	        if(SensorCollection.Instance.currentSensor == null)
		        return;
			
	        if(SensorCollection.Instance.currentSensor.zero > 0)
				this.cpnt = (ushort)SensorCollection.Instance.currentSensor.zero;
			
	        if(b)
                this.statusLbl.Text = RFLanguage.Instance.sensor_lang.CurrentSensorStatusString + " " 
			        + SensorCollection.Instance.currentSensor.ha.wDeviceSerial.ToString()
			        + " : " + SensorCollection.Instance.currentSensor.port + " : " + SensorCollection.Instance.currentSensor.speed.ToString();
	        else
                this.statusLbl.Text = RFLanguage.Instance.sensor_lang.CurrentSensorStatusString + " " 
			        + SensorCollection.Instance.currentSensor.ha.wDeviceSerial.ToString()
			        + " : " + SensorCollection.Instance.currentSensor.port + " : " + SensorCollection.Instance.currentSensor.speed.ToString();
        }

        /// <summary>
        /// Handler for SensorCollection.sensorUpdate: re-reads the parameter structure of s and
        /// redisplays it.
        /// </summary>
        public void defSensorUpdate(Sensor s, EventArgs e)
        {
            s.readParametersStructure();
            setParametersStructure(s);
        }

        /// <summary>
        /// Handler for sensorDef: blanks the settings and identification fields through the null
        /// path of setParametersStructure.
        /// </summary>
        public void defSensorSet(EventArgs e)
        {
            this.setParametersStructure(null);
        }

        /// <summary>
        /// Handler for each measurement. The value 191919 is shown as a dash. Any other raw value
        /// is scaled by range/16384 and shown with the mm unit, so range 50 with d = 8192 gives 25.
        /// digitCapacity 2–5 sets the number of decimals; other values leave the label unchanged.
        /// </summary>
        public void sensorMeasureScan(double d, EventArgs e)
        {
            if (d == 191919) 
            {
                this.measureLbl.Text = " - " + RFLanguage.Instance.sensor_lang.mm;
                this.zedGraph.Refresh();
                this.zedGraph.Invalidate();          
            }
            else
            {
                d =  ((SensorCollection.Instance.currentSensor.ha.wDeviceRange * (float)d) / 16384);
                if (this.digitCapacity == 5) this.measureLbl.Text = d.ToString(" 0.00000 ") + RFLanguage.Instance.sensor_lang.mm;
                else if (this.digitCapacity == 4) this.measureLbl.Text = d.ToString(" 0.0000 ") + RFLanguage.Instance.sensor_lang.mm;
                else if (this.digitCapacity == 3) this.measureLbl.Text = d.ToString(" 0.000 ") + RFLanguage.Instance.sensor_lang.mm;
                else if (this.digitCapacity == 2) this.measureLbl.Text = d.ToString(" 0.00 ") + RFLanguage.Instance.sensor_lang.mm;
                this.zedGraph.Refresh();
                this.zedGraph.Invalidate();          
            }
        }

        /// <summary>
        /// Queued by Instance_discoverReady. Makes the first discovered sensor current; an empty
        /// list leaves none and ends the method. It connects the sensor if needed and redisplays
        /// its parameters and status. Then connectMode 1 closes the connection again, and
        /// connectMode 2 enables the sensor control groups.
        /// </summary>
        public void reloadSafely()
        {
            SensorCollection.Instance.dicoverThread = null;
            SensorCollection.Instance.currentSensor = null;
            if (SensorCollection.Instance.sensorsList.Count > 0)
                SensorCollection.Instance.currentSensor = SensorCollection.Instance.sensorsList[0];
            if (SensorCollection.Instance.currentSensor == null)
                return;
            if (!SensorCollection.Instance.currentSensor.isConnected) 
            {
                SensorCollection.Instance.currentSensor.connect();
                // When no precision is selected yet, it is taken from the range: below 1 gives 5
                // decimals, 1 up to 10 gives 4, 10 up to 100 gives 3, and 100 or more gives 2. The
                // dCapacity item index is digitCapacity − 2, so a range of 50 selects item 1.
                if ((this.dCapacity.Text == "") || (this.dCapacity.SelectedItem == null))
                {
                    if (SensorCollection.Instance.currentSensor.ha.wDeviceRange < 1) this.digitCapacity = 5; 
                    else  
                    if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 10) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 1)) this.digitCapacity = 4; 
                    else  
                    if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 100) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 10)) this.digitCapacity = 3; 
                    else  
                    if (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 100) this.digitCapacity = 2; 
                    dCapacity.SelectedItem = dCapacity.Items[this.digitCapacity - 2];
                }
			}
	        SensorCollection.Instance.currentSensor.readParametersStructure();
	        this.setParametersStructure(SensorCollection.Instance.currentSensor);
	        this.statusLbl.Text = RFLanguage.Instance.sensor_lang.CurrentSensorStatusString + " " 
			        + SensorCollection.Instance.currentSensor.ha.wDeviceSerial.ToString()
			        + " : " + SensorCollection.Instance.currentSensor.port + " : " + SensorCollection.Instance.currentSensor.speed.ToString();
	        if(connectMode == 1)
		        if(SensorCollection.Instance.currentSensor.isConnected)
			        SensorCollection.Instance.currentSensor.close();
	        if(connectMode == 2)
	        {
		        this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceDisconnect;
		        this.tlbSensorData.Enabled = true;
		        this.groupBox.Enabled = true;
                this.groupBox4.Enabled = true;
                this.groupBox6.Enabled = true;
		        this.tlbCAN.Enabled = true;
		        this.tlbAnalog.Enabled = true;
		        this.getSingleMeasureBtn.Enabled = true;
		        this.startMeasureThreadBtn.Enabled = true;
                // Same precision rule as above, applied on the connectMode 2 path after the
                // controls are enabled.
                if ((this.dCapacity.Text == "") || (this.dCapacity.SelectedItem == null))
                {
                    if (SensorCollection.Instance.currentSensor.ha.wDeviceRange < 1) this.digitCapacity = 5; 
                    else  
                    if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 10) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 1)) this.digitCapacity = 4; 
                    else  
                    if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 100) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 10)) this.digitCapacity = 3; 
                    else  
                    if (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 100) this.digitCapacity = 2; 
                    dCapacity.SelectedItem = dCapacity.Items[this.digitCapacity - 2];
                }
	        }
            // Port, baud rate and address are copied back from the current sensor; any exception
            // while doing so is ignored.
            try
            {
                if(SensorCollection.Instance.currentSensor != null)
                {
                    this.comPort.Text = SensorCollection.Instance.currentSensor.port;
                    this.baudRate.Text = SensorCollection.Instance.currentSensor.speed.ToString();
                    this.comAddress.Text = SensorCollection.Instance.currentSensor.address.ToString();
                }
	        }
	        catch (Exception)
	        {
	        }
        }

        /// <summary>
        /// Handler for discoverReady; it queues reloadSafely on the UI thread.
        /// </summary>
        public void Instance_discoverReady(EventArgs e)
        {
            this.BeginInvoke(new InvokeDelegate(this.reloadSafely));
        }

        /// <summary>
        /// Shows discovery as a modal dialog and disposes it once closed. Afterwards, a current
        /// sensor with non-zero range and serial is connected if needed. The controls are enabled
        /// if it was already connected or if connect() returns true, with precision chosen as in
        /// reloadSafely. Any exception in this handler is ignored.
        /// </summary>
        private void discoverToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.currentMeasureLbl.Visible = false;
            try
            {
                this.discoverForm = new DiscoverForm(true, this.Location.X, this.Location.Y);
                this.discoverForm.ShowDialog(this);
                this.discoverForm.Dispose();
		        if(SensorCollection.Instance.currentSensor != null)
			        if(SensorCollection.Instance.currentSensor.ha.wDeviceRange > 0 && 
				        SensorCollection.Instance.currentSensor.ha.wDeviceSerial > 0)
			        if(!SensorCollection.Instance.currentSensor.isConnected)
			        {
				        if(SensorCollection.Instance.currentSensor.connect())
				        {
					        this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceDisconnect;
					        this.tlbSensorData.Enabled = true;
					        this.groupBox.Enabled = true;
                            this.groupBox4.Enabled = true;
                            this.groupBox6.Enabled = true;
					        this.tlbCAN.Enabled = true;
					        this.tlbAnalog.Enabled = true;
					        this.getSingleMeasureBtn.Enabled = true;
					        this.startMeasureThreadBtn.Enabled = true;
                            if ((this.dCapacity.Text == "") || (this.dCapacity.SelectedItem == null))
                            {
                                if (SensorCollection.Instance.currentSensor.ha.wDeviceRange < 1) this.digitCapacity = 5;
                                else
                                    if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 10) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 1)) this.digitCapacity = 4; 
                                else
                                        if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 100) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 10)) this.digitCapacity = 3; 
                                else
                                            if (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 100) this.digitCapacity = 2;
                                dCapacity.SelectedItem = dCapacity.Items[this.digitCapacity - 2];
                            }
				        }
			        } else
			        {
				        this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceDisconnect;
				        this.tlbSensorData.Enabled = true;
				        this.groupBox.Enabled = true;
                        this.groupBox4.Enabled = true;
                        this.groupBox6.Enabled = true;
				        this.tlbCAN.Enabled = true;
				        this.tlbAnalog.Enabled = true;
				        this.getSingleMeasureBtn.Enabled = true;
				        this.startMeasureThreadBtn.Enabled = true;
                        if ((this.dCapacity.Text == "") || (this.dCapacity.SelectedItem == null))
                        {
                            if (SensorCollection.Instance.currentSensor.ha.wDeviceRange < 1) this.digitCapacity = 5; 
                            else
                                if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 10) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 1)) this.digitCapacity = 4;
                                else
                                        if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 100) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 10)) this.digitCapacity = 3;
                                        else
                                            if (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 100) this.digitCapacity = 2; 
                            dCapacity.SelectedItem = dCapacity.Items[this.digitCapacity - 2];
                        }
			        }
            }
	        catch (Exception)
	        {
	        }
        }

        /// <summary>
        /// Any interface selection re-enables the RS address label and its text box.
        /// </summary>
        private void interfaceCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.setRS();
        }

        private void setRS()
        {
            this.netAddrLbl.Enabled = true;
            this.comAddress.Enabled = true;
        }

        private void setAI()
        {
        }
    
        private void addInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.setAI();
        }

        /// <summary>
        /// Manual port check. Setting connectMode to 1 makes a later reloadSafely close the sensor
        /// again. On success the identification table is disabled and the new sensor is shown. On
        /// failure the fields are blanked and MessageForm is shown; discovery opens only if it
        /// returns Yes.
        /// </summary>
        private void checkPortBtn_Click(object sender, EventArgs e)
        {
	        this.connectMode = 1;
	        if(this.check())
	        {
		        this.tlbSensorData.Enabled = false;
		        this.setParametersStructure(SensorCollection.Instance.currentSensor);
	        }
	        else
	        {
		        this.setParametersStructure(null);
		        MessageForm f = new MessageForm(Location.X, Location.Y);
		        f.ShowDialog(this);
		        if(f.result == DialogResult.Yes)
		        {
			        this.discoverForm = new DiscoverForm(true, Location.X, Location.Y);
			        this.discoverForm.ShowDialog(this);
			        this.discoverForm.Dispose();
		        }
	        }
        }

        /// <summary>
        /// Replaces the whole sensor collection with one new sensor set up from the form: it gets
        /// this form's handlers and the enabled state of the CAN, analog and Ethernet tables.
        /// Returns false if the baud rate is not an int, the address is not a byte (0–255), or
        /// tryConnect fails. On success it reads the parameters, closes the port and disables the
        /// controls until identification.
        /// </summary>
        public bool check()
        {
	        if(SensorCollection.Instance.currentSensor != null)
		        if(SensorCollection.Instance.currentSensor.isConnected)
			        SensorCollection.Instance.currentSensor.close();
	        SensorCollection.Instance.setDefault();
	        Sensor sensor = new Sensor();
	        sensor.sensorConnected +=new Scanner.Sensor.SensorConnected(s_sensorConnected);
            sensor.sensorNotTested += new Scanner.Sensor.SensorNotTested(s_sensorNotTested);
	        sensor.pAnalog = this.tlbAnalog.Enabled;
	        sensor.pCan = this.tlbCAN.Enabled;
            sensor.pEthernet = this.tlbEthernet.Enabled;
	        // Clearing after setDefault and before addSensor leaves the new sensor as the
	        // collection's only entry.
	        SensorCollection.Instance.sensorsList.Clear();
	        SensorCollection.Instance.currentSensor = null;
	        SensorCollection.Instance.addSensor(sensor);
	        int speed;
	        byte address;
	        if(!int.TryParse(this.baudRate.Text, out speed) || !byte.TryParse(this.comAddress.Text, out address))
		        return false;
	        if(sensor.tryConnect(this.comPort.Text, speed, address))
	        {
		        sensor.readParametersStructure();
		        sensor.close();
		        this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceIdentification;
		        this.tlbSensorData.Enabled = false;
		        this.groupBox.Enabled = false;
                this.groupBox4.Enabled = false;
                this.groupBox6.Enabled = false;
		        this.tlbCAN.Enabled = false;
		        this.tlbAnalog.Enabled = false;
		        this.getSingleMeasureBtn.Enabled = false;
		        this.startMeasureThreadBtn.Enabled = false;
		        return true;
	        }
	        return false;
        }
    }
}
