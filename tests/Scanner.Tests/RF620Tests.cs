using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Profiles;
using RFProfiler_UC;
using Scanner;
using Scanner.UC620;
using Xunit;

public class RF620Tests
{
    static RF620 Find()
    {
        // Search returns the number of scanners found, here 2.
        Assert.Equal(2u, RF620Collection.Instance.Search(620, 1));
        RF620 s = RF620Collection.Instance.getSensor(620100, "127.0.0.1");
        s.Connect();
        s.SetDefaultParameters();
        s.ReadParameters();
        return s;
    }

    [Fact]
    public void S5_SearchConnectParametersProfile()
    {
        RF620Collection c = RF620Collection.Instance;
        Assert.Equal(2u, c.Search(620, 1));
        RF620 s = c.getSensor("620101");
        Assert.Equal("127.0.0.2", s.ipAddr);
        Assert.Equal("Serial: 620101\nFirmware: 112\nMac addr.: 00 -0c -62 -09 -76 -45 \nType: RF620", s.getDescription());
        // The address with a trailing space still returns the scanner that Connect then marks
        // connected.
        s = c.getSensor(620100, "127.0.0.1 ");
        c.Connect(620100, "127.0.0.1");
        Assert.True(s.connected);
        s.ReadParameters();
        Assert.Equal(6003, s.parameters.EditUDPPort);
        s.parameters.level = 50;
        s.WriteParameters();
        Assert.True(s.FlushParameters());
        s.ReadParameters();
        Assert.Equal(50, s.parameters.level);
        s.SetDefaultParameters();
        s.ReadParameters();
        Assert.Equal(40, s.parameters.level);
        s.calculateAngle();
        // The angle is scaled to degrees by 60 / 32767; for example 2184 * 60 / 32767 ≈ 4.0.
        Assert.InRange(s.parameters.angle * 60 / 32767f, 3.8, 4.2);
        Profile tcp = s.GetProfile();
        // Points whose X is negative infinity are lost and are left out.
        var seen = tcp.points.Where(q => !float.IsNegativeInfinity(q.X)).ToList();
        Assert.InRange(seen.Count, 700, 1000);
        // Measured points lie on 40 + tan(4°)·X, raised by 8 where |X| < 6, within 0.02; for
        // example X = 10 gives about 40.70.
        Assert.All(seen, q => Assert.InRange(q.Y - 40 - Math.Tan(4 * Math.PI / 180) * q.X - (Math.Abs(q.X) < 6 ? 8 : 0), -0.02, 0.02));
        c.Disconnect(620100, "127.0.0.1");
        // Once disconnected, the profile is null and reading parameters fails.
        Assert.Null(s.GetProfile());
        Assert.False(s.ReadParameters());
        c.ConnectUDP(620100, "127.0.0.1");
        Assert.True(s.connected);
        Profile udp = s.GetProfileUDP("");
        // The UDP profile matches the TCP one point by point.
        Assert.Equal(tcp.points.Select(q => q.Y), udp.points.Select(q => q.Y));
        c.DisconnectUDP(620100, "127.0.0.1");
        Assert.Null(s.GetProfileUDP(""));
    }

