using System;
using Core.Structure;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;


namespace Core.io
{
    /// <summary>
    /// Reads and writes STL meshes. The binary layout used throughout is an 80-byte header, an
    /// Int32 facet count, then 50 bytes per facet: twelve 4-byte floats (the normal and three
    /// vertices) plus a 2-byte attribute.
    /// </summary>
    public class ioSTL
    {
        private Stream fileStream;

        public static void Open(ref PointCloud3D cloud, String filename)
        {

        }


        /// <summary>
        /// Chooses the reader by file size. The file counts as binary only when its length is
        /// exactly 84 + 50 * count, where count is read from bytes 80..83. For example, a count of
        /// 2 needs a 184-byte file. Any other length is parsed as text.
        /// </summary>
        public static void OpenMesh(ref Core.Structure.Mesh3D mesh, String fileName)
        {
            ArrayList tLines = new ArrayList();
            tLines.Clear();

            bool tIsBinary = false;
            int tNoOfFacets = 0;
            int tsize;
            long tLength = 0;
            if (File.Exists(fileName))
            {
                BinaryReader tBR = new BinaryReader(File.OpenRead(fileName));

                // A file shorter than 84 bytes throws EndOfStreamException here, which leaves
                // tIsBinary false, so the text reader is used.
                try
                {
                    tBR.ReadBytes(80);
                    tNoOfFacets = tBR.ReadInt32();
                    tsize = 84 + (50 * tNoOfFacets);
                    FileInfo info = new FileInfo(fileName);
                    tLength = info.Length;
                    if (tLength == tsize) tIsBinary = true;
                }
                catch (EndOfStreamException)
                {
                }
                finally
                {
                    // Closed in finally, so the probe handle is released before the chosen reader
                    // opens the file again.
                    tBR.Close();
                }
            }
            if (tIsBinary) OpenBinary(ref mesh, fileName);
            else OpenAscii(ref mesh, fileName);
        }
        /// <summary>
        /// Replaces the caller's mesh: the old one is disposed and a new Mesh3D is assigned through
        /// ref. Faces are added in file order. If the file ends early, the facets read in full
        /// before that point are kept, because EndOfStreamException is swallowed. A missing file
        /// yields an empty mesh.
        /// </summary>
        public static void OpenBinary(ref Core.Structure.Mesh3D mesh, String fileName)
        {
            mesh.Dispose();
            mesh = new Mesh3D();

            int tNoOfFacets = 0;
            if (File.Exists(fileName))
            {
                BinaryReader tBR = new BinaryReader(File.OpenRead(fileName));
                try
                {
                    tBR.ReadBytes(80);
                    // The count is used as given. If fewer facets follow, the loop stops at the
                    // end of the stream through the caught exception.
                    tNoOfFacets = tBR.ReadInt32();

                    for (int i = 0; i < tNoOfFacets; i++)
                    {
                        float[] tNormal = new float[3];
                        float[] v1 = new float[3];
                        float[] v2 = new float[3];
                        float[] v3 = new float[3];
                        tNormal[0] = tBR.ReadSingle();
                        tNormal[1] = tBR.ReadSingle();
                        tNormal[2] = tBR.ReadSingle();

                        v1[0] = tBR.ReadSingle();
                        v1[1] = tBR.ReadSingle();
                        v1[2] = tBR.ReadSingle();

                        v2[0] = tBR.ReadSingle();
                        v2[1] = tBR.ReadSingle();
                        v2[2] = tBR.ReadSingle();

                        v3[0] = tBR.ReadSingle();
                        v3[1] = tBR.ReadSingle();
                        v3[2] = tBR.ReadSingle();
                        // The attribute word is read and dropped, so the next facet starts on its
                        // 50-byte boundary.
                        tBR.ReadInt16();
                        Normal n = new Normal(tNormal[0], tNormal[1], tNormal[2]);

                        Vertex3D V1 = new Vertex3D();
                        Vertex3D V2 = new Vertex3D();
                        Vertex3D V3 = new Vertex3D();

                        V1.X = v1[0];
                        V1.Y = v1[1];
                        V1.Z = v1[2];
                        V2.X = v2[0];
                        V2.Y = v2[1];
                        V2.Z = v2[2];
                        V3.X = v3[0];
                        V3.Y = v3[1];
                        V3.Z = v3[2];

                        // Reached only after all 50 bytes of the facet are read, so a partial
                        // trailing facet never reaches the mesh.
                        mesh.addFace(V1, V2, V3, n);
                    }

                }
                catch (EndOfStreamException)
                {
                }
                finally
                {
                    tBR.Close();
                }
            }
            // Runs once after all faces are added, also for empty or truncated input.
            mesh.clearDuplicatedVertices();
            mesh.createBox();
        }
        /// <summary>
        /// Text STL parser with the same ref replacement as OpenBinary. The whole file is read into
        /// memory first, so the lines after a facet line can be reached by index.
        /// </summary>
        public static void OpenAscii(ref Core.Structure.Mesh3D mesh, String fileName)
        {
            mesh.Dispose();
            mesh = new Mesh3D();
            ArrayList mList = new ArrayList();

            using (StreamReader sr = new StreamReader(fileName))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    mList.Add(line);
                }
            }
            String currentLine;
            // float.TryParse below uses the current culture, so "." in the file is swapped for
            // that culture's separator. In a culture using ",", "1.5" becomes "1,5" and parses as
            // 1.5.
            String ds = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            Normal n = null;
            Vertex3D V1 = null;
            Vertex3D V2 = null;
            Vertex3D V3 = null;

