/*
 * Keeps one shared list of Sensor objects plus a current sensor, and reports progress to listeners
 * through events. discover stores scan ranges in static fields, then starts discoverTH on its own
 * thread. That thread probes every address, serial port and baud rate until one sensor connects or
 * a stop flag is cleared. startEthernetMeasureThread sets isEthernetMeasureThread before starting
 * scanEthernetMeasureThread. That thread reads UDP packets, locks onto the first serial number it
 * sees, and reports a per-second rate and the first value of each packet. When isWriteThread is
 * set, it also appends every value to a Profile. Both stop methods clear the matching flag, then
 * wait 100 ms for the worker loop to notice.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Threading;
using Core.Profiles;
using Core.Structure;

namespace Scanner
{
    public class SensorCollection
    {
        /// <summary>
        /// Read without a lock on the fast path of Instance. volatile makes the fully built object
        /// visible to other threads after the double-checked lock.
        /// </summary>
        private static volatile SensorCollection instance;
        private static readonly object sync = new object();

        /// <summary>
        /// Assigned by discover, then set back to null at the end of discoverTH and by
        /// discoverStop.
        /// </summary>
        public Thread dicoverThread;
        static byte comStart = 1;
        static byte comEnd = 32;
        /// <summary>
        /// The ip and baud-rate bounds are inclusive and are written by discover before discoverTH
        /// reads them. bRateStart and bRateEnd are indexes into the baud table, where 0 is 2400 and
        /// 10 is 921600.
        /// </summary>
        static byte ipStart = 1;
        static byte ipEnd = 127;
        static byte bRateStart = 0;
        static byte bRateEnd = 10;
        static bool if485 = false;
        /// <summary>
        /// True while discoverTH runs, so a second call returns at once. Clearing it from
        /// discoverStop also ends the probe loops after the current attempt.
        /// </summary>
        public static bool inthr = false;
        public List<Sensor> sensorsList;
        /// <summary>
        /// Cleared when a sensor connects or by discoverStop. Each probe loop checks it after every
        /// attempt and breaks.
        /// </summary>
        public static bool runDiscover;
        public Sensor currentSensor;
        public EventArgs e;
        /// <summary>
        /// discoverTH is static and cannot read this field, so it uses its own local table with the
        /// same eleven rates in the same order.
        /// </summary>
        readonly int[] brates = new int[] { 2400, 4800, 9600, 14400, 19200, 
		38400, 57600, 115200, 230400, 460800, 921600 };
        // for indication
        public delegate void SensorNew(Sensor s, EventArgs e);
        public delegate void DiscoverReady(EventArgs e);
        public delegate void DiscoverInfo(String s, EventArgs e);
        public delegate void DiscoverInfoSS(EventArgs e);
        public delegate void DiscoverStatus(Double d, EventArgs e);
        public delegate void SensorDef(EventArgs e);
        public delegate void SensorUpdate(Sensor s, EventArgs e);
        public delegate void SensorMeasure(Double s, EventArgs e);
        public delegate void SensorMeasureThreadTime(float s, EventArgs e);
        public delegate void SensorMeasureThreadTimeR(float s, EventArgs e);
        public delegate void SensorMeasureThreadSN(int s, ushort range, EventArgs e);
        public delegate void SensorMeasureThreadStop(EventArgs e);
        public delegate void SensorMeasureThread(Double s, EventArgs e);
        //объявим событие
        public event SensorNew sensorNew;
        /// <summary>
        /// The discovery and measurement events are invoked on the worker threads that raise them.
        /// Their handlers therefore run off the caller's thread.
        /// </summary>
        public event DiscoverReady discoverReady;
        public event DiscoverInfo discoverInfo;
        public event DiscoverInfoSS discoverInfoSS;
        public event DiscoverStatus discoverStatus;
        public event SensorDef sensorDef;
        public event SensorUpdate sensorUpdate;
        public event SensorMeasure sensorMeasure;
        public event SensorMeasureThreadTime sensorMeasureThreadTime;
        public event SensorMeasureThreadTimeR sensorMeasureThreadTimeR;
        public event SensorMeasureThreadSN sensorMeasureThreadSN;
        public event SensorMeasureThreadStop sensorMeasureThreadStop;
        public event SensorMeasureThread sensorMeasureThread;
        
        public enum BaudRateAll { s1 = 2400, s2 = 4800, s3 = 9600, s4 = 14400, s5 = 19200, 
        s6 = 38400, s7 = 57600, s8 = 115200, s9 = 230400, s10 = 460800, s11 = 921600 };

        SensorCollection() {
            sensorsList = new List<Sensor>();
        }

        /// <summary>
        /// Double-checked locking: only the first caller that finds no instance creates one, under
        /// sync.
        /// </summary>
        public static SensorCollection Instance
        {
            get 
            {
                if (instance == null) {
                    lock (sync) {
                        if (instance == null) {
                            instance = new SensorCollection();
                        }
                    }
                }
                return instance;
            }
        }
        /// <summary>
        /// Compares the decimal text of each sensor's wDeviceSerial, such as "1234". Returns the
        /// first match, or null when none matches.
        /// </summary>
        public Sensor getSensor(string num)
        {
            foreach (Sensor s in this.sensorsList)
                if (s.ha.wDeviceSerial.ToString() == num)
                    return s;
            return null;
        }
        [XmlIgnore]
        private Profile profile;
        public bool isEthernetMeasureThread = false;
        public static bool isWriteThread = false;
        [XmlIgnore]
        public Thread MeasureThread;
        /// <summary>
        /// 0 means no sensor is locked yet. The first received packet's serial is adopted, and
        /// later packets from other serials are skipped.
        /// </summary>
        [XmlIgnore]
        public int sensorID = 0;
        [XmlIgnore]
        IntPtr lp60xEth = new IntPtr();
        public ushort baseDistance;
        public ushort measurementRange;
        [STAThread]
        public unsafe void scanEthernetMeasureThread()
        {
            // Up to three open attempts are made, with a 10 ms pause only before the second one.
            // If all three fail, the else branch at the end raises the stop event and aborts this
            // thread.
            bool opened = Sensor.RF60x_Ethernet_OpenPort(ref lp60xEth);
            if (!opened)
            {
                System.Threading.Thread.Sleep(10);
                opened = Sensor.RF60x_Ethernet_OpenPort(ref lp60xEth);
            }
            if (!opened)
            {
                opened = Sensor.RF60x_Ethernet_OpenPort(ref lp60xEth);
            }
            if (opened)
            {
                Sensor.RF60x_UDP_PACKET packet = new Sensor.RF60x_UDP_PACKET();
                int failures = 0;
                // One packet carries 504 bytes, which is 168 values of 3 bytes each.
                byte[] bytes = new byte[504];
                long it1 = 0;
                long it2 = 0;
                

                // File time is counted in 100 ns ticks, so 10,000,000 ticks are one second.
                DateTime dt = DateTime.Now;
                it1 = dt.ToFileTimeUtc();

                // This local Profile shadows the profile field. Written points go to this object,
                // not to the one passed to startEthernetMeasureThread.
                Profile profile = new Profile();
                if (isWriteThread)
                {
                    // The capacity is raised to 0xFFFFFFFF and PrepareSave is called once before
                    // streaming starts, because points are added and saved on every packet.
                    profile.setCapacity(0xFFFFFFFF);
                    profile.PrepareSave();

                    lock (profile)
                    {
                    }
                }
                uint bytesCounter=0;
                uint goodpointsTotal = 0;
                float res;
                float speed;
                uint goodpoints = 0;
                uint i = 0;

                // Set from each one-second speed. In every branch below, only the packet's first
                // value (k == 0) raises sensorMeasureThread.
                bool was1 = false;
                bool was2 = false;
                bool was3 = false;
                bool first = true;
                IntPtr ptr1 = IntPtr.Zero;

                // The loop runs until isEthernetMeasureThread is cleared, either by
                // scanEthernetMeasureStop or after more than 50 exceptions.
                while (this.isEthernetMeasureThread)
                {
                    try
                    {
                        bool received = Sensor.RF603_Ethernet_GetStreamMeasure(lp60xEth, ref packet);
                        if (received)
                        {
                            // On the very first packet, listeners receive the serial and
                            // measurement range. The block at first then sends 0 with the range on
                            // that same packet.
                            if (this.sensorID == 0)
                            {
                                this.sensorID = packet.wDeviceSerial;
                                if (sensorMeasureThreadSN != null)
                                {
                                    this.sensorMeasureThreadSN.Invoke(this.sensorID, packet.wDeviceMeasureRange, new EventArgs());
                                }
                            }
                            // Packets from any other device are dropped without updating counters
                            // or raising events.
                            if ((this.sensorID != 0) && (this.sensorID != packet.wDeviceSerial))
                            {
                                continue;
                            }
                            if (first)
                            {
                                if (sensorMeasureThreadSN != null)
                                {
                                    this.sensorMeasureThreadSN.Invoke(0, packet.wDeviceMeasureRange, new EventArgs());
                                }
                                first = false;
                            }
                            #region создание общей таблицы
                            i++;
                            if (i == 11)
                            {
                                i = 0;
                            }
                            DateTime dt2 = DateTime.Now;
                            it2 = dt2.ToFileTimeUtc();
                            // bytesCounter adds the 168 values of each packet. goodpointsTotal
                            // adds goodpoints, which still holds the previous packet's count here,
                            // because the count is recomputed further down.
                            bytesCounter += 504 / 3;
                            goodpointsTotal += goodpoints;
                            // таймер 1с
                            if ((it2 - it1) > 10 * 1000 * 1000)
                            {
                                // Dividing a count by 100 ns ticks and multiplying by 10000 gives
                                // values per millisecond. For example, 1000 packets of 168 values
                                // in one second give 168.
                                speed = (bytesCounter / (float)(it2 - it1)) * 10000;
                                res = (goodpointsTotal / (float)(it2 - it1)) * 10000;
                                if (sensorMeasureThreadTime != null)
                                {
                                    this.sensorMeasureThreadTime.Invoke(speed, new EventArgs());
                                }
                                if (sensorMeasureThreadTimeR != null)
                                {
                                    this.sensorMeasureThreadTimeR.Invoke(res, new EventArgs());
                                }
                                
                                // A rate of 0.5 per millisecond or less clears all three flags.
                                // Higher rates set was1, then was2 above 1, then was3 above 3.
                                if (speed <= 0.5)
                                {
                                    was1 = false;
                                    was2 = false;
                                    was3 = false;
                                }
                                else if (speed > 0.5)
                                {
                                    was1 = true;
                                    if (speed > 1)
                                    {
                                        was2 = true;
                                        if (speed > 3)
                                        {
                                            was3 = true;
                                        }
                                    }
                                }
                                bytesCounter = 0;
                                goodpointsTotal = 0;
                                it1 = it2;
                            }
                            // The base distance and range are refreshed from every accepted packet
                            // so callers can read the latest device settings.
                            this.baseDistance = packet.wDeviceBaseDistance;
                            this.measurementRange = packet.wDeviceMeasureRange;
                            // A 3-byte unmanaged buffer is allocated per packet and freed after
                            // the value loop. The catch block also frees it, and ptr1 is zeroed
                            // after each free.
                            ptr1 = Marshal.AllocHGlobal(3);
                            for (int k = 0; k < 504; k++)
                            {
                                bytes[k] = packet.rf60xValArrayB[k];
                            }
                            goodpoints = 0;
                            for (int k = 0; k < 504 / 3; k++)
                            {
                                // Each 3-byte slice is copied into the buffer and marshalled into
                                // an RF60x_UDP_VALUE.
                                Marshal.Copy(bytes, k * 3, ptr1, 3);
                                Sensor.RF60x_UDP_VALUE value = (Sensor.RF60x_UDP_VALUE)Marshal.PtrToStructure(ptr1, typeof(Sensor.RF60x_UDP_VALUE));
                                // A point counts as good only if both its measurement and its
                                // status are nonzero.
                                if ((value.wMeasure > 0) && (value.bStatus > 0))
                                    goodpoints++;
                                if (was1)
                                {
                                    if (was2)
                                    {
                                        if (was3)
                                        {
                                            if (k == 0)
                                                if (sensorMeasureThread != null)
                                                {
                                                    // The raw value is scaled by the device's
                                                    // measurement range over 16384. For example, a raw
                                                    // 8192 with range 50 gives 25.
                                                    this.sensorMeasureThread.Invoke(1.0 * value.wMeasure * (packet.wDeviceMeasureRange) / 16384.0, new EventArgs());
                                                }
                                        }
                                        else
                                        {
                                            if (k == 0)
                                                if (sensorMeasureThread != null)
                                                {
                                                    this.sensorMeasureThread.Invoke(1.0 * value.wMeasure * (packet.wDeviceMeasureRange) / 16384.0, new EventArgs());
                                                }
                                        }
                                    }
                                    else
                                    {
                                        if (k == 0)
                                            if (sensorMeasureThread != null)
                                            {
                                                this.sensorMeasureThread.Invoke(1.0 * value.wMeasure * (packet.wDeviceMeasureRange) / 16384.0, new EventArgs());
                                            }
                                    }
                                }
                                else
                                {
                                    if (k == 0)
                                        if (this.sensorMeasureThread != null)
                                        {
                                            this.sensorMeasureThread.Invoke(1.0 * value.wMeasure * (packet.wDeviceMeasureRange) / 16384.0, new EventArgs());
                                        }
                                }
                                if (isWriteThread)
                                {
                                    // The X coordinate is the running point count, so points are
                                    // numbered in arrival order. Y uses the same scaling as the
                                    // event.
                                    profile.AddPoint(new Point2D(profile.points.Count, ((float)value.wMeasure) * (packet.wDeviceMeasureRange) / 16384.0f, 0));
                                }
                            }
                            Marshal.FreeHGlobal(ptr1);
                            ptr1 = IntPtr.Zero;
                            if (isWriteThread)
                            {
                                // Saved once per packet, after all 168 points are added.
                                profile.SaveSpecial();
                            }
                            #endregion
                        }
                    }
                    catch (Exception)
                    {
                        // FreeHGlobal on IntPtr.Zero does nothing, so this runs correctly whether
                        // or not the buffer was already freed. The failure count is never reset,
                        // so the 51st exception in one run ends the loop.
                        Marshal.FreeHGlobal(ptr1);
                        ptr1 = IntPtr.Zero;
                        failures++;
                        if (failures > 50)
                        {
                            this.isEthernetMeasureThread = false;
                        }
                    }
                }
                // If closing the port fails, listeners get the stop event and the method returns.
                if (!Sensor.RF60x_Ethernet_ClosePort(lp60xEth))
                {
                    this.isEthernetMeasureThread = false;
                    if (sensorMeasureThreadStop != null)
                        this.sensorMeasureThreadStop.Invoke(new EventArgs());
                    System.Threading.Thread.Sleep(10);
                    return;
                }
                else
                {
                    if (this.isEthernetMeasureThread)
                    {
                        this.isEthernetMeasureThread = false;
                        if (sensorMeasureThreadStop != null)
                            this.sensorMeasureThreadStop.Invoke(new EventArgs());
                        Thread.CurrentThread.Abort();
                        System.Threading.Thread.Sleep(10);
                        return;
                    }
                }
            }
            else
            {
                // Reached when all three open attempts failed.
                if (sensorMeasureThreadStop != null)
                    this.sensorMeasureThreadStop.Invoke(new EventArgs());
                this.isEthernetMeasureThread = false;
                Thread.CurrentThread.Abort();
            }
        }
        public bool isInEthernetMeasureThreadNow()
        {
            return this.isEthernetMeasureThread;
        }
        /// <summary>
        /// The port is closed first, so any blocked stream read returns. The flag is then cleared,
        /// and after 100 ms the thread reference is dropped without waiting for the thread to end.
        /// </summary>
        public void scanEthernetMeasureStop()
        {
            Sensor.RF60x_Ethernet_ClosePort(lp60xEth);
            if (MeasureThread != null)
            {
                this.isEthernetMeasureThread = false;
                
            }
            Thread.Sleep(100);
            if (MeasureThread != null)
            {
                MeasureThread = null;
            }
        }
        /// <summary>
        /// The flag must be true before Start, or the worker loop would exit at once.
        /// </summary>
        public void startEthernetMeasureThread(Profile profile_)
        {
            this.profile = profile_;
            this.isEthernetMeasureThread = true;
            
            MeasureThread = new Thread(new ThreadStart(scanEthernetMeasureThread));
            MeasureThread.Priority = ThreadPriority.Highest;
            MeasureThread.Start();
        }
        /// <summary>
        /// Selects the first sensor whose serial text equals str and raises sensorNew. If nothing
        /// matches, nothing changes.
        /// </summary>
        public void setCurrent(String str)
        {
            foreach (Sensor s in sensorsList)
                if (s.ha.wDeviceSerial.ToString() == str)
                {
                    currentSensor = s;
                    if (this.sensorNew != null)
                    {
                        sensorNew(s, new EventArgs());
                    }
                    return;
                }
        }
        public void setCurrent(Sensor s)
        {
            this.currentSensor = s;
            if (this.sensorNew != null)
            {
                sensorNew(s, new EventArgs());
            }
        }
        /// <summary>
        /// Probes in this order: address outer loop, then port, then baud rate from bRateEnd down
        /// to bRateStart. With 2 ports, rates 0..10 and addresses 1..127, total is 2·11·127=2794
        /// attempts, each sleeping at least 110 ms. Progress is reported as attempts made over
        /// total.
        /// </summary>
        public static void discoverTH()
        {
            if (inthr == true)
                return;
            int[] brates = new int[]{	2400,
			4800,
			9600,
			14400,
			19200,
			38400, 
			57600,
			115200,
			230400,
			460800,
			921600};
            // Earlier results are discarded before every scan.
            Instance.sensorsList.Clear();
            Sensor s = null;
            inthr = true;
            int i = 0;
            if (Instance.discoverStatus != null)
            {
                Instance.discoverStatus(0, new EventArgs());
            }
            List<string> ports = new List<string>();
            // Null or empty port names are skipped, so total counts only real ports.
            string[] p = System.IO.Ports.SerialPort.GetPortNames();
            foreach (string str in p)
            {
                if (str == null)
                    continue;
                if (str == "")
                    continue;
                ports.Add(str);
            }
            int total = ports.Count * (bRateEnd - bRateStart + 1) * (ipEnd - ipStart + 1);
            int dev;
            for (byte ip = ipStart; ip <= ipEnd; ip++)
            {
                foreach (string str in ports)
                {
                    Thread.Sleep(0);
                    for (dev = bRateEnd; dev >= bRateStart; dev--)
                    {
                        i++;
                        if (Instance.discoverStatus != null)
                        {
                            Instance.discoverStatus((double)i / total, new EventArgs());
                        }
                        Thread.Sleep(0);
                        System.Threading.Thread.Sleep(100);
                        s = new Sensor();		// Създаване на обекта s от клас Sensor
                        if (Instance.discoverInfo != null)
                        {
                            Instance.discoverInfo(str + " : " + brates[dev] + " " + ip, new EventArgs());
                        }
                        s.address = ip;
                        s.speed = brates[dev];
                        s.port = str;
                        // On the first successful connect, the sensor is kept and runDiscover is
                        // cleared. The breaks then end all three loops, so one scan finds at most
                        // one sensor. Because the list is now non-empty, discoverReady fires a
                        // second time after the loops.
                        if (s.connect())		// Свързване с исскания сензор
                        {
                            Instance.sensorsList.Add(s);
                            System.Threading.Thread.Sleep(10);
                            if (Instance.discoverReady != null)
                            {
                                Instance.discoverReady(new EventArgs());
                            }
                            runDiscover = false;
                            break;
                        }
                        else
                            s.close();
                        System.Threading.Thread.Sleep(10);
                        if (runDiscover == false)
                            break;
                        if (inthr == false)
                            break;
                    }
                    if (runDiscover == false)
                        break;
                    if (inthr == false)
                        break;
                }
                if (runDiscover == false)
                    break;
                if (inthr == false)
                    break;
            }
            // Final notifications: discoverReady if anything was found, progress 1, a summary
            // count, and discoverInfoSS. inthr is cleared last, so a new scan can start only after
            // these events.
            if ((Instance.sensorsList.Count > 0) && (Instance.discoverReady != null))
            {
                Instance.discoverReady(new EventArgs());
            }
            if (Instance.discoverStatus != null)
            {
                Instance.discoverStatus(1, new EventArgs());
            }
            if (Instance.discoverInfo != null)
            {
                Instance.discoverInfo("Finished. Items found:" + Instance.sensorsList.Count, new EventArgs());
            }
            if (Instance.discoverInfoSS != null)
            {
                Instance.discoverInfoSS(new EventArgs());
            }
            if (Instance.dicoverThread != null)
                Instance.dicoverThread = null;
            inthr = false;
        }
        /// <summary>
        /// Clearing inthr stops the probe loops at their next check. After 100 ms, if the thread
        /// reference is still set, the summary is sent and the thread is aborted.
        /// </summary>
        public void discoverStop()
        {
            inthr = false;
            if (dicoverThread != null)
            {
                SensorCollection.runDiscover = false;
                
            }
            Thread.Sleep(100);
            if (Instance.dicoverThread != null)
            {
                    if (Instance.discoverInfo != null)
                    {
                        Instance.discoverInfo("Finished. Items found:" + Instance.sensorsList.Count, new EventArgs());
                    }
                Instance.dicoverThread.Abort();
                Instance.dicoverThread = null;
            }
        }
        /// <summary>
        /// The scan ranges are stored in static fields that discoverTH reads. runDiscover must be
        /// true before Start, or the first attempt would end the scan.
        /// </summary>
        public void discover(byte cs, byte ce, byte ist, byte ie, byte brs, byte bre, bool if485_)
        {
            comStart = cs;
            comEnd = ce;
            ipStart = ist;
            ipEnd = ie;
            bRateStart = brs;
            bRateEnd = bre;
            if485 = if485_;
            SensorCollection.runDiscover = true;
            dicoverThread = new Thread(new ThreadStart(discoverTH));
            dicoverThread.Start();
        }
        /// <summary>
        /// Null is ignored. A newly added sensor becomes the current one and is announced through
        /// sensorNew.
        /// </summary>
        public void addSensor(Sensor sensor)
        {
            if (sensor == null)
                return;
            sensorsList.Add(sensor);
            currentSensor = sensor;
            if (this.sensorNew != null)
            {
                sensorNew(sensor, new EventArgs());
            }
        }
        /// <summary>
        /// testSensor's result is not checked here. The parameters are read and sensorUpdate fires
        /// whenever a current sensor exists.
        /// </summary>
        public void readCurrentParameters()
        {
            if (currentSensor != null)
            {
                currentSensor.testSensor();
                currentSensor.readParametersStructure();
                if (this.sensorUpdate != null)
                {
                    sensorUpdate(this.currentSensor, new EventArgs());
                }
            }
        }
        public void writeCurrentParameters() // does not return anything
        {
            if (currentSensor != null)
            {
                currentSensor.testSensor();
                currentSensor.writeParametersStructure();
            }
        }
        public void flushCurrent()
        {
            if (currentSensor != null)
            {
                currentSensor.testSensor();
                currentSensor.flushToFlash();
            }
        }
        public void restoreCurrent()
        {
            if (currentSensor != null)
            {
                currentSensor.testSensor();
                currentSensor.restoreFromFlash();
            }
        }
        /// <summary>
        /// Returns silently if testSensor fails. The value 19191919 is treated as a failed reading:
        /// the sensor is tested again and no event is raised.
        /// </summary>
        public void measureCurrent() // does not return anything
        {
            if (currentSensor != null)
            {
                if (!currentSensor.testSensor())
                    return;
                int value = (int)currentSensor.measure();
                if (value == 19191919)
                {
                    currentSensor.testSensor();
                    return;
                }

                // Values above 32000 are read as negative 16-bit numbers. For example, 65535
                // becomes −1 and 40000 becomes −25536.
                if (value > 32000)
                    value -= 65536;
                double finalValue = value * 1.0;
                if (this.sensorMeasure != null)
                {
                    this.sensorMeasure(finalValue, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Does nothing when no sensor is current. Otherwise it clears the list and the current
        /// sensor, then raises sensorDef.
        /// </summary>
        public void setDefault()
        {
            if (currentSensor == null)
            {
                return;
            }
            this.sensorsList.Clear();
            this.currentSensor = null;
            if (this.sensorDef != null)
            {
                sensorDef(new EventArgs());
            }
        }
        /// <summary>
        /// The flag is static, so a running measurement thread picks up the change on its next
        /// packet. Turning it on mid-run adds points to a Profile whose PrepareSave was never
        /// called.
        /// </summary>
        public void setMeasThr(bool write)
        {
            isWriteThread = write;
        }
    }
}
