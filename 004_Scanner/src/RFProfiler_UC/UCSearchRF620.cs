/*
 * A control with a Search button and a count box limited to 1 to 10. A click runs
 * RF620Collection.Instance.Search with 620 and the box value as a ushort. It then raises
 * SearchEvent with the returned count so a host can act on it.
 */
using System;
using System.Windows.Forms;
using Scanner;

namespace RFProfiler_UC
{
    public class UCSearchRF620 : UserControl
    {
        public class SearchEventArgs : EventArgs
        {
            public uint count;

            public SearchEventArgs(uint count)
            {
                this.count = count;
            }
        }

        public delegate void SearchEventDelegate(object sender, SearchEventArgs e);

        public event SearchEventDelegate SearchEvent;

        private Button searchBtn;
        private NumericUpDown searchTime;

        public UCSearchRF620()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.searchBtn = new System.Windows.Forms.Button();
            this.searchTime = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.searchTime)).BeginInit();
            this.SuspendLayout();
            // 
            // searchBtn
            // 
            this.searchBtn.Location = new System.Drawing.Point(3, 3);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.Size = new System.Drawing.Size(120, 23);
            this.searchBtn.TabIndex = 0;
            this.searchBtn.Text = "Search";
            this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
            // 
            // searchTime
            // 
            this.searchTime.Location = new System.Drawing.Point(129, 5);
            this.searchTime.Maximum = 10;
            this.searchTime.Minimum = 1;
            this.searchTime.Name = "searchTime";
            this.searchTime.Size = new System.Drawing.Size(45, 20);
            this.searchTime.TabIndex = 1;
            this.searchTime.Value = 1;
            // 
            // UCSearchRF620
            // 
            this.Controls.Add(this.searchBtn);
            this.Controls.Add(this.searchTime);
            this.Name = "UCSearchRF620";
            this.Size = new System.Drawing.Size(198, 44);
            ((System.ComponentModel.ISupportInitialize)(this.searchTime)).EndInit();
            this.ResumeLayout(false);
        }

        private void searchBtn_Click(object sender, EventArgs e)
        {
            uint count = RF620Collection.Instance.Search(620, (ushort)searchTime.Value);
            // When nothing has subscribed, the event is skipped, because invoking a null delegate
            // would throw.
            if (SearchEvent != null)
            {
                SearchEvent(this, new SearchEventArgs(count));
            }
        }
    }
}