            for (int i = 0; i < mList.Count; i++)
            {
                currentLine = (String)mList[i];
                // The "solid" test excludes the header and endsolid lines. i + 6 < Count
                // guarantees that the six lines a facet may use (outer loop, three vertices,
                // endloop, endfacet) can be indexed up to i + 6.
                if ((!currentLine.Contains("solid")) && (currentLine.Contains("facet")) &&
                    (i + 6 < mList.Count))
                {
                    // Skips two leading words ("facet normal"). For each number it captures a
                    // mantissa v and, after one optional non-digit such as 'e', an integer
                    // exponent e. For example, "1.5e+002" gives v1 "1.5" and e1 "+002".
                    Match m = Regex.Match(currentLine, @"^(?:\s*\w+\s+\w+\s+)(?'v1'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e1'[-+]?\d*\s+)(?'v2'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e2'[-+]?\d*\s+)(?'v3'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e3'[-+]?\d*\s*)$");
                    float _v1 = 0;
                    // A failed parse leaves 0. This includes a line the regex does not match,
                    // whose groups are empty.
                    float.TryParse(m.Groups["v1"].Value.Replace(".", ds), out _v1);
                    float _v2 = 0;
                    float.TryParse(m.Groups["v2"].Value.Replace(".", ds), out _v2);
                    float _v3 = 0;
                    float.TryParse(m.Groups["v3"].Value.Replace(".", ds), out _v3);

                    float e1 = 0;
                    // The exponent needs no separator swap because it has no fraction. A blank
                    // group fails to parse and leaves 0, which means no scaling.
                    float.TryParse(m.Groups["e1"].Value, out e1);
                    float e2 = 0;
                    float.TryParse(m.Groups["e2"].Value, out e2);
                    float e3 = 0;
                    float.TryParse(m.Groups["e3"].Value, out e3);

                    // Scales by 10^e, computed as exp(e * ln 10). For example, 1.5 with e = 2
                    // gives about 150, apart from float rounding.
                    if (e1 != 0) _v1 *= (float)Math.Exp(e1 * Math.Log(10.0));
                    if (e2 != 0) _v2 *= (float)Math.Exp(e2 * Math.Log(10.0));
                    if (e3 != 0) _v3 *= (float)Math.Exp(e3 * Math.Log(10.0));



                    n = new Normal(_v1, _v2, _v3);
                    i++;
                    currentLine = (String)mList[i];
                    // The "outer loop" line is optional. When it is absent, the vertex lines start
                    // directly after the facet line.
                    if (currentLine.Contains("outer loop"))
                    {
                        i++;
                        currentLine = (String)mList[i];

                    }
                    if (currentLine.Contains("vertex"))
                    {
                        // The vertex pattern skips only one leading word ("vertex"). Capture and
                        // scaling work the same as for the normal.
                        m = Regex.Match(currentLine, @"^(?:\s*\w+\s+)(?'v1'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e1'[-+]?\d*\s+)(?'v2'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e2'[-+]?\d*\s+)(?'v3'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e3'[-+]?\d*\s*)$");
                         _v1 = 0;
                        float.TryParse(m.Groups["v1"].Value.Replace(".", ds), out _v1);
                         _v2 = 0;
                        float.TryParse(m.Groups["v2"].Value.Replace(".", ds), out _v2);
                        _v3 = 0;
                        float.TryParse(m.Groups["v3"].Value.Replace(".", ds), out _v3);

                        e1 = 0;
                        float.TryParse(m.Groups["e1"].Value, out e1);
                        e2 = 0;
                        float.TryParse(m.Groups["e2"].Value, out e2);
                        e3 = 0;
                        float.TryParse(m.Groups["e3"].Value, out e3);

                        if (e1 != 0) _v1 *= (float)Math.Exp(e1 * Math.Log(10.0));
                        if (e2 != 0) _v2 *= (float)Math.Exp(e2 * Math.Log(10.0));
                        if (e3 != 0) _v3 *= (float)Math.Exp(e3 * Math.Log(10.0));


                        V1 = new Vertex3D(_v1, _v2, _v3);

                        i++;
                        currentLine = (String)mList[i];

                        m = Regex.Match(currentLine, @"^(?:\s*\w+\s+)(?'v1'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e1'[-+]?\d*\s+)(?'v2'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e2'[-+]?\d*\s+)(?'v3'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e3'[-+]?\d*\s*)$");
                        _v1 = 0;

                        float.TryParse(m.Groups["v1"].Value.Replace(".", ds), out _v1);
                        _v2 = 0;

                        float.TryParse(m.Groups["v2"].Value.Replace(".", ds), out _v2);
                        _v3 = 0;

                        float.TryParse(m.Groups["v3"].Value.Replace(".", ds), out _v3);

                        e1 = 0;
                        float.TryParse(m.Groups["e1"].Value, out e1);
                        e2 = 0;
                        float.TryParse(m.Groups["e2"].Value, out e2);
                        e3 = 0;
                        float.TryParse(m.Groups["e3"].Value, out e3);

                        if (e1 != 0) _v1 *= (float)Math.Exp(e1 * Math.Log(10.0));
                        if (e2 != 0) _v2 *= (float)Math.Exp(e2 * Math.Log(10.0));
                        if (e3 != 0) _v3 *= (float)Math.Exp(e3 * Math.Log(10.0));

                        V2 = new Vertex3D(_v1, _v2, _v3);

                        i++;
                        currentLine = (String)mList[i];

                        m = Regex.Match(currentLine, @"^(?:\s*\w+\s+)(?'v1'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e1'[-+]?\d*\s+)(?'v2'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e2'[-+]?\d*\s+)(?'v3'[-+]?\d+(?:\.\d+)?)(?:\D?)(?'e3'[-+]?\d*\s*)$");
                        _v1 = 0;
                        float.TryParse(m.Groups["v1"].Value.Replace(".", ds), out _v1);
                        _v2 = 0;
                        float.TryParse(m.Groups["v2"].Value.Replace(".", ds), out _v2);
                        _v3 = 0;
                        float.TryParse(m.Groups["v3"].Value.Replace(".", ds), out _v3);

                        e1 = 0;
                        float.TryParse(m.Groups["e1"].Value, out e1);
                        e2 = 0;
                        float.TryParse(m.Groups["e2"].Value, out e2);
                        e3 = 0;
                        float.TryParse(m.Groups["e3"].Value, out e3);

                        if (e1 != 0) _v1 *= (float)Math.Exp(e1 * Math.Log(10.0));
                        if (e2 != 0) _v2 *= (float)Math.Exp(e2 * Math.Log(10.0));
                        if (e3 != 0) _v3 *= (float)Math.Exp(e3 * Math.Log(10.0));


                        V3 = new Vertex3D(_v1, _v2, _v3);
                        i++;
                        currentLine = (String)mList[i];

                    }
                    if (currentLine.Contains("endloop"))
                    {
                        i++;
                        currentLine = (String)mList[i];

                    }

                    // The face is added only when the line reached after the vertices contains
                    // "endfacet". The for-loop's own increment then moves past that line.
                    if (currentLine.Contains("endfacet"))
                    {
                        mesh.addFace(V1, V2, V3, n);
                    }
                }

            }

