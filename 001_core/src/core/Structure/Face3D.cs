/*
 * Represents a triangle by three vertices and three edges, with an optional unit normal. The
 * vertex constructor creates the edges v1-v2, v2-v3 and v3-v1 and adds them, along with the face,
 * to each vertex's lists, so building a face changes its vertices. The edge constructor works out
 * the vertices from shared endpoints but adds nothing to any list. normal stays null until
 * normalize is called.
 */
using System;

namespace Core.Structure
{
    public class Face3D
    {

        public Normal normal;
        public Vertex3D v1;
        public Vertex3D v2;
        public Vertex3D v3;
        public Edge3D e1;
        public Edge3D e2;
        public Edge3D e3;

        public Face3D(Vertex3D v1_, Vertex3D v2_, Vertex3D v3_)
        {
            v1 = v1_;
            v2 = v2_;
            v3 = v3_;
            e1 = new Edge3D(v1, v2);
            v1.edges.Add(e1);
            v2.edges.Add(e1);
            e2 = new Edge3D(v2, v3);
            v2.edges.Add(e2);
            v3.edges.Add(e2);
            e3 = new Edge3D(v3, v1);
            v3.edges.Add(e3);
            v1.edges.Add(e3);
            v1.faces.Add(this);
            v2.faces.Add(this);
            v3.faces.Add(this);
        }

        /// <summary>
        /// Assumes that consecutive edges share an endpoint. v1 is the first edge's v1. v2 is the
        /// second edge's v1, unless that equals v1, in which case it is the second edge's v2. v3 is
        /// picked the same way from the third edge against v2. The comparisons use Vertex3D's
        /// coordinate-based ==.
        /// </summary>
        public Face3D(Edge3D v1_, Edge3D v2_, Edge3D v3_)
        {
            v1 = v1_.v1;
            if (v1_.v1 != v2_.v1)
            {
                v2 = v2_.v1;
                if (v2_.v1 != v3_.v1)
                    v3 = v3_.v1;
                else v3 = v3_.v2;
            }
            else
            {
                v2 = v2_.v2;
                if (v2_.v2 != v3_.v1)
                    v3 = v3_.v1;
                else v3 = v3_.v2;
            }
            e1 = v1_;
            e2 = v2_;
            e3 = v3_;
        }

        /// <summary>
        /// Uses the coordinate-based ==, checking v1, then v2, then v3. The first corner at the
        /// same position is replaced by the object passed in, even if it is a different object.
        /// </summary>
        public void updateVertex(Vertex3D v)
        {
            if (v1 == v)
            {
                v1 = v;
                return;
            }
            if (v2 == v)
            {
                v2 = v;
                return;
            }
            if (v3 == v)
            {
                v3 = v;
                return;
            }
        }

        public void normalize()
        {
            normal = new Normal(0.0f, 0.0f, 0.0f);
            // This is the cross product of (v3 − v2) and (v1 − v2). For example, v1=(0,1,0),
            // v2=(0,0,0) and v3=(1,0,0) give (0,0,1).
            normal.X = (v3.Y - v2.Y) * (v1.Z - v2.Z) - (v1.Y - v2.Y) * (v3.Z - v2.Z);
            normal.Y = (v1.X - v2.X) * (v3.Z - v2.Z) - (v3.X - v2.X) * (v1.Z - v2.Z);
            normal.Z = (v3.X - v2.X) * (v1.Y - v2.Y) - (v1.X - v2.X) * (v3.Y - v2.Y);

            float length = (float)Math.Sqrt(Math.Pow(normal.X, 2) + Math.Pow(normal.Y, 2) + Math.Pow(normal.Z, 2));
            // A degenerate triangle has length 0. Dividing by 1 instead keeps its normal at zero
            // rather than NaN.
            if (length == 0)
                length = 1;

            normal.X = normal.X / length;
            normal.Y = normal.Y / length;
            normal.Z = normal.Z / length;

            // Zero components, including negative zero, are set to 0.0001, so no component ends up
            // exactly zero. The (0,0,1) example above becomes (0.0001, 0.0001, 1).
            if (normal.X == 0)
                normal.X = 0.0001f;

            if (normal.Y == 0)
                normal.Y = 0.0001f;

            if (normal.Z == 0)
                normal.Z = 0.0001f;

        }
    }
}
