using System;
using System.IO.Ports;
using System.Windows.Forms;
using Scanner;

namespace LannoVel.UC
{
    public class UCConnect : UserControl
    {
        public delegate void AdditionalInterfaceChanged(string s, EventArgs e);
        public event AdditionalInterfaceChanged additionalInterfaceChanged;

        public UCConnect()
        {
            InitializeComponent();
            // Restores the last values saved by savePositions.
            this.comPort.Text = Properties.Settings.Default.conn_Port;
            this.baudRate.Text = Properties.Settings.Default.conn_BaudRate;
            this.comAddress.Text = Properties.Settings.Default.conn_NetAddr;
        }

        public void setConnectedBtn(bool b)
        {
            this.connectBtn.Text = b ? "Connect" : "Disconnect";
        }

        public void setSettings(Sensor sensor)
        {
            this.comPort.Text = sensor.port;
            this.baudRate.Text = sensor.speed.ToString();
            this.comAddress.Text = sensor.address.ToString();
        }

        public bool updateSensorInfo(Sensor sensor)
        {
            int speed;
            byte address;
            // The port is assigned before parsing, so a false return can leave a new port beside
            // the old speed and address.
            sensor.port = this.comPort.Text.Trim();
            // The address must be 0–255.
            if (!int.TryParse(this.baudRate.Text, out speed) || !byte.TryParse(this.comAddress.Text, out address))
                return false;
            sensor.speed = speed;
            sensor.address = address;
            return true;
        }

        public void savePositions()
        {
            Properties.Settings.Default.conn_Port = this.comPort.Text.Trim();
            Properties.Settings.Default.conn_BaudRate = this.baudRate.Text.Trim();
            Properties.Settings.Default.conn_NetAddr = this.comAddress.Text.Trim();
            Properties.Settings.Default.Save();
        }

        public void loadSensorsList()
        {
            this.sensorsList.Items.Clear();
            // List rows follow the collection's order. sensorsList_SelectedIndexChanged depends on
            // this to map a row back to its sensor.
            foreach (Sensor s in SensorCollection.Instance.sensorsList)
                this.sensorsList.Items.Add(s.ha.wDeviceSerial + " : " + s.port + " : " + s.speed + " : " + s.address);
            if (this.sensorsList.Items.Count > 0)
                this.sensorsList.SelectedIndex = 0;
        }

        public bool check()
        {
            Sensor s = SensorCollection.Instance.currentSensor;
            // connect runs only after both fields parse. Any failure resets the collection through
            // setDefault.
            if (updateSensorInfo(s) && s.connect())
            {
                SensorCollection.Instance.readCurrentParameters();
                return true;
            }
            SensorCollection.Instance.setDefault();
            return false;
        }

        public void letConnect()
        {
            Sensor s = SensorCollection.Instance.currentSensor;
            // When already connected, the button disconnects instead. A running measurement is
            // stopped before the port is closed.
            if (s != null && s.isConnected)
            {
                if (s.isInMeasureThreadNow())
                    s.scanMeasureStop();
                s.close();
                SensorCollection.Instance.setCurrent(s);
                return;
            }
            // The first connect builds a sensor from the fields. A parse failure returns before
            // addSensor, so no half-filled sensor joins the collection.
            if (s == null)
            {
                s = new Sensor();
                if (!updateSensorInfo(s))
                    return;
                SensorCollection.Instance.addSensor(s);
            }
            check();
        }

        private void comPort_DropDown(object sender, EventArgs e)
        {
            // Refilled on every open so that ports attached since the last open appear.
            this.comPort.Items.Clear();
            foreach (String port in SerialPort.GetPortNames())
                this.comPort.Items.Add(port);
        }

        private void sensorsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is -1 when nothing is selected, such as after the list is cleared.
            if (this.sensorsList.SelectedIndex < 0)
                return;
            SensorCollection.Instance.setCurrent(SensorCollection.Instance.sensorsList[this.sensorsList.SelectedIndex]);
            if (SensorCollection.Instance.currentSensor.isConnected)
                SensorCollection.Instance.readCurrentParameters();
        }

