/*
 * A control that edits an IPv4 address as four 0–255 spinners, 50 pixels apart, with dot labels
 * between them. SetIPAddress copies an address's bytes into the spinners, and GetIPAddress builds
 * a new IPAddress from their current values.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace IpBox
{
    public class IpBox : UserControl
    {
        private NumericUpDown[] octets = new NumericUpDown[4];

        public IpBox()
        {
            for (int i = 0; i < 4; i++)
            {
                octets[i] = new NumericUpDown();
                octets[i].Maximum = 255;
                octets[i].Width = 42;
                octets[i].Location = new System.Drawing.Point(i * 50, 0);
                this.Controls.Add(octets[i]);
                if (i < 3)
                {
                    Label dot = new Label();
                    dot.Text = ".";
                    dot.AutoSize = true;
                    // Each dot sits just right of spinner i, at i*50+42, giving 42, 92 and 142.
                    dot.Location = new System.Drawing.Point(i * 50 + 42, 4);
                    this.Controls.Add(dot);
                }
            }
            // 194 is three 50-pixel columns plus the last 42-wide spinner plus 2.
            this.Size = new System.Drawing.Size(194, 22);
        }

        public void SetIPAddress(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            for (int i = 0; i < 4; i++)
                octets[i].Value = bytes[i];
        }

        public IPAddress GetIPAddress
        {
            get
            {
                byte[] bytes = new byte[4];
                for (int i = 0; i < 4; i++)
                    bytes[i] = (byte)octets[i].Value;
                return new IPAddress(bytes);
            }
        }
    }
}
