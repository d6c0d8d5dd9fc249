/*
 * A modal dialog for choosing the scene of a SceneProperty from the current journey file. On load
 * it lists each scene plus a "{None}" entry, storing a TagData in each item's Tag. It preselects
 * the item whose name and path equal the property's, and it enables OK only while exactly one item
 * is selected. OK copies the chosen name and its extension-less relative path into the property.
 * Cancel leaves the property untouched.
 */
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Theme;
using ListView = Dratavex.Theme.ListView;
using ColumnHeader = Dratavex.Theme.ColumnHeader;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalleNix
{
    public class ScenePropertyForm : Dratavex.Theme.Form
    {
        private SceneProperty property;

        public ScenePropertyForm(SceneProperty property)
        {
            InitializeComponent();
            this.property = property;
        }

        /// <summary>
        /// Each item carries two paths: the absolute path, used when matching the property's
        /// current value, and the relative path without ".scene", which OK stores.
        /// </summary>
        private struct TagData
        {
            public string SceneName;
            public string ScenePathName;
            public string RelativeScenePathName;

            public TagData(string sceneName, string scenePathName, string relativeScenePathName)
            {
                SceneName = sceneName;
                ScenePathName = scenePathName;
                RelativeScenePathName = relativeScenePathName;
            }
        }

        private void InitialiseSceneListView()
        {
            string absoluteScenePathName;
            ListViewItem item;

            // scene file list
            foreach (SceneInfo sceneInfo in MainForm.CurrentJourneyFile.SceneFileInfo)
            {
                // add scene list item
                item = new ListViewItem(sceneInfo.SceneName);
                absoluteScenePathName =
                    FileSystem.GetAbsoluteScenePathNameFromRelative(MainForm.CurrentJourneyFile.PathName,
                                                                    sceneInfo.RelativePathName);
                // Replace strips every ".scene" occurrence, not only a trailing one; for example,
                // levels/intro.scene becomes levels/intro.
                item.Tag = new TagData(sceneInfo.SceneName, absoluteScenePathName,
                                       sceneInfo.RelativePathName.Replace(".scene", ""));
                listViewScenes.Items.Add(item);
            }

            // null option
            item = new ListViewItem("{None}");
            // Empty paths mean that choosing this entry clears the scene path. The entry is
            // preselected only when the property holds "{None}" and an empty path.
            item.Tag = new TagData("{None}", "", "");
            listViewScenes.Items.Add(item);

            // select scene currently
            foreach (ListViewItem item2 in listViewScenes.Items)
            {
                TagData selectData = (TagData) item2.Tag;
                if (selectData.SceneName == property.SceneName && selectData.ScenePathName == property.SceneFilePath)
                {
                    item2.Selected = true;
                    // Stopping at the first match keeps only one item selected.
                    break;
                }
            }

            // Gives the list focus, so the keyboard works on it at once.
            listViewScenes.Select();
            // Runs once after preselection, because no match leaves nothing selected and OK must
            // start disabled.
            ValidateForm();
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            BringToFront();
            InitialiseSceneListView();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Index 0 is valid only because ValidateForm enables OK just when exactly one item is
            // selected.
            TagData selectData = (TagData) listViewScenes.SelectedItems[0].Tag;
            property.SceneName = selectData.SceneName;
            property.SceneFilePath = selectData.RelativeScenePathName;
            // Setting DialogResult closes the modal dialog and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void listViewScenes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void ValidateForm()
        {
            // With MultiSelect off, the count is 0 or 1, so OK tracks whether anything is
            // selected.
            buttonOK.Enabled = (listViewScenes.SelectedItems.Count == 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.listViewScenes = new Dratavex.Theme.ListView();
            this.columnHeader1 = new Dratavex.Theme.ColumnHeader();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.FlatStyle = FlatStyle.Popup;
            this.buttonCancel.ForeColor = Color.Ivory;
            this.buttonCancel.Location = new Point(175, 185);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.FlatStyle = FlatStyle.Popup;
            this.buttonOK.ForeColor = Color.Ivory;
            this.buttonOK.Location = new Point(94, 185);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // listViewScenes
            // 
            this.listViewScenes.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom)
                                                            | AnchorStyles.Left)
                                                           | AnchorStyles.Right)));
            this.listViewScenes.Columns.AddRange(new Dratavex.Theme.ColumnHeader[] {
                                                                        this.columnHeader1});
            this.listViewScenes.FullRowSelect = true;
            this.listViewScenes.Location = new Point(12, 12);
            this.listViewScenes.MultiSelect = false;
            this.listViewScenes.Name = "listViewScenes";
            this.listViewScenes.Size = new Size(239, 163);
            this.listViewScenes.TabIndex = 0;
            this.listViewScenes.UseCompatibleStateImageBehavior = false;
            this.listViewScenes.View = View.Details;
            this.listViewScenes.SelectedIndexChanged += new EventHandler(this.listViewScenes_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Scene Name";
            this.columnHeader1.Width = 200;
            // 
            // ScenePropertyForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.FromArgb(59, 59, 59);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(262, 225);
            this.Controls.Add(this.listViewScenes);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(268, 252);
            this.Name = "ScenePropertyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Scene Property";
            this.Load += new EventHandler(OnFormLoad);
            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components;

        #region Main Form UI

        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.ListView listViewScenes;
        private Dratavex.Theme.ColumnHeader columnHeader1;

        #endregion
    }
}
