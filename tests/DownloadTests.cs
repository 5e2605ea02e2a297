using System;
using System.IO;
using System.Threading;
using Xunit;

public class DownloadTests
{
    [Fact]
    public void CompressedFileUnpacksToTheSameBytes()
    {
        string dir = Path.Combine(Path.GetTempPath(), "lzma_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        byte[] original = new byte[50000];
        for (int i = 0; i < original.Length; i++) original[i] = (byte)(i * 7 % 251 / 3);
        File.WriteAllBytes(Path.Combine(dir, "plain"), original);
        new FileCompress(Path.Combine(dir, "plain"), Path.Combine(dir, "packed_zip")).CompressFileLZMA();
        using ManualResetEventSlim done = new ManualResetEventSlim();
        bool ok = false;
        new FileDecompress(Path.Combine(dir, "packed_zip"), Path.Combine(dir, "unpacked"), r => { ok = r; done.Set(); }).Decompress();
        Assert.True(done.Wait(10000));
        Assert.True(ok);
        Assert.Equal(original, File.ReadAllBytes(Path.Combine(dir, "unpacked")));
    }
}
