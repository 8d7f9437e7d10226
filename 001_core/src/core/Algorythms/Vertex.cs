/*
 * Simple data holders for grid-based geometry: a float point, integer pairs and triples, an
 * untyped vertex list, and a triangle whose corners carry grid indices.
 * TriangleWithVerticesFromKnots and VertexFromKnots copy the coordinate and normal arrays element
 * by element. Later edits to the source arrays therefore do not reach the stored objects.
 */
using System;
using System.Windows.Forms;
using Core.Structure;

namespace Core.Algorythms
{
    public class Vertex

    {
        public float x, y, z;
        public Vertex(float x_, float y_, float z_)
        {
            x = x_; y = y_; z = z_;
        }
    }

    public class VoronoiField
    {
        public System.Collections.ArrayList vertices;

        public VoronoiField()
        {
            vertices = new System.Collections.ArrayList();
        }

    }

    public class PairOfIntegers
    {
        public Int32 i1;
        public Int32 i2;

        public PairOfIntegers(Int32 i1_, Int32 i2_)
        {
            i1 = i1_;
            i2 = i2_;
        }
    }

    public class TripleOfIntegers
    {
        public Int32 i1;
        public Int32 i2;
        public Int32 i3;

        public TripleOfIntegers(Int32 i1_, Int32 i2_, Int32 i3_)
        {
            i1 = i1_;
            i2 = i2_;
            i3 = i3_;
        }
    }

    public class TriangleWithVerticesFromKnots
    {
        /// <summary>
        /// There are always three corners. The constructor reads indexes 0 to 2 of both of its
        /// arguments, so a shorter array throws.
        /// </summary>
        public VertexFromKnots[] vertex = new VertexFromKnots[3];
        public float[] normalVector = new float[3];

        public TriangleWithVerticesFromKnots(VertexFromKnots[] vertex_, float[] normalVector_)
        {
            for (int i = 0; i <= 2; i++)
            {
                float[] coordin_ = new float[3];
                coordin_[0] = vertex_[i].coordinate[0];
                coordin_[1] = vertex_[i].coordinate[1];
                coordin_[2] = vertex_[i].coordinate[2];
                // Each corner is built from a new coordinate array, which VertexFromKnots then
                // copies again into its own array. The two index values keep their order, Y then
                // X.
                vertex[i] = new VertexFromKnots(vertex_[i].indexY, vertex_[i].indexX, coordin_);
                normalVector[i] = normalVector_[i];
            }
        }
    }

    public class VertexFromKnots
    {
        public int indexY;
        public int indexX;
        /// <summary>
        /// Allocated with the object and filled by value, so coordinate_ must hold at least three
        /// floats.
        /// </summary>
        public float[] coordinate = new float[3];

        public VertexFromKnots(int indexY_, int indexX_, float[] coordinate_)
        {
            indexY = indexY_;
            indexX = indexX_;
            coordinate[0] = coordinate_[0];
            coordinate[1] = coordinate_[1];
            coordinate[2] = coordinate_[2];
        }

    }

}
