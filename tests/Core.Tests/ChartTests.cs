/*
 * Pixel-count tests for the chart controls: each control is drawn into a bitmap, and pixels of one
 * exact color are counted. One test puts a grooved profile into the graph area, micro graph and
 * ZedGraph area, checks the colors that a fit window adds, and drives zoom and a right-button
 * drag. The other test checks that painting a one-point profile finishes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Core.Graphs;
using Core.Profiles;
using CoreGraphs;
using Xunit;

public class ChartTests
{
    /// <summary>
    /// Compares whole ARGB values, so shades that differ from the color at all are not counted.
    /// </summary>
    static int Count(Control c, Color color)
    {
        using (Bitmap b = new Bitmap(c.Width, c.Height))
        {
            c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
            int n = 0;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    if (b.GetPixel(x, y).ToArgb() == color.ToArgb()) n++;
            return n;
        }
    }

    static Profile Groove()
    {
        // The profile is flat at y 20 from 0 to 80 in 0.5 steps, with a half-circle dip of radius
        // 10 centred at x 40 that reaches y 10, spanning x 30 to 50.
        return ProfileTests.Build(0, 80, 0.5f, x => x >= 30 && x <= 50 ? 20 - (float)Math.Sqrt(Math.Max(0, 100 - (x - 40) * (x - 40))) : 20);
    }

    [Fact]
    public void GraphAreaShowsProfileWindowsZoomAndPan()
    {
        using (Form form = new Form { ClientSize = new Size(600, 400) })
        {
            CC_GraphArea graph = new CC_GraphArea { Dock = DockStyle.Fill };
            CC_MicroGraph micro = new CC_MicroGraph { Size = new Size(200, 150) };
            ZGArea zg = new ZGArea { Size = new Size(200, 150) };
            form.Controls.Add(graph);
            form.Controls.Add(micro);
            form.Controls.Add(zg);
            form.Show();
            Profile p = Groove();
            graph.setProfile(p);
            graph.setSize(p.getSizeX(), p.getSizeY(), p.getMinX());
            // No window is set yet, so no DarkMagenta may appear.
            Assert.Equal(0, Count(graph, Color.DarkMagenta));
            FWindow arc = ProfileTests.Window(31, 20, 18, 12);
            arc.functionCode = 2;
            graph.setWndowsList(new List<FWindow> { arc });
            Assert.True(Count(graph, Color.Blue) > 100);
            Assert.True(Count(graph, Color.Green) > 50);
            Assert.True(Count(graph, Color.DarkMagenta) > 50);

            float fit = graph.zoomFactor;
            graph.zoom(120);
            // The expected values fit zoom adding a tenth of its argument (120 gives +12, 5 gives
            // +0.5), and zoom(0) restoring the fitted factor.
            Assert.Equal(fit + 12, graph.zoomFactor);
            graph.zoom(5);
            Assert.Equal(fit + 12 + 0.5f, graph.zoomFactor);
            graph.zoom(0);
            Assert.Equal(fit, graph.zoomFactor);
            foreach (string m in new[] { "OnMouseDown", "OnMouseMove" })
                typeof(Control).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(graph, new object[] { new MouseEventArgs(MouseButtons.Right, 1, m == "OnMouseDown" ? 300 : 200, 200, 0) });
            Assert.Equal(new PointF(100, 0), graph.zero);

            micro.setProfile(p);
            micro.setSize(p.getSizeX(), p.getSizeY(), p.getMinX());
            Assert.True(Count(micro, Color.Blue) > 50);
            zg.GraphPane.AddCurve("profile", p.list, Color.Blue, ZedGraph.SymbolType.Circle);
            zg.AxisChange();
            Assert.True(Count(zg, Color.Blue) > 50);
        }
    }

    [Fact]
    public void GraphAreaWithNoExtentStillPaints()
    {
        CC_GraphArea graph = new CC_GraphArea { Size = new Size(300, 200) };
        Profile one = new Profile();
        one.AddPoint(new Core.Structure.Point2D(5.5f, 3, 0));
        graph.setProfile(one);
        graph.setSize(one.getSizeX(), one.getSizeY(), one.getMinX());
        // Wait returns false if drawing takes over 10 seconds; the red count itself is not
        // checked.
        Assert.True(Task.Run(() => Count(graph, Color.Red)).Wait(10000));
    }
}
