/*
 * A form filled by one RF620 settings control that is bound to the given sensor. A sensor with
 * socket 0 is connected here and isConnectedBefore is cleared. Closing disconnects only in that
 * case, so a sensor that arrived already connected stays connected.
 */
using System.Windows.Forms;

namespace Scanner.UC620
{
public class UCRF620SettingsForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private RFProfiler_UC.UCRF620Settings ucrF620Settings1;

		public UCRF620SettingsForm(RF620 sensor)
		{
			InitializeComponent();
			if (sensor.socket == 0)
			{
				sensor.Connect();
				isConnectedBefore = false;
			}
			ucrF620Settings1.setScanner(sensor);
		}

        void closeForm(object sender, FormClosingEventArgs e)
        {
            if (!isConnectedBefore)
            {
               ucrF620Settings1.getScanner().Disconnect();
            }
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ucrF620Settings1 = new RFProfiler_UC.UCRF620Settings();
			this.SuspendLayout();
			FormClosing += closeForm;
			// 
			// ucrF620Settings1
			// 
			this.ucrF620Settings1.AutoSize = true;
			this.ucrF620Settings1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucrF620Settings1.Location = new System.Drawing.Point(0, 0);
			this.ucrF620Settings1.MaximumSize = new System.Drawing.Size(0, 2500);
			this.ucrF620Settings1.MinimumSize = new System.Drawing.Size(0, 570);
			this.ucrF620Settings1.Name = "ucrF620Settings1";
			this.ucrF620Settings1.Size = new System.Drawing.Size(403, 593);
			this.ucrF620Settings1.TabIndex = 0;
			// 
			// UCRF620SettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(403, 593);
			this.Controls.Add(this.ucrF620Settings1);
			this.Name = "UCRF620SettingsForm";
			this.Text = "UCRF620SettingsForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private readonly bool isConnectedBefore = true;
	}
}
