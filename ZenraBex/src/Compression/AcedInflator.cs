using System;
using System.IO;
using System.IO.Compression;

namespace ZenraBex.Compression
{
    /// <summary>
    /// Stand-in for the Aced inflater (see AcedDeflator for the block layout it reads). The result
    /// has beforeGap and afterGap spare bytes around the data; a length or checksum mismatch throws.
    /// </summary>
    public sealed class AcedInflator
    {
        public static readonly AcedInflator Instance = new AcedInflator();

        public byte[] Decompress(byte[] sourceBytes, int sourceIndex, int beforeGap, int afterGap)
        {
            using (MemoryStream ms = new MemoryStream(sourceBytes, sourceIndex, sourceBytes.Length - sourceIndex, false))
            using (BinaryReader br = new BinaryReader(ms))
            {
                int length = br.ReadInt32();
                int adler = br.ReadInt32();
                if (length < 0)
                {
                    throw new InvalidDataException("解压缩时发生错误");
                }
                byte[] result = new byte[beforeGap + length + afterGap];
                using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Decompress))
                {
                    int read, offset = 0;
                    while (offset < length && (read = ds.Read(result, beforeGap + offset, length - offset)) > 0)
                    {
                        offset += read;
                    }
                    if (offset != length || AcedUtils.Adler32(result, beforeGap, length) != adler)
                    {
                        throw new InvalidDataException("解压缩时发生错误");
                    }
                }
                return result;
            }
        }
    }
}
