/*
 * Stores a serializable measurement setup: named reference points, pairs of those points with a
 * result value and a visualise flag, and a MasterReplika holding a planned and a real list of each
 * plus a profile name. Points are looked up by name.
 */
using System;
using System.Collections.Generic;

using Core.Structure;
using Core.Profiles;


[Serializable()]
public class RPoint
{
    public float xPosition = 0;
    public float xNeighborhood = 0;
    public float value = 0;
    public String function = "";
    public float tolerance = 1;
    public String name = "";
    public Point2D point = new Point2D(0, 0, 0);

}

[Serializable()]
public class MeasurePair
{
    public RPoint p1;
    public RPoint p2;
    public bool visualise;
    public float res;
    public String function = "";

}

[Serializable()]
public class MasterReplika
{
    public List<RPoint> points = new List<RPoint>();
    public List<MeasurePair> measures = new List<MeasurePair>();
    public List<RPoint> realPoints = new List<RPoint>();
    public List<MeasurePair> realMeasures = new List<MeasurePair>();
    public string mProfileName = "";

    /// <summary>
    /// The two profiles are excluded from serialization, so they are null after deserialization
    /// until set again.
    /// </summary>
    [NonSerialized()]
    public Profile profileA;
    [NonSerialized()]
    public Profile profileB;

    /// <summary>
    /// Exact-name linear search that returns the first match or null. getRealPoint does the same
    /// over realPoints.
    /// </summary>
    public RPoint getPoint(String pn)
    {
        foreach (RPoint rp in points)
        {
            if (rp.name == pn)
                return rp;
        }
        return null;
    }

    public RPoint getRealPoint(String pn)
    {
        foreach (RPoint rp in realPoints)
        {
            if (rp.name == pn)
                return rp;
        }
        return null;
    }
}
