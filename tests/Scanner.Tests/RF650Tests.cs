/*
 * Runs the RF650 singleton over a serial port through connect, handshake, a settings write and
 * read, threaded scans and checks on the two resulting profiles. Both tests share RF650.Instance,
 * so each one first disconnects any connection left open. Scan subscribes before it starts the
 * measure thread and unsubscribes afterwards.
 */
using System;
using System.Linq;
using System.Threading;
using Scanner;
using Xunit;

public class RF650Tests
{
    /// <summary>
    /// Returns whether scanReady fired within 10000 ms. A positive stopAfter is the number of
    /// milliseconds to wait before calling scanMeasureStop; zero lets the scan finish by itself.
    /// </summary>
    static bool Scan(RF650 s, int stopAfter)
    {
        var done = new ManualResetEvent(false);
        // The handler is kept in a variable so the same delegate can be removed at the end and
        // handlers don't pile up on the singleton.
        RF650.ScanReady h = e => done.Set();
        s.scanReady += h;
        s.startMeasureThread();
        if (stopAfter > 0)
        {
            Thread.Sleep(stopAfter);
            s.scanMeasureStop();
        }
        bool r = done.WaitOne(10000);
        s.scanReady -= h;
        return r;
    }

    [Fact]
    public void ScansTwoProfiles()
    {
        var s = RF650.Instance;
        if (s.connected) s.disconnect();
        Assert.True(s.connect("COM1", 115200, 1));
        Assert.True(s.hello());
        Assert.Equal(50, s.ha.wDeviceRange);
        Assert.True(s.writeSettings());
        Assert.True(s.readSettings());
        Assert.True(Scan(s, 0));
        Assert.InRange(s.p1.points.Count, 3900, 4000);
        Assert.InRange(s.p2.points.Count, 3900, 4000);
        Assert.InRange(s.p1.getMaxX(), 97, 100);
        // With wDeviceRange 50, Y must stay between 0 and 100.
        Assert.True(s.p1.getMinY() > 0 && s.p2.getMaxY() < 2 * s.ha.wDeviceRange);
        // Precision 1 means the two minima must differ after rounding to one decimal place.
        Assert.NotEqual(s.p1.getMinY(), s.p2.getMinY(), 1);
        s.removePipka();
        // After removePipka, fewer than 2400 points are left and none has X below 43.
        Assert.True(s.p1.points.Count < 2400 && s.p1.points.All(p => p.X >= 43));
        Assert.True(s.disconnect());
    }

    [Fact]
    public void KeepsAddressAndStops()
    {
        var s = RF650.Instance;
        if (s.connected) s.disconnect();
        Assert.False(s.connect("COM2", 115200, 1));
        Environment.SetEnvironmentVariable("RF65X_ADDR", "2");
        try
        {
            // With RF65X_ADDR set to 2, address 1 on COM1 is rejected and address 2 is accepted.
            Assert.False(s.connect("COM1", 115200, 1));
            Assert.True(s.connect("COM1", 115200, 2));
            Assert.True(s.hello());
            // Stopping after 1000 ms should leave a partial profile of 100 to 3500 points.
            Assert.True(Scan(s, 1000));
            Assert.InRange(s.p1.points.Count, 100, 3500);
            // Connecting again while a link is open must fail and leave the sensor disconnected.
            Assert.False(s.connect("COM1", 115200, 2));
            Assert.False(s.connected);
        }
        finally
        {
            Environment.SetEnvironmentVariable("RF65X_ADDR", null);
        }
    }
}
