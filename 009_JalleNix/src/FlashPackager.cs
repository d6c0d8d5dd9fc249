/*
 * Shows a fixed-size dialog where the user picks one Flash file and any number of extra files,
 * then saves them together as one package file in a Temp folder under the application's start-up
 * directory. Both browse handlers store the chosen file's folder in the application settings so
 * the next browse opens there. Each list row keeps its full path in Tag, and OK collects those
 * paths in list order. ValidateForm runs on load, after a Flash file is chosen, after removal and
 * on selection change, and keeps Remove and OK enabled only when they can act.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Dratavex.IO;

namespace JalleNix
{
    public partial class FlashPackager : Dratavex.Theme.Form
    {
        private System.ComponentModel.IContainer components;
        private Dratavex.Theme.Button buttonSWFBrowse;
        private Dratavex.Theme.TextBox textBoxFlashFile;
        private Dratavex.Theme.Button buttonAddFile;
        private Dratavex.Theme.Button buttonRemoveFile;
        private ListView listViewAdditionalFiles;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.GroupBox groupBoxAdditionalFiles;
        private Dratavex.Theme.GroupBox groupBoxSwiffFile;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderExtension;

        /// <summary>
        /// Assigned by buttonOK_Click just before saving, so it is null until OK is pressed; read
        /// it only when the dialog returned OK.
        /// </summary>
        private string flashPackageFileName;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonSWFBrowse = new Dratavex.Theme.Button();
            this.textBoxFlashFile = new Dratavex.Theme.TextBox();
            this.buttonAddFile = new Dratavex.Theme.Button();
            this.buttonRemoveFile = new Dratavex.Theme.Button();
            this.listViewAdditionalFiles = new ListView();
            this.columnHeaderName = new ColumnHeader();
            this.columnHeaderExtension = new ColumnHeader();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.groupBoxAdditionalFiles = new Dratavex.Theme.GroupBox();
            this.groupBoxSwiffFile = new Dratavex.Theme.GroupBox();
            this.groupBoxAdditionalFiles.SuspendLayout();
            this.groupBoxSwiffFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSWFBrowse
            // 
            this.buttonSWFBrowse.ForeColor = Color.Black;
            this.buttonSWFBrowse.Location = new Point(366, 16);
            this.buttonSWFBrowse.Name = "buttonSWFBrowse";
            this.buttonSWFBrowse.Size = new Size(75, 23);
            this.buttonSWFBrowse.TabIndex = 0;
            this.buttonSWFBrowse.Text = "Browse...";
            this.buttonSWFBrowse.UseVisualStyleBackColor = true;
            this.buttonSWFBrowse.Click += new System.EventHandler(this.buttonSWFBrowse_Click);
            // 
            // textBoxFlashFile
            // 
            this.textBoxFlashFile.Location = new Point(6, 19);
            this.textBoxFlashFile.Name = "textBoxFlashFile";
            this.textBoxFlashFile.ReadOnly = true;
            this.textBoxFlashFile.Size = new Size(354, 20);
            this.textBoxFlashFile.TabIndex = 1;
            // 
            // groupBoxAdditionalFiles
            // 
            this.groupBoxAdditionalFiles.Controls.Add(this.listViewAdditionalFiles);
            this.groupBoxAdditionalFiles.Controls.Add(this.buttonAddFile);
            this.groupBoxAdditionalFiles.Controls.Add(this.buttonRemoveFile);
            this.groupBoxAdditionalFiles.ForeColor = Color.Black;
            this.groupBoxAdditionalFiles.Location = new Point(12, 71);
            this.groupBoxAdditionalFiles.Name = "groupBoxAdditionalFiles";
            this.groupBoxAdditionalFiles.Size = new Size(451, 354);
            this.groupBoxAdditionalFiles.TabIndex = 8;
            this.groupBoxAdditionalFiles.TabStop = false;
            this.groupBoxAdditionalFiles.Text = "Additional Files";
            // 
            // groupBoxSwiffFile
            // 
            this.groupBoxSwiffFile.Controls.Add(this.textBoxFlashFile);
            this.groupBoxSwiffFile.Controls.Add(this.buttonSWFBrowse);
            this.groupBoxSwiffFile.ForeColor = Color.Black;
            this.groupBoxSwiffFile.Location = new Point(12, 12);
            this.groupBoxSwiffFile.Name = "groupBoxSwiffFile";
            this.groupBoxSwiffFile.Size = new Size(451, 53);
            this.groupBoxSwiffFile.TabIndex = 9;
            this.groupBoxSwiffFile.TabStop = false;
            this.groupBoxSwiffFile.Text = "Swiff file";
            // 
            // buttonAddFile
            // 
            this.buttonAddFile.ForeColor = Color.Black;
            this.buttonAddFile.Location = new Point(289, 321);
            this.buttonAddFile.Name = "buttonAddFile";
            this.buttonAddFile.Size = new Size(75, 23);
            this.buttonAddFile.TabIndex = 3;
            this.buttonAddFile.Text = "Add...";
            this.buttonAddFile.UseVisualStyleBackColor = true;
            this.buttonAddFile.Click += new System.EventHandler(this.buttonAddFile_Click);
            // 
            // buttonRemoveFile
            // 
            this.buttonRemoveFile.ForeColor = Color.Black;
            this.buttonRemoveFile.Location = new Point(368, 321);
            this.buttonRemoveFile.Name = "buttonRemoveFile";
            this.buttonRemoveFile.Size = new Size(75, 23);
            this.buttonRemoveFile.TabIndex = 4;
            this.buttonRemoveFile.Text = "Remove";
            this.buttonRemoveFile.UseVisualStyleBackColor = true;
            this.buttonRemoveFile.Click += new System.EventHandler(this.buttonRemoveFile_Click);
            // 
            // listViewAdditionalFiles
            // 
            this.listViewAdditionalFiles.UseCompatibleStateImageBehavior = false;
            this.listViewAdditionalFiles.Location = new Point(6, 19);
            this.listViewAdditionalFiles.Name = "listViewAdditionalFiles";
            this.listViewAdditionalFiles.Size = new Size(435, 296);
            this.listViewAdditionalFiles.TabIndex = 5;

            this.listViewAdditionalFiles.View = View.Details;
            this.listViewAdditionalFiles.SelectedIndexChanged += new EventHandler(this.listViewAdditionalFiles_SelectedIndexChanged);

            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 99;
            this.columnHeaderExtension.Text = "Extension";
            this.columnHeaderExtension.Width = 139;


            this.listViewAdditionalFiles.Columns.AddRange(new ColumnHeader[] {
                                                                                this.columnHeaderName,
                                                                                this.columnHeaderExtension
                                                                              });
            // 
            // buttonCancel
            // 
            this.buttonCancel.ForeColor = Color.Black;
            this.buttonCancel.Location = new Point(385, 428);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.ForeColor = Color.Black;
            this.buttonOK.Location = new Point(306, 428);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FlashPackager
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new Size(473, 460);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxSwiffFile);
            this.Controls.Add(this.groupBoxAdditionalFiles);
            this.Text = "Flash Packager";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FlashPackager";
            this.Load += new System.EventHandler(this.FlashPackager_Load);
            this.ControlBox = false;
            this.ShowIcon = false;
            this.groupBoxAdditionalFiles.ResumeLayout(false);
            this.groupBoxSwiffFile.ResumeLayout(false);
            this.groupBoxSwiffFile.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public FlashPackager()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }

        private void FlashPackager_Load(object sender, EventArgs e)
        {
            // An empty setting means no folder has been remembered yet, so browsing starts in the
            // user's Documents folder.
            if (Properties.Settings.Default.LastFlashDirectory == "")
            {
                Properties.Settings.Default.LastFlashDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // With no Flash file and no selection at load time, this starts both OK and Remove
            // disabled.
            ValidateForm();
        }

        private void buttonSWFBrowse_Click(object sender, EventArgs e)
        {
            string flashFile = "";

            if (Dratavex.IO.FileBrowser.OpenBrowseForFlashFile(Properties.Settings.Default.LastFlashDirectory, ref flashFile))
            {
                // Stores the parent folder of the chosen file, e.g. C:\Clips\intro.swf stores
                // C:\Clips.
                Properties.Settings.Default.LastFlashDirectory = (Directory.GetParent(flashFile)).FullName;

                textBoxFlashFile.Text = flashFile;
                // Puts the caret at the end so a long path shows its file name rather than its
                // beginning.
                textBoxFlashFile.SelectionStart = textBoxFlashFile.Text.Length;
                ValidateForm();
            }
        }

        private void buttonAddFile_Click(object sender, EventArgs e)
        {
            string file = "";
            // Slot 0 fills the Name column and slot 1 the Extension column, e.g. report.pdf gives
            // "report" and ".pdf".
            string[] fileItem = new string[3];
            if (Dratavex.IO.FileBrowser.OpenBrowseForAnyFile(Properties.Settings.Default.LastFlashDirectory, ref file))
            {
                Properties.Settings.Default.LastFlashDirectory = (Directory.GetParent(file)).FullName;

                fileItem[0] = Path.GetFileNameWithoutExtension(file);
                fileItem[1] = Path.GetExtension(file);

                ListViewItem item = new ListViewItem(fileItem);
                // The full path in Tag is what the duplicate check below and buttonOK_Click read.
                item.Tag = file;

                bool alreadyAdded = false;
                foreach (ListViewItem existing in listViewAdditionalFiles.Items)
                {
                    // Full paths are compared ignoring case, so C:\A.txt and c:\a.txt count as the
                    // same file and are listed once.
                    if (string.Equals(existing.Tag as string, file, StringComparison.OrdinalIgnoreCase))
                    {
                        alreadyAdded = true;
                        break;
                    }
                }

                if (!alreadyAdded)
                {
                    listViewAdditionalFiles.Items.Add(item);
                }
            }
        }

        private void buttonRemoveFile_Click(object sender, EventArgs e)
        {
            if (listViewAdditionalFiles.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in listViewAdditionalFiles.SelectedItems)
                {
                    listViewAdditionalFiles.Items.Remove(item);
                }

                // Nothing stays selected after removal, so this disables Remove again.
                ValidateForm();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> additionalFiles = new List<string>();

                foreach (ListViewItem item in listViewAdditionalFiles.Items)
                {
                    additionalFiles.Add(item.Tag as string);
                }

                // The text box is read-only and only filled by browsing, so OK can only reach this
                // with a chosen Flash file.
                FlashPackage flashPackage = new FlashPackage(textBoxFlashFile.Text, additionalFiles);

                string tempPath = Path.Combine(Application.StartupPath, "Temp");

                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }

                // Names the package after the Flash file, e.g. intro.swf becomes Temp\intro.fpk.
                flashPackageFileName = Path.Combine(tempPath, string.Format("{0}.fpk", Path.GetFileNameWithoutExtension(textBoxFlashFile.Text)));

                flashPackage.Save(flashPackageFileName);

                // Setting DialogResult closes the modal dialog and returns OK to the ShowDialog
                // caller.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // A failure while building or saving the package shows the exception text and
                // closes the dialog as Cancel.
                MessageBox.Show("An unhandled error occurred, Flash could not be imported\r\n" + ex, "Unexpected Error Occurred ");
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;            
        }

        private void listViewAdditionalFiles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ValidateForm();
        }

        private void ValidateForm()
        {
            buttonRemoveFile.Enabled = listViewAdditionalFiles.SelectedItems.Count > 0;
            // Only the Flash file is required; the additional-files list may be empty.
            buttonOK.Enabled = textBoxFlashFile.Text != "";
        }

        /// <summary>
        /// Path of the saved package, meant for the caller to read after the dialog returns OK.
        /// </summary>
        public string FlashPackageFileName
        {
            get
            {
                return flashPackageFileName;
            }
        }
    }
}
