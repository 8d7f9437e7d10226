/*
 * Builds a list of 2D points, either from a fixed sample or from a semicolon-separated text file.
 * From the file it keeps only readings whose Z jumps by more than 5 % against a neighbour. It then
 * chains the points into polylines and writes them to a DXF file. The expected order is loadPoints
 * (or loadTXT), then findPolyLinesFromPoints, then saveDXF. All methods share the points list:
 * chains store indexes into it, and each Point2D's inuse flag marks points already taken by a
 * chain.
 */
using System;
using Core.Structure;
using System.Collections;
using System.Globalization;
using System.IO;

namespace Core.Structure
{
    public class Model2D
    {
        /// <summary>
        /// Appends every point of the cloud to points without clearing what is already there.
        /// </summary>
        public void loadPointsFromCloud2D(ref PointCloud2D cloud)
        {
            foreach (Point2D p in cloud.points)
                points.Add(p);
        }

        /// <summary>
        /// An empty name appends the fixed sample below, a name ending in txt is read by loadTXT,
        /// and any other name adds nothing.
        /// </summary>
        public void loadPoints(String fileName)
        {
            if (fileName == "")
            {
                // Kreis

                points.Add(new Point2D(520, 230, 0));
                points.Add(new Point2D(530, 236, 0));
                points.Add(new Point2D(540, 240, 0));
                points.Add(new Point2D(550, 236, 0));
                points.Add(new Point2D(560, 230, 0));
                points.Add(new Point2D(563, 218, 0));
                points.Add(new Point2D(560, 207, 0));
                points.Add(new Point2D(550, 201, 0));
                points.Add(new Point2D(540, 200, 0));
                points.Add(new Point2D(530, 204, 0));
                points.Add(new Point2D(522, 212, 0));
                points.Add(new Point2D(520, 230, 0));


                // Linie

                points.Add(new Point2D(24, 2309, 0));
                points.Add(new Point2D(25, 2308, 0));
                points.Add(new Point2D(26, 2309, 0));
                points.Add(new Point2D(27, 2308, 0));
                points.Add(new Point2D(28, 2309, 0));
                points.Add(new Point2D(29, 2308, 0));
                points.Add(new Point2D(28, 2309, 0));


                points.Add(new Point2D(31, 2301, 0));
                points.Add(new Point2D(32, 2301, 0));
                points.Add(new Point2D(33, 2301, 0));
                points.Add(new Point2D(34, 2301, 0));
                points.Add(new Point2D(35, 2301, 0));
                points.Add(new Point2D(36, 2301, 0));
                points.Add(new Point2D(37, 2301, 0));
            }
            if (fileName.EndsWith("txt"))
                loadTXT(fileName);
        }

        /// <summary>
        /// Reads one vertex per line and groups consecutive lines with the same Y into rows.
        /// add2DPoints filters each row along X when the row ends, and add2DPointsLines then
        /// compares rows column by column. The same reading may be passed to insertVertex by both
        /// passes.
        /// </summary>
        public void loadTXT(String fileName)
        {
            PointCloud2D cloud = new PointCloud2D();
            ArrayList line = new ArrayList();
            ArrayList pLines = new ArrayList();
            using (StreamReader sr = File.OpenText(fileName))
            {
                string s = "";
                Vertex3D vertex;
                Vertex3D lastVertex = null;
                line = new ArrayList();
                while ((s = sr.ReadLine()) != null)
                {
                    vertex = parseVertex(s);
                    if ((object)lastVertex == null)
                        lastVertex = vertex;
                    if (vertex.Y == lastVertex.Y)
                        line.Add(vertex);
                    else
                    {
                        // Y changed, so the finished row is filtered and stored, and the current
                        // vertex opens the next row.
                        add2DPoints(ref cloud, line);
                        pLines.Add(line);
                        line = new ArrayList();
                        line.Add(vertex);
                    }
                    lastVertex = vertex;
                }
                // The last row has no following Y change to close it, so it is handled here.
                add2DPoints(ref cloud, line);
                pLines.Add(line);
            }
            add2DPointsLines(ref cloud, pLines);
            foreach (Point2D p in cloud.points)
                points.Add(p);
        }

