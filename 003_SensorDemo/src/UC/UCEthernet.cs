using System.Net;
using System.Windows.Forms;

namespace LannoVel.UC
{
    public class UCEthernet : UserControl
    {
        public UCEthernet()
        {
            InitializeComponent();
        }

        public void setSettings(Scanner.Sensor sensor)
        {
            if (sensor == null)
            {
                this.ipBoxD.SetIPAddress(IPAddress.Parse("0.0.0.0"));
                this.ipBoxG.SetIPAddress(IPAddress.Parse("0.0.0.0"));
                this.ipBoxS.SetIPAddress(IPAddress.Parse("0.0.0.0"));
                this.ipBoxIP.SetIPAddress(IPAddress.Parse("0.0.0.0"));
                this.intOnOff.SelectedIndex = -1;
                return;
            }
            this.ipBoxD.SetIPAddress(IPAddress.Parse(sensor.pLAN_Destination_IP_Addr));
            this.ipBoxG.SetIPAddress(IPAddress.Parse(sensor.pLAN_Gateway_IP_Addr));
            this.ipBoxS.SetIPAddress(IPAddress.Parse(sensor.pLAN_Subnet_Mask));
            this.ipBoxIP.SetIPAddress(IPAddress.Parse(sensor.pLAN_Source_IP_Addr));
            this.intOnOff.SelectedIndex = sensor.pLAN_Mode == 1 ? 1 : 0;
        }

        public void updateSensorInfo(Scanner.Sensor sensor)
        {
            sensor.pLAN_Destination_IP_Addr = this.ipBoxD.GetIPAddress.ToString();
            sensor.pLAN_Gateway_IP_Addr = this.ipBoxG.GetIPAddress.ToString();
            sensor.pLAN_Subnet_Mask = this.ipBoxS.GetIPAddress.ToString();
            sensor.pLAN_Source_IP_Addr = this.ipBoxIP.GetIPAddress.ToString();
            sensor.pLAN_Mode = (ushort)(this.intOnOff.SelectedIndex == 1 ? 1 : 0);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ipBoxD = new IpBox.IpBox();
            this.ipBoxG = new IpBox.IpBox();
            this.ipBoxS = new IpBox.IpBox();
            this.ipBoxIP = new IpBox.IpBox();
            this.intOnOff = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Text = "Destination IP:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 35);
            this.label2.Name = "label2";
            this.label2.Text = "Gateway:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 61);
            this.label3.Name = "label3";
            this.label3.Text = "Subnet mask:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 87);
            this.label4.Name = "label4";
            this.label4.Text = "Source IP:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 113);
            this.label5.Name = "label5";
            this.label5.Text = "Ethernet interface:";
            // 
            // ipBoxD
            // 
            this.ipBoxD.Location = new System.Drawing.Point(170, 6);
            this.ipBoxD.Name = "ipBoxD";
            this.ipBoxD.Size = new System.Drawing.Size(194, 22);
            this.ipBoxD.TabIndex = 0;
            // 
            // ipBoxG
            // 
            this.ipBoxG.Location = new System.Drawing.Point(170, 32);
            this.ipBoxG.Name = "ipBoxG";
            this.ipBoxG.Size = new System.Drawing.Size(194, 22);
            this.ipBoxG.TabIndex = 1;
            // 
            // ipBoxS
            // 
            this.ipBoxS.Location = new System.Drawing.Point(170, 58);
            this.ipBoxS.Name = "ipBoxS";
            this.ipBoxS.Size = new System.Drawing.Size(194, 22);
            this.ipBoxS.TabIndex = 2;
            // 
            // ipBoxIP
            // 
            this.ipBoxIP.Location = new System.Drawing.Point(170, 84);
            this.ipBoxIP.Name = "ipBoxIP";
            this.ipBoxIP.Size = new System.Drawing.Size(194, 22);
            this.ipBoxIP.TabIndex = 3;
            // 
            // intOnOff
            // 
            this.intOnOff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.intOnOff.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.intOnOff.Location = new System.Drawing.Point(170, 110);
            this.intOnOff.Name = "intOnOff";
            this.intOnOff.Size = new System.Drawing.Size(160, 21);
            this.intOnOff.TabIndex = 4;
            // 
            // UCEthernet
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ipBoxD);
            this.Controls.Add(this.ipBoxG);
            this.Controls.Add(this.ipBoxS);
            this.Controls.Add(this.ipBoxIP);
            this.Controls.Add(this.intOnOff);
            this.Name = "UCEthernet";
            this.Size = new System.Drawing.Size(558, 180);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private IpBox.IpBox ipBoxD;
        private IpBox.IpBox ipBoxG;
        private IpBox.IpBox ipBoxS;
        private IpBox.IpBox ipBoxIP;
        private System.Windows.Forms.ComboBox intOnOff;
    }
}
