/*
 * Tests of Profile: file and stream round trips, text loading in several cultures, capacity
 * trimming, stream averaging, and dialog save and load. They also cover line, angle, radius and
 * bend fits in windows, window min and max, averaging, derivatives and point edits. Build and
 * Window make the sampled profiles and rectangles used here, and ChartTests reuses them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Profiles;
using Core.Structure;
using Xunit;
using static Helpers;

public class ProfileTests
{
    internal static Profile Build(float from, float to, float step, Func<float, float> y)
    {
        Profile p = new Profile();
        // Adding half a step to the bound keeps the last x despite float drift, so 0 to 80 by 0.5
        // yields 161 points.
        for (float x = from; x <= to + step / 2; x += step)
            p.AddPoint(new Point2D(x, y(x), 0));
        return p;
    }

    internal static FWindow Window(float x, float top, float width, float height)
    {
        FWindow w = new FWindow();
        w.position = new PointF(x, top);
        w.size = new SizeF(width, height);
        return w;
    }

    static float[] Ys(Profile p) { return p.points.Select(pt => pt.Y).ToArray(); }

    [Fact]
    public void ProfileAndStreamFilesLoadBack()
    {
        Profile p = Build(0, 2, 0.5f, x => 10 + x * 2.5f);
        p.Save("k1.profile");
        Profile q = new Profile();
        q.Load("k1.profile");
        // The values are 10 + 2.5x at x 0, 0.5, 1, 1.5 and 2.
        Assert.Equal(new[] { 10f, 11.25f, 12.5f, 13.75f, 15f }, Ys(q));
        Assert.Equal(10f, q.minPoint.Y);
        Assert.Equal(15f, q.maxPoint.Y);

        p.Clear();
        p.PrepareSave();
        p.AddPoint(new Point2D(0, 1, 0));
        p.SaveSpecial();
        p.AddPoint(new Point2D(1, 2, 0));
        p.AddPoint(new Point2D(2, 3, 0));
        p.SaveSpecial();
        p.SaveSpecial();
        q.LoadSpecial();
        // Each point comes back once, even though SaveSpecial ran three times and the last run had
        // no new points.
        Assert.Equal(new[] { 1f, 2f, 3f }, Ys(q));
    }

    [Fact]
    public void TextProfilesReadTheSameInAnyCulture()
    {
        // One line uses a dot decimal, one uses a comma, and one has -34 as x, followed by blank
        // lines.
        File.WriteAllText("k1.txt", "0.5\t12.25\n1,5\t-3.5\n-34\t7\n\n");
        CultureInfo before = Thread.CurrentThread.CurrentCulture;
        try
        {
            foreach (string c in new[] { "en-US", "de-DE", "ru-RU" })
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(c);
                Profile p = new Profile();
                p.Load("k1.txt");
                // Load keeps only the first two lines, while LoadTxt below keeps all three y
                // values.
                Assert.Equal(new[] { 0.5f, 1.5f }, p.points.Select(pt => pt.X));
                Assert.Equal(new[] { 12.25f, -3.5f }, Ys(p));
                p = new Profile();
                p.LoadTxt("k1.txt");
                Assert.Equal(new[] { 12.25f, -3.5f, 7f }, Ys(p));
                p = new Profile();
                p.LoadTxt2("k1.txt", 16384, 2);
                // With the arguments 16384 and 2, x comes out as the point index times 2.
                Assert.Equal(new[] { 0f, 2f, 4f }, p.points.Select(pt => pt.X));
            }
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = before;
        }
    }

    [Fact]
    public void CapacityAndRangesKeepMinMax()
    {
        Profile p = new Profile();
        p.AddPoint(new Point2D(0, 5, 0));
        p.Clear();
        p.setCapacity(4);
        for (int i = 0; i < 10; i++)
            p.AddPoint(new Point2D(i, i, 0));
        Assert.Equal(9f, p.points.Last().Y);
        Assert.Equal(p.points.Min(pt => pt.Y), p.minPoint.Y);
        Assert.Equal(9f, p.maxPoint.Y);
        p.setCapacity(2);
        // Shrinking the capacity keeps the newest points, 8 and 9, and list holds the same values.
        Assert.Equal(new[] { 8f, 9f }, Ys(p));
        Assert.Equal(new[] { 8.0, 9.0 }, p.list.ToArray().Select(pt => pt.Y));

        Profile r = new Profile();
        Profile.RF60x_STREAM_VALUE[] v = new Profile.RF60x_STREAM_VALUE[3];
        v[0].wMeasure = 8192;
        v[1].wMeasure = 16384;
        // v[2] stays 0. The expected values fit one point per call holding the mean of the first
        // count samples scaled by 50/16384: (25 + 50 + 0) / 3 = 25, then (25 + 50) / 2 = 37.5,
        // then 25.
        r.AddPointRange(3, v, 50, 16384);
        r.AddPointRange(2, v, 50, 16384);
        r.AddPointRange(1, v, 50, 16384);
        Assert.Equal(new[] { 0f, 1f, 2f }, r.points.Select(pt => pt.X));
        Assert.Equal(new[] { 25f, 37.5f, 25f }, Ys(r));
        Assert.Equal(37.5f, r.maxPoint.Y);
        Assert.Equal(25f, r.minPoint.Y);
    }

    [Fact]
    public void DialogSaveAndLoadUseTheChosenFile()
    {
        string csv = Path.GetFullPath("k1dialog.csv"), prof = Path.GetFullPath("k1dialog.profile");
        File.Delete(csv);
        File.Delete(prof);
        Profile p = Build(0, 1, 0.5f, x => x * 3);
        FileDialog(csv, p.Save);
        // The points are (0,0), (0.5,1.5) and (1,3), and the CSV's third line is the last point
        // separated by a semicolon.
        Assert.Equal("1;3", File.ReadAllLines(csv)[2]);
        FileDialog(prof, p.Save);
        Profile q = new Profile();
        FileDialog(prof, q.Load);
        Assert.Equal(new[] { 0f, 1.5f, 3f }, Ys(q));
        File.WriteAllText("k1dialog.txt", "1\t2\n\n");
        // A .txt path chosen in the dialog is read as tab-separated text, giving one point with y
        // 2.
        FileDialog("k1dialog.txt", q.Load);
        Assert.Equal(new[] { 2f }, Ys(q));
    }

    [Fact]
    public void WindowsOnACornerAndAnArcGiveLineAngleAndRadius()
    {
        // Rises with slope 0.5 from y 10 to 30 at x 40, then falls with slope -1.
        Profile corner = Build(0, 80, 0.5f, x => x <= 40 ? 0.5f * x + 10 : 70 - x);
        Line l = corner.getLine(Window(5, 100, 25, 100));
        Assert.Equal(0.5, l.k, 3);
        Assert.Equal(10, l.b, 2);
        // The window from x 50 to 75 lies on the falling part, where slope -1 gives -45 degrees.
        Assert.InRange(corner.getAngle(Window(50, 100, 25, 100)), -45.1f, -44.9f);

        // The lower half of a circle of radius 20 centred at (40, 50), sampled from x 20 to 60.
        Profile arc = Build(20, 60, 0.5f, x => 50 - (float)Math.Sqrt(Math.Max(0, 400 - (x - 40) * (x - 40))));
        FWindow w = Window(25, 60, 30, 40);
        // getRadius3 samples point triples at random: a symmetric pair once gave an infinite radius
        foreach (Circle c in new[] { arc.getRadius4(w), arc.getRadius2(w) }.Concat(Enumerable.Range(0, 200).Select(i => arc.getRadius3(w))))
        {
            Assert.Equal(20, c.R, 1);
            Assert.Equal(40, c.center.X, 1);
            Assert.Equal(50, c.center.Y, 1);
        }
    }

    [Fact]
    public void BendsBetweenTwoWindows()
    {
        // The legs y = 60 - x and y = x - 20 meet at (40, 20). A circle of radius r tangent to
        // both has its centre r√2 above that point, about 27.07, and touches the legs t = r/√2,
        // about 3.54, either side of x 40.
        float r = 5, cy = 20 + r * (float)Math.Sqrt(2), t = r / (float)Math.Sqrt(2);
        Profile v = Build(20, 60, 0.05f, x => x < 40 - t ? 60 - x : x > 40 + t ? x - 20 : cy - (float)Math.Sqrt(Math.Max(0, r * r - (x - 40) * (x - 40))));
        // Both windows lie on the straight legs, outside the rounded part.
        FWindow w1 = Window(20, 100, 12, 100), w2 = Window(48, 100, 12, 100);
        Circle c = v.createCircleBend(v.getLine(w1), v.getLine(w2), w1, w2);
        Assert.InRange(c.R, 4.9, 5.1);
        Assert.InRange(c.center.Y, cy - 0.1, cy + 0.1);

        // The legs reach y 25 at x 35 and x 45, with a flat segment at y 25 between them.
        Profile flat = Build(20, 60, 0.1f, x => x < 35 ? 60 - x : x > 45 ? x - 20 : 25);
        Line l1 = flat.getLine(w1), l2 = flat.getLine(w2);
        Line top = flat.createLineBend(l1, l2, w1, w2);
        Assert.Equal(0, top.k, 3);
        Assert.Equal(25, top.b, 2);
        // 15√2, about 21.21, is the distance from (20, 40) to (35, 25) along the first leg.
        Assert.Equal(15 * Math.Sqrt(2), flat.createLineBendA(l1, l2, w1, w2), 1);
    }

    [Fact]
    public void WindowMinMaxAndAveragedProfiles()
    {
        Profile corner = Build(0, 80, 0.5f, x => x <= 40 ? 0.5f * x + 10 : 70 - x);
        FWindow w = Window(5, 100, 25, 100);
        Assert.Equal(12.5f, corner.getMin(w));
        Assert.Equal(25f, corner.getMax(w));
        Assert.Equal(51, corner.getProfile(w).points.Count);

        Profile down = Build(1, 9, 1, x => 10 - x);
        // Halfway between (2, 8) and (3, 7), linear interpolation gives 7.5.
        Assert.Equal(7.5f, down.getYValueForX(2.5f));
        Profile avg = new Profile();
        avg.LoadAverage(new List<Profile> { down, Build(1, 9, 1, x => 14 - x), Build(1, 9, 1, x => 18 - x) });
        // Averaging 10 - x, 14 - x and 18 - x gives 14 - x, and the next check shows the inputs
        // are left unchanged.
        Assert.Equal(new[] { 13f, 12f, 11f, 10f, 9f, 8f, 7f, 6f, 5f }, Ys(avg));
        Assert.Equal(new[] { 9f, 8f, 7f, 6f, 5f, 4f, 3f, 2f, 1f }, Ys(down));
    }

    [Fact]
    public void DerivationMarksTheStepEdges()
    {
        Profile s = Build(0, 199, 1, x => x < 60 || x >= 140 ? 0 : 10);
        s.derivation();
        Point2D peak = s.derivationLine.OrderByDescending(d => Math.Abs(d.Y)).First();
        // y jumps from 0 to 10 between x 59 and 60 and drops back between 139 and 140. The largest
        // slope is reported at the left point, 59.
        Assert.Equal(59f, peak.X);
        s.twinPeaks();
        Assert.Equal(new[] { 59f, 139f }, s.derivationLine.Where(d => d.zFactor == -10).Select(d => d.X));
        s.secondDerivation();
        Assert.NotEmpty(s.derivationLine);
        Profile few = Build(0, 4, 1, x => x);
        few.derivation();
        Assert.Empty(few.derivationLine);
        few.secondDerivation();
        Assert.Empty(few.derivationLine);
    }

    [Fact]
    public void PointEditsMoveMirrorAndRemove()
    {
        Profile p = new Profile();
        p.AddPoint(new Point2D(1, 2, 0));
        p.AddPoint(new Point2D(float.NegativeInfinity, 5, 0));
        p.AddPoint(new Point2D(3, 0, 0));
        p.AddPoint(new Point2D(5, 6, 0));
        p.move(1, 1);
        p.shrink();
        // The Y values 2, 5, 0 and 6 shifted by 1 become 3, 6, 1 and 7, and shrink drops the point
        // whose x is negative infinity.
        Assert.Equal(new[] { 3f, 1f, 7f }, Ys(p));
        p.invertZ();
        // The new y values equal min + max - y, here 8 - y: 3 becomes 5, 1 becomes 7 and 7 becomes
        // 1.
        Assert.Equal(new[] { 5f, 7f, 1f }, Ys(p));
        Assert.Equal(1f, p.minPoint.Y);
        Assert.Equal(7f, p.maxPoint.Y);
        Profile mirrored = Build(-5, 5, 1, x => x);
        mirrored.inverse();
        // Mirroring maps x from -5 to 5 as 5 - x, giving 10 down to 0.
        Assert.Equal(new[] { 10f, 9f, 8f, 7f, 6f, 5f, 4f, 3f, 2f, 1f, 0f }, mirrored.points.Select(pt => pt.X));

        Profile n = Build(0, 9, 1, x => x % 3 == 0 ? 0 : x);
        n.removeNulls();
        n.removeZone(4, 3);
        // removeNulls drops the zero-y points at x 0, 3, 6 and 9, leaving 1, 2, 4, 5, 7 and 8.
        // removeZone(4, 3) then removes 4, 5 and 7.
        Assert.Equal(new[] { 1f, 2f, 8f }, n.points.Select(pt => pt.X));

        Profile spike = Build(0, 30, 1, x => x == 15 ? 10 : 0);
        spike.smooth(2);
        // A single 10 among zeros must come out between 1 and 4 after smoothing.
        Assert.InRange(spike.getMaxY(), 1, 4);
    }
}
