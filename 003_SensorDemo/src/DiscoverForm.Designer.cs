namespace LannoVel
{
    partial class DiscoverForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comStart = new System.Windows.Forms.NumericUpDown();
            this.comEnd = new System.Windows.Forms.NumericUpDown();
            this.addrStart = new System.Windows.Forms.NumericUpDown();
            this.addrEnd = new System.Windows.Forms.NumericUpDown();
            this.brStart = new System.Windows.Forms.ComboBox();
            this.brEnd = new System.Windows.Forms.ComboBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.infoLbl = new System.Windows.Forms.Label();
            this.resultLbl = new System.Windows.Forms.Label();
            this.searchBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addrStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addrEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comStart);
            this.groupBox1.Controls.Add(this.comEnd);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.addrStart);
            this.groupBox1.Controls.Add(this.addrEnd);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.brStart);
            this.groupBox1.Controls.Add(this.brEnd);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(336, 110);
            this.groupBox1.Text = "Retrieval range:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 26);
            this.label1.Name = "label1";
            this.label1.Text = "COM ports:";
            // 
            // comStart
            // 
            this.comStart.Location = new System.Drawing.Point(130, 22);
            this.comStart.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.comStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.comStart.Name = "comStart";
            this.comStart.Size = new System.Drawing.Size(90, 20);
            // 
            // comEnd
            // 
            this.comEnd.Location = new System.Drawing.Point(230, 22);
            this.comEnd.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.comEnd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.comEnd.Name = "comEnd";
            this.comEnd.Size = new System.Drawing.Size(90, 20);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 54);
            this.label2.Name = "label2";
            this.label2.Text = "RS485 address:";
            // 
            // addrStart
            // 
            this.addrStart.Location = new System.Drawing.Point(130, 50);
            this.addrStart.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.addrStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.addrStart.Name = "addrStart";
            this.addrStart.Size = new System.Drawing.Size(90, 20);
            // 
            // addrEnd
            // 
            this.addrEnd.Location = new System.Drawing.Point(230, 50);
            this.addrEnd.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.addrEnd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.addrEnd.Name = "addrEnd";
            this.addrEnd.Size = new System.Drawing.Size(90, 20);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 82);
            this.label3.Name = "label3";
            this.label3.Text = "Baud rate:";
            // 
            // brStart
            // 
            this.brStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.brStart.Items.AddRange(new object[] {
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
            this.brStart.Location = new System.Drawing.Point(130, 78);
            this.brStart.Name = "brStart";
            this.brStart.Size = new System.Drawing.Size(90, 21);
            // 
            // brEnd
            // 
            this.brEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.brEnd.Items.AddRange(new object[] {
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
            this.brEnd.Location = new System.Drawing.Point(230, 78);
            this.brEnd.Name = "brEnd";
            this.brEnd.Size = new System.Drawing.Size(90, 21);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 130);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(336, 18);
            // 
            // infoLbl
            // 
            this.infoLbl.AutoSize = true;
            this.infoLbl.Location = new System.Drawing.Point(12, 155);
            this.infoLbl.Name = "infoLbl";
            // 
            // resultLbl
            // 
            this.resultLbl.AutoSize = true;
            this.resultLbl.Location = new System.Drawing.Point(12, 175);
            this.resultLbl.Name = "resultLbl";
            // 
            // searchBtn
            // 
            this.searchBtn.Location = new System.Drawing.Point(192, 198);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.Size = new System.Drawing.Size(75, 23);
            this.searchBtn.Text = "Search";
            this.searchBtn.UseVisualStyleBackColor = true;
            this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.Location = new System.Drawing.Point(273, 198);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(75, 23);
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // DiscoverForm
            // 
            this.ClientSize = new System.Drawing.Size(360, 233);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.infoLbl);
            this.Controls.Add(this.resultLbl);
            this.Controls.Add(this.searchBtn);
            this.Controls.Add(this.closeBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiscoverForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Finding";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiscoverForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addrStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addrEnd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown comStart;
        private System.Windows.Forms.NumericUpDown comEnd;
        private System.Windows.Forms.NumericUpDown addrStart;
        private System.Windows.Forms.NumericUpDown addrEnd;
        private System.Windows.Forms.ComboBox brStart;
        private System.Windows.Forms.ComboBox brEnd;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label infoLbl;
        private System.Windows.Forms.Label resultLbl;
        private System.Windows.Forms.Button searchBtn;
        private System.Windows.Forms.Button closeBtn;
    }
}
