/*
 * A WinForms control that puts an RF620 search control above a list box of found sensors. When the
 * search control raises SearchEvent, OnNewSensors rebuilds the list from RF620Collection.Instance
 * and then raises SenUpdate. Each entry is plain text holding a serial number and an IP. Selecting
 * an entry, or choosing "Settings..." from the list's context menu, parses that text back into
 * serial and IP to look the sensor up again. One path sets a tooltip and the other opens a
 * settings form.
 */
using System;
using System.Windows.Forms;
using RFProfiler_UC;

namespace Scanner.UC620
{
    public class UCSettings620 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Owns the context menu and tooltip, which are created with it as their container, so
        /// disposing it releases both.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RFProfiler_UC.UCSearchRF620 ucSearchRF620;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ListBox sensorsList;
        private System.Windows.Forms.ContextMenuStrip contextSensors;
        private System.Windows.Forms.ToolStripMenuItem SettingsTool;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTipSensors;

        /// <summary>
        /// Disposes the components container only on explicit disposal, not from the finalizer
        /// path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// UI Controls ///
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ucSearchRF620 = new RFProfiler_UC.UCSearchRF620();
            this.sensorsList = new System.Windows.Forms.ListBox();
            this.contextSensors = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipSensors = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.contextSensors.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.ucSearchRF620, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.sensorsList, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(204, 223);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // ucSearchRF620
            // 
            this.ucSearchRF620.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSearchRF620.Location = new System.Drawing.Point(3, 3);
            this.ucSearchRF620.Name = "ucSearchRF620";
            this.ucSearchRF620.Size = new System.Drawing.Size(198, 44);
            this.ucSearchRF620.TabIndex = 0;
            this.ucSearchRF620.Load += new System.EventHandler(this.loadingSearch);
            // 
            // sensorsList
            // 
            this.sensorsList.ContextMenuStrip = this.contextSensors;
            this.sensorsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensorsList.FormattingEnabled = true;
            this.sensorsList.Location = new System.Drawing.Point(3, 53);
            this.sensorsList.Name = "sensorsList";
            this.sensorsList.Size = new System.Drawing.Size(198, 160);
            this.sensorsList.TabIndex = 1;
            this.sensorsList.SelectedIndexChanged += new System.EventHandler(this.toolTipMaker);
            this.sensorsList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sensorsList_MouseDown);
            // 
            // contextSensors
            // 
            this.contextSensors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem});
            this.contextSensors.Name = "contextSensors";
            this.contextSensors.Size = new System.Drawing.Size(126, 26);
            this.contextSensors.Opening += new System.ComponentModel.CancelEventHandler(this.contextSensors_Opening);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.settingsToolStripMenuItem.Text = "Settings...";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // UCSettings620
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UCSettings620";
            this.Size = new System.Drawing.Size(204, 223);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.contextSensors.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        //////////////////////////////////////////////////////////////////////////////
        /// IMPLEMENTATION ////
        //////////////////////////////////////////////////////////////////////////////
        
        public delegate void SensorsUpdate(EventArgs e);

        public UCSettings620()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which is where ucSearchRF620 is created.
            ucSearchRF620.SearchEvent += new UCSearchRF620.SearchEventDelegate(this.OnNewSensors);
        }


        //Events Declarations
        public event SensorsUpdate SenUpdate;
        public SensorsUpdate e;

        /// <summary>
        /// Builds entries as the serial, then " *:: " if connected or " :: " if not, then the IP;
        /// serial 12345 connected gives "12345 *:: " followed by its IP.
        /// </summary>
        public void OnNewSensors(Object sender, UCSearchRF620.SearchEventArgs e)
        {
            sensorsList.Items.Clear();
            foreach (RF620 sen in RF620Collection.Instance.sensors)
            {
                String description = sen.serialNumber.ToString();
                if (sen.connected)
                {
                    description += @" *:: " + sen.ipAddr;
                }
                else
                {
                    description += @" :: " + sen.ipAddr;
                }
                sensorsList.Items.Add(description);
            }
            // SenUpdate is null when nobody has subscribed, so it is raised only if a handler
            // exists.
            if (SenUpdate != null)
            {
                SenUpdate(new EventArgs());
            }
        }

        private void contextSensors_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void sensorsList_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no selection the menu does nothing.
            if (sensorsList.SelectedItem == null)
            {
                return;
            }
            String SerialStr = (String)sensorsList.SelectedItem;
            // For "12345 *:: " plus an IP, the text before "::" trims to "12345 *"; removing from
            // the star and trimming leaves "12345". A disconnected entry is already "12345" after
            // the first trim.
            SerialStr = SerialStr.Substring(0, SerialStr.IndexOf("::")).Trim();
            if (SerialStr.Contains("*"))
            {
                SerialStr = SerialStr.Remove(SerialStr.IndexOf("*"));
                SerialStr = SerialStr.Trim();
            }
            String ipStr = (String)sensorsList.SelectedItem;
            // Starts three characters past "::", skipping it and the following space, and takes
            // the rest of the string as the IP.
            ipStr = ipStr.Substring(ipStr.IndexOf("::") + 3, ipStr.Length - 3 - ipStr.IndexOf("::")).Trim();
            // int.Parse throws if the serial part is not numeric; a null result means the sensor
            // is no longer in the collection, and no form opens.
            RF620 sensor = RF620Collection.Instance.getSensor(int.Parse(SerialStr), ipStr);
            if (sensor != null)
            {
                UCRF620SettingsForm form = new UCRF620SettingsForm(sensor);
                form.Show();
            }
        }

        /// <summary>
        /// The argument is cast to RF620, so any other type throws InvalidCastException.
        /// </summary>
        private static void showSettingsWindow(object rf)
        {
            UCRF620SettingsForm form = new UCRF620SettingsForm((RF620)rf);
            form.Show();
        }

        private void sensorsList_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Repeats the parsing in settingsToolStripMenuItem_Click and clears the tooltip when
        /// nothing is selected.
        /// </summary>
        private void toolTipMaker(object sender, EventArgs e)
        {
            if (sensorsList.SelectedItem == null)
            {
                toolTipSensors.SetToolTip(sensorsList, @"");
                return;
            }
            String SerialStr = (String)sensorsList.SelectedItem;
            SerialStr = SerialStr.Substring(0, SerialStr.IndexOf("::")).Trim();
            if (SerialStr.Contains("*"))
            {
                SerialStr = SerialStr.Remove(SerialStr.IndexOf("*"));
                SerialStr = SerialStr.Trim();
            }
            String ipStr = (String)sensorsList.SelectedItem;
            ipStr = ipStr.Substring(ipStr.IndexOf("::") + 3, ipStr.Length - 3 - ipStr.IndexOf("::")).Trim();
            RF620 sensor = RF620Collection.Instance.getSensor(int.Parse(SerialStr), ipStr);
            if (sensor != null)
            {
                toolTipSensors.SetToolTip(sensorsList, sensor.getDescription());
            }
        }

        private void loadingSearch(object sender, EventArgs e)
        {

        }
    }
}
