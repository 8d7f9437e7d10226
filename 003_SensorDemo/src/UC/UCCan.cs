using System.Globalization;
using System.Windows.Forms;

namespace LannoVel.UC
{
    public class UCCan : UserControl
    {
        public UCCan()
        {
            InitializeComponent();
        }

        public void setSettings(Scanner.Sensor sensor)
        {
            if (sensor == null)
            {
                this.CANOnOff.SelectedIndex = -1;
                this.bRate.Text = "";
                this.sIndent.Text = "";
                this.eIdent.Text = "";
                this.iIdent.Text = "";
                this.remInterface.SelectedIndex = -1;
                return;
            }
            this.CANOnOff.SelectedIndex = sensor.pCANOnOff ? 1 : 0;
            this.bRate.Text = sensor.pCANBR.ToString();
            // Hex with at least two digits: 5 shows as "05" and 26 as "1A". updateSensorInfo
            // parses these fields back as hex, so they round-trip.
            this.sIndent.Text = sensor.pCAN_Standard_Ident.ToString("X2");
            this.eIdent.Text = sensor.pCAN_Extended_Ident.ToString("X2");
            this.iIdent.Text = sensor.pCAN_Ident.ToString();
            this.remInterface.SelectedIndex = sensor.pCAN_Mode == 1 ? 1 : 0;
        }

        public void updateSensorInfo(Scanner.Sensor sensor)
        {
            uint u;
            ushort us;
            // With nothing selected the index is -1, which stores false, as "Off" does.
            sensor.pCANOnOff = this.CANOnOff.SelectedIndex == 1;
            if (uint.TryParse(this.bRate.Text, out u))
                sensor.pCANBR = u;
            // HexNumber accepts bare digits only, so "0x1A" fails to parse and the old value
            // stays.
            if (ushort.TryParse(this.sIndent.Text, NumberStyles.HexNumber, null, out us))
                sensor.pCAN_Standard_Ident = us;
            if (uint.TryParse(this.eIdent.Text, NumberStyles.HexNumber, null, out u))
                sensor.pCAN_Extended_Ident = u;
            // Unlike the two fields above, this identifier is decimal.
            if (ushort.TryParse(this.iIdent.Text, out us))
                sensor.pCAN_Ident = us;
            // Any selection other than "Stream", including none, stores mode 0.
            sensor.pCAN_Mode = (ushort)(this.remInterface.SelectedIndex == 1 ? 1 : 0);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.CANOnOff = new System.Windows.Forms.ComboBox();
            this.bRate = new System.Windows.Forms.TextBox();
            this.sIndent = new System.Windows.Forms.TextBox();
            this.eIdent = new System.Windows.Forms.TextBox();
            this.iIdent = new System.Windows.Forms.TextBox();
            this.remInterface = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Text = "CAN interface:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 35);
            this.label2.Name = "label2";
            this.label2.Text = "Baud rate, bit/s:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 61);
            this.label3.Name = "label3";
            this.label3.Text = "Standard identifier (hex):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 87);
            this.label4.Name = "label4";
            this.label4.Text = "Extended identifier (hex):";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 113);
            this.label5.Name = "label5";
            this.label5.Text = "Identifier:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 139);
            this.label6.Name = "label6";
            this.label6.Text = "Data transfer:";
            // 
            // CANOnOff
            // 
            this.CANOnOff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CANOnOff.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.CANOnOff.Location = new System.Drawing.Point(170, 6);
            this.CANOnOff.Name = "CANOnOff";
            this.CANOnOff.Size = new System.Drawing.Size(160, 21);
            this.CANOnOff.TabIndex = 0;
            // 
            // bRate
            // 
            this.bRate.Location = new System.Drawing.Point(170, 32);
            this.bRate.Name = "bRate";
            this.bRate.Size = new System.Drawing.Size(160, 21);
            this.bRate.TabIndex = 1;
            // 
            // sIndent
            // 
            this.sIndent.Location = new System.Drawing.Point(170, 58);
            this.sIndent.Name = "sIndent";
            this.sIndent.Size = new System.Drawing.Size(160, 21);
            this.sIndent.TabIndex = 2;
            // 
            // eIdent
            // 
            this.eIdent.Location = new System.Drawing.Point(170, 84);
            this.eIdent.Name = "eIdent";
            this.eIdent.Size = new System.Drawing.Size(160, 21);
            this.eIdent.TabIndex = 3;
            // 
            // iIdent
            // 
            this.iIdent.Location = new System.Drawing.Point(170, 110);
            this.iIdent.Name = "iIdent";
            this.iIdent.Size = new System.Drawing.Size(160, 21);
            this.iIdent.TabIndex = 4;
            // 
            // remInterface
            // 
            this.remInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.remInterface.Items.AddRange(new object[] {
            "By request",
            "Stream"});
            this.remInterface.Location = new System.Drawing.Point(170, 136);
            this.remInterface.Name = "remInterface";
            this.remInterface.Size = new System.Drawing.Size(160, 21);
            this.remInterface.TabIndex = 5;
            // 
            // UCCan
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.CANOnOff);
            this.Controls.Add(this.bRate);
            this.Controls.Add(this.sIndent);
            this.Controls.Add(this.eIdent);
            this.Controls.Add(this.iIdent);
            this.Controls.Add(this.remInterface);
            this.Name = "UCCan";
            this.Size = new System.Drawing.Size(558, 166);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox CANOnOff;
        private System.Windows.Forms.TextBox bRate;
        private System.Windows.Forms.TextBox sIndent;
        private System.Windows.Forms.TextBox eIdent;
        private System.Windows.Forms.TextBox iIdent;
        private System.Windows.Forms.ComboBox remInterface;
    }
}
