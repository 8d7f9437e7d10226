/*
 * Drives a serial distance sensor and a motion unit through one lazily created shared instance,
 * using native entry points and marshalled structs. connect opens the port and sends a hello,
 * which stores the handle, the device address and the ha answer used by later calls.
 * startMeasureThread runs scanMeasureThread on its own thread. That method starts the motion and
 * streams readings alternately into p1 and p2 until isMeasureThread is cleared or a limit is hit.
 * It then stops the stream, post-processes both profiles, returns the motion and raises scanReady;
 * scanMeasureStop clears the flag from another thread.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace Scanner
{
    public class RF650
    {

        #region imports

        [DllImport("kernel32.dll")]
        static extern bool WriteFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, [In] ref System.Threading.NativeOverlapped lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        unsafe static extern int WriteFile(IntPtr handle, IntPtr buffer, int numBytesToWrite, IntPtr numBytesWritten, System.Threading.NativeOverlapped* lpOverlapped);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, BestFitMapping = true)]
        static extern bool WriteFile(IntPtr hFile, System.Text.StringBuilder lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, [In] ref System.Threading.NativeOverlapped lpOverlapped);

        /// <summary>
        /// The motion entry points receive the same port handle that RF65x_OpenPort returned, so
        /// they only act after connect has succeeded.
        /// </summary>
        [DllImport("65xMove.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern void moveForward(IntPtr lpHandle);

        [DllImport("65xMove.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern void moveZero(IntPtr lpHandle);

        [DllImport("65xMove.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern int writeSmth(IntPtr lpHandle, int addr, int value_);


        /// <summary>
        /// connect passes its port string as pcstrPassword, and the handle written through lpHandle
        /// becomes hRF65x for every later call.
        /// </summary>
        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_OpenPort([MarshalAs(UnmanagedType.LPStr)]String pcstrPassword, int dwSpeed, ref IntPtr lpHandle);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_ClosePort(IntPtr lpHandle);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_GetTimeouts(IntPtr lpHandle, ref COMMTIMEOUTS lpctto);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_SetTimeouts(IntPtr lpHandle, ref COMMTIMEOUTS lpctto);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_HelloCmd(IntPtr lpHandle, byte address, ref RF65xHELLOANSWER ha);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_ReadParameter(IntPtr lpHandle, byte address, ushort wParameter, ref uint lpdwValue);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_WriteParameter(IntPtr lpHandle, byte address, ushort wParameter, uint lpdwValue);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_ReadCustomParameter(IntPtr lpHandle, byte address, byte bParameterAddress, byte bParameterSize, ref IntPtr lpValue);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_WriteCustomParameter(IntPtr lpHandle, byte address, byte bParameterAddress, byte bParameterSize, ref IntPtr lpValue);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_FlushToFlash(IntPtr lpHandle, byte address);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_RestoreFromFlash(IntPtr lpHandle, byte address);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_LockResult(IntPtr lpHandle, byte address);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_Measure(IntPtr lpHandle, byte address, ref ushort lpusValue);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_StartStream(IntPtr lpHandle, byte address);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_StopStream(IntPtr lpHandle, byte address);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_GetStreamMeasure(IntPtr lpHandle, ref ushort lpusValue);

        [DllImport("RF65x.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool RF65x_CustomCmd(IntPtr lpHandle, ref ushort[] pcInData, UInt32 dwInSize, ref ushort[] pcOutData, ref UInt32 dwOutSize);

        #endregion


        #region vars

        /// <summary>
        /// volatile keeps the unlocked first check in Instance from reading a stale reference while
        /// another thread is inside the lock.
        /// </summary>
        static volatile RF650 scanner;
        private static readonly object sync = new object();

        //состояние
        public bool connected;
        /// <summary>
        /// Stays zero until connect opens the port.
        /// </summary>
        private IntPtr hRF65x;
        /// <summary>
        /// This is the device address sent with each command; it defaults to 1, and connect
        /// replaces it only after the port opens.
        /// </summary>
        private byte address = 1;
        /// <summary>
        /// Set before the measuring thread starts; the loop ends when this is cleared by
        /// scanMeasureStop, the iteration cap or the restart limit.
        /// </summary>
        private bool isMeasureThread;

        /// <summary>
        /// p1 takes the first, third, fifth… reading of a scan and p2 the second, fourth…; both are
        /// recreated each time scanMeasureThread runs.
        /// </summary>
        public Core.Profiles.Profile p1;
        public Core.Profiles.Profile p2;

        #endregion



        #region structs

        /// <summary>
        /// Passed by ref to native code, and C# structs marshal sequentially by default, so field
        /// order and widths form the layout the native side reads and writes.
        /// </summary>
        public struct COMMTIMEOUTS
        {
            public ushort ReadIntervalTimeout;
            public ushort ReadTotalTimeoutMultiplier;
            public ushort ReadTotalTimeoutConstant;
            public ushort WriteTotalTimeoutMultiplier;
            public ushort WriteTotalTimeoutConstant;
        };

        /// <summary>
        /// Filled by the hello command; wDeviceRange scales every streamed reading in
        /// scanMeasureThread.
        /// </summary>
        public struct RF65xHELLOANSWER
        {
            public byte bDeviceType;
            public byte bcDeviceModificaton;
            public ushort wDeviceSerial;
            public ushort wDeviceMaxDistance;
            public ushort wDeviceRange;
        };

        #endregion


        #region classes / subst

        public Settings650 settings = new Settings650();
        public RF65xHELLOANSWER ha = new RF65xHELLOANSWER();

        private RF650() {}

        #endregion

        #region constructors



        /// <summary>
        /// The first null check skips the lock once the instance exists. The second check, inside
        /// the lock, stops two threads that both saw null from creating two instances.
        /// </summary>
        public static RF650 Instance
        {
            get
            {
                if (scanner == null)
                {
                    lock (sync)
                    {
                        if (scanner == null)
                            scanner = new RF650();
                    }
                }

                return scanner;
            }
        }
        #endregion



        #region methods

        public void moveBack()
        {
            moveZero(hRF65x);
        }

        public void startMove()
        {
            moveForward(hRF65x);
        }

        public delegate void ScanReady(EventArgs e);
        private ScanReady scanReadyHandler;

        /// <summary>
        /// Synchronized accessors lock on this instance, so concurrent subscribe and unsubscribe
        /// calls cannot lose a combined delegate.
        /// </summary>
        public event ScanReady scanReady
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                scanReadyHandler = (ScanReady)Delegate.Combine(scanReadyHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                scanReadyHandler = (ScanReady)Delegate.Remove(scanReadyHandler, value);
            }
        }

        //поток измерения
        private System.Threading.Thread MeasureThread;
        /// <summary>
        /// Runs on MeasureThread. If not connected it returns at once, and scanReady is not raised.
        /// </summary>
        public void scanMeasureThread()
        {
            if (!connected) return;

            Sensor.SetupComm(hRF65x, 0, 0);
            Sensor.SetupComm(hRF65x, 100000, 100000);

            ushort up = 0;
            uint itter = 0;
            uint failures = 0;
            uint restarts = 0;
            p1 = new Core.Profiles.Profile();
            p2 = new Core.Profiles.Profile();

            bool toFirst = true;

            // Cycles the stream off, on and off again with 200 ms pauses, so the start below
            // begins from a stopped stream.
            RF65x_StopStream(RF650.Instance.hRF65x, address);
            System.Threading.Thread.Sleep(200);
            RF65x_StartStream(RF650.Instance.hRF65x, address);
            System.Threading.Thread.Sleep(200);
            RF65x_StopStream(RF650.Instance.hRF65x, address);
            System.Threading.Thread.Sleep(200);

            // Motion starts before the stream. If StartStream fails the loop is skipped, but the
            // stream is still stopped, the motion returned and scanReady raised.
            RF650.Instance.startMove();
            if (RF65x_StartStream(RF650.Instance.hRF65x, address))
            {
                while (isMeasureThread)
                {
                    if (RF65x_GetStreamMeasure(RF650.Instance.hRF65x, ref up) == true)
                    {
                        // X is the point's index times 0.025 within its own profile. Y is
                        // wDeviceRange·up/8192; for example range 50 and up 4096 give 25.
                        if (toFirst)
                            p1.AddPoint(new Core.Structure.Point2D(p1.points.Count * 0.025f, RF650.Instance.ha.wDeviceRange * (float)up / 8192, 0));
                        else
                            p2.AddPoint(new Core.Structure.Point2D(p2.points.Count * 0.025f, RF650.Instance.ha.wDeviceRange * (float)up / 8192, 0));

                        toFirst = !toFirst;
                    }
                    else
                    {
                        // A failed read still adds a point with Y 0, so each profile's index, and
                        // with it the X spacing, keeps advancing and the alternation continues.
                        if (toFirst)
                            p1.AddPoint(new Core.Structure.Point2D(p1.points.Count * 0.025f, 0, 0));
                        else
                            p2.AddPoint(new Core.Structure.Point2D(p2.points.Count * 0.025f, 0, 0));

                        toFirst = !toFirst;
                        // Successful reads never reset this count, so it counts all failures since
                        // the last restart, not only consecutive ones.
                        failures++;
                    }

                    itter++;
                    // The cap counts failed reads as well as good ones.
                    if (itter >= 100000) isMeasureThread = false;
                    // The sixth failure restarts the stream and the fourth restart ends the loop,
                    // so 24 failed reads end a scan.
                    if (failures > 5)
                    {
                        RF65x_StopStream(RF650.Instance.hRF65x, address);
                        RF65x_StartStream(RF650.Instance.hRF65x, address);
                        failures = 0;
                        restarts++;
                    }
                    if (restarts > 3) isMeasureThread = false;
                }
                RF65x_StopStream(RF650.Instance.hRF65x, address);
            }
            RF65x_StopStream(RF650.Instance.hRF65x, address);
            // The stream is stopped before both profiles are post-processed, so no readings arrive
            // during this step.
            p1.removeNulls();
            p1.inverse();
            p2.removeNulls();
            p2.inverse();

            System.Threading.Thread.Sleep(200);
            
            RF650.Instance.moveBack();

            // The handler runs on the measuring thread, not on the thread that called
            // startMeasureThread.
            if (scanReadyHandler != null) scanReadyHandler.Invoke(new EventArgs());
        }

        /// <summary>
        /// Drops points whose X is below 43 from both profiles. i-- after RemoveAt re-tests the
        /// element that shifted into slot i; with X values [10, 20, 50], both 10 and 20 are removed
        /// and 50 stays.
        /// </summary>
        public void removePipka()
        {
            int i = 0;
            for (i = 0; i < p1.points.Count; i++)
                if (p1.points[i].X < 43)
                { p1.points.RemoveAt(i); i--; }

            for (i = 0; i < p2.points.Count; i++)
                if (p2.points[i].X < 43)
                { p2.points.RemoveAt(i); i--; }
        }

        /// <summary>
        /// The flag is set before Start, so the new thread's loop cannot see false and exit at
        /// once.
        /// </summary>
        public void startMeasureThread()
        {
            isMeasureThread = true;
            MeasureThread = new Thread(this.scanMeasureThread);
            MeasureThread.Priority = ThreadPriority.Highest;
            MeasureThread.Start();
        }
        /// <summary>
        /// The stream is stopped first, then the loop flag is cleared. The thread is not joined:
        /// after the 100 ms wait only the reference is dropped, and the thread still finishes its
        /// own cleanup and raises scanReady.
        /// </summary>
        public void scanMeasureStop()
        {
            RF65x_StopStream(RF650.Instance.hRF65x, address);

            if (MeasureThread != null)
            {
                isMeasureThread = false;
            }
            Thread.Sleep(100);

            if (MeasureThread != null)
            {
                MeasureThread = null;
            }
        }

        /// <summary>
        /// Returns true whatever RF65x_ClosePort reports.
        /// </summary>
        public bool disconnect()
        {
            RF65x_ClosePort(RF650.Instance.hRF65x);
            connected = false;
            return true;
        }

        /// <summary>
        /// When already connected, a call disconnects and returns false, so a second call undoes
        /// the first and a third connects again. connected becomes true only when the hello also
        /// succeeds.
        /// </summary>
        public bool connect(String com_, int speed_, byte addr_)
        {
            if(connected)
            {
                disconnect();
                return false;
            }

            if (RF65x_OpenPort(com_, speed_, ref RF650.Instance.hRF65x) == true)
            {
                address = addr_;

                if (RF65x_HelloCmd(RF650.Instance.hRF65x, addr_, ref RF650.Instance.ha) == true)
                {
                    connected = true;
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Re-sends hello with the stored address and refreshes ha. Success sets connected, but
        /// failure leaves it unchanged.
        /// </summary>
        public bool hello()
        {
            if (RF65x_HelloCmd(RF650.Instance.hRF65x, address, ref ha) == true)
            {
                connected = true;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Reads one-byte custom parameters at 3, 6, 17 and 18 into the same IntPtr. A failed read
        /// therefore leaves the previous value there, and the method returns true in every case.
        /// </summary>
        public bool readSettings()
        {
            IntPtr hIsContL = new IntPtr();
            RF65x_ReadCustomParameter(RF650.Instance.hRF65x, address, 3, 1, ref hIsContL);
            int isContL = hIsContL.ToInt32();

            RF65x_ReadCustomParameter(RF650.Instance.hRF65x, address, 6, 1, ref hIsContL);
            int isContA = hIsContL.ToInt32();

            RF65x_ReadCustomParameter(RF650.Instance.hRF65x, address, 17, 1, ref hIsContL);
            int D1 = hIsContL.ToInt32();

            RF65x_ReadCustomParameter(RF650.Instance.hRF65x, address, 18, 1, ref hIsContL);
            int D2 = hIsContL.ToInt32();

            return true;

        }

        /// <summary>
        /// Writes 0xC to parameter 262 and then reads 262 back into lpdwValue. It returns true
        /// whatever the native calls report.
        /// </summary>
        public bool writeSettings()
        {
            IntPtr hIsContL = Marshal.AllocHGlobal(1);
            Marshal.WriteByte(hIsContL, 0);

            uint lpdwValue = 0xC;
            RF65x_WriteParameter(RF650.Instance.hRF65x, address, 262, lpdwValue);
            int isContL = hIsContL.ToInt32();
            Marshal.FreeHGlobal(hIsContL);


            IntPtr hIsContL2 = new IntPtr();
            RF65x_ReadParameter(RF650.Instance.hRF65x, address, 262, ref lpdwValue);
            int isContA = hIsContL2.ToInt32();

            return true;

        }

        #endregion
    }
}
