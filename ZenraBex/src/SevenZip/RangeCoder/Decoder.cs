using System.IO;

namespace ZenraBex.SevenZip.RangeCoder
{
    /// <summary>
    /// LZMA range decoder state, read by BitDecoder and BitTreeDecoder.
    /// </summary>
    class Decoder
    {
        public const uint kTopValue = (1 << 24);
        public uint Range;
        public uint Code;
        public Stream Stream;

        /// <summary>
        /// Starts decoding at the stream's position: five bytes prime the code value.
        /// </summary>
        public void Init(Stream stream)
        {
            Stream = stream;
            Code = 0;
            Range = 0xFFFFFFFF;
            for (int i = 0; i < 5; i++)
                Code = (Code << 8) | (byte)Stream.ReadByte();
        }

        public void Normalize()
        {
            while (Range < kTopValue)
            {
                Code = (Code << 8) | (byte)Stream.ReadByte();
                Range <<= 8;
            }
        }
    }
}
