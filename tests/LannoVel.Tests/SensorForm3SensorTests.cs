/*
 * Drives SensorForm3 through its private click handlers and controls, reached by reflection,
 * against a sensor on /dev/ttyS0. It asserts on control texts, the shared static
 * SensorForm3.profile and the SensorCollection.Instance singleton. Each test starts from Fresh or
 * Connected, which reset the singleton's sensor list, current sensor and event handlers before
 * opening a window. Each ends in Done, which stops any serial or Ethernet stream, closes the
 * sensor and disposes the window, so the next test finds nothing running. Starting and stopping a
 * stream share one handler, so every call to it toggles.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using LannoVel;
using LanguagePack;
using Scanner;
using ZedGraph;
using Xunit;
using static SensorForm3Tests;
using static Helpers;

// P2–P8, P10 of the main window against the RF60x stand-in (defaults: any port, 9600 baud, address 1).
public class SensorForm3SensorTests
{
    /// <summary>
    /// Localized strings the window shows, so expectations follow the active language instead of
    /// fixed text.
    /// </summary>
    static LannoVel_lang L { get { return RFLanguage.Instance.sensor_lang; } }

    /// <summary>
    /// Reads a private field of the form by name and returns its Text, trimmed; it works for any
    /// field type with a Text property, including menu items and labels.
    /// </summary>
    static string T(Form f, string control)
    {
        object c = f.GetType().GetField(control, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        return ((string)c.GetType().GetProperty("Text").GetValue(c)).Trim();
    }

    static void Set(Form f, string control, string text)
    {
        Get<Control>(f, control).Text = text;
    }

    /// <summary>
    /// Strips the millimetre unit and every space from the measure label and parses what is left;
    /// parsing uses the current culture.
    /// </summary>
    static double Mm(Form f)
    {
        return double.Parse(T(f, "measureLbl").Replace(L.mm, "").Replace(" ", ""));
    }

    // A window on a disconnected sensor; handlers of windows closed by earlier tests dropped from the singleton.
    static SensorForm3 Fresh()
    {
        // Clears the sensor list and the current sensor, and drops stale handlers, so the window
        // opened next does not react to sensors or events left by earlier tests.
        SensorCollection c = SensorCollection.Instance;
        if (c.currentSensor != null && c.currentSensor.isConnected)
            c.currentSensor.close();
        c.sensorsList.Clear();
        c.currentSensor = null;
        DropHandlers(c);
        SensorForm3 form = Open();
        Set(form, "comPort", "/dev/ttyS0");
        Set(form, "br2", "9600");
        Set(form, "ca2", "1");
        return form;
    }

    static SensorForm3 Connected()
    {
        SensorForm3 form = Fresh();
        Call(form, "connectBtn_Click");
        Assert.True(SensorCollection.Instance.currentSensor.isConnected);
        return form;
    }

    /// <summary>
    /// The stream button toggles, so one call stops whichever serial or Ethernet stream is running;
    /// the assert then checks that neither kept running.
    /// </summary>
    static void Done(SensorForm3 form)
    {
        if (Sensor.isMeasureThread || SensorCollection.Instance.isInEthernetMeasureThreadNow())
            Call(form, "startMeasureThreadBtn_Click");
        Assert.False(Sensor.isMeasureThread || SensorCollection.Instance.isInEthernetMeasureThreadNow());
        if (SensorCollection.Instance.currentSensor != null && SensorCollection.Instance.currentSensor.isConnected)
            SensorCollection.Instance.currentSensor.close();
        form.Close();
        form.Dispose();
    }

    /// <summary>
    /// Counts the points in the first curve of the graph, which mirrors what the window has drawn.
    /// </summary>
    static int Points(Form f)
    {
        return Get<ZedGraphControl>(f, "zedGraph").GraphPane.CurveList[0].Points.ToArray().Length;
    }

    /// <summary>
    /// Reads the leading number of the frequency label, the part before its first space.
    /// </summary>
    static double Hz(Form f)
    {
        return double.Parse(T(f, "measureCountLbl").Split(' ')[0]);
    }

    /// <summary>
    /// Starts a stream and pumps until the condition holds or the time runs out; it does not stop
    /// the stream or assert, which is left to the caller.
    /// </summary>
    static void Stream(Form f, int ms, Func<bool> until)
    {
        Call(f, "startMeasureThreadBtn_Click");
        for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end && !until(); )
            Pump(50);
    }

    [Fact]
    public void P2_ConnectShowsTheSensorFillsTabsAndDisconnects()
    {
        SensorForm3 form = Connected();
        try
        {
            // Device identity fields are filled from the connected sensor's reply.
            Assert.Equal(new[] { "60", "1234", "30", "50", "10" },
                new[] { "deviceType", "serialNum", "baseDistance", "measureRange", "firmwareRelease" }.Select(c => T(form, c)));
            Assert.Equal(L.CurrentSensorStatusString + " 1234 : /dev/ttyS0 : 9600", T(form, "statusLbl"));
            Assert.Equal(L.DeviceDisconnect, T(form, "connectBtn"));
            Assert.Equal(new[] { "9600", "1", "200", L.CPMA_1, "200", L.CPALOM_1, L._off, "500000", "01", "100" },
                new[] { "baudRate", "comAddress", "samplingPeriod", "averageMethod", "integrationLimit", "ALMode", "CANOnOff", "bRate", "sIndent", "wEnd" }.Select(c => T(form, c)));
            Assert.Equal("192.168.0.3", Get<IpBox.IpBox>(form, "ipBoxIP").GetIPAddress.ToString());
            Assert.True(Get<Button>(form, "startMeasureThreadBtn").Enabled && Get<TableLayoutPanel>(form, "tlbCAN").Enabled);

            // The same button disconnects when connected, so this second call closes the sensor
            // and resets the button text.
            Call(form, "connectBtn_Click");
            Assert.False(SensorCollection.Instance.currentSensor.isConnected);
            Assert.Equal(L.DeviceIdentification, T(form, "connectBtn"));
            Assert.False(Get<Button>(form, "getSingleMeasureBtn").Enabled || Get<GroupBox>(form, "groupBox").Enabled);

            // With no current sensor, a sensor carrying the window's handler connects and shows its own modes.
            SensorCollection.Instance.currentSensor = null;
            Sensor other = new Sensor { port = "/dev/ttyS0" };
            other.sensorConnected += form.s_sensorConnected;
            Assert.True(other.connect());
            other.readParametersStructure();
            other.pModeTransferData = 1;
            other.sampleSync = true;
            form.setSettings(other);
            other.close();
            Assert.Equal(new[] { L.ICPRSMODTByStream, L.CPSMTrigger }, new[] { T(form, "mainStreamCombo"), T(form, "samplingMode") });
        }
        finally { Done(form); }
    }

    [Fact]
    public void P2_WrongAddressOrBaudRateAsksAndYesOpensFinding()
    {
        SensorForm3 form = Fresh();
        try
        {
            // Each pair has one wrong value: address 5 at the right baud rate, then the right
            // address at 19200.
            foreach (string[] wrong in new[] { new[] { "5", "9600" }, new[] { "1", "19200" } })
            {
                Set(form, "ca2", wrong[0]);
                Set(form, "br2", wrong[1]);
                string asked = null, opened = null;
                // Answers yes to the question box; the next modal window found is the one Yes
                // opened, so its type name is recorded and it is closed.
                Answer(d =>
                {
                    if (d is MessageForm)
                    {
                        asked = T(d, "txtLbl");
                        Call(d, "yesBtn_Click");
                        return true;
                    }
                    opened = d.GetType().Name;
                    return false;
                }, () => Call(form, "connectBtn_Click"));
                Assert.Equal(L.MFTXT, asked);
                Assert.Equal(L.stateLblST2, T(form, "statusLbl"));
                Assert.Equal("DiscoverForm", opened);
                // Refusing a wrong address or baud rate must not leave a current sensor behind.
                Assert.Null(SensorCollection.Instance.currentSensor);
            }
            // An empty address or baud rate is not a sensor, and no crash.
            Set(form, "ca2", "");
            Call(form, "connectBtn_Click");
            Assert.False(SensorCollection.Instance.currentSensor.isConnected);
            Set(form, "baudRate", "");
            Assert.False(form.check());
        }
        finally { Done(form); }
    }

    [Fact]
    public void P3_FindingSearchesShowsTheResultAndConnectsTheFoundSensor()
    {
        SensorForm3 form = Fresh();
        try
        {
            string range = null, result = null;
            // The first tick records the search range shown and starts the search; later ticks
            // keep the dialog open until a result is shown and the progress bar reaches 100, then
            // read the result and close it.
            Answer(d =>
            {
                if (range == null)
                {
                    range = Get<NumericUpDown>(d, "addrEnd").Value + " " + T(d, "brEnd");
                    Call(d, "searchBtn_Click");
                }
                else if (T(d, "resultLbl") != "" && Get<ProgressBar>(d, "progressBar1").Value == 100)
                {
                    result = T(d, "resultLbl");
                    return false;
                }
                return true;
            }, () => Call(form, "discoverToolStripMenuItem_Click"));
            Assert.Equal("127 921600", range);
            Assert.Equal(L.DState2 + "1 (1234 : /dev/ttyS0 : 9600 : 1)", result);
            Assert.True(SensorCollection.Instance.currentSensor.isConnected);
            Assert.Equal(L.DeviceDisconnect, T(form, "connectBtn"));
            Assert.Equal("1234", T(form, "serialNum"));
            Assert.True(Get<Button>(form, "getSingleMeasureBtn").Enabled);
        }
        finally { Done(form); }
    }

    [Fact]
    public void P4_TabValuesReachTheSensorAndReadBack()
    {
        SensorForm3 form = Connected();
        try
        {
            // Names and values are paired by index, 18 of each; every control is set, written, and
            // then compared with what reconnecting reads back.
            string[] names = { "mainStreamCombo", "samplingMode", "samplingPeriod", "averageMethod", "averagedValNum", "lockRes", "integrationLimit",
                "ALMode", "CANOnOff", "bRate", "sIndent", "eIdent", "remInterface", "intOnOff", "outOnOff", "wControl", "wBegin", "wEnd" };
            string[] values = { L.ICPRSMODTByStream, L.CPSMTime, "500", L.CPMA_2, "4", "10", "300",
                L.CPALOM_3, L._on, "250000", "7F", "1A2B", L.ICPRSMODTByStream, L._on, L._on, L.ICPAFull, "10", "90" };
            for (int i = 0; i < names.Length; i++)
                Set(form, names[i], values[i]);
            Get<IpBox.IpBox>(form, "ipBoxD").SetIPAddress(IPAddress.Parse("10.1.2.3"));
            // Writes every tab, disconnects, spoils one field, and reconnects. Reconnecting
            // reloads the tabs from the sensor, so the spoiled 0 must come back as the written
            // 500.
            Call(form, "writeAllParametersToolStripMenuItem_Click");
            Call(form, "connectBtn_Click");
            Set(form, "samplingPeriod", "0");
            Call(form, "connectBtn_Click");
            Assert.Equal(values, names.Select(n => T(form, n)));
            Assert.Equal("10.1.2.3", Get<IpBox.IpBox>(form, "ipBoxD").GetIPAddress.ToString());

            Set(form, "samplingPeriod", "2000");
            Call(form, "writeToFlashToolStripMenuItem_Click");
            Assert.Equal("2000", T(form, "samplingPeriod"));
            // After restoring from flash, these fields are expected to show the values P2 reads on
            // connect, with 200 in place of the 2000 typed before writing to flash.
            Call(form, "restoreFromFlashToolStripMenuItem_Click");
            Assert.Equal(new[] { L.ICPRSMODTBySingle, "200", L.CPMA_1, "1", L._off, "100" },
                new[] { "mainStreamCombo", "samplingPeriod", "averageMethod", "averagedValNum", "CANOnOff", "wEnd" }.Select(n => T(form, n)));

            // Changing baud rate and address on a live sensor must keep it connected and update
            // the connection fields and status line to match.
            Set(form, "baudRate", "19200");
            Call(form, "setBaudRate_Click");
            Set(form, "comAddress", "3");
            Call(form, "setComAddress_Click");
            Assert.True(SensorCollection.Instance.currentSensor.isConnected);
            Assert.Equal(new[] { "19200", "3", L.CurrentSensorStatusString + " 1234 : /dev/ttyS0 : 19200" }, new[] { "br2", "ca2", "statusLbl" }.Select(n => T(form, n)));
            Call(form, "getSingleMeasureBtn_Click");
            Assert.InRange(Mm(form), 15.5, 34.5);
        }
        finally
        {
            // Puts the sensor back to 9600 baud and address 1, so later tests can connect with the
            // defaults even when an assertion failed.
            Set(form, "baudRate", "9600");
            Call(form, "setBaudRate_Click");
            Set(form, "comAddress", "1");
            Call(form, "setComAddress_Click");
            Done(form);
        }
    }

    [Fact]
    public void P4_SamplingPeriodAndLockTimeFollowTheSensorSteps()
    {
        SensorForm3 form = Connected();
        try
        {
            // Each row holds mode, typed period, typed lock, then the expected period and lock
            // after writing: in time mode 50 and 12 become 100 and 10, while in trigger mode 50
            // and 5 stay as typed.
            foreach (string[] c in new[] { new[] { L.CPSMTime, "50", "12", "100", "10" }, new[] { L.CPSMTrigger, "50", "5", "50", "5" } })
            {
                Set(form, "samplingMode", c[0]);
                Set(form, "samplingPeriod", c[1]);
                Set(form, "lockRes", c[2]);
                Call(form, "writeAllParametersToolStripMenuItem_Click");
                Assert.Equal(new[] { c[0], c[3], c[4] }, new[] { "samplingMode", "samplingPeriod", "lockRes" }.Select(n => T(form, n)));
            }
        }
        finally
        {
            // Restores the flashed parameters so the written steps do not carry into later tests.
            Call(form, "restoreFromFlashToolStripMenuItem_Click");
            Done(form);
        }
    }

    [Fact]
    public void P5_RequestShowsOneValueWithTheChosenDigits()
    {
        SensorForm3 form = Connected();
        try
        {
            foreach (int digits in new[] { 5, 2 })
            {
                // The combo lists digit counts from 2 up, so index digits − 2 picks 5 digits at
                // index 3 and 2 digits at index 0.
                Get<ComboBox>(form, "dCapacity").SelectedIndex = digits - 2;
                Call(form, "getSingleMeasureBtn_Click");
                Assert.Matches(@"^\d+\.\d{" + digits + "} " + Regex.Escape(L.mm) + "$", T(form, "measureLbl"));
                Assert.InRange(Mm(form), 15.5, 34.5);
            }
        }
        finally { Done(form); }
    }

    [Fact]
    public void P6_StreamDrawsEachMeasureWithStatisticsAndViewControls()
    {
        SensorForm3 form = Connected();
        try
        {
            // With capacity 400 the stream runs until the graph has more than 400 points or 6 s
            // pass; the range check below expects it to level off at about 400.
            Set(form, "capacityText", "400");
            Call(form, "setCapacity_Click");
            Stream(form, 6000, () => Points(form) > 400);
            Assert.Equal(L.MeasureStreamStop, T(form, "startMeasureThreadBtn"));
            Assert.InRange(Points(form), 399, 401);
            Assert.InRange(Hz(form), 0.22, 0.26);

            GraphPane pane = Get<ZedGraphControl>(form, "zedGraph").GraphPane;
            Call(form, "bStream_Click");
            Get<CheckBox>(form, "checkBox1").Checked = false;
            Get<CheckBox>(form, "checkBox2").Checked = true;
            Pump(300);
            Assert.Equal(300, pane.XAxis.Scale.Max - pane.XAxis.Scale.Min);
            Assert.Equal(new[] { 0.0, 50 }, new[] { pane.YAxis.Scale.Min, pane.YAxis.Scale.Max });
            Assert.False(pane.XAxis.MajorGrid.IsVisible);

            // The stream button toggles, so this call stops the stream and resets the button text.
            Call(form, "startMeasureThreadBtn_Click");
            Assert.False(Sensor.isMeasureThread);
            Assert.Equal(L.MeasureStream, T(form, "startMeasureThreadBtn"));
            // The statistics labels are compared with values computed from the profile itself,
            // formatted to three decimals.
            float[] ys = SensorForm3.profile.points.Select(p => p.Y).ToArray();
            Assert.True(ys.Distinct().Count() > 300);
            Assert.All(ys, y => Assert.InRange(y, 15.5f, 34.5f));
            Assert.Equal(ys.Max().ToString("0.000"), T(form, "MaxValLbl"));
            Assert.Equal((ys.Max() - ys.Min()).ToString("0.000"), T(form, "ppValLbl"));
            // Lowering the capacity must trim both the profile and the drawn curve to 100 points.
            Set(form, "capacityText", "100");
            Call(form, "setCapacity_Click");
            Assert.Equal(100, SensorForm3.profile.points.Count);
            Assert.Equal(100, Points(form));
            Call(form, "clearBtn_Click");
            Assert.Equal(0, Points(form));

            // Measures that come faster than the window draws them keep their own values (the sensor reuses its buffer).
            Action<string, object[]> raise = (h, a) => form.GetType().GetMethod(h, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, a);
            var buffer = new Core.Profiles.Profile.RF60x_STREAM_VALUE[] { new Core.Profiles.Profile.RF60x_STREAM_VALUE { wMeasure = 4096 }, new Core.Profiles.Profile.RF60x_STREAM_VALUE { wMeasure = 8192 } };
            // The count argument decides how many buffer entries are read: 2 takes both, then 1
            // takes only the changed first entry. Expected Y values follow wMeasure × 50 / 16384:
            // 4096 gives 12.5, 8192 gives 25, 12288 gives 37.5. The two doubles are appended as
            // they are.
            raise("currentSensor_sensorMeasureThreadBuffer", new object[] { 2u, buffer, EventArgs.Empty });
            buffer[0].wMeasure = 12288;
            raise("currentSensor_sensorMeasureThreadBuffer", new object[] { 1u, buffer, EventArgs.Empty });
            raise("SensorCollection_sensorMeasureThread", new object[] { 20.0, EventArgs.Empty });
            raise("SensorCollection_sensorMeasureThread", new object[] { 21.0, EventArgs.Empty });
            Pump(300);
            Assert.Equal(new[] { 12.5f, 25f, 37.5f, 20f, 21f }, SensorForm3.profile.points.Select(p => p.Y));
        }
        finally { Done(form); }
    }

    [Fact]
    public void P7_StreamWrittenToFileLoadedAtStopAndCopied()
    {
        // Removes a previous copy so the comparison below can only pass on a fresh copy.
        File.Delete("p7.profile");
        SensorForm3 form = Connected();
        try
        {
            Set(form, "capacityText", "100");
            Get<CheckBox>(form, "checkBox3").Checked = true;
            Assert.True(Get<ToolStripMenuItem>(form, "witeThreadDataToFileToolStripMenuItem").Checked);
            // Waits until the stream file holds more than 300 records of 8 bytes each, then stops
            // the stream.
            Stream(form, 6000, () => File.Exists("temporary.profile") && new FileInfo("temporary.profile").Length > 8 * 300);
            Call(form, "startMeasureThreadBtn_Click");
            long saved = new FileInfo("temporary.profile").Length / 8;
            Assert.InRange(saved, 300, 2000);
            // At stop the profile is loaded from the file, so it holds about as many points as the
            // file has records, even though capacity is 100.
            Assert.InRange(SensorForm3.profile.points.Count, saved, saved + 2);
            Assert.All(SensorForm3.profile.points, p => Assert.InRange(p.Y, 15.5f, 34.5f));

            FileDialog("p7.profile", () => Call(form, "copyDataFileToolStripMenuItem_Click"));
            Assert.Equal(File.ReadAllBytes("temporary.profile"), File.ReadAllBytes("p7.profile"));
        }
        finally
        {
            // Unchecked in finally so later streams do not keep writing the file.
            Get<CheckBox>(form, "checkBox3").Checked = false;
            Done(form);
        }
    }

    [Fact]
    public void P8_EthernetStreamIsDrawnWithSensorAndFrequency()
    {
        SensorForm3 form = Connected();
        try
        {
            Get<CheckBox>(form, "checkEthernet").Checked = true;
            Pump(100);
            // Turning Ethernet on is expected to fill the serial number of the connected sensor.
            Assert.Equal("1234", T(form, "textEthernet"));
            // The frequency label is expected to mention frequency once Ethernet measures arrive.
            Stream(form, 4000, () => T(form, "measureCountLbl").Contains("frequency"));
            Assert.InRange(Hz(form), 4.5, 5.5);
            Assert.Equal("Current sensor: 1234 via Ethernet", T(form, "statusLbl"));
            Assert.InRange(Points(form), 5, 60);
            Assert.All(SensorForm3.profile.points, p => Assert.InRange(p.Y, 15.5f, 34.5f));
            // The toggle stops the Ethernet stream; the assert checks that the collection's thread
            // ended.
            Call(form, "startMeasureThreadBtn_Click");
            Assert.False(SensorCollection.Instance.isInEthernetMeasureThreadNow());
        }
        finally
        {
            // Unchecked in finally so Done and later tests use the serial path.
            Get<CheckBox>(form, "checkEthernet").Checked = false;
            Done(form);
        }
    }

    [Fact]
    public void P10_ZeroPointMakesMeasuresRelativeUntilDefault()
    {
        SensorForm3 form = Connected();
        try
        {
            Sensor s = SensorCollection.Instance.currentSensor;
            Sensor.Parameter60x zero = s.getParameter("pZero_Point");
            // Zeroing at the current point stores the window's private cpnt on the device as
            // pZero_Point; a measure taken right after is expected to read about 0.
            Call(form, "currentPointZero_Click");
            Pump(200);
            ushort cpnt = Get<ushort>(form, "cpnt");
            Assert.True(s.readParameter(zero));
            Assert.Equal((uint)cpnt, zero.value);
            Assert.InRange(Mm(form), -1, 1);
            // Waits before the next measure so the relative value read below is a fresh measure.
            Thread.Sleep(1000);
            Call(form, "getSingleMeasureBtn_Click");
            double relative = Mm(form);

            Call(form, "defaultZero_Click");
            Assert.True(s.readParameter(zero));
            Assert.Equal(0u, zero.value);
            Assert.InRange(Mm(form), 15.5, 34.5);
            // The relative measure plus the offset cpnt × 50 / 16384 must land in the absolute
            // range; for example, cpnt 8192 adds 25 mm.
            Assert.InRange(relative + cpnt * 50.0 / 16384, 15.5, 34.5);
        }
        finally
        {
            // Resets the zero point even after a failure, so later tests measure absolute values.
            Call(form, "defaultZero_Click");
            Done(form);
        }
    }
}
