/*
 * Declares two data holders for the scanner: a byte-packed device-info record with inline
 * fixed-size buffers, and a plain class of configuration values that the settings panel reads and
 * writes.
 */
using System;
using System.Runtime.InteropServices;

namespace Scanner
{
    /// <summary>
    /// Pack = 1 with fixed buffers gives 2 + 4 + 6 + 20 = 32 bytes before pNext with no padding,
    /// followed by a pointer-sized field. The fixed buffers require the unsafe modifier.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct UDP_DEVINFOBLOCK_PC
    {
        public ushort usDeviceType;
        public fixed byte ucIP[4];
        public fixed byte ucMAC[6];
        public fixed byte ucInfo[20];
        public IntPtr pNext;
    }

    public class RF620_Parameters
    {
        public byte level;
        public int integration;
        public byte leftBorder;
        public byte widthWindow;
        public byte upBorder;
        public byte heightWindow;
        /// <summary>
        /// Raw signed angle. The settings panel shows it in degrees as angle * 60 / 32767, so
        /// ±32767 maps to ±60.
        /// </summary>
        public short angle;
        public float fCurrAngle;
        public bool ResultSyncEnable;
        public bool ResultSyncRising;
        public bool ResultSyncFalling;
        public bool MeasureSyncEnable;
        public bool MeasureSyncRising;
        public bool MeasureSyncFalling;
        public bool AnalogSyncEnable;
        public bool AnalogSyncRising;
        public bool AnalogSyncFalling;
        public bool AnalogSyncLevel;
        public byte divider;
        public byte delay;
        public byte ComboBoxAnalogOutPoints;
        public byte ComboBoxAnalogOutTime;
        /// <summary>
        /// Each address is stored as four separate octets, index 0 first, in the byte order
        /// IPAddress uses.
        /// </summary>
        public byte EditInterfaceIP0;
        public byte EditInterfaceIP1;
        public byte EditInterfaceIP2;
        public byte EditInterfaceIP3;
        public byte EditInterfaceMask0;
        public byte EditInterfaceMask1;
        public byte EditInterfaceMask2;
        public byte EditInterfaceMask3;
        public byte EditUDPIP0;
        public byte EditUDPIP1;
        public byte EditUDPIP2;
        public byte EditUDPIP3;
        public ushort EditUDPPort;
        public byte ComboBoxUDPFrequency;
    }
}
