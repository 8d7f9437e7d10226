/*
 * Edits an RF620 scanner's parameters through grouped numeric boxes, check boxes and IP fields.
 * Every button works through the scanner's parameters object. Read and Default refresh it from the
 * scanner and copy it into the controls through showParameters. Write copies the controls into it
 * and calls WriteParameters, and Flush calls FlushParameters alone. setScanner must come first
 * because the handlers dereference the scanner field, and it triggers an immediate read.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Scanner;

namespace RFProfiler_UC
{
    public class UCRF620Settings : UserControl
    {
        /// <summary>
        /// Null until setScanner is called; every handler and showParameters use it without a null
        /// check.
        /// </summary>
        private RF620 scanner;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown levelNum;
        private System.Windows.Forms.NumericUpDown integrationNum;
        private System.Windows.Forms.NumericUpDown leftBorderNum;
        private System.Windows.Forms.NumericUpDown widthWindowNum;
        private System.Windows.Forms.NumericUpDown upBorderNum;
        private System.Windows.Forms.NumericUpDown heightWindowNum;
        private System.Windows.Forms.NumericUpDown angleNum;
        private System.Windows.Forms.NumericUpDown dividerNum;
        private System.Windows.Forms.NumericUpDown delayNum;
        private System.Windows.Forms.NumericUpDown analogPointsNum;
        private System.Windows.Forms.NumericUpDown analogTimeNum;
        private System.Windows.Forms.NumericUpDown udpPortNum;
        private System.Windows.Forms.NumericUpDown udpFrequencyNum;
        private System.Windows.Forms.CheckBox resultSyncCheck;
        private System.Windows.Forms.CheckBox resultFallingCheck;
        private System.Windows.Forms.CheckBox measureSyncCheck;
        private System.Windows.Forms.CheckBox measureFallingCheck;
        private System.Windows.Forms.CheckBox analogSyncCheck;
        private System.Windows.Forms.CheckBox analogFallingCheck;
        private System.Windows.Forms.CheckBox analogLevelCheck;
        private IpBox.IpBox interfaceIp;
        private IpBox.IpBox interfaceMask;
        private IpBox.IpBox udpIp;
        private System.Windows.Forms.Button calcAngleBtn;
        private System.Windows.Forms.Button readBtn;
        private System.Windows.Forms.Button writeBtn;
        private System.Windows.Forms.Button flushBtn;
        private System.Windows.Forms.Button defaultBtn;

        public UCRF620Settings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the ranges that the casts in writeBtn_Click rely on. Byte-backed boxes stop at 255,
        /// integration and UDP port at 65535, and angle runs from -60 to 60 with three decimals.
        /// Assigning a Value outside these ranges throws, which bounds what showParameters can
        /// display.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.levelNum = new System.Windows.Forms.NumericUpDown();
            this.integrationNum = new System.Windows.Forms.NumericUpDown();
            this.leftBorderNum = new System.Windows.Forms.NumericUpDown();
            this.widthWindowNum = new System.Windows.Forms.NumericUpDown();
            this.upBorderNum = new System.Windows.Forms.NumericUpDown();
            this.heightWindowNum = new System.Windows.Forms.NumericUpDown();
            this.angleNum = new System.Windows.Forms.NumericUpDown();
            this.dividerNum = new System.Windows.Forms.NumericUpDown();
            this.delayNum = new System.Windows.Forms.NumericUpDown();
            this.analogPointsNum = new System.Windows.Forms.NumericUpDown();
            this.analogTimeNum = new System.Windows.Forms.NumericUpDown();
            this.udpPortNum = new System.Windows.Forms.NumericUpDown();
            this.udpFrequencyNum = new System.Windows.Forms.NumericUpDown();
            this.resultSyncCheck = new System.Windows.Forms.CheckBox();
            this.resultFallingCheck = new System.Windows.Forms.CheckBox();
            this.measureSyncCheck = new System.Windows.Forms.CheckBox();
            this.measureFallingCheck = new System.Windows.Forms.CheckBox();
            this.analogSyncCheck = new System.Windows.Forms.CheckBox();
            this.analogFallingCheck = new System.Windows.Forms.CheckBox();
            this.analogLevelCheck = new System.Windows.Forms.CheckBox();
            this.interfaceIp = new IpBox.IpBox();
            this.interfaceMask = new IpBox.IpBox();
            this.udpIp = new IpBox.IpBox();
            this.calcAngleBtn = new System.Windows.Forms.Button();
            this.readBtn = new System.Windows.Forms.Button();
            this.writeBtn = new System.Windows.Forms.Button();
            this.flushBtn = new System.Windows.Forms.Button();
            this.defaultBtn = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.levelNum);
            this.groupBox1.Controls.Add(this.integrationNum);
            this.groupBox1.Controls.Add(this.leftBorderNum);
            this.groupBox1.Controls.Add(this.widthWindowNum);
            this.groupBox1.Controls.Add(this.upBorderNum);
            this.groupBox1.Controls.Add(this.heightWindowNum);
            this.groupBox1.Controls.Add(this.angleNum);
            this.groupBox1.Controls.Add(this.calcAngleBtn);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(397, 130);
            this.groupBox1.Text = "Measurement";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.dividerNum);
            this.groupBox2.Controls.Add(this.delayNum);
            this.groupBox2.Controls.Add(this.resultSyncCheck);
            this.groupBox2.Controls.Add(this.resultFallingCheck);
            this.groupBox2.Controls.Add(this.measureSyncCheck);
            this.groupBox2.Controls.Add(this.measureFallingCheck);
            this.groupBox2.Controls.Add(this.analogSyncCheck);
            this.groupBox2.Controls.Add(this.analogFallingCheck);
            this.groupBox2.Controls.Add(this.analogLevelCheck);
            this.groupBox2.Location = new System.Drawing.Point(3, 139);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(397, 130);
            this.groupBox2.Text = "Synchronization";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.analogPointsNum);
            this.groupBox3.Controls.Add(this.analogTimeNum);
            this.groupBox3.Controls.Add(this.udpPortNum);
            this.groupBox3.Controls.Add(this.udpFrequencyNum);
            this.groupBox3.Controls.Add(this.interfaceIp);
            this.groupBox3.Controls.Add(this.interfaceMask);
            this.groupBox3.Controls.Add(this.udpIp);
            this.groupBox3.Location = new System.Drawing.Point(3, 275);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(397, 190);
            this.groupBox3.Text = "Outputs";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Text = "Level";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(200, 22);
            this.label2.Name = "label2";
            this.label2.Text = "Integration";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 48);
            this.label3.Name = "label3";
            this.label3.Text = "Window left, width";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 74);
            this.label4.Name = "label4";
            this.label4.Text = "Window up, height";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 100);
            this.label5.Name = "label5";
            this.label5.Text = "Angle, deg";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 98);
            this.label6.Name = "label6";
            this.label6.Text = "Divider";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(200, 98);
            this.label7.Name = "label7";
            this.label7.Text = "Delay";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 22);
            this.label8.Name = "label8";
            this.label8.Text = "Analog out points";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(200, 22);
            this.label9.Name = "label9";
            this.label9.Text = "Analog out time";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 50);
            this.label10.Name = "label10";
            this.label10.Text = "Interface IP";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 78);
            this.label11.Name = "label11";
            this.label11.Text = "Interface mask";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 106);
            this.label12.Name = "label12";
            this.label12.Text = "UDP IP";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 132);
            this.label13.Name = "label13";
            this.label13.Text = "UDP port";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 158);
            this.label14.Name = "label14";
            this.label14.Text = "UDP frequency";
            // 
            // levelNum
            // 
            this.levelNum.Location = new System.Drawing.Point(110, 20);
            this.levelNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.levelNum.Name = "levelNum";
            this.levelNum.Size = new System.Drawing.Size(60, 20);
            // 
            // integrationNum
            // 
            this.integrationNum.Location = new System.Drawing.Point(300, 20);
            this.integrationNum.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.integrationNum.Name = "integrationNum";
            this.integrationNum.Size = new System.Drawing.Size(80, 20);
            // 
            // leftBorderNum
            // 
            this.leftBorderNum.Location = new System.Drawing.Point(110, 46);
            this.leftBorderNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.leftBorderNum.Name = "leftBorderNum";
            this.leftBorderNum.Size = new System.Drawing.Size(60, 20);
            // 
            // widthWindowNum
            // 
            this.widthWindowNum.Location = new System.Drawing.Point(176, 46);
            this.widthWindowNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.widthWindowNum.Name = "widthWindowNum";
            this.widthWindowNum.Size = new System.Drawing.Size(60, 20);
            // 
            // upBorderNum
            // 
            this.upBorderNum.Location = new System.Drawing.Point(110, 72);
            this.upBorderNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.upBorderNum.Name = "upBorderNum";
            this.upBorderNum.Size = new System.Drawing.Size(60, 20);
            // 
            // heightWindowNum
            // 
            this.heightWindowNum.Location = new System.Drawing.Point(176, 72);
            this.heightWindowNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.heightWindowNum.Name = "heightWindowNum";
            this.heightWindowNum.Size = new System.Drawing.Size(60, 20);
            // 
            // angleNum
            // 
            this.angleNum.DecimalPlaces = 3;
            this.angleNum.Increment = new decimal(new int[] {1, 0, 0, 65536});
            this.angleNum.Location = new System.Drawing.Point(110, 98);
            this.angleNum.Maximum = new decimal(new int[] {60, 0, 0, 0});
            this.angleNum.Minimum = new decimal(new int[] {60, 0, 0, -2147483648});
            this.angleNum.Name = "angleNum";
            this.angleNum.Size = new System.Drawing.Size(80, 20);
            // 
            // dividerNum
            // 
            this.dividerNum.Location = new System.Drawing.Point(110, 96);
            this.dividerNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.dividerNum.Name = "dividerNum";
            this.dividerNum.Size = new System.Drawing.Size(60, 20);
            // 
            // delayNum
            // 
            this.delayNum.Location = new System.Drawing.Point(300, 96);
            this.delayNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.delayNum.Name = "delayNum";
            this.delayNum.Size = new System.Drawing.Size(60, 20);
            // 
            // analogPointsNum
            // 
            this.analogPointsNum.Location = new System.Drawing.Point(110, 20);
            this.analogPointsNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.analogPointsNum.Name = "analogPointsNum";
            this.analogPointsNum.Size = new System.Drawing.Size(60, 20);
            // 
            // analogTimeNum
            // 
            this.analogTimeNum.Location = new System.Drawing.Point(300, 20);
            this.analogTimeNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.analogTimeNum.Name = "analogTimeNum";
            this.analogTimeNum.Size = new System.Drawing.Size(60, 20);
            // 
            // udpPortNum
            // 
            this.udpPortNum.Location = new System.Drawing.Point(110, 130);
            this.udpPortNum.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.udpPortNum.Name = "udpPortNum";
            this.udpPortNum.Size = new System.Drawing.Size(80, 20);
            // 
            // udpFrequencyNum
            // 
            this.udpFrequencyNum.Location = new System.Drawing.Point(110, 156);
            this.udpFrequencyNum.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.udpFrequencyNum.Name = "udpFrequencyNum";
            this.udpFrequencyNum.Size = new System.Drawing.Size(60, 20);
            // 
            // resultSyncCheck
            // 
            this.resultSyncCheck.AutoSize = true;
            this.resultSyncCheck.Location = new System.Drawing.Point(9, 20);
            this.resultSyncCheck.Name = "resultSyncCheck";
            this.resultSyncCheck.Text = "Result sync";
            // 
            // resultFallingCheck
            // 
            this.resultFallingCheck.AutoSize = true;
            this.resultFallingCheck.Location = new System.Drawing.Point(130, 20);
            this.resultFallingCheck.Name = "resultFallingCheck";
            this.resultFallingCheck.Text = "falling edge";
            // 
            // measureSyncCheck
            // 
            this.measureSyncCheck.AutoSize = true;
            this.measureSyncCheck.Location = new System.Drawing.Point(9, 44);
            this.measureSyncCheck.Name = "measureSyncCheck";
            this.measureSyncCheck.Text = "Measure sync";
            // 
            // measureFallingCheck
            // 
            this.measureFallingCheck.AutoSize = true;
            this.measureFallingCheck.Location = new System.Drawing.Point(130, 44);
            this.measureFallingCheck.Name = "measureFallingCheck";
            this.measureFallingCheck.Text = "falling edge";
            // 
            // analogSyncCheck
            // 
            this.analogSyncCheck.AutoSize = true;
            this.analogSyncCheck.Location = new System.Drawing.Point(9, 68);
            this.analogSyncCheck.Name = "analogSyncCheck";
            this.analogSyncCheck.Text = "Analog sync";
            // 
            // analogFallingCheck
            // 
            this.analogFallingCheck.AutoSize = true;
            this.analogFallingCheck.Location = new System.Drawing.Point(130, 68);
            this.analogFallingCheck.Name = "analogFallingCheck";
            this.analogFallingCheck.Text = "falling edge";
            // 
            // analogLevelCheck
            // 
            this.analogLevelCheck.AutoSize = true;
            this.analogLevelCheck.Location = new System.Drawing.Point(250, 68);
            this.analogLevelCheck.Name = "analogLevelCheck";
            this.analogLevelCheck.Text = "by level";
            // 
            // interfaceIp
            // 
            this.interfaceIp.Location = new System.Drawing.Point(110, 46);
            this.interfaceIp.Name = "interfaceIp";
            // 
            // interfaceMask
            // 
            this.interfaceMask.Location = new System.Drawing.Point(110, 74);
            this.interfaceMask.Name = "interfaceMask";
            // 
            // udpIp
            // 
            this.udpIp.Location = new System.Drawing.Point(110, 102);
            this.udpIp.Name = "udpIp";
            // 
            // calcAngleBtn
            // 
            this.calcAngleBtn.Location = new System.Drawing.Point(200, 96);
            this.calcAngleBtn.Name = "calcAngleBtn";
            this.calcAngleBtn.Size = new System.Drawing.Size(120, 23);
            this.calcAngleBtn.Text = "Calculate angle";
            this.calcAngleBtn.Click += new System.EventHandler(this.calcAngleBtn_Click);
            // 
            // readBtn
            // 
            this.readBtn.Location = new System.Drawing.Point(6, 473);
            this.readBtn.Name = "readBtn";
            this.readBtn.Size = new System.Drawing.Size(90, 23);
            this.readBtn.Text = "Read";
            this.readBtn.Click += new System.EventHandler(this.readBtn_Click);
            // 
            // writeBtn
            // 
            this.writeBtn.Location = new System.Drawing.Point(102, 473);
            this.writeBtn.Name = "writeBtn";
            this.writeBtn.Size = new System.Drawing.Size(90, 23);
            this.writeBtn.Text = "Write";
            this.writeBtn.Click += new System.EventHandler(this.writeBtn_Click);
            // 
            // flushBtn
            // 
            this.flushBtn.Location = new System.Drawing.Point(198, 473);
            this.flushBtn.Name = "flushBtn";
            this.flushBtn.Size = new System.Drawing.Size(90, 23);
            this.flushBtn.Text = "Flush";
            this.flushBtn.Click += new System.EventHandler(this.flushBtn_Click);
            // 
            // defaultBtn
            // 
            this.defaultBtn.Location = new System.Drawing.Point(294, 473);
            this.defaultBtn.Name = "defaultBtn";
            this.defaultBtn.Size = new System.Drawing.Size(90, 23);
            this.defaultBtn.Text = "Default";
            this.defaultBtn.Click += new System.EventHandler(this.defaultBtn_Click);
            // 
            // UCRF620Settings
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.readBtn);
            this.Controls.Add(this.writeBtn);
            this.Controls.Add(this.flushBtn);
            this.Controls.Add(this.defaultBtn);
            this.MinimumSize = new System.Drawing.Size(0, 570);
            this.Name = "UCRF620Settings";
            this.Size = new System.Drawing.Size(403, 570);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stores the scanner, then reuses the Read handler so the controls show its current
        /// parameters at once.
        /// </summary>
        public void setScanner(RF620 sensor)
        {
            scanner = sensor;
            readBtn_Click(this, EventArgs.Empty);
        }

        public RF620 getScanner()
        {
            return scanner;
        }

        /// <summary>
        /// Copies scanner.parameters into the controls. ResultSyncRising, MeasureSyncRising,
        /// AnalogSyncRising and fCurrAngle have no control, so they are neither shown nor changed
        /// by Write.
        /// </summary>
        private void showParameters()
        {
            RF620_Parameters p = scanner.parameters;
            levelNum.Value = p.level;
            integrationNum.Value = p.integration;
            leftBorderNum.Value = p.leftBorder;
            widthWindowNum.Value = p.widthWindow;
            upBorderNum.Value = p.upBorder;
            heightWindowNum.Value = p.heightWindow;
            // Converts the raw angle to degrees rounded to three places: 16384 * 60 / 32767 =
            // 30.00092, shown as 30.001.
            angleNum.Value = Math.Round((decimal)p.angle * 60 / 32767, 3);
            resultSyncCheck.Checked = p.ResultSyncEnable;
            resultFallingCheck.Checked = p.ResultSyncFalling;
            measureSyncCheck.Checked = p.MeasureSyncEnable;
            measureFallingCheck.Checked = p.MeasureSyncFalling;
            analogSyncCheck.Checked = p.AnalogSyncEnable;
            analogFallingCheck.Checked = p.AnalogSyncFalling;
            analogLevelCheck.Checked = p.AnalogSyncLevel;
            dividerNum.Value = p.divider;
            delayNum.Value = p.delay;
            analogPointsNum.Value = p.ComboBoxAnalogOutPoints;
            analogTimeNum.Value = p.ComboBoxAnalogOutTime;
            interfaceIp.SetIPAddress(new IPAddress(new byte[] { p.EditInterfaceIP0, p.EditInterfaceIP1, p.EditInterfaceIP2, p.EditInterfaceIP3 }));
            interfaceMask.SetIPAddress(new IPAddress(new byte[] { p.EditInterfaceMask0, p.EditInterfaceMask1, p.EditInterfaceMask2, p.EditInterfaceMask3 }));
            udpIp.SetIPAddress(new IPAddress(new byte[] { p.EditUDPIP0, p.EditUDPIP1, p.EditUDPIP2, p.EditUDPIP3 }));
            udpPortNum.Value = p.EditUDPPort;
            udpFrequencyNum.Value = p.ComboBoxUDPFrequency;
        }

        /// <summary>
        /// Order matters: ReadParameters refreshes scanner.parameters before showParameters copies
        /// it out.
        /// </summary>
        private void readBtn_Click(object sender, EventArgs e)
        {
            scanner.ReadParameters();
            showParameters();
        }

        private void writeBtn_Click(object sender, EventArgs e)
        {
            // Edits go into the scanner's parameters object in place before WriteParameters is
            // called, so the object holds the new values even if that call fails.
            RF620_Parameters p = scanner.parameters;
            p.level = (byte)levelNum.Value;
            // These casts cannot overflow because each control's Maximum, set in
            // InitializeComponent, fits the target type.
            p.integration = (int)integrationNum.Value;
            p.leftBorder = (byte)leftBorderNum.Value;
            p.widthWindow = (byte)widthWindowNum.Value;
            p.upBorder = (byte)upBorderNum.Value;
            p.heightWindow = (byte)heightWindowNum.Value;
            // Converts degrees back to raw, the inverse of showParameters: 30.001 * 32767 / 60 =
            // 16384.05, rounded to 16384, so a shown value round-trips.
            p.angle = (short)Math.Round(angleNum.Value * 32767 / 60);
            p.ResultSyncEnable = resultSyncCheck.Checked;
            p.ResultSyncFalling = resultFallingCheck.Checked;
            p.MeasureSyncEnable = measureSyncCheck.Checked;
            p.MeasureSyncFalling = measureFallingCheck.Checked;
            p.AnalogSyncEnable = analogSyncCheck.Checked;
            p.AnalogSyncFalling = analogFallingCheck.Checked;
            p.AnalogSyncLevel = analogLevelCheck.Checked;
            p.divider = (byte)dividerNum.Value;
            p.delay = (byte)delayNum.Value;
            p.ComboBoxAnalogOutPoints = (byte)analogPointsNum.Value;
            p.ComboBoxAnalogOutTime = (byte)analogTimeNum.Value;
            // GetAddressBytes returns network order, the same octet order showParameters used to
            // build the address. Indexing 0 to 3 expects an IPv4 address.
            byte[] ip = interfaceIp.GetIPAddress.GetAddressBytes();
            p.EditInterfaceIP0 = ip[0];
            p.EditInterfaceIP1 = ip[1];
            p.EditInterfaceIP2 = ip[2];
            p.EditInterfaceIP3 = ip[3];
            ip = interfaceMask.GetIPAddress.GetAddressBytes();
            p.EditInterfaceMask0 = ip[0];
            p.EditInterfaceMask1 = ip[1];
            p.EditInterfaceMask2 = ip[2];
            p.EditInterfaceMask3 = ip[3];
            ip = udpIp.GetIPAddress.GetAddressBytes();
            p.EditUDPIP0 = ip[0];
            p.EditUDPIP1 = ip[1];
            p.EditUDPIP2 = ip[2];
            p.EditUDPIP3 = ip[3];
            p.EditUDPPort = (ushort)udpPortNum.Value;
            p.ComboBoxUDPFrequency = (byte)udpFrequencyNum.Value;
            scanner.WriteParameters();
        }

        /// <summary>
        /// Does not copy the controls first, so edits not yet written are not in scanner.parameters
        /// when FlushParameters runs.
        /// </summary>
        private void flushBtn_Click(object sender, EventArgs e)
        {
            scanner.FlushParameters();
        }

        /// <summary>
        /// Reads back after SetDefaultParameters so the controls show the parameters as they now
        /// stand.
        /// </summary>
        private void defaultBtn_Click(object sender, EventArgs e)
        {
            scanner.SetDefaultParameters();
            readBtn_Click(sender, e);
        }

        /// <summary>
        /// Only the angle control is refreshed, using the same conversion as showParameters; other
        /// controls keep any unwritten edits.
        /// </summary>
        private void calcAngleBtn_Click(object sender, EventArgs e)
        {
            scanner.calculateAngle();
            angleNum.Value = Math.Round((decimal)scanner.parameters.angle * 60 / 32767, 3);
        }
    }
}
