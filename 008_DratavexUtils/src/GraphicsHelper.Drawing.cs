/*
 * Draws images and wrapped text onto a GDI+ Graphics surface. Images can be tiled across a
 * rectangle, cut from a fractional sub-rectangle, or drawn as a nine-cell grid whose corners keep
 * their size while the edges and centre stretch. MeasureDrawString splits text on spaces and wraps
 * the words into lines no wider than the bounds. It records each line's width and glyph widths in
 * a StringLines value and passes that to DrawStringLines, which draws one character at a time with
 * the chosen justification inside a temporary clip. The internal helpers at the end each forward a
 * single call or return a constant, casting object arguments to GDI+ or list types where needed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace Dratavex.Utils
{
    public static class GraphicsHelper
    {
        /// <summary>
        /// Horizontal placement read by DrawStringLines; only Centre and Right shift a line, so
        /// Left takes the default path with no offset.
        /// </summary>
        public enum Justification
        {
            Centre = 0,
            Left = 1,
            Right = 2,
        }

        /// <summary>
        /// Result of measuring and wrapping, passed by ref from MeasureDrawString to
        /// DrawStringLines; index n of textLines, lineWidths and lineGlyphWidths describes the same
        /// line.
        /// </summary>
        public struct StringLines
        {
            public List<string> textLines;
            public List<float> lineWidths;
            /// <summary>
            /// Line advance used when drawing; it starts at the font's point size and grows to the
            /// largest sizeb.Height reported while measuring words.
            /// </summary>
            public float fontHeight;
            /// <summary>
            /// Entry 0 of each line's list holds the width of a space, and the entries after it are
            /// the widths collected for each word in turn; DrawStringLines consumes them one per
            /// non-space character.
            /// </summary>
            public List<List<float>> lineGlyphWidths;
            public bool antiAlias;
        }

        /// <summary>
        /// Fills the rectangle by repeating the image at its own size, row by row, clipping the
        /// last column and row. For example, a 32x32 image over 80x40 gives columns of 32, 32 and
        /// 16 and rows of 32 and 8. A zero or negative width or height draws nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawImageTiled(Graphics graphics, Image image, int x, int y, int width, int height)
        {
            // An exact size match needs only one unscaled draw.
            if (image.Width == width)
            {
                if (image.Height == height)
                {
                    graphics.DrawImageUnscaled(image, x, y, width, height);
                    return;
                }
            }

            int rectY = y;
            int remainingHeight = height;
            int tileHeight = Math.Min(remainingHeight, image.Height);

            while (remainingHeight > 0)
            {
                int rectX = x;
                int remainingWidth = width;
                int tileWidth = Math.Min(remainingWidth, image.Width);

                while (remainingWidth > 0)
                {
                    graphics.DrawImageUnscaledAndClipped(image, new Rectangle(rectX, rectY, tileWidth, tileHeight));
                    rectX += tileWidth;
                    remainingWidth -= tileWidth;
                    // Recomputed after each step so the final tile shrinks to the width that is
                    // left.
                    tileWidth = Math.Min(remainingWidth, image.Width);
                }

                remainingHeight -= tileHeight;
                rectY += tileHeight;
                tileHeight = Math.Min(remainingHeight, image.Height);
            }
        }

        /// <summary>
        /// Copies a sub-rectangle, given as fractions of the image size, into the destination and
        /// scales it to fit. textureCoords[0] and [1] give the origin, and the products are
        /// truncated to whole pixels. For example, a 256x128 image with origin 0.5, 0.25 and sizes
        /// 0.25, 0.5 reads pixels (128, 32, 64, 64).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawImageTextureCoords(Graphics graphics, Image image, int x, int y, int width, int height, float[] textureCoords, float sourceUSize, float sourceVSize)
        {
            Rectangle srcRect;

            srcRect = new Rectangle((int)(textureCoords[0] * image.Width), (int)(textureCoords[1] * image.Height), (int)(sourceUSize * image.Width), (int)(sourceVSize * image.Height));

            Rectangle destRect = new Rectangle(x, y, width, height);
            graphics.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Nine-cell draw: widths and heights each hold three fractions of the image. Corner cells
        /// keep their source pixel size, and the centre column and row stretch to fill the rest.
        /// For example, a 30-pixel-wide image with widths 0.2, 0.6, 0.2 drawn 100 wide keeps
        /// 6-pixel side columns and stretches 18 source pixels to 88.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawImageWidthsHeights(Graphics graphics, Image image, int x, int y, int width, int height, float[] widths, float[] heights)
        {
            // Each list gets one entry per cell, added from top-left to bottom-right; index i
            // means the same cell in all eight lists, so the Add calls must stay paired.
            List<float> toDestX = new List<float>(9);
            List<float> toDestY = new List<float>(9);
            List<float> toDestWidth = new List<float>(9);
            List<float> toDestHeight = new List<float>(9);
            List<float> fromX = new List<float>(9);
            List<float> fromY = new List<float>(9);
            List<float> fromWidth = new List<float>(9);
            List<float> fromHeight = new List<float>(9);
            RectangleF from, to;
            int i = 0;

            float scaleU = image.Width;
            float scaleV = image.Height;

            // The destination size left for the stretched centre once both fixed corners are taken
            // away.
            float scaleX = width - (widths[0] + widths[2]) * scaleU;
            float scaleY = height - (heights[0] + heights[2]) * scaleV;

            // top row
            toDestX.Add(0);
            toDestY.Add(0);
            toDestWidth.Add(widths[0] * scaleU);
            toDestHeight.Add(heights[0] * scaleV);
            // Source values stay as fractions until the loop multiplies them by the image size,
            // while destination values are already in pixels.
            fromX.Add(0);
            fromY.Add(0);
            fromWidth.Add(widths[0]);
            fromHeight.Add(heights[0]);

            toDestX.Add(widths[0] * scaleU);
            toDestY.Add(0);
            toDestWidth.Add(scaleX);
            toDestHeight.Add(heights[0] * scaleV);
            fromX.Add(widths[0]);
            fromY.Add(0);
            fromWidth.Add(widths[1]);
            fromHeight.Add(heights[0]);

            toDestX.Add(widths[0] * scaleU + scaleX);
            toDestY.Add(0);
            toDestWidth.Add(widths[2] * scaleU);
            toDestHeight.Add(heights[0] * scaleV);
            fromX.Add(widths[0] + widths[1]);
            fromY.Add(0);
            fromWidth.Add(widths[2]);
            fromHeight.Add(heights[0]);

            // middle row
            toDestX.Add(0);
            toDestY.Add(heights[0] * scaleV);
            toDestWidth.Add(widths[0] * scaleU);
            toDestHeight.Add(scaleY);
            fromX.Add(0);
            fromY.Add(heights[0]);
            fromWidth.Add(widths[0]);
            fromHeight.Add(heights[1]);

            toDestX.Add(widths[0] * scaleU);
            toDestY.Add(heights[0] * scaleV);
            toDestWidth.Add(scaleX);
            toDestHeight.Add(scaleY);
            fromX.Add(widths[0]);
            fromY.Add(heights[0]);
            fromWidth.Add(widths[1]);
            fromHeight.Add(heights[1]);

            toDestX.Add(widths[0] * scaleU + scaleX);
            toDestY.Add(heights[0] * scaleV);
            toDestWidth.Add(widths[2] * scaleU);
            toDestHeight.Add(scaleY);
            fromX.Add(widths[0] + widths[1]);
            fromY.Add(heights[0]);
            fromWidth.Add(widths[2]);
            fromHeight.Add(heights[1]);

            // bottom row
            toDestX.Add(0);
            toDestY.Add(heights[0] * scaleV + scaleY);
            toDestWidth.Add(widths[0] * scaleU);
            toDestHeight.Add(heights[2] * scaleV);
            fromX.Add(0);
            fromY.Add(heights[0] + heights[1]);
            fromWidth.Add(widths[0]);
            fromHeight.Add(heights[2]);

            toDestX.Add(widths[0] * scaleU);
            toDestY.Add(heights[0] * scaleV + scaleY);
            toDestWidth.Add(scaleX);
            toDestHeight.Add(heights[2] * scaleV);
            fromX.Add(widths[0]);
            fromY.Add(heights[0] + heights[1]);
            fromWidth.Add(widths[1]);
            fromHeight.Add(heights[2]);

            toDestX.Add(widths[0] * scaleU + scaleX);
            toDestY.Add(heights[0] * scaleV + scaleY);
            toDestWidth.Add(widths[2] * scaleU);
            toDestHeight.Add(heights[2] * scaleV);
            fromX.Add(widths[0] + widths[1]);
            fromY.Add(heights[0] + heights[1]);
            fromWidth.Add(widths[2]);
            fromHeight.Add(heights[2]);

            while (i < toDestX.Count)
            {
                from = new RectangleF(fromX[i] * scaleU, fromY[i] * scaleV, fromWidth[i] * scaleU, fromHeight[i] * scaleV);
                to = new RectangleF(x + toDestX[i], y + toDestY[i], toDestWidth[i], toDestHeight[i]);
                graphics.DrawImage(image, to, from, GraphicsUnit.Pixel);
                i++;
            }
        }

        /// <summary>
        /// Wraps greedily: a word joins the line while line width plus space plus word width stays
        /// within bounds.Width. For example, with a width of 100, a space of 5 and a line at 60, a
        /// 40-wide word totals 105 and starts a new line. The first word of a line is always
        /// placed, even if it is wider than the bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MeasureDrawString(Graphics graphics, string stringToDraw, bool antiAlias, System.Drawing.Font font, Rectangle bounds, Brush brush, out StringLines stringLines, Justification justification)
        {
            string[] words;
            SizeF sizea, sizeb;
            float space, lineWidth;
            string line;
            List<float> lineGlyphWidths, tmpGlyphWidths;

            string[] temp = new string[1];

            temp[0] = " ";
            // Splitting with None keeps empty entries, so repeated spaces add empty words that
            // leave an extra space in the line; empty input yields one empty line.
            words = stringToDraw.Split(temp, StringSplitOptions.None);
            sizea = new SizeF();
            sizeb = new SizeF();
            stringLines = new StringLines();
            stringLines.textLines = new List<string>();
            stringLines.lineWidths = new List<float>();
            stringLines.lineGlyphWidths = new List<List<float>>();

            lineWidth = 0;
            line = "";
            stringLines.fontHeight = font.SizeInPoints;
            // The width of a space is measured once and reused for wrap decisions and as entry 0
            // of every line's glyph list.
            Dratavex.Text.StringHelper.MeasureText(graphics, " ", antiAlias, font, ref sizea, ref sizeb);
            space = sizea.Width;
            lineGlyphWidths = new List<float>();
            tmpGlyphWidths = new List<float>();
            lineGlyphWidths.Add(space);

            int i = 0;
            while (i < words.Length)
            {
                sizea = SizeF.Empty;

                // Cleared before each measure so that only this word's widths are appended to the
                // line.
                tmpGlyphWidths.Clear();
                Dratavex.Text.StringHelper.MeasureText(graphics, words[i], font, ref sizea, ref sizeb, tmpGlyphWidths);
                stringLines.fontHeight = Math.Max(stringLines.fontHeight, sizeb.Height);

                if (line.Length == 0)
                {
                    line = words[i];
                    lineWidth += sizea.Width;
                    lineGlyphWidths.AddRange(tmpGlyphWidths);
                }
                else if (lineWidth + sizea.Width + space <= bounds.Width)
                {
                    line += " " + words[i];
                    lineWidth += sizea.Width + space;
                    lineGlyphWidths.AddRange(tmpGlyphWidths);
                }
                else
                {
                    // Closes the current line and starts the next with this word; the new glyph
                    // list again begins with the space width.
                    stringLines.textLines.Add(line);
                    stringLines.lineWidths.Add(lineWidth);
                    stringLines.lineGlyphWidths.Add(lineGlyphWidths);

                    lineGlyphWidths = new List<float>();
                    lineGlyphWidths.Add(space);
                    line = words[i];
                    lineWidth = sizea.Width;
                    lineGlyphWidths.AddRange(tmpGlyphWidths);
                }

                i++;
            }

            // The last line is never closed inside the loop, so it is added here.
            stringLines.textLines.Add(line);
            stringLines.lineWidths.Add(lineWidth);
            stringLines.lineGlyphWidths.Add(lineGlyphWidths);
            stringLines.antiAlias = antiAlias;
            DrawStringLines(graphics, font, bounds, brush, ref stringLines, justification);
        }

        /// <summary>
        /// Draws the prepared lines top to bottom, placing each character separately at an x
        /// position advanced from the stored widths. The caller's clip is saved, replaced by bounds
        /// and restored at the end, but the rendering hint stays as set here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawStringLines(Graphics graphics, System.Drawing.Font font, Rectangle bounds, Brush brush, ref StringLines stringLines, Justification justification)
        {
            Region clipRegion;
            int lineNumber;
            string line;
            List<float> glyphWidths;
            int glyphNumber;
            PointF pos;
            float dx, space, xPos;
            char ch;
            string stringToDraw;

            clipRegion = graphics.Clip;
            graphics.SetClip(bounds);

            if (stringLines.antiAlias)
            {
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }
            else
            {
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            }

            space = 1;

            pos = new PointF(bounds.X, bounds.Y);
            lineNumber = 0;

            while (lineNumber < stringLines.textLines.Count)
            {
                // Only whole lines are drawn; the first line that would pass bounds.Bottom ends
                // the loop.
                if (pos.Y + stringLines.fontHeight > bounds.Bottom)
                {
                    break;
                }

                dx = 0;

                // For example, with bounds 200 wide and a 120-wide line, Centre gives 40 and Right
                // gives 80.
                switch (justification)
                {
                    case Justification.Centre:
                        dx += (bounds.Width - stringLines.lineWidths[lineNumber]) / 2;
                        break;

                    case Justification.Right:
                        dx += bounds.Width - stringLines.lineWidths[lineNumber];
                        break;
                    default:
                        break;
                }

                line = stringLines.textLines[lineNumber];
                glyphWidths = stringLines.lineGlyphWidths[lineNumber];
                // Index 0 is the space width, so widths for other characters start at 1.
                glyphNumber = 1;
                xPos = pos.X + dx;
                for (int i = 0; i < line.Length; i++)
                {
                    ch = line[i];

                    stringToDraw = ch.ToString();
                    graphics.DrawString(stringToDraw, font, brush, xPos, pos.Y);

                    // A space advances by the shared space width without using an entry; any other
                    // character advances by its next glyph width plus 3.
                    if (ch != 32)
                    {
                        xPos += glyphWidths[glyphNumber++] + space * 3;
                    }
                    else
                    {
                        xPos += glyphWidths[0];
                    }
                }

                pos.Y += stringLines.fontHeight;
                lineNumber++;
            }

            graphics.Clip = clipRegion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int getWidth(object image)
        {
            return ((Image)image).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int getHeight(object image)
        {
            return ((Image)image).Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int getMin(int a, int b)
        {
            return Math.Min(a, b);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool getTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool getFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void clear(object a)
        {
            ((List<float>)a).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static float getMax(float a, float b)
        {
            return Math.Max(a, b);
        }

        /// <summary>
        /// The object arguments here and below are cast back to their GDI+ types, so any other type
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object getClip(object graphics)
        {
            return ((Graphics)graphics).Clip;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void setClip(object graphics, Rectangle bounds)
        {
            ((Graphics)graphics).SetClip(bounds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void setTextRenderingHint(object graphics, System.Drawing.Text.TextRenderingHint hint)
        {
            ((Graphics)graphics).TextRenderingHint = hint;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void drawString(object graphics, object stringToDraw, object font, object brush, float xpos, float ypos)
        {
            ((Graphics)graphics).DrawString((string)stringToDraw, (System.Drawing.Font)font, (Brush)brush, xpos, ypos);
        }
    }
}
