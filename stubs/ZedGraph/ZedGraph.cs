// Stand-in for the third-party ZedGraph charting library, which no package registry here serves.
// Only the members that Core and LannoVel call, written from those callers: a control that draws
// one pane with titled axes (Scale.Min/Max, fitted by AxisChange where not set), major/minor
// dashed grids and the curves of live PointPairLists (lines and circle symbols).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZedGraph
{
    public enum SymbolType { Circle }

    public enum FillType { None, Solid }

    /// <summary>
    /// This holds nothing here, while ZedGraph's ZoomState saves the axis ranges so they can be
    /// restored.
    /// </summary>
    public class ZoomState
    {
    }

    public class PointPair
    {
        public double X, Y;

        public PointPair(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>Points of a curve; filled from worker threads while the control paints, so every access locks the list.</summary>
    public class PointPairList
    {
        /// <summary>
        /// Unlike here, ZedGraph's own PointPairList is a plain list that takes no lock.
        /// </summary>
        private readonly List<PointPair> points = new List<PointPair>();

        public void Add(double x, double y) { lock (points) points.Add(new PointPair(x, y)); }

        public void Insert(int index, double x, double y) { lock (points) points.Insert(index, new PointPair(x, y)); }

        public void RemoveAt(int index) { lock (points) points.RemoveAt(index); }

        public void Clear() { lock (points) points.Clear(); }

        public PointPair[] ToArray() { lock (points) return points.ToArray(); }
    }

    public class TitleText
    {
        public string Text = "";
    }

    public class Scale
    {
        private double min, max;
        internal bool minAuto = true, maxAuto = true;

        public double Min { get { return min; } set { min = value; minAuto = false; } }

        public double Max { get { return max; } set { max = value; maxAuto = false; } }

        /// <summary>
        /// Bounds that were not set take the data extremes exactly, with no margin and no rounding.
        /// ZedGraph's auto scale widens them out to whole major steps.
        /// </summary>
        internal void Fit(double dataMin, double dataMax)
        {
            if (minAuto) min = dataMin;
            if (maxAuto) max = dataMax;
            if (max <= min)
            {
                if (minAuto) min -= 1;
                if (maxAuto || max <= min) max = min + 2;
            }
        }

        /// <summary>Step between major grid lines: 1, 2 or 5 times a power of ten, about five steps over the range.</summary>
        internal double MajorStep()
        {
            double range = max - min;
            if (!(range > 0) || double.IsInfinity(range)) return 1;
            double raw = range / 5, mag = Math.Pow(10, Math.Floor(Math.Log10(raw))), r = raw / mag;
            return (r < 1.5 ? 1 : r < 3.5 ? 2 : r < 7.5 ? 5 : 10) * mag;
        }
    }

    public class MajorGrid
    {
        public bool IsVisible;
        public float DashOn = 1, DashOff = 5;
    }

    public class MinorGrid
    {
        public bool IsVisible;
        public float DashOn = 1, DashOff = 10;
    }

    public class Axis
    {
        public TitleText Title = new TitleText();
        public Scale Scale = new Scale();
        public MajorGrid MajorGrid = new MajorGrid();
        public MinorGrid MinorGrid = new MinorGrid();
    }

    public class Fill
    {
        public Color Color = Color.White;
        public FillType Type = FillType.None;
    }

    public class Symbol
    {
        public SymbolType Type = SymbolType.Circle;
        public float Size = 7;
        public Fill Fill = new Fill();
    }

    public class Line
    {
        public bool IsVisible = true;
    }

    public class LineItem
    {
        public PointPairList Points;
        public Color Color;
        public Symbol Symbol = new Symbol();
        public Line Line = new Line();

        /// <summary>
        /// The label is ignored and no legend is drawn. ZedGraph shows each curve's label in the
        /// pane's legend.
        /// </summary>
        public LineItem(string label, PointPairList points, Color color, SymbolType symbolType)
        {
            Points = points;
            Color = color;
            Symbol.Type = symbolType;
        }
    }

    public class CurveList : List<LineItem>
    {
    }

    public class GraphPane
    {
        public TitleText Title = new TitleText();
        public Axis XAxis = new Axis();
        public Axis YAxis = new Axis();
        public CurveList CurveList = new CurveList();

        public LineItem AddCurve(string label, PointPairList points, Color color, SymbolType symbolType)
        {
            LineItem curve = new LineItem(label, points, color, symbolType);
            CurveList.Add(curve);
            return curve;
        }

        /// <summary>Fits the scale bounds that were not set to the data of all curves.</summary>
        public void AxisChange()
        {
            double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue;
            foreach (LineItem curve in CurveList.ToArray())
                foreach (PointPair p in curve.Points.ToArray())
                {
                    minX = Math.Min(minX, p.X); maxX = Math.Max(maxX, p.X);
                    minY = Math.Min(minY, p.Y); maxY = Math.Max(maxY, p.Y);
                }
            if (minX > maxX) { minX = minY = 0; maxX = maxY = 10; }
            XAxis.Scale.Fit(minX, maxX);
            YAxis.Scale.Fit(minY, maxY);
        }

        internal void Draw(Graphics g, Rectangle bounds, Font font)
        {
            g.Clear(Color.White);
            int left = bounds.Left + 70, top = bounds.Top + (Title.Text.Length > 0 ? 30 : 12);
            Rectangle area = new Rectangle(left, top, Math.Max(1, bounds.Right - left - 15), Math.Max(1, bounds.Bottom - top - 45));
            double x0 = XAxis.Scale.Min, x1 = XAxis.Scale.Max, y0 = YAxis.Scale.Min, y1 = YAxis.Scale.Max;
            if (!(x1 > x0)) x1 = x0 + 1;
            if (!(y1 > y0)) y1 = y0 + 1;
            Func<double, float> px = x => (float)(area.Left + (x - x0) / (x1 - x0) * area.Width);
            Func<double, float> py = y => (float)(area.Bottom - (y - y0) / (y1 - y0) * area.Height);

            using (Brush text = new SolidBrush(Color.Black))
            using (Pen frame = new Pen(Color.Black))
            {
                double xStep = XAxis.Scale.MajorStep(), yStep = YAxis.Scale.MajorStep();
                DrawGrid(g, XAxis, x0, x1, xStep, v => { float x = px(v); return new[] { new PointF(x, area.Top), new PointF(x, area.Bottom) }; });
                DrawGrid(g, YAxis, y0, y1, yStep, v => { float y = py(v); return new[] { new PointF(area.Left, y), new PointF(area.Right, y) }; });
                for (double v = Math.Ceiling(x0 / xStep) * xStep; v <= x1; v += xStep)
                {
                    string s = Math.Round(v, 6).ToString();
                    g.DrawString(s, font, text, px(v) - g.MeasureString(s, font).Width / 2, area.Bottom + 3);
                }
                for (double v = Math.Ceiling(y0 / yStep) * yStep; v <= y1; v += yStep)
                {
                    string s = Math.Round(v, 6).ToString();
                    SizeF size = g.MeasureString(s, font);
                    g.DrawString(s, font, text, area.Left - size.Width - 3, py(v) - size.Height / 2);
                }
                g.DrawRectangle(frame, area);
                g.DrawString(Title.Text, font, text, bounds.Left + (bounds.Width - g.MeasureString(Title.Text, font).Width) / 2, bounds.Top + 8);
                g.DrawString(XAxis.Title.Text, font, text, area.Left + (area.Width - g.MeasureString(XAxis.Title.Text, font).Width) / 2, area.Bottom + 22);
                GraphicsState state = g.Save();
                g.TranslateTransform(bounds.Left + 4, area.Top + (area.Height + g.MeasureString(YAxis.Title.Text, font).Width) / 2);
                g.RotateTransform(-90);
                g.DrawString(YAxis.Title.Text, font, text, 0, 0);
                g.Restore(state);
            }

            g.SetClip(area);
            foreach (LineItem curve in CurveList.ToArray())
            {
                PointPair[] points = curve.Points.ToArray();
                PointF[] screen = new PointF[points.Length];
                for (int i = 0; i < points.Length; i++)
                    screen[i] = new PointF(Clamp(px(points[i].X)), Clamp(py(points[i].Y)));
                if (curve.Line.IsVisible && screen.Length > 1)
                    using (Pen pen = new Pen(curve.Color))
                        g.DrawLines(pen, screen);
                if (curve.Symbol.Type == SymbolType.Circle)
                    using (Pen pen = new Pen(curve.Color))
                    using (Brush fill = new SolidBrush(curve.Symbol.Fill.Color))
                    {
                        float r = curve.Symbol.Size / 2;
                        foreach (PointF p in screen)
                        {
                            if (curve.Symbol.Fill.Type == FillType.Solid)
                                g.FillEllipse(fill, p.X - r, p.Y - r, 2 * r, 2 * r);
                            g.DrawEllipse(pen, p.X - r, p.Y - r, 2 * r, 2 * r);
                        }
                    }
            }
            g.ResetClip();
        }

        private static float Clamp(float v)
        {
            return Math.Max(-1e6f, Math.Min(1e6f, v));
        }

        private static void DrawGrid(Graphics g, Axis axis, double from, double to, double step, Func<double, PointF[]> line)
        {
            if (axis.MinorGrid.IsVisible)
                using (Pen pen = new Pen(Color.LightGray))
                {
                    pen.DashPattern = new[] { Math.Max(0.1f, axis.MinorGrid.DashOn), Math.Max(0.1f, axis.MinorGrid.DashOff) };
                    for (double v = Math.Ceiling(from / (step / 5)) * (step / 5); v <= to; v += step / 5)
                    {
                        PointF[] l = line(v);
                        g.DrawLine(pen, l[0], l[1]);
                    }
                }
            if (axis.MajorGrid.IsVisible)
                using (Pen pen = new Pen(Color.Gray))
                {
                    pen.DashPattern = new[] { Math.Max(0.1f, axis.MajorGrid.DashOn), Math.Max(0.1f, axis.MajorGrid.DashOff) };
                    for (double v = Math.Ceiling(from / step) * step; v <= to; v += step)
                    {
                        PointF[] l = line(v);
                        g.DrawLine(pen, l[0], l[1]);
                    }
                }
        }
    }

    public class ZedGraphControl : UserControl
    {
        public delegate void ZoomEventHandler(ZedGraphControl sender, ZoomState oldState, ZoomState newState);

        /// <summary>
        /// This is never raised in this stub, which has no mouse zoom, pan or context menu.
        /// ZedGraphControl raises it when the user zooms with the mouse.
        /// </summary>
        public event ZoomEventHandler ZoomEvent;

        private GraphPane graphPane = new GraphPane();

        public GraphPane GraphPane { get { return graphPane; } }

        public ZedGraphControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public void AxisChange()
        {
            graphPane.AxisChange();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            graphPane.Draw(e.Graphics, ClientRectangle, Font);
            base.OnPaint(e);
        }
    }
}
