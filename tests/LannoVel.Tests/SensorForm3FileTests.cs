/*
 * Exercises the main window's file features: profile import, inversion and export, setting sets
 * saved under SettingSets and then flushed or written to the sensor, the connection collection
 * kept in addons.xml, the help and about entries, and settings saved on close. Tests reach private
 * handlers and menu items by name and answer file dialogs and modal boxes through Helpers. They
 * read results from the static SensorForm3.profile, the SensorCollection.Instance singleton and
 * files in the working directory. Connected closes and clears any current sensor before opening a
 * window, so each test that needs the sensor connects afresh at 9600 baud, address 1.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using LannoVel;
using Scanner;
using Xunit;
using static SensorForm3Tests;
using static Helpers;

// P9, P11–P14 of the main window against the RF60x stand-in (defaults: any port, 9600 baud, address 1).
public class SensorForm3FileTests
{
    /// <summary>
    /// Clicks a menu item found by field name, then pumps messages so the handler's effects and any
    /// window it opens are processed before the caller asserts.
    /// </summary>
    static void Click(Form f, string item)
    {
        Get<ToolStripMenuItem>(f, item).PerformClick();
        Pump(100);
    }

    /// <summary>
    /// Finds a submenu entry by its visible text; Single makes the test fail if the entry is
    /// missing or listed twice.
    /// </summary>
    static ToolStripMenuItem Item(ToolStripMenuItem menu, string text)
    {
        return menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
    }

    /// <summary>
    /// Copies the Y values of the shared static profile, so assertions see whatever the window last
    /// loaded or changed.
    /// </summary>
    static float[] Ys()
    {
        return SensorForm3.profile.points.Select(p => p.Y).ToArray();
    }

    static SensorForm3 Connected()
    {
        SensorCollection c = SensorCollection.Instance;
        // Closes a sensor left connected by an earlier test, so the connect below opens the port
        // itself instead of reusing an open one.
        if (c.currentSensor != null)
            c.currentSensor.close();
        c.currentSensor = null;
        SensorForm3 f = Open();
        // Fills the connection fields with the values the other tests expect (/dev/ttyS0, 9600,
        // address 1) before clicking connect.
        Get<ComboBox>(f, "comPort").Text = "/dev/ttyS0";
        Get<ComboBox>(f, "br2").Text = "9600";
        Get<TextBox>(f, "ca2").Text = "1";
        Call(f, "connectBtn_Click");
        Assert.True(c.currentSensor.isConnected);
        return f;
    }

    [Fact]
    public void P9_ImportsInvertsAndExportsTheShownProfile()
    {
        // The second row uses a comma as decimal separator; the expected 2.5 at the assert below
        // requires the import to accept both separators in tab-separated rows.
        File.WriteAllText("p9.txt", "0\t1.5\n1\t2,5\n2\t4.5\n");
        foreach (string f in new[] { "p9.csv", "p9.profile" })
            File.Delete(f);
        using (SensorForm3 form = Open())
        {
            FileDialog("p9.txt", () => Call(form, "bImport_Click"));
            Assert.Equal(new[] { 1.5f, 2.5f, 4.5f }, Ys());
            Assert.True(Get<Button>(form, "bInvert").Enabled);
            // The peak-to-peak label is max minus min of the imported Y values: 4.5 − 1.5 = 3.00.
            Assert.Equal("3.00", Get<Label>(form, "ppValLbl").Text.Trim());

            Call(form, "bInvert_Click");
            // Inversion mirrors each Y about the midpoint of min and max: with min 1.5 and max
            // 4.5, y becomes 6 − y, so 1.5, 2.5, 4.5 turn into 4.5, 3.5, 1.5.
            float[] inverted = { 4.5f, 3.5f, 1.5f };
            Assert.Equal(inverted, Ys());

            FileDialog("p9.csv", () => Call(form, "bExport_Click"));
            // The .csv export is expected to write index;Y rows with a semicolon and a bare
            // newline, whatever separator the import accepted.
            Assert.Equal("0;4.5\n1;3.5\n2;1.5\n", File.ReadAllText("p9.csv"));
            FileDialog("p9.profile", () => Call(form, "bExport_Click"));
            // The same bytes under a .prd extension check that import reads that extension with
            // the .profile format.
            File.Copy("p9.profile", "p9.prd", true);
            foreach (string f in new[] { "p9.profile", "p9.prd" })
            {
                // Clears the profile before each import so the assertions see only what the file
                // held, not the inverted data still in memory.
                SensorForm3.profile.Clear();
                FileDialog(f, () => Call(form, "bImport_Click"));
                Assert.Equal(inverted, Ys());
                Assert.Equal(1.5f, SensorForm3.profile.minPoint.Y);
            }
            // The graph is expected to hold exactly the three imported points after the last
            // import, not an accumulation across imports.
            Assert.Equal(3, Get<ZedGraph.ZedGraphControl>(form, "zedGraph").GraphPane.CurveList[0].Points.ToArray().Length);
        }
    }

    /// <summary>
    /// Types the baud rate and sampling period into the form, then saves them as a named set; the
    /// Answer callback fills the name dialog and presses OK on the first tick that finds it.
    /// </summary>
    static void SaveSet(SensorForm3 form, string name, string baud, string period)
    {
        Get<ComboBox>(form, "baudRate").Text = baud;
        Get<TextBox>(form, "samplingPeriod").Text = period;
        Answer(d =>
        {
            Get<TextBox>(d, "nameBox").Text = name;
            Get<Button>(d, "okBtn").PerformClick();
            return true;
        }, () => Click(form, "saveSettingsToolStripMenuItem"));
    }

    [Fact]
    public void P11_SettingSetsAreSavedThenFlushedAndWrittenToTheSensor()
    {
        using (SensorForm3 form = Connected())
        {
            // Two sets with different baud rates and periods, so the later flush and write can be
            // told apart by which values reach the sensor.
            SaveSet(form, "p11 fast", "19200", "500");
            SaveSet(form, "p11 slow", "9600", "200");
            // A set is stored as an XML-serialized Sensor in SettingSets, in a file named after
            // the set.
            using (FileStream s = File.OpenRead(Path.Combine("SettingSets", "p11 fast.setting")))
            {
                Sensor set = (Sensor)new XmlSerializer(typeof(Sensor)).Deserialize(s);
                Assert.Equal("p11 fast", set.Name);
                Assert.Equal(19200, set.speed);
                Assert.Equal(500u, set.samplingPeriod);
            }
            Sensor sensor = SensorCollection.Instance.currentSensor;

            // Flushing the fast set switches the device to 19200 baud; the probe below checks this
            // by connecting a new Sensor at 19200, address 1.
            Item(Get<ToolStripMenuItem>(form, "flushSettingsToolStripMenuItem"), "p11 fast").PerformClick();
            Pump(200);
            Assert.True(sensor.isConnected);
            Sensor probe = new Sensor();
            Assert.True(probe.tryConnect("/dev/ttyS0", 19200, 1));
            probe.close();
            // Reads the parameters back from the device, so the 500 compared below comes from the
            // sensor rather than the form.
            sensor.readParametersStructure();
            Assert.Equal(500u, sensor.samplingPeriod);

            // The write menu has one entry per saved set; clicking it twice checks that a repeated
            // write, with the sensor already at the set's values, still leaves it connected at
            // 9600.
            ToolStripMenuItem write = Item(Get<ToolStripMenuItem>(form, "writeSettingsToolStripMenuItem"), "p11 slow");
            write.PerformClick();
            write.PerformClick();
            Pump(200);
            Assert.True(sensor.isConnected);
            Assert.Equal(9600, sensor.speed);
            Assert.Equal("200", Get<TextBox>(form, "samplingPeriod").Text);

            // A name that is no file name is refused: the dialog stays open and nothing is written outside SettingSets.
            File.Delete("p11 out.setting");
            // Counts ticks that find a modal window: the first types a name that climbs out of
            // SettingSets and presses OK, and the second closes whatever is still open. A count of
            // 2 means the dialog stayed open after OK and no other box appeared.
            int tries = 0;
            Answer(d =>
            {
                if (tries++ > 0)
                    return false;
                Get<TextBox>(d, "nameBox").Text = "../p11 out";
                Get<Button>(d, "okBtn").PerformClick();
                return true;
            }, () => Click(form, "saveSettingsToolStripMenuItem"));
            Assert.Equal(2, tries);
            // SettingSets/../p11 out.setting would resolve to this file in the working directory.
            Assert.False(File.Exists("p11 out.setting"));

            // With no current sensor, writing a set is expected to show a message box; Answer
            // closes it and returns its text.
            sensor.close();
            SensorCollection.Instance.currentSensor = null;
            Assert.Equal("Please, connect to sensor to write parameters.", Answer(d => false, () => write.PerformClick()));
        }
    }

    [Fact]
    public void SettingSetsAreListedByTheNameTheyHold()
    {
        // The file name differs from the Name inside it, so the menus must list the set by its
        // serialized Name, not by its file name.
        Directory.CreateDirectory("SettingSets");
        using (FileStream s = File.Create(Path.Combine("SettingSets", "renamed.setting")))
            new XmlSerializer(typeof(Sensor)).Serialize(s, new Sensor { Name = "Line B" });
        using (SensorForm3 form = Open())
        {
            Assert.NotNull(Item(Get<ToolStripMenuItem>(form, "writeSettingsToolStripMenuItem"), "Line B"));
            Assert.NotNull(Item(Get<ToolStripMenuItem>(form, "flushSettingsToolStripMenuItem"), "Line B"));
        }
        // Removed afterwards so that later tests listing SettingSets do not find this set.
        File.Delete(Path.Combine("SettingSets", "renamed.setting"));
    }

    [Fact]
    public void P12_ConnectionCollectionAddsSetsDeletesAndClears()
    {
        // Seeds the collection file with one entry whose port, speed and address match the device.
        File.WriteAllText("addons.xml", "<LannoVels><RF603Set name=\"Line A\" port=\"/dev/ttyS0\" speed=\"9600\" address=\"1\" /></LannoVels>");
        using (SensorForm3 form = Connected())
        {
            ToolStripMenuItem load = Get<ToolStripMenuItem>(form, "loadFromCollectionToolStripMenuItem");
            // Puts other values in the connection fields first, so the Set entry below visibly
            // restores the entry's 9600 and 1.
            Get<ComboBox>(form, "br2").Text = "19200";
            Get<TextBox>(form, "ca2").Text = "5";
            Item(Item(load, "Line A"), "Set").PerformClick();
            Assert.Equal(new[] { "/dev/ttyS0", "9600", "1" }, new[] { Get<ComboBox>(form, "comPort").Text, Get<ComboBox>(form, "br2").Text, Get<TextBox>(form, "ca2").Text });
            Call(form, "connectBtn_Click");
            Assert.True(SensorCollection.Instance.currentSensor.isConnected);

            // Adding the current sensor twice must leave a single entry. Its name is built as
            // serial, space, then port-speed-address, and Clear stays as the last menu item.
            Click(form, "addCurrentSensorSettingsToolStripMenuItem");
            Click(form, "addCurrentSensorSettingsToolStripMenuItem");
            Assert.Equal(new[] { "Line A", "1234 /dev/ttyS0-9600-1", "Clear" }, load.DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text));
            Assert.Contains("<RF603Set name=\"1234 /dev/ttyS0-9600-1\" port=\"/dev/ttyS0\" speed=\"9600\" address=\"1\" />", File.ReadAllText("addons.xml"));

            // Deleting an entry and then clearing are each expected to rewrite addons.xml and
            // rebuild the menu, leaving only Clear.
            Item(Item(load, "Line A"), "Delete").PerformClick();
            Assert.DoesNotContain("Line A", File.ReadAllText("addons.xml"));
            Item(load, "Clear").PerformClick();
            Assert.DoesNotContain("RF603Set", File.ReadAllText("addons.xml"));
            Assert.Equal(new[] { "Clear" }, load.DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text));
        }
    }

    [Fact]
    public void P13_AboutBoxOpensHelpOpensTheManualOrSaysFileNotFound()
    {
        // PATH is process-wide, so it is saved here and restored in finally, whatever the
        // assertions do.
        string path = Environment.GetEnvironmentVariable("PATH");
        using (SensorForm3 form = Open())
        {
            Click(form, "aboutRF60xspToolStripMenuItem");
            Form about = Application.OpenForms.OfType<RAboutBox>().Single();
            Assert.True(about.Visible);
            about.Close();

            // Without the manual in the working directory, the help entry is expected to show a
            // message box with this text.
            File.Delete("rf603_belveren.pdf");
            Assert.Equal("File not found...", Answer(d => false, () => Click(form, "toolStripMenuItem1")));

            File.WriteAllText("rf603_belveren.pdf", "%PDF-1.1");
            Directory.CreateDirectory("opener");
            // A script named xdg-open, placed first on PATH, writes its first argument to
            // opened.txt, so the test can see what the help entry launched. It must be made
            // executable first.
            File.WriteAllText("opener/xdg-open", "#!/bin/sh\necho \"$1\" > opened.txt\n");
            Process.Start("chmod", "+x opener/xdg-open").WaitForExit();
            File.Delete("opened.txt");
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath("opener") + ":" + path);
            try
            {
                Click(form, "toolStripMenuItem1");
                // The opener runs as a separate process, so the test polls for its output for up
                // to 5 s (50 × 100 ms) before reading it.
                for (int i = 0; i < 50 && !File.Exists("opened.txt"); i++)
                    Thread.Sleep(100);
                Assert.Equal("rf603_belveren.pdf\n", File.ReadAllText("opened.txt"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                File.Delete("rf603_belveren.pdf");
            }
        }
    }

    [Fact]
    public void P14_CloseStopsTheStreamAndTheNextStartRestoresTheSettings()
    {
        // The settings object is reloaded after each close, so the values compared below are those
        // the close actually saved.
        ApplicationSettingsBase s = Settings();
        using (SensorForm3 form = Connected())
        {
            // Capacity and window height are among the settings the close must save, along with
            // the connection fields.
            Get<TextBox>(form, "capacityText").Text = "700";
            form.Height = 690;
            Call(form, "startMeasureThreadBtn_Click");
            Pump(300);
            Assert.True(SensorCollection.Instance.currentSensor.isInMeasureThreadNow());
            // The close menu must stop a running stream before the window goes away.
            Click(form, "closeToolStripMenuItem");
            Assert.False(SensorCollection.Instance.currentSensor.isInMeasureThreadNow());
        }
        s.Reload();
        // Settings keep their own types: capacity is compared as uint and height as int, so 700u
        // and 690 are not interchangeable here.
        Assert.Equal(new object[] { "/dev/ttyS0", "9600", "1", 700u, 690 }, new[] { "conn_Port", "conn_BaudRate", "conn_NetAddr", "capacity", "height" }.Select(n => s[n]));
        // A new window is expected to restore height, capacity and port from the saved settings.
        using (SensorForm3 form = Open())
        {
            Assert.Equal(690, form.Height);
            Assert.Equal("700", Get<TextBox>(form, "capacityText").Text);
            Assert.Equal("/dev/ttyS0", Get<ComboBox>(form, "comPort").Text);
        }

        // A negative capacity typed in does not keep the close from stopping the stream and saving.
        using (SensorForm3 form = Connected())
        {
            Call(form, "startMeasureThreadBtn_Click");
            Pump(300);
            // An invalid capacity is expected to be saved as 0 (checked below) while the close
            // still stops the stream and saves the new height.
            Get<TextBox>(form, "capacityText").Text = "-1";
            form.Height = 700;
            Click(form, "closeToolStripMenuItem");
            Assert.False(SensorCollection.Instance.currentSensor.isInMeasureThreadNow());
        }
        s.Reload();
        Assert.Equal(new object[] { 0u, 700 }, new[] { "capacity", "height" }.Select(n => s[n]));
    }
}
