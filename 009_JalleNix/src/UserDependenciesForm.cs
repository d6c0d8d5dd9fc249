/*
 * Shows the scene's user-defined resource paths in a list and lets the user add one more through a
 * file dialog that opens in the program's folder. The constructor builds the controls, stores the
 * scene and fills the list. Each add turns the chosen path into one relative to that folder,
 * stores it on the scene, marks the scene dirty and rebuilds the list from the scene, so the list
 * shows what the scene holds.
 */
using System;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// Lists the extra files a scene carries with it when published, and adds to them. Files are
    /// kept relative to the program's folder, so only files inside it can be added.
    /// </summary>
    public class UserDependenciesForm : Dratavex.Theme.Form
    {
        private SceneFile sceneFile;
        private Dratavex.Theme.ListBox listBoxDependencies;
        private Dratavex.Theme.Button buttonAdd;
        private Dratavex.Theme.Button buttonClose;

        public UserDependenciesForm(SceneFile sceneFile)
        {
            // This must run first, because it creates the list box and buttons that the next lines
            // use.
            InitializeComponent();
            this.sceneFile = sceneFile;
            // Without an open scene there is nothing to list or add to.
            buttonAdd.Enabled = sceneFile != null;
            RefreshList();
        }

        private void InitializeComponent()
        {
            this.listBoxDependencies = new Dratavex.Theme.ListBox();
            this.buttonAdd = new Dratavex.Theme.Button();
            this.buttonClose = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.listBoxDependencies.Location = new System.Drawing.Point(12, 12);
            this.listBoxDependencies.Name = "listBoxDependencies";
            this.listBoxDependencies.Size = new System.Drawing.Size(400, 200);
            this.listBoxDependencies.TabIndex = 0;
            this.buttonAdd.Location = new System.Drawing.Point(256, 220);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add...";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(337, 220);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(424, 255);
            this.Controls.Add(this.listBoxDependencies);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "UserDependenciesForm";
            this.Text = "User Dependencies";
            this.ResumeLayout(false);
        }

        private void RefreshList()
        {
            // Clearing first keeps the entries from appearing twice when the list is rebuilt after
            // an add.
            listBoxDependencies.Items.Clear();
            if (sceneFile != null)
            {
                foreach (string relativePathName in sceneFile.GetUserDefinedResourceFilePaths())
                {
                    listBoxDependencies.Items.Add(relativePathName);
                }
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = Application.StartupPath;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    AddDependency(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Adds a file inside the program's folder; a file outside it is refused.
        /// </summary>
        private void AddDependency(string pathName)
        {
            string relativePathName = "";
            // When this fails, the message is shown and the scene is left as it was.
            if (!RelativePath.GetPathRelativeToRoot(pathName, Application.StartupPath, ref relativePathName))
            {
                MessageBox.Show("Only files inside the program's folder can be added.", this.Text);
                return;
            }
            // sceneFile is not null here, because the constructor disables buttonAdd when there is
            // no scene.
            sceneFile.AddUserDefinedResource(relativePathName);
            sceneFile.IsDirty = true;
            RefreshList();
        }
    }
}
