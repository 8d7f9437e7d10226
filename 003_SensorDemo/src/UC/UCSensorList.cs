/*
 * A user control that joins a toolbar, tabbed settings panels and a sensor info panel to the
 * Scanner.SensorCollection singleton and its currentSensor. The constructor subscribes to
 * discovery messages, and setParameters or setConnected push sensor state into the child panels
 * and the status label. The enabled state of the Analog, Ethernet and CAN tabs is copied into
 * currentSensor's pAnalog, pEthernet and pCan flags, and updateSensorInfo later reads these flags
 * to decide which panels copy their values into the sensor before a write. The oscilloscope
 * buttons raise windowView with a mode from 0 to 2, and the measure thread appends its results to
 * SensorForm3.profile.
 */
using System;
using System.Windows.Forms;

namespace LannoVel.UC
{
    public partial class UCSensorList : UserControl
    {
        public EventArgs e;
        private int protocolStyle;

        public UCSensorList()
        {
            InitializeComponent();
            // The settings tab stays disabled until setConnected(true) or setParameters with a
            // connected sensor enables it.
            pSettings.Enabled = false;
            // Discovery progress text from the singleton is shown in the status label through
            // Instance_discoverInfo.
            Scanner.SensorCollection.Instance.discoverInfo +=
                new Scanner.SensorCollection.DiscoverInfo(Instance_discoverInfo);
        }




        /// <summary>
        /// Raised by both oscilloscope buttons with state 0 (nothing), 1 (window) or 2 (frame and
        /// window).
        /// </summary>
        public event WndView windowView;
        /// <summary>
        /// Used by loadSensorsList to marshal reloadSafely through BeginInvoke.
        /// </summary>
        public delegate void InvokeDelegate();
        public delegate void WndView(int state, EventArgs e);

        public void setInfo(Scanner.Sensor.RF60x_HELLO_ANSWER ha)
        {
            ucSensorInfo.setInfo(ha);
        }
        /// <summary>
        /// The connect button state passed to ucConnect is always the inverse of b, and the
        /// settings tab follows b.
        /// </summary>
        public void setConnected(bool b)
        {
            if (b)
            {
               this.toolStripStatusLabel.Text = "Current sensor: CONNECTED";
               this.ucConnect.setConnectedBtn(false);
               this.pSettings.Enabled = true;
            }
            else
            {
                this.pSettings.Enabled = false;
                this.toolStripStatusLabel.Text = "Current sensor: DETECTED";
                this.ucConnect.setConnectedBtn(true);
            }
        }
        /// <summary>
        /// A null sensor clears the info, settings, analog, CAN and Ethernet panels and returns to
        /// NOT DETECTED, but it does not pass null to ucConnect. A non-null sensor fills every
        /// panel, and then the status is set from isConnected.
        /// </summary>
        public void setParameters(Scanner.Sensor sensor)
        {
            if (null == sensor)
            {
                this.ucSensorInfo.clearInfo();
                this.ucSettings.setSettings(null);
                this.ucAnalog.setSettings(null);
                this.ucCan.setSettings(null);
                this.ucEthernet.setSettings(null);
                this.pSettings.Enabled = false;
                this.toolStripStatusLabel.Text = "Current sensor: NOT DETECTED";
                this.ucConnect.setConnectedBtn(true);
            }
            else
            {
                this.setInfo(sensor.ha);
                this.ucConnect.setSettings(sensor);
                this.ucSettings.setSettings(sensor);
                this.ucAnalog.setSettings(sensor);
                this.ucCan.setSettings(sensor);
                this.ucEthernet.setSettings(sensor);
                if (sensor.isConnected)
                {
                    this.toolStripStatusLabel.Text = "Current sensor: CONNECTED";
                    this.pSettings.Enabled = true;
                    this.ucConnect.setConnectedBtn(false);
                }
                else
                {
                    this.pSettings.Enabled = false;
                    this.toolStripStatusLabel.Text = "Current sensor: DETECTED";
                    this.ucConnect.setConnectedBtn(true);
                }
            }
            // The current tab enablement is mirrored into the current sensor, as in
            // ucConnect_additionalInterfaceChanged, so that updateSensorInfo reads back only the
            // visible interface panels.
            if (null != Scanner.SensorCollection.Instance.currentSensor)
            {
                Scanner.SensorCollection.Instance.currentSensor.pAnalog = this.pAnalog.Enabled;
                Scanner.SensorCollection.Instance.currentSensor.pEthernet = this.pEthernet.Enabled;
                Scanner.SensorCollection.Instance.currentSensor.pCan = this.pCan.Enabled;
            }
        }

