/*
 * Drives the sensor list control through a whole session with the SensorCollection singleton:
 * discovery, connecting, single and streamed measuring, writing and reading settings, flash
 * restore, the settings dialog and oscilloscope view switching, and a connect that fails at a
 * wrong address. Run wires the collection's events to the control in the same way for each test.
 * In finally it closes the current sensor, resets the collection and drops the handlers, so the
 * singleton carries nothing into the next test. Each click goes through PerformClick and then
 * pumps the message loop, so event-driven updates are in place before the asserts.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Core.Profiles;
using LannoVel;
using LannoVel.UC;
using Scanner;
using Xunit;
using static Helpers;

// The control wired to SensorCollection as the library example wires it, against the RF60x stand-in (defaults).
public class UCSensorListTests
{
    static object F(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>
    /// Follows a chain of private field names from o, then reads the Text property of the last
    /// object by reflection, so it works for controls and for tool strip labels alike.
    /// </summary>
    static string Text(object o, params string[] path)
    {
        foreach (string p in path)
            o = F(o, p);
        return (string)o.GetType().GetProperty("Text").GetValue(o);
    }

    /// <summary>
    /// Sets the Text of a control that sits one level inside a child user control.
    /// </summary>
    static void Set(object o, string uc, string name, string text)
    {
        ((Control)F(F(o, uc), name)).Text = text;
    }

    static void Run(Action<UCSensorList> job)
    {
        SensorForm3.profile = new Profile();
        SensorCollection c = SensorCollection.Instance;
        // Handlers left on the singleton by another test are removed before new ones are attached,
        // so each event reaches only this control.
        DropHandlers(c);
        Form form = new Form();
        UCSensorList list = new UCSensorList();
        c.sensorNew += (s, e) => list.setParameters(s);
        c.sensorUpdate += (s, e) => list.setParameters(s);
        // A reset to default clears the shown parameters by passing null.
        c.sensorDef += e => list.setParameters(null);
        c.sensorMeasure += (d, e) => list.setMeasure(d);
        c.discoverReady += e => list.loadSensorsList();
        try
        {
            form.Controls.Add(list);
            form.Show();
            job(list);
        }
        finally
        {
            // The cleanup also runs when an assertion inside job fails.
            if (c.currentSensor != null)
                c.currentSensor.close();
            c.setDefault();
            DropHandlers(c);
            form.Close();
        }
    }

    static void Click(UCSensorList list, string button)
    {
        ((ToolStripButton)F(list, button)).PerformClick();
        Pump(50);
    }

    [Fact]
    public void C1_DiscoverConnectMeasureStreamParametersSettingsOscilloscope()
    {
        Run(list =>
        {
            Click(list, "discoverBtn");
            Pump(500);
            // dicoverThread stays non-null while discovery runs; the loop keeps pumping until it
            // is cleared, and the extra wait lets the ready event reload the list.
            while (SensorCollection.Instance.dicoverThread != null)
                Pump(100);
            Pump(200);
            // List entries read serial : port : baud : address, for example "1234 : " + port + " :
            // 9600 : 1".
            Assert.Equal("1234 : " + SensorCollection.Instance.currentSensor.port + " : 9600 : 1",
                ((ListBox)F(F(list, "ucConnect"), "sensorsList")).Items[0]);
            Assert.Equal("1234", Text(list, "ucSensorInfo", "serialNum"));
            Assert.Equal("Current sensor: CONNECTED", Text(list, "toolStripStatusLabel"));

            // The connect button toggles: from CONNECTED one click leaves the sensor DETECTED, and
            // a second click returns it to CONNECTED with a sampling period of 200.
            Click(list, "connectBtn");
            Assert.Equal("Current sensor: DETECTED", Text(list, "toolStripStatusLabel"));
            Click(list, "connectBtn");
            Assert.Equal("Current sensor: CONNECTED", Text(list, "toolStripStatusLabel"));
            Assert.Equal("200", Text(list, "ucSettings", "samplingPeriod"));

            Click(list, "measureBtn");
            // The label carries an "mm" suffix; once it is stripped, the number must lie between
            // 15 and 35.
            Assert.InRange(double.Parse(Text(list, "ucSensorInfo", "measureLbl").Replace("mm", "")), 15, 35);

            // The stream runs for about 1.5 s between the two clicks, and its points collect in
            // the static profile.
            Click(list, "threadBtn");
            Pump(1500);
            Click(list, "threadBtn");
            Assert.NotEmpty(SensorForm3.profile.points);
            Assert.All(SensorForm3.profile.points, p => Assert.InRange(p.Y, 15f, 35f));

            // Values on three panels are written in one write, overwritten locally and then read
            // back, so the asserts see what the sensor returned rather than what was typed.
            Set(list, "ucSettings", "averagedValNum", "7");
            Set(list, "ucCan", "sIndent", "1A");
            ((IpBox.IpBox)F(F(list, "ucEthernet"), "ipBoxD")).SetIPAddress(IPAddress.Parse("127.0.0.2"));
            Set(list, "ucAnalog", "wBegin", "25");
            Click(list, "writeBtn");
            Set(list, "ucSettings", "averagedValNum", "3");
            Set(list, "ucCan", "sIndent", "0");
            Set(list, "ucAnalog", "wBegin", "0");
            Click(list, "readBtn");
            Assert.Equal(new[] { "7", "1A", "25" },
                new[] { Text(list, "ucSettings", "averagedValNum"), Text(list, "ucCan", "sIndent"), Text(list, "ucAnalog", "wBegin") });
            Assert.Equal("127.0.0.2", SensorCollection.Instance.currentSensor.pLAN_Destination_IP_Addr);

            // A value a box cannot hold is left out of the write; the others reach the sensor.
            Set(list, "ucSettings", "averagedValNum", "5");
            Set(list, "ucSettings", "lockRes", "x");
            Click(list, "writeBtn");
            // After the write, the box that held "x" shows 0 while the valid box keeps 5.
            Assert.Equal(new[] { "5", "0" }, new[] { Text(list, "ucSettings", "averagedValNum"), Text(list, "ucSettings", "lockRes") });

            // The sampling mode shown is the one written back: sync on is "Trigger".
            UCSettings ucSettings = (UCSettings)F(list, "ucSettings");
            Sensor sync = new Sensor { sampleSync = true };
            ucSettings.setSettings(sync);
            ucSettings.updateSensorInfo(sync);
            // Writing the controls back into the sensor leaves sampleSync true.
            Assert.True(sync.sampleSync);
            Assert.Equal("Trigger", Text(list, "ucSettings", "samplingMode"));

            Click(list, "flushBtn");
            Click(list, "restoreBtn");
            // After flush and restore, averaging reads 1 and the sensor stays connected.
            Assert.Equal("1", Text(list, "ucSettings", "averagedValNum"));
            Assert.Equal("Current sensor: CONNECTED", Text(list, "toolStripStatusLabel"));

            Click(list, "settingsBtn");
            // Single fails if the button opened no settings form or more than one.
            Form settings = Application.OpenForms.OfType<SettingsForm>().Single();
            Assert.Equal("921600", Text(settings, "bRateEnd"));
            ((NumericUpDown)F(settings, "ipEnd")).Value = 5;
            ((Button)F(settings, "saveBtn")).PerformClick();
            // Reload picks up what the dialog saved; IPAddrEnd is stored as a byte.
            ApplicationSettingsBase st = SensorForm3Tests.Settings();
            st.Reload();
            Assert.Equal((byte)5, st["IPAddrEnd"]);
            Assert.False(settings.Visible);
            // Puts the stored value back to 127 for later runs.
            st["IPAddrEnd"] = (byte)127;
            st.Save();

            // windowView reports the chosen view: oscilloscope button, frame button, then
            // oscilloscope button again give 1, 2, 0.
            var views = new System.Collections.Generic.List<int>();
            list.windowView += (v, e) => views.Add(v);
            Click(list, "oscillBtn");
            Click(list, "oscillFrame");
            Click(list, "oscillBtn");
            Assert.Equal(new[] { 1, 2, 0 }, views);
        });
    }

    [Fact]
    public void C1_WrongAddressIsNotDetected()
    {
        Run(list =>
        {
            // The port is right but address 99 is not, so nothing is detected and there is no
            // current sensor.
            Set(list, "ucConnect", "comPort", "/dev/ttyS0");
            Set(list, "ucConnect", "baudRate", "9600");
            Set(list, "ucConnect", "comAddress", "99");
            Click(list, "connectBtn");
            Assert.Equal("Current sensor: NOT DETECTED", Text(list, "toolStripStatusLabel"));
            Assert.Null(SensorCollection.Instance.currentSensor);
            // An empty baud rate with the right address still leaves no current sensor.
            Set(list, "ucConnect", "baudRate", "");
            Set(list, "ucConnect", "comAddress", "1");
            Click(list, "connectBtn");
            Assert.Null(SensorCollection.Instance.currentSensor);
        });
    }
}
