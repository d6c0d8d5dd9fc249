/*
 * Stores a node's texture reference as a display name plus a file path, both starting as "{None}".
 * Edit opens a modal form bound to this object. RemoveDeadReferences resets both fields when the
 * file is missing.
 */
using System;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix {
    [Serializable]
    public class TextureProperty : NodeProperty {
        string filepath;
        string textureName;

        public TextureProperty(string name)
            : base(name, "Texture") {
            filepath = "{None}";
            textureName = "{None}";
        }

        public string Texture {
            get { return textureName; }
            set { textureName = value; }
        }

        public string Filepath {
            get { return filepath; }
            set { filepath = value; }
        }

        public override DialogResult Edit() {
            using (TexturePropertyForm editForm = new TexturePropertyForm(this)) {
                return editForm.ShowDialog();
            }
        }

        public override void RemoveDeadReferences() {
            // Filepath is stored without an extension, so "grass" resolves to Textures\grass.dds
            // under the application folder.
            string fileName = System.IO.Path.Combine(Application.StartupPath, "Textures", filepath + ".dds");

            if (!System.IO.File.Exists(fileName)) {
                filepath = "{None}";
                textureName = "{None}";
            }
        }

        public override string ToString() {
            return textureName;
        }
    }
}
