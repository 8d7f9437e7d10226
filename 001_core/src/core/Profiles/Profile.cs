/*
 * Keeps a series of 2D points, mirrors it into a ZedGraph PointPairList for plotting, and runs
 * analysis over it: interpolation, sliding-window differences, peak marking, and line, circle and
 * angle fits inside rectangular windows. Points enter one at a time through AddPoint,
 * AddPointRange or InsertPoint, which keep `list`, `minPoint` and `maxPoint` in step and raise
 * profileUpdated, or in bulk through the Load and LoadTxt readers. Many analysis methods first
 * call shrink, which removes points that have a negative-infinity coordinate. SaveSpecial appends
 * to the fixed file "temporary.profile", which PrepareSave truncates and LoadSpecial reads back,
 * so PrepareSave belongs before a run of SaveSpecial calls. Window methods take X in [position.X,
 * position.X + Width] and Y in [position.Y - Height, position.Y], so position is the top-left
 * corner with Y growing upward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using System.Runtime.CompilerServices;
using Core.Structure;
using Line = Core.Structure.Line;

namespace Core.Profiles
{
    /// <summary>
    /// Derived profiles share Point2D objects with this one: getProfile and getPoints return new
    /// containers holding the same instances, so move, smooth or normalising through them changes
    /// this profile too. Only AddPoint, AddPointRange, InsertPoint, setCapacity, invertZ, Clear and
    /// the loaders keep `list` and the extremes in step with `points`. The other mutators change
    /// `points` alone.
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// One raw reading as consumed by AddPointRange, which reads only wMeasure and scales it by
        /// mul/div before averaging.
        /// </summary>
        public struct RF60x_STREAM_VALUE
        {
            public short  wMeasure;
            public byte  bStatus; 
        }

        /// <summary>
        /// Handlers get a new EventArgs each time AddPoint, AddPointRange or InsertPoint finishes
        /// changing the series.
        /// </summary>
        public delegate void ProfileUpdated(EventArgs e);

        public string interpolationType = "Linear";
        public string profileType = "Points";
        public string error = "No error";
        
        /// <summary>
        /// Backing delegate for profileUpdated. The add and remove accessors are marked
        /// Synchronized, so they lock on this instance. The raising methods only test the delegate
        /// for null and then invoke it.
        /// </summary>
        private ProfileUpdated profileUpdatedHandlers;

        public string name
        {
            get;
            set;
        }

        /// <summary>
        /// Toggled by setCyclic.
        /// </summary>
        public bool cyclic;
        /// <summary>
        /// The sample series. A point whose X or Y is float.NegativeInfinity marks a gap: shrink
        /// deletes such points, and the window, fit and extreme methods skip them. getYValueForX
        /// instead skips points lying exactly at (0, 0).
        /// </summary>
        public List<Structure.Point2D> points;
        /// <summary>
        /// Output of derivation and secondDerivation, thinned to peaks by twinPeaks, and replaced
        /// by a two-point baseline in checkMaxMin.
        /// </summary>
        public Line2DP derivationLine;

        /// <summary>
        /// AddPoint and AddPointRange start dropping the oldest point once Count exceeds this
        /// value, so the series settles at capacity + 1 points. The default uint.MaxValue is above
        /// any int count, so nothing is trimmed. The loaders reuse it as a running count of lines
        /// or records. After a load it equals that count, which then caps later streaming.
        /// </summary>
        public uint capacity = 0xFFFFFFFF;
        /// <summary>
        /// Index of the first point SaveSpecial has not yet appended to the temporary file; reset
        /// to 0 by PrepareSave.
        /// </summary>
        private int specSavePos;

        /// <summary>
        /// Running extremes, seeded so the first added point replaces them. After AddPoint they
        /// refer to the actual Point2D objects in `points`, so later edits to those points change
        /// them as well.
        /// </summary>
        public Point2D minPoint = new Point2D(0f, float.MaxValue, 0f);
        public Point2D maxPoint = new Point2D(0f, -float.MaxValue, 0f);
       
        /// <summary>
        /// Plot copy of the series, index-aligned with `points` as long as only the adding,
        /// trimming, loading and invertZ paths touch it. setCapacity and the trimming branches
        /// remove from both lists at index 0 together.
        /// </summary>
        public PointPairList list = new PointPairList();

        /// <summary>
        /// Starts with an empty series, no selection and the default capacity, so nothing is
        /// trimmed until capacity is lowered.
        /// </summary>
        public Profile()
        {
            this.points = new List<Point2D>();
            this.isSelected = false;
        }

        public bool isSelected
        {
            get;
            set;
        }
         
        public EventArgs e;
        #region public event ProfileUpdated profileUpdated

        /// <summary>
        /// Raised by AddPoint, AddPointRange and InsertPoint, and so also by the text loaders that
        /// go through AddPoint. The binary loaders and the other edits do not raise it.
        /// </summary>
        public event ProfileUpdated profileUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.profileUpdatedHandlers += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.profileUpdatedHandlers -= value;
            }
        }
        #endregion

        /// <summary>
        /// Mirrors each X across the range, X' = maxX - X. With maxX 10, X 2 becomes 8 and X 10
        /// becomes 0. Y, `list` and the extremes are unchanged.
        /// </summary>
        public void inverse()
        {
            // Read once before the loop, because the loop rewrites X and getMaxX would give a
            // different value partway through.
            float maxX = this.getMaxX();
            for (int i = 0; i < points.Count; i++)
            {
                points[i].X = maxX - points[i].X;
            }
        }

        /// <summary>
        /// Replaces this series with the point-wise mean of the given profiles. An empty argument
        /// list leaves the profile untouched.
        /// </summary>
        public void LoadAverage(List<Profile> pr)
        {
            if (pr.Count < 1)
                return;
            List<Point2D> average = new List<Point2D>();
            // pr[0] supplies the X grid and its own Y directly; every other profile is sampled at
            // those X through getYValueForX, so their X positions need not match. Example: pr[0]
            // has (5, 2) and pr[1] interpolates 4 at X = 5, giving (5, 3). zFactor is copied from
            // pr[0].
            for (int i = 0; i < pr[0].points.Count; i++)
            {
                float sum = pr[0].points[i].Y;
                for (int j = 1; j < pr.Count; j++)
                {
                    sum += pr[j].getYValueForX(pr[0].points[i].X);
                }
                average.Add(new Point2D(pr[0].points[i].X, sum / pr.Count, pr[0].points[i].zFactor));
            }

            // The average is built in a separate list before `points` is cleared, so this profile
            // may itself be one of pr. `list` and the extremes are not refreshed.
            this.points.Clear();
            for (int i = 0; i < average.Count; i++)
            {
                this.points.Add(average[i]);
            }
        }

        /// <summary>
        /// Deletes every non-null point whose Y is at most 0.000101, including zero and negative
        /// values. Null entries stay in place, and only `points` changes.
        /// </summary>
        public void removeNulls()
        {
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i] != null && points[i].Y <= 0.000101f)
                {
                    points.RemoveAt(i);
                    // Steps back so the element that shifted into slot i is tested too.
                    i--;
                }
            }
        }

        public void setCyclic()
        {
            this.cyclic = !(this.cyclic);
        }

        public void SortByX()
        {
        }

        /// <summary>
        /// Interpolates Y at xVal from the point nearest in X and one neighbour by index, so the
        /// neighbour choice assumes `points` ascends in X. Points exactly at (0, 0) are ignored in
        /// the nearest search.
        /// </summary>
        public float getYValueForX(float xVal)
        {
            float yOut = 0;
            float y1 = 0,
                y2 = 0,
                x1 = 0,
                x2 = 0;

            // Any exception inside, for example from a null entry, is swallowed, and the method
            // returns whatever yOut holds at that moment, normally 0.
            try
            {
                // An xVal of exactly 0 always gives 0, whatever the data holds there.
                if (xVal == 0f)
                    return 0f;

                x1 = -0f;
                y1 = -0f;

                x2 = -0f;
                y2 = -0f;

                // minDelatX starts as a sentinel and then holds the signed offset xVal - X of the
                // nearest point, so a positive value means the nearest point lies left of xVal.
                float minDelatX = 989899f;
                int forX = 0;
                
                try
                {
                    for (int i = 0; i < points.Count; i++)
                    {
                        if (points[i].X != 0f || points[i].Y != 0f)
                        {
                            float dx = xVal - points[i].X;
                            if (dx < 0) dx *= -1;
                            // The strict comparison keeps the earliest index when two points are
                            // equally near.
                            if (Math.Abs(minDelatX) > dx)
                            {
                                minDelatX = xVal - points[i].X;
                                forX = i;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                }
                // Still at the sentinel with index 0 means no usable point was found, so the
                // result is 0.
                if (forX == 0 && minDelatX == 989899f)
                    return yOut;


                // When the nearest point has index 0 or 1023, its Y is returned as is, with no
                // interpolation.
                if (forX == 0 || forX == 1023)
                    return points[forX].Y;

                // Nearest point is left of xVal, so it becomes the left end and the next index the
                // right end. At the last index both ends are the same point.
                if (minDelatX > 0)
                {
                    x1 = points[forX].X;
                    y1 = points[forX].Y;

                    if (forX + 1 >= points.Count)
                    {
                        x2 = points[forX].X;
                        y2 = points[forX].Y;
                    }
                    else
                    {
                        x2 = points[forX + 1].X;
                        y2 = points[forX + 1].Y;
                    }
                }

                // Nearest point is right of or exactly at xVal, so it becomes the right end and
                // the previous index the left end.
                if (minDelatX <= 0)
                {
                    // forX is at least 1 here; at forX 1 index 0 is not used, so x1 equals x2, and
                    // the equal-Y or averaging branch below decides the result.
                    if (forX - 1 <= 0)
                    {
                        x1 = points[forX].X;
                        y1 = points[forX].Y;
                    }
                    else
                    {
                        x1 = points[forX - 1].X;
                        y1 = points[forX - 1].Y;
                    }
                    x2 = points[forX].X;
                    y2 = points[forX].Y;
                }

                // If the left end is a (0, 0) point, the scan runs from forX down to index 0 and
                // keeps overwriting, so it ends on the lowest-index point with nonzero X.
                if (x1 == 0f && y1 == 0f)
                {
                    for (int i = forX; i >= 0; i--)
                    {
                        if (i < points.Count)
                        {
                            try
                            {
                                if (points[i].X != 0f)
                                {
                                    x1 = points[i].X;
                                    y1 = points[i].Y;
                                }
                            }
                            catch (Exception e)
                            {
                            }
                        }
                    }
                }
                // No usable left end at all gives negative zero.
                if (x1 == 0f && y1 == 0f)
                {
                    return -0f;
                }

                // The same fallback for the right end scans from forX up to index 1023, bounded by
                // Count, and ends on the highest-index point with nonzero X.
                if (x2 == 0f && y2 == 0f)
                {
                    try
                    {
                        for (int i = forX; i < 1024; i++)
                        {
                            if (i < points.Count)
                            {
                                if (points[i].X != 0f)
                                {
                                    x2 = points[i].X;
                                    y2 = points[i].Y;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                if (x2 == 0f && y2 == 0f)
                {
                    return -0f;
                }
                
                // A flat segment returns y1, which also avoids dividing by a tiny x2 - x1.
                if (Math.Abs(y2 - y1) < 0.000001f)
                {
                    return y1;
                }

                // Also catches x2 < x1, which happens when the points are not ascending, and the
                // x1 == x2 cases above; the mean of the two Y values is returned.
                if ((x2 - x1) < 0.000001f)
                {
                    return ((y2 + y1) / 2);
                }

                // Straight-line interpolation. Example: (2, 10) and (4, 20) at xVal 3 give (3 - 2)
                // / 2 * 10 + 10 = 15.
                yOut = ((xVal - x1) / (x2 - x1) * (y2 - y1) + y1);
            }
            catch (Exception e)
            {
            }
            return yOut;
        }

        /// <summary>
        /// Sets the trimming limit and immediately drops the oldest points from both `points` and
        /// `list` until at most cap remain. Example: 10 points with cap 6 removes the first 4. The
        /// event is not raised.
        /// </summary>
        public void setCapacity(uint cap)
        {
            capacity = cap;
            // The removal loop runs under a lock on the points list object.
            lock (points)
            {
                while (points.Count > cap)
                {
                    points.RemoveAt(0);
                    list.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Folds cnt raw readings into one new point whose Y is their mean after scaling, then
        /// stores it with the same capacity handling as AddPoint and raises profileUpdated.
        /// </summary>
        public void AddPointRange(uint cnt, RF60x_STREAM_VALUE[] values, float mul, float div)
        {
            bool addMin = true;
            float average = 0;
            
            // Each reading becomes wMeasure * mul / div. Example: readings 100 and 200 with mul 1
            // and div 10 average to 15. With cnt 0 the float division 0 / 0 makes the average NaN.
            for (int j = 0; j < cnt; j++)
                average += (((float)values[j].wMeasure) * mul) / div;
            average /= cnt;
            
            Point2D p = null;
            // X continues the series as last X + 1 once two or more points exist; otherwise X is
            // the current count, 0 or 1.
            if (this.points.Count > 1)
                p = new Point2D((this.points[this.points.Count - 1]).X + 1, average, 0);
            else
                p = new Point2D(this.points.Count, average, 0);

            // Over capacity: the new point is appended and exactly one oldest point is removed
            // from both lists, so the length stays the same.
            if (points.Count > capacity)
            {
                p.X =  points[points.Count - 1].X + 1;
                points.Add(p);
                list.Add(p.X, p.Y);
                if (p.Y > maxPoint.Y)
                    maxPoint = p;
                if (p.Y < minPoint.Y)
                    minPoint = p;

                // addMin only records whether one of the branches already removed the oldest
                // point, so exactly one removal happens in every case. If the removed point's Y
                // matched the stored max or min, that extreme's Y is recomputed from the remaining
                // points.
                addMin = true;
                if (points[0].Y == maxPoint.Y)
                {
                    points.RemoveAt(0);
                    list.RemoveAt(0);

                    maxPoint.Y = getMaxY();
                    addMin = false;
                }
                else if (points[0].Y == minPoint.Y)
                {
                    points.RemoveAt(0);
                    list.RemoveAt(0);
                    minPoint.Y = getMinY();
                    addMin = false;
                }
                if (addMin)
                {
                    points.RemoveAt(0);
                    list.RemoveAt(0);
                }
            }
            else
            {
                points.Add(p);
                if (p.Y < minPoint.Y)
                    minPoint = p;
                if (p.Y > maxPoint.Y)
                    maxPoint = p;
                list.Add(p.X, p.Y);
            }
            if (profileUpdatedHandlers != null)
                profileUpdatedHandlers(new System.EventArgs());
        }

        /// <summary>
        /// Returns the point with the smallest strictly positive X - fw, that is the first point to
        /// the right of fw. Example: X 1, 3, 5 with fw 3 gives 5, because 3 itself has difference
        /// 0. If none exists, a new (0, 0, 0) point is returned.
        /// </summary>
        public Point2D NextPoint(float fw)
        {
            float nearnest = float.MaxValue;
            Point2D nn = new Point2D(0, 0, 0);
            foreach (Point2D p in points)
            {
                if (p.X - fw < nearnest && p.X - fw > 0)
                {
                    nearnest = p.X - fw;
                    nn = p;
                }
            }
            return nn;
        }

        /// <summary>
        /// Mirror of NextPoint: returns the nearest point strictly left of fw, or a new (0, 0, 0)
        /// point when none exists.
        /// </summary>
        public Point2D PreviousPoint(float fw)
        {
            float nearnest = float.MaxValue;
            Point2D nn = new Point2D(0, 0, 0);
            foreach (Point2D p in points)
            {
                if (fw - p.X < nearnest && fw - p.X > 0)
                {
                    nearnest = fw - p.X;
                    nn = p;
                }
            }
            return nn;
        }

        /// <summary>
        /// X distance between the nearest points strictly on either side of fw. Example: X 1, 3, 5
        /// with fw 3 gives 5 - 1 = 4. A side with no point counts as X 0, so fw 0.5 over the same
        /// data gives 1 - 0 = 1.
        /// </summary>
        public float getPointerSizePoints(float fw)
        {
            float nearnest = float.MaxValue;
            float nearnest2 = float.MaxValue;
            Point2D Prev = new Point2D(0, 0, 0);
            Point2D Next = new Point2D(0, 0, 0);
            foreach (Point2D p in points)
            {
                if (fw - p.X < nearnest && fw - p.X > 0)
                {
                    nearnest = fw - p.X;
                    Prev = p;
                }
            }
            foreach (Point2D p in points)
            {
                if (p.X - fw < nearnest2 && p.X - fw > 0)
                {
                    nearnest2 = p.X - fw;
                    Next = p;
                }
            }
            return Next.X - Prev.X;
        }

        /// <summary>
        /// Prepends the point to both lists and updates the extremes without any capacity check,
        /// then raises profileUpdated.
        /// </summary>
        public void InsertPoint(Point2D p)
        {
            points.Insert(0, p);
            if (p.Y < minPoint.Y)
                minPoint = p;
            if (p.Y > maxPoint.Y)
                maxPoint = p;
            list.Insert(0, p.X, p.Y);
            if (profileUpdatedHandlers != null)
                profileUpdatedHandlers(new System.EventArgs());
        }

        /// <summary>
        /// Appends p and keeps `list` and the extremes in step. Example with capacity 3: the first
        /// four calls take the plain path, and each later call appends and drops the oldest, so 4
        /// points (capacity + 1) stay.
        /// </summary>
        public void AddPoint(Point2D p)
        {
            bool addMin = true;

            if (points.Count > capacity)
            {
                // In the trimming path the caller's X is replaced by last X + 1, so streamed
                // points stay evenly spaced.
                p.X = points[points.Count - 1].X + 1;
                points.Add(p);
                list.Add(p.X, p.Y);
                if (p.Y > maxPoint.Y)
                    maxPoint = p;
                if (p.Y < minPoint.Y)
                    minPoint = p;

                addMin = true;
                // The oldest point is compared with the extremes by Y value. When it matches, the
                // extreme's Y is recomputed over the remaining points.
                if (points[0].Y == maxPoint.Y)
                {
                    points.RemoveAt(0);
                    list.RemoveAt(0);
                   
                    maxPoint.Y = getMaxY();
                    addMin = false;
                }
                else if (points[0].Y == minPoint.Y)
                {
                    points.RemoveAt(0);
                    list.RemoveAt(0);
                    minPoint.Y = getMinY();
                    addMin = false;
                }
                if (addMin)
                {
                    points.RemoveAt(0);
                    list.RemoveAt(0);
                }
            }
            else
            {
                points.Add(p);
                if (p.Y < minPoint.Y)
                    minPoint = p;
                if (p.Y > maxPoint.Y)
                    maxPoint = p;
                list.Add(p.X, p.Y);
            }
            if (profileUpdatedHandlers != null)
                profileUpdatedHandlers(new System.EventArgs());
        }

        /// <summary>
        /// Reads a text file as one Y value per non-blank line, with X running 0, 1, 2 and so on. A
        /// missing file returns with no change. The series is not cleared first. If points already
        /// exist, Count exceeds the counter until it catches up, and AddPoint takes its trimming
        /// path for those lines.
        /// </summary>
        public void LoadTxt(string file)
        {
            if (!File.Exists(file))
                return;

            List<string> lines = new List<string>();
            // Read errors are swallowed, so whatever lines were read before the error are still
            // parsed.
            try
            {
                using (StreamReader read = new StreamReader(file))
                {
                    string line;
                    while ((line = read.ReadLine()) != null)
                        lines.Add(line);
                }
            }
            catch (Exception e)
            {
            }
            // Used here as the line counter and X value, which also keeps AddPoint on its plain
            // path when the series starts empty.
            capacity = 0;
            foreach (string lin in lines)
            {
                // Commas become dots, and dots then become the current culture's separator, so
                // "3,5" and "3.5" both parse as 3.5 in any culture.
                string line = lin.Replace(",", ".").Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                if (line.Trim().Length == 0)
                    continue;
                // Takes the text after the first tab. Example: "12\t3,5" gives 3.5. With no tab,
                // IndexOf returns -1 and the whole line is parsed. Text that does not parse throws
                // out of the method, leaving the lines before it loaded.
                float y = float.Parse(line.Substring(line.IndexOf('\t') + 1, line.Length - line.IndexOf('\t') - 1));

                AddPoint(new Point2D(capacity, y, 0));
                capacity++;
            }
        }

        /// <summary>
        /// Like LoadTxt, but X = index * mul2 and Y = value * mul / 16384. Example: line index 2
        /// with mul2 0.5 gives X 1, and value 8192 with mul 2 gives Y 1.
        /// </summary>
        public void LoadTxt2(string file, float mul, float mul2)
        {
            if (!File.Exists(file))
                return;

            List<string> lines = new List<string>();
            try
            {
                using (StreamReader read = new StreamReader(file))
                {
                    string line;
                    while ((line = read.ReadLine()) != null)
                        lines.Add(line);
                }
            }
            catch (Exception e)
            {
            }
            capacity = 0;
            foreach (string lin in lines)
            {
                string line = lin.Replace(",", ".").Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                if (line.Trim().Length == 0)
                    continue;
                float y = float.Parse(line.Substring(line.IndexOf('\t') + 1, line.Length - line.IndexOf('\t') - 1));

                AddPoint(new Point2D(((float)capacity)*mul2, y*mul / 16384, 0));
                capacity++;
            }
        }

        /// <summary>
        /// Reloads the series from "temporary.profile" as written by PrepareSave and SaveSpecial.
        /// It clears first and sets capacity to the number of records read. A missing file leaves
        /// everything untouched.
        /// </summary>
        public void LoadSpecial()
        {
            if (!File.Exists("temporary.profile"))
                return;
            Clear();
            
            // Relative path, resolved against the process's current directory, like the save side.
            BinaryReader reader = new BinaryReader(File.Open("temporary.profile", FileMode.Open));
            try
            {
                float valx = 0, valy = 0;
                this.capacity = 0;
                maxPoint.Y = float.MinValue;
                minPoint.Y = float.MaxValue;
                // CanRead stays true while the stream is open, so the loop ends only through the
                // EndOfStreamException caught below. A trailing half record is dropped.
                while (reader.BaseStream.CanRead)
                {
                    valx = reader.ReadSingle();
                    valy = reader.ReadSingle();
                    if (valy > maxPoint.Y)
                        maxPoint.Y = valy;
                    if (valy < minPoint.Y)
                        minPoint.Y = valy;

                    list.Add(valx, valy);
                    points.Add(new Point2D(valx, valy, 0));

                    capacity++;
                }
            }
            catch (EndOfStreamException e)
            {
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Lets the user pick a file and replaces the series from it. Cancelling leaves the data
        /// untouched. Choosing a missing file, or one whose suffix matches none of the branches,
        /// leaves the series cleared.
        /// </summary>
        public void Load()
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "Point Profiles|*.profile|TXT point clouds|*.txt";

            DialogResult res = open.ShowDialog();
            if (res == DialogResult.OK)
            {
                list.Clear();
                maxPoint = new Point2D(0f, float.MinValue, 0f);
                minPoint = new Point2D(0f, float.MaxValue, 0f);
                points.Clear();

                if (File.Exists(open.FileName))
                {
                    // Suffixes are matched case-insensitively, so ".TXT" works. A ".prd" name
                    // typed into the dialog is also accepted below.
                    if (open.FileName.EndsWith("txt", true, null))
                    {
                        List<string> lines = new List<string>();
                        try
                        {
                            using (StreamReader read = new StreamReader(open.FileName))
                            {
                                string line;
                                while ((line = read.ReadLine()) != null)
                                    lines.Add(line);
                            }
                        }
                        catch (Exception e)
                        {
                        }
                        capacity = 0;

                        foreach (string lin in lines)
                        {
                            string line = lin.Replace(",", ".").Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                            // Only lines with a tab are used: X is the text before the first tab
                            // and Y the text after it, after the same comma and dot handling as
                            // LoadTxt.
                            if (line.IndexOf('\t') < 0)
                                continue;

                            float x = float.Parse(line.Substring(0, line.IndexOf('\t')));
                            float y = float.Parse(line.Substring(line.IndexOf('\t') + 1, line.Length - line.IndexOf('\t') - 1));

                            // Rows whose X is -34 or whose Y is -40 are not added, but they still
                            // advance capacity, so capacity can exceed the point count.
                            if (x != -34 && y != -40)
                                AddPoint(new Point2D(x, y, 0));

                            capacity++;
                        }
                    }
                    else if (open.FileName.EndsWith("profile", true, null))
                    {
                        // Binary layout: consecutive pairs of little-endian 32-bit floats, X then
                        // Y, matching what Save writes for ".profile".
                        BinaryReader reader = new BinaryReader(File.OpenRead(open.FileName));
                        try
                        {
                            float valx = 0, valy = 0;
                            this.capacity = 0;
                            maxPoint.Y = float.MinValue;
                            minPoint.Y = float.MaxValue;
                            while (reader.BaseStream.CanRead)
                            {
                                valx = reader.ReadSingle();
                                valy = reader.ReadSingle();
                                if (valy > maxPoint.Y)
                                    maxPoint.Y = valy;
                                if (valy < minPoint.Y)
                                    minPoint.Y = valy;

                                list.Add(valx, valy);
                                points.Add(new Point2D(valx, valy, 0));

                                capacity++;
                            }
                        }
                        catch (EndOfStreamException e)
                        {
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                    else if (open.FileName.EndsWith("prd", true, null))
                    {
                        // Same record layout and reading loop as the .profile branch.
                        BinaryReader reader = new BinaryReader(File.OpenRead(open.FileName));
                        try
                        {
                            float xx = 0, yy = 0;
                            this.capacity = 0;
                            maxPoint.Y = float.MinValue;
                            minPoint.Y = float.MaxValue;
                            while (reader.BaseStream.CanRead)
                            {
                                xx = reader.ReadSingle();
                                yy = reader.ReadSingle();
                                if (yy > maxPoint.Y)
                                    maxPoint.Y = yy;
                                if (yy < minPoint.Y)
                                    minPoint.Y = yy;

                                list.Add(xx, yy);
                                points.Add(new Point2D(xx, yy, 0));

                                capacity++;
                            }
                        }
                        catch (EndOfStreamException e)
                        {
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
            }
            // The dialog is disposed on every normal exit, whether or not a file was chosen.
            open.Dispose();
        }

        /// <summary>
        /// Same loading rules as the dialog version, but for a given path. The series is always
        /// cleared first, so a missing or unrecognised file leaves it empty.
        /// </summary>
        public void Load(string profileName)
        {
            this.list.Clear();
            this.maxPoint = new Point2D(0f, float.MinValue, 0f);
            this.minPoint = new Point2D(0f, float.MaxValue, 0f);
            this.points.Clear();
            if (File.Exists(profileName))
            {
                if (profileName.EndsWith("txt", true, null))
                {
                    List<string> lines = new List<string>();
                    try
                    {
                        using (StreamReader read = new StreamReader(profileName))
                        {
                            string line;
                            while ((line = read.ReadLine()) != null)
                                lines.Add(line);
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    this.capacity = 0;
                    foreach (string lin in lines)
                    {
                        string line = lin.Replace(",", ".").Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                        if (line.IndexOf('\t') < 0)
                            continue;

                        float x = float.Parse(line.Substring(0, line.IndexOf('\t')));
                        float y = float.Parse(line.Substring(line.IndexOf('\t') + 1, line.Length - line.IndexOf('\t') - 1));

                        if (x != -34 && y != -40)
                            AddPoint(new Point2D(x, y, 0));

                        this.capacity++;
                    }
                }
                else
                {
                    // Any name that does not end in "txt" is tried as .profile and then as .prd;
                    // other suffixes load nothing.
                    float xx, yy;
                    if (profileName.EndsWith("profile", true, null))
                    {
                        BinaryReader reader = new BinaryReader(File.OpenRead(profileName));
                        try
                        {
                            xx = 0;
                            yy = 0;
                            this.capacity = 0;
                            this.maxPoint.Y = float.MinValue;
                            this.minPoint.Y = float.MaxValue;
                            while (reader.BaseStream.CanRead)
                            {
                                xx = reader.ReadSingle();
                                yy = reader.ReadSingle();
                                if (yy > this.maxPoint.Y)
                                    this.maxPoint.Y = yy;
                                if (yy < this.minPoint.Y)
                                    this.minPoint.Y = yy;

                                this.list.Add(xx, yy);
                                this.points.Add(new Point2D(xx, yy, 0));

                                this.capacity++;
                            }
                        }
                        catch (EndOfStreamException e)
                        {
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                    else if (profileName.EndsWith("prd", true, null))
                    {
                        BinaryReader reader = new BinaryReader(File.OpenRead(profileName));
                        try
                        {
                            xx = 0;
                            yy = 0;
                            this.capacity = 0;
                            this.maxPoint.Y = float.MinValue;
                            this.minPoint.Y = float.MaxValue;
                            while (reader.BaseStream.CanRead)
                            {
                                xx = reader.ReadSingle();
                                yy = reader.ReadSingle();
                                if (yy > this.maxPoint.Y)
                                    this.maxPoint.Y = yy;
                                if (yy < this.minPoint.Y)
                                    this.minPoint.Y = yy;

                                this.list.Add(xx, yy);
                                this.points.Add(new Point2D(xx, yy, 0));

                                this.capacity++;
                            }
                        }
                        catch (EndOfStreamException e)
                        {
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes points with start &lt;= X &lt;= start + lenght, both ends included. Example:
        /// start 2 and lenght 3 removes X from 2 to 5. `list` and the extremes are not touched.
        /// </summary>
        public void removeZone(float start, float lenght)
        {
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X >= start && points[i].X <= (start + lenght))
                {
                    points.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Creates or truncates "temporary.profile" and resets the append position, so the next
        /// SaveSpecial writes the whole current series.
        /// </summary>
        public void PrepareSave()
        {
            this.specSavePos = 0;
            string fileName = "temporary.profile";
            
            BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create));
            writer.Close();
        }

        /// <summary>
        /// Appends to "temporary.profile" only the points added since the last call, as X, Y float
        /// pairs. Example: 5 points writes indices 0 to 4 and stores 5; after 3 more points, the
        /// next call writes 5 to 7 and stores 8.
        /// </summary>
        public void SaveSpecial()
        {
            // The stored position is pulled back to the current count if the series has shrunk
            // since the last call, and it is 0 for an empty series.
            if (this.points.Count == 0)
                this.specSavePos = 0;
            else if (this.specSavePos > this.points.Count)
                this.specSavePos = this.points.Count;
            
            string fileName = "temporary.profile";
            BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Append));
            for (int i = this.specSavePos; i < this.points.Count; i++)
            {
                writer.Write(this.points[i].X);
                writer.Write(this.points[i].Y);
            }
            writer.Close();

            if (this.points.Count > 0)
                this.specSavePos = this.points.Count;
            else
                this.specSavePos = 0;
        }

        /// <summary>
        /// Lets the user pick a target file. A name ending in "profile" gets binary X, Y float
        /// pairs; one ending in "csv" gets "X;Y" text lines. Any other name, or cancelling, writes
        /// nothing.
        /// </summary>
        public void Save()
        {
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "Point Profile|*.profile|CSV file|*.csv";

            DialogResult res = save.ShowDialog();
            if (res == DialogResult.OK)
            {
                if (save.FileName != "")
                {
                    // Unlike loading, these suffix checks are case-sensitive.
                    if (save.FileName.EndsWith("profile"))
                    {
                        BinaryWriter writer = new BinaryWriter(File.Open(save.FileName, FileMode.Create));
                        for (int i = 0; i < points.Count; i++)
                        {
                            writer.Write(points[i].X);
                            writer.Write(points[i].Y);
                        }
                        writer.Close();
                    }
                    else
                        if (save.FileName.EndsWith("csv"))
                        {
                            // Numbers are written with the current culture's formatting, so the
                            // decimal separator depends on the machine; lines end with a bare
                            // "\n".
                            StreamWriter writer = new StreamWriter(File.Open(save.FileName, FileMode.Create));
                            for (int i = 0; i < points.Count; i++)
                            {
                                writer.Write(points[i].X);
                                writer.Write(";");
                                writer.Write(points[i].Y);
                                writer.Write("\n");
                            }
                            writer.Close();
                        }
                }
            }
            save.Dispose();
        }

        /// <summary>
        /// Same output formats as the dialog version for a given path. An empty name or an
        /// unrecognised suffix writes nothing.
        /// </summary>
        public void Save(string profileName)
        {
            if (profileName != "")
            {
                if (profileName.EndsWith("profile"))
                {
                    BinaryWriter writer = new BinaryWriter(File.Open(profileName, FileMode.Create));
                    for (int i = 0; i < points.Count; i++)
                    {
                        writer.Write(points[i].X);
                        writer.Write(points[i].Y);
                    }
                    writer.Close();
                }
                else
                    if (profileName.EndsWith("csv"))
                    {
                        StreamWriter writer = new StreamWriter(File.Open(profileName, FileMode.Create));
                        for (int i = 0; i < points.Count; i++)
                        {
                            writer.Write(points[i].X);
                            writer.Write(";");
                            writer.Write(points[i].Y);
                            writer.Write("\n");
                        }
                        writer.Close();
                    }
            }
        }

        /// <summary>
        /// Empties both lists and resets the extremes and the selection. capacity, derivationLine
        /// and the SaveSpecial position are kept.
        /// </summary>
        public void Clear()
        {
            this.list.Clear();
            this.points.Clear();
            this.maxPoint = new Point2D(0f, float.MinValue, 0f);
            this.minPoint = new Point2D(0f, float.MaxValue, 0f);
            this.isSelected = false;
        }

        /// <summary>
        /// Applies the sliding-window difference of derivation twice with windows of 7, leaving the
        /// result in derivationLine. Each pass loses 14 entries, so the output has Count - 28
        /// entries.
        /// </summary>
        public void secondDerivation()
        {
            if (points.Count == 0)
                return;
            shrink();
            // Sorting uses Point2D's own comparison; gap points are already removed by shrink.
            points.Sort();
            int N = 7;
            Line2DP sec = new Line2DP();
            derivationLine = new Line2DP();
            // Fewer than 28 points leaves derivationLine as a new empty line; an empty series
            // returns before derivationLine is replaced.
            if (points.Count < N * 4)
                return;

            float A = 0;
            float B = 0;
            float Ss = 0;
            for (int i = 0; i < N; i++)
                A += points[i].Y;
            for (int i = N; i < N * 2; i++)
                B += points[i].Y;
            // At index i, A holds the sum of Y over i-6..i and B the sum over i+1..i+7, each kept
            // by one subtraction and one addition. Example: a ramp Y = i gives A = 7i - 21 and B =
            // 7i + 28, so every entry is -49.
            for (int i = N; i < points.Count - N; i++)
            {
                Ss = 0;
                A -= points[i - N].Y;
                A += points[i].Y;
                B -= points[i].Y;
                B += points[i + N].Y;
                Ss = A - B;
                sec.Add(new Point2D(points[i].X, Ss, 0));
            }


            // The second pass runs the same window over the first-pass values. The constant -49
            // from the ramp example becomes 0.
            A = 0;
            B = 0;
            Ss = 0;
            for (int i = 0; i < N; i++)
                A += sec[i].Y;
            for (int i = N; i < N * 2; i++)
                B += sec[i].Y;
            for (int i = N; i < sec.Count - N; i++)
            {
                Ss = 0;
                A -= sec[i - N].Y;
                A += sec[i].Y;
                B -= sec[i].Y;
                B += sec[i + N].Y;
                Ss = A - B;
                derivationLine.Add(new Point2D(sec[i].X, Ss, 0));
            }
        }

        /// <summary>
        /// Keeps in derivationLine only strict local maxima of |Y| over 9 neighbours on each side,
        /// plus the first and last 5 entries. Example: 50 entries with one such spike at index 20
        /// leave 11 entries: 0-4, 20 and 45-49.
        /// </summary>
        public void twinPeaks()
        {
            if (derivationLine == null)
                return;

            // Only indices 9 to Count - 10 can be marked, since each needs 9 entries on both
            // sides. The zFactor value -10 is the mark.
            for (int i = 9; i < derivationLine.Count - 9; i++)
            {
                if (Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i - 1].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i - 2].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i - 3].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i - 4].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i - 5].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i - 6].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i - 7].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i - 8].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i - 9].Y)
                        && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i + 1].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i + 2].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i + 3].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i + 4].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i + 5].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i + 6].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i + 7].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i + 8].Y)
                    && Math.Abs(derivationLine[i].Y) > Math.Abs(derivationLine[i + 9].Y)
                    )
                {
                        derivationLine[i].zFactor = -10;
                }
            }

            // The bound is re-evaluated as entries are removed, so the last 5 entries are never
            // examined, and the first 5 are skipped by the start index.
            for (int i = 5; i < derivationLine.Count - 5; i++)
            {
                if (derivationLine[i].zFactor != -10)
                {
                    derivationLine.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Finds the first point whose X equals X1 and returns true only if the very next point's X
        /// equals X2. Example: X 1, 2, 3 gives true for (1, 2) and false for (1, 3). The last point
        /// is never checked as X1.
        /// </summary>
        public bool isNearest(float X1, float X2)
        {
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (points[i].X == X1)
                    if (points[i].X == X1 && points[i + 1].X == X2)
                        return true;
                    else
                        return false;
            }
            return false;
        }

        /// <summary>
        /// Replaces derivationLine with a flat two-point line at Y 0 from the minimum X to the
        /// maximum X.
        /// </summary>
        public void checkMaxMin()
        {
            this.derivationLine = new Line2DP();
            this.derivationLine.Clear();
            this.derivationLine.Add(new Point2D(this.getMinX(), 0, 0));
            this.derivationLine.Add(new Point2D(this.getMaxX(), 0, 0));
        }

        /// <summary>
        /// Returns the points with a &lt;= X &lt;= b in series order. The list holds the same
        /// Point2D objects, not copies.
        /// </summary>
        public List<Point2D> getPoints(float a, float b)
        {
            List<Point2D> list = new List<Point2D>();
            foreach (Point2D p in points)
            {
                if (p.X >= a && p.X <= b)
                    list.Add(p);
            }
            return list;
        }

        /// <summary>
        /// One sliding-window difference with windows of 3: at index i the sum of Y over i-2..i
        /// minus the sum over i+1..i+3, stored at X of point i. Example: a ramp Y = i gives -9
        /// everywhere. Output has Count - 6 entries; fewer than 6 points leaves it empty.
        /// </summary>
        public void derivation()
        {
            shrink();
            points.Sort();
            int N = 3;
            derivationLine = new Line2DP();
            if (points.Count < N * 2)
                return;

            float A = 0;
            float B = 0;
            float Ss = 0;
            for (int i = 0; i < N; i++)
                A += points[i].Y;
            for (int i = N; i < N * 2; i++)
                B += points[i].Y;
            for (int i = N; i < points.Count - N; i++)
            {
                Ss = 0;
                A -= points[i - N].Y;
                A += points[i].Y;
                B -= points[i].Y;
                B += points[i + N].Y;
                Ss = A - B;
                derivationLine.Add(new Point2D(points[i].X, Ss, 0));
            }
        }

        /// <summary>
        /// Centred moving average over 2 * size + 1 points; size 0 means 5, so an 11-point window.
        /// The first and last size points keep their values. Example with size 1: Y 1, 4, 7 makes
        /// the middle (1 + 4 + 7) / 3 = 4.
        /// </summary>
        public void smooth(int size)
        {
            if (size == 0)
                size = 5;
            this.shrink();
            // Sums come from this snapshot of the original Y values, so each result does not feed
            // the averages that follow it.
            List<float> ys = points.ConvertAll(p => p.Y);
            for (int i = size; i < points.Count - size; i++)
            {
                float value = 0;
                for (int j = -size; j <= size; j++)
                    value += ys[i + j];
                points[i].Y = value / (2 * size + 1);
            }
        }

        /// <summary>
        /// Reflects every Y about the middle of the current Y range, then rebuilds `list` and the
        /// extremes from scratch. After this call `list` matches `points` one-to-one.
        /// </summary>
        public void invertZ()
        {
            float middle = 0f;
            middle = ((this.getMaxY() - this.getMinY()) / 2) + this.getMinY();

            foreach (Point2D p in points)
            {
                // Y' = 2 * middle - Y. Example: range 2 to 10 gives middle 6, so Y 3 becomes 9 and
                // the range stays 2 to 10.
                p.Y = p.Y + ((middle - p.Y) * 2);
            }

            // The extremes are reset to new objects before the loop points them at list members,
            // so the old extreme points are not overwritten.
            list.Clear();

            this.maxPoint = new Point2D(0f, 0f, 0f);
            this.minPoint = new Point2D(0f, 0f, 0f);
            this.maxPoint.Y = float.MinValue;
            this.minPoint.Y = float.MaxValue;
            
            foreach (Point2D p in points)
            {
                list.Add(p.X, p.Y);

                if (p.Y > maxPoint.Y)
                    maxPoint = p;
                if (p.Y < minPoint.Y)
                    minPoint = p;
            }
        }

        /// <summary>
        /// Y extent of the points inside the rectangle, using the getProfile window rules. With no
        /// points inside, getMaxY gives 0 and getMinY gives +infinity, so the result is negative
        /// infinity.
        /// </summary>
        public float getHeight(SizeF size, PointF pos)
        {
            Profile data = this.getProfile(size, pos);
            return data.getSizeY();
        }

        /// <summary>
        /// Appends to p_, without clearing it, every point strictly inside x &lt; X &lt; x + width
        /// and y &lt; Y &lt; y + height. Here the rectangle grows upward from y, unlike the
        /// getProfile windows.
        /// </summary>
        public void getSelectedPoints(List<Point2D> p_, float x, float y, float width, float height)
        {
            foreach (Point2D p in points)
            {
                if (p.X > x && p.X < x + width &&
                    p.Y > y && p.Y < y + height)
                {
                    p_.Add(p);
                }
            }
        }
        
        /// <summary>
        /// Returns true when some point is within 1 unit of p in both X and Y, flagging that
        /// point's inuse. Otherwise it returns true when p lies strictly inside the bounding box of
        /// the series.
        /// </summary>
        public bool Contains(Point2D p)
        {
            foreach (Point2D pi in points)
            {
                // Flags are cleared only up to the first match, so points after a match keep their
                // earlier inuse value.
                pi.inuse = false;
                if (Math.Abs(p.X - pi.X) < 1 && Math.Abs(p.Y - pi.Y) < 1)
                {
                    pi.inuse = true;
                    return true;
                }
            }

            if (p.X > this.getMinX() && p.X < this.getMaxX() &&
                p.Y > this.getMinY() && p.Y < this.getMaxY())
                return true;

            return false;
        }
        
        /// <summary>
        /// New profile holding the points inside the window, excluding gap points. Only its
        /// `points` is filled: its `list` and extremes stay at their initial values, and the points
        /// are shared with this profile.
        /// </summary>
        public Profile getProfile(FWindow fWnd)
        {
            Profile data = new Profile();

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X >= fWnd.position.X &&
                    points[i].Y <= fWnd.position.Y &&
                    points[i].X <= fWnd.position.X + fWnd.size.Width &&
                    points[i].Y >= fWnd.position.Y - fWnd.size.Height &&
                    points[i].X != float.NegativeInfinity && points[i].Y != float.NegativeInfinity)
                    data.points.Add(points[i]);
            }
            return data;
        }

        /// <summary>
        /// Same selection as the FWindow overload, with the corner and size passed directly.
        /// </summary>
        public Profile getProfile(SizeF size, PointF pos)
        {
            Profile data = new Profile();

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X >= pos.X &&
                    points[i].Y <= pos.Y &&
                    points[i].X <= pos.X + size.Width &&
                    points[i].Y >= pos.Y - size.Height &&
                    points[i].X != float.NegativeInfinity && points[i].Y != float.NegativeInfinity)
                    data.points.Add(points[i]);
            }
            return data;
        }

        /// <summary>
        /// Lowest Y among the points inside the window, or +infinity when none are inside.
        /// </summary>
        public float getMin(FWindow fWnd)
        {
            return getProfile(fWnd).getMinY();
        }

        public float getMax(FWindow fWnd)
        {
            return getProfile(fWnd).getMaxY();
        }

        /// <summary>
        /// Perpendicular distance from p to the line Y = k * X + b. Example: k 0 and b 2 give
        /// distance 3 for the point (5, 5).
        /// </summary>
        private float getDistance(Line l, Point2D p)
        {
            float dist = 0f;
            dist = Math.Abs(l.k * p.X - p.Y + l.b) / (float)Math.Sqrt(l.k * l.k + 1);
            return dist;
        }

        /// <summary>
        /// Collects the points lying within 0.05 of l2, falling back to l1 when fewer than 5 are
        /// found. It returns the straight distance between the interpolated Y values at the lowest
        /// and highest X of that set. Example: X from 1 to 4 with Y from 2 to 6 gives 5.
        /// </summary>
        public float createLineBendA(Line l1, Line l2, FWindow w1, FWindow w2)
        {
            float leftMax = Math.Min(w1.position.X + w1.size.Width, w2.position.X + w2.size.Width);
            float rightMin = Math.Max(w1.position.X, w2.position.X);

            List<Point2D> data = new List<Point2D>();

            foreach (Point2D p in points)
            {
                if (this.getDistance(l2, p) < 0.05f)
                    data.Add(p);
            }

            // The l1 set is used even if it is also small or empty.
            if (data.Count < 5)
            {
                data.Clear();
                foreach (Point2D p in points)
                {
                    if (this.getDistance(l1, p) < 0.05f)
                        data.Add(p);
                }
            }
            Profile p2 = new Profile();
            p2.points = data;

            float minX = p2.getMinX();
            float maxX = p2.getMaxX();
            float minY = p2.getYValueForX(minX);
            float maxY = p2.getYValueForX(maxX);

            float res = (float)Math.Sqrt((minY - maxY) * (minY - maxY) + (minX - maxX) * (minX - maxX));
            return res;
        }

        /// <summary>
        /// Fits a line through the points lying in the X gap between the two windows, leaving out
        /// those within 1 unit of either given line.
        /// </summary>
        public Line createLineBend(Line l1, Line l2, FWindow w1, FWindow w2)
        {
            Line l = new Line();
            // leftMax is the nearer right edge and rightMin the farther left edge. Example:
            // windows over X 0-10 and 20-30 give 10 and 20, so points with 10 < X < 20 are used;
            // overlapping windows select nothing.
            float leftMax = Math.Min(w1.position.X + w1.size.Width, w2.position.X + w2.size.Width);
            float rightMin = Math.Max(w1.position.X, w2.position.X);
            List<Point2D> pnts = new List<Point2D>();
            foreach (Point2D p in points)
            {
                if (p.X > leftMax && p.X < rightMin)
                {
                    pnts.Add(p);
                }
            }
            List<Point2D> pnts2 = new List<Point2D>();
            foreach (Point2D p in pnts)
            {
                if (this.getDistance(l1, p) > 1f && this.getDistance(l2, p) > 1f)
                    pnts2.Add(p);
            }
            l = this.getLine(pnts2);
            return l;
        }

        /// <summary>
        /// Picks whichever of pnts[0] and pnts[1] is closer to l2 (pnts[0] on a tie), finds the
        /// series index where X crosses the window centre, and then scans away from there for a
        /// point. Needs pnts to hold at least two points. Returns null when no crossing or no match
        /// is found.
        /// </summary>
        public Point2D getSecondFlowPoints(Line l2, List<Point2D> pnts, FWindow wnd)
        {
            float wndCenter = wnd.position.X + wnd.size.Width / 2;
            float distL = this.getDistance(l2, pnts[0]);
            float distR = this.getDistance(l2, pnts[1]);
            Point2D l;

            if (distL > distR)
                l = pnts[1];
            else
                l = pnts[0];

            Point2D center = null;
            int cIndex = 0;

            // The first i with X(i) <= centre <= X(i+1) gives the centre index.
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (points[i].X <= wndCenter && points[i + 1].X >= wndCenter)
                {
                    center = points[i];
                    cIndex = i;
                    break;
                }
            }
            if (center == null)
                return null;

            Point2D p2 = null;
            // The chosen point is the left one of the two: the scan runs from the series start up
            // to the centre and returns the first point that, together with its successor, lies
            // within 0.2 of l2.
            if (l.X <= pnts[0].X && l.X <= pnts[1].X)
            {
                for (int i = 0; i < cIndex - 1; i++)
                {
                    if (float.IsInfinity(points[i].X) && float.IsInfinity(points[i].Y))
                        continue;

                    if (this.getDistance(l2, points[i]) < 0.2f && this.getDistance(l2, points[i + 1]) < 0.2f)
                    {
                        p2 = points[i];
                        return p2;
                    }
                }
            }

            // The chosen point is the right one: the scan runs from the centre onward and returns
            // the first point that, together with its successor, lies more than 0.2 from l2. With
            // equal X both scans can run.
            if (l.X >= pnts[0].X && l.X >= pnts[1].X)
            {
                for (int i = cIndex; i < points.Count - 1; i++)
                {
                    if (float.IsInfinity(points[i].X) && float.IsInfinity(points[i].Y))
                        continue;

                    if (this.getDistance(l2, points[i]) > 0.2f && this.getDistance(l2, points[i + 1]) > 0.2f)
                    {
                        p2 = points[i];
                        return p2;
                    }
                }
            }

            return p2;
        }

        /// <summary>
        /// Walks the series for where it meets the circle and where it leaves it. The result has
        /// both points, only the entry point, or nothing. Points with an infinite coordinate are
        /// skipped in the outer walk.
        /// </summary>
        public List<Point2D> getPointsOfArc(Circle c)
        {
            List<Point2D> res = new List<Point2D>(2);
            Point2D f = new Point2D(0, 0, 0);
            Point2D s = new Point2D(0, 0, 0);
            bool first = false;

            for (int i = 0; i < points.Count; i++)
            {
                if (float.IsInfinity(points[i].X) || float.IsInfinity(points[i].Y))
                    continue;

                float dist = (float)Math.Sqrt((c.center.X - points[i].X) * (c.center.X - points[i].X) + (c.center.Y - points[i].Y) * (c.center.Y - points[i].Y));
                if (first)
                {
                    // An exit candidate is a point more than 0.2 outside the radius; it is
                    // accepted only if it starts a run of 51 points that are all that far out.
                    if (dist - c.R > 0.2f)
                    {
                        s = points[i];
                        int pos = 0;
                        // Any point back near or inside the circle resets the run; near the end of
                        // the series there may be too few points for a run, and the walk
                        // continues.
                        for (int j = i; j < points.Count; j++)
                        {
                            float dist2 = (float)Math.Sqrt((c.center.X - points[j].X) * (c.center.X - points[j].X) + (c.center.Y - points[j].Y) * (c.center.Y - points[j].Y));
                            if (dist2 - c.R > 0.2f)
                            {
                                pos++;
                                if (pos > 50)
                                    break;
                            }
                            else
                            {
                                pos = 0;
                                break;
                            }

                            if (j > i + 50)
                                break;
                        }
                        if (pos > 50)
                        {
                            res.Add(s);
                            first = false;
                            return res;
                        }
                    }
                }
                else
                {
                    // The entry is the first point with distance - R below 0.05, which includes
                    // every point inside the circle.
                    if (dist - c.R < 0.05f)
                    {
                        f = points[i];
                        res.Add(f);
                        first = true;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Same gap selection between the windows as createLineBend, but drops points within 0.1 of
        /// either line and fits a circle with getRadius.
        /// </summary>
        public Circle createCircleBend(Line l1, Line l2, FWindow w1, FWindow w2)
        {
            Circle c = new Circle();
            float leftMax = Math.Min(w1.position.X + w1.size.Width, w2.position.X + w2.size.Width);
            float rightMin = Math.Max(w1.position.X, w2.position.X);
            List<Point2D> pnts = new List<Point2D>();
            foreach (Point2D p in points)
            {
                if (p.X > leftMax && p.X < rightMin)
                {
                    pnts.Add(p);
                }
            }
            List<Point2D> pnts2 = new List<Point2D>();
            foreach (Point2D p in pnts)
            {
                if (this.getDistance(l1, p) > 0.1f && this.getDistance(l2, p) > 0.1f)
                    pnts2.Add(p);
            }

            c = this.getRadius(pnts2);

            return c;
        }

        /// <summary>
        /// Least-squares line Y = k * X + b over the non-gap points inside the window, solved from
        /// the sums of X, Y, X*X and X*Y.
        /// </summary>
        public Line getLine(FWindow fWnd)
        {
            Line res = new Line();
            float ypowx  = 0f;     // y * x
            float xpowx  = 0f;     // x * x
            float x      = 0f;     // x
            float y      = 0f;     // y
            int count    = 0;      // n

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X != float.NegativeInfinity && points[i].Y != float.NegativeInfinity)
                    if (  points[i].X >= fWnd.position.X &&
                          points[i].Y <= fWnd.position.Y &&
                          points[i].X <= fWnd.position.X + fWnd.size.Width &&
                          points[i].Y >= fWnd.position.Y - fWnd.size.Height)
                    {
                        ypowx += points[i].Y * points[i].X;
                        xpowx += points[i].X * points[i].X;
                        x += points[i].X;
                        y += points[i].Y;
                        count++;
                    }
            }

            // Solves the two normal equations by substitution. Example: (1, 3) and (2, 5) give b =
            // 1 and k = 2. A zero X sum, as with no points in the window, produces NaN or
            // infinity.
            res.b = (ypowx - y * xpowx / x) / (x - count * xpowx / x);
            res.k = (y - count * res.b) / x;

            return res;
        }

        /// <summary>
        /// Same least-squares line as the window overload, over the given points.
        /// </summary>
        public Line getLine(List<Point2D> pnts)
        {
            Profile p = new Profile();
            // p.points refers to the caller's list, so shrink removes the gap points from that
            // list itself.
            p.points = pnts;
            p.shrink();

            Line res = new Line();

            float xy = 0f;
            float xpowx = 0f;
            float nx = 0f;
            float ny = 0f;
            int n = 0;

            for (int i = 0; i < p.points.Count; i++)
            {
                if (p.points[i].X != float.NegativeInfinity && p.points[i].Y != float.NegativeInfinity)
                {
                    xy += p.points[i].Y * p.points[i].X;
                    xpowx += p.points[i].X * p.points[i].X;
                    nx += p.points[i].X;
                    ny += p.points[i].Y;
                    n++;
                }
            }

            res.b = (xy - ny * xpowx / nx) / (nx - n * xpowx / nx);
            res.k = (ny - n * res.b) / nx;

            return res;
        }

        /// <summary>
        /// Algebraic circle fit: solves the 2x2 linear system built from sums centred on the mean
        /// point for the centre, and then takes R as the root-mean-square distance to it. As in
        /// getLine, shrink deletes gap points from the caller's list.
        /// </summary>
        public Circle getRadius(List<Point2D> pnts)
        {
            Profile p = new Profile();
            p.points = pnts;
            p.shrink();

            Circle res = new Circle();
            {
                res.center.X = 0;
                res.center.Y = 0;
                res.R = 0;
            }

            float midx = 0f;
            float midy = 0f;

            float A = 0f;
            float B = 0f;
            float C = 0f;
            float D = 0f;

            float asum = 0f;
            float csum = 0f;

            float a = 0f;
            float c = 0f;

            float d = 0f;
            
            for (int i = 0; i < p.points.Count; i++)
            {
                midx += p.points[i].X;
                midy += p.points[i].Y;
            }
            midx /= p.points.Count;
            midy /= p.points.Count;

            for (int i = 0; i < p.points.Count; i++)
            {
                A += p.points[i].X * (p.points[i].X - midx);
                B += p.points[i].Y * (p.points[i].X - midx);
                C += p.points[i].X * (p.points[i].Y - midy);
                D += p.points[i].Y * (p.points[i].Y - midy);
                a  += ((p.points[i].X*p.points[i].X + p.points[i].Y*p.points[i].Y) * (p.points[i].X - midx));
                c  += ((p.points[i].X*p.points[i].X + p.points[i].Y*p.points[i].Y) * (p.points[i].Y - midy));
            }

            A *= 2;
            B *= 2;
            C *= 2;
            D *= 2;

            // Cramer's rule for A*cx + B*cy = a and C*cx + D*cy = c. Points on a straight line
            // make the determinant zero and the centre infinite or NaN. Example: (1, 0), (0, 1),
            // (-1, 0) and (0, -1) give centre (0, 0).
            d = A * D - C * B;

            res.center.X = (D * a - B * c) / d;
            res.center.Y = (A * c - C * a) / d;

            for (int i = 0; i < p.points.Count; i++)
            {
                asum += (p.points[i].X - res.center.X) * (p.points[i].X - res.center.X);
                csum += (p.points[i].Y - res.center.Y) * (p.points[i].Y - res.center.Y);
            }
            // Root-mean-square distance to the centre, which is 1 for the four-point example
            // above. An empty list gives NaN.
            res.R = (float)Math.Sqrt((asum + csum) / p.points.Count);
            return res;
        }

        /// <summary>
        /// Takes the centroid of the window's points as the centre and the root-mean-square
        /// distance from it as R. The centroid matches a circle's centre only when the points are
        /// spread evenly around the whole circle. An empty window gives NaN.
        /// </summary>
        public Circle getRadius(FWindow fWnd)
        {
            Circle res = new Circle();
            {
                res.center.X = 0;
                res.center.Y = 0;
                res.R = 0;
            }
            int n = 0;      // n

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X != float.NegativeInfinity && points[i].Y != float.NegativeInfinity)
                    if (  points[i].X >= fWnd.position.X &&
                          points[i].Y <= fWnd.position.Y &&
                          points[i].X <= fWnd.position.X + fWnd.size.Width &&
                          points[i].Y >= fWnd.position.Y - fWnd.size.Height)
                    {
                        res.center.X += points[i].X;
                        res.center.Y += points[i].Y;
                        n++;
                    }
            }

            res.center.X = res.center.X / n;
            res.center.Y = res.center.Y / n;

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X != float.NegativeInfinity && points[i].Y != float.NegativeInfinity)
                    if (points[i].X >= fWnd.position.X &&
                          points[i].Y <= fWnd.position.Y &&
                          points[i].X <= fWnd.position.X + fWnd.size.Width &&
                          points[i].Y >= fWnd.position.Y - fWnd.size.Height)
                    {
                        res.R += (points[i].X - res.center.X) * (points[i].X - res.center.X) + (points[i].Y - res.center.Y) * (points[i].Y - res.center.Y);
                    }
            }

            res.R = res.R / n;
            res.R = (float)Math.Sqrt(res.R);

            return res;
        }

        /// <summary>
        /// Another algebraic circle fit over the window's non-gap points, solving a 2x2 system of
        /// sums for the centre. Example: the four unit points (±1, 0) and (0, ±1) give centre (0,
        /// 0) and R 1.
        /// </summary>
        public Circle getRadius2(FWindow fWnd)
        {
            Circle res = new Circle();
            {
                res.center.X = 0;
                res.center.Y = 0;
                res.R = 0;
            }
            int n = 0;      // n

            float sx = 0f;
            float sx2 = 0f;

            float sy = 0f;
            float syx = 0f;
            float sy2 = 0f;

            float sx3 = 0f;
            float sxy2 = 0f;
            float sx2x = 0f;
            float sy2y = 0f;
            float sy3 = 0f;

            float ax = 0f;
            float ay = 0f;
            float an = 0f;
            float bx = 0f;
            float by = 0f;

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X != float.NegativeInfinity && points[i].Y != float.NegativeInfinity)
                    if (points[i].X >= fWnd.position.X &&
                          points[i].Y <= fWnd.position.Y &&
                          points[i].X <= fWnd.position.X + fWnd.size.Width &&
                          points[i].Y >= fWnd.position.Y - fWnd.size.Height)
                    {
                        sx += points[i].X;
                        sx2 += points[i].X * points[i].X;

                        sy += points[i].Y;
                        syx += points[i].Y * points[i].X;
                        sy2 += points[i].Y * points[i].Y;

                        sx3 += points[i].X * points[i].X * points[i].X;
                        sxy2 += points[i].X * points[i].Y * points[i].Y;

                        // Despite its name, sx2x accumulates X*X + Y*Y for each point.
                        sx2x += points[i].X * points[i].X + points[i].Y * points[i].Y;

                        sy2y += points[i].Y * points[i].Y * points[i].Y;
                        // Despite its name, sy3 accumulates Y * X * X.
                        sy3 += points[i].Y * points[i].X * points[i].X;

                        n++;
                    }
            }
            ax = 2f / n * sx * sx - 2 * sx2;
            ay = 2f / n * sx * sy - 2 * syx;
            an = 2f / n * sy * sy - 2 * sy2;

            bx = sx3 + sxy2 - (sx * sx2x) / n;
            by = sy2y + sy3 - (sy * sx2x) / n;

            // Cramer's rule for ax*cx + ay*cy = -bx and ay*cx + an*cy = -by; points on a straight
            // line make the denominator zero.
            res.center.X = (ay * by - bx * an) / (ax * an - ay * ay);
            res.center.Y = (ay * bx - ax * by) / (ax * an - ay * ay);

            // Root-mean-square distance to the centre, expanded in terms of the sums already
            // gathered.
            res.R = (float)Math.Sqrt(res.center.X * res.center.X + res.center.Y * res.center.Y + sx2x / n - 2 * (res.center.X * sx + res.center.Y * sy) / n);

            return res;
        }

        /// <summary>
        /// Deletes, in place, every point with X or Y equal to negative infinity. `list` and the
        /// extremes are not touched.
        /// </summary>
        public void shrink()
        {
            for (int i = 0; i < points.Count; i++)
                if (points[i].X == float.NegativeInfinity || points[i].Y == float.NegativeInfinity)
                {
                    points.RemoveAt(i);
                    i--;
                }
        }

        /// <summary>
        /// Estimates a circle by averaging many random three-point circles from the window's
        /// points, so repeated calls on the same data can give slightly different results.
        /// </summary>
        public Circle getRadius3(FWindow fWnd)
        {
            Profile p = this.getProfile(fWnd);
            p.shrink();

            Circle res = new Circle();
            {
                res.center.X = 0;
                res.center.Y = 0;
                res.R = 0;
            }

            // One row per sample holding centre X, centre Y and radius; there are as many samples
            // as points.
            float[,] circle = new float[p.points.Count, 3];  // x, y, R
            int i = 0;

            float kr1 = 0f;
            float kr2 = 0f;

            Point2D p1, p2, p3;
            Random r = new Random();

            for (i = 0; i < p.points.Count; i++)
            {
                // Random.Next excludes its upper bound. Example with 8 points: p2 comes from
                // indices 2-5, p1 from 0-3 and p3 from 4-7, so p1 and p2, or p2 and p3, can
                // coincide.
                p2 = p.points[r.Next(p.points.Count / 2 - p.points.Count / 4, p.points.Count / 2 + p.points.Count / 4)];
                p1 = p.points[r.Next(0, p.points.Count - p.points.Count / 2)];
                p3 = p.points[r.Next(p.points.Count - p.points.Count / 2, p.points.Count)];
                
                kr1 = (p2.Y - p1.Y) / (p2.X - p1.X);
                kr2 = (p3.Y - p2.Y) / (p3.X - p2.X);

                // Centre of the circle through p1, p2 and p3 from the two chord slopes; the centre
                // Y then follows from the perpendicular bisector of p1-p2, and R is the distance
                // to p1.
                circle[i, 0] = (kr1 * kr2 * (p1.Y - p3.Y) + kr2 * (p1.X + p2.X) - kr1 * (p2.X + p3.X)) / (2 * (kr2 - kr1));
                circle[i, 1] = -(1 / kr1) * (circle[i, 0] - (p1.X + p2.X) / 2) + (p1.Y + p2.Y) / 2;
                circle[i, 2] = (float)Math.Sqrt((p1.X - circle[i, 0]) * (p1.X - circle[i, 0]) + (p1.Y - circle[i, 1]) * (p1.Y - circle[i, 1]));
            }
            double x = 0;
            double y = 0;
            double R = 0;
            int n = 0;
            for (i = 0; i < p.points.Count; i++)
            {
                // A value equals itself unless it is NaN, so samples with a NaN centre or radius,
                // or an infinite radius, are left out. If none remain, the averages are 0 / 0 and
                // come out NaN.
                if (circle[i, 0] == circle[i, 0] && circle[i, 1] == circle[i, 1] && circle[i, 2] == circle[i, 2] && !float.IsInfinity(circle[i, 2]))
                {
                    x += circle[i, 0];
                    y += circle[i, 1];
                    R += circle[i, 2];
                    n++;
                }
            }
            x /= n;
            y /= n;
            R /= n;

            res.center.X = (float)x;
            res.center.Y = (float)y;
            res.R = (float)R;
            return res;
        }

        /// <summary>
        /// Same algebraic fit as getRadius(List), applied to a new list of the window's points, so
        /// this profile's series is not shrunk.
        /// </summary>
        public Circle getRadius4(FWindow fWnd)
        {
            Profile p = this.getProfile(fWnd);
            p.shrink();

            Circle res = new Circle();
            {
                res.center.X = 0;
                res.center.Y = 0;
                res.R = 0;
            }

            float midx = 0f;
            float midy = 0f;

            float A = 0f;
            float B = 0f;
            float C = 0f;
            float D = 0f;

            float asum = 0f;
            float csum = 0f;

            float a = 0f;
            float c = 0f;

            float d = 0f;

            for (int i = 0; i < p.points.Count; i++)
            {
                midx += p.points[i].X;
                midy += p.points[i].Y;
            }
            midx /= p.points.Count;
            midy /= p.points.Count;

            for (int i = 0; i < p.points.Count; i++)
            {
                A += p.points[i].X * (p.points[i].X - midx);
                B += p.points[i].Y * (p.points[i].X - midx);
                C += p.points[i].X * (p.points[i].Y - midy);
                D += p.points[i].Y * (p.points[i].Y - midy);
                a += ((p.points[i].X * p.points[i].X + p.points[i].Y * p.points[i].Y) * (p.points[i].X - midx));
                c += ((p.points[i].X * p.points[i].X + p.points[i].Y * p.points[i].Y) * (p.points[i].Y - midy));
            }

            A *= 2;
            B *= 2;
            C *= 2;
            D *= 2;

            d = A * D - C * B;

            res.center.X = (D * a - B * c) / d;
            res.center.Y = (A * c - C * a) / d;

            for (int i = 0; i < p.points.Count; i++)
            {
                asum += (p.points[i].X - res.center.X) * (p.points[i].X - res.center.X);
                csum += (p.points[i].Y - res.center.Y) * (p.points[i].Y - res.center.Y);
            }
            res.R = (float)Math.Sqrt((asum + csum) / p.points.Count);
            return res;
        }

        /// <summary>
        /// Slope angle in degrees of the least-squares line through the window's non-gap points,
        /// using the same sums and formula as getLine.
        /// </summary>
        public float getAngle(FWindow fWnd)
        {
            float res = 0f;
            float ypowx = 0f;     // y * x
            float xpowx = 0f;     // x * x
            float x = 0f;     // x
            float y = 0f;     // y
            int count = 0;      // n

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X != float.NegativeInfinity && points[i].Y != float.NegativeInfinity)
                    if (points[i].X >= fWnd.position.X &&
                          points[i].Y <= fWnd.position.Y &&
                          points[i].X <= fWnd.position.X + fWnd.size.Width &&
                          points[i].Y >= fWnd.position.Y - fWnd.size.Height)
                    {
                        ypowx += points[i].Y * points[i].X;
                        xpowx += points[i].X * points[i].X;
                        x += points[i].X;
                        y += points[i].Y;
                        count++;
                    }
            }

            float b = (ypowx - y * xpowx / x) / (x - count * xpowx / x);
            float k = (y - count * b) / x;

            res = (float)Math.Atan(k);
            // Converts with 180 / 3.14 rather than the exact value of pi. Example: slope 1 gives
            // 0.7854 rad, reported as about 45.02.
            res = res * 180 / 3.14f;

            return res;
        }

        /// <summary>
        /// Shifts every non-gap point by (dx, dy). `list` and the extremes are not updated.
        /// </summary>
        public void move(float dx, float dy)
        {
            foreach (Point2D p in points)
            {
                if (p.X != float.NegativeInfinity && p.Y != float.NegativeInfinity)
                {
                    p.X += dx;
                    p.Y += dy;
                }
            }
        }

        /// <summary>
        /// Returns the coordinates of the non-gap point with the highest Y, the first one on ties,
        /// or (-infinity, -infinity) when there is none.
        /// </summary>
        public PointF getMaxPoint(FAnchor a)
        {
            PointF res = new PointF(float.NegativeInfinity, float.NegativeInfinity);
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X != float.NegativeInfinity && points[i].Y != float.NegativeInfinity && points[i].Y > res.Y)
                {
                    res.X = points[i].X;
                    res.Y = points[i].Y;
                }
            }
            return res;
        }

        public float getSizeX()
        {
            return getMaxX() - getMinX();
        }

        public float getSizeY()
        {
            return getMaxY() - getMinY();
        }

        /// <summary>
        /// Lowest Y, seeded from the first non-gap point. Empty input gives +infinity, and any
        /// exception during the loops, such as the list changing while it is enumerated, gives 0.
        /// </summary>
        public float getMinY()
        {
            float res = float.PositiveInfinity;
            try
            {
                foreach (Point2D p in points)
                {
                    if (p.X != float.NegativeInfinity && p.Y != float.NegativeInfinity)
                    {
                        res = p.Y;
                        break;
                    }
                }

                foreach (Point2D p in points)
                {
                    // The second loop ignores X and skips Y values at or below -20000000000 as
                    // well as negative infinity.
                    if (p.Y != float.NegativeInfinity && p.Y > -20000000000 && p.Y < res)
                    {
                        res = p.Y;
                    }
                }
            }
            catch (Exception e)
            {
                res = 0;
            }
            return res;
        }

        /// <summary>
        /// Lowest X, seeded and filtered like getMinY but with no lower cutoff; empty input gives
        /// +infinity.
        /// </summary>
        public float getMinX()
        {
            float res = float.PositiveInfinity;
            try
            {
                foreach (Point2D p in points)
                {
                    if (p.X != float.NegativeInfinity && p.Y != float.NegativeInfinity)
                    {
                        res = p.X;
                        break;
                    }
                }

                foreach (Point2D p in points)
                {
                    if (p.X != float.NegativeInfinity && p.X < res)
                    {
                        res = p.X;
                    }
                }
            }
            catch (Exception e)
            {
                res = 0;
            }
            return res;
        }

        /// <summary>
        /// Highest Y, seeded from the first non-gap point. If there is no such point the seed stays
        /// 0, so empty input gives 0. Exceptions also give 0.
        /// </summary>
        public float getMaxY()
        {
            float max = 0;
            try
            {
                foreach (Point2D p in points)
                    if (p.X != float.NegativeInfinity && p.Y != float.NegativeInfinity)
                    {
                        max = p.Y;
                        break;
                    }

                foreach (Point2D p in points)
                {
                    if (p.Y > max)
                        max = p.Y;
                }
            }
            catch (Exception e)
            {
                max = 0;
            }
            return max;
        }

        /// <summary>
        /// Highest X with the same seeding rules as getMaxY; empty input gives 0.
        /// </summary>
        public float getMaxX()
        {
            float max = 0;
            try
            {
                foreach (Point2D p in points)
                    if (p.X != float.NegativeInfinity && p.Y != float.NegativeInfinity)
                    {
                        max = p.X;
                        break;
                    }

                foreach (Point2D p in points)
                {
                    if (p.X > max)
                        max = p.X;
                }
            }
            catch (Exception e)
            {
                max = 0;
            }
            return max;
        }

        /// <summary>
        /// Maps both X and Y into 0..1 with one shared minimum and maximum taken over both
        /// coordinates, so the aspect ratio is kept. The bounds come back through the ref
        /// parameters for deNormingOf2DArrayOfRealNumbers. Example: (0, 5) and (10, 20) give min 0
        /// and max 20, so (0, 0.25) and (0.5, 1).
        /// </summary>
        public void normingOf2DArrayOfRealNumbers(ref float minValue, ref float maxValue)  //Нормирование матрицы
        {
            int Height = points.Count;

            // These start values are near the float limits; with no points they come back
            // unchanged and nothing is modified.
            minValue = 3.402823e+38f;
            maxValue = -3.402823e+38f;

            for (int i = 0; i < Height; i++)
            {
                if (points[i].X < minValue)
                    minValue = points[i].X;
                if (points[i].Y < minValue)
                    minValue = points[i].Y;
                if (points[i].Y > maxValue)
                    maxValue = points[i].Y;
                if (points[i].X > maxValue)
                    maxValue = points[i].X;
            }

            // When every coordinate is equal, delta is 0 and the division turns every value into
            // NaN.
            float delta = maxValue - minValue;

            for (int i = 0; i < Height; i++)  //Нормирование
            {
                points[i].X = (points[i].X - minValue)/delta;
                points[i].Y = (points[i].Y - minValue)/delta;
            }
        }

        /// <summary>
        /// Inverse of the normalisation: value * (max - min) + min on both coordinates. Example:
        /// with the bounds 0 and 20 from above, 0.25 becomes 5 again.
        /// </summary>
        public void deNormingOf2DArrayOfRealNumbers(float minValue, float maxValue)
        {
            int Height = points.Count;
            int i;
            float delta = maxValue - minValue;
            for (i = 0; i < Height; i++)
            {
                points[i].X = points[i].X * delta + minValue;
                points[i].Y = points[i].Y * delta + minValue;
            }
        }
    }
}
