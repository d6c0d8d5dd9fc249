/*
 * UCS2Encoding turns each char into exactly two bytes, low byte first, and back, with no
 * multi-char sequences, so byte and char counts are simple multiples of two. A surrogate char
 * cannot be written and is turned into '?' instead; a pair therefore becomes two question marks.
 * The preamble is the little-endian byte order mark FF FE.
 */
using System;
using System.Text;

namespace Dratavex.Text
{
    class UCS2Encoding : System.Text.Encoding
    {
        /// <summary>
        /// Shared by every instance and returned as is by GetPreamble, so a caller that writes into
        /// the returned array changes the preamble for all.
        /// </summary>
        static byte[] preamble;

        static UCS2Encoding()
        {
            preamble    = new byte[2];
            preamble[0] = 0xFF;
            preamble[1] = 0xFE;
        }

        public override byte[] GetPreamble()
        {
            return preamble;
        }

        public override int GetByteCount(char[] chars, int index, int count)
        {
            // Matches GetBytes, which always writes two bytes per char, surrogates included, so 3
            // chars need 6 bytes.
            return count * 2;
        }

        public override int GetBytes(
            char[] chars,
            int charStartIndex,
            int charCount,
            byte[] bytes,
            int byteStartIndex)
        {
            int byteCount = 0;

            int end = charStartIndex + charCount;
            for (int pos = charStartIndex; pos < end; ++pos)
            {
                char ch = chars[pos];
                // Each half of a surrogate pair is replaced on its own, which keeps the
                // two-bytes-per-char count exact.
                if (Char.IsSurrogate(ch))
                    ch = '?';

                ushort m    = (ushort)ch;
                // The offset comes from the char's position, not from byteCount; for 'A' (0x0041)
                // at the first position the bytes are 0x41 then 0x00.
                int offset  = byteStartIndex + (pos - charStartIndex) * 2;
                bytes[offset    ] = (byte)(m);
                bytes[offset + 1] = (byte)(m >> 8);
                byteCount += 2;
            }

            return byteCount;
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            // Integer division drops an odd trailing byte, as GetChars does, so 5 bytes give 2
            // chars.
            return count / 2;
        }

        public override int GetChars(
            byte[] bytes,
            int byteStartIndex, 
            int byteCount, 
            char[] chars, 
            int charStartIndex)
        {
            int charCount = 0;

            int end = byteStartIndex + byteCount;
            // Reads bytes in pairs. A trailing odd byte is skipped.
            for (int pos = byteStartIndex; pos + 1 < end; pos += 2)
            {
                byte low    = bytes[pos];
                byte high   = bytes[pos + 1];
                // The high byte is shifted back above the low one, so bytes 0x41, 0x00 give 'A'
                // again.
                ushort ch   = (ushort)((high << 8) + low);

                chars[charStartIndex + (pos - byteStartIndex)/2] = (char)ch;
                charCount++;
            }

            return charCount;
        }

        public override int GetMaxByteCount(int charCount)
        {
            return charCount*2;
        }

        public override int GetMaxCharCount(int byteCount)
        {
            return byteCount/2;
        }
    }
}
