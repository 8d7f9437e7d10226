/*
 * Draws a measured profile as a zoomable, pannable 2D plot inside a Windows Forms control and lays
 * measurement tools over it. Callers pass in the profile, an optional master profile, lists of
 * windows, anchors and sizes, zone positions and a replika through the set methods. setSize then
 * fixes the plotted extent, the grid step and, unless zoom is locked, a fitting zoom. OnPaint
 * stacks the layers in a fixed order, and most of them map profile coordinates to pixels through
 * getX and getY, which share zoomFactor, minX, minY, sizeX, sizeY and the pan offset zero. Mouse
 * handlers pan with the right button; after startDrawWindow, a left drag marks a rectangle that
 * createNewWindow converts back to profile units and reports through WindowCreated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CoreGraphs
{
    /// <summary>
    /// Custom-painted control that draws everything in OnPaint. The list setters and setZones only
    /// store references, so their data shows up on the next repaint.
    /// </summary>
    public class CC_GraphArea:Control
    {
        /// <summary>
        /// Handler signature for WindowCreated; fW arrives already converted to profile
        /// coordinates, with its position at the top-left corner.
        /// </summary>
        public delegate void WindowCreate(Core.Profiles.FWindow fW,EventArgs e);
        public bool averageEnabled = true;
        /// <summary>
        /// These lists are held by reference and not copied. Painting writes into their items:
        /// drawBends sets functionCode on the first two windows, drawAnchors moves anchor positions
        /// and drawSizes stores measured heights.
        /// </summary>
        public List<Core.Profiles.FAnchor> fAnchors;
        public List<Core.Profiles.FSize> fSizes;
        public List<Core.Profiles.FWindow> fWindows;
        protected bool DrawSelCursor;
        public EventArgs e;
        public Core.Profiles.Profile profile;
        /// <summary>
        /// Set by zoom when delta is nonzero. While it is true, setSize and OnResize keep the
        /// user's zoomFactor instead of fitting a new one; zoom(0) clears it.
        /// </summary>
        private bool lockZoom;
        /// <summary>
        /// When true, setSize ignores new extents and setProfile keeps the previous minX and minY,
        /// so the pixel mapping stays fixed across profile changes.
        /// </summary>
        public bool lockSize;
        /// <summary>
        /// Profile-space origin that getX and getY subtract before scaling; setProfile takes it
        /// from the profile's minimum unless lockSize is set.
        /// </summary>
        public float minX;
        public float minY;
        public int windowType;
        /// <summary>
        /// Set to 1 by startDrawWindow. A nonzero value makes a left drag show the selection
        /// rectangle and create a window on release; OnMouseUp then sets it back to 0.
        /// </summary>
        public int drawingType;
        /// <summary>
        /// Optional overlay; drawReplika is only reached when this has been set through setReplika.
        /// </summary>
        private MasterReplika replika;
        private List<Core.Profiles.F650Window> f650Windows;
        private IContainer components;

        /// <summary>
        /// X positions of zone boundaries in profile units. setZones stores null instead of an
        /// empty list, so one null check in OnPaint is enough to skip drawing.
        /// </summary>
        protected List<float> zones;
        protected List<Core.Structure.Point2D> zones2;

        /// <summary>
        /// Mouse positions in control pixels. p1 holds the last left or right press and serves as
        /// the moving pan anchor during right drags; p2 holds the current end of a left drag.
        /// </summary>
        private PointF p1 = new PointF(0, 0);
        private PointF p2 = new PointF(0, 0);
        protected Core.Profiles.Profile masterProfile;
        /// <summary>
        /// Lower X bound passed to setSize. The ruler and grid loops add it to sizeX so their ticks
        /// reach across the profile's range.
        /// </summary>
        private float minPointX;
        /// <summary>
        /// Pan offset in pixels, subtracted from both mapped coordinates; right drags in
        /// OnMouseMove change it.
        /// </summary>
        public PointF zero = new PointF(0, 0);
        /// <summary>
        /// Pixels per profile unit. Both axes use the same value, so circles and angles keep their
        /// proportions on screen.
        /// </summary>
        public float zoomFactor = 1.0f;
        /// <summary>
        /// Extra overlays chosen in OnPaint. Bends and triple are drawn in addition to the
        /// drawWindows pass, while pletauDraw takes the place of that pass.
        /// </summary>
        public bool bendDraw = false;
        public bool tripleDraw = false;
        public bool pletauDraw = false;
        /// <summary>
        /// Grid and ruler step in profile units, picked by calcDim. A value of 0 turns the grid
        /// off.
        /// </summary>
        private int dim;
        /// <summary>
        /// Extent of the plotted data. The fitting zoom makes this extent fill two thirds of the
        /// width or height, whichever is tighter.
        /// </summary>
        public float sizeX;
        public float sizeY;

        private List<Core.Structure.Circle> circles = new List<Core.Structure.Circle>(20);
        #region Constructors
        /// <summary>
        /// Double buffering is turned on because every paint redraws every layer from scratch.
        /// </summary>
        public CC_GraphArea()
        {
            InitializeComponent();
            DoubleBuffered = true;
            this.BackColor  = Color.White;
        }
        /// <summary>
        /// Adding the control to the designer's container ties its disposal to that container
        /// before the usual setup runs.
        /// </summary>
        public CC_GraphArea(IContainer container)
        {
            ///<summary>
            ///Required for Windows.Forms Class Composition Designer support
            ///</summary>
            container.Add(this);
            InitializeComponent();
            DoubleBuffered = true;
            this.BackColor = Color.White;
        }
        #endregion
        /// <summary>
        /// A delta of 0 fits the view to the current extent and unlocks zoom. Any other delta
        /// changes zoomFactor by delta/10 and locks it, so later setSize calls keep the new value.
        /// </summary>
        public void zoom(int delta)
        {
            if (delta == 0)
            {
                lockZoom = false;
            }
            else
            {
                lockZoom = true;
            }
            if (delta == 0)
            {
                // Fit example: Width 600 and sizeX 200 give 600/300 = 2; Height 400 and sizeY 100
                // give 400/150 ≈ 2.67. The smaller value, 2, is used so the whole extent fits on
                // both axes.
                float v1 = (float)this.Width / (sizeX * 1.5f);
                float v2 = (float)this.Height / (sizeY * 1.5f);
                if (v1 < v2)
                {
                    zoomFactor = v1;
                }
                else
                {
                    zoomFactor = v2;
                }
            }
            else
            {
                // Steps that would bring zoomFactor to zero or below are dropped. At 0.3, a delta
                // of -3 gives 0, so the method returns without repainting, although lockZoom has
                // already been set to true.
                if ((zoomFactor + delta / 10f) <= 0) return;
                zoomFactor = zoomFactor + delta / 10f;
            }
            Invalidate();
        }
        /// <summary>
        /// Only stores the reference; the new windows appear on the next repaint.
        /// </summary>
        public void setWndowsList(List<Core.Profiles.FWindow> fwnd)
        {
            this.fWindows = fwnd;
        }
        public void setAnchorsList(List<Core.Profiles.FAnchor> fanch)
        {
            this.fAnchors = fanch;
        }
        public void setSizesList(List<Core.Profiles.FSize> fanch)
        {
            this.fSizes = fanch;
        }
        public void setMaster(Core.Profiles.Profile p)
        {
            this.masterProfile = p;
        }
        /// <summary>
        /// Null and an empty list both clear zones2, which makes OnPaint skip drawZones2.
        /// </summary>
        public void setZones2(List<Core.Structure.Point2D> zone_)
        {
            if (zone_ == null)
            {
                zones2 = null;
                return;
            }
            if (zone_.Count == 0)
            {
                zones2 = null;
                return;
            }
            zones2 = zone_;
        }
        /// <summary>
        /// Each Point2D marks a band on the X axis: one full-height green line at X and another at
        /// X + zFactor.
        /// </summary>
        protected void drawZones2(System.Drawing.Graphics g)
        {
            Pen pen1 = new Pen(Color.FromArgb(20, 240, 20), 1);
            foreach (Core.Structure.Point2D z in zones2)
            {
                g.DrawLine(pen1, getX(z.X), 0, getX(z.X), this.Height);
                g.DrawLine(pen1, getX(z.X + z.zFactor), 0, getX(z.X + z.zFactor), this.Height);
            }
        }
        public void setZones(List<float> zone_)
        {
            if (zone_ == null)
            {
                zones = null;
                return;
            }
            if (zone_.Count == 0)
            {
                zones = null;
                return;
            }
            zones = zone_;
        }
        /// <summary>
        /// Measures the bend between the first two windows: the angle between their fitted lines
        /// and the radius of the circle fitted into the corner. With fewer than two windows it
        /// falls back to the normal window drawing.
        /// </summary>
        protected void drawBends(System.Drawing.Graphics g)
        {
            if (fWindows.Count < 2)
            {
                drawWindows(g);
                return;
            }
            SolidBrush b1 = new SolidBrush(Color.Green);
            Pen p1 = new Pen(b1);
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(255, 0, 0, 255), Color.FromArgb(130, 255, 0, 0), LinearGradientMode.Vertical);
            StringFormat sfmt = new StringFormat();
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            System.Drawing.Font fnt1 = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
            sfmt.Alignment = StringAlignment.Center;
            sfmt.LineAlignment = StringAlignment.Center;
            SolidBrush b2 = new SolidBrush(Color.DarkGreen);
            Pen p11 = new Pen(b2);
            Core.Structure.Line l1, l2;
            // Both windows are switched to line fitting before drawWindows runs, so their fitted
            // lines are drawn along with the angle labels.
            fWindows[0].functionCode = 1;
            fWindows[1].functionCode = 1;
            drawWindows(g);
            l1 = profile.getLine(fWindows[0]);
            l2 = profile.getLine(fWindows[1]);
            // Converts each slope to degrees using 3.14f as the value of pi, so results sit
            // slightly off exact degrees.
            float a1 = (float)Math.Atan(l1.k) * 180 / 3.14f;
            float a2 = (float)Math.Atan(l2.k) * 180 / 3.14f;
            // Folds the difference into the range up to 180. With a1 = 45 and a2 = 0, v1 = 135.
            // With a1 = -45 and a2 = 45, v1 = 270, which becomes 90.
            float v1 = (180 - (a1 - a2));
            if (v1 > 180)
            {
                v1 = 360 - v1;
            }
            g.DrawString("Angle = " + v1.ToString("0.00"), fnt, myBrush, 170, 110, sfmt);
            // The profile fits the bend circle between both lines and windows; it is drawn, and
            // its radius is printed below the angle at fixed pixel positions.
            Core.Structure.Circle c = this.profile.createCircleBend(l1, l2, fWindows[0], fWindows[1]);
            drawCircle(g, c);
            g.DrawString("Radius = " + c.R.ToString("0.00"), fnt, myBrush, 170, 130, sfmt);
        }
        /// <summary>
        /// Marks each real point of the replika with a full-height red line and writes its name 100
        /// pixels from the top at that X.
        /// </summary>
        protected void drawReplika(System.Drawing.Graphics g)
        {
            if (replika == null) return;
            Pen p1 = new Pen(Color.FromArgb(230,100,100),2);
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(255, 0, 0, 255), Color.FromArgb(130, 255, 0, 0), LinearGradientMode.Vertical);
            StringFormat sfmt = new StringFormat();
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            sfmt.Alignment = StringAlignment.Near;
            sfmt.LineAlignment = StringAlignment.Near;
            foreach (RPoint rp in this.replika.realPoints)
            {
                g.DrawLine(p1, getX(rp.point.X), 0, getX(rp.point.X), this.Height);
                g.DrawString(rp.name, fnt, myBrush, getX(rp.point.X), 100);
            }
        }
        /// <summary>
        /// Like drawBends, but it also finds where the fitted circle touches each line, finds a
        /// second flow point and reports the tail length and straight length between them.
        /// </summary>
        protected void drawTriple(System.Drawing.Graphics g)
        {
            if (fWindows.Count < 2)
            {
                drawWindows(g);
                return;
            }
            SolidBrush b1 = new SolidBrush(Color.Green);
            Pen p1 = new Pen(b1);
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(255, 0, 0, 255), Color.FromArgb(130, 255, 0, 0), LinearGradientMode.Vertical);
            StringFormat sfmt = new StringFormat();
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            System.Drawing.Font fnt1 = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
            sfmt.Alignment = StringAlignment.Center;
            sfmt.LineAlignment = StringAlignment.Center;
            SolidBrush b2 = new SolidBrush(Color.DarkGreen);
            Pen p11 = new Pen(b2);
            Pen pl = new Pen(Color.Black, 1);
            pl.Brush = new SolidBrush(Color.Black);
            Core.Structure.Line l1, l2;
            fWindows[0].functionCode = 1;
            fWindows[1].functionCode = 1;
            drawWindows(g);
            l1 = profile.getLine(fWindows[0]);
            l2 = profile.getLine(fWindows[1]);
            float a1 = (float)Math.Atan(l1.k) * 180 / 3.14f;
            float a2 = (float)Math.Atan(l2.k) * 180 / 3.14f;
            float v1 = (180 - (a1 - a2));
            if (v1 > 180)
            {
                v1 = 360 - v1;
            }
            g.DrawString("Angle = " + v1.ToString("0.00"), fnt, myBrush, 170, 110, sfmt);
            Core.Structure.Circle c = this.profile.createCircleBend(l1, l2, fWindows[0], fWindows[1]);
            drawCircle(g, c);
            g.DrawString("Tail radii = " + c.R.ToString("0.00"), fnt, myBrush, 170, 90, sfmt);

            // Builds the normal to each line through the circle centre: its slope is -1/k and its
            // intercept is chosen so the line passes through c.center.
            Core.Structure.Line ll1 = new Core.Structure.Line();
            ll1.k = -1 / l1.k;
            ll1.b = -ll1.k * c.center.X + c.center.Y;
            Core.Structure.Line ll2 = new Core.Structure.Line();
            ll2.k = -1 / l2.k;
            ll2.b = -ll2.k * c.center.X + c.center.Y;
            drawLineDot(g, ll1);
            drawLineDot(g, ll2);
            float x1, y1, x2, y2;
            // Intersection of a line and its normal: x = (b2 - b1)/(k1 - k2). This gives the foot
            // point where the circle touches the line. Example: l1 y = x and normal y = -x + 4
            // give x1 = 2, y1 = 2.
            x1 = (ll1.b - l1.b) / (l1.k - ll1.k);
            y1 = l1.k * x1 + l1.b;
            List<Core.Structure.Point2D> l_ = new List<Core.Structure.Point2D>(2);
            Core.Structure.Point2D p;
            p = new Core.Structure.Point2D(x1, y1, 0);
            l_.Add(p);
            x2 = (ll2.b - l2.b) / (l2.k - ll2.k);
            y2 = l2.k * x2 + l2.b;
            p = new Core.Structure.Point2D(x2, y2, 0);
            l_.Add(p);
            List<Core.Structure.Point2D> arca = this.profile.getPointsOfArc(c);
            g.DrawEllipse(pl, getX(l_[0].X) - 2, getY(l_[0].Y) - 2, 4, 4);
            g.DrawEllipse(pl, getX(l_[1].X) - 2, getY(l_[1].Y) - 2, 4, 4);
            // Point on l2 that the profile finds from both foot points. If none is found, nothing
            // further is drawn after the foot-point markers.
            Core.Structure.Point2D pp = this.profile.getSecondFlowPoints(l2, l_, fWindows[1]);
            if (pp != null)
            {
                g.DrawEllipse(pl, getX(pp.X) - 3, getY(pp.Y) - 3, 6, 6);
            }
            if (pp == null) return;
            // Euclidean distances from pp to each foot point.
            double dist1 = Math.Sqrt((pp.X - l_[0].X) * (pp.X - l_[0].X) + (pp.Y - l_[0].Y) * (pp.Y - l_[0].Y));
            double dist2 = Math.Sqrt((pp.X - l_[1].X) * (pp.X - l_[1].X) + (pp.Y - l_[1].Y) * (pp.Y - l_[1].Y));
            Core.Structure.Line ll3 = new Core.Structure.Line();
            // The farther foot point is reported as the tail length and the nearer as the straight
            // part. ll3 is the line through pp and the farther foot point, written as slope and
            // intercept of two points.
            if (dist1 < dist2)
            {
                ll3.k = -(pp.Y - l_[1].Y) / (l_[1].X - pp.X);
                ll3.b = -(pp.X * l_[1].Y - l_[1].X * pp.Y) / (l_[1].X - pp.X);
                g.DrawString("Tail Length = " + dist2.ToString("0.00"), fnt, myBrush, 170, 130, sfmt);
                g.DrawString("Tail straight = " + dist1.ToString("0.00"), fnt, myBrush, 170, 150, sfmt);
            }
            else
            {
                ll3.k = -(pp.Y - l_[0].Y) / (l_[0].X - pp.X);
                ll3.b = -(pp.X * l_[0].Y - l_[0].X * pp.Y) / (l_[0].X - pp.X);
                g.DrawString("Tail Length = " + (dist1).ToString("0.00"), fnt, myBrush, 170, 130, sfmt);
                g.DrawString("Tail straight = " + dist2.ToString("0.00"), fnt, myBrush, 170, 150, sfmt);
            }
            drawLineDash(g, ll3);
        }
        /// <summary>
        /// Measures a plateau between two windows: prints the angle between their fitted lines,
        /// then the length of the connecting line that the profile fits, taken between its
        /// intersections with both lines.
        /// </summary>
        protected void drawPletau(System.Drawing.Graphics g)
        {
            if (fWindows.Count < 2)
            {
                drawWindows(g);
                return;
            }
            SolidBrush b1 = new SolidBrush(Color.Green);
            Pen p1 = new Pen(b1);
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(255, 0, 0, 255), Color.FromArgb(130, 255, 0, 0), LinearGradientMode.Vertical);
            StringFormat sfmt = new StringFormat();
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            System.Drawing.Font fnt1 = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
            sfmt.Alignment = StringAlignment.Center;
            sfmt.LineAlignment = StringAlignment.Center;
            SolidBrush b2 = new SolidBrush(Color.DarkGreen);
            Pen p11 = new Pen(b2);
            Core.Structure.Line l1, l2;
            fWindows[0].functionCode = 1;
            fWindows[1].functionCode = 1;
            drawWindows(g);
            l1 = profile.getLine(fWindows[0]);
            l2 = profile.getLine(fWindows[1]);
            float a1 = (float)Math.Atan(l1.k) * 180 / 3.14f;
            float a2 = (float)Math.Atan(l2.k) * 180 / 3.14f;
            float v1 = (180 - (a1 - a2));
            if (v1 > 180)
            {
                v1 = 360 - v1;
            }
            g.DrawString("Angle = " + v1.ToString("0.00"), fnt, myBrush, 170, 110, sfmt);
            // createLineBend returns the connecting line, which is drawn in dark magenta across
            // the profile's X range.
            Core.Structure.Line two = this.profile.createLineBend(l1, l2, fWindows[0], fWindows[1]);
            drawLine(g, two);
            float x1, y1, x2, y2;

            // Intersections of the connecting line with l1 and l2. Example: l1 y = 0, two y = x,
            // l2 y = -x + 4 give (0,0) and (2,2), so Distance is sqrt(8) ≈ 2.83.
            x1 = (l1.b - two.b) / (two.k - l1.k);
            y1 = two.k * x1 + two.b;

            x2 = (l2.b - two.b) / (two.k - l2.k);
            y2 = two.k * x2 + two.b;

            float l = (float)Math.Sqrt((y2 - y1) * (y2 - y1) + (x2 - x1) * (x2 - x1));

            g.DrawString("Distance = " + l.ToString("0.00"), fnt, myBrush, 170, 130, sfmt);
        }
        /// <summary>
        /// Draws blue full-height lines at each zone boundary, then short orange ticks between
        /// profile Y 0 and 50 with the width of each zone as a label.
        /// </summary>
        protected void drawZones(System.Drawing.Graphics g)
        {
            if (zones == null) return;
            Pen p1 = new Pen(Color.FromArgb(20, 20, 230), 2);
            foreach (float z in zones)
            {
                g.DrawLine(p1, getX(z), 0, getX(z), this.Height);
            }
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(130, 255, 23, 23), Color.FromArgb(255, 23, 23, 255), LinearGradientMode.Horizontal);
            System.Drawing.Drawing2D.LinearGradientBrush myBrush1 = new LinearGradientBrush(rect1, Color.FromArgb(255, 23, 23, 255), Color.FromArgb(130, 255, 23, 23), LinearGradientMode.Vertical);
            StringFormat sfmt = new StringFormat();
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
            sfmt.Alignment = StringAlignment.Near;
            sfmt.LineAlignment = StringAlignment.Near;
            bool posB = false;
            // Stops one short of the last boundary because each label needs the next boundary to
            // compute a width.
            for (int i = 0; i < zones.Count - 1; i++)
            {
                SolidBrush b1 = new SolidBrush(Color.DarkOrange);
                Pen p11 = new Pen(b1);
                g.DrawLine(p11, getX(zones[i]), getY(0), getX(zones[i]), getY(50));
                float l = zones[i + 1] - zones[i];
                // Widths of 2 units or less get a tick but no label, which keeps narrow zones from
                // overlapping text.
                if (l > 2)
                {
                    if (posB)
                    {
                        g.DrawString(l.ToString("0.00"), fnt, myBrush1, getX(zones[i]), getY(50), sfmt);
                        posB = !posB;
                    }
                    else
                    {
                        g.DrawString(l.ToString("0.00"), fnt, myBrush1, getX(zones[i]), getY(50), sfmt);
                        posB = !posB;
                    }

                }
                p11.Dispose();
                b1.Dispose();
            }
            p1.Dispose(); myBrush.Dispose(); myBrush1.Dispose(); sfmt.Dispose(); fnt.Dispose();
        }
        /// <summary>
        /// Sets the plotted extent and refits zoom unless zoom is locked. With lockSize set, the
        /// call is ignored entirely, which also makes OnResize keep the old mapping.
        /// </summary>
        public void setSize(float sx, float sy,float minPoint)
        {
            if (lockSize)return;
            sizeX = sx;
            sizeY = sy;
            minPointX = minPoint;
            float v1 = (float)this.Width / (sizeX * 1.5f);
            float v2 = (float)this.Height / (sizeY * 1.5f);
            if (!lockZoom)
            {
                if (v1 < v2)
                {
                    zoomFactor = v1;
                }
                else
                {
                    zoomFactor = v2;
                }
            }
            
            // The grid step depends on the new sizeX, so calcDim has to run after the fields are
            // updated and before the repaint.
            calcDim();
            Invalidate();
        }
        /// <summary>
        /// A null profile is ignored and the previous one stays on screen.
        /// </summary>
        public void setProfile(Core.Profiles.Profile p)
        {
            if (p == null) return;
            this.profile = p;
            if (!lockSize)
            {
                minX = profile.getMinX();
                minY = profile.getMinY();
            }
            
            
            Invalidate();
        }       
        /// <summary>
        /// Maps profile X to a pixel column, centring the extent and then applying pan. Example:
        /// Width 600, sizeX 200, zoom 2, minX 10, x 60, zero 0 give 100 + 50·2 = 200.
        /// </summary>
        protected float getX(float x_)
        {
            return (this.Width - sizeX * zoomFactor) / 2 + (x_ - minX) * zoomFactor - zero.X;
        }
        /// <summary>
        /// Maps profile Y to a pixel row, with higher Y drawn further up. Example: Height 400,
        /// sizeY 100, zoom 1, minY 0 give y = 0 at row 250 and y = 100 at row 150.
        /// </summary>
        private float getY(float y_)
        {
            return -(this.Height - sizeY * 2 * zoomFactor) / 2 + this.Height - (y_ - minY + sizeY / 2) * zoomFactor - zero.Y;
        }
        /// <summary>
        /// Plots each profile point as a 2×2 blue ellipse, then draws derivation lines when the
        /// profile has any.
        /// </summary>
        protected void drawProfile(System.Drawing.Graphics g)
        {
            if (profile == null) return;
            Pen p1 = new Pen(Color.Blue);
            for (int i = 0; i < profile.points.Count; i++)
            {
                g.DrawEllipse(p1, getX(profile.points[i].X), getY(profile.points[i].Y), 2, 2);
            }
            p1.Dispose();
            if(profile.derivationLine!=null)
                drawDerivationLines(g);
        }
        /// <summary>
        /// Draws the reference profile as smaller dark gray points under the working profile, then
        /// the zone boundaries.
        /// </summary>
        protected void drawMasterProfile(System.Drawing.Graphics g)
        {
            if (this.masterProfile == null)return;
            Pen p1 = new Pen(Color.DarkGray);
            for (int i = 0; i < masterProfile.points.Count; i++)
            {
                g.DrawEllipse(p1, getX(masterProfile.points[i].X), getY(masterProfile.points[i].Y), 1, 1);
            }
            this.drawZones(g);
        }
        /// <summary>
        /// Picks the grid step from sizeX. Apart from sizeX above 1000, which always sets 100, a
        /// step is only chosen while dim is still 0. Example: the first call with sizeX 150 sets
        /// 20, and a later 600 keeps 20.
        /// </summary>
        protected void calcDim()
        {

            if (sizeX > 1000)
            {
                dim = 100;
                return;
            }
            if (sizeX > 500 && dim == 0)
            {
                dim = 50;
                return;
            }
            if (sizeX > 200 && dim == 0)
            {
                dim = 30;
                return;
            }
            if (sizeX > 100 && dim == 0)
            {
                dim = 20;
                return;
            }
            if (sizeX > 70 && dim == 0)
            {
                dim = 10;
                return;
            }
            if (sizeX > 50 && dim == 0)
            {
                dim = 10;
                return;
            }
            if (sizeX > 30 && dim == 0)
            {
                dim = 10;
                return;
            }
            if (sizeX > 10 && dim == 0)
            {
                dim = 10;
                return;
            }
            // A sizeX of 0 or below leaves dim at 0, which drawGrid treats as having no grid.
            if (sizeX > 0 && dim == 0)
            {
                dim = 10;
            }

        }
        /// <summary>
        /// Arms window drawing: the next left drag shows a selection rectangle and its release
        /// creates a window.
        /// </summary>
        public void startDrawWindow()
        {
            this.drawingType = 1;
        }
        /// <summary>
        /// Draws ticks along the top and left edges at multiples of dim in profile units, with
        /// their values as labels. Nothing is drawn until both extents are nonzero.
        /// </summary>
        protected void drawRulers(System.Drawing.Graphics g)
        {
            if (sizeX == 0) return;
            if (sizeY == 0) return; 
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(130, 255, 0, 0), Color.FromArgb(255, 0, 0, 255), LinearGradientMode.Horizontal);
            System.Drawing.Drawing2D.LinearGradientBrush myBrush1 = new LinearGradientBrush(rect1, Color.FromArgb(255, 0, 0, 255), Color.FromArgb(130, 255, 0, 0), LinearGradientMode.Vertical);
            StringFormat sfmt = new StringFormat();
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 6, FontStyle.Bold);
            sfmt.Alignment = StringAlignment.Center;
            sfmt.LineAlignment = StringAlignment.Center;
            Pen p1 = new Pen(Color.DarkGray, 0.5f);
            int k = 0;
            // Positive X ticks run from 0 to three steps past minPointX + sizeX, so the ruler
            // reaches a little beyond the data.
            for (int i = 0; i < minPointX + sizeX + dim*3; i += dim)
            {
                g.DrawLine(p1, getX(i), 0, getX(i), 10);

                // In the two listed size ranges, only every fifth tick gets a label, so labels do
                // not crowd. k counts ticks since the last label.
                if (sizeX > 300f && sizeX < 1000f || sizeX > 5000f && sizeX < 10000f)
                {
                    k++;
                    if (k == 5)
                    {
                        g.DrawString(i.ToString(), fnt, myBrush, getX(i) - 1, 16, sfmt);
                        k = 0;
                    }
                }
                else
                {
                    g.DrawString(i.ToString(), fnt, myBrush, getX(i) - 1, 16, sfmt);
                }
            }
            k = 0;
            // Negative X ticks start one step below 0, so the 0 tick is not drawn twice.
            for (int i = -dim; i > minPointX - sizeX - dim*3; i -= dim)
            {
                g.DrawLine(p1, getX(i), 0, getX(i), 10);
                if (sizeX > 300f && sizeX < 1000f || sizeX > 5000f && sizeX < 10000f)
                {
                    k++;
                    if (k == 5)
                    {
                        g.DrawString(i.ToString(), fnt, myBrush, getX(i) - 1, 16, sfmt);
                        k = 0;
                    }
                }
                else
                {
                    g.DrawString(i.ToString(), fnt, myBrush, getX(i) - 1, 16, sfmt);
                }
            }
            k = 0;
            for (int i = 0; i < sizeY + dim*3; i += dim)
            {
                g.DrawLine(p1, 0, getY(i), 10, getY(i));
                if (sizeY > 300f && sizeY < 1000f || sizeY > 5000f && sizeY < 10000f)
                {
                    k++;
                    if (k == 5)
                    {
                        g.DrawString(i.ToString(), fnt, myBrush1, 16, getY(i) - 1, sfmt);
                        k = 0;
                    }
                }
                else
                {
                    g.DrawString(i.ToString(), fnt, myBrush1, 16, getY(i) - 1, sfmt);
                }
            }
            k = 0;
            for (int i = -dim; i > sizeY - dim*3; i -= dim)
            {
                g.DrawLine(p1, 0, getY(i), 10, getY(i));

                if (sizeY > 300f && sizeY < 1000f || sizeY > 5000f && sizeY < 10000f)
                {
                    k++;
                    if (k == 5)
                    {
                        g.DrawString(i.ToString(), fnt, myBrush1, 16, getY(i) - 1, sfmt);
                        k = 0;
                    }
                }
                else
                {
                    g.DrawString(i.ToString(), fnt, myBrush1, 16, getY(i), sfmt);
                }
            }
            p1.Dispose(); myBrush.Dispose(); myBrush1.Dispose(); sfmt.Dispose(); fnt.Dispose();
        }
        /// <summary>
        /// Horizontal dark magenta line at profile height l, running from X -1000 to 1000 so it
        /// crosses the visible plot.
        /// </summary>
        protected void drawMinMax(System.Drawing.Graphics g, float l)
        {
            SolidBrush b1 = new SolidBrush(Color.DarkMagenta);
            Pen p1 = new Pen(b1);
            g.DrawLine(p1, getX(-1000), getY(l), getX(1000), getY(l));
            p1.Dispose(); b1.Dispose();
        }
        /// <summary>
        /// For each derivation point except the last, draws a green vertical line across the
        /// profile's Y range and labels the X distance to the next point.
        /// </summary>
        protected void drawDerivationLines(System.Drawing.Graphics g)
        {
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(130, 255, 0, 0), Color.FromArgb(255, 0, 0, 255), LinearGradientMode.Horizontal);
            System.Drawing.Drawing2D.LinearGradientBrush myBrush1 = new LinearGradientBrush(rect1, Color.FromArgb(255, 0, 0, 255), Color.FromArgb(130, 255, 0, 0), LinearGradientMode.Vertical);
            StringFormat sfmt = new StringFormat();
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
            sfmt.Alignment = StringAlignment.Near;
            sfmt.LineAlignment = StringAlignment.Near;
            Pen p1 = new Pen(Color.DarkGray, 3);
            bool posB = false;
            for (int i = 0; i < profile.derivationLine.Count - 1; i++)
            {
                SolidBrush b1 = new SolidBrush(Color.Green);
                Pen p11 = new Pen(b1);
                g.DrawLine(p11, getX(profile.derivationLine[i].X) , getY(profile.getMinY()), getX(profile.derivationLine[i].X), getY(profile.getMaxY()));
                float l = profile.derivationLine[i + 1].X - profile.derivationLine[i].X;
                // Labels alternate 10 pixels above and below the profile's middle height, so
                // labels of close neighbours do not overlap.
                if (posB)
                {
                    g.DrawString(l.ToString("0.00"), fnt, myBrush1, getX(profile.derivationLine[i].X), getY(profile.getSizeY() / 2)-10, sfmt);
                    posB = !posB;
                }
                else
                {
                    g.DrawString(l.ToString("0.00"), fnt, myBrush1, getX(profile.derivationLine[i].X), getY(profile.getSizeY()/2)+10, sfmt);
                    posB = !posB;
                }
                p11.Dispose();
                b1.Dispose();
            }
            p1.Dispose(); myBrush.Dispose(); myBrush1.Dispose(); sfmt.Dispose(); fnt.Dispose();
        }
        /// <summary>
        /// Draws line y = kx + b from the profile's minimum X to its maximum X as a light blue
        /// dashed line; drawLineDot and drawLine do the same with other pens.
        /// </summary>
        protected void drawLineDash(System.Drawing.Graphics g, Core.Structure.Line l)
        {
            SolidBrush b1 = new SolidBrush(Color.LightBlue);
            Pen p11 = new Pen(b1);
            p11.DashStyle = DashStyle.Dash;
            g.DrawLine(p11, getX(this.profile.getMinX()), getY(l.k * this.profile.getMinX() + l.b), getX(this.profile.getMaxX()), getY(l.k * this.profile.getMaxX() + l.b));
        }
        protected void drawLineDot(System.Drawing.Graphics g, Core.Structure.Line l)
        {
            SolidBrush b1 = new SolidBrush(Color.LightGray);
            Pen p11 = new Pen(b1);
            p11.DashStyle = DashStyle.Dot;
            g.DrawLine(p11, getX(this.profile.getMinX()), getY(l.k * this.profile.getMinX() + l.b), getX(this.profile.getMaxX()), getY(l.k * this.profile.getMaxX() + l.b));
        }
        protected void drawLine(System.Drawing.Graphics g, Core.Structure.Line l)
        {
            SolidBrush b1 = new SolidBrush(Color.DarkMagenta);
            Pen p11 = new Pen(b1);
            g.DrawLine(p11, getX(this.profile.getMinX()), getY(l.k * this.profile.getMinX() + l.b), getX(this.profile.getMaxX()), getY(l.k * this.profile.getMaxX() + l.b));
            p11.Dispose(); b1.Dispose();
        }
        /// <summary>
        /// GDI+ ellipses take a top-left corner, so the corner is the centre shifted by -R in X and
        /// by +R in Y, because higher Y is drawn higher up.
        /// </summary>
        protected void drawCircle(System.Drawing.Graphics g, Core.Structure.Circle c)
        {
            SolidBrush b1 = new SolidBrush(Color.DarkMagenta);
            Pen p11 = new Pen(b1);
            g.DrawEllipse(p11, getX(c.center.X - c.R), getY(c.center.Y + c.R), c.R * 2 * zoomFactor, c.R * 2 * zoomFactor);
            p11.Dispose(); b1.Dispose();
        }
        protected void drawf650Windows(System.Drawing.Graphics g)
        {
            if (fWindows == null) return;
            int p=fWindows.Count;
        }
        /// <summary>
        /// Draws each window's rectangle and, depending on its functionCode, runs a measurement on
        /// the profile points inside it and prints the result next to the window.
        /// </summary>
        protected void drawWindows(System.Drawing.Graphics g)
        {
            if (fWindows==null) return;
            if (fWindows.Count < 1) return;
            SolidBrush b1 = new SolidBrush(Color.Green);
            Pen p1 = new Pen(b1);
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(255, 0, 0, 255), Color.FromArgb(130, 255, 0, 0), LinearGradientMode.Vertical);
            
            StringFormat sfmt = new StringFormat();
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            System.Drawing.Font fnt1 = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
            sfmt.Alignment = StringAlignment.Center;
            sfmt.LineAlignment = StringAlignment.Center;
            SolidBrush b2 = new SolidBrush(Color.DarkGreen);
            Pen p11 = new Pen(b2);
            Pen p12 = new Pen(Color.DarkGray, 0.5f);
            foreach (Core.Profiles.FWindow fWindow in fWindows)
            {
                // The window position is its top-left corner in profile units; width and height
                // are scaled by zoomFactor to pixels.
                g.DrawRectangle(p1, getX(fWindow.position.X), getY(fWindow.position.Y), fWindow.size.Width * zoomFactor, fWindow.size.Height * zoomFactor);
                int functionCode = fWindow.functionCode;
                switch (functionCode)
                {
                    case 1:
                        {
                            Core.Structure.Line l = profile.getLine(fWindow);
                            drawLine(g, l);
                            // Code 1 prints the angle of the fitted line from the slope, using the
                            // same 3.14f conversion as the bend views.
                            g.DrawString("Angle = " + ((float)Math.Atan(l.k) * 180 / 3.14f).ToString("0.00"), fnt, myBrush, getX(fWindow.position.X) + 70, getY(fWindow.position.Y) + 10, sfmt);
                            g.DrawString(fWindow.name, fnt1, b2, getX(fWindow.position.X) + 30, getY(fWindow.position.Y) - 8, sfmt);
                        }; break;
                    case 2:
                        {
                            // Code 2 fits a circle with getRadius4 and copies its centre and
                            // radius into a new Circle before drawing it.
                            Core.Structure.Circle c0 = profile.getRadius4(fWindow);
                            Core.Structure.Circle c = new Core.Structure.Circle();
                            c.center.X = c0.center.X;
                            c.center.Y = c0.center.Y;
                            c.R = c0.R;
                            drawCircle(g, c);
                            g.DrawString("R = " + c.R.ToString("0.00"), fnt, myBrush, getX(fWindow.position.X) + 50, getY(fWindow.position.Y) + 10, sfmt);
                            g.DrawString(fWindow.name, fnt1, b2, getX(fWindow.position.X) + 30, getY(fWindow.position.Y) - 8, sfmt);
                        }; break;
                    case 3:
                        {
                            // Codes 3 and 4 take the profile's minimum or maximum inside the
                            // window and mark it with a horizontal line.
                            float l = profile.getMin(fWindow);
                            drawMinMax(g, l);
                            g.DrawString("Min = " + l, fnt, myBrush, getX(fWindow.position.X) + 50, getY(fWindow.position.Y) + 10, sfmt);
                            g.DrawString(fWindow.name, fnt1, b2, getX(fWindow.position.X) + 30, getY(fWindow.position.Y) - 8, sfmt);
                        }; break;
                    case 4:
                        {
                            float l = profile.getMax(fWindow);
                            drawMinMax(g, l);
                            g.DrawString("Max = " + l, fnt, myBrush, getX(fWindow.position.X) + 50, getY(fWindow.position.Y) + 10, sfmt);
                            g.DrawString(fWindow.name, fnt1, b2, getX(fWindow.position.X) + 30, getY(fWindow.position.Y) - 8, sfmt);
                        }; break;
                    case 5:
                        {
                            // Code 5 computes the profile's derivation and finds the points with
                            // the highest and lowest Y whose X lies inside the window.
                            Core.Structure.Point2D p0 = new Core.Structure.Point2D(0, 0, 0);
                            Core.Structure.Point2D p3 = new Core.Structure.Point2D(0, 0, 0);
                            // Sentinel Y values make the first point in range replace both. If no
                            // point is in range, both keep X 0, so Size comes out as 0.
                            p0.Y = float.MinValue;
                            p3.Y = float.MaxValue;
                            this.profile.derivation();
                            foreach (Core.Structure.Point2D p2 in this.profile.derivationLine)
                            {
                                if (p2.X >= fWindow.position.X && p2.X <= fWindow.position.X + fWindow.size.Width)
                                {
                                    if (p2.Y > p0.Y)
                                    {
                                        p0 = p2;
                                    }
                                    if (p2.Y < p3.Y)
                                    {
                                        p3 = p2;
                                    }
                                }
                            }
                            // The derivation line is replaced by the two extremes, listed twice,
                            // so drawDerivationLines draws both positions and labels the distance
                            // between them.
                            this.profile.derivationLine.Clear();
                            this.profile.derivationLine.Add(p3);
                            this.profile.derivationLine.Add(p0);
                            this.profile.derivationLine.Add(p3);
                            this.profile.derivationLine.Add(p0);
                            float size = Math.Max(p0.X,p3.X)-Math.Min(p0.X,p3.X); 
                            g.DrawString("Size = " + size, fnt, myBrush, getX(fWindow.position.X) + 50, getY(fWindow.position.Y) + 10, sfmt);
                            g.DrawString(fWindow.name, fnt1, b2, getX(fWindow.position.X) + 30, getY(fWindow.position.Y) - 8, sfmt);
                            this.drawDerivationLines(g);
                        }; break;
                    case 6:
                        {
                            // Code 6 keeps only the profile points inside the window rectangle,
                            // which spans downward from position.Y by its height, and searches
                            // them for the widest gap in X.
                            List<Core.Structure.Point2D> prof =new List<Core.Structure.Point2D>();
                            foreach (Core.Structure.Point2D p2 in this.profile.points)
                            {
                                if (p2.X >= fWindow.position.X && p2.X <= fWindow.position.X + fWindow.size.Width && p2.Y <= fWindow.position.Y && p2.Y>= fWindow.position.Y-fWindow.size.Height)
                                {
                                    prof.Add(p2);
                                }
                            }
                            Core.Profiles.Profile profile1 = new Core.Profiles.Profile();
                            profile1.points = prof;
                            float max = float.MinValue;
                            // The step is the subset's X span divided by its point count, which
                            // samples about once per point.
                            for (float x = profile1.getMinX(); x < profile1.getMaxX(); x += profile1.getSizeX() / profile1.points.Count)
                            {
                                Core.Structure.Point2D next = profile1.NextPoint(x);
                                Core.Structure.Point2D prev = profile1.PreviousPoint(x);
                                float d = next.X - prev.X;
                                // A gap counts only if both neighbours have nonzero, distinct X.
                                // The widest gap found so far replaces the profile's derivation
                                // line.
                                if (next.X != 0 && prev.X != 0 && next.X != prev.X && d > max)
                                {
                                    max = d;
                                    this.profile.derivationLine = new Core.Structure.Line2DP();
                                    this.profile.derivationLine.Add(next);
                                    this.profile.derivationLine.Add(prev);
                                    this.profile.derivationLine.Add(next);
                                    this.profile.derivationLine.Add(prev);
                                }
                            }
                            this.drawDerivationLines(g);
                            float size = max;
                            g.DrawString("Size = " + size, fnt, myBrush, getX(fWindow.position.X) + 50, getY(fWindow.position.Y) + 10, sfmt);
                            g.DrawString(fWindow.name, fnt1, b2, getX(fWindow.position.X) + 30, getY(fWindow.position.Y) - 8, sfmt);
                        }; break;
                    // Windows with any other code, including the 0 given by createNewWindow, show
                    // only their name.
                    default:
                            g.DrawString(fWindow.name, fnt1, b2, getX(fWindow.position.X) + 30, getY(fWindow.position.Y) - 8, sfmt);
                        break;
                }
            }
            p1.Dispose(); b1.Dispose(); myBrush.Dispose(); sfmt.Dispose(); fnt.Dispose(); fnt1.Dispose();
            p11.Dispose(); b2.Dispose(); p12.Dispose();
        }
        /// <summary>
        /// Draws each anchor as a ring with a centre dot and a cross sized by the anchor's size in
        /// profile units.
        /// </summary>
        protected void drawAnchors(System.Drawing.Graphics g)
        {
            if (this.fAnchors == null) return;
            if (this.fAnchors.Count < 1) return;

            SolidBrush b1 = new SolidBrush(Color.YellowGreen);
            Pen p1 = new Pen(b1);
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(255, 0, 0, 255), Color.FromArgb(130, 255, 0, 0), LinearGradientMode.Vertical);
            StringFormat sfmt = new StringFormat();
            sfmt.Alignment = StringAlignment.Center;
            sfmt.LineAlignment = StringAlignment.Center;
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 6, FontStyle.Bold);
            Pen p12 = new Pen(Color.DarkGray, 0.5f);
            foreach (Core.Profiles.FAnchor a in fAnchors)
            {
                SizeF s = new SizeF(0, 0);
                int functionCode = a.functionCode;
                // Code 1 moves the whole profile so that its maximum point near the anchor lands
                // on the anchor's attach point, then moves the anchor to that point. Because this
                // changes the profile, OnPaint calls this method before drawing the profile.
                if (functionCode == 1)
                {
                    PointF maxPoint = profile.getMaxPoint(a);
                    profile.move(a.attach.X - maxPoint.X, a.attach.Y - maxPoint.Y);
                    maxPoint = profile.getMaxPoint(a);
                    a.position.X = maxPoint.X;
                    a.position.Y = maxPoint.Y;
                }
                // s stays (0,0), so the marks sit exactly at the anchor position.
                g.DrawEllipse(p1, getX(a.position.X - s.Width) - 3, getY(a.position.Y - s.Height) - 3, 6, 6);
                g.DrawEllipse(p1, getX(a.position.X - s.Width) - 1, getY(a.position.Y - s.Height) - 1, 2, 2);
                g.DrawLine(p1, getX(a.position.X - s.Width - a.size.Width / 2), getY(a.position.Y - s.Height), getX(a.position.X - s.Width + a.size.Width / 2), getY(a.position.Y - s.Height));
                g.DrawLine(p1, getX(a.position.X - s.Width), getY(a.position.Y - s.Height + a.size.Height / 2), getX(a.position.X - s.Width), getY(a.position.Y - s.Height - a.size.Height / 2));
            }
        }
        /// <summary>
        /// Draws each size rectangle. Type 2 measures the profile height inside it, stores the
        /// value on the item and prints it at the rectangle's corner.
        /// </summary>
        protected void drawSizes(System.Drawing.Graphics g)
        {
            if (this.fSizes == null) return;
            if (this.fSizes.Count < 1) return;
            SolidBrush b1 = new SolidBrush(Color.Green);
            Pen p1 = new Pen(b1);
            RectangleF rect1 = g.ClipBounds;
            System.Drawing.Drawing2D.LinearGradientBrush myBrush = new LinearGradientBrush(rect1, Color.FromArgb(255, 0, 0, 255), Color.FromArgb(130, 255, 0, 0), LinearGradientMode.Vertical);
            StringFormat sfmt = new StringFormat();
            sfmt.Alignment = StringAlignment.Center;
            sfmt.LineAlignment = StringAlignment.Center;
            System.Drawing.Font fnt = new System.Drawing.Font("Arial", 6, FontStyle.Bold);
            Pen p12 = new Pen(Color.DarkGray, 0.5f);
            foreach (Core.Profiles.FSize a in this.fSizes)
            {
                g.DrawRectangle(p1, getX(a.position.X), getY(a.position.Y),
                    a.size.Width * zoomFactor, a.size.Height * zoomFactor);
                int functionCode = a.sType;
                switch (functionCode)
                {
                    case 2:
                        {
                            a.Height = profile.getHeight(a.size, a.position);
                            g.DrawString("" + a.Height.ToString("0.00"), fnt, myBrush, getX(a.position.X) + 2,
                                getY(a.position.Y) + 4, sfmt);
                        } break;
                    case 1:break;
                }
            }
        }
        /// <summary>
        /// Draws light gray grid lines every dim units, covering the same X span as the ruler and
        /// ±(sizeY + 3·dim) in Y.
        /// </summary>
        protected void drawGrid(System.Drawing.Graphics g)
        {
            if (dim == 0) return;
            Pen p1 = new Pen(Color.FromArgb(240, 240, 240), 0.5f);
            for (int i = 0; i < minPointX + sizeX + dim*3; i += dim)
            {
                g.DrawLine(p1, getX(i), 0, getX(i), this.Height);
            }
            for (int i = -dim; i > minPointX - sizeX - dim*3; i -= dim)
            {
                g.DrawLine(p1, getX(i), 0, getX(i), this.Height);
            }
            for (int i = 0; i < sizeY + dim*3; i += dim)
            {
                g.DrawLine(p1, 0, getY(i), this.Width, getY(i));
            }
            for (int i = -dim; i > -sizeY - dim*3; i -= dim)
            {
                g.DrawLine(p1, 0, getY(i), this.Width, getY(i));
            }
            p1.Dispose();
        }
        /// <summary>
        /// Repeats setSize with the current values, so the fitting zoom follows the new control
        /// size unless zoom or size is locked.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            setSize(sizeX, sizeY, minPointX);
            Invalidate();
            
        }
        /// <summary>
        /// Draws the layers from back to front. Any exception thrown by a layer is caught and
        /// ignored, so the layers after it are skipped for that paint only.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            try
            {
                this.drawRulers(pe.Graphics);
                this.drawGrid(pe.Graphics);
                // Anchors go before the profile because anchor code 1 moves the profile points.
                this.drawAnchors(pe.Graphics);
                if(this.masterProfile !=null)this.drawMasterProfile(pe.Graphics);
                this.drawProfile(pe.Graphics);
                if (this.bendDraw)
                {
                    this.drawBends(pe.Graphics);
                }
                // The plateau view takes the place of the plain window pass; the bend and triple
                // views are drawn on top of it.
                if (pletauDraw)
                {
                    drawPletau(pe.Graphics);
                }
                else
                {
                    this.drawWindows(pe.Graphics);
                }
                if (tripleDraw)
                {
                    drawTriple(pe.Graphics);
                }
                this.drawf650Windows(pe.Graphics);
                this.drawSizes(pe.Graphics);
                if (replika != null) drawReplika(pe.Graphics);
                // The selection rectangle is only visible while a window drag armed by
                // startDrawWindow is in progress.
                if (this.DrawSelCursor)
                {
                    this.drawSelCursor(pe.Graphics);
                }
                if (this.zones != null) this.drawZones(pe.Graphics);
                if (this.zones2 != null) this.drawZones2(pe.Graphics);

            }
            catch (Exception)
            {

            }
        }
        public void setReplika(MasterReplika mreplika)
        {
            this.replika = mreplika;
        }
        public void setf650Windows(List<Core.Profiles.F650Window> mreplika)
        {
            this.f650Windows = mreplika;
        }
        /// <summary>
        /// Records the press position. A left press also turns on the selection rectangle when
        /// drawing is armed; a right press sets the pan anchor. Nothing happens without a profile.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.profile == null) return;
            if (e.Button == MouseButtons.Left)
            {
                if (drawingType > 0)
                {
                    this.DrawSelCursor = true;
                }
                p1.X = e.X;
                p1.Y = e.Y;
                return;

            }
            else
            {
                if (e.Button == MouseButtons.Right)
                {
                    p1.X = e.X;
                    p1.Y = e.Y;
                    return;
                }
            }

        }
        /// <summary>
        /// A right release just repaints after panning. A left release in drawing mode creates the
        /// window, clears both corners and disarms drawing.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.profile == null) return;
            if (e.Button == MouseButtons.Right)
            {
                this.Invalidate();
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                if (drawingType > 0)
                {
                    // createNewWindow reads p1 and p2, so it has to run before they are reset to
                    // 0.
                    createNewWindow();
                    p1.X = 0;
                    p1.Y = 0;
                    p2.X = 0;
                    p2.Y = 0;
                    this.DrawSelCursor = false;
                    this.Invalidate();
                    this.drawingType = 0;

                
                }
            }

        }
        public event WindowCreate WindowCreated;
        /// <summary>
        /// Converts the dragged corners to profile units and builds a window whose position is the
        /// top-left corner and whose size is the absolute difference. The window is only reported
        /// through WindowCreated; it is not added to fWindows here.
        /// </summary>
        public void createNewWindow()
        {
            Core.Structure.Point2D pp1 =getPointFromMousePosition(p1.X, p1.Y);
            Core.Structure.Point2D pp2 = getPointFromMousePosition(p2.X, p2.Y);

            Core.Profiles.FWindow fW =new Core.Profiles.FWindow();
            // Minimum X and maximum Y form the top-left corner in profile space, whatever the drag
            // direction.
            fW.position.X = Math.Min(pp1.X, pp2.X);
            fW.position.Y = Math.Max(pp1.Y, pp2.Y);
            fW.size.Width = Math.Abs(pp1.X - pp2.X);
            fW.size.Height = Math.Abs(pp1.Y - pp2.Y);
            fW.functionCode = 0;
            if (WindowCreated != null)
            {
                WindowCreated(fW, new EventArgs());
            }

            
        }
        /// <summary>
        /// Builds an anchor from the current drag corners, centres its position in the dragged
        /// rectangle and appends it to fAnchors, so setAnchorsList must have been called first.
        /// </summary>
        public void createNewAnchor()
        {
            Core.Structure.Point2D pp1 = getPointFromMousePosition(p1.X, p1.Y);
            Core.Structure.Point2D pp2 = getPointFromMousePosition(p2.X, p2.Y);

            Core.Profiles.FAnchor fA = new Core.Profiles.FAnchor();
            fA.position.X = Math.Min(pp1.X, pp2.X);
            fA.position.Y = Math.Max(pp1.Y, pp2.Y);
            fA.size.Width = Math.Abs(pp1.X - pp2.X);
            fA.size.Height = Math.Abs(pp1.Y - pp2.Y);
            // Example: corners (0,10) and (4,2) give size 4×8 and a centre position of (2,6).
            fA.position.X += (fA.size.Width / 2);
            fA.position.Y -= (fA.size.Height / 2);
            
            fAnchors.Add(fA);
        }
        /// <summary>
        /// Builds a size rectangle from the current drag corners, with its top-left position and
        /// absolute size, and appends it to fSizes, which has to be set beforehand.
        /// </summary>
        public void createNewSize()
        {
            Core.Structure.Point2D pp1 = getPointFromMousePosition(p1.X, p1.Y);
            Core.Structure.Point2D pp2 = getPointFromMousePosition(p2.X, p2.Y);

            Core.Profiles.FSize fS = new Core.Profiles.FSize();
            fS.position.X = Math.Min(pp1.X, pp2.X);
            fS.position.Y = Math.Max(pp1.Y, pp2.Y);
            fS.size.Width = Math.Abs(pp1.X - pp2.X);
            fS.size.Height = Math.Abs(pp1.Y - pp2.Y);

            fSizes.Add(fS);
        }

        /// <summary>
        /// Inverse of getX and getY: turns a pixel position into profile coordinates using the
        /// current zoom, pan, extent and origin.
        /// </summary>
        protected Core.Structure.Point2D getPointFromMousePosition(float x, float y)
        {
            Core.Structure.Point2D point=new Core.Structure.Point2D((x + minX) / zoomFactor,(sizeY - minY - y) / zoomFactor,0);
            // The first estimate is overwritten. Example: with the getX values of Width 600, sizeX
            // 200, zoom 2, minX 10, pixel 200 gives (200 - 100 + 20)/2 = 60.
            point.X = (x + zero.X - ((this.Width - sizeX * zoomFactor) / 2) + minX * zoomFactor) / zoomFactor;
            point.Y = -(y + zero.Y + (this.Height - sizeY * 2 * zoomFactor) / 2 - this.Height - minY * zoomFactor + sizeY * zoomFactor / 2) / zoomFactor; 
            return point;
        }
        /// <summary>
        /// Draws the drag rectangle in control pixels, normalised so any drag direction gives a
        /// positive width and height.
        /// </summary>
        protected void drawSelCursor(System.Drawing.Graphics g)
        {
            SolidBrush b1 = new SolidBrush(Color.LightGreen);
            Pen pen = new Pen(b1);

            g.DrawRectangle(pen, Math.Min(Math.Abs(p2.X), Math.Abs(p1.X)), Math.Min(Math.Abs(p2.Y), Math.Abs(p1.Y)), Math.Max(Math.Abs(p2.X), Math.Abs(p1.X)) - Math.Min(Math.Abs(p2.X), Math.Abs(p1.X)), Math.Max(Math.Abs(p2.Y), Math.Abs(p1.Y)) - Math.Min(Math.Abs(p2.Y), Math.Abs(p1.Y)));
        }

        /// <summary>
        /// A right drag pans the view, and a left drag moves the second corner of the selection.
        /// Both repaint right away.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.profile == null) return;
            if (e.Button == MouseButtons.Right)
            {
                // Moving the mouse 10 pixels to the right lowers zero.X by 10, which raises every
                // getX by 10, so the plot follows the pointer. Updating p1 makes each move
                // relative to the previous one.
                zero.X -= e.X - p1.X;
                zero.Y -= e.Y - p1.Y;
                p1.X = e.X;
                p1.Y = e.Y;
                this.Invalidate();
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                p2.X = e.X;
                p2.Y = e.Y;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Disposes the designer container created in InitializeComponent before the base control
        /// is released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
