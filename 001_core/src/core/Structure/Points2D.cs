/*
 * Defines a serializable 2D point that also carries a zFactor value and an inuse flag. Ordering in
 * CompareTo and in all four comparison operators looks only at X, so Y is ignored and sorting a
 * list of points orders them by X alone.
 */
using System;

namespace Core.Structure {
    [Serializable]
    public class Point2D : IComparable {
        public float X;
        public float Y;

        /// <summary>
        /// Not set by the constructor, so it starts false.
        /// </summary>
        public bool inuse;
        public float zFactor;

        public Point2D(float x, float y, float z) {
            this.X = x;
            this.Y = y;

            this.zFactor = z;
        }

        /// <summary>
        /// Any non-Point2D argument, null included, fails the type test and throws. Points with
        /// equal X compare as 0 whatever their Y.
        /// </summary>
        public int CompareTo(object obj) {
            if (obj is Point2D) {
                Point2D temp = (Point2D)obj;
                return this.X.CompareTo(temp.X);
            }
            throw new ArgumentException("");
        }

         static public Point2D operator +(Point2D w, Point2D ver) {

             // == is not overloaded here, so these are plain reference checks. Either operand
             // being null yields null rather than throwing.
             if (w == null || ver == null) { return null; }


             // The sum never inherits zFactor; for example, (1,2) + (3,4) gives (4,6) with zFactor
             // 0.
             return new Point2D(w.X + ver.X, w.Y + ver.Y, 0);
         }

         static public Point2D operator -(Point2D w, Point2D ver) {

             if (w == null || ver == null) { return null; }

             return new Point2D(w.X - ver.X, w.Y - ver.Y, 0);
         }

         static public bool operator >(Point2D w, Point2D ver) {

             // With a null on either side, every comparison operator returns false, so a <= b and
             // a >= b can both be false.
             if (w == null || ver == null) { return false; }

             if (w.X > ver.X) { return true; }

             return false;
         }

         static public bool operator <(Point2D w, Point2D ver) {

             if (w == null || ver == null) { return false; }

             if (w.X < ver.X) { return true; }

             return false;
         }

         static public bool operator >=(Point2D w, Point2D ver) {

             if (w == null || ver == null) { return false; }

             if (w.X >= ver.X) { return true; }

             return false;
         }

         static public bool operator <=(Point2D w, Point2D ver) {

             if (w == null || ver == null) { return false; }

             if (w.X <= ver.X) { return true; }
             
             return false;
         }

    }
}