    [Fact]
    public void Parameters_MapToScannerMemory_ErrorsAreNegativeInfinity()
    {
        RF620 s = Find();
        // Point 735 is lost with default parameters and measured after the write, while points 0,
        // 511 and 1023 stay lost.
        int stripe = 735;
        Func<Profile, int, bool> lost = (p, i) => float.IsNegativeInfinity(p.points[i].X) && float.IsNegativeInfinity(p.points[i].Y);
        Profile before = s.GetProfile();
        Assert.True(lost(before, 0) && lost(before, 1023) && lost(before, stripe));
        RF620_Parameters w = s.parameters;
        w.integration = 1000; w.leftBorder = 50; w.widthWindow = 50; w.angle = -1234;
        w.ResultSyncEnable = true; w.ResultSyncFalling = true; w.MeasureSyncFalling = true; w.AnalogSyncLevel = true;
        w.divider = 3; w.delay = 4; w.ComboBoxAnalogOutPoints = 5; w.ComboBoxAnalogOutTime = 6;
        w.EditInterfaceIP0 = 10; w.EditInterfaceIP3 = 13; w.EditInterfaceMask3 = 128; w.EditUDPIP3 = 77;
        w.EditUDPPort = 6010; w.ComboBoxUDPFrequency = 2;
        s.WriteParameters();
        // A blank parameter object makes the asserted values come from the scanner.
        s.parameters = new RF620_Parameters();
        s.ReadParameters();
        RF620_Parameters r = s.parameters;
        // fCurrAngle follows from angle: -1234 * 60 / 32767 ≈ -2.26.
        Assert.Equal("1000 50 50 -1234 -2.26 True False True False True False False True 3 4 5 6 10 0 0 13 255 128 127 77 6010 2", string.Join(" ", new object[] {
            r.integration, r.leftBorder, r.widthWindow, r.angle, Math.Round(r.fCurrAngle, 2), r.ResultSyncEnable, r.ResultSyncRising, r.MeasureSyncFalling, r.MeasureSyncEnable,
            r.AnalogSyncRising, r.AnalogSyncFalling, r.AnalogSyncEnable, r.AnalogSyncLevel, r.divider, r.delay, r.ComboBoxAnalogOutPoints, r.ComboBoxAnalogOutTime,
            r.EditInterfaceIP0, r.EditInterfaceIP1, r.EditInterfaceIP2, r.EditInterfaceIP3, r.EditInterfaceMask0, r.EditInterfaceMask3, r.EditUDPIP0, r.EditUDPIP3, r.EditUDPPort, r.ComboBoxUDPFrequency }));
        Profile after = s.GetProfile();
        Assert.True(lost(after, 0) && lost(after, 511) && lost(after, 1023));
        Assert.False(lost(after, stripe));
        s.Disconnect();
        s.ConnectUDP();
        Assert.Equal(after.points.Select(q => q.Y), s.GetProfileUDP("").points.Select(q => q.Y));
        s.DisconnectUDP();
        // Returns the scanner to defaults for later tests.
        Find();
    }

    static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    [Fact]
    public void S6_SettingsWindowEditsTheScanner()
    {
        UCSettings620 uc = new UCSettings620();
        Form host = new Form();
        host.Controls.Add(uc);
        host.Show();
        ((Button)Field(Field(uc, "ucSearchRF620"), "searchBtn")).PerformClick();
        ListBox list = (ListBox)Field(uc, "sensorsList");
        // Entries read serial :: address.
        Assert.Equal(new[] { "620100 :: 127.0.0.1", "620101 :: 127.0.0.2" }, list.Items.Cast<string>());
        list.SelectedIndex = 1;
        RF620 s = RF620Collection.Instance.getSensor("620101");
        // Selecting an entry sets the list tooltip to that scanner's description.
        Assert.Equal(s.getDescription(), ((ToolTip)Field(uc, "toolTipSensors")).GetToolTip(list));
        ((ToolStripMenuItem)Field(uc, "settingsToolStripMenuItem")).PerformClick();
        UCRF620SettingsForm form = Application.OpenForms.OfType<UCRF620SettingsForm>().Single();
        UCRF620Settings editor = (UCRF620Settings)Field(form, "ucrF620Settings1");
        Assert.Equal(6004, ((NumericUpDown)Field(editor, "udpPortNum")).Value);
        ((NumericUpDown)Field(editor, "levelNum")).Value = 60;
        ((IpBox.IpBox)Field(editor, "udpIp")).SetIPAddress(System.Net.IPAddress.Parse("127.0.0.9"));
        ((Button)Field(editor, "writeBtn")).PerformClick();
        s.ReadParameters();
        Assert.Equal(60, s.parameters.level);
        // The UDP address's last octet, 9, lands in EditUDPIP3.
        Assert.Equal(9, s.parameters.EditUDPIP3);
        ((Button)Field(editor, "defaultBtn")).PerformClick();
        // The default button brings the level back to 40 in the editor.
        Assert.Equal(40, ((NumericUpDown)Field(editor, "levelNum")).Value);
        form.Close();
        // Closing the settings form leaves the scanner disconnected.
        Assert.False(s.connected);
        host.Close();
    }
}
