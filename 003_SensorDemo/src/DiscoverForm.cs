/*
 * Runs a search for sensors on the shared SensorCollection over user-chosen ranges of COM ports,
 * RS485 addresses and baud-rate list indexes, then shows progress and the result. The constructor
 * fills the inputs from saved settings and subscribes three handlers to the collection's events.
 * Each handler stores its value in a field and posts a setter to the form's thread with
 * BeginInvoke. Closing the form unsubscribes them and stops a search still running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LannoVel.Properties;
using LanguagePack;
using Scanner;

namespace LannoVel
{
    public partial class DiscoverForm : Form
    {
        private bool if485;
        /// <summary>
        /// Latest progress fraction; setStatus scales it by 100, so 0.37 shows as 37 on the bar.
        /// </summary>
        private double status;
        private string info;

        public DiscoverForm(bool if485, int x, int y)
        {
            InitializeComponent();
            this.if485 = if485;
            // StartPosition is Manual, so this Location is used: 40 pixels right of and below the
            // given point.
            this.Location = new Point(x + 40, y + 40);
            this.Text = RFLanguage.Instance.sensor_lang.DFormName_;
            groupBox1.Text = RFLanguage.Instance.sensor_lang.DDiscoverGroup;
            label1.Text = RFLanguage.Instance.sensor_lang.DComPorts;
            label2.Text = RFLanguage.Instance.sensor_lang.DNetAddr;
            label3.Text = RFLanguage.Instance.sensor_lang.DBaudRate;
            searchBtn.Text = RFLanguage.Instance.sensor_lang.DDiscover;
            closeBtn.Text = RFLanguage.Instance.sensor_lang.DClose;
            infoLbl.Text = RFLanguage.Instance.sensor_lang.DState1;
            comStart.Value = Settings.Default.COMStart;
            comEnd.Value = Settings.Default.COMEnd;
            addrStart.Value = Settings.Default.IPAddrSTart;
            addrEnd.Value = Settings.Default.IPAddrEnd;
            // Settings hold indexes into the baud-rate list, not the rates themselves.
            brStart.SelectedIndex = Settings.Default.BRateStart;
            brEnd.SelectedIndex = Settings.Default.BRateEnd;
            SensorCollection.Instance.discoverStatus += new SensorCollection.DiscoverStatus(Instance_discoverStatus);
            SensorCollection.Instance.discoverInfo += new SensorCollection.DiscoverInfo(Instance_discoverInfo);
            SensorCollection.Instance.discoverInfoSS += new SensorCollection.DiscoverInfoSS(Instance_discoverInfoSS);
        }

        private void searchBtn_Click(object sender, EventArgs e)
        {
            // A non-null dicoverThread marks a search in progress, so a second click does nothing.
            if (SensorCollection.Instance.dicoverThread != null)
                return;
            searchBtn.Enabled = false;
            groupBox1.Enabled = false;
            resultLbl.Text = "";
            // The designer limits the spinners to 1..255 and 1..127, so these byte casts keep
            // their values.
            SensorCollection.Instance.discover((byte)comStart.Value, (byte)comEnd.Value, (byte)addrStart.Value, (byte)addrEnd.Value,
                (byte)brStart.SelectedIndex, (byte)brEnd.SelectedIndex, if485);
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DiscoverForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Handlers go before the search is stopped, so the singleton no longer calls into this
            // form.
            SensorCollection.Instance.discoverStatus -= new SensorCollection.DiscoverStatus(Instance_discoverStatus);
            SensorCollection.Instance.discoverInfo -= new SensorCollection.DiscoverInfo(Instance_discoverInfo);
            SensorCollection.Instance.discoverInfoSS -= new SensorCollection.DiscoverInfoSS(Instance_discoverInfoSS);
            if (SensorCollection.Instance.dicoverThread != null)
                SensorCollection.Instance.discoverStop();
        }

        private void setStatus()
        {
            progressBar1.Value = (int)(status * 100);
        }

        private void setInfo()
        {
            infoLbl.Text = info;
        }

        private void setResult()
        {
            resultLbl.Text = RFLanguage.Instance.sensor_lang.DState2 + SensorCollection.Instance.sensorsList.Count;
            // With at least one sensor found, the first one becomes currentSensor and its serial,
            // port, speed and address are appended.
            if (SensorCollection.Instance.sensorsList.Count > 0)
            {
                Sensor s = SensorCollection.Instance.sensorsList[0];
                SensorCollection.Instance.currentSensor = s;
                resultLbl.Text += " (" + s.ha.wDeviceSerial + " : " + s.port + " : " + s.speed + " : " + s.address + ")";
            }
            searchBtn.Enabled = true;
            groupBox1.Enabled = true;
        }

        void Instance_discoverStatus(double d, EventArgs e)
        {
            status = d;
            // BeginInvoke can throw once the form's handle is gone; the exception is caught so it
            // stays out of the event source.
            try { this.BeginInvoke(new MethodInvoker(setStatus)); }
            catch (Exception) { }
        }

        void Instance_discoverInfo(string s, EventArgs e)
        {
            info = s;
            try { this.BeginInvoke(new MethodInvoker(setInfo)); }
            catch (Exception) { }
        }

        void Instance_discoverInfoSS(EventArgs e)
        {
            try { this.BeginInvoke(new MethodInvoker(setResult)); }
            catch (Exception) { }
        }
    }
}
