/*
 * Shows one sensor's acquisition settings as drop-down lists and text boxes, and copies edits
 * back. setSettings fills the controls from a Scanner.Sensor, or blanks them when given null.
 * updateSensorInfo writes the controls back into a sensor and keeps the old value wherever the
 * text does not parse. The two methods share only the controls, so the panel holds whatever was
 * last loaded or typed.
 */
using System.Windows.Forms;

namespace LannoVel.UC
{
    public class UCSettings : UserControl
    {
        public UCSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null sensor clears every control (index -1, empty text) rather than showing defaults.
        /// pModeTransferData of 1 selects Stream and any other value selects By request;
        /// averagedMode maps to its list the same way.
        /// </summary>
        public void setSettings(Scanner.Sensor sensor)
        {
            if (sensor == null)
            {
                this.mainStreamCombo.SelectedIndex = -1;
                this.samplingMode.SelectedIndex = -1;
                this.samplingPeriod.Text = "";
                this.averageMethod.SelectedIndex = -1;
                this.averagedValNum.Text = "";
                this.lockRes.Text = "";
                this.integrationLimit.Text = "";
                this.ALMode.SelectedIndex = -1;
                return;
            }
            this.mainStreamCombo.SelectedIndex = sensor.pModeTransferData == 1 ? 1 : 0;
            this.samplingMode.SelectedIndex = sensor.sampleSync ? 1 : 0;
            this.samplingPeriod.Text = sensor.samplingPeriod.ToString();
            this.averageMethod.SelectedIndex = sensor.averagedMode == 1 ? 1 : 0;
            this.averagedValNum.Text = sensor.averagedValue.ToString();
            this.lockRes.Text = sensor.lockTimeResult.ToString();
            this.integrationLimit.Text = sensor.maxIntegrationTime.ToString();
            // conALMode is used directly as the list index, so it must be 0 to 3 to match the four
            // AL modes.
            this.ALMode.SelectedIndex = sensor.conALMode;
        }