            mesh.clearDuplicatedVertices();
            mesh.createBox();
        }

        /// <summary>
        /// Writes binary STL and overwrites any existing file. Header characters that are not set
        /// stay '\0'. BinaryWriter's default UTF-8 encoding writes each ASCII character as one
        /// byte, so the header is exactly 80 bytes. Non-ASCII characters would lengthen it and
        /// break the size test in OpenMesh.
        /// </summary>
        public static void SaveMesh(Core.Structure.Mesh3D mesh, String fileName)
        {

            using (BinaryWriter bw = new BinaryWriter(
                          File.Open(fileName, System.IO.FileMode.Create)))
            {
                short attribute = 0;
                char[] ch = new char[80];
                ch[0] = 'E';
                ch[1] = 'X';
                ch[2] = 'M';
                ch[3] = 'P';
                ch[4] = 'L';
                ch[5] = 'E';
                ch[6] = '0';

                bw.Write(ch, 0, 80);

                int count = mesh.faces.Count;
                // Int32 count right after the header. Faces follow in list order, with fields in
                // the order OpenBinary reads them.
                bw.Write(count);
                for (int i = 0; i < mesh.faces.Count; i++)
                {
                    bw.Write(mesh.faces[i].normal.X);
                    bw.Write(mesh.faces[i].normal.Y);
                    bw.Write(mesh.faces[i].normal.Z);

                    bw.Write(mesh.faces[i].v1.X);
                    bw.Write(mesh.faces[i].v1.Y);
                    bw.Write(mesh.faces[i].v1.Z);

                    bw.Write(mesh.faces[i].v2.X);
                    bw.Write(mesh.faces[i].v2.Y);
                    bw.Write(mesh.faces[i].v2.Z);

                    bw.Write(mesh.faces[i].v3.X);
                    bw.Write(mesh.faces[i].v3.Y);
                    bw.Write(mesh.faces[i].v3.Z);

                    // A short is 2 bytes and is always written as 0 here.
                    bw.Write(attribute);
                }
            }
        }

        /// <summary>
        /// Appends faces to a binary STL file and creates the file if it is missing. Existing
        /// content must already have the 84-byte header layout, because the count is recomputed
        /// from the file length.
        /// </summary>
        public static void AppendToMesh(Core.Structure.Mesh3D mesh, String fileName)
        {
            using (BinaryWriter bw = new BinaryWriter(
                          File.Open(fileName, System.IO.FileMode.Append)))
            {
                short attribute = 0;
                // A new file gets 84 zero bytes as header and count placeholder, so the faces
                // start at offset 84.
                if (bw.BaseStream.Length == 0)
                    bw.Write(new byte[84]);
                for (int i = 0; i < mesh.faces.Count; i++)
                {
                    bw.Write(mesh.faces[i].normal.X);
                    bw.Write(mesh.faces[i].normal.Y);
                    bw.Write(mesh.faces[i].normal.Z);

                    bw.Write(mesh.faces[i].v1.X);
                    bw.Write(mesh.faces[i].v1.Y);
                    bw.Write(mesh.faces[i].v1.Z);

                    bw.Write(mesh.faces[i].v2.X);
                    bw.Write(mesh.faces[i].v2.Y);
                    bw.Write(mesh.faces[i].v2.Z);

                    bw.Write(mesh.faces[i].v3.X);
                    bw.Write(mesh.faces[i].v3.Y);
                    bw.Write(mesh.faces[i].v3.Z);

                    bw.Write(attribute);
                }
            }
            // A second open is needed because a FileMode.Append stream cannot seek back before the
            // data that existed when it was opened. Open mode allows the count at offset 80 to be
            // rewritten.
            using (BinaryWriter bw = new BinaryWriter(File.Open(fileName, System.IO.FileMode.Open)))
            {
                bw.Seek(80, SeekOrigin.Begin);
                // For example, a 234-byte file with 3 faces plus 2 appended faces is 334 bytes,
                // and (334 - 84) / 50 = 5.
                bw.Write((int)((bw.BaseStream.Length - 84) / 50));
            }
        }

    }



}
