/*
 * Lists every file with the given extension found anywhere under a folder beside the executable,
 * each shown as a path relative to that folder with the extension cut off. The constructor is
 * protected, so a derived form supplies the folder, extension and current value. The list fills
 * when the form loads, and OK passes the chosen entry to the store callback before ending the
 * dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Lets the user pick a file of one extension under one of the application's folders for a
    /// node property. The path is stored relative to that folder and without its extension.
    /// </summary>
    public class ResourceFilePropertyForm : Dratavex.Theme.Form
    {
        private string folderName;
        private string extension;
        private string filepath;
        private Action<string> store;

        private Dratavex.Theme.ListBox listBoxFiles;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        /// <param name="store">Takes the picked path when the user presses OK.</param>
        protected ResourceFilePropertyForm(string title, string folderName, string extension, string filepath, Action<string> store)
        {
            this.folderName = folderName;
            this.extension = extension;
            this.filepath = filepath;
            this.store = store;
            InitializeComponent();
            this.Text = title;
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
            this.Load += new EventHandler(this.ResourceFilePropertyForm_Load);
            this.ResumeLayout(false);
        }

        private void ResourceFilePropertyForm_Load(object sender, EventArgs e)
        {
            BringToFront();
            // The trailing separator makes folder.Length cover it too, so each relative path below
            // starts with the subfolder or file name rather than a separator.
            string folder = Path.Combine(Application.StartupPath, folderName) + Path.DirectorySeparatorChar;
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*" + extension, SearchOption.AllDirectories))
                {
                    // ".../Sounds/a/b.ogg" is listed as "a/b".
                    string relative = file.Substring(folder.Length);
                    listBoxFiles.Items.Add(relative.Substring(0, relative.Length - extension.Length));
                }
            }
            // Preselects the current value only when it equals a listed entry exactly; otherwise
            // nothing is selected.
            listBoxFiles.SelectedItem = filepath;
        }

        private void listBoxFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = listBoxFiles.SelectedItem != null;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listBoxFiles.SelectedItem == null)
                return;
            // OK has no DialogResult of its own, so the dialog ends only here, after store has
            // received the path.
            store((string)listBoxFiles.SelectedItem);
            DialogResult = DialogResult.OK;
        }
    }
}
