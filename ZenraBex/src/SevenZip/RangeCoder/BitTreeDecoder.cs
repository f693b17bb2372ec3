// BitTreeDecoder.cs

namespace ZenraBex.SevenZip.RangeCoder
{
    /// <summary>
    /// Decodes a fixed-width symbol one bit at a time from a range decoder by walking a binary tree
    /// of adaptive bit models. The models sit in an array where node 1 is the root and node m has
    /// children 2m and 2m+1. Decode takes the most significant bit first, while ReverseDecode takes
    /// the least significant first. The static ReverseDecode does the same over a caller's model
    /// array starting at an offset. Init resets models 1 through 2^NumBitLevels - 1, and index 0 is
    /// never used.
    /// </summary>
    struct BitTreeDecoder
    {
        BitDecoder[] Models;
        int NumBitLevels;
        
        public BitTreeDecoder(int numBitLevels)
        {
            NumBitLevels = numBitLevels;
            Models = new BitDecoder[1 << numBitLevels];
        }
        
        public void Init()
        {
            for (uint i = 1; i < (1 << NumBitLevels); i++)
                Models[i].Init();
        }
        
        public uint Decode(Decoder rangeDecoder)
        {
            uint m = 1;
            for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
                m = (m << 1) + Models[m].Decode(rangeDecoder);
            // With NumBitLevels 3 and bits 1, 0, 1, m goes 1, 3, 6, 13, and subtracting 8 drops
            // the leading marker bit to give 5.
            return m - ((uint)1 << NumBitLevels);
        }
        
        public uint ReverseDecode(Decoder rangeDecoder)
        {
            uint m = 1;
            uint symbol = 0;
            for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
            {
                uint bit = Models[m].Decode(rangeDecoder);
                m <<= 1;
                m += bit;
                // The first bit decoded lands in bit 0, so bits 1, 1, 0 give symbol 3, where
                // Decode would give 6.
                symbol |= (bit << bitIndex);
            }
            return symbol;
        }
        
        public static uint ReverseDecode(BitDecoder[] Models, uint startIndex,
            Decoder rangeDecoder, int NumBitLevels)
        {
            uint m = 1;
            uint symbol = 0;
            for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
            {
                uint bit = Models[startIndex + m].Decode(rangeDecoder);
                m <<= 1;
                m += bit;
                symbol |= (bit << bitIndex);
            }
            return symbol;
        }
    }
}
