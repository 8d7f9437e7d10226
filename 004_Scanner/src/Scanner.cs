/*
 * Wraps the native RFS3_Driver.dll through P/Invoke behind one lazily created shared instance.
 * connect opens a driver context, stores its handle in ptr, reads the device's hello block into
 * settings and pushes microstep values chosen by hardware version. Every other method passes ptr
 * to a driver function and mostly returns the driver's bool. isConnected gates some of these calls
 * but not the motor-by-step, plain axis-move, microstep and read-data calls. getStatus turns the
 * driver's status bits into the STATUS_SCAN_* codes, keeping previousStatus between polls, so
 * connect must succeed before any of this is meaningful.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using IpBox;

namespace Scanner
{
    public class Scanner
    {
        /// <summary>
        /// Marked volatile so the double-checked lock in Instance never hands another thread a
        /// reference to a partly constructed object.
        /// </summary>
        private static volatile Scanner scanner;
        private static readonly object sync = new object();

        /// <summary>
        /// The driver writes into this struct by reference, so the 1-byte packing, field order and
        /// field types decide which bytes land in which field; reordering or retyping a field would
        /// shift every value after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RFS3_HELLO
        {
            public float fWorkAreaWidth;
            public float fWorkAreaHeight;
            public float fSensorRange;
            public float fSensorBase;
            public Int16 wSerial;
            public byte bInfoSystem;
            public int dwHardwareVersion;
            public int dwSoftwareVersion;
        }

        /// <summary>
        /// Filled by RFS3_Driver_GetStatus; the same packing rule applies, and getStatus and
        /// getMoveStatusY test individual bits of these fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RFS3_PARAMETERS
        {
            public UInt32 dwCurrentStatus;
            public UInt32 dwEngineGlobalStatus;
            public byte bAxisXStatus;
            public byte bAxisYStatus;
            public byte bScannerStatus;
        }

        #region byte constants

        /// <summary>
        /// These are mutable public static fields rather than constants, and getStatus returns
        /// whatever they hold at call time.
        /// </summary>
        public static byte STATUS_SCAN_OK = 0;
        public static byte STATUS_SCAN_FINISH_OK = 1;
        public static byte STATUS_SCAN_FINISH_ERR = 2;
        public static byte STATUS_SCAN_CANTSTART = 99;

        public static byte AXIS_X_DIR_LEFT = 0;
        public static byte AXIS_X_DIR_RIGHT = 1;
        public static byte AXIS_Y_DIR_UP = 0;
        public static byte AXIS_Y_DIR_DOWN = 1;

        public static float AXIS_DNT_CHANGE_SPEED;

        #endregion

        #region dlls
        #region connection dlls

        /// <summary>
        /// Every import returns the driver's success flag as bool; Connect writes the new context
        /// handle through the ref parameter straight into ptr.
        /// </summary>
        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_Connect(byte[] lpIP_Address, ref IntPtr lphContext);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_Disconnect(IntPtr hContext);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_Hello(IntPtr hContext, ref RFS3_HELLO lpHello);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_GetStatus(IntPtr hContext, ref RFS3_PARAMETERS lpParameters);

        #endregion
        #region motor dlls

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_MoveAxis_X(IntPtr hContext, bool bDirection, float fDistance, bool bRetention, float fSpeed);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_MoveAxis_Y(IntPtr hContext, bool bDirection, float fDistance, bool bRetention, float fSpeed);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_StopAxis_X(IntPtr hContext);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_StopAxis_Y(IntPtr hContext);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_SetSpeedAxis_X(IntPtr hContext, float fSpeed, UInt64 dwAccSteps);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_SetSpeedAxis_Y(IntPtr hContext, float fSpeed, UInt64 dwAccSteps);

        #endregion
        #region scan dlls

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_StartScan(IntPtr hContext, float fX, float fY, float fDeltaX, float fDeltaY, float fSpeedX, float fSpeedY, UInt64 bDevider);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_StopScan(IntPtr hContext);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_ReadScanData(IntPtr hContext, byte[] lpucBuffer, UInt32 dwBufferSize, out UInt32 lpdwReadBytes);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_ScannerGetMeasure(IntPtr hContext, ref UInt16 lpusData);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_ScannerCommunicate(IntPtr hContext, ref char lpucDataTX, UInt64 dwSizeTX, ref char lpucDataRX, UInt64 dwSizeRX, ref UInt64 lpdwRetRX);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_ScannerSetAverageValue(IntPtr hContext, char bValue);
        #endregion
        #region another dlls

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_SetMicrostepValue(IntPtr hContext, float fXMicroStepVal, float fYMicroStepVal);

        #endregion


        #region step by step moving MOTORS

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_MoveAxis_X_ByStep(IntPtr hContext, Byte bDirection, Int32 dwSteps, bool bRetention);

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_MoveAxis_Y_ByStep(IntPtr hContext, Byte bDirection, Int32 dwSteps, bool bRetention);
        #endregion
        #region other dlls

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto)]
        private static extern bool RFS3_Driver_MoveAxis_With_Scan_Y(IntPtr hContext, byte bDirection, float fDistance, bool bRetention, float fSpeed);

        #endregion
        #region devider dlls

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_Scanner_SetDevider(IntPtr hContext, UInt32 dwDivider);

        #endregion
        #region go_home()

        [DllImport("RFS3_Driver.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RFS3_Driver_GoHome(IntPtr hContext);
        #endregion
        #endregion

        /// <summary>
        /// Populated field by field from the hello block in connect; it is not refreshed
        /// afterwards.
        /// </summary>
        public ScannerSettings settings = new ScannerSettings();

        /// <summary>
        /// Set true only after both Connect and Hello succeed, and cleared by disonnect.
        /// </summary>
        public bool isConnected;

        /// <summary>
        /// Updated only by setMicroStep; the microstep values connect sends through
        /// setMicroStepValue do not change these fields.
        /// </summary>
        public float minStepX;
        public float minStepY;

        /// <summary>
        /// Remembers whether the last getStatus poll saw the running bit; getStatus clears it when
        /// a scan finishes or stops.
        /// </summary>
        public bool previousStatus;

        public uint currentPointsCount { get; set; }

        /// <summary>
        /// Native context handle, IntPtr.Zero until a successful Connect; connect resets it to zero
        /// when Hello fails.
        /// </summary>
        public IntPtr ptr;

        /// <summary>
        /// Private, so the only way to get an object is Instance.
        /// </summary>
        Scanner() { }

        public static Scanner Instance
        {
            get
            {
                // The first check skips the lock once the instance exists, and the second one
                // inside the lock stops two racing threads from each creating one.
                if (scanner == null)
                {
                    lock (sync)
                    {
                        if (scanner == null)
                        {
                            scanner = new Scanner();
                        }
                    }
                }
                return scanner;
            }
        }

        /// <summary>
        /// Stores the values locally before sending them, and discards the driver's result, so the
        /// fields change even if the driver rejects them.
        /// </summary>
        public void setMicroStep(float dx, float dy)
        {
            minStepX = dx;
            minStepY = dy;
            Scanner.RFS3_Driver_SetMicrostepValue(ptr, minStepX, minStepY);
        }

        public byte getScanStatusCodeOK()
        {
            return STATUS_SCAN_OK;
        }
        public byte getScanStatusCodeFinishOK()
        {
            return STATUS_SCAN_FINISH_OK;
        }
        public byte getScanStatusCodeFinishErr()
        {
            return STATUS_SCAN_FINISH_ERR;
        }

        public IntPtr getPtr()
        {
            return ptr;
        }

        /// <summary>
        /// Sends values to the driver without recording them in minStepX or minStepY, and returns
        /// the driver's result.
        /// </summary>
        public bool setMicroStepValue(float a_, float b_)
        {
            return Scanner.RFS3_Driver_SetMicrostepValue(this.ptr, a_, b_);
        }

        /// <summary>
        /// lpdwReadBytes receives the count the driver reports; callers should use it rather than
        /// the buffer length to know how much is valid.
        /// </summary>
        public bool readScanData(byte[] lpucBuffer, uint dwBufferSize, out uint lpdwReadBytes)
        {
            return Scanner.RFS3_Driver_ReadScanData(ptr, lpucBuffer, dwBufferSize, out lpdwReadBytes);
        }

        public bool goHome()
        {
            if (isConnected)
            {
                return Scanner.RFS3_Driver_GoHome(ptr);
            }
            return false;
        }

        /// <summary>
        /// Returns a zeroed struct on every failure path, so a hardware version of 0 and
        /// isConnected still false both signal a failed connect.
        /// </summary>
        public RFS3_HELLO connect(byte[] ipAddr)
        {
            try
            {
                RFS3_HELLO bytesHello = new RFS3_HELLO();
                if (Scanner.RFS3_Driver_Connect(ipAddr, ref ptr))
                {
                    if (Scanner.RFS3_Driver_Hello(ptr, ref bytesHello))
                    {
                        isConnected = true;
                        settings.fWorkAreaWidth = bytesHello.fWorkAreaWidth;
                        settings.fWorkAreaHeight = bytesHello.fWorkAreaHeight;
                        settings.fSensorRange = bytesHello.fSensorRange;
                        settings.fSensorBase = bytesHello.fSensorBase;
                        settings.wSerial = bytesHello.wSerial;
                        settings.bInfoSystem = bytesHello.bInfoSystem;
                        settings.dwHardwareVersion = bytesHello.dwHardwareVersion;
                        settings.dwSoftwareVersion = bytesHello.dwSoftwareVersion;
                        // Version 1 and version 2 get different microstep pairs, and on version 2
                        // serial 309 gets its own Y value; any other version sends nothing.
                        if (bytesHello.dwHardwareVersion == 1)
                        {
                            setMicroStepValue(0.00255688f, 0.0009549f);
                        }
                        else if (bytesHello.dwHardwareVersion == 2)
                        {
                            if (bytesHello.wSerial == 309)
                            {
                                setMicroStepValue(0.00250275f, 0.004090909f);
                            }
                            else
                            {
                                setMicroStepValue(0.00250275f, 0.002513f);
                            }
                        }
                        return bytesHello;
                    }
                    // Hello failed after a handle was opened: close it and zero ptr so later calls
                    // don't reuse a half-open context; isConnected stays false.
                    Scanner.RFS3_Driver_Disconnect(ptr);
                    ptr = IntPtr.Zero;
                }
                return bytesHello;
            }
            catch (Exception)
            {
                return new RFS3_HELLO();
            }
        }

        /// <summary>
        /// Scales the raw 16-bit reading by range/16384, e.g. raw 8192 with range 50 gives
        /// 8192*50/16384 = 25. The driver's result is ignored, so a failed read leaves data at 0
        /// and returns 0.
        /// </summary>
        public float getMeasure(float range)
        {
            ushort data = 0;
            Scanner.RFS3_Driver_ScannerGetMeasure(this.ptr, ref data);
            return data * range / 16384f;
        }

        /// <summary>
        /// Clears isConnected before touching the driver so the gated methods stop issuing calls
        /// even if Disconnect throws; with no handle open it simply reports success.
        /// </summary>
        public bool disonnect()
        {
            try
            {
                isConnected = false;
                if (ptr != IntPtr.Zero)
                    return Scanner.RFS3_Driver_Disconnect(ptr);
                else return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Not gated by isConnected, so before connect this passes whatever ptr holds, IntPtr.Zero
        /// by default.
        /// </summary>
        public bool moveByStepX(byte direction, int steps, bool ret)
        {
            return Scanner.RFS3_Driver_MoveAxis_X_ByStep(this.ptr, direction, steps, ret);
        }

        public bool moveByStepY(byte direction, int steps, bool ret)
        {
            return Scanner.RFS3_Driver_MoveAxis_Y_ByStep(this.ptr, direction, steps, ret);
        }

        /// <summary>
        /// Sends a fixed move: direction false, distance 9, no retention, speed 9.
        /// </summary>
        public bool moveX()
        {
            return Scanner.RFS3_Driver_MoveAxis_X(this.ptr, false, 9f, false, 9f);
        }

        public bool moveAxisX(bool bDirection, float fDistance, bool bRetention, float fSpeed)
        {
            return Scanner.RFS3_Driver_MoveAxis_X(this.ptr, bDirection, fDistance, bRetention, fSpeed);
        }

        public bool stopAxisX()
        {
            return Scanner.RFS3_Driver_StopAxis_X(ptr);
        }

        public bool moveAxisY(bool bDirection, float fDistance, bool bRetention, float fSpeed)
        {
            return Scanner.RFS3_Driver_MoveAxis_Y(this.ptr, bDirection, fDistance, bRetention, fSpeed);
        }

        public bool stopAxisY()
        {
            return Scanner.RFS3_Driver_StopAxis_Y(ptr);
        }

        /// <summary>
        /// bdevider is widened from ushort to the driver's UInt64 parameter; when disconnected
        /// nothing is sent and false is returned.
        /// </summary>
        public bool startScan(float fx, float fy, float fdx, float fdy, float fspeedx, float fspeedy, ushort bdevider)
        {
            if (isConnected)
            {
                return Scanner.RFS3_Driver_StartScan(this.ptr, fx, fy, fdx, fdy, fspeedx, fspeedy, bdevider);
            }
            return false;
        }

        public bool stopScan()
        {
            if (isConnected)
            {
                return Scanner.RFS3_Driver_StopScan(this.ptr);
            }
            return false;
        }

        /// <summary>
        /// The char is marshalled under the import's CharSet.Auto setting.
        /// </summary>
        public bool setAverageValue(char ch)
        {
            if (isConnected)
            {
                return Scanner.RFS3_Driver_ScannerSetAverageValue(this.ptr, ch);
            }
            return false;
        }

        /// <summary>
        /// Maps the status block to a scan code. For example, current status 0x80000000 returns
        /// STATUS_SCAN_OK and sets previousStatus. 0x40000000 with the high bit clear returns
        /// FINISH_OK. With neither bit set, bit 0x02 of the X or Y axis status gives FINISH_ERR;
        /// otherwise OK. The GetStatus result is ignored, so a failed call leaves zeros and reads
        /// as OK.
        /// </summary>
        public byte getStatus()
        {
            RFS3_PARAMETERS parameter = new RFS3_PARAMETERS();
            if (isConnected)
            {
                Scanner.RFS3_Driver_GetStatus(this.ptr, ref parameter);
                // Tested first, so while the running bit is set the completed bit and the axis
                // bits are never looked at.
                if ((parameter.dwCurrentStatus & 0x80000000) == 0x80000000) //SCAN IS RUNNING
                {
                    previousStatus = true;
                    return STATUS_SCAN_OK;
                }
                else if ((parameter.dwCurrentStatus & 0x80000000) == 0x00) //SCAN IS STOPPED
                {
                    previousStatus = false;
                }
                if ((parameter.dwCurrentStatus & 0x40000000) == 0x40000000) //SCAN COMPLETED OK
                {
                    previousStatus = false;
                    return Scanner.STATUS_SCAN_FINISH_OK;
                }
                else if ((parameter.bAxisXStatus & 0x02) == 0x02)
                {
                    if (previousStatus)
                    {
                        previousStatus = false;
                        return Scanner.STATUS_SCAN_FINISH_ERR;
                    }
                    else
                    {
                        return Scanner.STATUS_SCAN_FINISH_ERR;
                    }
                }

                else if ((parameter.bAxisYStatus & 0x02) == 0x02)
                {
                    if (previousStatus)
                    {
                        previousStatus = false;
                        return Scanner.STATUS_SCAN_FINISH_ERR;
                    }
                    else
                    {
                        return Scanner.STATUS_SCAN_FINISH_ERR;
                    }
                }
            }
            // Also the result when disconnected, so callers can't tell "not connected" from "scan
            // running" by this code alone.
            return Scanner.STATUS_SCAN_OK;
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so the driver is never called while disconnected and the
        /// result is then false.
        /// </summary>
        public bool moveAxisYWithScan(byte bDirection, float fDistance, bool bRetention, float fSpeed)
        {
            return isConnected && Scanner.RFS3_Driver_MoveAxis_With_Scan_Y(this.ptr, bDirection, fDistance, bRetention, fSpeed);
        }
        public bool setDivider(UInt32 dwDivider)
        {
            return isConnected && Scanner.RFS3_Driver_Scanner_SetDevider(this.ptr, dwDivider);
        }

        /// <summary>
        /// Reports true only when bit 0x01 of the Y axis status is set; it returns false when
        /// disconnected or when a failed GetStatus leaves the struct zeroed.
        /// </summary>
        public bool getMoveStatusY()
        {
            RFS3_PARAMETERS parameter = new RFS3_PARAMETERS();
            if (isConnected)
            {
                Scanner.RFS3_Driver_GetStatus(ptr, ref parameter);
                if ((parameter.bAxisYStatus & 0x01) == 0x01)
                {//is running
                    return true;
                }
            }
            else
            {
                return false;
            }
            return false;
        }
    }
}
