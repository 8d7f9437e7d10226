/*
 * Holds scanner parameters as public fields that other code reads and writes directly. The
 * device-info fields start at their type defaults, while the averaging, speed, step, work-area and
 * Z-range fields start at fixed values.
 */
namespace Scanner
{
    public class ScannerSettings
    {
        public byte bInfoSystem;
        public int dwHardwareVersion;
        public int dwSoftwareVersion;
        public float fSensorBase;
        public float fSensorRange;
        public float fWorkAreaHeight;
        public int wSerial;
        public float AverageValue = 1f;
        /// <summary>
        /// UCSettingsRFS3.deviderCount overwrites this with round(dxStep / minStepX), which gives 5
        /// for the defaults 0.05 and 0.01.
        /// </summary>
        public int Divider = 6;
        public float XSpeed = 15f;
        public float YSpeed = 5f;
        public float dxStep = 0.05f;
        public float dyStep = 0.1f;
        public float fWorkAreaWidth = 0.01f;
        public string ipAddr = "203.0.113.104";
        public float maxZ = 99f;
        public float minStepX = 0.01f;
        public float minStepY = 0.01f;
        public float minZ = 1f;
        public float xDistance = 100f;
        public float yDistance = 110f;
    }
}
