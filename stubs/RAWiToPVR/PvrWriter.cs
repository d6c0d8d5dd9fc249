// Part of the stand-ins for the outside texture converters RAWiToPVR.exe and DDSToPVR.exe (shared by both).
// Writes a PowerVR texture container, version 3 (52-byte header, no meta data), with an UNCOMPRESSED
// RGBA8888 pixel format (one byte each of red, green, blue, alpha, top row first) -- not the compressed
// format the original tools made. Below the full-size image follow up to maxMipLevels mip levels, each
// half the size of the one before (2x2 box filter), until both sides are 1.
using System;
using System.IO;

static class PvrWriter
{
    public static void Write(string path, int width, int height, byte[] rgba, int maxMipLevels)
    {
        int levels = 1;
        for (int size = Math.Max(width, height); size > 1 && levels <= maxMipLevels; size /= 2)
            levels++;

        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(0x03525650u);  // "PVR" version 3
            writer.Write(0u);           // flags
            writer.Write(new byte[] { (byte)'r', (byte)'g', (byte)'b', (byte)'a', 8, 8, 8, 8 });
            writer.Write(0u);           // colour space: linear RGB
            writer.Write(0u);           // channel type: unsigned byte, normalised
            writer.Write(height);
            writer.Write(width);
            writer.Write(1);            // depth
            writer.Write(1);            // surfaces
            writer.Write(1);            // faces
            writer.Write(levels);
            writer.Write(0);            // meta data size

            for (int level = 0; ; level++)
            {
                writer.Write(rgba, 0, width * height * 4);
                if (level + 1 == levels)
                    break;

                int halfWidth = Math.Max(1, width / 2), halfHeight = Math.Max(1, height / 2);
                byte[] half = new byte[halfWidth * halfHeight * 4];
                for (int y = 0; y < halfHeight; y++)
                    for (int x = 0; x < halfWidth; x++)
                        for (int c = 0; c < 4; c++)
                        {
                            int sum = 0;
                            for (int dy = 0; dy < 2; dy++)
                                for (int dx = 0; dx < 2; dx++)
                                    sum += rgba[(Math.Min(y * 2 + dy, height - 1) * width + Math.Min(x * 2 + dx, width - 1)) * 4 + c];
                            half[(y * halfWidth + x) * 4 + c] = (byte)((sum + 2) / 4);
                        }
                rgba = half;
                width = halfWidth;
                height = halfHeight;
            }
        }
    }
}
