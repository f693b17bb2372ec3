using System;
using System.IO;
using System.IO.Compression;

namespace ZenraBex.Compression
{
    /// <summary>
    /// Stand-in for the Aced deflater, whose library is not available here. It keeps the callers'
    /// signature and does real compression, but with its own block layout: beforeGap spare bytes,
    /// Int32 original length, Int32 Adler-32 of the original, raw DEFLATE data, afterGap spare bytes.
    /// Only AcedInflator reads it back; it is not the wire format of the original library.
    /// </summary>
    public sealed class AcedDeflator
    {
        /// <summary>
        /// 共享实例(CompressionHelper locks around it)
        /// </summary>
        public static readonly AcedDeflator Instance = new AcedDeflator();

        public byte[] Compress(byte[] sourceBytes, int sourceIndex, int sourceLength, AcedCompressionLevel compressionLevel, int beforeGap, int afterGap)
        {
            CompressionLevel level = compressionLevel == AcedCompressionLevel.Store ? CompressionLevel.NoCompression :
                (compressionLevel == AcedCompressionLevel.Normal || compressionLevel == AcedCompressionLevel.Maximum ? CompressionLevel.Optimal : CompressionLevel.Fastest);
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(new byte[beforeGap], 0, beforeGap);
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(sourceLength);
                    bw.Write(AcedUtils.Adler32(sourceBytes, sourceIndex, sourceLength));
                    bw.Flush();
                    using (DeflateStream ds = new DeflateStream(ms, level, true))
                    {
                        ds.Write(sourceBytes, sourceIndex, sourceLength);
                    }
                    ms.Write(new byte[afterGap], 0, afterGap);
                    return ms.ToArray();
                }
            }
        }
    }
}
