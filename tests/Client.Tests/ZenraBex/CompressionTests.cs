using System;
using System.Linq;
using System.Text;
using ZenraBex;
using Xunit;

namespace Client.Tests.ZenraBex
{
    public class CompressionTests
    {
        private static byte[] Text(int length)
        {
            return Encoding.UTF8.GetBytes(string.Concat(Enumerable.Range(0, length / 8 + 1).Select(i => "rpt" + (i % 97).ToString("D4") + ";")).Substring(0, length));
        }

        [Theory]
        [InlineData(100, CompressType.None)]
        [InlineData(5000, CompressType.Gzip)]
        [InlineData(20000, CompressType.Aced)]
        public void CommandCompressionIsChosenBySizeAndReversible(int length, CompressType expected)
        {
            byte[] original = Text(length);
            byte[] bytes = (byte[])original.Clone();
            DataHeader header = new DataHeader();

            CompressionHelper.Compress(header, ref bytes);

            Assert.Equal(expected, header.compressType);
            Assert.Equal(bytes.Length, header.size);
            Assert.Equal(original, CompressionHelper.DeCompress(header.compressType, bytes));
        }

        [Fact]
        public void MarkedHeaderSkipsAced()
        {
            byte[] bytes = Text(20000);
            DataHeader header = new DataHeader { compressType = CompressType.UnDecompressGzip };
            CompressionHelper.Compress(header, ref bytes);
            Assert.Equal(CompressType.Gzip, header.compressType);
        }

        [Fact]
        public void SevenZipFramesRoundTrip()
        {
            byte[] original = Text(300000);
            byte[] packed = CompressionHelper.Compress(CompressType.SevenZip, original);

            Assert.True(packed.Length < original.Length / 4);
            Assert.Equal(original, CompressionHelper.DeCompress(CompressType.SevenZip, packed));
        }

        [Fact]
        public void LargeSevenZipReplyUnpacksAsAStream()
        {
            // more slices than WaitAll could wait on (64)
            byte[] original = Text(65 * CompressionHelper.sliceBytes + 1);
            byte[] packed = CompressionHelper.Compress(CompressType.SevenZip, original);

            Assert.Equal(original, CompressionHelper.DeCompress2Stream(CompressType.SevenZip, packed).ToArray());
        }

        [Fact]
        public void TruncatedSevenZipFrameIsRejected()
        {
            byte[] packed = CompressionHelper.Compress(CompressType.SevenZip, Text(1000));
            Assert.ThrowsAny<Exception>(() => CompressionHelper.DeCompress7zip(packed.Take(packed.Length - 3).ToArray()));
        }

        [Fact]
        public void CorruptAcedBlockFailsItsChecksum()
        {
            byte[] packed = CompressionHelper.Compress(CompressType.Aced, Text(2000));
            packed[5] ^= 0xFF;
            Assert.ThrowsAny<Exception>(() => CompressionHelper.DeCompress(CompressType.Aced, packed));
        }
    }
}
