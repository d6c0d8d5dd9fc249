/*
 * Holds the settings of a text input entity in a layout and writes them as a TextBoxEntity2D
 * block. The stored translation is moved to the point named by the alignments. Font, colour,
 * alignment, shadow, cursor frequency and capacity are written next. Child layout entities are
 * then written inside the same braces at the deeper nesting level.
 */
using System;
using System.Drawing;

using Dratavex.Engine;

using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    /// <summary>
    /// Adds font, colour, shadow, alignment, length and cursor settings to the name, translation
    /// and size from LayoutEntityData.
    /// </summary>
    class TextInputEntityData : LayoutEntityData
    {
        private DratavexFont font;
        private Color color;
        private bool shadow;
        private Alignment.Type xAlignment;
        private Alignment.Type yAlignment;
        private int maxLength;
        private float cursorFlashFrequency;

        public TextInputEntityData(string name, Point translation, Size size, DratavexFont font, Color color, bool shadow,
            Alignment.Type xAlignment, Alignment.Type yAlignment, int maxLength, float cursorFlashFrequency)
            : base(name, translation, size)
        {
            this.font = font;
            this.color = color;
            this.shadow = shadow;
            this.xAlignment = xAlignment;
            this.yAlignment = yAlignment;
            this.maxLength = maxLength;
            this.cursorFlashFrequency = cursorFlashFrequency;
        }

        /// <summary>
        /// Works on a copy of Translation, so the stored position is left unchanged.
        /// </summary>
        public override void WriteData(HierarchicalTextWriter writer)
        {
            int x = Translation.X;
            int y = Translation.Y;

            // With translation (10, 20) and size 100×30, centre alignment gives x = 60 and right
            // alignment gives x = 110. Integer division drops halves, so a width of 101 centred
            // adds 50.
            if (xAlignment == Alignment.Type.Centre)
            {
                x += Size.Width / 2;
            }
            else if (xAlignment == Alignment.Type.Right)
            {
                x += Size.Width;
            }

            // With height 30, centre adds 15 and bottom adds 30. Any other alignment leaves y at
            // the stored value.
            if (yAlignment == Alignment.Type.Centre)
            {
                y += Size.Height / 2;
            }
            else if (yAlignment == Alignment.Type.Bottom)
            {
                y += Size.Height;
            }

            writer.WriteLine("TextBoxEntity2D \"{0}\"", Name);
            writer.WriteLine("{");
            writer.NestedLevel++;

            writer.WriteLine("Translation {0} {1}", x, y);
            // Font.Location is written with forward slashes in place of backslashes.
            writer.WriteLine("Font \"{0}\"", Font.Location.Replace(@"\", "/"));
            // Channels from 0 to 255 are scaled to the 0–1 range, with alpha fixed at 1. For
            // example, R = 255 and G = 128 write 1 and about 0.502.
            writer.WriteLine("Colour {0} {1} {2} 1", Color.R / 255.0f, Color.G / 255.0f, Color.B / 255.0f);

            writer.WriteLine("XAlignment {0}", Alignment.GetAlignmentText(xAlignment));
            writer.WriteLine("YAlignment {0}", Alignment.GetAlignmentText(yAlignment));
            if (Shadow)
            {
                writer.WriteLine("Shadow");
            }
            // Written with two decimals, so 2.5 becomes "2.50".
            writer.WriteLine("Frequency {0:F2}", cursorFlashFrequency);
            
            writer.WriteLine("Capacity {0}", MaxLength);
            writer.WriteLine("");

            // Children write their own blocks here, one level deeper, before this block's closing
            // brace.
            foreach (LayoutEntityData d in Children)
            {
                d.WriteData(writer);
            }

            writer.NestedLevel--;
            writer.WriteLine("}");
            writer.WriteLine("");
        }

        /// <summary>
        /// Maps each listed font type to a relative location string. Any type not listed throws an
        /// ApplicationException.
        /// </summary>
        private static String FontTypeToLocation(DratavexFont.Type fontType)
        {
            switch (fontType)
            {
                case DratavexFont.Type.Arial12:
                    return @"Arial/Arial_12";
                case DratavexFont.Type.Arial14:
                    return @"Arial/Arial_14";
                case DratavexFont.Type.Courier10:
                    return @"Courier New_10";
                case DratavexFont.Type.Courier8:
                    return @"Courier New_8";
            }
            throw new ApplicationException("Unknown font type");
        }

        public DratavexFont Font { get { return font; } set { font = value; } }
        public Color Color { get { return color; } set { color = value; } }
        public bool Shadow { get { return shadow; } set { shadow = value; } }
        public Alignment.Type XAlignment { get { return xAlignment; } set { xAlignment = value; } }
        public Alignment.Type YAlignment { get { return yAlignment; } set { yAlignment = value; } }
        public int MaxLength { get { return maxLength; } set { maxLength = value; } }
        public float CursorFlashFrequency { get { return cursorFlashFrequency; } set { cursorFlashFrequency = value; } }
    }
}