        /// <summary>
        /// Requires a non-null sensor. A two-way list left at -1 writes 0, while an empty AL list
        /// leaves conALMode unchanged.
        /// </summary>
        public void updateSensorInfo(Scanner.Sensor sensor)
        {
            uint u;
            ushort us;
            sensor.pModeTransferData = (ushort)(this.mainStreamCombo.SelectedIndex == 1 ? 1 : 0);
            sensor.sampleSync = this.samplingMode.SelectedIndex == 1;
            // Text that is unparsable or out of range skips the assignment, so the field keeps its
            // previous value.
            if (uint.TryParse(this.samplingPeriod.Text, out u))
                sensor.samplingPeriod = u;
            // In Time mode the period is raised to at least 100 (the label gives microseconds):
            // typing 50 stores 100. In Trigger mode 50 is kept.
            if (!sensor.sampleSync && sensor.samplingPeriod < 100)
                sensor.samplingPeriod = 100;
            sensor.averagedMode = (ushort)(this.averageMethod.SelectedIndex == 1 ? 1 : 0);
            if (ushort.TryParse(this.averagedValNum.Text, out us))
                sensor.averagedValue = us;
            if (ushort.TryParse(this.lockRes.Text, out us))
                sensor.lockTimeResult = us;
            if (uint.TryParse(this.integrationLimit.Text, out u))
                sensor.maxIntegrationTime = u;
            if (this.ALMode.SelectedIndex >= 0)
                sensor.conALMode = (ushort)this.ALMode.SelectedIndex;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.mainStreamCombo = new System.Windows.Forms.ComboBox();
            this.samplingMode = new System.Windows.Forms.ComboBox();
            this.samplingPeriod = new System.Windows.Forms.TextBox();
            this.averageMethod = new System.Windows.Forms.ComboBox();
            this.averagedValNum = new System.Windows.Forms.TextBox();
            this.lockRes = new System.Windows.Forms.TextBox();
            this.integrationLimit = new System.Windows.Forms.TextBox();
            this.ALMode = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Text = "Data transfer:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 35);
            this.label2.Name = "label2";
            this.label2.Text = "Sampling mode:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 61);
            this.label3.Name = "label3";
            this.label3.Text = "Sampling period, us:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 87);
            this.label4.Name = "label4";
            this.label4.Text = "Averaging:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 113);
            this.label5.Name = "label5";
            this.label5.Text = "Averaged values:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 139);
            this.label6.Name = "label6";
            this.label6.Text = "Lock time of result, ms:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 165);
            this.label7.Name = "label7";
            this.label7.Text = "Integration time limit, us:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 191);
            this.label8.Name = "label8";
            this.label8.Text = "AL output mode:";
            // 
            // mainStreamCombo
            // 
            this.mainStreamCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mainStreamCombo.Items.AddRange(new object[] {
            "By request",
            "Stream"});
            this.mainStreamCombo.Location = new System.Drawing.Point(170, 6);
            this.mainStreamCombo.Name = "mainStreamCombo";
            this.mainStreamCombo.Size = new System.Drawing.Size(160, 21);
            this.mainStreamCombo.TabIndex = 0;
            // 
            // samplingMode
            // 
            this.samplingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.samplingMode.Items.AddRange(new object[] {
            "Time",
            "Trigger"});
            this.samplingMode.Location = new System.Drawing.Point(170, 32);
            this.samplingMode.Name = "samplingMode";
            this.samplingMode.Size = new System.Drawing.Size(160, 21);
            this.samplingMode.TabIndex = 1;
            // 
            // samplingPeriod
            // 
            this.samplingPeriod.Location = new System.Drawing.Point(170, 58);
            this.samplingPeriod.Name = "samplingPeriod";
            this.samplingPeriod.Size = new System.Drawing.Size(160, 21);
            this.samplingPeriod.TabIndex = 2;
            // 
            // averageMethod
            // 
            this.averageMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.averageMethod.Items.AddRange(new object[] {
            "Number of results",
            "Time averaging"});
            this.averageMethod.Location = new System.Drawing.Point(170, 84);
            this.averageMethod.Name = "averageMethod";
            this.averageMethod.Size = new System.Drawing.Size(160, 21);
            this.averageMethod.TabIndex = 3;
            // 
            // averagedValNum
            // 
            this.averagedValNum.Location = new System.Drawing.Point(170, 110);
            this.averagedValNum.Name = "averagedValNum";
            this.averagedValNum.Size = new System.Drawing.Size(160, 21);
            this.averagedValNum.TabIndex = 4;
            // 
            // lockRes
            // 
            this.lockRes.Location = new System.Drawing.Point(170, 136);
            this.lockRes.Name = "lockRes";
            this.lockRes.Size = new System.Drawing.Size(160, 21);
            this.lockRes.TabIndex = 5;
            // 
            // integrationLimit
            // 
            this.integrationLimit.Location = new System.Drawing.Point(170, 162);
            this.integrationLimit.Name = "integrationLimit";
            this.integrationLimit.Size = new System.Drawing.Size(160, 21);
            this.integrationLimit.TabIndex = 6;
            // 
            // ALMode
            // 
            this.ALMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ALMode.Items.AddRange(new object[] {
            "Beyond the range",
            "Mutual synchronization",
            "Zero-set",
            "Laser ON/OFF"});
            this.ALMode.Location = new System.Drawing.Point(170, 188);
            this.ALMode.Name = "ALMode";
            this.ALMode.Size = new System.Drawing.Size(160, 21);
            this.ALMode.TabIndex = 7;
            // 
            // UCSettings
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.mainStreamCombo);
            this.Controls.Add(this.samplingMode);
            this.Controls.Add(this.samplingPeriod);
            this.Controls.Add(this.averageMethod);
            this.Controls.Add(this.averagedValNum);
            this.Controls.Add(this.lockRes);
            this.Controls.Add(this.integrationLimit);
            this.Controls.Add(this.ALMode);
            this.Name = "UCSettings";
            this.Size = new System.Drawing.Size(558, 235);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox mainStreamCombo;
        private System.Windows.Forms.ComboBox samplingMode;
        private System.Windows.Forms.TextBox samplingPeriod;
        private System.Windows.Forms.ComboBox averageMethod;
        private System.Windows.Forms.TextBox averagedValNum;
        private System.Windows.Forms.TextBox lockRes;
        private System.Windows.Forms.TextBox integrationLimit;
        private System.Windows.Forms.ComboBox ALMode;
    }
}
