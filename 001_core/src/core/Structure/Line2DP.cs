/*
 * A list of Point2D values that can smooth its Y values in place with a sliding median.
 */
using System;
using System.Collections.Generic;


namespace Core.Structure
{
    public class Line2DP : System.Collections.Generic.List<Point2D>
    {

        /// <summary>
        /// n is Count/100, and lists under 100 points return unchanged. Each interior Y becomes the
        /// median of the 2n+1 original Y values around it, taken from the ys copy. The n points at
        /// each end keep their values. For example, 250 points give n=2, a window of 5 values and
        /// the median at index 2.
        /// </summary>
        public void applyMedian()
        {
            List<Single> list = new List<Single>();
            List<Single> ys = ConvertAll(p => p.Y);
            int n = Count / 100;
            if (n == 0)
                return;
            for (int i = n; i < Count - n; i++)
            {
                list.Clear();
                for (int k = -n; k <= n; k++)
                {
                    list.Add(ys[i + k]);
                }
                list.Sort();
                this[i].Y = list[n];
            }
        }

        public Line2DP()
            : base()
        {

        }
    }
}
