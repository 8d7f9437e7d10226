/*
 * Defines mutable 3D and 2D points with arithmetic and comparison operators. Vertex3D also carries
 * lists of the edges and faces that use it, and a private color. The color is white from the
 * default constructor and blue from the other constructor and from setXYZ. Equality compares
 * coordinates exactly, not references. CompareTo orders by the sum of the coordinates, while <, >,
 * <= and >= need every axis to agree, so the two orderings can give different answers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
namespace Core
{
    public class Vertex3D : IComparable
    {
        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }

        private Color color;

        /// <summary>
        /// Each instance starts with empty lists. Face3D's vertex constructor adds to them, and
        /// Simplify clears them before it rebuilds a mesh.
        /// </summary>
        public List<Core.Structure.Edge3D> edges = new List<Core.Structure.Edge3D>();
        public List<Core.Structure.Face3D> faces = new List<Core.Structure.Face3D>();

        public Vertex3D()
        {
            X = 0.0f;
            Y = 0.0f;
            Z = 0.0f;
            color = Color.White;
        }

        public Vertex3D(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;

            color = Color.Blue;
        }

        /// <summary>
        /// Orders by X+Y+Z, so (1,0,0) and (0,0,1) compare as equal even though == says they
        /// differ. Any other type, null included, throws ArgumentException.
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (obj is Vertex3D)
            {
                Vertex3D temp = (Vertex3D)obj;
                 return (X + Y + Z).CompareTo(temp.X + temp.Y + temp.Z);
             }

            throw new ArgumentException("");
        }

        /// <summary>
        /// The casts to object stop this operator from calling itself. Two nulls are equal, and a
        /// single null is not equal to a vertex. Otherwise floats are compared exactly, so values
        /// that differ only by rounding are unequal, and a vertex with a NaN coordinate is never
        /// equal to itself.
        /// </summary>
        public static bool operator ==(Vertex3D w, Vertex3D ver)
        {
            if ((object)w == null || (object)ver == null)
                return (object)w == (object)ver;

            if ((w.X == ver.X) && (w.Y == ver.Y) && (w.Z == ver.Z))
                return true;
            else return false;
        }

        /// <summary>
        /// Returns a new vertex with empty edge and face lists; neither operand is changed.
        /// </summary>
        public static Vertex3D operator +(Vertex3D w, Vertex3D ver)
        {
            return new Vertex3D((w.X + ver.X), (w.Y + ver.Y), (w.Z + ver.Z));
        }

        public static Vertex3D operator -(Vertex3D w, Vertex3D ver)
        {
            return new Vertex3D((w.X - ver.X), (w.Y - ver.Y), (w.Z - ver.Z));
        }

        /// <summary>
        /// The exact inverse of ==, with the same handling of nulls.
        /// </summary>
        public static bool operator !=(Vertex3D w, Vertex3D ver)
        {
            if ((object)w == null || (object)ver == null)
                return (object)w != (object)ver;
            if ((w.X != ver.X) || (w.Y != ver.Y) || (w.Z != ver.Z))
                return true;
            else return false;
        }

        /// <summary>
        /// Needs every axis to be strictly greater. (2,2,2) &gt; (1,1,1) holds, but (2,0,2) and
        /// (1,1,1) are ordered neither way. There is no null check, so a null operand throws
        /// NullReferenceException.
        /// </summary>
        public static bool operator >(Vertex3D w, Vertex3D ver)
        {

            if ((w.X > ver.X) && (w.Y > ver.Y) && (w.Z > ver.Z))
                return true;
            else return false;
        }

        public static bool operator <(Vertex3D w, Vertex3D ver)
        {

            if ((w.X < ver.X) && (w.Y < ver.Y) && (w.Z < ver.Z))
                return true;
            else return false;
        }

        /// <summary>
        /// Needs &gt;= on every axis, so it is not the negation of &lt;.
        /// </summary>
        public static bool operator >=(Vertex3D w, Vertex3D ver)
        {

            if ((w.X >= ver.X) && (w.Y >= ver.Y) && (w.Z >= ver.Z))
                return true;
            else return false;
        }

        public static bool operator <=(Vertex3D w, Vertex3D ver)
        {

            if ((w.X <= ver.X) && (w.Y <= ver.Y) && (w.Z <= ver.Z))
                return true;
            else return false;
        }

        /// <summary>
        /// Also resets color to blue, as the coordinate constructor does.
        /// </summary>
        public void setXYZ(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
            color = Color.Blue;
        }

    }

    /// <summary>
    /// Follows the same rules as Vertex3D on two axes, without the edge and face lists.
    /// </summary>
    public class Vertex2D : IComparable
    {
        public float X { get; set; }

        public float Y { get; set; }

        private Color color;

        public Vertex2D()
        {
            X = 0.0f;
            Y = 0.0f;

            color = Color.White;
        }

        public Vertex2D(float x, float y)
        {
            X = x;
            Y = y;

            color = Color.Blue;
        }

        /// <summary>
        /// Orders by X+Y, so (3,1) and (2,2) compare as equal; any other type throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (obj is Vertex2D)
            {
                Vertex2D temp = (Vertex2D)obj;
                    return (X + Y).CompareTo(temp.X + temp.Y);
            }
            throw new ArgumentException("");
        }

        /// <summary>
        /// Compares coordinates exactly after the reference-based null checks.
        /// </summary>
        public static bool operator ==(Vertex2D w, Vertex2D ver)
        {
            if ((object)w == null || (object)ver == null)
                return (object)w == (object)ver;

            if ((w.X == ver.X) && (w.Y == ver.Y))
                return true;
            else return false;
        }

        public static Vertex2D operator +(Vertex2D w, Vertex2D ver)
        {
            return new Vertex2D((w.X + ver.X), (w.Y + ver.Y));
        }

        public static Vertex2D operator -(Vertex2D w, Vertex2D ver)
        {
            return new Vertex2D((w.X - ver.X), (w.Y - ver.Y));
        }

        public static bool operator !=(Vertex2D w, Vertex2D ver)
        {
            if ((object)w == null || (object)ver == null)
                return (object)w != (object)ver;
            if ((w.X != ver.X) || (w.Y != ver.Y))
                return true;
            else return false;
        }

        /// <summary>
        /// Needs both axes to be strictly greater, so (2,0) and (1,1) are ordered neither way.
        /// </summary>
        public static bool operator >(Vertex2D w, Vertex2D ver)
        {

            if ((w.X > ver.X) && (w.Y > ver.Y))
                return true;
            else return false;
        }

        public static bool operator <(Vertex2D w, Vertex2D ver)
        {

            if ((w.X < ver.X) && (w.Y < ver.Y))
                return true;
            else return false;
        }

        public static bool operator >=(Vertex2D w, Vertex2D ver)
        {

            if ((w.X >= ver.X) && (w.Y >= ver.Y))
                return true;
            else return false;
        }

        public static bool operator <=(Vertex2D w, Vertex2D ver)
        {

            if ((w.X <= ver.X) && (w.Y <= ver.Y))
                return true;
            else return false;
        }

        public void setXY(float x, float y)
        {
            X = x;
            Y = y;
            color = Color.Blue;
        }
    }

}
