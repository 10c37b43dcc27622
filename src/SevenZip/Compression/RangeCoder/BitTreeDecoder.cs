/*
 * Decodes fixed-width symbols one bit at a time through a binary tree of bit models, reading
 * either the most significant bit first or the least significant bit first.
 */
namespace SevenZip.Compression.RangeCoder
{
    struct BitTreeDecoder
    {
        /// <summary>
        /// Node m has children 2m and 2m+1. Index 0 is unused, which is why Init starts at 1.
        /// </summary>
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
            // After n bits, m lies in [2^n, 2^(n+1)), and removing the leading 1 gives the symbol.
            // For example, with n=3 and bits 1,1,0, m goes 1,3,7,14 and the method returns 6.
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
                // The same bits 1,1,0 give 3 here, because the first bit decoded is the lowest.
                symbol |= (bit << bitIndex);
            }
            return symbol;
        }

        /// <summary>
        /// Does the same walk over a caller's array, with the tree rooted at startIndex+1.
        /// </summary>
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