        public void setMeasure(double res)
        {
              ucSensorInfo.setMeasure(res);
        }

        public void reloadSafely()
        {
            // Re-enables the tabs that discoverBtn_Click disables when it drops a connected
            // sensor.
            tabControl.Enabled = true;
            ucConnect.loadSensorsList();
        }

        /// <summary>
        /// BeginInvoke queues reloadSafely on the control's UI thread and returns at once, so
        /// callers on other threads can use it. The control's handle must already exist, or
        /// BeginInvoke throws InvalidOperationException.
        /// </summary>
        public void loadSensorsList()
        {
            this.BeginInvoke(new InvokeDelegate(this.reloadSafely));
        }


        /// <summary>
        /// Each comparison is an independent exact match on the interface suffix. For example,
        /// "-CAN-U" enables Analog and CAN and disables Ethernet. An unmatched string leaves the
        /// tabs as they are, but the flags are still mirrored and the parameters are still reread.
        /// </summary>
        public void ucConnect_additionalInterfaceChanged(string s, EventArgs e)
        {
            if (s == "-I" || s == "-U")
            {
                pAnalog.Enabled = true;
                pEthernet.Enabled = false;
                pCan.Enabled = false;
            }
            if (s == "-Eth")
            {
                pEthernet.Enabled = true;
                pAnalog.Enabled = false;
                pCan.Enabled = false;
            }
            if (s == "-CAN")
            {
                pCan.Enabled = true;
                pEthernet.Enabled = false;
                pAnalog.Enabled = false;
            }
            if (s == "-CAN-U")
            {
                pAnalog.Enabled = true;
                pCan.Enabled = true;
                pEthernet.Enabled = false;
            }
            if (null != Scanner.SensorCollection.Instance.currentSensor)
            {
                Scanner.SensorCollection.Instance.currentSensor.pAnalog = this.pAnalog.Enabled;
                Scanner.SensorCollection.Instance.currentSensor.pEthernet = this.pEthernet.Enabled;
                Scanner.SensorCollection.Instance.currentSensor.pCan = this.pCan.Enabled;
                if (Scanner.SensorCollection.Instance.currentSensor.isConnected)
                {

                    // The parameter structure is reread from the connected device before the
                    // panels refresh, so the newly enabled panels show device values.
                    Scanner.SensorCollection.Instance.currentSensor.readParametersStructure();
                    ucSettings.setSettings(Scanner.SensorCollection.Instance.currentSensor);
                    ucAnalog.setSettings(Scanner.SensorCollection.Instance.currentSensor);
                    ucCan.setSettings(Scanner.SensorCollection.Instance.currentSensor);
                    ucEthernet.setSettings(Scanner.SensorCollection.Instance.currentSensor);
                }
            }
        }
        public void Instance_discoverInfo(string str, EventArgs e)
        {
            toolStripStatusLabel.Text = "Discover: " + str;
        }


        // OSCILL VIEW
        public void uncheckOscillFrame()
        {
            this.oscillFrame.Checked = false;
        }
        /// <summary>
        /// The codes match the drawBits encoding in oscillBtn_Click. Any other value leaves both
        /// buttons unchanged.
        /// </summary>
        public void setCheckedPositions(byte chPos)
        {
            switch (chPos)
            {
                case 0:
                    this.oscillFrame.Checked = false;
                    this.oscillBtn.Checked = false;
                    break;
                case 1:
                    this.oscillFrame.Checked = false;
                    this.oscillBtn.Checked = true;
                    break;
                case 2:
                    this.oscillFrame.Checked = true;
                    this.oscillBtn.Checked = true;
                    break;
            }
        }
        public void checkOscillFrame()
        {
            // Only enables the frame button; its checked state is not changed.
            this.oscillFrame.Enabled = true;
        }
        // OSCILL VIEW
        // RE INVALIDATE
        public void ReInvalidate()
        {
            tabControl.Invalidate();
            pConnect.Invalidate();
            pSettings.Invalidate();
            pCan.Invalidate();
            pEthernet.Invalidate();
            pAnalog.Invalidate();
        }
        // RE INVALIDATE

