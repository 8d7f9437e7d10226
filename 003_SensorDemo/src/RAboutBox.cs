/*
 * An about dialog whose OK button only closes it. Its controls come from InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class RAboutBox : Form
    {
        public RAboutBox()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
