/*
 * Holds a 2D dialog box layout entity and writes it as a named block in braces, with each child's
 * block nested one indentation level deeper.
 */
using Dratavex.Utils;
using Dratavex.Maths;

namespace JalleNix
{
    public class DialogBoxEntityData : LayoutEntityData
    {
        public DialogBoxEntityData(string name, System.Drawing.Point translation, System.Drawing.Size size, string definitionName)
            : base(name, translation, size)
        {
            this.definitionName = definitionName;
        }

        public string DefinitionName
        {
            get { return definitionName; }
            set { definitionName = value; }
        }

        public bool OptionalParent
        {
            get { return optionalParent; }
            set { optionalParent = value; }
        }

        /// <summary>
        /// For example, the name "Box" at (10, 20) with size 50 by 30 gives the header
        /// DialogBoxEntity2D "Box", then Translation 10 20 and Size 50 30.
        /// </summary>
        public override void WriteData(HierarchicalTextWriter writer)
        {
            writer.WriteLine( "DialogBoxEntity2D \"{0}\"", Name );

            writer.WriteLine("{");
            writer.NestedLevel++;

            // This is a bare flag line, written only when the value is true.
            if (OptionalParent)
            {
                writer.WriteLine("OptionalParent");
            }

            writer.WriteLine("Translation {0} {1}", Translation.X, Translation.Y);
            writer.WriteLine("Size {0} {1}", Size.Width, Size.Height);

            writer.WriteLine("Definition \"{0}\"", DefinitionName);
            writer.WriteLine("");

            foreach (LayoutEntityData child in Children)
            {
                child.WriteData(writer);
            }

            // The level is lowered before the closing brace so the brace lines up with the header.
            writer.NestedLevel--;
            writer.WriteLine("}");
            writer.WriteLine("");
        }

        private string definitionName;
        private bool optionalParent;
    }
}
