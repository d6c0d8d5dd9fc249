/*
 * Asks for a new file name and checks it before closing. The new path is built from the target
 * directory, the typed name and the original file's extension. OK is refused when the name is
 * blank, contains invalid file-name characters or names a file that already exists. When
 * renameFile is set, the file is moved before the dialog closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Asks for a new name for a file. The file keeps its extension and goes into the given
    /// directory (its own one unless another is given); the new name must not be empty or name a
    /// file that already exists there. When asked to, the file is renamed on disk on OK.
    /// </summary>
    public class UpdateFilenameForm : Dratavex.Theme.Form
    {
        private Dratavex.Theme.Label labelPrompt;
        private Dratavex.Theme.TextBox textBoxFilename;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        private string filePath;
        private string newDirectory;
        private bool renameFile;

        /// <summary>
        /// This short form keeps the file in its own directory and renames it on disk.
        /// </summary>
        public UpdateFilenameForm(string title, string prompt, string filePath)
            : this(title, prompt, filePath, Path.GetDirectoryName(filePath), true)
        {
        }

        public UpdateFilenameForm(string title, string prompt, string filePath, string newDirectory, bool renameFile)
        {
            this.filePath = filePath;
            this.newDirectory = newDirectory;
            this.renameFile = renameFile;
            // The text box starts with the current name without its extension: C:\a\b.txt gives
            // "b".
            InitializeComponent(title, prompt, Path.GetFileNameWithoutExtension(filePath));
        }

        public string NewFilename
        {
            get { return this.textBoxFilename.Text; }
        }

        public string NewFilePath
        {
            // Example: with filePath C:\a\b.txt, newDirectory D:\c and the text "d", this gives
            // D:\c\d.txt. Typing "d.txt" instead gives d.txt.txt, because the original extension
            // is always appended.
            get { return Path.Combine(this.newDirectory, this.textBoxFilename.Text + Path.GetExtension(this.filePath)); }
        }

        private void InitializeComponent(string title, string prompt, string filename)
        {
            this.labelPrompt = new Dratavex.Theme.Label();
            this.textBoxFilename = new Dratavex.Theme.TextBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();

            this.labelPrompt.AutoSize = true;
            this.labelPrompt.Location = new Point(12, 12);
            this.labelPrompt.Text = prompt;

            this.textBoxFilename.Location = new Point(12, 32);
            this.textBoxFilename.Size = new Size(320, 20);
            this.textBoxFilename.Text = filename;

            this.buttonOK.Location = new Point(176, 64);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(257, 64);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(344, 99);
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.textBoxFilename);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = title;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The dialog stays open until the name is usable or the user cancels.
            if (this.textBoxFilename.Text.Trim().Length == 0 || this.textBoxFilename.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBox.Show(this, "Please enter a valid name.", this.Text);
                return;
            }

            // This checks only for a file, not a directory. Keeping the current name in the same
            // directory also fails here, because that file exists.
            if (File.Exists(this.NewFilePath))
            {
                MessageBox.Show(this, string.Format("\"{0}\" already exists, please enter another name.", this.NewFilePath), this.Text);
                return;
            }

            if (this.renameFile)
            {
                // If the move throws, the exception leaves this handler before DialogResult is
                // set, so the dialog stays open.
                File.Move(this.filePath, this.NewFilePath);
            }

            this.DialogResult = DialogResult.OK;
        }
    }
}
