/*
 * Exercises the RF60x sensor library: connecting, reading and writing parameters, flush to flash
 * and restore, single and streamed measuring over serial and Ethernet, port discovery, merging two
 * readings, and serial timeouts. Tests share SensorCollection.Instance, so each subscribes its
 * handlers inside try and unsubscribes in finally, and closes the sensors it opens. Raw readings
 * are scaled by range / 16384 into millimetres, and every distance must fall within 15 to 35 mm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Core.Profiles;
using Core.Structure;
using Scanner;
using Xunit;

// Against the RF60x stand-in with its defaults: serial 1234, base 30 mm, range 50 mm, 9600 baud, address 1.
public class RF60xTests
{
    /// <summary>
    /// Connects a new Sensor on /dev/ttyS0 with its default speed and address, and fails the test
    /// if connect returns false.
    /// </summary>
    static Sensor Connect()
    {
        Sensor s = new Sensor();
        s.port = "/dev/ttyS0";
        Assert.True(s.connect());
        return s;
    }

    static void AssertMm(float mm)
    {
        Assert.InRange(mm, 15f, 35f);
    }

    [Fact]
    public void S1_ConnectParametersFlushRestoreMeasure()
    {
        SensorCollection c = SensorCollection.Instance;
        var seen = new List<string>();
        double measured = -1;
        // Each handler appends a tag to seen, so the final check covers both which events fired
        // and their order.
        SensorCollection.SensorNew onNew = (x, e) => seen.Add("new");
        SensorCollection.SensorUpdate onUpdate = (x, e) => seen.Add("update");
        SensorCollection.SensorDef onDef = e => seen.Add("default");
        SensorCollection.SensorMeasure onMeasure = (v, e) => measured = v;
        c.sensorNew += onNew;
        c.sensorUpdate += onUpdate;
        c.sensorDef += onDef;
        c.sensorMeasure += onMeasure;
        try
        {
            Sensor s = new Sensor();
            s.sensorConnected += (ok, e) => seen.Add("connected " + ok);
            s.sensorNotTested += e => seen.Add("not tested");
            // An empty port name fails the connect; a named port succeeds and fills the device
            // header ha.
            Assert.False(s.tryConnect("", 9600, 1));
            Assert.True(s.tryConnect("COM1", 9600, 1));
            // The header holds serial, maximum distance and range, and the device type is 60.
            Assert.Equal(new ushort[] { 1234, 30, 50 }, new[] { s.ha.wDeviceSerial, s.ha.wDeviceMaxDistance, s.ha.wDeviceRange });
            Assert.Equal(60, s.ha.bDeviceType);
            Assert.True(s.testSensor());

            c.addSensor(s);
            c.restoreCurrent();
            c.readCurrentParameters();
            // After a restore, averaging is 1 and the sampling period 200.
            Assert.Equal(1, s.averagedValue);
            Assert.Equal(200u, s.samplingPeriod);
            s.averagedValue = 8;
            c.writeCurrentParameters();
            // The flushed value 8 reads back, yet a later restore brings averaging back to 1.
            c.flushCurrent();
            c.readCurrentParameters();
            Assert.Equal(8, s.averagedValue);
            c.restoreCurrent();
            s.readParametersStructure();
            Assert.Equal(1, s.averagedValue);

            // getSensor looks sensors up by serial text; "50" matches none.
            Assert.Same(s, c.getSensor("1234"));
            Assert.Null(c.getSensor("50"));
            c.setCurrent("1234");
            c.measureCurrent();
            // measured is a raw count; for example 8192 counts * 50 mm / 16384 = 25 mm.
            AssertMm((float)(measured * s.ha.wDeviceRange / 16384));
            double first = measured;
            // The pause lets the next reading differ from the first.
            Thread.Sleep(200);
            c.measureCurrent();
            Assert.NotEqual(first, measured);

            // setDefault empties the current sensor and the list; after close, testSensor fails
            // and raises the not-tested event.
            c.setDefault();
            Assert.Null(c.currentSensor);
            Assert.Empty(c.sensorsList);
            Assert.True(s.close());
            Assert.False(s.testSensor());
            // "update" appears twice and "new" twice even though the collection is read and
            // restored several times.
            Assert.Equal(new[] { "connected True", "new", "update", "update", "new", "default", "connected False", "not tested" }, seen);
        }
        finally
        {
            c.sensorNew -= onNew;
            c.sensorUpdate -= onUpdate;
            c.sensorDef -= onDef;
            c.sensorMeasure -= onMeasure;
        }
    }

    [Fact]
    public void S2_StreamIntoProfileAndToFile()
    {
        // The collection's current sensor is cleared, so this sensor is used only directly.
        SensorCollection.Instance.currentSensor = null;
        Sensor s = Connect();
        Profile profile = new Profile();
        float speed = 0;
        // The profile is locked while points are added, since the measuring thread delivers them
        // to this handler; X is the point index.
        s.sensorMeasureThread += (mm, e) => { lock (profile) profile.AddPoint(new Point2D(profile.points.Count, (float)mm, 0)); };
        s.sensorMeasureThreadTime += (f, e) => speed = f;
        // With false, points reach only the handler; the second run uses true, and its points are
        // loaded from temporary.profile.
        s.setMeasThr(false);
        s.startMeasureThread(profile);
        Thread.Sleep(1700);
        s.scanMeasureStop();
        // The thread is expected to be stopped immediately after scanMeasureStop returns.
        Assert.False(s.isInMeasureThreadNow());
        Assert.InRange(speed, 0.18f, 0.26f);
        Assert.NotEmpty(profile.points);
        profile.points.ForEach(p => AssertMm(p.Y));

        s.setMeasThr(true);
        s.startMeasureThread(profile);
        Thread.Sleep(1700);
        s.scanMeasureStop();
        s.setMeasThr(false);
        // LoadSpecial reads the points written to temporary.profile, and the file is then deleted.
        profile.LoadSpecial();
        File.Delete("temporary.profile");
        // Between 50 and 400 points are expected over about 1.7 s.
        Assert.InRange(profile.points.Count, 50, 400);
        profile.points.ForEach(p => AssertMm(p.Y));
        s.close();
    }

    [Fact]
    public void S3_EthernetStreamIntoProfile()
    {
        SensorCollection c = SensorCollection.Instance;
        Profile profile = new Profile();
        int serial = -1, range = -1;
        double first = -1;
        float speed = 0;
        bool stopped = false;
        // Reports with serial 0 are ignored, so serial and range keep the last nonzero report.
        SensorCollection.SensorMeasureThreadSN onSN = (sn, r, e) => { if (sn != 0) { serial = sn; range = r; } };
        SensorCollection.SensorMeasureThread onMeasure = (mm, e) => { if (first < 0) first = mm; };
        SensorCollection.SensorMeasureThreadTime onTime = (f, e) => speed = f;
        SensorCollection.SensorMeasureThreadStop onStop = e => stopped = true;
        c.sensorMeasureThreadSN += onSN;
        c.sensorMeasureThread += onMeasure;
        c.sensorMeasureThreadTime += onTime;
        c.sensorMeasureThreadStop += onStop;
        try
        {
            c.sensorID = 0;
            c.setMeasThr(true);
            c.startEthernetMeasureThread(profile);
            Thread.Sleep(1300);
            // The Ethernet stream is still running after 1.3 s; stopping it raises the stop event
            // within 100 ms.
            Assert.True(c.isInEthernetMeasureThreadNow());
            c.scanEthernetMeasureStop();
            Thread.Sleep(100);
            Assert.True(stopped);
            Assert.False(c.isInEthernetMeasureThreadNow());
            Assert.Equal(1234, serial);
            Assert.Equal(50, range);
            Assert.InRange(speed, 4.5f, 5.5f);
            AssertMm((float)first);
            profile.LoadSpecial();
            // Between 5000 and 8000 points are expected over about 1.3 s.
            Assert.InRange(profile.points.Count, 5000, 8000);
            profile.points.ForEach(p => AssertMm(p.Y));
        }
        finally
        {
            // Resetting the mode and deleting the file happen even when an assertion fails.
            c.setMeasThr(false);
            File.Delete("temporary.profile");
            c.sensorMeasureThreadSN -= onSN;
            c.sensorMeasureThread -= onMeasure;
            c.sensorMeasureThreadTime -= onTime;
            c.sensorMeasureThreadStop -= onStop;
        }
    }

    [Fact]
    public void S4_DiscoverFindsTheSensorAndStops()
    {
        SensorCollection c = SensorCollection.Instance;
        var info = new List<string>();
        double status = -1;
        int ready = 0, done = 0;
        SensorCollection.DiscoverInfo onInfo = (str, e) => { lock (info) info.Add(str); };
        SensorCollection.DiscoverStatus onStatus = (d, e) => status = d;
        SensorCollection.DiscoverReady onReady = e => ready++;
        SensorCollection.DiscoverInfoSS onDone = e => done++;
        c.discoverInfo += onInfo;
        c.discoverStatus += onStatus;
        c.discoverReady += onReady;
        c.discoverInfoSS += onDone;
        try
        {
            // The info messages give port, baud rate and address for each probe, fastest rate
            // first; the ninth probe, at 9600, is the last before the finished message.
            c.discover(1, 32, 1, 1, 2, 10, true);
            // Waits at most 10 s (100 × 100 ms) for the finished event.
            for (int i = 0; i < 100 && done == 0; i++)
                Thread.Sleep(100);
            Assert.Equal(1, done);
            Sensor s = Assert.Single(c.sensorsList);
            Assert.True(s.isConnected);
            Assert.Equal(new object[] { "/dev/ttyS0", 9600, (byte)1 }, new object[] { s.port, s.speed, s.address });
            Assert.Equal(new[] { "/dev/ttyS0 : 921600 1", "/dev/ttyS0 : 14400 1", "/dev/ttyS0 : 9600 1", "Finished. Items found:1" },
                new[] { info[0], info[7], info[8], info[9] });
            Assert.Equal(2, ready);
            Assert.Equal(1.0, status);
            s.close();

            info.Clear();
            // This discovery is stopped after 500 ms: the thread is cleared, no sensors are kept,
            // and the finished message still comes last.
            c.discover(1, 32, 2, 127, 0, 10, true);
            Thread.Sleep(500);
            c.discoverStop();
            Assert.Null(c.dicoverThread);
            Assert.Empty(c.sensorsList);
            Assert.InRange(info.Count, 2, 8);
            Assert.Equal("Finished. Items found:0", info[info.Count - 1]);
        }
        finally
        {
            c.discoverInfo -= onInfo;
            c.discoverStatus -= onStatus;
            c.discoverReady -= onReady;
            c.discoverInfoSS -= onDone;
        }
    }

    [Fact]
    public void S10_CompareAndDualStream()
    {
        // Two nonzero readings are averaged, (1000 + 2000) / 2 = 1500, and a zero reading is
        // ignored.
        var a = new Sensor.RF60x_UDP_VALUE2 { wMeasure = 1000, wExpos = 10000 };
        var b = new Sensor.RF60x_UDP_VALUE2 { wMeasure = 2000, wExpos = 10000 };
        var none = new Sensor.RF60x_UDP_VALUE2();
        Assert.Equal(1500, Sensor2.Compare(a, b));
        Assert.Equal(2000, Sensor2.Compare(none, b));
        Assert.Equal(1000, Sensor2.Compare(a, none));
        var dark = new Sensor.RF60x_UDP_VALUE2 { wMeasure = 1000, wExpos = 50000 };
        b.wExpos = 10000;
        // With unequal exposures the result is the same in either order.
        Assert.Equal(1052, Sensor2.Compare(b, dark));
        Assert.Equal(1052, Sensor2.Compare(dark, b));
        a.wMeasure = b.wMeasure = 65000;
        // Two readings of 65000 give 64000, not their average.
        Assert.Equal(64000, Sensor2.Compare(a, b));

        // Room for 168 shorts; start2glazaStream returns the number written, and each value is
        // scaled by 50 / 16384 into millimetres.
        IntPtr buf = Marshal.AllocHGlobal(168 * 2);
        Assert.Equal(168u, Sensor.start2glazaStream(buf));
        for (int i = 0; i < 168; i++)
            AssertMm(Marshal.ReadInt16(buf, 2 * i) * 50f / 16384);
        Marshal.FreeHGlobal(buf);
    }

    // COMMTIMEOUTS as Windows lays it out: five DWORDs.
    [DllImport("libkernel32.so")]
    static extern bool GetCommTimeouts(IntPtr port, uint[] timeOuts);

    [Fact]
    public void ParametersRoundTripAndRestore()
    {
        Sensor s = Connect();
        var timeOuts = new uint[5];
        // The native port handle is read from the private field hRF60x.
        Assert.True(GetCommTimeouts((IntPtr)typeof(Sensor).GetField("hRF60x", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s), timeOuts));
        // In COMMTIMEOUTS order this means a read interval timeout of 100 and a read total
        // multiplier of 200, with the other three at zero.
        Assert.Equal(new uint[] { 100, 200, 0, 0, 0 }, timeOuts);
        // Restoring first gives known values before anything is changed.
        s.restoreFromFlash();
        s.readParametersStructure();
        Assert.Equal(new object[] { "192.168.0.255", "255.255.255.0", 500000u, (ushort)100, 200u },
            new object[] { s.pLAN_Destination_IP_Addr, s.pLAN_Subnet_Mask, s.pCANBR, s.pAnalog_Window_End, s.maxIntegrationTime });
        s.pLAN_Source_IP_Addr = "172.16.5.250";
        s.pLAN_Gateway_IP_Addr = "10.0.0.1";
        s.pCANBR = 250000;
        // 536870911 is 2^29 − 1, the largest 29-bit extended CAN identifier.
        s.pCAN_Extended_Ident = 536870911;
        s.pCANOnOff = true;
        s.pAnalog_Window_Beg = 20;
        s.pAnalog_Window_End = 85;
        s.samplingPeriod = 1230;
        s.lockTimeResult = 35;
        s.averagedMode = 1;
        s.conALMode = 2;
        s.pCAN_Mode = 1;
        s.writeParametersStructure();

        // A second connection reads the parameters back, so the compare checks what the sensor
        // holds, not the first object.
        Sensor r = Connect();
        r.readParametersStructure();
        foreach (var f in typeof(Sensor).GetFields())
            if (f.Name.StartsWith("p") && f.Name != "parameters" || f.Name == "samplingPeriod" || f.Name == "lockTimeResult" || f.Name == "averagedMode" || f.Name == "conALMode" || f.Name == "sampleSync")
                Assert.Equal(f.GetValue(s), f.GetValue(r));
        // Restoring on the second sensor brings back defaults that differ from the values just
        // written.
        r.restoreFromFlash();
        r.readParametersStructure();
        Assert.Equal(new object[] { "192.168.0.3", 500000u, (ushort)0, 200u, false }, new object[] { r.pLAN_Source_IP_Addr, r.pCANBR, r.averagedMode, r.samplingPeriod, r.sampleSync });
        r.close();
        s.close();
    }
}