        private void oscillBtn_Click(object sender, EventArgs e)
        {
            int drawBits = 0; //0: null; 1: window; 2:frame & window
            // Mode 2 needs both buttons checked. Frame checked with the oscilloscope unchecked
            // falls through to 0, because both conditions require oscillBtn.Checked.
            if (this.oscillFrame.Checked && this.oscillBtn.Checked) drawBits = 2;
            if (!this.oscillFrame.Checked && this.oscillBtn.Checked) drawBits = 1;
            // Disabling the frame button keeps its Checked value. If the oscilloscope is turned
            // back on while the frame is still checked, the next mode is 2 at once.
            oscillFrame.Enabled = this.oscillBtn.Checked;
            if (null != windowView) windowView(drawBits, new EventArgs());

        }

        private void oscillFrame_Click(object sender, EventArgs e)
        {
            int drawBits = 0; //0: null; 1: window; 2:frame & window
            if (this.oscillFrame.Checked && this.oscillBtn.Checked) drawBits = 2;
            if (!this.oscillFrame.Checked && this.oscillBtn.Checked) drawBits = 1;
            if (null != windowView) windowView(drawBits, new EventArgs());
        }

        // protocol styles
        private void canEBtn_CheckedChanged(object sender, EventArgs e)
        {
        }
        public void setProtocolStyle()
        {
        }

        // buttons
        private void readBtn_Click(object sender, EventArgs e)
        {
            Scanner.SensorCollection.Instance.readCurrentParameters();

        }
        /// <summary>
        /// The parameters are read again after the flush so the sensor's stored values are current.
        /// </summary>
        private void flushBtn_Click(object sender, EventArgs e)
        {
            Scanner.SensorCollection.Instance.flushCurrent();
            Scanner.SensorCollection.Instance.readCurrentParameters();

        }

        /// <summary>
        /// After the restore, the current sensor's connection is closed, and then ucConnect.check
        /// is called.
        /// </summary>
        private void restoreBtn_Click(object sender, EventArgs e)
        {
            Scanner.SensorCollection.Instance.restoreCurrent();
            Scanner.SensorCollection.Instance.currentSensor.close();
            this.ucConnect.check();
        }

        /// <summary>
        /// Copies the values the user edited in each panel into the current sensor. The Analog, CAN
        /// and Ethernet panels take part only when the matching flag set by the tab mirroring is
        /// true.
        /// </summary>
        private void updateSensorInfo()
        {
            if (null != Scanner.SensorCollection.Instance.currentSensor)
            {

                this.ucConnect.updateSensorInfo(Scanner.SensorCollection.Instance.currentSensor);
                this.ucSettings.updateSensorInfo(Scanner.SensorCollection.Instance.currentSensor);
                if (Scanner.SensorCollection.Instance.currentSensor.pAnalog)
                    this.ucAnalog.updateSensorInfo(Scanner.SensorCollection.Instance.currentSensor);

                if (Scanner.SensorCollection.Instance.currentSensor.pCan)
                    this.ucCan.updateSensorInfo(Scanner.SensorCollection.Instance.currentSensor);

                if (Scanner.SensorCollection.Instance.currentSensor.pEthernet)
                    this.ucEthernet.updateSensorInfo(Scanner.SensorCollection.Instance.currentSensor);

            }
        }

        /// <summary>
        /// The order matters: the panel values go into the sensor object first, then they are
        /// written, then they are read back. Writing before updateSensorInfo would send stale
        /// values.
        /// </summary>
        public void writeAllParams()
        {
            updateSensorInfo();
            Scanner.SensorCollection.Instance.writeCurrentParameters();
            Scanner.SensorCollection.Instance.readCurrentParameters();
        }

        private void writeBtn_Click(object sender, EventArgs e)
        {
            writeAllParams();
        }
        public void savePositions()
        {
            ucConnect.savePositions();
        }

        private void ucConnect_Load(object sender, EventArgs e)
        {

        }

        private void measureBtn_Click(object sender, EventArgs e)
        {
            Scanner.SensorCollection.Instance.measureCurrent();
        }

        private void connectBtn_Click(object sender, EventArgs e)
        {
            ucConnect.letConnect();
            ucSensorInfo.setMeasure(191919);
        }

