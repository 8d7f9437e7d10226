/*
 * The shared profile is set on SensorForm3 before the form is constructed and run as the main
 * window.
 */
using System;
using System.Windows.Forms;

namespace LannoVel
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            SensorForm3.profile = new Core.Profiles.Profile();
            Application.Run(new SensorForm3());
        }
    }
}
