using System;
using System.Collections;
using System.IO;

using Core.Profiles;
using Core.Structure;

namespace Core.io
{
    //--------------------------------ioFPF-----------------------------------------

    public class ioFPF
    {
        private Stream fileStream;

        public static void Open(ref PointCloud3D cloud, string filename)
        {


        }

        /// <summary>
        /// Reads 6-byte records: 3 ignored bytes, a direction byte and a little-endian 16-bit
        /// measure. A missing file leaves the mesh untouched.
        /// </summary>
        public static void OpenMesh(ref Mesh3D mesh, string fileName, float range, float stepX, float stepY)
        {

            if (File.Exists(fileName))
            {

                BinaryReader reader = new BinaryReader(File.OpenRead(fileName));

                StructuredCloud3D cl = new StructuredCloud3D();

                float z = 0.0f;
                MeasureData mes;
                bool lineValid;
                bool lastLineValid = false;
               

                ArrayList l = new ArrayList();

                byte[] arr = new byte[3];
                int n = 0;

                // A short final record throws EndOfStreamException, which ends reading; any other
                // exception ends it too.
                try
                {
                    while(true)
                    {
                        n = reader.Read(arr, 0, 3);
                        if (n == 0)    // if 0 bytes has been readed, we reached end of file
                            break;
                        mes.direction = reader.ReadByte();
                        mes.measure = reader.ReadUInt16(); 

                        // Direction 0 or 1 counts as the set state; stretches split as in
                        // ioDSF.loadFromDSF.
                        if (mes.direction < 2)
                            lineValid = true;
                        else lineValid = false;
                        if (lineValid != lastLineValid)
                        {
                            if (l.Count > 1)
                            {
                                if (lineValid)
                                {
                                    cl.r.Add(l);
                                    l = new ArrayList();
                                }
                            }
                            if (l.Count > 1)
                                if (lineValid == false)
                                    l = new ArrayList();
                        }

                        // Measure 0 gives range, 16384 gives 0; every record carries a measure
                        // here.
                        z = range - range * mes.measure / (16384);
                        l.Add(new Vertex3D(0.0f, 0.0f, z));

                        lastLineValid = lineValid;
                    }
                }
                catch (EndOfStreamException wrongEoS)
                {
                }
                catch (Exception notgood)
                {
                }
                // Drops up to two leading lines but always keeps one: 3 lines become 1, 2 become
                // 1. The pending stretch is never added.
                if (cl.r.Count > 1)
                    cl.r.RemoveAt(0);
                if (cl.r.Count > 1)
                    cl.r.RemoveAt(0);

                cl.shrink();
                cl.createXY(stepX, stepY);
                mesh.loadFromStructuredCloud(cl);
                mesh.createBox();
                reader.Close();

            }
        }
              

        public static void SaveMesh(Mesh3D mesh, string fileName)
        {

        }
    }

}
