/*
 * Shows a dialog that lists the flash resources held by the shared MainForm.FlashPackagePair, lets
 * the user import, update or remove them, and reports the chosen resource's Guid back to the
 * caller. On load, each resource Guid becomes a list row whose Tag holds that Guid, and the row
 * matching property.SelectedFlashGuid is preselected. Every edit is applied to FlashPackagePair
 * first and then to the matching row, so the list follows the package. Each selection change
 * reruns ValidateForm to enable or disable the buttons, and the caller reads SelectedFlashGuid
 * once OK closes the form.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Resource;
using SysDrawing = System.Drawing;

#endregion Using Directives

namespace JalleNix
{
    public class FlashResourcePropertyForm : Dratavex.Theme.Form
    {
        #region Private Member Data

        private System.ComponentModel.IContainer components;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;
        private ListView listViewResources;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderSize;
        private ColumnHeader columnHeaderLastModified;
        private Dratavex.Theme.Label label1;
        private Dratavex.Theme.Button buttonImport;
        private Dratavex.Theme.Button buttonUpdate;
        private ColumnHeader columnHeaderContext;
        private Dratavex.Theme.Button buttonRemove;
        /// <summary>
        /// Supplies the Guid to preselect when the form loads; this form only reads from it.
        /// </summary>
        private FlashResourceProperty property;

        /// <summary>
        /// Only the controls are built here; rows are not filled until the Load event runs
        /// OnFormLoad.
        /// </summary>
        public FlashResourcePropertyForm(FlashResourceProperty property)
        {
            InitializeComponent();
            this.property = property;
        }

        #endregion Private Member Data

        #region Construction/Destruction

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region InitializeComponent

        private void InitializeComponent()
        {
            buttonOK = new Dratavex.Theme.Button();
            buttonCancel = new Dratavex.Theme.Button();
            listViewResources = new ListView();
            columnHeaderName = new ColumnHeader();
            columnHeaderContext = new ColumnHeader();
            columnHeaderSize = new ColumnHeader();
            columnHeaderLastModified = new ColumnHeader();
            label1 = new Dratavex.Theme.Label();
            buttonImport = new Dratavex.Theme.Button();
            buttonUpdate = new Dratavex.Theme.Button();
            buttonRemove = new Dratavex.Theme.Button();
            SuspendLayout();
            // 
            // buttonOK
            // 
            buttonOK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            buttonOK.Location = new SysDrawing.Point(453, 343);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new SysDrawing.Size(75, 23);
            buttonOK.TabIndex = 11;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.FlatStyle = FlatStyle.Popup;
            buttonOK.ForeColor = SysDrawing.Color.Ivory;
            buttonOK.Click += OnOK;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new SysDrawing.Point(534, 343);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new SysDrawing.Size(75, 23);
            buttonCancel.TabIndex = 12;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.ForeColor = SysDrawing.Color.Ivory;
            buttonCancel.Click += OnCancel;
            // 
            // listViewResources
            // 
            listViewResources.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            listViewResources.Columns.AddRange(new ColumnHeader[] {
            columnHeaderName,
            columnHeaderContext,
            columnHeaderSize,
            columnHeaderLastModified});
            listViewResources.FullRowSelect = true;
            listViewResources.Location = new SysDrawing.Point(12, 26);
            listViewResources.Name = "listViewResources";
            listViewResources.Size = new SysDrawing.Size(516, 301);
            listViewResources.TabIndex = 1;
            listViewResources.UseCompatibleStateImageBehavior = false;
            listViewResources.View = View.Details;
            listViewResources.Sorting = SortOrder.Ascending;
            listViewResources.SelectedIndexChanged += OnSelectionChanged;
            // 
            // columnHeaderName
            // 
            columnHeaderName.Text = "Name";
            columnHeaderName.Width = 248;
            // 
            // columnHeaderContext
            // 
            columnHeaderContext.Text = "Context";
            // 
            // columnHeaderSize
            // 
            columnHeaderSize.Text = "Size (KB)";
            columnHeaderSize.Width = 77;
            // 
            // columnHeaderLastModified
            // 
            columnHeaderLastModified.Text = "Last Modified";
            columnHeaderLastModified.Width = 124;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new SysDrawing.Point(12, 10);
            label1.Name = "label1";
            label1.Size = new SysDrawing.Size(89, 13);
            label1.TabIndex = 3;
            label1.Text = "Flash Resources:";
            label1.ForeColor = SysDrawing.Color.Ivory;
            // 
            // buttonImport
            // 
            buttonImport.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            buttonImport.Location = new SysDrawing.Point(534, 48);
            buttonImport.Name = "buttonImport";
            buttonImport.Size = new SysDrawing.Size(75, 23);
            buttonImport.TabIndex = 2;
            buttonImport.Text = "Import...";
            buttonImport.UseVisualStyleBackColor = true;
            buttonImport.FlatStyle = FlatStyle.Popup;
            buttonImport.ForeColor = SysDrawing.Color.Ivory;
            buttonImport.Click += OnImport;
            // 
            // buttonUpdate
            // 
            buttonUpdate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            buttonUpdate.Location = new SysDrawing.Point(534, 77);
            buttonUpdate.Name = "buttonUpdate";
            buttonUpdate.Size = new SysDrawing.Size(75, 23);
            buttonUpdate.TabIndex = 3;
            buttonUpdate.Text = "Update...";
            buttonUpdate.UseVisualStyleBackColor = true;
            buttonUpdate.FlatStyle = FlatStyle.Popup;
            buttonUpdate.ForeColor = SysDrawing.Color.Ivory;
            buttonUpdate.Click += OnUpdate;
            // 
            // buttonRemove
            // 
            buttonRemove.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            buttonRemove.Location = new SysDrawing.Point(534, 106);
            buttonRemove.Name = "buttonRemove";
            buttonRemove.Size = new SysDrawing.Size(75, 23);
            buttonRemove.TabIndex = 4;
            buttonRemove.Text = "Remove";
            buttonRemove.UseVisualStyleBackColor = true;
            buttonRemove.FlatStyle = FlatStyle.Popup;
            buttonRemove.ForeColor = SysDrawing.Color.Ivory;
            buttonRemove.Click += OnRemove;
            // 
            // FlashResourcePropertyForm
            // 
            AcceptButton = buttonOK;
            AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            CancelButton = buttonCancel;
            ClientSize = new SysDrawing.Size(621, 383);
            Controls.Add(buttonRemove);
            Controls.Add(buttonUpdate);
            Controls.Add(buttonImport);
            Controls.Add(listViewResources);
            Controls.Add(label1);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            MaximizeBox = false;
            MinimumSize = new SysDrawing.Size(629, 412);
            Name = "FlashResourcePropertyForm";
            ShowIcon = false;
            Text = "Edit Flash Resource Property";
            Load += OnFormLoad;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion InitializeComponent

        #endregion Construction/Destruction

        #region Public Methods

        /// <summary>
        /// Returns Guid.Empty unless exactly one row is selected. The cast holds because every row
        /// is created with its resource Guid as Tag.
        /// </summary>
        public Guid SelectedFlashGuid
        {
            get
            {
                if (listViewResources.SelectedItems.Count != 1)
                    return Guid.Empty;
                return (Guid)listViewResources.SelectedItems[0].Tag;
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void OnFormLoad(object sender, System.EventArgs e)
        {
            foreach (Guid resourceGuid in MainForm.FlashPackagePair.ResourceGuids)
                AddResourceFromFileToUI(resourceGuid);
            listViewResources.Focus();

            // Each row whose Tag equals the property's current Guid is selected and scrolled into
            // view.
            foreach (ListViewItem resourceListViewItem in listViewResources.Items)
            {
                Guid guid = (Guid)resourceListViewItem.Tag;
                if (guid == property.SelectedFlashGuid)
                {
                    resourceListViewItem.Selected = true;
                    listViewResources.EnsureVisible(resourceListViewItem.Index);
                }
            }
            listViewResources.Select();
        }

        private void AddResourceFromFileToUI(Guid resourceGuid)
        {
            ResourcePackageEntry entry = MainForm.FlashPackagePair.GetResourceEntry(resourceGuid);
            // Size is shown in KB with the format "##.0": 3584 bytes gives 3.5, shown as "3.5",
            // and 512 bytes gives 0.5, shown as ".5", because the # digits drop a leading zero.
            // FileTime is read as a Windows file time and shown in local time.
            string[] itemInfo =
               {
                    entry.Name,
                    MainForm.FlashPackagePair.GetResourceContext(resourceGuid).ToString(),
                    string.Format("{0:##.0}", entry.FileSize / 1024.0f),
                    string.Format("{0:G}", System.DateTime.FromFileTime(entry.FileTime)),
                };
            ListViewItem resourceListViewItem = new ListViewItem(itemInfo);
            resourceListViewItem.Tag = resourceGuid;
            listViewResources.Items.Add(resourceListViewItem);
        }

        /// <summary>
        /// Rebuilds a resource's row from the package's current entry instead of editing its
        /// subitems. The old row is removed and the new one is inserted at the old row's index,
        /// then selected.
        /// </summary>
        private void UpdateResourceInUI(Guid resourceGuid)
        {
            ResourcePackageEntry entry = MainForm.FlashPackagePair.GetResourceEntry(resourceGuid);
            string[] newItemInfo =
               {
                    entry.Name,
                    MainForm.FlashPackagePair.GetResourceContext(resourceGuid).ToString(),
                    string.Format("{0:##.0}", entry.FileSize / 1024.0f),
                    string.Format("{0:G}", System.DateTime.FromFileTime(entry.FileTime)),
                };

            int listItemIndex = -1;
            ListViewItem prevResourceItem = null;
            foreach (ListViewItem listItem in listViewResources.Items)
            {
                if (resourceGuid == (Guid)listItem.Tag)
                {
                    listItemIndex = listItem.Index;
                    prevResourceItem = listItem;
                }
            }
            listViewResources.Items.Remove(prevResourceItem);

            ListViewItem updatedListItem = new ListViewItem(newItemInfo);
            updatedListItem.Tag = resourceGuid;
            listViewResources.Items.Insert(listItemIndex, updatedListItem);
            updatedListItem.Selected = true;
        }

        /// <summary>
        /// Remove is enabled when at least one row is selected and none of them has the System
        /// context. OK needs exactly one selected row. Update needs exactly one selected row that
        /// is not System. For example, two user rows selected turns Remove on and turns OK and
        /// Update off.
        /// </summary>
        private void ValidateForm()
        {
            bool enableRemove = listViewResources.SelectedItems.Count > 0;
            foreach (ListViewItem item in listViewResources.SelectedItems)
            {
                Guid resourceGuid = (Guid)item.Tag;
                if (MainForm.FlashPackagePair.GetResourceContext(resourceGuid) ==
                    ResourcePackagePair.Context.System)
                    enableRemove = false;
            }
            buttonRemove.Enabled = enableRemove;

            buttonOK.Enabled = (listViewResources.SelectedItems.Count == 1);

            buttonUpdate.Enabled = (listViewResources.SelectedItems.Count == 1) ? enableRemove : false;
        }

        private void OnSelectionChanged(object sender, System.EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// The FlashPackager dialog supplies the file. AddResource reports through its out flag
        /// whether the resource was new, and a row is added only in that case; otherwise a message
        /// is shown and the list is unchanged.
        /// </summary>
        private void OnImport(object sender, System.EventArgs e)
        {
            //Get flash file from user
            using (FlashPackager flashPackager = new FlashPackager())
            {
                if (flashPackager.ShowDialog() == DialogResult.OK)
                {
                    bool resourceAdded;
                    Guid resourceGuid = MainForm.FlashPackagePair.AddResource(flashPackager.FlashPackageFileName, out resourceAdded);
                    if (resourceAdded)
                        AddResourceFromFileToUI(resourceGuid);
                    else
                        MessageBox.Show("Resource already exists");
                }
            }
            // Returns focus to the list after the child dialog closes.
            listViewResources.Select();
        }

        private void OnRemove(object sender, System.EventArgs e)
        {
            // Each selected resource is removed from the package before its row is removed from
            // the list.
            foreach (ListViewItem item in listViewResources.SelectedItems)
            {
                Guid resourceGuid = (Guid)item.Tag;
                MainForm.FlashPackagePair.RemoveResource(resourceGuid);
                RemoveResourceFromUI(resourceGuid);
            }
        }

        /// <summary>
        /// Scans all rows for a matching Tag; if several match, the last one's index is the one
        /// removed.
        /// </summary>
        private void RemoveResourceFromUI(Guid resourceToRemoveGuid)
        {
            int itemIndexToRemove = -1;
            foreach (ListViewItem listItem in listViewResources.Items)
            {
                Guid resourceGuid = (Guid)listItem.Tag;
                if (resourceToRemoveGuid == resourceGuid)
                {
                    itemIndexToRemove = listItem.Index;
                }
            }
            listViewResources.Items.RemoveAt(itemIndexToRemove);
        }

        private void OnUpdate(object sender, System.EventArgs e)
        {
            // Uses the first selected row; ValidateForm enables Update only when exactly one row
            // is selected.
            Guid resourceGuid = (Guid)listViewResources.SelectedItems[0].Tag;
            using (FlashPackager flashPackager = new FlashPackager())
            {
                if (flashPackager.ShowDialog() == DialogResult.OK)
                {
                    // The package is updated first, so UpdateResourceInUI reads the new name, size
                    // and time.
                    MainForm.FlashPackagePair.UpdateResource(resourceGuid, flashPackager.FlashPackageFileName);
                    UpdateResourceInUI(resourceGuid);
                }
            }
            listViewResources.Select();
        }

        private void OnOK(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes a modally shown form and hands OK back to the caller,
            // which can then read SelectedFlashGuid.
            this.DialogResult = DialogResult.OK;
        }

        private void OnCancel(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion Private Methods
    }
}
