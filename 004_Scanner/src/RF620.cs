using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Scanner
{
    /// <summary>
    /// Wraps one RF620 sensor from rf620LanLib.dll. The TCP handle (socket) and the UDP handle
    /// (socket_UDP) are kept separate, and 0 means no handle. Range and scale fields come from
    /// RF620Collection.GetDeviceInformation and must be set before GetProfile can scale points.
    /// </summary>
    public class RF620
    {
        public uint socket;
        public uint socket_UDP;
        public bool connected;
        
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		private static extern UInt32 RF620_UDP_Connect(UInt16 addr);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 RF620_Connect(ref UDP_DEVINFOBLOCK_PC dib);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RF620_UDP_Disconnect(UInt32 sock);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RF620_Disconnect(UInt32 sock);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RF620_ReadParams(UInt32 sock, IntPtr p);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RF620_WriteParams(UInt32 sock, IntPtr p);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RF620_FlushParams(UInt32 sock, bool y);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr RF_Search(UInt16 b1, UInt16 b2);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RF620_GetResult(UInt32 bn, IntPtr fl);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RF620_UDP_GetResult(UInt32 bn, IntPtr fl);
        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RF620_CalcAngle(UInt32 bn, IntPtr fl);
        public UDP_DEVINFOBLOCK_PC devInfoBlock;
        
        public void testUDP()
        {
            IntPtr lp = RF_Search(620, 2000);
            try
            {
                 UDP_DEVINFOBLOCK_PC dev = (UDP_DEVINFOBLOCK_PC)Marshal.PtrToStructure(lp, typeof(UDP_DEVINFOBLOCK_PC));
            }catch(Exception){}
            UInt32 sock = RF620_UDP_Connect(6003);
            IntPtr buffer = Marshal.AllocHGlobal(2 * 4096);
            float[] data = new float[2048];
            RF620_UDP_GetResult(sock, buffer);
            Marshal.Copy(buffer, data, 0, 4);
            Marshal.FreeHGlobal(buffer);
            RF620_UDP_Disconnect(sock);

        }
        
        public byte protocol;
        public byte syncronization;
        public byte measureSync;
        public byte analogOut;
        public byte laserBeamModulation;
        public int serialNumber;
        public int measuringRange;
        public int zRange;
        public int xRange;
        public int xRangeE;
        public int discreeteValue;
        public int errValue;
        public int firmware;
        public string ipAddr;
        public string macAddr;
        public string deviceType;
        public int laserPosition;
        public int laserIntegration;
        /// <summary>
        /// Kept between calls so that WriteParameters sends back every byte it does not map exactly
        /// as ReadParameters last left it. That covers offsets 3, 4, 9, 13, 33 onward and bit 7 of
        /// offset 12. Before any read those bytes are zero.
        /// </summary>
        private byte[] paramArr = new byte[512];
        public RF620_Parameters parameters = new RF620_Parameters();
        
        /// <summary>
        /// A returned handle of 0 counts as failure, and connected is then left unchanged.
        /// </summary>
        public void Connect()
        {
         	socket = RF620_Connect(ref devInfoBlock);
            if (socket != 0) connected = true;
        }

        /// <summary>
        /// Parameters are read over a short TCP session only to learn the UDP port. The TCP handle
        /// is closed before the UDP one is opened, so afterwards only socket_UDP is live. TCP calls
        /// such as ReadParameters, WriteParameters and GetProfile then use socket 0.
        /// </summary>
        public void ConnectUDP() {
        	socket = RF620_Connect(ref devInfoBlock);
            ReadParameters();
            Disconnect();
            socket = 0;
        	socket_UDP = RF620_UDP_Connect((ushort)parameters.EditUDPPort);
        	if (socket_UDP != 0) connected = true;
        }
        
        /// <summary>
        /// connected is cleared and the handle zeroed even when the native call reports failure.
        /// DisconnectUDP follows the same rule for socket_UDP.
        /// </summary>
        public bool Disconnect()
        {
            connected = false;
            bool ret = RF620_Disconnect(socket);
            socket = 0;
            return ret;
        }

        public bool DisconnectUDP()
        {
        	connected = false;
            bool ret = RF620_UDP_Disconnect(socket_UDP);
            socket_UDP = 0;
            return ret;
        }
        
        /// <summary>
        /// Reads the 512-byte (0x200) block, matching the size of paramArr. Multi-byte fields are
        /// little-endian, with the low byte at the lower offset. On a failed read paramArr and
        /// parameters stay unchanged and false is returned.
        /// </summary>
        public bool ReadParameters()
        {
            IntPtr p = Marshal.AllocHGlobal(0x200);
            if (!RF620_ReadParams(socket, p))
            {
                Marshal.FreeHGlobal(p);
                return false;
            }
            Marshal.Copy(p, paramArr, 0, 0x200);
            Marshal.FreeHGlobal(p);
            parameters.level = paramArr[0];
            // With offset 1 = 0x34 and offset 2 = 0x12, integration is 0x1234 = 4660; the result
            // is always 0..65535.
            parameters.integration = paramArr[2];
            parameters.integration <<= 0x8;
            parameters.integration |= paramArr[1];
            parameters.integration &= 65535;
            parameters.leftBorder = paramArr[5];
            parameters.widthWindow = paramArr[6];
            parameters.upBorder = paramArr[7];
            parameters.heightWindow = paramArr[8];
            // Signed 16-bit value: offsets 10/11 = 0x00/0x80 give -32768, and 0xFF/0x7F give
            // 32767.
            parameters.angle = (short)(paramArr[11] << 0x8 | paramArr[10]);
            // Offset 12 bit map: bit 0 result sync on, bit 1 result sync on falling edge, bit 2
            // measure sync on, bit 3 measure falling edge, bit 4 analog sync on, bit 5 analog
            // falling edge, bit 6 analog sync level. Bit 7 is not read.
            if ((paramArr[12] & 1) == 1)
            {
                parameters.ResultSyncEnable = true;
            }
            else
            {
                parameters.ResultSyncEnable = false;
            }
            // Each Rising/Falling pair is always set as opposites; a clear edge bit means rising.
            parameters.ResultSyncRising = true;
            parameters.ResultSyncFalling = false;
            if ((paramArr[12] & 2) == 2)
            {
                parameters.ResultSyncRising = false;
                parameters.ResultSyncFalling = true;
            }
            if ((paramArr[12] & 4) == 4)
            {
                parameters.MeasureSyncEnable = true;
            }
            else
            {
                parameters.MeasureSyncEnable = false;
            }
            parameters.MeasureSyncRising = true;
            parameters.MeasureSyncFalling = false;
            if ((paramArr[12] & 8) == 8)
            {
                parameters.MeasureSyncRising = false;
                parameters.MeasureSyncFalling = true;
            }
            if ((paramArr[12] & 16) == 16)
            {
                parameters.AnalogSyncEnable = true;
            }
            else
            {
                parameters.AnalogSyncEnable = false;
            }
            parameters.AnalogSyncRising = true;
            parameters.AnalogSyncFalling = false;
            if ((paramArr[12] & 32) == 32)
            {
                parameters.AnalogSyncRising = false;
                parameters.AnalogSyncFalling = true;
            }
            if ((paramArr[12] & 0x40) == 0x40)
            {
                parameters.AnalogSyncLevel = true;
            }
            else
            {
                parameters.AnalogSyncLevel = false;
            }
            parameters.divider = paramArr[14];
            parameters.delay = paramArr[15];
            parameters.ComboBoxAnalogOutPoints = paramArr[16];
            parameters.ComboBoxAnalogOutTime = paramArr[17];
            // Each four-byte address is stored in reverse: field 0 comes from the highest offset
            // (21) and field 3 from the lowest (18). The mask (22-25) and the UDP address (26-29)
            // follow the same order, and WriteParameters mirrors it.
            parameters.EditInterfaceIP0 = paramArr[21];
            parameters.EditInterfaceIP1 = paramArr[20];
            parameters.EditInterfaceIP2 = paramArr[19];
            parameters.EditInterfaceIP3 = paramArr[18];
            parameters.EditInterfaceMask0 = paramArr[25];
            parameters.EditInterfaceMask1 = paramArr[24];
            parameters.EditInterfaceMask2 = paramArr[23];
            parameters.EditInterfaceMask3 = paramArr[22];
            parameters.EditUDPIP0 = paramArr[29];
            parameters.EditUDPIP1 = paramArr[28];
            parameters.EditUDPIP2 = paramArr[27];
            parameters.EditUDPIP3 = paramArr[26];
            // With offsets 30/31 = 0x73/0x17, the port is 0x1773 = 6003.
            parameters.EditUDPPort = (ushort)(paramArr[31] << 8 | paramArr[30]);
            parameters.ComboBoxUDPFrequency = paramArr[32];
            // angle * 60 is integer math and fits easily (32767 * 60 = 1966020). The float
            // division then maps 32767 to 60.0 and -32768 to about -60.0018.
            parameters.fCurrAngle = parameters.angle * 60 / 32767f;
            return true;
        }

        /// <summary>
        /// Inverse of ReadParameters over the same offsets; it then sends the whole 512-byte
        /// paramArr. Only the Falling flags are written, never the Rising ones.
        /// </summary>
        public bool WriteParameters()
        {
            paramArr[0] = parameters.level;
            paramArr[1] = (byte)(parameters.integration & 0xff);
            paramArr[2] = (byte)((parameters.integration >> 8) & 0xff);
            paramArr[5] = parameters.leftBorder;
            paramArr[6] = parameters.widthWindow;
            paramArr[7] = parameters.upBorder;
            paramArr[8] = parameters.heightWindow;
            // The short is widened with sign extension, but masking keeps the two's-complement
            // bytes. So -1 writes 0xFF, 0xFF and -32768 writes 0x00, 0x80.
            paramArr[10] = (byte)(parameters.angle & 0xff);
            paramArr[11] = (byte)((parameters.angle >> 8) & 0xff);
            // Each flag sets or clears only its own bit, so bit 7 of offset 12 keeps the value
            // last read.
            if (parameters.ResultSyncEnable) paramArr[12] |= 1;
            else paramArr[12] &= 0xfe;
            if (parameters.ResultSyncFalling) paramArr[12] |= 2;
            else paramArr[12] &= 0xfd;
            if (parameters.MeasureSyncEnable) paramArr[12] |= 4;
            else paramArr[12] &= 0xfb;
            if (parameters.MeasureSyncFalling) paramArr[12] |= 8;
            else paramArr[12] &= 0xf7;
            if (parameters.AnalogSyncEnable) paramArr[12] |= 16;
            else paramArr[12] &= 0xef;
            if (parameters.AnalogSyncFalling) paramArr[12] |= 32;
            else paramArr[12] &= 0xdf;
            if (parameters.AnalogSyncLevel) paramArr[12] |= 0x40;
            else paramArr[12] &= 0xbf;

            paramArr[14] = parameters.divider;
            paramArr[15] = parameters.delay;
            paramArr[16] = parameters.ComboBoxAnalogOutPoints;
            paramArr[17] = parameters.ComboBoxAnalogOutTime;
            paramArr[21] = parameters.EditInterfaceIP0;
            paramArr[20] = parameters.EditInterfaceIP1;
            paramArr[19] = parameters.EditInterfaceIP2;
            paramArr[18] = parameters.EditInterfaceIP3;
            paramArr[25] = parameters.EditInterfaceMask0;
            paramArr[24] = parameters.EditInterfaceMask1;
            paramArr[23] = parameters.EditInterfaceMask2;
            paramArr[22] = parameters.EditInterfaceMask3;
            paramArr[29] = parameters.EditUDPIP0;
            paramArr[28] = parameters.EditUDPIP1;
            paramArr[27] = parameters.EditUDPIP2;
            paramArr[26] = parameters.EditUDPIP3;
            paramArr[30] = (byte)(parameters.EditUDPPort & 0xff);
            paramArr[31] = (byte)((parameters.EditUDPPort >> 8) & 0xff);
            paramArr[32] = parameters.ComboBoxUDPFrequency;
            IntPtr p = Marshal.AllocHGlobal(0x200);
            Marshal.Copy(paramArr, 0, p, 0x200);
            bool b = RF620_WriteParams(socket, p);
            Marshal.FreeHGlobal(p);
            return b;
        }

        /// <summary>
        /// FlushParameters and SetDefaultParameters differ only in the flag passed to
        /// RF620_FlushParams: false here, true there.
        /// </summary>
        public bool FlushParameters()
        {
            return RF620_FlushParams(socket, false);
        }

        public bool SetDefaultParameters()
        {
            return RF620_FlushParams(socket, true);
        }

        /// <summary>
        /// Relies on the fields set by RF620Collection.GetBlockInfo and GetDeviceInformation.
        /// deviceType.ToString() throws NullReferenceException if GetBlockInfo never ran for this
        /// instance.
        /// </summary>
        public string getDescription()
        {
            string info;
            info = "Serial: " + serialNumber.ToString() + "\nFirmware: " + firmware.ToString() + "\nMac addr.: " + macAddr + "\nType: " + deviceType.ToString();
            return info;
        }

        /// <summary>
        /// The native call writes a 16-bit value straight into the stack local through its address.
        /// The result replaces parameters.angle, but fCurrAngle is only recomputed by
        /// ReadParameters.
        /// </summary>
        public void calculateAngle()
        {
            unsafe
            {
                short angle;
                IntPtr dst = new IntPtr(&angle);
                RF620_CalcAngle(socket, dst);
                parameters.angle = angle;
            }
        }

        /// <summary>
        /// The buffer holds 2050 shorts (4100 bytes): two leading values that are skipped, then
        /// 1024 pairs with Z at the even index and X at the odd one. The last point reads index
        /// 2049. The copy and free come before the result check, so the buffer is released on both
        /// paths; a failed read returns null.
        /// </summary>
        public Core.Profiles.Profile GetProfile()
        {
            Core.Profiles.Profile p = new Core.Profiles.Profile();
            short[] arr = new short[2050];
            bool b;
            IntPtr buffer = Marshal.AllocHGlobal(2 * 2050);
            b = RF620_GetResult(socket, buffer);
            Marshal.Copy(buffer, arr, 0, 2050);
            Marshal.FreeHGlobal(buffer);
            if (!b)
            {
                return null;
            }
            for (int i = 0; i < 1024; ++i)
            {
                float x = 0, z = 0;
                int X = arr[2 * i + 3];
                int Z = arr[2 * i + 2];
                // Either coordinate equal to +errValue or -errValue marks the point invalid. It is
                // still added, with both coordinates NegativeInfinity, so the profile always has
                // 1024 points and index i stays point i.
                if (X == errValue || Z == errValue || X == -errValue || Z == -errValue)
                {
                    x = float.NegativeInfinity;
                    z = float.NegativeInfinity;
                }
                else
                {
                    // Raw counts are scaled by discreeteValue. With xRangeE 50, zRange 100 and
                    // discreeteValue 16384, X -8192 gives x -25 and Z 4096 gives z 75. Z is
                    // inverted: 0 gives zRange and discreeteValue gives 0. With discreeteValue 0
                    // the float division yields infinity or NaN instead of throwing.
                    x = (float)xRangeE * X / discreeteValue;
                    z = (float)(zRange) - ((float)zRange * Z / discreeteValue);
                }
                p.points.Add(new Core.Structure.Point2D(x, z,0));
            }
            return p;
        }

        /// <summary>
        /// Uses the same buffer layout, invalid-point rule and scaling as GetProfile, but reads
        /// from the UDP handle opened by ConnectUDP.
        /// </summary>
        public Core.Profiles.Profile GetProfileUDP(String str)
        {
            Core.Profiles.Profile p = new Core.Profiles.Profile();
            short[] arr = new short[2 * 1025];
            bool b;
            IntPtr buffer = Marshal.AllocHGlobal(2 * 2050);
            b = RF620_UDP_GetResult(socket_UDP, buffer);
            Marshal.Copy(buffer, arr, 0, 2050);
            Marshal.FreeHGlobal(buffer);
            if (!b)
            {
                return null;
            }
            for (int i = 0; i < 1024; ++i)
            {
                float x = 0, z = 0;
                int X = arr[2 * i + 3];
                int Z = arr[2 * i + 2];
                if (X == errValue || Z == errValue || X == -errValue || Z == -errValue)
                {
                    x = float.NegativeInfinity;
                    z = float.NegativeInfinity;
                }
                else
                {
                    x = (float)xRangeE * X / discreeteValue;
                    z = (float)(zRange) - ((float)zRange * Z / discreeteValue);
                }
                p.points.Add(new Core.Structure.Point2D(x, z,0));

            }
            return p;
        }
    };

    /// <summary>
    /// Process-wide list of the sensors found by the last Search. Lookups and connect calls act on
    /// the first sensor whose serial number and address match.
    /// </summary>
    public class RF620Collection
    { 

        [DllImport("rf620LanLib.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr RF_Search(UInt16 b1, UInt16 b2);

        private static volatile RF620Collection instance = null;
        private static object sync = new Object();
        
        public List<RF620> sensors = new List<RF620>();

        private RF620Collection() {
            sensors = new List<RF620>();
        }

        /// <summary>
        /// Double-checked lock: the unlocked test avoids locking once the instance exists, and the
        /// second test inside the lock stops two threads that both saw null from building two
        /// instances. instance is volatile so the unlocked read sees a fully built object.
        /// </summary>
        public static RF620Collection Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (sync)
                    {
                        if (instance == null)
                        {
                            instance = new RF620Collection();
                        }
                    }
                }

                return instance;
            }
        }
                
        /// <summary>
        /// ipA is trimmed but the stored ipAddr is compared as is, so it must match the dotted text
        /// GetBlockInfo builds. A null ipA throws NullReferenceException.
        /// </summary>
        public RF620 getSensor(int sn, string ipA)
        {
            foreach (RF620 scanner in sensors)
            {
                if (scanner.serialNumber == sn && scanner.ipAddr.Equals(ipA.Trim()))
                {
                    return scanner;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares against the decimal text of the serial number, so "0123" or " 123" does not
        /// match 123.
        /// </summary>
        public RF620 getSensor(string sn)
        {
            foreach (RF620 scanner in sensors)
            {
                if ((scanner.serialNumber.ToString() == sn))
                {
                    return scanner;
                }
            }
            return null;
        }
                
        /// <summary>
        /// Replaces the whole list. Every known sensor is disconnected on both TCP and UDP first,
        /// so RF620 objects kept from an earlier search end up disconnected. Returns the number of
        /// sensors found.
        /// </summary>
        public UInt32 Search(UInt16 type_, UInt16 time_)
        {
            UDP_DEVINFOBLOCK_PC dev;
            foreach (RF620 scanner in sensors)
            {
                scanner.Disconnect();
                scanner.DisconnectUDP();
            }
            sensors.Clear();
            // time_ is in seconds and is passed on as milliseconds. In the default unchecked
            // context the cast keeps the low 16 bits, so 65 gives 65000 but 66 gives 464.
            IntPtr lp = RF_Search(type_, (UInt16)(time_ * 1000));
            // Any exception while walking the chain is swallowed; sensors added before it stay in
            // the list and are counted.
            try
            {
                // A zero pointer means nothing was found and the list stays empty. The blocks form
                // a chain through pNext that ends at zero.
                if (lp != new IntPtr(0))
                {
                    dev = (UDP_DEVINFOBLOCK_PC)Marshal.PtrToStructure(lp, typeof(UDP_DEVINFOBLOCK_PC));
                    unsafe
                    {
                        RF620 scanner = new RF620();
                        // dev is a local, so its fixed buffer ucInfo already has a stable address
                        // and needs no fixed statement.
                        GetDeviceInformation(scanner, dev.ucInfo);
                        GetBlockInfo(scanner, dev);
                        scanner.devInfoBlock = (UDP_DEVINFOBLOCK_PC)Marshal.PtrToStructure(lp, typeof(UDP_DEVINFOBLOCK_PC));
                        sensors.Add(scanner);
                        while (dev.pNext != new IntPtr(0))
                        {
                            dev = (UDP_DEVINFOBLOCK_PC)Marshal.PtrToStructure(dev.pNext, typeof(UDP_DEVINFOBLOCK_PC));
                            scanner = new RF620();
                            GetDeviceInformation(scanner, dev.ucInfo);
                            GetBlockInfo(scanner, dev);
                            scanner.devInfoBlock = dev;
                            sensors.Add(scanner);
                        }
                    }
                }
            }
            catch (Exception) { }
            return (UInt32)sensors.Count;
        }
        
        /// <summary>
        /// Like ConnectUDP, Disconnect and DisconnectUDP below, this acts on the first match only.
        /// With no match nothing happens and no error is reported.
        /// </summary>
        public void Connect(int sn, string ipA)
        {
            foreach (RF620 scanner in sensors)
            {
                if (scanner.serialNumber == sn && scanner.ipAddr.Equals(ipA.Trim()))
                {
                    scanner.Connect();
                    break;
                }
            }
        }

        public void ConnectUDP(int sn, string ipA)
        {
            foreach (RF620 scanner in sensors)
            {
                if (scanner.serialNumber == sn && scanner.ipAddr.Equals(ipA.Trim()))
                {
                    scanner.ConnectUDP();
                    break;
                }
            }
        }

        public void Disconnect(int sn, string ipA)
        {
            foreach (RF620 scanner in sensors)
            {
                if (scanner.serialNumber == sn && scanner.ipAddr.Equals(ipA.Trim()))
                {
                    scanner.Disconnect();
                    break;
                }
            }
        }

        public void DisconnectUDP(int sn, string ipA)
        {
            foreach (RF620 scanner in sensors)
            {
                if (scanner.serialNumber == sn && scanner.ipAddr.Equals(ipA.Trim()))
                {
                    scanner.DisconnectUDP();
                    break;
                }
            }
        }
        
        /// <summary>
        /// ipAddr is four decimal octets in ucIP order joined by dots, the exact text that the
        /// lookups compare. deviceType is "RF" followed by the decimal usDeviceType, so 620 gives
        /// "RF620".
        /// </summary>
        public unsafe void GetBlockInfo(RF620 sensor, UDP_DEVINFOBLOCK_PC devInfoBlocks)
        {
            sensor.deviceType = "RF" + devInfoBlocks.usDeviceType.ToString();
            sensor.ipAddr = "";
            for (byte i = 0; i < 4; i++)
            {
                sensor.ipAddr += devInfoBlocks.ucIP[i];
                if (i < 3)
                    sensor.ipAddr += ".";
            }

            sensor.macAddr = "";
            for (byte i = 0; i < 6; i++)
            {
                // Each byte becomes two lowercase hex digits followed by a space, with "-" between
                // bytes, so the text ends with a space.
                sensor.macAddr += String.Format("{0:x2} ", devInfoBlocks.ucMAC[i]);
                if (i < 5)
                    sensor.macAddr += "-";
            }
        }

        /// <summary>
        /// lpInfo must point to at least 20 readable bytes; the highest offset read is 19. Byte 0
        /// holds option bits and the rest are little-endian integers: 1-3 serial (24 bits), 4-5
        /// measuringRange, 6-7 zRange, 8-9 xRange, 10-11 xRangeE, 12-13 discreeteValue, 14-15
        /// errValue, 16-19 firmware.
        /// </summary>
        public unsafe void GetDeviceInformation(RF620 sensor, byte* lpInfo)
        {
            uint tmp_b;
            tmp_b = (uint) * lpInfo;
            uint i;
            i = (uint)(tmp_b & 0x03); /*Bits 1:0*/
            switch (i)
            {
                case 0:
                    sensor.protocol = 1;
                    sensor.syncronization = 1;
                    break;
                case 1:
                    sensor.protocol = 1;
                    sensor.syncronization = 1;
                    break;
                case 2:
                    sensor.protocol = 2;
                    sensor.syncronization = 1;
                    break;
                case 3:
                    sensor.protocol = 2;
                    sensor.syncronization = 2;
                    break;
            }

            i = (uint)(tmp_b >> 2 & 0x01);    /*Bit2*/
            switch (i)
            {
                case 0:
                    sensor.measureSync = 1;
                    break;
                case 1:
                    sensor.measureSync = 2;
                    break;
            }

            // There is no case for 3, so analogOut then keeps its previous value, which is 0 on a
            // new RF620.
            i = (uint)(tmp_b >> 3 & 0x03);    /*Bits 4:3*/
            switch (i)
            {
                case 0:
                    sensor.analogOut = 0;
                    break;
                case 1:
                    sensor.analogOut = 1;
                    break;
                case 2:
                    sensor.analogOut = 2;
                    break;
            }

            // Values 2 and 3 have no case and leave laserBeamModulation unchanged.
            i = (uint)(tmp_b >> 5 & 0x03);    /*Bits 6:5*/
            switch (i)
            {
                case 0:
                    sensor.laserBeamModulation = 0;
                    break;
                case 1:
                    sensor.laserBeamModulation = 1;
                    break;
            }

            int tmp_l = 0;
            tmp_l = (int)(*(byte*)((IntPtr)lpInfo + 3));
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 2));
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 1));
            // With bytes 1..3 = 0x40, 0xE2, 0x01, the serial is 0x01E240 = 123456.
            sensor.serialNumber = tmp_l;
            tmp_l = 0;
            tmp_l = (int)(*(byte*)((IntPtr)lpInfo + 5));
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 4));
            sensor.measuringRange = tmp_l;
            tmp_l = 0;
            tmp_l = *(byte*)((IntPtr)lpInfo + 7);
            tmp_l <<= 8;
            tmp_l |= *(byte*)((IntPtr)lpInfo + 6);
            sensor.zRange = tmp_l;
            tmp_l = 0;
            tmp_l = *(byte*)((IntPtr)lpInfo + 9);
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 8));
            sensor.xRange = tmp_l;
            tmp_l = 0;
            tmp_l = (int)(*(byte*)((IntPtr)lpInfo + 11));
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 10));
            sensor.xRangeE = tmp_l;
            tmp_l = 0;
            tmp_l = (int)(*(byte*)((IntPtr)lpInfo + 13));
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 12));
            sensor.discreeteValue = tmp_l;
            tmp_l = 0;
            tmp_l = (int)(*(byte*)((IntPtr)lpInfo + 15));
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 14));
            sensor.errValue = tmp_l;
            tmp_l = 0;
            // Four bytes fill the whole int, so a byte 19 of 0x80 or above yields a negative
            // firmware value.
            tmp_l = (int)(*(byte*)((IntPtr)lpInfo + 19));
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 18));
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 17));
            tmp_l <<= 8;
            tmp_l |= (int)(*(byte*)((IntPtr)lpInfo + 16));
            sensor.firmware = tmp_l;
        }
    };
};
