/*
 * Tests the Scanner singleton (aliased S3) and ProfileCollection against devices at 127.0.0.1. It
 * covers axis moves, single measurements, raw scan-data reads, collection scans in the Single,
 * Group, Visualize and Time modes, and a save and load round trip. Connect stores the IP in
 * settings and then passes that address's four bytes to connect. Tests check the range and serial
 * from the hello structure it returns. WaitScan and WaitFile poll up to 500 times at 10 ms, which
 * is about 5 s.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Core.Profiles;
using Core.Structure;
using Scanner;
using Scanner.Collection;
using Xunit;
using static Helpers;
using S3 = Scanner.Scanner;

public class RFS3Tests
{
    static S3.RFS3_HELLO Connect()
    {
        var s = S3.Instance;
        s.settings.ipAddr = "127.0.0.1";
        return s.connect(IPAddress.Parse(s.settings.ipAddr).GetAddressBytes());
    }

    [Fact]
    public void MovesMeasuresAndScans()
    {
        var s = S3.Instance;
        var h = Connect();
        Assert.True(s.isConnected);
        Assert.Equal(25f, h.fSensorRange);
        Assert.Equal(101, h.wSerial);
        Assert.True(s.goHome());
        Thread.Sleep(1000);
        // getMeasure is given the sensor range of 25 and must return a value from 5 to 22.
        float m0 = s.getMeasure(h.fSensorRange);
        Assert.InRange(m0, 5, 22);
        Assert.True(s.moveByStepX(S3.AXIS_X_DIR_RIGHT, 4000, false));
        Assert.True(s.moveByStepY(S3.AXIS_Y_DIR_DOWN, 5000, false));
        // Just after a 5000-step Y move the axis reports moving; 600 ms later it must report
        // stopped.
        Assert.True(s.getMoveStatusY());
        Thread.Sleep(600);
        Assert.False(s.getMoveStatusY());
        Assert.True(s.setAverageValue((char)4));
        // After the axis moves and averaging is set to 4, the reading must differ from m0 at one
        // decimal place.
        Assert.NotEqual(m0, s.getMeasure(h.fSensorRange), 1);

        Assert.True(s.moveAxisY(true, 50, false, 10));
        Thread.Sleep(50);
        Assert.True(s.stopAxisY());
        Assert.False(s.getMoveStatusY());
        // Stopping the Y axis mid-move must leave the status at STATUS_SCAN_FINISH_ERR.
        Assert.Equal(S3.STATUS_SCAN_FINISH_ERR, s.getStatus());

        var buf = new byte[32000];
        int total = 0, back = 0;
        // Reads chunks while the status stays STATUS_SCAN_OK. Records are 6 bytes, so total counts
        // bytes, and back counts records whose byte 4 has bit 1 set.
        Action read = () =>
        {
            total = back = 0;
            while (s.getStatus() == S3.STATUS_SCAN_OK)
            {
                Assert.True(s.readScanData(buf, (uint)buf.Length, out uint n));
                for (int i = 0; i < n; i += 6) back += buf[i + 4] >> 1 & 1;
                total += (int)n;
                Thread.Sleep(5);
            }
        };
        Assert.True(s.setDivider(5));
        Assert.True(s.startScan(5, 0.1f, 0.05f, 0.1f, 50, 5, 5));
        read();
        // 200 records of 6 bytes are expected, and 100 of them must have the bit set.
        Assert.Equal(200 * 6, total);
        Assert.Equal(100, back);
        Assert.True(s.moveAxisYWithScan(S3.AXIS_Y_DIR_DOWN, 1, false, 20));
        read();
        // A scan while moving Y by 1 must produce 209 records, or 1254 bytes.
        Assert.Equal(209 * 6, total);
        Assert.True(s.disonnect());
        // goHome must fail once the link is closed.
        Assert.False(s.goHome());
    }

    [Fact]
    public void CollectionScansRFS3()
    {
        var s = S3.Instance;
        Connect();
        s.settings.xDistance = 5;
        s.settings.XSpeed = 50;
        s.settings.yDistance = 5;
        var c = new ProfileCollection { typeLoading = "Single" };
        var got = new AutoResetEvent(false);
        c.NewProfileAdd += (p, e) => got.Set();
        c.startScanRFS3();
        Assert.True(got.WaitOne(5000));
        Profile p0 = Assert.Single(c.profiles);
        Assert.Equal(100, p0.points.Count);
        Assert.InRange(p0.points[99].X, 4.9, 5.1);
        Assert.InRange(p0.getMinY(), 0.1, p0.getMaxY() - 0.5);
        Assert.True(p0.getMaxY() < s.settings.fSensorRange);

        // In Group mode a second startScanRFS3 call 600 ms into the scan must still leave 3 to 10
        // profiles of 100 points each.
        c.typeLoading = "Group";
        Thread.Sleep(200);
        c.startScanRFS3();
        Thread.Sleep(600);
        c.startScanRFS3();
        Assert.True(got.WaitOne(5000));
        Assert.InRange(c.profiles.Count, 3, 10);
        Assert.All(c.profiles, p => Assert.Equal(100, p.points.Count));
    }

    static void WaitScan(ProfileCollection c)
    {
        for (int i = 0; i < 500 && c.inscan; i++) Thread.Sleep(10);
        Assert.False(c.inscan);
    }

    static void WaitFile(ProfileCollection c, string f)
    {
        // Waits until at least one profile exists and the file holds exactly 8192 bytes per
        // profile; for example, 3 profiles need 24576 bytes.
        for (int i = 0; i < 500 && !(c.profiles.Count > 0 && new FileInfo(f).Length == c.profiles.Count * 8192L); i++) Thread.Sleep(10);
        Assert.Equal(c.profiles.Count * 8192L, new FileInfo(f).Length);
        File.Delete(f);
    }

    [Fact]
    public void CollectionScansRF620()
    {
        // The sensor is found by Search and then picked by serial 620100 and IP.
        RF620Collection.Instance.Search(620, 1);
        RF620 r = RF620Collection.Instance.getSensor(620100, "127.0.0.1");
        r.Connect();
        var c = new ProfileCollection { sensor = r, loadingParameter = 50, typeLoading = "Visualize" };
        int shown = 0;
        c.NewProfileAdd += (p, e) => shown++;
        // In Visualize mode, profiles raise NewProfileAdd but are not stored, so the collection
        // stays empty.
        c.startScan("");
        Thread.Sleep(300);
        // Clearing inscan ends the running scan loop.
        c.inscan = false;
        Thread.Sleep(100);
        Assert.InRange(shown, 3, 20);
        Assert.Empty(c.profiles);

        c.typeLoading = "Single";
        c.startScan("");
        WaitScan(c);
        Assert.Equal(1024, Assert.Single(c.profiles).points.Count);

        c.typeLoading = "Time";
        // In Time mode with loadingParameter 0, two profiles must be stored while the event fires
        // once.
        c.loadingParameter = 0;
        shown = 0;
        c.startScan("");
        WaitScan(c);
        Assert.Equal(2, c.profiles.Count);
        Assert.Equal(1, shown);

        string f = Path.GetTempFileName();
        c.typeLoading = "Group";
        c.startScan(f);
        Thread.Sleep(20);
        c.inscan = false;
        WaitFile(c, f);
        // The RF620 must stay connected with a nonzero socket after the group scan to file.
        Assert.True(r.connected && r.socket != 0);

        Connect();
        c.startScanMovently(f);
        Thread.Sleep(500);
        c.inscan = false;
        WaitFile(c, f);
        Assert.NotEmpty(c.profiles);
    }

    [Fact]
    public void CollectionAddsSavesLoads()
    {
        var c = new ProfileCollection { name = "Rail", masterProfile = new Profile { name = "M" } };
        c.masterProfile.points.Add(new Point2D(0, 1, 0));
        Profile seen = null;
        c.NewProfileAdd += (p, e) => seen = p;
        var a = new Profile { name = "A" };
        a.points.Add(new Point2D(1.5f, 2.25f, 0));
        a.points.Add(new Point2D(3, -4, 0));
        c.AddProfile(a);
        // The null profile must not raise NewProfileAdd, so seen stays a.
        c.AddProfile(null);
        Assert.Same(a, seen);
        c.windows.Add(new FWindow { name = "W", functionCode = 2, position = new System.Drawing.PointF(5, 6) });
        string f = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".profiles");
        FileDialog(f, c.Save);
        var d = new ProfileCollection();
        FileDialog(f, d.Load);
        File.Delete(f);
        Assert.Equal("Rail M 1 A", d.name + " " + d.masterProfile.name + " " + d.masterProfile.points[0].Y + " " + d.profiles.Single().name);
        Assert.Equal(new[] { 1.5f, 2.25f, 3, -4 }, d.profiles[0].points.SelectMany(p => new[] { p.X, p.Y }));
        // The width of 100 is not set above, so it must come from Save or Load.
        Assert.Equal("W 2 100 5 6", string.Join(" ", d.windows.Select(w => w.name + " " + w.functionCode + " " + w.size.Width + " " + w.position.X + " " + w.position.Y)));

        // A null master profile must come back as null after the round trip.
        c.masterProfile = null;
        FileDialog(f, c.Save);
        FileDialog(f, d.Load);
        File.Delete(f);
        Assert.Null(d.masterProfile);
        Assert.Equal("A", d.profiles.Single().name);
    }
}
