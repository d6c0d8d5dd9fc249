/*
 * Writes a button layout entity as a nested text block. The block is a header with the quoted
 * name, then braces around an indented body: translation, size and the two texture paths, a blank
 * line, and then the WriteData output of each child. Both texture paths are passed through
 * StringHelper.RemoveICaseSubStringFromStart with texturePathPrefix, and their backslashes become
 * forward slashes.
 */
using Dratavex.Text;
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
    internal class ButtonEntityData : LayoutEntityData
    {
        private string texturePathName;
        private string highlightTexturePathName;

        public ButtonEntityData(string name, Point translation, Size size, string texturePathName, string highlightTexturePathName)
            : base(name, translation, size)
        {
            this.texturePathName = texturePathName;
            this.highlightTexturePathName = highlightTexturePathName;
        }

        public override void WriteData(HierarchicalTextWriter writer)
        {
            writer.WriteLine("ButtonEntity2D \"{0}\"", Name);
            writer.WriteLine("{");
            // Raising NestedLevel here and lowering it after the children indents both the fields
            // and the child blocks. The two steps must stay paired, or every block written later
            // inherits the wrong indentation.
            writer.NestedLevel = writer.NestedLevel + 1;

            writer.WriteLine("Translation {0} {1}", Translation.X, Translation.Y);
            writer.WriteLine("Size {0} {1}", Size.Width, Size.Height);
            string texturePath = StringHelper.RemoveICaseSubStringFromStart(texturePathName, texturePathPrefix);
            // Backslashes are turned into forward slashes, so a remaining path such as ui\ok.png
            // is written as ui/ok.png.
            writer.WriteLine("Texture \"{0}\"", texturePath.Replace('\\', '/'));
            texturePath = StringHelper.RemoveICaseSubStringFromStart(highlightTexturePathName, texturePathPrefix);
            writer.WriteLine("HighlightTexture \"{0}\"", texturePath.Replace('\\', '/'));

            writer.WriteLine("");

            // Children are written inside this entity's braces, so the output's nesting follows
            // the entity tree.
            foreach (LayoutEntityData childData in Children)
            {
                childData.WriteData(writer);
            }

            writer.NestedLevel = writer.NestedLevel - 1;

            writer.WriteLine("}");
            writer.WriteLine("");
        }

        #region Read and Write Helpers

        public string TexturePathName
        {
            get { return texturePathName; }
            set { texturePathName = value; }
        }


        public string HighlightTexturePathName
        {
            get { return highlightTexturePathName; }
            set { highlightTexturePathName = value; }
        }

        #endregion

        #region Member Variables

        private static string texturePathPrefix = "\\TEXTURES\\";

        #endregion
    }
}
