/*
 * Writes and reads a raw binary file made of six-byte records. createTmpFile creates an empty file
 * with a unique name, and appendDataToFile adds bytes to it. loadFromDSF turns the records into a
 * StructuredCloud3D: a list of lines whose vertices carry only a Z height, with X and Y left at 0.
 * The class is a lazily created singleton that holds no other state.
 */
using System;
using System.IO;

using Core.Structure;

namespace Core.io
{
    public class ioDSF
    {
        private static readonly object sync = new object();
        private static volatile ioDSF instance = null;

        private ioDSF()
        {
        }

        public static ioDSF Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (sync)
                    {
                        if (instance == null)
                        {
                            instance = new ioDSF();
                        }
                    }
                }
                return instance;
            }
        }
        //----------------------------------------------------------------------------
        public string createTmpFile()
        {
            // Guid.NewGuid makes the name unique. The tmp subfolder under application data must
            // already exist, because File.Open creates files but not folders.
            string fileName = Environment.GetFolderPath((Environment.SpecialFolder.ApplicationData)) + "\\tmp\\" + Guid.NewGuid() + ".dsf";
            BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create));
           
            // The file is closed at once, which leaves it empty and ready for appendDataToFile.
            writer.Close();
            return fileName;
        }
        //--------------------------------------------
        public void appendDataToFile(string fileName, uint aSize, byte[] arr)
        {
            // Append mode creates the file if it is missing. The loop writes the first aSize bytes
            // one at a time, so aSize larger than arr.Length throws IndexOutOfRangeException.
            using (BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Append)))
            {
                for (int n = 0; n < aSize; n++)
                {
                    writer.Write(arr[n]);
                }
            }
        }
        //--------------------------------------------
        public StructuredCloud3D loadFromDSF(string fileName, float range)
        {
            // Splits the records into lines using bit 1 of byte 4. A run of records with the bit
            // clear becomes one line when a record with the bit set follows it. A run with the bit
            // set is dropped when a record with the bit clear follows it. A run of only one record
            // is neither saved nor dropped; it merges into the run after it. Example flags
            // 0,0,1,1,0,0,1 save two lines, the first two records and then records five and six.
            StructuredCloud3D cl = new StructuredCloud3D();

            float z = 0.0f;
            byte[] arr = new byte[6];
            bool lineValid;
            bool lastLineValid = false;

            int measure = 0;
            System.Collections.ArrayList l = new System.Collections.ArrayList();

            if (File.Exists(fileName))
            {

                // BinaryReader.ReadBytes returns a shorter array at end of file instead of
                // throwing, so the loop stops at the length check below. A trailing partial record
                // is ignored.
                BinaryReader reader = new BinaryReader(File.OpenRead(fileName));

                try
                {
                    while (true)
                    {
                       
                        arr = reader.ReadBytes(6);
                        if (arr.Length < 6)
                            break;
                        if ((arr[4] & 2) == 2)
                        {
                            lineValid = true;
                        }
                        else
                        {
                            lineValid = false;
                        }
                        if (lineValid != lastLineValid)
                        {
                            if (l.Count > 1)
                            {
                                if (lineValid)
                                {
                                    cl.r.Add(l);
                                    l = new System.Collections.ArrayList();
                                }
                            }
                            if (l.Count > 1)
                                if (lineValid == false)
                                    l = new System.Collections.ArrayList();
                        }

                        // When bit 0 is set, a new height is decoded from the low nibbles of bytes
                        // 0 to 3, with byte 0 as the lowest. Otherwise the record repeats the
                        // previous height, which starts at 0. All other bits of bytes 0 to 3, and
                        // byte 5, are ignored.
                        if ((arr[4] & 1) == 1)
                        {
                            measure = (arr[0] & 0x0F);
                            measure |= ((arr[1]) & 0x0F) << 4;
                            measure |= ((arr[2]) & 0x0F) << 8;
                            measure |= ((arr[3]) & 0x0F) << 12;
                            // Maps the measure onto a range scale. With range 100, measure 0 gives
                            // 100, measure 8192 (only byte 3's nibble set, to 2) gives 50, and
                            // 16384 gives 0. Measures above 16384, up to 65535, give negative
                            // heights.
                            z = range - range * measure / (16384);
                                                   
                            l.Add(new Vertex3D(0.0f, 0.0f, z));
                         }
                        else
                            l.Add(new Vertex3D(0.0f, 0.0f, z));

                        lastLineValid = lineValid;
                    }
                }
                catch (EndOfStreamException wrongEoS)
                {
                    return cl;
                }
                finally
                {
                    reader.Close();
                }
            
                
            }
            // A final run with bit 1 clear and at least two records is saved. If nothing was
            // saved, the leftover list is added instead, so a missing file gives one empty line.
            if (cl.r.Count == 0 || (!lastLineValid && l.Count > 1))
            {
                cl.r.Add(l);
            }

            return cl;

           
        }
        //-------------------------------------------------
        public StructuredCloud3D loadFromDSF(string fileName, float range, int linesCount)
        {
            // Works like the first overload but stops reading as soon as linesCount lines are
            // saved. The check runs before each record, so a line saved on the last pass ends the
            // read. The leftover one-record list is then too short to be added at the end. A
            // linesCount of zero or less reads nothing and returns a single empty line.
            StructuredCloud3D cl = new StructuredCloud3D();

            float z = 0.0f;
            byte[] arr = new byte[6];
            bool lineValid;
            bool lastLineValid = false;

            int measure = 0;
            System.Collections.ArrayList l = new System.Collections.ArrayList();

            if (File.Exists(fileName))
            {

                BinaryReader reader = new BinaryReader(File.OpenRead(fileName));

                try
                {
                    // The count is checked before each record is read, so records after the last
                    // saved line are never read.
                    while (cl.r.Count < linesCount)
                    {

                        arr = reader.ReadBytes(6);
                        if (arr.Length < 6)
                            break;
                        if ((arr[4] & 2) == 2)
                        {
                            lineValid = true;
                        }
                        else
                        {
                            lineValid = false;
                        }
                        if (lineValid != lastLineValid)
                        {
                            if (l.Count > 1)
                            {
                                if (lineValid)
                                {
                                    cl.r.Add(l);
                                    l = new System.Collections.ArrayList();
                                }
                            }
                            if (l.Count > 1)
                                if (lineValid == false)
                                {
                                    l = new System.Collections.ArrayList();
                                }
                        }

                        if ((arr[4] & 1) == 1)
                        {
                            measure = (arr[0] & 0x0F);
                            measure |= ((arr[1]) & 0x0F) << 4;
                            measure |= ((arr[2]) & 0x0F) << 8;
                            measure |= ((arr[3]) & 0x0F) << 12;
                            z = range - range * measure / (16384);

                            l.Add(new Vertex3D(0.0f, 0.0f, z));
                        }
                        else
                            l.Add(new Vertex3D(0.0f, 0.0f, z));

                        lastLineValid = lineValid;
                    }
                }
                catch (EndOfStreamException wrongEoS)
                {
                    return cl;
                }
                finally
                {
                    reader.Close();
                }


            }

            // This addition happens only if the file ended before linesCount lines were saved, or
            // if none were saved, so the result never has more than linesCount lines when
            // linesCount is at least 1.
            if (cl.r.Count == 0 || (!lastLineValid && l.Count > 1))
            {
                cl.r.Add(l);
            }

            return cl;

           
        }
    }
}
