/*
 * Packs values of 1 to 8 bits into bytes, most significant bit first, and writes each byte to the
 * stream once it is full. Flush writes a partial last byte with its low bits zero.
 */
using System.IO;

namespace Dratavex.Text
{
    public class BitWriter
    {
        private byte currentByte;
        private byte currentBit;
        private System.IO.Stream stream;
        public BitWriter(System.IO.Stream stream)
        {
            this.stream = stream;
        }
        public void Write(byte bits, byte data)
        {
            int writingMask = 255 >> (8 - bits);
            data = (byte)(data & writingMask);

            // Example: with currentBit 6, writing the 3 bits 101 gives shift -1. The bits 10 fill
            // the low two positions and the byte is written. The recursive call then puts the last
            // 1 at the top of the next byte.
            int shift = 8 - bits - currentBit;
            byte shiftedData;
            if (shift >= 0)
                shiftedData = (byte)(data << shift);
            else
                shiftedData = (byte)(data >> -shift);

            // Adding here works like OR, because the new bits never overlap positions already
            // filled.
            currentByte += shiftedData;

            if (currentBit + bits == 8)
            {
                stream.WriteByte(currentByte);
                currentByte = 0;
                currentBit = 0;
                return;
            }
            if (currentBit + bits <= 8)
            {
                currentBit += bits;
                return;
            }

            stream.WriteByte(currentByte);
            byte shiftSpace = (byte)(bits - (8 - currentBit));
            currentByte = 0;
            currentBit = 0;
            this.Write(shiftSpace, data);
        }

        public void Flush()
        {
            if (currentBit != 0)
            {
                stream.WriteByte(currentByte);
                currentByte = 0;
            }
            currentBit = 0;
        }
    }
}
