using System.Windows.Forms;

namespace LannoVel.UC
{
    public class UCAnalog : UserControl
    {
        public UCAnalog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null sensor clears every field instead of keeping the previous sensor's values.
        /// </summary>
        public void setSettings(Scanner.Sensor sensor)
        {
            if (sensor == null)
            {
                this.outOnOff.SelectedIndex = -1;
                this.wControl.SelectedIndex = -1;
                this.wBegin.Text = "";
                this.wEnd.Text = "";
                return;
            }
            // Any value other than 1 shows as "Off", and any nonzero window value shows as "Full".
            // A stored 2 is saved back as 1.
            this.outOnOff.SelectedIndex = sensor.pAnalog_Output_On_Off == 1 ? 1 : 0;
            this.wControl.SelectedIndex = sensor.pAnalog_Window_Con == 0 ? 0 : 1;
            this.wBegin.Text = sensor.pAnalog_Window_Beg.ToString();
            this.wEnd.Text = sensor.pAnalog_Window_End.ToString();
        }

        public void updateSensorInfo(Scanner.Sensor sensor)
        {
            ushort us;
            sensor.pAnalog_Output_On_Off = (ushort)(this.outOnOff.SelectedIndex == 1 ? 1 : 0);
            sensor.pAnalog_Window_Con = (ushort)(this.wControl.SelectedIndex == 0 ? 0 : 1);
            // Text that does not parse as 0–65535 leaves the sensor's value unchanged.
            if (ushort.TryParse(this.wBegin.Text, out us))
                sensor.pAnalog_Window_Beg = us;
            if (ushort.TryParse(this.wEnd.Text, out us))
                sensor.pAnalog_Window_End = us;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.outOnOff = new System.Windows.Forms.ComboBox();
            this.wControl = new System.Windows.Forms.ComboBox();
            this.wBegin = new System.Windows.Forms.TextBox();
            this.wEnd = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Text = "Analog output:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 35);
            this.label2.Name = "label2";
            this.label2.Text = "Window control:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 61);
            this.label3.Name = "label3";
            this.label3.Text = "Window begin, %:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 87);
            this.label4.Name = "label4";
            this.label4.Text = "Window end, %:";
            // 
            // outOnOff
            // 
            this.outOnOff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outOnOff.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.outOnOff.Location = new System.Drawing.Point(170, 6);
            this.outOnOff.Name = "outOnOff";
            this.outOnOff.Size = new System.Drawing.Size(160, 21);
            this.outOnOff.TabIndex = 0;
            // 
            // wControl
            // 
            this.wControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wControl.Items.AddRange(new object[] {
            "Window",
            "Full"});
            this.wControl.Location = new System.Drawing.Point(170, 32);
            this.wControl.Name = "wControl";
            this.wControl.Size = new System.Drawing.Size(160, 21);
            this.wControl.TabIndex = 1;
            // 
            // wBegin
            // 
            this.wBegin.Location = new System.Drawing.Point(170, 58);
            this.wBegin.Name = "wBegin";
            this.wBegin.Size = new System.Drawing.Size(160, 21);
            this.wBegin.TabIndex = 2;
            // 
            // wEnd
            // 
            this.wEnd.Location = new System.Drawing.Point(170, 84);
            this.wEnd.Name = "wEnd";
            this.wEnd.Size = new System.Drawing.Size(160, 21);
            this.wEnd.TabIndex = 3;
            // 
            // UCAnalog
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.outOnOff);
            this.Controls.Add(this.wControl);
            this.Controls.Add(this.wBegin);
            this.Controls.Add(this.wEnd);
            this.Name = "UCAnalog";
            this.Size = new System.Drawing.Size(558, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox outOnOff;
        private System.Windows.Forms.ComboBox wControl;
        private System.Windows.Forms.TextBox wBegin;
        private System.Windows.Forms.TextBox wEnd;
    }
}
