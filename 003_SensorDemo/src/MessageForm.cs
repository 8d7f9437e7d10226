/*
 * A yes/no prompt, placed 40 pixels right of and below the given point, with captions from the
 * sensor language pack. Each button stores its answer in result and closes the form, so the caller
 * reads result after closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanguagePack;

namespace LannoVel
{
    public partial class MessageForm : Form
    {
        /// <summary>
        /// This stays at its default, None, if the form closes without either button.
        /// </summary>
        public DialogResult result;

        public MessageForm(int x, int y)
        {
            InitializeComponent();
            this.Location = new Point(x + 40, y + 40);
            this.Text = RFLanguage.Instance.sensor_lang.MFFormName;
            txtLbl.Text = RFLanguage.Instance.sensor_lang.MFTXT;
            yesBtn.Text = RFLanguage.Instance.sensor_lang.MFYes;
            noBtn.Text = RFLanguage.Instance.sensor_lang.MFNo;
        }

        private void yesBtn_Click(object sender, EventArgs e)
        {
            result = DialogResult.Yes;
            this.Close();
        }

        private void noBtn_Click(object sender, EventArgs e)
        {
            result = DialogResult.No;
            this.Close();
        }
    }
}
