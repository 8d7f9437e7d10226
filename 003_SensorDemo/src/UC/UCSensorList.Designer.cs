namespace LannoVel.UC
{
    partial class UCSensorList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCSensorList));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.discoverBtn = new System.Windows.Forms.ToolStripButton();
            this.connectBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.measureBtn = new System.Windows.Forms.ToolStripButton();
            this.threadBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.readBtn = new System.Windows.Forms.ToolStripButton();
            this.writeBtn = new System.Windows.Forms.ToolStripButton();
            this.flushBtn = new System.Windows.Forms.ToolStripButton();
            this.restoreBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.oscillBtn = new System.Windows.Forms.ToolStripButton();
            this.oscillFrame = new System.Windows.Forms.ToolStripButton();
            this.settingsBtn = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.pConnect = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pSettings = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pCan = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pEthernet = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pAnalog = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ucConnect = new UCConnect();
            this.ucSettings = new UCSettings();
            this.ucCan = new UCCan();
            this.ucEthernet = new UCEthernet();
            this.ucAnalog = new UCAnalog();
            this.ucSensorInfo = new UCSensorInfo();
            this.statusStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.pConnect.SuspendLayout();
            this.pSettings.SuspendLayout();
            this.pCan.SuspendLayout();
            this.pEthernet.SuspendLayout();
            this.pAnalog.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 649);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(572, 22);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(174, 17);
            this.toolStripStatusLabel.Text = "Current sensor: NOT DETECTED";
            // 
            // toolStrip
            // 
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.discoverBtn,
            this.connectBtn,
            this.toolStripSeparator1,
            this.toolStripSeparator2,
            this.measureBtn,
            this.threadBtn,
            this.toolStripSeparator3,
            this.readBtn,
            this.writeBtn,
            this.flushBtn,
            this.restoreBtn,
            this.toolStripSeparator4,
            this.oscillBtn,
            this.oscillFrame,
            this.settingsBtn});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(572, 37);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "tools";
            // 
            // discoverBtn
            // 
            this.discoverBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.discoverBtn.Image = ((System.Drawing.Image)(resources.GetObject("discoverBtn.Image")));
            this.discoverBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.discoverBtn.Name = "discoverBtn";
            this.discoverBtn.Size = new System.Drawing.Size(34, 34);
            this.discoverBtn.Text = "Discover";
            this.discoverBtn.Click += new System.EventHandler(this.discoverBtn_Click);
            // 
            // connectBtn
            // 
            this.connectBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.connectBtn.Image = ((System.Drawing.Image)(resources.GetObject("connectBtn.Image")));
            this.connectBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.connectBtn.Name = "connectBtn";
            this.connectBtn.Size = new System.Drawing.Size(34, 34);
            this.connectBtn.Text = "Device identification";
            this.connectBtn.Click += new System.EventHandler(this.connectBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 37);
            // 
            // measureBtn
            // 
            this.measureBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.measureBtn.Image = ((System.Drawing.Image)(resources.GetObject("measureBtn.Image")));
            this.measureBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.measureBtn.Name = "measureBtn";
            this.measureBtn.Size = new System.Drawing.Size(34, 34);
            this.measureBtn.Text = "Measure";
            this.measureBtn.Click += new System.EventHandler(this.measureBtn_Click);
            // 
            // threadBtn
            // 
            this.threadBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.threadBtn.Image = ((System.Drawing.Image)(resources.GetObject("threadBtn.Image")));
            this.threadBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.threadBtn.Name = "threadBtn";
            this.threadBtn.Size = new System.Drawing.Size(34, 34);
            this.threadBtn.Text = "Measure Thread";
            this.threadBtn.Click += new System.EventHandler(this.threadBtn_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 37);
            // 
            // readBtn
            // 
            this.readBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.readBtn.Image = ((System.Drawing.Image)(resources.GetObject("readBtn.Image")));
            this.readBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.readBtn.Name = "readBtn";
            this.readBtn.Size = new System.Drawing.Size(34, 34);
            this.readBtn.Text = "Read";
            this.readBtn.Click += new System.EventHandler(this.readBtn_Click);
            // 
            // writeBtn
            // 
            this.writeBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.writeBtn.Image = ((System.Drawing.Image)(resources.GetObject("writeBtn.Image")));
            this.writeBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.writeBtn.Name = "writeBtn";
            this.writeBtn.Size = new System.Drawing.Size(34, 34);
            this.writeBtn.Text = "Write";
            this.writeBtn.Click += new System.EventHandler(this.writeBtn_Click);
            // 
            // flushBtn
            // 
            this.flushBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.flushBtn.Image = ((System.Drawing.Image)(resources.GetObject("flushBtn.Image")));
            this.flushBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.flushBtn.Name = "flushBtn";
            this.flushBtn.Size = new System.Drawing.Size(34, 34);
            this.flushBtn.Text = "Flush";
            this.flushBtn.Click += new System.EventHandler(this.flushBtn_Click);
            // 
            // restoreBtn
            // 
            this.restoreBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.restoreBtn.Image = ((System.Drawing.Image)(resources.GetObject("restoreBtn.Image")));
            this.restoreBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.restoreBtn.Name = "restoreBtn";
            this.restoreBtn.Size = new System.Drawing.Size(34, 34);
            this.restoreBtn.Text = "Restore defaulst";
            this.restoreBtn.Click += new System.EventHandler(this.restoreBtn_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 37);
            // 
            // oscillBtn
            // 
            this.oscillBtn.CheckOnClick = true;
            this.oscillBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.oscillBtn.Image = ((System.Drawing.Image)(resources.GetObject("oscillBtn.Image")));
            this.oscillBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.oscillBtn.Name = "oscillBtn";
            this.oscillBtn.Size = new System.Drawing.Size(34, 34);
            this.oscillBtn.Text = "Oscilloscope";
            this.oscillBtn.Click += new System.EventHandler(this.oscillBtn_Click);
            // 
            // oscillFrame
            // 
            this.oscillFrame.CheckOnClick = true;
            this.oscillFrame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.oscillFrame.Enabled = false;
            this.oscillFrame.Image = ((System.Drawing.Image)(resources.GetObject("oscillFrame.Image")));
            this.oscillFrame.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.oscillFrame.Name = "oscillFrame";
            this.oscillFrame.Size = new System.Drawing.Size(34, 34);
            this.oscillFrame.Text = "Frame/Window";
            this.oscillFrame.Click += new System.EventHandler(this.oscillFrame_Click);
            // 
            // settingsBtn
            // 
            this.settingsBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.settingsBtn.Image = ((System.Drawing.Image)(resources.GetObject("settingsBtn.Image")));
            this.settingsBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.settingsBtn.Name = "settingsBtn";
            this.settingsBtn.Size = new System.Drawing.Size(34, 34);
            this.settingsBtn.Text = "Settings";
            this.settingsBtn.Click += new System.EventHandler(this.settingsBtn_Click);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.tabControl, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.ucSensorInfo, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 37);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(572, 612);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pConnect);
            this.tabControl.Controls.Add(this.pSettings);
            this.tabControl.Controls.Add(this.pCan);
            this.tabControl.Controls.Add(this.pEthernet);
            this.tabControl.Controls.Add(this.pAnalog);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(3, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(566, 450);
            this.tabControl.TabIndex = 0;
            // 
            // pConnect
            // 
            this.pConnect.AutoScroll = true;
            this.pConnect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pConnect.Controls.Add(this.panel1);
            this.pConnect.Controls.Add(this.ucConnect);
            this.pConnect.Location = new System.Drawing.Point(4, 22);
            this.pConnect.Name = "pConnect";
            this.pConnect.Padding = new System.Windows.Forms.Padding(3);
            this.pConnect.Size = new System.Drawing.Size(558, 424);
            this.pConnect.TabIndex = 0;
            this.pConnect.Text = "Device identification";
            this.pConnect.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 284);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(552, 137);
            this.panel1.TabIndex = 1;
            // 
            // pSettings
            // 
            this.pSettings.AutoScroll = true;
            this.pSettings.Controls.Add(this.panel2);
            this.pSettings.Controls.Add(this.ucSettings);
            this.pSettings.Location = new System.Drawing.Point(4, 22);
            this.pSettings.Name = "pSettings";
            this.pSettings.Size = new System.Drawing.Size(558, 424);
            this.pSettings.TabIndex = 1;
            this.pSettings.Text = "Settings";
            this.pSettings.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 235);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(558, 189);
            this.panel2.TabIndex = 1;
            // 
            // pCan
            // 
            this.pCan.AutoScroll = true;
            this.pCan.Controls.Add(this.panel3);
            this.pCan.Controls.Add(this.ucCan);
            this.pCan.Location = new System.Drawing.Point(4, 22);
            this.pCan.Name = "pCan";
            this.pCan.Size = new System.Drawing.Size(558, 424);
            this.pCan.TabIndex = 2;
            this.pCan.Text = "CAN";
            this.pCan.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 166);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(558, 258);
            this.panel3.TabIndex = 1;
            // 
            // pEthernet
            // 
            this.pEthernet.AutoScroll = true;
            this.pEthernet.Controls.Add(this.panel4);
            this.pEthernet.Controls.Add(this.ucEthernet);
            this.pEthernet.Location = new System.Drawing.Point(4, 22);
            this.pEthernet.Name = "pEthernet";
            this.pEthernet.Size = new System.Drawing.Size(558, 424);
            this.pEthernet.TabIndex = 3;
            this.pEthernet.Text = "Ethernet";
            this.pEthernet.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 180);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(558, 244);
            this.panel4.TabIndex = 1;
            // 
            // pAnalog
            // 
            this.pAnalog.AutoScroll = true;
            this.pAnalog.Controls.Add(this.panel5);
            this.pAnalog.Controls.Add(this.ucAnalog);
            this.pAnalog.Location = new System.Drawing.Point(4, 22);
            this.pAnalog.Name = "pAnalog";
            this.pAnalog.Size = new System.Drawing.Size(558, 424);
            this.pAnalog.TabIndex = 4;
            this.pAnalog.Text = "Analog";
            this.pAnalog.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 150);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(558, 274);
            this.panel5.TabIndex = 1;
            // 
            // ucConnect
            // 
            this.ucConnect.AutoScroll = true;
            this.ucConnect.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucConnect.Location = new System.Drawing.Point(3, 3);
            this.ucConnect.MinimumSize = new System.Drawing.Size(210, 230);
            this.ucConnect.Name = "ucConnect";
            this.ucConnect.Size = new System.Drawing.Size(552, 281);
            this.ucConnect.TabIndex = 0;
            this.ucConnect.Load += new System.EventHandler(this.ucConnect_Load);
            this.ucConnect.additionalInterfaceChanged += new UCConnect.AdditionalInterfaceChanged(this.ucConnect_additionalInterfaceChanged);
            // 
            // ucSettings
            // 
            this.ucSettings.AutoScroll = true;
            this.ucSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucSettings.Location = new System.Drawing.Point(0, 0);
            this.ucSettings.MinimumSize = new System.Drawing.Size(220, 235);
            this.ucSettings.Name = "ucSettings";
            this.ucSettings.Size = new System.Drawing.Size(558, 235);
            this.ucSettings.TabIndex = 0;
            // 
            // ucCan
            // 
            this.ucCan.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucCan.Location = new System.Drawing.Point(0, 0);
            this.ucCan.MinimumSize = new System.Drawing.Size(209, 166);
            this.ucCan.Name = "ucCan";
            this.ucCan.Size = new System.Drawing.Size(558, 166);
            this.ucCan.TabIndex = 0;
            // 
            // ucEthernet
            // 
            this.ucEthernet.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucEthernet.Location = new System.Drawing.Point(0, 0);
            this.ucEthernet.MinimumSize = new System.Drawing.Size(240, 180);
            this.ucEthernet.Name = "ucEthernet";
            this.ucEthernet.Size = new System.Drawing.Size(558, 180);
            this.ucEthernet.TabIndex = 0;
            // 
            // ucAnalog
            // 
            this.ucAnalog.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucAnalog.Location = new System.Drawing.Point(0, 0);
            this.ucAnalog.MinimumSize = new System.Drawing.Size(175, 147);
            this.ucAnalog.Name = "ucAnalog";
            this.ucAnalog.Size = new System.Drawing.Size(558, 150);
            this.ucAnalog.TabIndex = 0;
            // 
            // ucSensorInfo
            // 
            this.ucSensorInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSensorInfo.Location = new System.Drawing.Point(3, 459);
            this.ucSensorInfo.MaximumSize = new System.Drawing.Size(0, 250);
            this.ucSensorInfo.MinimumSize = new System.Drawing.Size(0, 150);
            this.ucSensorInfo.Name = "ucSensorInfo";
            this.ucSensorInfo.Size = new System.Drawing.Size(566, 150);
            this.ucSensorInfo.TabIndex = 1;
            // 
            // UCSensorList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Name = "UCSensorList";
            this.Size = new System.Drawing.Size(572, 671);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.pConnect.ResumeLayout(false);
            this.pSettings.ResumeLayout(false);
            this.pCan.ResumeLayout(false);
            this.pEthernet.ResumeLayout(false);
            this.pAnalog.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage pConnect;
        private UCSensorInfo ucSensorInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.TabPage pSettings;
        private System.Windows.Forms.TabPage pCan;
        private System.Windows.Forms.TabPage pEthernet;
        private System.Windows.Forms.TabPage pAnalog;
        private System.Windows.Forms.ToolStripButton discoverBtn;
        private System.Windows.Forms.ToolStripButton measureBtn;
        private System.Windows.Forms.ToolStripButton threadBtn;
        private UCConnect ucConnect;
        private System.Windows.Forms.ToolStripButton writeBtn;
        private System.Windows.Forms.ToolStripButton flushBtn;
        private System.Windows.Forms.ToolStripButton restoreBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton readBtn;
        private System.Windows.Forms.ToolStripButton connectBtn;
        private UCSettings ucSettings;
        private UCCan ucCan;
        private UCEthernet ucEthernet;
        private UCAnalog ucAnalog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton oscillBtn;
        private System.Windows.Forms.ToolStripButton oscillFrame;
        private System.Windows.Forms.ToolStripButton settingsBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    }
}
