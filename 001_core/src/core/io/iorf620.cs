/*
 * Builds a mesh from a binary profile file. OpenMesh reads profiles of 1024 float X/Y pairs and
 * resamples each one at a shared X step, over the X range that every profile covers. It fills low
 * heights from their left neighbor and spaces the profiles stepY apart along Y. It then loads the
 * grid into the mesh as a structured cloud and calls createBox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Structure;
using System.IO;
using Core.Profiles;

namespace Core.io
{
    //--------------------------------ioRF620-----------------------------------------

    public class iorf620
    {
      
        /// <summary>
        /// Does nothing if the file is missing. Otherwise the given mesh is loaded in place.
        /// </summary>
        public static void OpenMesh(ref Mesh3D mesh, string fileName, float range, float stepX, float stepY)
        {
            if (File.Exists(fileName))
            {

                BinaryReader reader = new BinaryReader(File.OpenRead(fileName));
                Profile p;
                List<Profile> pl = new List<Profile>();
                int i;
                Point2D pf;

                try
                {
                    // CanRead stays true while the stream is open, so the loop ends when
                    // ReadSingle throws EndOfStreamException. That exception derives from
                    // IOException and is caught below. A profile cut short by the end of the file
                    // is not added to pl.
                    while(reader.BaseStream.CanRead==true)
                    {
                        p = new Profile();
                        for (i = 0; i < 1024; i++)
                        {
                            pf = new Point2D(reader.ReadSingle(), reader.ReadSingle(), 0.0f);
                            // Infinite or NaN pairs are skipped, so a profile can hold fewer than
                            // 1024 points.
                            if (!(Single.IsInfinity(pf.X) || Single.IsNaN(pf.X) || Single.IsInfinity(pf.Y) || Single.IsNaN(pf.Y)))
                               p.points.Add(pf);
                          }
                        pl.Add(p);
                    }
                }
                catch (IOException e)
                {

                }
                reader.Close();

                // Finds the X range shared by every profile: the smallest profile maximum and the
                // largest profile minimum. For example, profiles spanning 0..10 and 2..12 give
                // 2..10.
                float minmaxX = float.PositiveInfinity;
                float maxminX = float.NegativeInfinity;
                int ff = 0;

                for (ff = 0; ff < pl.Count; ff++)
                {
                    if (minmaxX > pl[ff].getMaxX())
                        minmaxX = pl[ff].getMaxX();
                    if (maxminX < pl[ff].getMinX())
                        maxminX = pl[ff].getMinX();
                }

                StructuredCloud3D cloud = new StructuredCloud3D();

                ArrayList l  = new ArrayList();
                for (int j = 0; j < pl.Count; j++)
                {
                    l = new ArrayList();
                    // Samples from maxminX up to, but not including, minmaxX. With 2..10 and stepX
                    // 0.5 that is 16 samples, from 2 to 9.5. stepX must be positive when the range
                    // is not empty, or the loop never ends.
                    for (float n = maxminX; n < minmaxX; n = n + stepX)
                    {
                        float y = pl[j].getYValueForX(n);
                        // y != y is true only for NaN. Together with the next two checks, any NaN
                        // or infinite interpolation result becomes 0.
                        if (y != y)
                            y = 0.0f;
                        if (Single.IsNaN(y))
                            y = 0.0f;
                        if (Single.IsInfinity(y))
                            y = 0.0f;
                        Vertex3D t = new Vertex3D(n, 0.0f, y);
                        l.Add(t);
                    }
                    // Interior samples with Z at or below 4.01 take the Z of the sample before
                    // them, which may itself have just been replaced. A run of low values
                    // therefore takes the last higher value to its left, and zeros from bad
                    // interpolation are included. The first and last samples are kept. Example: Z
                    // values 7, 3, 2, 8 become 7, 7, 7, 8.
                    for (int a = 1; a < l.Count - 1; a++)
                        if (((Vertex3D)l[a]).Z <= 4.01f)
                            ((Vertex3D)l[a]).Z = ((Vertex3D)l[a - 1]).Z;

                    cloud.r.Add(l);
                }

                // Y is set after sampling, from each line's index: profile cc sits at cc*stepY.
                // For example, stepY 0.2 puts the fourth profile at 0.6.
                for (int cc = 0; cc < cloud.r.Count; cc++)
                    for (int dd = 0; dd < ((ArrayList)cloud.r[cc]).Count; dd++)
                    {
                        ((Vertex3D)((ArrayList)cloud.r[cc])[dd]).Y = stepY * cc;
                    }
                // The cloud is handed over only after every vertex has its X, Y and Z, and
                // createBox runs after loading.
                mesh.loadFromStructuredCloud(cloud);
                mesh.createBox();
            }

            
        }
    }
}
