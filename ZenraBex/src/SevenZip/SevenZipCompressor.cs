using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace ZenraBex.SevenZip
{
    /// <summary>
    /// LZMA in the ".lzma" single-stream layout: 5 property bytes, Int64 uncompressed length, then
    /// the LZMA data. The coder itself is SharpCompress's LzmaStream.
    /// </summary>
    public static class SevenZipCompressor
    {
        /// <summary>
        /// Compresses count bytes of inputBytes starting at offset.
        /// </summary>
        public static byte[] Compress(byte[] inputBytes, int count, int offset)
        {
            byte[] properties;
            byte[] body;
            using (MemoryStream bodyStream = new MemoryStream())
            {
                using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, bodyStream))
                {
                    lzma.Write(inputBytes, offset, count);
                    properties = lzma.Properties;
                }
                body = bodyStream.ToArray();
            }
            using (MemoryStream ms = new MemoryStream(properties.Length + 8 + body.Length))
            {
                ms.Write(properties, 0, properties.Length);
                ms.Write(BitConverter.GetBytes((long)count), 0, 8);
                ms.Write(body, 0, body.Length);
                return ms.ToArray();
            }
        }

        public static byte[] Decompress(byte[] inputBytes)
        {
            if (inputBytes == null || inputBytes.Length < 13)
            {
                throw new InvalidDataException("解压缩时发生错误");
            }
            byte[] properties = new byte[5];
            Buffer.BlockCopy(inputBytes, 0, properties, 0, 5);
            long outSize = BitConverter.ToInt64(inputBytes, 5);
            if (outSize < 0 || outSize > int.MaxValue)
            {
                throw new InvalidDataException("解压缩时发生错误");
            }
            byte[] result = new byte[outSize];
            using (MemoryStream input = new MemoryStream(inputBytes, 13, inputBytes.Length - 13, false))
            using (LzmaStream lzma = new LzmaStream(properties, input, inputBytes.Length - 13, outSize))
            {
                int read, offset = 0;
                while (offset < result.Length && (read = lzma.Read(result, offset, result.Length - offset)) > 0)
                {
                    offset += read;
                }
                if (offset != result.Length)
                {
                    throw new InvalidDataException("解压缩时发生错误");
                }
            }
            return result;
        }
    }
}