        /// <summary>
        /// Acts as a toggle. A connected sensor is first dropped and the tabs are disabled. If a
        /// discovery thread already exists, it is stopped and the method returns. Otherwise a new
        /// discovery starts over the COM, IP and baud-rate ranges in the application settings.
        /// </summary>
        private void discoverBtn_Click(object sender, EventArgs e)
        {
            if (null != Scanner.SensorCollection.Instance.currentSensor
                && Scanner.SensorCollection.Instance.currentSensor.isConnected)
            {
                ucConnect.letConnect();
                Scanner.SensorCollection.Instance.currentSensor = null;
                ucSensorInfo.setMeasure(191919);
                ucSensorInfo.clearInfo();
                // The tabs stay disabled until discovery is stopped here or reloadSafely runs.
                tabControl.Enabled = false;
            }
            if (Scanner.SensorCollection.Instance.dicoverThread != null)
            {
                Scanner.SensorCollection.Instance.discoverStop();
                tabControl.Enabled = true;
                return;
            }
            Scanner.SensorCollection.Instance.discover(
                LannoVel.Properties.Settings.Default.COMStart,
                LannoVel.Properties.Settings.Default.COMEnd,
                LannoVel.Properties.Settings.Default.IPAddrSTart,
                LannoVel.Properties.Settings.Default.IPAddrEnd,
                LannoVel.Properties.Settings.Default.BRateStart,
                LannoVel.Properties.Settings.Default.BRateEnd,
                true);

        }


        /// <summary>
        /// A single settings window is reused across clicks.
        /// </summary>
        SettingsForm settingsForm = new SettingsForm();

        private void settingsBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Once the user closes the form it is disposed, and Show throws
                // ObjectDisposedException, so the catch creates a fresh instance.
                settingsForm.Show();
            }
            catch (ObjectDisposedException)
            {
                settingsForm = new SettingsForm();
                settingsForm.Show();
            }

        }

        /// <summary>
        /// Toggles the measurement thread. With no sensor it does nothing. With a disconnected
        /// sensor it only detaches the handler. With a running thread it stops the thread and
        /// detaches the handler. Otherwise it clears the shared profile, attaches the handler and
        /// starts the thread.
        /// </summary>
        private void threadBtn_Click(object sender, EventArgs e)
        {
            if (null == Scanner.SensorCollection.Instance.currentSensor)
            {
                return;
            }
            if (null == Scanner.SensorCollection.Instance.currentSensor
                || !Scanner.SensorCollection.Instance.currentSensor.isConnected)
            {
                // Removal works with a newly built delegate because delegates compare equal by
                // target and method.
                Scanner.SensorCollection.Instance.currentSensor.sensorMeasureThread -=
                   new Scanner.Sensor.SensorMeasureThread(currentSensor_sensorMeasureThread);
               
                return;
            }
            if (Scanner.SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
            {
                Scanner.SensorCollection.Instance.currentSensor.scanMeasureStop();
                Scanner.SensorCollection.Instance.currentSensor.sensorMeasureThread -=
                   new Scanner.Sensor.SensorMeasureThread(currentSensor_sensorMeasureThread);
                return;
            }
            // The profile is cleared before starting so that the X values in
            // currentSensor_sensorMeasureThread restart from 1.
            SensorForm3.profile.Clear();
            Scanner.SensorCollection.Instance.currentSensor.sensorMeasureThread +=
               new Scanner.Sensor.SensorMeasureThread(currentSensor_sensorMeasureThread);
            Scanner.SensorCollection.Instance.currentSensor.startMeasureThread(LannoVel.SensorForm3.profile);
        }

        /// <summary>
        /// Each result becomes the next point, with X one above the last point's truncated X. For
        /// example, with the last X at 41.0, the value res is added at X = 42. An empty profile
        /// starts at X = 1.
        /// </summary>
        void currentSensor_sensorMeasureThread(double res, EventArgs args)
        {
            int x = 0;
            if (LannoVel.SensorForm3.profile.points.Count > 0)
                x = (int)LannoVel.SensorForm3.profile.points[LannoVel.SensorForm3.profile.points.Count - 1].X;

            LannoVel.SensorForm3.profile.AddPoint(new Core.Structure.Point2D(x + 1, (float)res, 0f));
            return;
        }



    }
}
