/*
 * Checks that records appended to a temporary file in two chunks load back as lines of vertices
 * through either loadFromDSF overload, and that loading the deleted file gives one empty line.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Core;
using Core.io;
using Xunit;

public class ioDSFTests
{
    static byte[] Rec(int m, int flags)
    {
        // Spreads m over four bytes, one nibble each with the low nibble first, and tags their
        // high nibbles 0x00, 0x10, 0x20 and 0x30; for example, Rec(4096, 1) gives 00 10 20 31 01
        // 00.
        return new byte[] { (byte)(m & 15), (byte)(m >> 4 & 15 | 0x10), (byte)(m >> 8 & 15 | 0x20), (byte)(m >> 12 | 0x30), (byte)flags, 0 };
    }

    [Fact]
    public void AppendedRecordsLoadAsScannedLines()
    {
        ioDSF dsf = ioDSF.Instance;
        string f = dsf.createTmpFile();
        Assert.Equal(0, new FileInfo(f).Length);
        byte[] a = new[] { Rec(4096, 1), Rec(8192, 1), Rec(0, 0), Rec(1, 3), Rec(1, 3), Rec(12288, 1), Rec(2048, 1), Rec(2, 3), Rec(2, 3), Rec(4096, 1), Rec(8192, 1) }.SelectMany(r => r).ToArray();
        dsf.appendDataToFile(f, 30, a);
        dsf.appendDataToFile(f, (uint)a.Length - 30, a.Skip(30).ToArray());
        StructuredCloud3D[] cls = { dsf.loadFromDSF(f, 16), dsf.loadFromDSF(f, 16, 10) };
        File.Delete(f);
        foreach (StructuredCloud3D cl in cls)
            Assert.Equal(new[] { "12 8 8", "4 14", "12 8" }, cl.r.Cast<ArrayList>().Select(l => string.Join(" ", l.Cast<Vertex3D>().Select(v => v.Z))));
        Assert.Empty((ArrayList)dsf.loadFromDSF(f, 16).r.Cast<ArrayList>().Single());
    }
}
