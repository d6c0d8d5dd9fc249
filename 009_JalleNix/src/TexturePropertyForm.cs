using System.IO;

namespace JalleNix
{
    /// <summary>
    /// Lets the user pick a .dds file under the application's Textures folder for a
    /// <see cref="TextureProperty"/>. The path is stored relative to that folder and without its extension.
    /// </summary>
    public class TexturePropertyForm : ResourceFilePropertyForm
    {
        public TexturePropertyForm(TextureProperty property)
            : base(property.Name, "Textures", ".dds", property.Filepath, delegate(string filepath)
            {
                property.Filepath = filepath;
                property.Texture = Path.GetFileName(filepath);
            })
        {
        }
    }
}
