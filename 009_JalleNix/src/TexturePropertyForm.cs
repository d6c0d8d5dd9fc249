using System;
using System.IO;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Lets the user pick a .dds file under the application's Textures folder for a
    /// <see cref="TextureProperty"/>. The path is stored relative to that folder and without its extension.
    /// </summary>
    public class TexturePropertyForm : Dratavex.Theme.Form
    {
        private TextureProperty property;

        private Dratavex.Theme.ListBox listBoxFiles;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        public TexturePropertyForm(TextureProperty property)
        {
            this.property = property;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.listBoxFiles = new Dratavex.Theme.ListBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.listBoxFiles.Location = new System.Drawing.Point(12, 12);
            this.listBoxFiles.Size = new System.Drawing.Size(260, 199);
            this.listBoxFiles.Sorted = true;
            this.listBoxFiles.SelectedIndexChanged += new EventHandler(this.listBoxFiles_SelectedIndexChanged);
            this.listBoxFiles.DoubleClick += new EventHandler(this.buttonOK_Click);
            this.buttonOK.Location = new System.Drawing.Point(116, 222);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 222);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 257);
            this.Controls.Add(this.listBoxFiles);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = property.Name;
            this.Load += new EventHandler(this.TexturePropertyForm_Load);
            this.ResumeLayout(false);
        }

        private void TexturePropertyForm_Load(object sender, EventArgs e)
        {
            BringToFront();
            string folder = Application.StartupPath + @"\Textures\";
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.dds", SearchOption.AllDirectories))
                {
                    // "...\Textures\a\b.dds" is listed as "a\b".
                    string relative = file.Substring(folder.Length);
                    listBoxFiles.Items.Add(relative.Substring(0, relative.Length - ".dds".Length));
                }
            }
            listBoxFiles.SelectedItem = property.Filepath;
        }

        private void listBoxFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = listBoxFiles.SelectedItem != null;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listBoxFiles.SelectedItem == null)
                return;
            property.Filepath = (string)listBoxFiles.SelectedItem;
            property.Texture = Path.GetFileName(property.Filepath);
            DialogResult = DialogResult.OK;
        }
    }
}
