// A stand-in for the 7-Zip LZMA SDK coder (SevenZip.Compression.LZMA), handing the work on to SharpCompress's LzmaStream.
using System;
using System.ComponentModel;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        private readonly LzmaEncoderProperties properties = new LzmaEncoderProperties(false);

        // The 5 property bytes that a Decoder needs (lc/lp/pb and the dictionary size).
        public void WriteCoderProperties(Stream outStream)
        {
            byte[] props = new LzmaStream(properties, false, Stream.Null).Properties;
            outStream.Write(props, 0, props.Length);
        }

        // Compresses inSize bytes of inStream (all of it when inSize < 0) into outStream (left open).
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            using (LzmaStream lzma = new LzmaStream(properties, false, outStream))
            {
                byte[] buffer = new byte[1 << 16];
                long done = 0;
                while (inSize < 0 || done < inSize)
                {
                    int n = inStream.Read(buffer, 0, (int)(inSize < 0 ? buffer.Length : Math.Min(buffer.Length, inSize - done)));
                    if (n <= 0) break;
                    lzma.Write(buffer, 0, n);
                    done += n;
                    progress?.SetProgress(done, -1);
                }
            }
        }
    }

    public class Decoder
    {
        private byte[] properties;

        public void SetDecoderProperties(byte[] properties)
        {
            this.properties = (byte[])properties.Clone();
        }

        // This game's addition: stops with e.Cancel = true once the worker is asked to cancel.
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress, BackgroundWorker worker, DoWorkEventArgs e)
        {
            // As in the 7-Zip SDK, inSize binds nothing (callers pass the whole file's length):
            // the coder reads until outSize bytes are out.
            LzmaStream lzma = new LzmaStream(properties, inStream, -1, outSize);
            byte[] buffer = new byte[1 << 16];
            long done = 0;
            while (outSize < 0 || done < outSize)
            {
                if (worker != null && worker.CancellationPending)
                {
                    if (e != null) e.Cancel = true;
                    return;
                }
                int n = lzma.Read(buffer, 0, (int)(outSize < 0 ? buffer.Length : Math.Min(buffer.Length, outSize - done)));
                if (n <= 0) break;
                outStream.Write(buffer, 0, n);
                done += n;
                progress?.SetProgress(inStream.Position, done);
            }
        }
    }
}