        /// <summary>
        /// Keeps a reading when its Z differs by more than 5 % from the reading at the same index
        /// in the previous row. The column limit comes from the first row, or from the second if
        /// the first has fewer than 5 entries. Shorter rows are compared only up to their own
        /// length, and column 0 is never compared.
        /// </summary>
        public void add2DPointsLines(ref PointCloud2D cloud, ArrayList lines)
        {
            int iteration = ((ArrayList)lines[0]).Count;
            if (iteration < 5)
                iteration = ((ArrayList)lines[1]).Count;

            for (int j = 1; j < lines.Count; j++)
            {
                for (int i = 1; i < iteration && i < ((ArrayList)lines[j]).Count && i < ((ArrayList)lines[j - 1]).Count; i++)
                {
                    // With a previous Z of 200, only a Z above 210 or below 190 is kept.
                    if (((Vertex3D)((ArrayList)lines[j])[i]).Z > ((Vertex3D)((ArrayList)lines[j - 1])[i]).Z * 1.05 ||
                            ((Vertex3D)((ArrayList)lines[j])[i]).Z < ((Vertex3D)((ArrayList)lines[j - 1])[i]).Z * 0.95)
                        cloud.insertVertex(new Point2D(((Vertex3D)((ArrayList)lines[j])[i]).X, ((Vertex3D)((ArrayList)lines[j])[i]).Y, ((Vertex3D)((ArrayList)lines[j])[i]).Z));
                }
            }
        }


        /// <summary>
        /// Keeps readings whose Z lies outside 95 %–105 % of the previous reading's Z. After a Z of
        /// 100, a Z of 106 is kept and 104 is not. The first reading has no predecessor and is
        /// never kept here.
        /// </summary>
        public void add2DPoints(ref PointCloud2D cloud, ArrayList line)
        {
            for (int i = 1; i < line.Count; i++)
            {
                if (((Vertex3D)line[i]).Z > ((Vertex3D)line[i - 1]).Z * 1.05 ||
                        ((Vertex3D)line[i]).Z < ((Vertex3D)line[i - 1]).Z * 0.95)
                    cloud.insertVertex(new Point2D(((Vertex3D)line[i]).X, ((Vertex3D)line[i]).Y, ((Vertex3D)line[i]).Z));
            }
        }


        /// <summary>
        /// Splits at the first and last semicolon, so "10;20;30" gives X 10, Y 20, Z 30.
        /// float.Parse uses the current culture. A line with fewer than two semicolons makes
        /// Substring throw.
        /// </summary>
        public Vertex3D parseVertex(String s)
        {
            Vertex3D v = new Vertex3D();
            v.X = float.Parse(s.Substring(0, s.IndexOf(';')));
            v.Y = float.Parse(s.Substring((s.IndexOf(';', 0) + 1), s.LastIndexOf(';') - s.IndexOf(';', 0) - 1));
            v.Z = float.Parse(s.Substring((s.LastIndexOf(';') + 1)));
            return v;
        }

        public ArrayList lines = new ArrayList();
        /// <summary>
        /// Polylines refer to these points by index, so entries must not be removed or reordered
        /// once chaining has run.
        /// </summary>
        public ArrayList points = new ArrayList();
        public ArrayList polyLines = new ArrayList();

