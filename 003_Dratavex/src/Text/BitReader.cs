/*
 * Exposes shared UCS-2 encodings, and a reader that returns up to eight bits at a time, most
 * significant bit first. BitReader tracks an absolute bit position and seeks the stream to that
 * byte on every read, so the stream must be seekable.
 */
using System;
using System.IO;


namespace Dratavex.Text
{
    public static class Encoding
    {
        // The following is not actually UCS-2, since UCS-2 does not support any characters outside of the
        // basic multilingual plane. This is UTF-16 without surrogate pairs, and since we're using this for
        // .NET unicode strings, that's fine.
        private static System.Text.Encoding ucs2Encoding = new UCS2Encoding();
        public static System.Text.Encoding UCS2 { get { return ucs2Encoding; } }

        private static System.Text.Encoding bigEndianUcs2Encoding = new BigEndianUCS2Encoding();
        public static System.Text.Encoding BigEndianUCS2 { get { return bigEndianUcs2Encoding; } }
    }

    public class BitReader
    {
        private Stream stream;
        private long currentBit;
        
        public BitReader( Stream stream )
        {
            this.stream = stream;
        }

        /// <summary>
        /// Discards the success flag, so at the end of the stream this returns 0.
        /// </summary>
        public byte Read( byte bits )
        {
            byte ret;
            Read( bits, out ret );
            
            return ret;
        }

        public bool Read( byte bits, out byte byteRead )
        {
            stream.Position = currentBit / 8;

            Int32 block = stream.ReadByte();
            if( block < 0 )
            {
                byteRead = 0;
                return false;
            }
            // deltaBit bits of this byte were consumed by earlier reads, and shifting left then
            // masking to a byte drops them from the top.
            int deltaBit = (int)( currentBit % 8 );
            block <<= deltaBit;
            block &= 0xFF;

            // For the equal case, reading 5 bits at bit 3 turns byte 10110110 into 10110000 after
            // masking, then into 00010110 after shifting back: the byte's last five bits.
            if( bits + deltaBit == 8 )
            {
                block >>= deltaBit;
                byteRead = (byte)block;
                currentBit += bits;

                return true;
            }
            else if( bits + deltaBit > 8 )
            {
                // The read spans two bytes. The normal bits come from this byte and the rest from
                // the next byte, through a recursive call made after advancing the position.
                // Reading 4 bits at bit 6 takes 2 bits from each byte.
                int overshoot = bits + deltaBit - 8;
                int normal = bits - overshoot;

                currentBit += normal;

                byte postRead;
                if( !Read( (byte)overshoot, out postRead ) )
                {
                    block >>= ( 8 - bits );
                    byteRead = (byte)block;

                    return false;
                }

                block >>= 8 - normal;
                block <<= overshoot;
                block += postRead;
                byteRead = (byte)block;

                return true;
            }
            else // bits + deltaBit < 8
            {
                block >>= ( 8 - bits );
                byteRead = (byte)block;
                currentBit += bits;

                return true;
            }
        }
    }
}
