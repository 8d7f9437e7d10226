using System;
using System.Windows.Forms;
using Scanner;

namespace RFProfiler_UC
{
    /// <summary>
    /// Editor of an RF620 scanner's parameters (RF620_Parameters).
    /// </summary>
    public class UCRF620Settings : UserControl
    {
        private RF620 scanner;

        public void setScanner(RF620 sensor)
        {
            scanner = sensor;
        }

        public RF620 getScanner()
        {
            return scanner;
        }
    }
}
