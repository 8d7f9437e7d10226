/*
 * Edits the discovery ranges for COM ports, RS485 addresses and baud rates, each as a from/to
 * pair. Load copies the values from Settings.Default into the controls. Save casts them back to
 * bytes, persists them and closes, while Close leaves Settings untouched.
 */
using System;
using System.Windows.Forms;
using LannoVel.Properties;

namespace LannoVel.UC
{
    public class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // NumericUpDown.Value throws if the stored value lies outside 0..255, the range
            // InitializeComponent gives all four spinners.
            this.comStart.Value = Settings.Default.COMStart;
            this.comEnd.Value = Settings.Default.COMEnd;
            this.ipStart.Value = Settings.Default.IPAddrSTart;
            this.ipEnd.Value = Settings.Default.IPAddrEnd;
            // Baud rates are kept as list positions, not rates: a stored 2 selects "9600".
            this.bRateStart.SelectedIndex = Settings.Default.BRateStart;
            this.bRateEnd.SelectedIndex = Settings.Default.BRateEnd;
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // The decimal spinner values fit in a byte because Maximum is 255.
            Settings.Default.COMStart = (byte)this.comStart.Value;
            Settings.Default.COMEnd = (byte)this.comEnd.Value;
            Settings.Default.IPAddrSTart = (byte)this.ipStart.Value;
            Settings.Default.IPAddrEnd = (byte)this.ipEnd.Value;
            Settings.Default.BRateStart = (byte)this.bRateStart.SelectedIndex;
            Settings.Default.BRateEnd = (byte)this.bRateEnd.SelectedIndex;
            // Save writes the values to the user settings store so the next Load reads them.
            Settings.Default.Save();
            this.Close();
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comStart = new System.Windows.Forms.NumericUpDown();
            this.ipStart = new System.Windows.Forms.NumericUpDown();
            this.bRateStart = new System.Windows.Forms.ComboBox();
            this.comEnd = new System.Windows.Forms.NumericUpDown();
            this.ipEnd = new System.Windows.Forms.NumericUpDown();
            this.bRateEnd = new System.Windows.Forms.ComboBox();
            this.saveBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.comStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Text = "COM ports, from:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 35);
            this.label2.Name = "label2";
            this.label2.Text = "RS485 addresses, from:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 61);
            this.label3.Name = "label3";
            this.label3.Text = "Baud rates, from:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(250, 9);
            this.label4.Name = "label4";
            this.label4.Text = "to:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(250, 35);
            this.label5.Name = "label5";
            this.label5.Text = "to:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(250, 61);
            this.label6.Name = "label6";
            this.label6.Text = "to:";
            // 
            // comStart
            // 
            this.comStart.Location = new System.Drawing.Point(140, 6);
            this.comStart.Name = "comStart";
            this.comStart.Size = new System.Drawing.Size(100, 21);
            this.comStart.TabIndex = 0;
            this.comStart.Maximum = 255;
            // 
            // ipStart
            // 
            this.ipStart.Location = new System.Drawing.Point(140, 32);
            this.ipStart.Name = "ipStart";
            this.ipStart.Size = new System.Drawing.Size(100, 21);
            this.ipStart.TabIndex = 1;
            this.ipStart.Maximum = 255;
            // 
            // bRateStart
            // 
            this.bRateStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bRateStart.Items.AddRange(new object[] {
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
            this.bRateStart.Location = new System.Drawing.Point(140, 58);
            this.bRateStart.Name = "bRateStart";
            this.bRateStart.Size = new System.Drawing.Size(100, 21);
            this.bRateStart.TabIndex = 2;
            // 
            // comEnd
            // 
            this.comEnd.Location = new System.Drawing.Point(280, 6);
            this.comEnd.Name = "comEnd";
            this.comEnd.Size = new System.Drawing.Size(100, 21);
            this.comEnd.TabIndex = 3;
            this.comEnd.Maximum = 255;
            // 
            // ipEnd
            // 
            this.ipEnd.Location = new System.Drawing.Point(280, 32);
            this.ipEnd.Name = "ipEnd";
            this.ipEnd.Size = new System.Drawing.Size(100, 21);
            this.ipEnd.TabIndex = 4;
            this.ipEnd.Maximum = 255;
            // 
            // bRateEnd
            // 
            this.bRateEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bRateEnd.Items.AddRange(new object[] {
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
            this.bRateEnd.Location = new System.Drawing.Point(280, 58);
            this.bRateEnd.Name = "bRateEnd";
            this.bRateEnd.Size = new System.Drawing.Size(100, 21);
            this.bRateEnd.TabIndex = 5;
            // 
            // saveBtn
            // 
            this.saveBtn.Location = new System.Drawing.Point(200, 96);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(85, 23);
            this.saveBtn.TabIndex = 6;
            this.saveBtn.Text = "Save";
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.Location = new System.Drawing.Point(295, 96);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(85, 23);
            this.closeBtn.TabIndex = 7;
            this.closeBtn.Text = "Close";
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // SettingsForm
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comStart);
            this.Controls.Add(this.ipStart);
            this.Controls.Add(this.bRateStart);
            this.Controls.Add(this.comEnd);
            this.Controls.Add(this.ipEnd);
            this.Controls.Add(this.bRateEnd);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.closeBtn);
            this.Text = "Discover settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.Name = "SettingsForm";
            this.ClientSize = new System.Drawing.Size(392, 130);
            ((System.ComponentModel.ISupportInitialize)(this.comStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipEnd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown comStart;
        private System.Windows.Forms.NumericUpDown ipStart;
        private System.Windows.Forms.ComboBox bRateStart;
        private System.Windows.Forms.NumericUpDown comEnd;
        private System.Windows.Forms.NumericUpDown ipEnd;
        private System.Windows.Forms.ComboBox bRateEnd;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button closeBtn;
    }
}