        /// <summary>
        /// Writes an ENTITIES-only DXF to MyTest2.dxf in the working directory, overwriting any
        /// existing file. A chain that isCircle accepts becomes a CIRCLE. Any other chain becomes a
        /// POLYLINE with one VERTEX per link and a closing SEQEND.
        /// </summary>
        public void saveDXF()
        {
            String fileName = "MyTest2.dxf";
            using (StreamWriter sr = File.CreateText(fileName))
            {
                sr.WriteLine("0");
                sr.WriteLine("SECTION");
                sr.WriteLine("2");
                sr.WriteLine("ENTITIES");
                // Each entity takes the next handle, written in hex, so the first is 21, written
                // as 15.
                int handle = 20;
                foreach (PolyLineLine2D pl in polyLines)
                {
                    PolyLineLine2D current = pl;
                    // isCircle stores the fitted center and radius on current, which is the same
                    // object as pl, so it must run before x0, y0 and r are written.
                    if (isCircle(ref current))
                    {
                        handle++;
                        sr.WriteLine("  0");
                        sr.WriteLine("CIRCLE");
                        sr.WriteLine("5");
                        sr.WriteLine(handle.ToString("X"));
                        sr.WriteLine("8");
                        sr.WriteLine("0");
                        sr.WriteLine("10");
                        sr.WriteLine(current.x0.ToString(CultureInfo.InvariantCulture));
                        sr.WriteLine("20");
                        sr.WriteLine(current.y0.ToString(CultureInfo.InvariantCulture));
                        sr.WriteLine("30");
                        sr.WriteLine("0.0");
                        sr.WriteLine("40");
                        sr.WriteLine(current.r.ToString(CultureInfo.InvariantCulture));
                    }
                    else
                    {

                        sr.WriteLine("0");
                        sr.WriteLine("POLYLINE");
                        sr.WriteLine("5");
                        handle++;
                        sr.WriteLine(handle.ToString("X"));
                        // Group 70 = 1 marks the polyline closed, and 66 = 1 announces that VERTEX
                        // entities follow.
                        if (isClosed(ref current))
                        {
                            sr.WriteLine("70");
                            sr.WriteLine("1");
                        }
                        sr.WriteLine("8");
                        sr.WriteLine("0");
                        sr.WriteLine("66");
                        sr.WriteLine("1");
                        sr.WriteLine("10");
                        sr.WriteLine("0.0");
                        sr.WriteLine("20");
                        sr.WriteLine("0.0");
                        sr.WriteLine("30");
                        sr.WriteLine("0.0");

                        foreach (int i in current.pointLinks)
                        {
                            handle++;
                            sr.WriteLine("0");
                            sr.WriteLine("VERTEX");
                            sr.WriteLine("5");
                            sr.WriteLine(handle.ToString("X"));
                            sr.WriteLine("8");
                            sr.WriteLine("0");
                            sr.WriteLine("10");
                            sr.WriteLine(((Point2D)points[i]).X.ToString(CultureInfo.InvariantCulture));
                            sr.WriteLine("20");
                            sr.WriteLine(((Point2D)points[i]).Y.ToString(CultureInfo.InvariantCulture));
                            sr.WriteLine("30");
                            sr.WriteLine("0.0");
                        }
                        sr.WriteLine("0");
                        sr.WriteLine("SEQEND");
                        sr.WriteLine("5");
                        handle++;
                        sr.WriteLine(handle.ToString("X"));
                        sr.WriteLine("8");
                        sr.WriteLine("0");
                    }
                }
                handle++;
                sr.WriteLine("0");
                sr.WriteLine("ENDSEC");
                sr.WriteLine("0");
                sr.WriteLine("EOF");
            }
        }

        /// <summary>
        /// Starts a chain at each unused point and grows it from its newest point until
        /// getNextPoint rejects the candidate. Accepted points are marked in use, so each point
        /// ends up in exactly one chain, possibly a one-point chain.
        /// </summary>
        public void findPolyLinesFromPoints()
        {
            for (int i = 0; i < points.Count; i++)
            {
                if (!((Point2D)points[i]).inuse)
                {
                    ((Point2D)points[i]).inuse = true;
                    PolyLineLine2D poly = new PolyLineLine2D();
                    poly.pointLinks.Add(i);

                    int before = i;
                    while (getNextPoint(before, ref poly))
                    {
                        before = (int)poly.pointLinks[poly.pointLinks.Count - 1];
                    }
                    polyLines.Add(poly);
                }
            }
        }

