/*
 * Compresses and decompresses byte arrays with Gzip, Deflate, the Aced compressor, or a chunked
 * 7-Zip format, chosen by a CompressType value. Compress(DataHeader, ref byte[]) picks the
 * algorithm from the payload size and records the chosen type and resulting length in the header.
 * DeCompress or DeCompress2Stream undo it by switching on that type. The 7-Zip format splits input
 * into sliceBytes-sized chunks, compresses them in parallel on the thread pool, and stores each as
 * a 4-byte length followed by the compressed bytes. Calls into the Aced compressor are serialized
 * through compressLock.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Threading;
using ZenraBex.SevenZip;

namespace ZenraBex
{
    public class CompressionHelper
    {
        /// <summary>
        /// 7zip拆包的大小
        /// </summary>
        public static int sliceBytes = 1024 * 1024 / 8;
        /// <summary>
        /// Guards the shared AcedDeflator.Instance so only one thread compresses with it at a time,
        /// in either Compress overload.
        /// </summary>
        private static object compressLock = new object();

        /// <summary>
        /// Gzip压缩核心方法
        /// </summary>
        /// <param name="sourceBytes"></param>
        /// <returns></returns>
        public static byte[] CompressGzip(byte[] sourceBytes)
        {
            if (sourceBytes != null && sourceBytes.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The GZipStream must be closed before ms.ToArray so it writes its final block
                    // and trailer. Closing it also closes ms, but ToArray still works on a closed
                    // MemoryStream. Null or empty input skips this and is returned as given.
                    GZipStream zipStream = new GZipStream(ms, CompressionMode.Compress, false);
                    zipStream.Write(sourceBytes, 0, sourceBytes.Length);
                    zipStream.Close();
                    zipStream.Dispose();
                    sourceBytes = ms.ToArray();
                }
            }
            return sourceBytes;
        }

        /// <summary>
        /// Gzip解压缩核心方法
        /// </summary>
        /// <param name="sourceBytes"></param>
        /// <returns></returns>
        public static byte[] DeCompressGzip(byte[] sourceBytes)
        {
            // DeCompressGzip2Stream returns null for null or empty input, and in that case the
            // input is returned unchanged.
            MemoryStream ms = DeCompressGzip2Stream(sourceBytes);
            if (ms != null)
            {
                sourceBytes = ms.ToArray();
                ms.Close();
                ms.Dispose();
            }
            return sourceBytes;
        }


        /// <summary>
        /// Copies the input into a writable stream, then inflates it into a new MemoryStream in
        /// reads of DataConst.BufferSize. The returned stream's Position is left at its end, so
        /// callers must rewind it or use ToArray. Null or empty input yields null.
        /// </summary>
        public static MemoryStream DeCompressGzip2Stream(byte[] sourceBytes)
        {
            MemoryStream decompressedStream = null;
            if (sourceBytes != null && sourceBytes.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(sourceBytes, 0, sourceBytes.Length);
                    // Writing left the position at the end. Without rewinding, GZipStream would
                    // see no data and produce an empty result.
                    ms.Position = 0;
                    using (GZipStream zipStream = new GZipStream(ms, CompressionMode.Decompress, false))
                    {
                        decompressedStream = new MemoryStream();
                        byte[] dataBuffer = new byte[DataConst.BufferSize];
                        int bytesRead = 0;
                        while ((bytesRead = zipStream.Read(dataBuffer, 0, dataBuffer.Length)) > 0)
                        {
                            decompressedStream.Write(dataBuffer, 0, bytesRead);
                        }
                    }
                }
            }
            return decompressedStream;
        }

        /// <summary>
        /// 用zlib压缩
        /// </summary>
        /// <param name="sourceBytes"></param>
        /// <returns></returns>
        public static byte[] CompressDeflate(byte[] sourceBytes)
        {
            if (sourceBytes != null && sourceBytes.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    DeflateStream zipStream = new DeflateStream(ms, CompressionMode.Compress, false);
                    zipStream.Write(sourceBytes, 0, sourceBytes.Length);
                    // As with Gzip, the stream must be closed before ToArray so the last
                    // compressed block is flushed into ms.
                    zipStream.Close();
                    zipStream.Dispose();
                    sourceBytes = ms.ToArray();
                }
            }
            return sourceBytes;
        }


        /// <summary>
        /// 用zlib解压缩
        /// </summary>
        /// <param name="sourceBytes"></param>
        /// <returns></returns>
        public static byte[] DeCompressDeflate(byte[] sourceBytes)
        {
            if (sourceBytes != null && sourceBytes.Length > 0)
            {
                // Wraps the input read-only rather than copying it as the Gzip path does, and
                // returns the inflated bytes as a new array. Null or empty input is returned
                // unchanged.
                using (MemoryStream ms = new MemoryStream(sourceBytes, false))
                {
                    using (DeflateStream zipStream = new DeflateStream(ms, CompressionMode.Decompress, false))
                    {
                        using (MemoryStream output = new MemoryStream())
                        {
                            byte[] dataBuffer = new byte[DataConst.BufferSize];
                            int bytesRead = 0;
                            while ((bytesRead = zipStream.Read(dataBuffer, 0, dataBuffer.Length)) > 0)
                            {
                                output.Write(dataBuffer, 0, bytesRead);
                            }
                            sourceBytes = output.ToArray();
                        }
                    }
                }
            }
            return sourceBytes;
        }

        /// <summary>
        /// Reverses Compress7zip's layout: a sequence of records, each a 4-byte BitConverter length
        /// followed by that many bytes of one independently compressed chunk. Each chunk is
        /// decompressed and appended in order. Empty input gives an empty array. A truncated
        /// prefix, a negative or oversized length, or a short read throws. For example, a 6-byte
        /// input whose prefix says 100 fails the length check, because only 2 bytes remain.
        /// </summary>
        public static byte[] DeCompress7zip(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data, false))
            {
                using (MemoryStream decompressedStream = new MemoryStream())
                {
                    byte[] dataBuffer = new byte[4];
                    int count;
                    byte[] sourceBytes = null, targetBytes = null;

                    while ((count = ms.Read(dataBuffer, 0, 4)) != 0)
                    {
                        if (count != 4)
                        {
                            throw new Exception("解压缩时发生错误");
                        }
                        count = BitConverter.ToInt32(dataBuffer, 0);
                        // Checking the length against the bytes left before allocating stops a
                        // corrupt prefix from requesting a huge array.
                        if (count < 0 || count > ms.Length - ms.Position)
                        {
                            throw new Exception("解压缩时发生错误");
                        }
                        sourceBytes = new byte[count];
                        if (count != ms.Read(sourceBytes, 0, count))
                        {
                            throw new Exception("解压缩时发生错误");
                        }
                        targetBytes = SevenZipCompressor.Decompress(sourceBytes);

                        decompressedStream.Write(targetBytes, 0, targetBytes.Length);
                    }

                    data = decompressedStream.ToArray();
                }
            }
            return data;
        }

        public static MemoryStream DeCompressDeflate2Stream(byte[] sourceBytes)
        {
            MemoryStream decompressedStream = null;
            if (sourceBytes != null && sourceBytes.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream(sourceBytes, false))
                {
                    using (DeflateStream zipStream = new DeflateStream(ms, CompressionMode.Decompress, false))
                    {
                        decompressedStream = new MemoryStream();

                        byte[] dataBuffer = new byte[DataConst.BufferSize];
                        int bytesRead = 0;
                        while ((bytesRead = zipStream.Read(dataBuffer, 0, dataBuffer.Length)) > 0)
                        {
                            decompressedStream.Write(dataBuffer, 0, bytesRead);
                        }
                    }
                }
            }
            return decompressedStream;
        }

        /// <summary>
        /// Work item for one chunk. It holds the chunk's index, its own buffer and byte count, the
        /// shared result array, and the event for that index. Compress fills result[no] and then
        /// signals the event that Compress7zip waits on. Each chunk writes a different slot of the
        /// array.
        /// </summary>
        private class CompressState
        {
            private int no;
            private AutoResetEvent downEvent;
            private byte[] data;
            private byte[][] result;
            private int readBytes;
            public CompressState(int num, byte[][] numValues, AutoResetEvent[] countDownEvent, byte[] buffer, int count)
            {
                no = num;
                result = numValues;
                downEvent = countDownEvent[num];
                data = buffer;
                readBytes = count;
            }
            public void Compress(Object state)
            {
                // readBytes limits compression to the bytes actually read, since the last chunk is
                // usually shorter than the buffer.
                result[no] = SevenZipCompressor.Compress(data, readBytes, 0);
                downEvent.Set();
            }
        }

        /// <summary>
        /// Compresses each sliceBytes chunk on the thread pool and waits for them. It then writes
        /// each result as a 4-byte length plus the compressed bytes, in chunk order regardless of
        /// which thread finished first. Null or empty input is returned unchanged.
        /// </summary>
        public static byte[] Compress7zip(byte[] sourceBytes)
        {
            if (sourceBytes != null && sourceBytes.Length > 0)
            {
                // Ceiling division for the chunk count: 300000 / 131072 = 2.29 truncates to 2, and
                // the nonzero remainder bumps it to 3. Exactly 262144 bytes gives 2.0 and stays 2.
                double t3 = sourceBytes.Length * 1.0 / sliceBytes;
                int t4 = (int)t3;
                if (t3 - t4 > 0)
                    t4++;
                byte[] dataBuffer = new byte[sliceBytes];
                byte[][] result = new byte[t4][];
                AutoResetEvent[] numCountdownEvents = new AutoResetEvent[t4];
                for (int i = 0; i < t4; i++)
                {
                    numCountdownEvents[i] = new AutoResetEvent(false);
                }

                using (MemoryStream ms = new MemoryStream(sourceBytes, false))
                {
                    using (MemoryStream decompressedStream = new MemoryStream())
                    {
                        int count, r = 0;
                        CompressState cs = null;
                        while ((count = ms.Read(dataBuffer, 0, sliceBytes)) != 0)
                        {
                            cs = new CompressState(r++, result, numCountdownEvents, dataBuffer, count);

                            ThreadPool.QueueUserWorkItem(new WaitCallback(cs.Compress));
                            // A fresh buffer is needed because the queued work item still holds
                            // the previous one. Reusing it would let the next Read overwrite a
                            // chunk before it is compressed.
                            dataBuffer = new byte[sliceBytes];
                        }
                        // All waits share one 30-second deadline rather than 30 seconds each.
                        // Later waits get whatever time remains, and zero once it has passed.
                        DateTime deadline = DateTime.Now.AddMilliseconds(30000);
                        for (int i = 0; i < numCountdownEvents.Length; i++)
                        {
                            numCountdownEvents[i].WaitOne(Math.Max(0, (int)(deadline - DateTime.Now).TotalMilliseconds));
                        }
                        byte[] temp = null;
                        count = 0;
                        for (int i = 0; i < result.Length; i++)
                        {
                            temp = result[i];
                            count = temp.Length;
                            // The length prefix uses BitConverter's machine byte order, matching
                            // how DeCompress7zip reads it back with BitConverter.ToInt32.
                            dataBuffer = BitConverter.GetBytes(count);

                            decompressedStream.Write(dataBuffer, 0, dataBuffer.Length);
                            decompressedStream.Write(temp, 0, count);
                        }
                        sourceBytes = decompressedStream.ToArray();
                    }
                }
            }
            return sourceBytes;
        }

        /// <summary>
        /// Dispatches on type. None, UnDecompressGzip and any other value fall to default and
        /// return the input unchanged.
        /// </summary>
        public static byte[] Compress(CompressType type, byte[] sourceBytes)
        {            
            switch (type)
            {
                case CompressType.Deflate:
                    sourceBytes = CompressDeflate(sourceBytes);
                    break;
                case CompressType.Gzip:
                    sourceBytes = CompressGzip(sourceBytes);
                    break;
                case CompressType.SevenZip:
                    sourceBytes = Compress7zip(sourceBytes);
                    break;
                case CompressType.Aced:
                    lock (compressLock)
                    {
                        sourceBytes = Compression.AcedDeflator.Instance.Compress(sourceBytes, 0, sourceBytes.Length, Compression.AcedCompressionLevel.Fast, 0, 0);
                    }
                    break;
                default:
                    break;
            }
            return sourceBytes;
        }

        /// <summary>
        /// Chooses the algorithm from the payload size and writes it into the header. At 10240
        /// bytes or more it uses Aced, unless the header is marked UnDecompressGzip; at 4096 or
        /// more it uses Gzip; anything smaller stays as is with type None. For example, 5000 bytes
        /// gives Gzip and 20000 gives Aced, while 20000 bytes marked UnDecompressGzip takes the
        /// Gzip branch and the header type becomes Gzip. header.size ends up as the final length.
        /// Null input leaves the header untouched.
        /// </summary>
        public static void Compress(DataHeader header, ref byte[] sourceBytes)
        {
            if (sourceBytes != null)
            {
                DateTime dt = DateTime.Now;
                int startLength = sourceBytes.Length;
                if (sourceBytes.Length >= 1024 * 10 && header.compressType != CompressType.UnDecompressGzip)
                {
                    lock (compressLock)
                    {
                        header.compressType = CompressType.Aced;
                        sourceBytes = Compression.AcedDeflator.Instance.Compress(sourceBytes, 0, sourceBytes.Length, Compression.AcedCompressionLevel.Fast, 0, 0);
                    }
                }
                else if (sourceBytes.Length >= 1024 * 4)
                {

                    header.compressType = CompressType.Gzip;
                    sourceBytes = CompressGzip(sourceBytes);
                }
                else
                {
                    header.compressType = CompressType.None;
                }
                if (Logger.enable && header.compressType != CompressType.None)
                {
                    // The logged ratio is original length over compressed length, so 20000 bytes
                    // shrinking to 5000 logs 4.
                    Logger.Write(string.Format("采用{0}, 压缩耗时：{1}(ms), 原始长度{2}(b),压缩后大小{3}(b),压缩比为{4}", header.compressType.ToString(), DateTime.Now.Subtract(dt).TotalMilliseconds, startLength.ToString(), sourceBytes.Length.ToString(), startLength * 1.0 / sourceBytes.Length), "Bond");
                }
                header.size = sourceBytes.Length;
            }
        }

        /// <summary>
        /// Undoes Compress by type. Deflate and Gzip go through the stream helpers and are copied
        /// out with ToArray, while SevenZip and Aced return arrays directly. None or
        /// UnDecompressGzip return the input unchanged. The logged time is taken before the final
        /// ToArray copy.
        /// </summary>
        public static byte[] DeCompress(CompressType type, byte[] sourceBytes)
        {
            MemoryStream ms = null;
            DateTime dt = DateTime.Now;
            switch (type)
            {
                case CompressType.Deflate:
                    ms = DeCompressDeflate2Stream(sourceBytes);
                    break;
                case CompressType.Gzip:
                    ms = DeCompressGzip2Stream(sourceBytes);
                    break;
                case CompressType.SevenZip:
                    sourceBytes = DeCompress7zip(sourceBytes);
                    break;
                case CompressType.Aced:
                    sourceBytes = Compression.AcedInflator.Instance.Decompress(sourceBytes, 0, 0, 0);
                    break;
                case CompressType.None:
                    break;
                case CompressType.UnDecompressGzip:
                    break;
            }
            if (Logger.enable)
            {
                Logger.Write(string.Format("采用{0}, 解压缩耗时：{1}(ms)", type.ToString(), DateTime.Now.Subtract(dt).TotalMilliseconds), "Bond");
            }
            if (ms != null)
            {
                sourceBytes = ms.ToArray();
                ms.Close();
                ms.Dispose();
            }
            return sourceBytes;
        }

        /// <summary>
        /// 图片的包不继续解压缩，只解压头
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sourceBytes"></param>
        /// <returns></returns>
        public static MemoryStream DeCompress2Stream(CompressType type, byte[] sourceBytes)
        {
            MemoryStream ms = null;
            switch (type)
            {
                case CompressType.Deflate:
                    ms = DeCompressDeflate2Stream(sourceBytes);
                    break;
                case CompressType.Gzip:
                    ms = DeCompressGzip2Stream(sourceBytes);
                    break;
                case CompressType.SevenZip:
                    ms = new MemoryStream(DeCompress7zip(sourceBytes));
                    break;
                case CompressType.Aced:
                    ms = new MemoryStream(Compression.AcedInflator.Instance.Decompress(sourceBytes, 0, 0, 0));
                    break;
                case CompressType.None:
                    break;
                case CompressType.UnDecompressGzip:
                    break;
            }
            return ms;
        }
    }
}
