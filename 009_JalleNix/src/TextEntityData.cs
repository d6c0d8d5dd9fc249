/*
 * Holds the font, colour, shadow flag, alignments and justification of a text entity on top of the
 * name, translation and size kept by LayoutEntityData, and writes it out as a nested TextEntity2D
 * block through a HierarchicalTextWriter. WriteData writes this entity's own properties first and
 * then asks each child to write itself inside the same braces, so a tree of layout entities
 * becomes one indented text block.
 */
using System;
using System.Drawing;
using Dratavex.Utils;
using Dratavex.IO;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    class TextEntityData : LayoutEntityData
    {
        private DratavexFont font;
        private Color color;
        private bool shadow;
        private Alignment.Type xAlignment;
        private Alignment.Type yAlignment;
        private Justification.Type justification;

        public TextEntityData(string name, Point translation, Size size, DratavexFont font, Color color, bool shadow,
            Alignment.Type xAlignment, Alignment.Type yAlignment, Justification.Type justification)
            : base(name, translation, size)
        {
            this.font = font;
            this.color = color;
            this.shadow = shadow;
            this.xAlignment = xAlignment;
            this.yAlignment = yAlignment;
            this.justification = justification;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData(HierarchicalTextWriter writer)
        {
            Point translation = Translation;
            int x = translation.X;
            Point point = Translation;
            int y = point.Y;
            writer.WriteLine("TextEntity2D \"{0}\"", Name);
            writer.WriteLine("{");
            // The nesting level goes up before the properties and comes down only after the
            // children, so both the properties and the child blocks are indented inside this
            // entity's braces; these two changes must stay paired, or every later line from the
            // writer is mis-indented.
            writer.NestedLevel++;
            writer.WriteLine("Translation {0} {1}", x, y);
            // Backslashes become forward slashes, so a location such as Fonts\Arial is written as
            // Fonts/Arial.
            writer.WriteLine("Font \"{0}\"", Font.Location.Replace("\\", "/"));
            // Each 0 to 255 channel is scaled to 0 to 1, for example R = 51 gives 0.2; the fourth
            // value is always written as 1, and the colour's own alpha is not used.
            writer.WriteLine("Colour {0} {1} {2} 1", Color.R / 255f, Color.G / 255f, Color.B / 255f);
            writer.WriteLine("XAlignment {0}", Alignment.GetAlignmentText(xAlignment));
            writer.WriteLine("YAlignment {0}", Alignment.GetAlignmentText(yAlignment));
            writer.WriteLine("Justification {0}", Justification.GetJustificationText(justification));
            // Shadow is a bare keyword that appears only when the flag is true; nothing is written
            // when it is false.
            if (Shadow)
            {
                writer.WriteLine("Shadow");
            }
            writer.WriteLine("");

            // Children are written after the blank separator line and before the closing brace, so
            // each child's block nests inside this one, and the recursion goes as deep as the
            // tree.
            foreach (LayoutEntityData child in Children)
            {
                child.WriteData(writer);
            }

            writer.NestedLevel--;
            writer.WriteLine("}");
            writer.WriteLine("");
        }

        /// <summary>
        /// Maps each of four font types to a fixed relative location; any other value throws
        /// ApplicationException instead of returning a default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FontTypeToLocation(DratavexFont.Type fontType)
        {
            if (fontType == DratavexFont.Type.Arial12)
            {
                return "Arial/Arial_12";
            }
            else if (fontType == DratavexFont.Type.Arial14)
            {
                return "Arial/Arial_14";
            }
            else if (fontType == DratavexFont.Type.Courier8)
            {
                return "Courier New_8";
            }
            else if (fontType == DratavexFont.Type.Courier10)
            {
                return "Courier New_10";
            }

            throw new ApplicationException("Unknown font type");
        }

        public DratavexFont Font
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return font; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { font = value; }
        }

        public Color Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return color; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { color = value; }
        }

        public bool Shadow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return shadow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { shadow = value; }
        }

        public Alignment.Type XAlignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return xAlignment; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { xAlignment = value; }
        }

        public Alignment.Type YAlignment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return yAlignment; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { yAlignment = value; }
        }

        public Justification.Type TextJustification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return justification; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { justification = value; }
        }
    }
}
