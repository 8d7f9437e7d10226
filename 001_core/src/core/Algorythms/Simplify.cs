/*
 * Thins a mesh down to a random subset of its vertices. SimpleMethodPointCloud first drops every
 * edge and face and clears each vertex's links. It then copies the coordinates into float arrays
 * and asks simplification for at most 7000 points. Finally it rebuilds the vertex list from the
 * result as new Vertex3D objects. Method index 1 selects random sampling without repeats. The
 * class is a lazily created singleton.
 */
using System;
using Core.Structure;



namespace Core.Algorythms
{
    public class Simplify
    {
        private static readonly object sync = new object();
        private static volatile Simplify simpify = null;

        private Simplify()
        {
        }

        public static Simplify Instance
        {
            get
            {
                if (simpify == null)
                {
                    lock (sync)
                    {
                        if (simpify == null)
                        {
                            simpify = new Simplify();
                        }
                    }
                }
                return simpify;
            }
        }

        public void SimpleMethodPointCloud(Mesh3D mesh)
        {
            // Topology is cleared before the vertices are replaced, because the rebuilt Vertex3D
            // objects are not linked to the old edges and faces.
            mesh.edges.Clear();
            mesh.faces.Clear();

            foreach (Vertex3D v in mesh.vertices)
            {
                v.faces.Clear();
                v.edges.Clear();
            }
            int nx, mx; //number of points 
            float[][] points;
            mx = 3;
            nx = mesh.vertices.Count;
            points = new float[nx][];
            int jj = 0;
            foreach (Vertex3D v in mesh.vertices)
            {
                points[jj] = new float[3] { v.X, v.Y, v.Z };
                jj++;
            }


            int ny;
            // This caps the output size. A mesh of 20000 vertices keeps 7000 of them, while a mesh
            // of 500 keeps all 500, in shuffled order.
            ny = Math.Min(7000, nx);
            float[][] rpoints = new float[ny][];
            // rpoints is reallocated inside randomSimplification, which is why it is passed by
            // ref. points is also reordered in place as a side effect.
            simplification(points, nx, mx, ref rpoints, ny, 1);
            mesh.vertices.Clear();
            for (int i = 0; i < ny; i++)
            {
                mesh.vertices.Add(new Vertex3D(rpoints[i][0], rpoints[i][1], rpoints[i][2]));
            }

        }
        /// <summary>
        /// Any index other than 1 leaves y as it was passed in.
        /// </summary>
        private void simplification(float[][] x, int nx, int mx, ref float[][] y, int ny, int simplificationMethodIndex)
        {
            //x - original point set, nx - number of points in x, mx - number of fenatures in every point (3 in out case)
            //y - simplified point set, ny - number of points in y, mx - number of fenatures in every point (3 in out case)
            switch (simplificationMethodIndex)
            {
                case 1:
                    {
                        randomSimplification(x, nx, mx, ref y, ny);
                        break;
                    }
            }
        }
        /// <summary>
        /// This is a partial Fisher–Yates shuffle. At each step, an index drawn from [count, nx) is
        /// swapped into slot count, and that slot is copied to y. The first ny slots therefore form
        /// a sample without repeats. For example, with nx=5 and ny=2, the first pick comes from
        /// 0..4 and the second from 1..4. It needs ny &lt;= nx, or rnd.Next receives a negative
        /// bound and throws.
        /// </summary>
        private void randomSimplification(float[][] x, int nx, int mx, ref float[][] y, int ny)
        {
            int i, j, count;
            int index;
            float[] swap;
            // The Random is created without a seed on each call, so the sample cannot be
            // reproduced from the inputs.
            Random rnd = new Random();
            count = 0;
            y = new float[ny][];
            for (i = 0; i < ny; i++)
            {
                // Rows are sized 3 while the copy loop runs to mx, so mx must not be larger than
                // 3.
                y[i] = new float[3];
            }
            while (count < ny)
            {
                index = count + rnd.Next(nx - count);
                swap = x[index];
                x[index] = x[count];
                x[count] = swap;
                for (j = 0; j <= mx - 1; j++)
                {
                    y[count][j] = x[count][j];
                }
                count++;
            }
        }
    }

    
}
