/*
 * Compresses one file into another with the SevenZip LZMA encoder. The output starts with the
 * coder properties, then the input length as 8 bytes, then the compressed stream.
 */
using System;
using System.IO;
using SevenZip;
using SevenZip.Compression.LZMA;

public class FileCompress
{
    private byte[] buffer;
    private string inputPath;
    private string outputPath;

    public FileCompress(string inputFile, string outputFile)
    {
        this.inputPath = inputFile;
        this.outputPath = outputFile;
        this.buffer = new byte[0x5000];
    }

    public void CompressFileLZMA()
    {
        Encoder encoder = new Encoder();
        // The using declarations close both files when creating the output or encoding throws.
        using FileStream inStream = new FileStream(this.inputPath, FileMode.Open);
        using FileStream outStream = new FileStream(this.outputPath, FileMode.Create);
        encoder.WriteCoderProperties(outStream);
        outStream.Write(BitConverter.GetBytes(inStream.Length), 0, 8);
        // -1 leaves the output size unspecified, and no progress callback is given.
        encoder.Code(inStream, outStream, inStream.Length, -1L, null);
        outStream.Flush();
        outStream.Close();
        inStream.Close();
    }
}
