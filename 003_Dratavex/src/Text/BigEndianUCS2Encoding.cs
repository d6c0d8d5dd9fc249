using System.Text;
using System.Runtime.CompilerServices;


namespace Dratavex.Text
{
	/// <summary>
	/// Represents UCS (2-octet/byte format) Character-sets (Unicode)
	/// encoded using Big-Endian byte order format
	/// ie. Most Significant byte is first, and Least Significant byte is last
	/// </summary>
	internal class BigEndianUCS2Encoding : System.Text.Encoding
	{
		static byte[] preamble;

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		static BigEndianUCS2Encoding()
		{
			preamble = new byte[2];
			preamble[0] = 254;
			preamble[1] = 255;
		}

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public BigEndianUCS2Encoding()
		{
		}

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public override byte[] GetPreamble()
		{
			return preamble;
		}

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public override int GetByteCount(char[] chars, int index, int count)
		{
			return count * 2;
		}

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public override int GetBytes(char[] chars, int charStartIndex, int charCount,
				   byte[] bytes, int byteStartIndex)
		{
			int nBytes = 0;
			int end = charStartIndex + charCount;

			for (int charIndex = charStartIndex; charIndex < end; charIndex++)
			{
				char c = chars[charIndex];

				// surrogates cannot be represented in UCS-2
				if (char.IsSurrogate(c))
					c = '?';

				ushort usChar = c;
				int i = byteStartIndex + nBytes;
				bytes[i + 1] = (byte)usChar;
				bytes[i] = (byte)(usChar >> 8);
				nBytes += 2;
			}

			return nBytes;
		}

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public override int GetCharCount(byte[] bytes, int index, int count)
		{
			return count / 2;
		}

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public override int GetChars(byte[] bytes, int byteStartIndex, int byteCount,
				  char[] chars, int charStartIndex)
		{
			int nFilledChars = 0;
			int end = byteStartIndex + byteCount;

			for (int byteIndex = byteStartIndex; byteIndex + 1 < end; byteIndex += 2)
			{
				ushort high = bytes[byteIndex + 1];
				ushort low = bytes[byteIndex];
				low <<= 8;
				ushort result = (ushort)(high + low);
				chars[charStartIndex + nFilledChars] = (char)result;
				nFilledChars++;
			}

			return nFilledChars;
		}

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public override int GetMaxByteCount(int charCount)
		{
			return charCount * 2;
		}

#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		public override int GetMaxCharCount(int byteCount)
		{
			return byteCount / 2;
		}
	}
}
