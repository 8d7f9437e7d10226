/*
 * Sets the shared settings' Divider to dxStep / minStepX, rounded to the nearest integer and never
 * below 1.
 */
using System;

namespace ScannerUC
{
    public class UCSettingsRFS3
    {
        public static void deviderCount()
        {
            Scanner.ScannerSettings settings = Scanner.Scanner.Instance.settings;
            settings.Divider = Math.Max(1, (int)Math.Round(settings.dxStep / settings.minStepX));
        }
    }
}
