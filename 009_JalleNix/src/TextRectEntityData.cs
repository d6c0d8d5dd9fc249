/*
 * Layout data for a text rectangle. On top of the base name, translation and size, it holds a
 * font, colour, shadow and optional flags, X/Y alignment and justification, and writes itself as a
 * braced, indented text block followed by its children. Optional is not a constructor argument, so
 * it stays false unless set through its property.
 */
using System;
using Dratavex.IO;
using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.Maths;
using System.Drawing;

namespace JalleNix
{
    public class TextRectEntityData : LayoutEntityData
    {
        private DratavexFont font;
        private Color color;
        private bool shadow;
        private bool optional;
        private Alignment.Type xAlignment;
        private Alignment.Type yAlignment;
        private Justification.Type justification;

        public TextRectEntityData(string name, Point translation, Size size, DratavexFont font, Color color, bool shadow,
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

        public override void WriteData(HierarchicalTextWriter writer)
        {
            // Opens the block with the type keyword and the quoted entity name.
            writer.WriteLine("TextRectEntity2D \"{0}\"", Name);
            writer.WriteLine("{");
            // Raises indentation for everything up to the closing brace; the matching decrement
            // comes before "}".
            writer.NestedLevel++;

            // Optional and Shadow are bare flag lines, written only when true and left out
            // otherwise.
            if (Optional)
                writer.WriteLine("Optional");
            writer.WriteLine("Translation {0} {1}", Translation.X, Translation.Y);
            writer.WriteLine("Size {0} {1}", Size.Width, Size.Height);
            writer.WriteLine("Font \"{0}\"", Font.Location.Replace("\\", "/"));
            // Each channel is scaled from 0–255 to 0–1, e.g. R=255 gives 1 and G=51 gives 0.2.
            // Alpha is always written as 1, whatever the Color's A value is.
            writer.WriteLine("Colour {0} {1} {2} 1", Color.R / 255f, Color.G / 255f, Color.B / 255f);
            writer.WriteLine("XAlignment {0}", Alignment.GetAlignmentText(xAlignment));
            writer.WriteLine("YAlignment {0}", Alignment.GetAlignmentText(yAlignment));
            writer.WriteLine("Justification {0}", Justification.GetJustificationText(justification));
            if (Shadow)
                writer.WriteLine("Shadow");
            // A blank line separates this entity's own properties from its nested children.
            writer.WriteLine("");

            // Children are written recursively inside this block, one indentation level deeper.
            foreach (LayoutEntityData child in Children)
                child.WriteData(writer);

            writer.NestedLevel--;
            writer.WriteLine("}");

            // A trailing blank line separates this block from the next sibling.
            writer.WriteLine("");
        }

        public DratavexFont Font
        {
            get
            {
                return font;
            }
            set
            {
                font = value;
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public bool Shadow
        {
            get
            {
                return shadow;
            }
            set
            {
                shadow = value;
            }
        }

        public bool Optional
        {
            get
            {
                return optional;
            }
            set
            {
                optional = value;
            }
        }

        public Alignment.Type XAlignment
        {
            get
            {
                return xAlignment;
            }
            set
            {
                xAlignment = value;
            }
        }

        public Alignment.Type YAlignment
        {
            get
            {
                return yAlignment;
            }
            set
            {
                yAlignment = value;
            }
        }

        /// <summary>
        /// Exposes the justification field under the name TextJustification, so it doesn't clash
        /// with the Justification type used in WriteData.
        /// </summary>
        public Justification.Type TextJustification
        {
            get
            {
                return justification;
            }
            set
            {
                justification = value;
            }
        }
    }
}
