/*
 * Renders a system font's characters into a transparent 32-bit texture and turns that layout into
 * an engine font. The glyph codes are sorted and laid out left to right in rows of equal height.
 * Each character is drawn in a cell wide enough for its advance plus the drop shadow, and
 * rendering stops at the first row that would pass the bottom of the texture. The cell positions
 * and sizes become glyph records, which LoadFont writes into a temporary font file and loads back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

namespace JalleNix
{
    /// <summary>
    /// Builds a Dratavex font from a system font: the glyphs are drawn row by row into a texture of
    /// the given size, and the font description holds where each glyph lies in it. Glyphs that no
    /// longer fit into the texture are left out.
    /// </summary>
    internal static class FontFactory
    {
        /// <summary>
        /// Characters built when no glyph list is given: the printable ASCII range.
        /// </summary>
        private const int firstPrintableGlyph = 32;
        /// <summary>
        /// The default overload therefore builds the 95 codes from 32 through 126.
        /// </summary>
        private const int lastPrintableGlyph = 126;

        public static void BuildFont(out Dratavex.Font.Font fontDesc, out Bitmap fontTexture, Font font, Color colour, bool dropShadow, Color shadowColour, SizeF shadowOffset, int textureWidth, int textureHeight, bool antiAlias)
        {
            List<int> glyphValues = new List<int>();
            for (int glyph = firstPrintableGlyph; glyph <= lastPrintableGlyph; glyph++)
            {
                glyphValues.Add(glyph);
            }

            BuildFont(out fontDesc, out fontTexture, font, colour, dropShadow, shadowColour, shadowOffset, textureWidth, textureHeight, glyphValues, antiAlias);
        }

        public static void BuildFont(out Dratavex.Font.Font fontDesc, out Bitmap fontTexture, Font font, Color colour, bool dropShadow, Color shadowColour, SizeF shadowOffset, int textureWidth, int textureHeight, List<int> glyphValues, bool antiAlias)
        {
            // Copying and sorting leaves the caller's list unchanged and keeps builtCodes in
            // ascending order. LoadFont relies on that order to take the last entry as the highest
            // code.
            List<int> codes = new List<int>(glyphValues);
            codes.Sort();

            List<Dratavex.Font.Font.Glyph> glyphs = new List<Dratavex.Font.Font.Glyph>();
            List<int> builtCodes = new List<int>();

            fontTexture = new Bitmap(textureWidth, textureHeight, PixelFormat.Format32bppArgb);
            float lineHeight;
            using (Graphics graphics = Graphics.FromImage(fontTexture))
            using (Brush brush = new SolidBrush(colour))
            using (Brush shadowBrush = new SolidBrush(shadowColour))
            {
                graphics.Clear(Color.Transparent);
                graphics.TextRenderingHint = antiAlias ? TextRenderingHint.AntiAlias : TextRenderingHint.SingleBitPerPixel;

                StringFormat format = StringFormat.GenericTypographic;
                // The shadow offset can point either way, so its extent is rounded up from the
                // absolute value: an offset of -1.5 reserves 2 pixels.
                int shadowWidth = dropShadow ? (int)Math.Ceiling(Math.Abs(shadowOffset.Width)) : 0;
                int shadowHeight = dropShadow ? (int)Math.Ceiling(Math.Abs(shadowOffset.Height)) : 0;
                lineHeight = (float)Math.Ceiling(font.GetHeight(graphics)) + shadowHeight;

                int x = 0;
                int y = 0;
                foreach (int code in codes)
                {
                    // A code that appears more than once in the input is drawn only once.
                    if (builtCodes.Contains(code))
                    {
                        continue;
                    }

                    string character = ((char)code).ToString();
                    float advance = graphics.MeasureString(character, font, PointF.Empty, format).Width;
                    // A space measures as nothing with the typographic format, so it gets the
                    // advance the font gives it between two characters.
                    if (code == ' ')
                    {
                        advance = graphics.MeasureString("| |", font, PointF.Empty, format).Width - graphics.MeasureString("||", font, PointF.Empty, format).Width;
                    }
                    // Each cell gets one pixel of spacing beyond the advance and the shadow. For
                    // example, an advance of 7.3 with a 2-pixel shadow gives a cell of 8 + 2 + 1 =
                    // 11 pixels.
                    int cellWidth = (int)Math.Ceiling(advance) + shadowWidth + 1;

                    // A cell that would cross the right edge starts a new row. A row that would
                    // cross the bottom ends the loop, and because the codes are sorted, every
                    // higher code is left out.
                    if (x + cellWidth > textureWidth)
                    {
                        x = 0;
                        y += (int)lineHeight;
                    }
                    if (y + lineHeight > textureHeight)
                    {
                        break;
                    }

                    if (dropShadow)
                    {
                        graphics.DrawString(character, font, shadowBrush, x + shadowOffset.Width, y + shadowOffset.Height, format);
                    }
                    graphics.DrawString(character, font, brush, x, y, format);

                    Dratavex.Font.Font.Glyph glyph = new Dratavex.Font.Font.Glyph();
                    // Positions and sizes are stored as fractions of the texture; for example, x =
                    // 64 in a texture 256 pixels wide gives U = 0.25. Width and Advance stay in
                    // pixels.
                    glyph.U = (float)x / textureWidth;
                    glyph.V = (float)y / textureHeight;
                    glyph.USize = (float)cellWidth / textureWidth;
                    glyph.VSize = lineHeight / textureHeight;
                    glyph.Offset = 0;
                    glyph.Width = cellWidth;
                    glyph.Advance = advance;
                    glyphs.Add(glyph);
                    builtCodes.Add(code);

                    x += cellWidth;
                }
            }

            fontDesc = LoadFont(textureWidth, textureHeight, lineHeight, builtCodes, glyphs);
        }

        /// <summary>
        /// A Font is only made by loading a font file, so the description is written out in the
        /// font file layout and loaded back.
        /// </summary>
        private static Dratavex.Font.Font LoadFont(int textureWidth, int textureHeight, float lineHeight, List<int> codes, List<Dratavex.Font.Font.Glyph> glyphs)
        {
            // Because builtCodes is ascending, its last entry is the highest code. When no glyphs
            // were built, the table still gets one entry, for code 0.
            int maxGlyph = codes.Count > 0 ? codes[codes.Count - 1] : 0;
            string fileName = Path.GetTempFileName();
            try
            {
                using (BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create)))
                {
                    // The version tag is written as 16 characters: the 7 characters of the tag
                    // followed by NUL characters.
                    char[] version = new char[16];
                    "DFONT01".CopyTo(0, version, 0, 7);
                    writer.Write(version);
                    writer.Write((float)textureWidth);
                    writer.Write((float)textureHeight);
                    writer.Write(0f);
                    writer.Write(0f);
                    writer.Write(lineHeight);
                    writer.Write((uint)maxGlyph);
                    writer.Write((uint)glyphs.Count);

                    // Codes without a glyph point past the glyph array.
                    for (int code = 0; code <= maxGlyph; code++)
                    {
                        int index = codes.IndexOf(code);
                        writer.Write(index < 0 ? ushort.MaxValue : (ushort)index);
                    }

                    foreach (Dratavex.Font.Font.Glyph glyph in glyphs)
                    {
                        writer.Write(glyph.U);
                        writer.Write(glyph.V);
                        writer.Write(glyph.USize);
                        writer.Write(glyph.VSize);
                        writer.Write(glyph.Offset);
                        writer.Write(glyph.Width);
                        writer.Write(glyph.Advance);
                    }
                }

                return Dratavex.Font.Font.Load(fileName);
            }
            finally
            {
                // The temporary file is removed even when writing or loading throws.
                File.Delete(fileName);
            }
        }
    }
}