        private void addInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The null check covers the case with no subscribers.
            if (null != additionalInterfaceChanged)
                additionalInterfaceChanged(this.addInterface.Text, new EventArgs());
        }

        private void connectBtn_Click(object sender, EventArgs e)
        {
            letConnect();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comPort = new System.Windows.Forms.ComboBox();
            this.baudRate = new System.Windows.Forms.ComboBox();
            this.comAddress = new System.Windows.Forms.TextBox();
            this.addInterface = new System.Windows.Forms.ComboBox();
            this.connectBtn = new System.Windows.Forms.Button();
            this.sensorsList = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Text = "Port:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 35);
            this.label2.Name = "label2";
            this.label2.Text = "Baud rate:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 61);
            this.label3.Name = "label3";
            this.label3.Text = "Address:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 87);
            this.label4.Name = "label4";
            this.label4.Text = "Interface:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 143);
            this.label5.Name = "label5";
            this.label5.Text = "Found sensors:";
            // 
            // comPort
            // 
            this.comPort.Location = new System.Drawing.Point(110, 6);
            this.comPort.Name = "comPort";
            this.comPort.Size = new System.Drawing.Size(160, 21);
            this.comPort.TabIndex = 0;
            this.comPort.DropDown += new System.EventHandler(this.comPort_DropDown);
            // 
            // baudRate
            // 
            this.baudRate.Location = new System.Drawing.Point(110, 32);
            this.baudRate.Name = "baudRate";
            this.baudRate.Size = new System.Drawing.Size(160, 21);
            this.baudRate.TabIndex = 1;
            this.baudRate.Items.AddRange(new object[] {
            "2400",
            "4800",
            "9600",
            "14400",
            "19200",
            "38400",
            "57600",
            "115200",
            "230400",
            "460800",
            "921600"});
            // 
            // comAddress
            // 
            this.comAddress.Location = new System.Drawing.Point(110, 58);
            this.comAddress.Name = "comAddress";
            this.comAddress.Size = new System.Drawing.Size(160, 21);
            this.comAddress.TabIndex = 2;
            // 
            // addInterface
            // 
            this.addInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.addInterface.Items.AddRange(new object[] {
            "-I",
            "-U",
            "-Eth",
            "-CAN",
            "-CAN-U"});
            this.addInterface.Location = new System.Drawing.Point(110, 84);
            this.addInterface.Name = "addInterface";
            this.addInterface.Size = new System.Drawing.Size(160, 21);
            this.addInterface.TabIndex = 3;
            this.addInterface.SelectedIndexChanged += new System.EventHandler(this.addInterface_SelectedIndexChanged);
            // 
            // connectBtn
            // 
            this.connectBtn.Location = new System.Drawing.Point(110, 110);
            this.connectBtn.Name = "connectBtn";
            this.connectBtn.Size = new System.Drawing.Size(160, 23);
            this.connectBtn.TabIndex = 4;
            this.connectBtn.Text = "Connect";
            this.connectBtn.Click += new System.EventHandler(this.connectBtn_Click);
            // 
            // sensorsList
            // 
            this.sensorsList.Location = new System.Drawing.Point(6, 162);
            this.sensorsList.Name = "sensorsList";
            this.sensorsList.Size = new System.Drawing.Size(264, 108);
            this.sensorsList.TabIndex = 5;
            this.sensorsList.SelectedIndexChanged += new System.EventHandler(this.sensorsList_SelectedIndexChanged);
            // 
            // UCConnect
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comPort);
            this.Controls.Add(this.baudRate);
            this.Controls.Add(this.comAddress);
            this.Controls.Add(this.addInterface);
            this.Controls.Add(this.connectBtn);
            this.Controls.Add(this.sensorsList);
            this.Name = "UCConnect";
            this.Size = new System.Drawing.Size(552, 281);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comPort;
        private System.Windows.Forms.ComboBox baudRate;
        private System.Windows.Forms.TextBox comAddress;
        private System.Windows.Forms.ComboBox addInterface;
        private System.Windows.Forms.Button connectBtn;
        private System.Windows.Forms.ListBox sensorsList;
    }
}
