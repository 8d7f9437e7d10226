/*
 * Mesh tests that write small input files to the working directory, then check face, vertex and
 * box sizes after loading. They cover STL text, binary and append round trips, grid-built meshes,
 * .fpf and .rf620 scan files, dialog save and load, point-cloud simplification, and text-scan step
 * contours saved as DXF.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Core;
using Core.Algorythms;
using Core.io;
using Core.Structure;
using Xunit;
using static Helpers;

public class MeshTests
{
    /// <summary>
    /// Writes four facets of a tetrahedron with legs 1.5, 2.5 and 3.25 on the axes. Every facet
    /// claims normal (0, 0, -1), and x is written in exponent form while y and z use default
    /// formatting, so the reader meets both styles.
    /// </summary>
    static void WriteTetrahedronStl(string file)
    {
        float[][] v = { new float[] { 0, 0, 0 }, new float[] { 1.5f, 0, 0 }, new float[] { 0, 2.5f, 0 }, new float[] { 0, 0, 3.25f } };
        StringBuilder sb = new StringBuilder("solid t\n");
        foreach (int[] f in new[] { new[] { 0, 2, 1 }, new[] { 0, 1, 3 }, new[] { 0, 3, 2 }, new[] { 1, 2, 3 } })
        {
            sb.Append("  facet normal 0.0 0.0 -1.0e+000\n    outer loop\n");
            foreach (int i in f)
                sb.AppendFormat(CultureInfo.InvariantCulture, "      vertex {0:0.000000e+000} {1} {2}\n", v[i][0], v[i][1], v[i][2]);
            sb.Append("    endloop\n  endfacet\n");
        }
        File.WriteAllText(file, sb.Append("endsolid t\n").ToString());
    }

    static StructuredCloud3D Grid(int rows, int cols)
    {
        StructuredCloud3D cloud = new StructuredCloud3D();
        for (int r = 0; r < rows; r++)
        {
            ArrayList line = new ArrayList();
            for (int k = 0; k < cols; k++)
                line.Add(new Vertex3D(k, r, r * k));
            cloud.r.Add(line);
        }
        return cloud;
    }

    [Fact]
    public void StlAsciiSavedAsBinaryAndAppendedOpensBack()
    {
        WriteTetrahedronStl("k4.stl");
        Mesh3D mesh = new Mesh3D();
        using (File.OpenRead("k4.stl")) // a file that refuses writing still opens
            ioSTL.OpenMesh(ref mesh, "k4.stl");
        Assert.Equal(4, mesh.faces.Count);
        Assert.Equal(new[] { 1.5f, 2.5f, 3.25f }, new[] { mesh.box.xsize, mesh.box.ysize, mesh.box.zsize });
        // Expects the normal as written in the file, where every facet says z -1.
        Assert.Equal(-1f, mesh.faces[0].normal.Z);

        ioSTL.SaveMesh(mesh, "k4b.stl");
        Mesh3D binary = new Mesh3D();
        ioSTL.OpenMesh(ref binary, "k4b.stl");
        Assert.Equal(4, binary.faces.Count);
        Assert.Equal(3.25f, binary.box.zsize);
        ioSTL.AppendToMesh(mesh, "k4b.stl");
        ioSTL.OpenMesh(ref binary, "k4b.stl");
        // Appending the same four faces doubles the binary file to eight.
        Assert.Equal(8, binary.faces.Count);
    }

    [Fact]
    public void MeshesFromCloudsAndScanFiles()
    {
        Mesh3D grid = new Mesh3D();
        grid.loadFromStructuredCloud(Grid(10, 10));
        // A 10 by 10 grid has 9 by 9 cells with two triangles each, giving 162.
        Assert.Equal(162, grid.faces.Count);
        grid.createBox();
        Assert.Equal(81, grid.box.zsize);
        grid.clearDublicated();
        // The repeated vertices collapse to the 100 grid points.
        Assert.Equal(100, grid.vertices.Count);

        Mesh3D one = new Mesh3D();
        one.addFace(new Vertex3D(0, 0, 0), new Vertex3D(2, 0, 0), new Vertex3D(0, 3, 0), new Normal(0, 0, 1));
        Assert.Equal(3, one.edges.Count);

        // Sixteen lines of ten 6-byte records. Each record has three zero bytes, a flag byte that
        // is 0 on even lines and 2 on odd ones, and a ushort k*1000 + line*100.
        using (BinaryWriter w = new BinaryWriter(File.Open("k4.fpf", FileMode.Create)))
            for (int line = 0; line < 16; line++)
                for (int k = 0; k < 10; k++)
                {
                    w.Write(new byte[3]);
                    w.Write((byte)(line % 2 == 0 ? 0 : 2));
                    w.Write((ushort)(k * 1000 + line * 100));
                }
        Mesh3D fpf = new Mesh3D();
        ioManager.Instance.loadMeshTmp(ref fpf, "k4.fpf", 100, 0.5f, 1f);
        Assert.Equal(72, fpf.faces.Count);
        // The expected 4.5 equals nine gaps of 0.5 between the ten records of a line.
        Assert.Equal(new[] { 4.5f, 8f }, new[] { fpf.box.xsize, fpf.box.ysize });

        // Three profiles of 1024 (x, z) float pairs, with x starting at 20 in 0.1 steps and z
        // fixed at 10, 11 and 12.
        using (BinaryWriter w = new BinaryWriter(File.Open("k4.rf620", FileMode.Create)))
            for (int p = 0; p < 3; p++)
                for (int k = 0; k < 1024; k++)
                {
                    w.Write(20 + k * 0.1f);
                    w.Write(10f + p);
                }
        Mesh3D rf = new Mesh3D();
        using (File.OpenRead("k4.rf620"))
            iorf620.OpenMesh(ref rf, "k4.rf620", 100, 1f, 2f);
        Assert.Equal(408, rf.faces.Count);
        // z spans 10 to 12, so zsize is 2, and ysize 4 equals the two gaps between profiles times
        // the last argument, 2.
        Assert.Equal(new[] { 102f, 4f, 2f }, new[] { rf.box.xsize, rf.box.ysize, rf.box.zsize });

        WriteTetrahedronStl("k4.stl");
        Mesh3D stl = new Mesh3D();
        ioManager.Instance.loadMeshTmp(ref stl, "k4.stl", 0, 0, 0);
        // Through the STL route, the tetrahedron's four corners load as four vertices.
        Assert.Equal(4, stl.vertices.Count);
        // For a file that does not exist, the text that Answer returns starts with Error.
        Assert.StartsWith("Error", Answer(d => false, () => ioManager.Instance.loadMeshTmp(ref stl, "k4none.stl", 0, 0, 0)));
    }

    [Fact]
    public void MeshDialogsSaveAndLoad()
    {
        string file = Path.GetFullPath("k4dialog.stl");
        File.Delete(file);
        WriteTetrahedronStl("k4.stl");
        Mesh3D mesh = new Mesh3D();
        ioSTL.OpenMesh(ref mesh, "k4.stl");
        // saveMesh and loadMesh go through file dialogs, and FileDialog is given the same full
        // path for both calls so the four faces come back.
        FileDialog(file, () => ioManager.Instance.saveMesh(mesh));
        Mesh3D back = new Mesh3D();
        FileDialog(file, () => ioManager.Instance.loadMesh(ref back));
        Assert.Equal(4, back.faces.Count);
    }

    [Fact]
    public void SimplifyKeeps7000PointsOfTheWholeCloud()
    {
        Mesh3D mesh = new Mesh3D();
        for (int i = 0; i < 10000; i++)
            mesh.addVertex(i % 100, i / 100, 0);
        Simplify.Instance.SimpleMethodPointCloud(mesh);
        // X + 100Y is unique per grid position, so this counts the distinct points kept.
        Assert.Equal(7000, mesh.vertices.Select(v => v.X + 100 * v.Y).Distinct().Count());
        // Rows 70 to 99 held 3000 of the points, so keeping 1800 to 2400 of them shows the
        // thinning covers the whole cloud. Keeping only the first 7000 points would leave none in
        // those rows.
        Assert.InRange(mesh.vertices.Count(v => v.Y >= 70), 1800, 2400);

        Mesh3D small = new Mesh3D();
        for (int i = 0; i < 500; i++)
            small.addVertex(i % 100, i / 100, 0);
        Simplify.Instance.SimpleMethodPointCloud(small);
        Assert.Equal(500, small.vertices.Select(v => v.X + 100 * v.Y).Distinct().Count());
    }

    [Fact]
    public void ContoursFromAScanFileAreSavedAsDxf()
    {
        StringBuilder sb = new StringBuilder();
        for (int y = 0; y < 6; y++)
            for (int x = 0; x < 40; x++)
                sb.Append(x + ";" + y + ";" + (x >= 10 + y && x < 30 - y ? 20 : 10) + "\n");
        File.WriteAllText("k7.txt", sb.ToString());
        Model2D model = new Model2D();
        model.loadPoints("k7.txt");
        // The first four points are the rise and fall of rows 0 and 1: 10 and 30, then 11 and 29.
        Assert.Equal(new[] { 10f, 30f, 11f, 29f }, model.points.Cast<Point2D>().Take(4).Select(p => p.X));
        // the steps found across the rows follow those found along them
        Assert.Equal(22, model.points.Count);
        // Twelve steps come from the six rows, so index 12 is the first step across rows, at x 10,
        // where row 0 is raised and row 1 is not.
        Assert.Equal(new[] { 10f, 1f }, new[] { ((Point2D)model.points[12]).X, ((Point2D)model.points[12]).Y });
        model.findPolyLinesFromPoints();
        Assert.Equal(3, model.polyLines.Count);
        model.saveDXF();
        string dxf = File.ReadAllText("MyTest2.dxf");
        // saveDXF writes to the fixed name MyTest2.dxf, and one POLYLINE per polyline and one
        // VERTEX per point are expected.
        Assert.Equal(3, dxf.Split('\n').Count(l => l.Trim() == "POLYLINE"));
        Assert.Equal(22, dxf.Split('\n').Count(l => l.Trim() == "VERTEX"));

        Model2D builtIn = new Model2D();
        // An empty path loads points that the DXF saved below turns into a CIRCLE among its
        // entities.
        builtIn.loadPoints("");
        builtIn.findPolyLinesFromPoints();
        CultureInfo before = System.Threading.Thread.CurrentThread.CurrentCulture;
        try
        {
            // de-DE uses a comma as the decimal separator, so finding 541.125 with a dot shows the
            // DXF numbers do not follow the thread culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            builtIn.saveDXF();
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = before;
        }
        Assert.Contains("CIRCLE", File.ReadAllText("MyTest2.dxf"));
        Assert.Contains("\n541.125\n", File.ReadAllText("MyTest2.dxf").Replace("\r", ""));
    }
}
