/*
 * Static helpers for compression code: a bit-order reversal used by the Deflate routines, an
 * Adler-32 checksum over a byte range, and unrolled unsafe loops that copy bytes or fill ints
 * through raw pointers. The methods share no state, and the pointer helpers rely on callers to
 * pass pointers with room for length elements.
 */
namespace ZenraBex.Compression
{
	/// <summary>
	/// AcedUtils Provides functions to assist in various compression/decompression duties.
	/// </summary>
	public sealed class AcedUtils
	{
		#region Deflate
		
		/// <summary>
		/// Internal Deflate Functions
		/// </summary>
		internal static uint ReverseBits(uint n, int bits)
		{
			// Reverses all 32 bits by swapping halves, then bytes, nibbles, bit pairs and single
			// bits; the final shift keeps only the reversed low bits, e.g. n=1, bits=3 gives
			// 0x80000000 >> 29 = 4 (binary 100).
			n = (((n & 0x0000FFFF)<< 16) | (n >> 16));
			n = (((n & 0x00FF00FF)<<8) | ((n & 0xFF00FF00) >> 8));
			n = (((n & 0x0F0F0F0F) << 4) | ((n & 0xF0F0F0F0) >> 4));
			n = (((n & 0x33333333) << 2) | ((n & 0xCCCCCCCC) >> 2));
			n = (((n & 0x55555555) << 1) | ((n & 0xAAAAAAAA) >> 1));
			return n >> (32 - bits);
		}
		#endregion
		
		#region Adler32
		public static unsafe int Adler32(byte[] bytes, int offset, int length)
		{
			// A null array or zero length yields 1, the Adler-32 value of empty input.
			if (bytes == null || length == 0)
			{
				return 1;
			}
			uint s1 = 1u;
			uint s2 = 0u;
			fixed (byte* b = &bytes[offset])
			{
				byte* currentPos = b;
				while (length > 0)
				{
					// At most 5552 bytes are summed before reducing modulo 65521, the largest
					// count for which s2 cannot overflow 32 bits.
					int num = (length < 5552) ? length : 5552;
					length -= num;
					while (num >= 16)
					{
						s1 += *currentPos;
						s2 += s1;
						s1 += currentPos[1];
						s2 += s1;
						s1 += currentPos[2];
						s2 += s1;
						s1 += currentPos[3];
						s2 += s1;
						s1 += currentPos[4];
						s2 += s1;
						s1 += currentPos[5];
						s2 += s1;
						s1 += currentPos[6];
						s2 += s1;
						s1 += currentPos[7];
						s2 += s1;
						s1 += currentPos[8];
						s2 += s1;
						s1 += currentPos[9];
						s2 += s1;
						s1 += currentPos[10];
						s2 += s1;
						s1 += currentPos[11];
						s2 += s1;
						s1 += currentPos[12];
						s2 += s1;
						s1 += currentPos[13];
						s2 += s1;
						s1 += currentPos[14];
						s2 += s1;
						s1 += currentPos[15];
						s2 += s1;
						currentPos += 16;
						num -= 16;
					}
					while (num > 0)
					{
						s1 += *currentPos;
						s2 += s1;
						num--;
						currentPos++;
					}
					s1 %= 65521u;
					s2 %= 65521u;
				}
			}
			// Packs s2 into the high 16 bits and s1 into the low 16; e.g. the single byte 97 gives
			// s1 = s2 = 98, so 0x00620062.
			return (int)(s1 | s2 << 16);
		}
		#endregion
		
		#region CopyBytes
		internal unsafe static void CopyBytes(byte* ps, byte* pd, int length)
		{
			// Copies forward in 16-byte, then 4-byte unrolled steps, then the last 0 to 3 bytes;
			// each byte is read just before it is written, so a destination overlapping after the
			// source repeats the source bytes. Zero or negative length copies nothing.
			while (length >= 16)
			{
				*pd = *ps;
				pd[1] = ps[1];
				pd[2] = ps[2];
				pd[3] = ps[3];
				pd[4] = ps[4];
				pd[5] = ps[5];
				pd[6] = ps[6];
				pd[7] = ps[7];
				pd[8] = ps[8];
				pd[9] = ps[9];
				pd[10] = ps[10];
				pd[11] = ps[11];
				pd[12] = ps[12];
				pd[13] = ps[13];
				pd[14] = ps[14];
				pd[15] = ps[15];
				length -= 16;
				ps += 16;
				pd += 16;
			}
			while (length >= 4)
			{
				*pd = *ps;
				pd[1] = ps[1];
				pd[2] = ps[2];
				pd[3] = ps[3];
				length -= 4;
				ps += 4;
				pd += 4;
			}
			if (length >= 2)
			{
				if (length == 2)
				{
					*pd = *ps;
					pd[1] = ps[1];
				}
				else
				{
					*pd = *ps;
					pd[1] = ps[1];
					pd[2] = ps[2];
				}
			}
			else if (length == 1)
			{
				*pd = *ps;
			}
		}
		#endregion

		#region Fill
		internal unsafe static void Fill(int value, int* p, int length)
		{
			// Same unrolled scheme as CopyBytes, writing value into length consecutive ints.
			while (length >= 16)
			{
				*p = value;
				p[1] = value;
				p[2] = value;
				p[3] = value;
				p[4] = value;
				p[5] = value;
				p[6] = value;
				p[7] = value;
				p[8] = value;
				p[9] = value;
				p[10] = value;
				p[11] = value;
				p[12] = value;
				p[13] = value;
				p[14] = value;
				p[15] = value;
				length -= 16;
				p += 16;
			}
			while (length >= 4)
			{
				*p = value;
				p[1] = value;
				p[2] = value;
				p[3] = value;
				length -= 4;
				p += 4;
			}
			if (length >= 2)
			{
				if (length == 2)
				{
					*p = value;
					p[1] = value;
				}
				else
				{
					*p = value;
					p[1] = value;
					p[2] = value;
				}
			}
			else if (length == 1)
			{
				*p = value;
			}
		}
		#endregion

		/// <summary>
		/// Private constructor keeps this static helper class from being instantiated.
		/// </summary>
		private AcedUtils()
		{
		}
	}
}
