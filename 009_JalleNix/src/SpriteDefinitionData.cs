using System;
using Dratavex.Text;
using Dratavex.Utils;

namespace JalleNix
{
    /// <summary>
    /// Writes a sprite definition: one texture, named the same way as a dialog-box definition's
    /// texture (relative to the textures folder, with forward slashes).
    /// </summary>
    public class SpriteDefinitionData : Definition2DData
    {
        private String texturePath;

        public SpriteDefinitionData(String name, String texturePath)
            : base(name)
        {
            this.texturePath = texturePath;
        }

        public override void WriteData(HierarchicalTextWriter writer)
        {
            String path = @"\textures\";
            writer.WriteLine("SpriteDefinition \"{0}\"", Name);
            writer.WriteLine("{");
            writer.NestedLevel = writer.NestedLevel + 1;
            {
                String textureName = StringHelper.RemoveICaseSubStringFromStart(TexturePath, path);
                writer.WriteLine("Texture \"{0}\"", textureName.Replace('\\', '/'));
            }
            writer.NestedLevel -= 1;
            writer.WriteLine("}");
            writer.WriteLine("");
        }

        public String TexturePath { get { return texturePath; } set { texturePath = value; } }
    }
}
