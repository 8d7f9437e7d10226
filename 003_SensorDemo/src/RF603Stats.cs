/*
 * A plain holder of four float Y statistics: maximum, minimum, average and peak-to-peak.
 */
namespace LannoVel
{
    public class RF603Stats
    {
        public float maxY;
        public float minY;
        public float averageY;
        public float peakPeak;
    }
}
