using System;

namespace ScannerUC
{
    /// <summary>
    /// RFS3 scan settings.
    /// </summary>
    public class UCSettingsRFS3
    {
        /// <summary>
        /// Divider of the scan: how many X micro-steps lie between two measurements (dxStep / minStepX).
        /// </summary>
        public static void deviderCount()
        {
            Scanner.ScannerSettings settings = Scanner.Scanner.Instance.settings;
            settings.Divider = Math.Max(1, (int)Math.Round(settings.dxStep / settings.minStepX));
        }
    }
}