        /// <summary>
        /// While the chain holds one point its average segment is 0, so the nearest point is taken
        /// regardless of distance. After that, the step must be under 10 times the average. With an
        /// average of 2, a neighbour 19 away is appended and one 21 away ends the chain.
        /// </summary>
        public bool getNextPoint(int index, ref PolyLineLine2D poly)
        {

            int next = getNearestPoint(index, ref poly);
            if (getAveragePolyLineLength(ref poly) > 0)
            {
                if (getDistance2D(index, next) < 10 * getAveragePolyLineLength(ref poly) && next != -1 && next == next)
                {
                    ((Point2D)points[next]).inuse = true;
                    poly.pointLinks.Add(next);
                    return true;
                }
            }
            else if (next != -1 && next == next)
            {
                ((Point2D)points[next]).inuse = true;
                poly.pointLinks.Add(next);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Linear scan for the closest point that is not the start, not in the chain, not in use,
        /// and shares the start's zFactor. Returns -1 when none qualifies.
        /// </summary>
        public int getNearestPoint(int index, ref PolyLineLine2D poly)
        {
            float dist = 100000000;
            int erg = -1;
            for (int i = 0; i < points.Count; i++)
            {
                if (i != index && !poly.contains(i) && !((Point2D)points[i]).inuse && ((Point2D)points[i]).zFactor == ((Point2D)points[index]).zFactor
                    && getDistance2D(index, i) < dist)
                {
                    erg = i;
                    dist = getDistance2D(index, i);
                }
            }
            return erg;
        }

        /// <summary>
        /// A chain of 3 or more points counts as closed when the gap d from its last point to its
        /// first lies strictly between 2/3 and 2 times the average segment. With an average of 3, a
        /// gap between 2 and 6 qualifies.
        /// </summary>
        public bool isClosed(ref PolyLineLine2D poly)
        {
            bool erg = false;
            if (poly.pointLinks.Count < 3)
                return false;
            float latestdist = getDistance2D((int)poly.pointLinks[poly.pointLinks.Count - 1], (int)poly.pointLinks[0]);
            if (latestdist > getAveragePolyLineLength(ref poly) - latestdist / 2
                && latestdist < getAveragePolyLineLength(ref poly) + latestdist / 2)
                erg = true;
            return erg;
        }

        /// <summary>
        /// For each point, finds the farthest other point and their midpoint; on a circle these
        /// approximate the diameter and the center. The chain is a circle when every two farthest
        /// distances differ by less than dist2, the spacing of its second and third points. Poly
        /// then gets half the mean distance as r and the mean midpoint as center.
        /// </summary>
        public bool isCircle(ref PolyLineLine2D poly)
        {
            if (poly.pointLinks.Count < 5)
                return false;

            float dist2 = getDistance2D((int)poly.pointLinks[1], (int)poly.pointLinks[2]);
            float maxDist = 0;
            float dist = 0;

            float xmidMax = 0;
            float ymidMax = 0;

            ArrayList dists = new ArrayList();
            ArrayList xmids = new ArrayList();
            ArrayList ymids = new ArrayList();
            for (int k = 0; k < poly.pointLinks.Count; k++)
            {
                maxDist = 0;

                for (int j = 0; j < poly.pointLinks.Count; j++)
                {
                    if (k != j)
                    {
                        dist = getDistance2D((int)poly.pointLinks[k], (int)poly.pointLinks[j]);
                        if (dist > maxDist)
                        {
                            maxDist = dist;
                            // xk - (xk - xj)/2 equals (xk + xj)/2, so X values 10 and 30 give 20.
                            xmidMax = ((Point2D)points[((int)poly.pointLinks[k])]).X - (((Point2D)points[((int)poly.pointLinks[k])]).X - ((Point2D)points[((int)poly.pointLinks[j])]).X) / 2;
                            ymidMax = ((Point2D)points[((int)poly.pointLinks[k])]).Y - (((Point2D)points[((int)poly.pointLinks[k])]).Y - ((Point2D)points[((int)poly.pointLinks[j])]).Y) / 2;
                        }
                    }
                }
                dists.Add(maxDist);
                xmids.Add(xmidMax);
                ymids.Add(ymidMax);

            }
            bool erg = true;
            for (int k = 0; k < dists.Count; k++)
            {
                for (int j = 0; j < dists.Count; j++)
                {
                    if (k != j)
                    {
                        if (!((float)dists[k] > (float)dists[j] - dist2
                            && (float)dists[k] < (float)dists[j] + dist2))
                        {
                            erg = false;
                            break;
                        }
                    }
                }
            }
            float distF = 0;
            float xF = 0;
            float yF = 0;
            for (int i = 0; i < dists.Count; i++)
                distF += (float)dists[i];
            for (int i = 0; i < xmids.Count; i++)
                xF += (float)xmids[i];
            for (int i = 0; i < ymids.Count; i++)
                yF += (float)ymids[i];
            distF /= dists.Count;
            xF /= xmids.Count;
            yF /= ymids.Count;

            if (erg)
            {
                poly.r = distF / 2;
                poly.x0 = xF;
                poly.y0 = yF;
                poly.iscircle = true;
            }
            return erg;
        }

        /// <summary>
        /// Appends nearest candidates until none is left or the candidate is closer than a third of
        /// the average segment. Points are not marked in use here. A -1 index makes getDistance2D
        /// return 0, which also ends the loop.
        /// </summary>
        public void findPolyLine(ref PolyLineLine2D poly)
        {
            int index;
            do
            {
                index = getNearestPoint((int)poly.pointLinks[poly.pointLinks.Count - 1], ref poly);
                if (getAveragePolyLineLength(ref poly) > 3 * getDistance2D(index, (int)poly.pointLinks[poly.pointLinks.Count - 1]))
                    index = -1;
                if (index != -1)
                    poly.pointLinks.Add(index);
            } while (index != -1);
        }

        /// <summary>
        /// Only segments between consecutive links are averaged, not the gap back to the start;
        /// segments of 3 and 4 give 3.5. Math.Max makes chains of 0 or 1 points return 0 instead of
        /// dividing by zero.
        /// </summary>
        public float getAveragePolyLineLength(ref PolyLineLine2D poly)
        {
            float erg = 0;
            for (int i = 1; i < poly.pointLinks.Count; i++)
            {
                erg += getDistance2D((int)poly.pointLinks[i - 1], (int)poly.pointLinks[i]);
            }
            return erg / Math.Max(1, poly.pointLinks.Count - 1);
        }

        /// <summary>
        /// Distance uses X and Y only. Any exception, such as an index of -1, yields 0.
        /// </summary>
        public float getDistance2D(int p1, int p2)
        {
            try
            {
                return (float)(System.Math.Sqrt(System.Math.Pow(((Point2D)points[p2]).X - ((Point2D)points[p1]).X, 2) +
                    System.Math.Pow(((Point2D)points[p2]).Y - ((Point2D)points[p1]).Y, 2)));
            }
            catch (Exception)
            {
                return 0;
            }
        }


    }

    public class Line2D_
    {
        public int idPoint1;
        public int idPoint2;
    }

    /// <summary>
    /// An ordered chain of indexes into Model2D.points. Model2D.isCircle fills r, x0, y0 and
    /// iscircle when it accepts the chain as a circle.
    /// </summary>
    public class PolyLineLine2D
    {
        public ArrayList pointLinks = new ArrayList();

        public bool contains(int index)
        {
            foreach (int i in pointLinks)
            {
                if (i == index)
                    return true;
            }
            return false;
        }

        public bool iscircle;
        public float r;
        public float x0;
        public float y0;

        public bool isCircle()
        {
            r = 100;
            x0 = 100;
            y0 = 200;
            return true;

        }
    }
}
