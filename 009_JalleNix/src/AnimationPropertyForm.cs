/*
 * Shows a modal picker for an AnimationProperty's animation. On load, it lists a "{None}" entry
 * plus every .anim and .rtm file under the "Animations" folder beside the executable whose name
 * starts with "User - ", and tags each item with its name and relative path. It then preselects
 * the item that matches the property's current Animation and Filepath. OK is enabled only while
 * exactly one item is selected; clicking it writes the chosen values back into the property.
 * Cancel closes the form without touching the property.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Engine;
using System.IO;

namespace JalleNix
{
    public class AnimationPropertyForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Edited in place: OK assigns Animation and Filepath on this instance, so the caller sees
        /// the choice through its own reference.
        /// </summary>
        AnimationProperty property;

        public AnimationPropertyForm(AnimationProperty property)
        {
            InitializeComponent();
            this.property = property;
        }

        /// <summary>
        /// Per-item payload. Name is the file name without extension, and PathName is the path
        /// relative to the Animations folder with '/' separators and no extension; the "{None}"
        /// entry uses "{None}" for both.
        /// </summary>
        struct TagData
        {
            public string Name;
            public string PathName;
            public TagData(string name, string pathName)
            {
                Name = name;
                PathName = pathName;
            }
        }

        #region Form Handling Methods
        private void AnimationPropertyForm_Load(object sender, EventArgs e)
        {
            BringToFront();

            {
                ListViewItem item = new ListViewItem("{None}");
                item.Tag = new TagData("{None}", "{None}");
                listViewAnimations.Items.Add(item);
            }

            #region Load .anim files
            // The trailing separator makes the later Replace strip the folder prefix completely,
            // e.g. ".../Animations/Walk/User - Run.anim" becomes "Walk/User - Run.anim" and then
            // "Walk/User - Run".
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "Animations") + Path.DirectorySeparatorChar;
            // Creates the folder if it is absent, so the GetFiles calls below have a directory to
            // search.
            Directory.CreateDirectory(path);
            string[] filenames = System.IO.Directory.GetFiles(path, "*.anim", SearchOption.AllDirectories);
            string[] filenames2 = System.IO.Directory.GetFiles(path, "*.rtm", SearchOption.AllDirectories);
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i];
                string animationName = System.IO.Path.GetFileNameWithoutExtension(filename);
                // Length > 7 skips a file named exactly "User - " with nothing after the prefix.
                if (animationName.Length > 7 && animationName.Substring(0, 7) == "User - ")
                {
                    string anim = filename.Replace(path, "");

                    anim = anim.Replace(".anim", "");
                    // Normalises Windows separators so stored paths always use '/'.
                    anim = anim.Replace('\\', '/');
                    ListViewItem item = new ListViewItem(animationName);
                    item.Tag = new TagData(animationName, anim);
                    listViewAnimations.Items.Add(item);

                }
            }
            #endregion

            #region Load .rtm files
            for (int i = 0; i < filenames2.Length; i++)
            {
                string filename = filenames2[i];
                string animationName = System.IO.Path.GetFileNameWithoutExtension(filename);
                if (animationName.Length > 7 && animationName.Substring(0, 7) == "User - ")
                {
                    string anim = filename.Replace(path, "");

                    anim = anim.Replace(".rtm", "");
                    anim = anim.Replace('\\', '/');
                    ListViewItem item = new ListViewItem(animationName);
                    item.Tag = new TagData(animationName, anim);
                    listViewAnimations.Items.Add(item);
                }
            }
            #endregion

            #region Reselect Animation
            // Both name and path must match, so same-named files in different subfolders are told
            // apart; the first match wins.
            foreach (ListViewItem item in listViewAnimations.Items)
            {
                TagData data = (TagData)item.Tag;
                if (data.Name == property.Animation &&
                    data.PathName == property.Filepath)
                {
                    item.Selected = true;
                    break;
                }
            }
            #endregion

            // Gives the list focus, then sets the OK button's state for whatever the reselection
            // left selected.
            listViewAnimations.Select();
            ValidateForm();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Relies on OK being enabled only when exactly one item is selected, as ValidateForm
            // enforces.
            TagData data = (TagData)listViewAnimations.SelectedItems[0].Tag;
            property.Animation = data.Name;
            property.Filepath = data.PathName;

            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void listViewAnimations_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }
        #endregion

        #region Form Validation Methods
        private void ValidateForm()
        {
            // MultiSelect is off, so this is false only when nothing is selected.
            buttonOK.Enabled = listViewAnimations.SelectedItems.Count == 1;
        }
        #endregion

        #region Dispose Method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewAnimations = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(302, 270);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(221, 270);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // listViewAnimations
            // 
            this.listViewAnimations.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.listViewAnimations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listViewAnimations.FullRowSelect = true;
            this.listViewAnimations.Location = new System.Drawing.Point(12, 12);
            this.listViewAnimations.MultiSelect = false;
            this.listViewAnimations.Name = "listViewAnimations";
            this.listViewAnimations.Size = new System.Drawing.Size(365, 242);
            this.listViewAnimations.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewAnimations.TabIndex = 0;
            this.listViewAnimations.UseCompatibleStateImageBehavior = false;
            this.listViewAnimations.View = System.Windows.Forms.View.Details;
            this.listViewAnimations.SelectedIndexChanged += new System.EventHandler(this.listViewAnimations_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Animation Name";
            this.columnHeader1.Width = 320;
            // 
            // AnimationPropertyForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(389, 310);
            this.Controls.Add(this.listViewAnimations);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(397, 339);
            this.Name = "AnimationPropertyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Animation Property";
            this.Load += new System.EventHandler(this.AnimationPropertyForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Stays null unless components are added, which is why Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private System.Windows.Forms.ListView listViewAnimations;
        private System.Windows.Forms.ColumnHeader columnHeader1;
    }
}
