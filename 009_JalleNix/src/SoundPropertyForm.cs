using System.IO;

namespace JalleNix
{
    /// <summary>
    /// Lets the user pick a .ogg file under the application's Sounds folder for a
    /// <see cref="SoundProperty"/>. The path is stored relative to that folder and without its extension.
    /// </summary>
    public class SoundPropertyForm : ResourceFilePropertyForm
    {
        public SoundPropertyForm(SoundProperty property)
            : base(property.Name, "Sounds", ".ogg", property.Filepath, delegate(string filepath)
            {
                property.Filepath = filepath;
                property.Sound = Path.GetFileName(filepath);
            })
        {
        }
    }
}
