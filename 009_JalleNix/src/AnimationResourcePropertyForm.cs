/*
 * Shows the resources of MainForm.AnimationPackagePair in a details list and lets the user import,
 * update, remove and pick one of them. Each row's Tag holds the resource Guid, and every handler
 * uses that Guid to reach the package. On load the rows are filled and the row matching the edited
 * property's Guid is preselected. Each selection change re-runs ValidateForm, which sets which
 * buttons are enabled. Import, Update and Remove first change the package, then add, rebuild or
 * drop the matching row. After OK, the caller reads SelectedResourceGuid.
 */
namespace JalleNix
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Dratavex.Engine;
    using Dratavex.IO;
    using Dratavex.Resource;

    using JalleNix.Properties;

    // -----------------------------------------------------------------
    /// <summary>
    /// Animation resource property form
    /// </summary>
    public class AnimationResourcePropertyForm : Dratavex.Theme.Form
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private Dratavex.Theme.Button buttonUpdate;
        private Dratavex.Theme.Button buttonImport;
        private System.Windows.Forms.ColumnHeader columnHeaderLastModified;
        private Dratavex.Theme.Label labelAnimationResources;
        private Dratavex.Theme.Button buttonOK;
        private System.Windows.Forms.ColumnHeader columnHeaderSize;
        private System.Windows.Forms.ListView listViewResources;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderContext;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonRemove;
        /// <summary>
        /// Only read on load, to preselect the row whose Guid matches its SelectedResourceGuid; the
        /// form never writes a choice back into it.
        /// </summary>
        private AnimationResourceProperty property;

        #endregion // Fields

        #region Constructor

        // -----------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="property">animation resource property</param>
        public AnimationResourcePropertyForm(AnimationResourceProperty property)
        {
            // The Load handler that reads the property runs only when the form is shown, so
            // assigning the field after the controls are built is early enough.
            this.InitializeComponent();

            this.property = property;
        }

        #endregion

        #region Form methods

        // -----------------------------------------------------------------
        /// <summary>
        /// Release the resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing is false when called from a finalizer; the component container is released
            // only on an explicit dispose, and only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Initialize the form components
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonUpdate = new Dratavex.Theme.Button();
            this.buttonImport = new Dratavex.Theme.Button();
            this.columnHeaderLastModified = new System.Windows.Forms.ColumnHeader();
            this.labelAnimationResources = new Dratavex.Theme.Label();
            this.buttonOK = new Dratavex.Theme.Button();
            this.columnHeaderSize = new System.Windows.Forms.ColumnHeader();
            this.listViewResources = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderContext = new System.Windows.Forms.ColumnHeader();
            buttonCancel = new Dratavex.Theme.Button();
            this.buttonRemove = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.buttonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonUpdate.ForeColor = System.Drawing.Color.Ivory;
            this.buttonUpdate.Location = new System.Drawing.Point(534, 78);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 23);
            this.buttonUpdate.TabIndex = 16;
            this.buttonUpdate.Text = "Update...";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.OnUpdate);
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonImport.ForeColor = System.Drawing.Color.Ivory;
            this.buttonImport.Location = new System.Drawing.Point(534, 49);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 23);
            this.buttonImport.TabIndex = 14;
            this.buttonImport.Text = "Import...";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.OnImport);
            this.columnHeaderLastModified.Text = "Last Modified";
            this.columnHeaderLastModified.Width = 124;
            this.labelAnimationResources.AutoSize = true;
            this.labelAnimationResources.ForeColor = System.Drawing.Color.Ivory;
            this.labelAnimationResources.Location = new System.Drawing.Point(12, 11);
            this.labelAnimationResources.Name = "labelAnimationResources";
            this.labelAnimationResources.Size = new System.Drawing.Size(110, 13);
            this.labelAnimationResources.TabIndex = 15;
            this.labelAnimationResources.Text = "Animation Resources:";
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(453, 344);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 19;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnOK);
            this.columnHeaderSize.Text = "Size (KB)";
            this.columnHeaderSize.Width = 77;
            this.listViewResources.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewResources.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderContext,
            this.columnHeaderSize,
            this.columnHeaderLastModified});
            this.listViewResources.FullRowSelect = true;
            this.listViewResources.Location = new System.Drawing.Point(12, 27);
            this.listViewResources.Name = "listViewResources";
            this.listViewResources.Size = new System.Drawing.Size(516, 301);
            this.listViewResources.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewResources.TabIndex = 13;
            this.listViewResources.UseCompatibleStateImageBehavior = false;
            this.listViewResources.View = System.Windows.Forms.View.Details;
            this.listViewResources.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 248;
            this.columnHeaderContext.Text = "Context";
            buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(534, 344);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 20;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnCancel);
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRemove.ForeColor = System.Drawing.Color.Ivory;
            this.buttonRemove.Location = new System.Drawing.Point(534, 107);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 17;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.OnRemove);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.ClientSize = new System.Drawing.Size(621, 383);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.labelAnimationResources);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewResources);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonRemove);
            this.MinimumSize = new System.Drawing.Size(629, 412);
            this.Name = "AnimationResourcePropertyForm";
            this.ShowIcon = false;
            this.Text = "Edit Animation Resource Property";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion // Form methods

        #region Property accesss

        // -----------------------------------------------------------------
        /// <summary>
        /// Get the selected resource through ID
        /// </summary>
        /// <returns>the selected resource ID</returns>
        public Guid SelectedResourceGuid
        {
            get
            {
                Guid selectedResourceGuid = Guid.Empty;

                // Zero or several selected rows leave Guid.Empty, matching the rule that OK is
                // enabled only for exactly one row.
                if (this.listViewResources.SelectedItems.Count == 1)
                {
                    selectedResourceGuid =

                        (Guid)(this.listViewResources.SelectedItems[0].Tag);
                }

                // Rechecks the package so a row whose resource is no longer there yields
                // Guid.Empty; when nothing was selected the result is Empty either way.
                if (!MainForm.AnimationPackagePair.ResourceExists(selectedResourceGuid))
                {
                    selectedResourceGuid = Guid.Empty;
                }

                return selectedResourceGuid;
            }
        }

        #endregion // Property accesss

        #region Form event handling

        // -----------------------------------------------------------------
        /// <summary>
        /// Handle the Load event on this form
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event data</param>
        private void OnFormLoad(object sender, EventArgs e)
        {
            // Add the resources of the animation package to the control
            foreach (Guid resourceGuid in

                     MainForm.AnimationPackagePair.ResourceGuids)
            {
                // Rows arrive in the package's order, but the list sorts ascending by the Name
                // column.
                AddResourceFromFileToUI(resourceGuid);
            }

            this.listViewResources.Focus();

            // Select the currently used resource
            foreach (ListViewItem item in this.listViewResources.Items)
            {
                Guid resourceGuid = (Guid)item.Tag;

                // Selecting the row raises SelectedIndexChanged, which already runs ValidateForm
                // for this case.
                if (resourceGuid == this.property.SelectedResourceGuid)
                {
                    item.Selected = true;
                    // Uses the row's index after sorting, so the preselected row is scrolled into
                    // view wherever the sort placed it.
                    this.listViewResources.EnsureVisible(item.Index);
                }
            }

            this.listViewResources.Select();

            // Needed when no row matched the property's Guid, because then no selection event
            // fired and the buttons would keep their designer state.
            this.ValidateForm();
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Add a new resource ID
        /// </summary>
        /// <param name="resourceGuid">resource ID to add to UI</param>
        private void AddResourceFromFileToUI(Guid resourceGuid)
        {
            ResourcePackageEntry entry =

                MainForm.AnimationPackagePair.GetResourceEntry(resourceGuid);

            // The cells follow the column order Name, Context, Size (KB), Last Modified. The size
            // format drops a leading zero, for example 2560 bytes gives 2.5, shown as "2.5", and
            // 512 bytes gives 0.5, shown as ".5". FileTime is converted from Windows file time to
            // local time and shown in the culture's general date and long time format.
            string[] items =

                new string[]

                {
                    entry.Name,
                    MainForm.AnimationPackagePair.GetResourceContext(resourceGuid).ToString(),
                    string.Format("{0:##.0}", entry.FileSize / 1024.0f),
                    string.Format("{0:G}", DateTime.FromFileTime(entry.FileTime))
                };

            ListViewItem item = new ListViewItem(items);

            // Every handler casts Tag back to Guid, so every row must carry its resource Guid
            // here.
            item.Tag = resourceGuid;

            this.listViewResources.Items.Add(item);
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Update the resource ID
        /// </summary>
        /// <param name="resourceGuid">resource ID to update to UI</param>
        private void UpdateResourceInUI(Guid resourceGuid)
        {
            // Called after the package entry has been replaced, so this reads the new name, size
            // and time.
            ResourcePackageEntry newEntry =

                (ResourcePackageEntry)

                MainForm.AnimationPackagePair.

                        GetResourceEntry(resourceGuid);

            // Finds the row by its Tag; if several rows carried the same Guid, the last one would
            // win.
            int selectedItemIndex = -1;
            ListViewItem selectedItem = null;

            foreach (ListViewItem item in this.listViewResources.Items)
            {
                Guid itemResourceGuid = (Guid)item.Tag;

                if (resourceGuid == itemResourceGuid)
                {
                    selectedItemIndex = item.Index;
                    selectedItem = item;
                }
            }

            string[] items =

                new string[]
                {
                    newEntry.Name,

                    MainForm.

                      AnimationPackagePair.GetResourceContext(resourceGuid).

                                                                        ToString(),

                    string.Format("{0:##.0}", newEntry.FileSize / (1024.0f)),

                    string.Format("{0:G}", DateTime.FromFileTime(newEntry.FileTime))
                };

            // The row is replaced rather than edited in place, and the new one is put at the old
            // index and selected so the selection stays on the updated resource.
            this.listViewResources.Items.Remove(selectedItem);

            ListViewItem newItem = new ListViewItem(items);

            newItem.Tag = resourceGuid;

            this.listViewResources.Items.Insert(selectedItemIndex, newItem);
            newItem.Selected = true;
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Validate the form
        /// </summary>
        private void ValidateForm()
        {
            // Starts true, so an empty selection does not block it by itself; Remove and Update
            // also check the selection count.
            bool weCanRemoveSomething = true;

            foreach (ListViewItem item in this.listViewResources.SelectedItems)
            {
                Guid resourceGuid = (Guid)item.Tag;

                // A single selected row whose context is not User disables Remove and Update. For
                // example, with two rows selected, one User and one of another context, both
                // buttons end up disabled.
                if (MainForm.AnimationPackagePair.
                                                    GetResourceContext(resourceGuid) !=

                    ResourcePackagePair.Context.User)
                {
                    weCanRemoveSomething = false;
                }
            }

            // OK needs exactly one row, which is the case where SelectedResourceGuid can return a
            // real Guid.
            this.buttonOK.Enabled = this.listViewResources.SelectedItems.Count == 1;

            this.buttonRemove.Enabled =

                this.listViewResources.SelectedItems.Count > 0 &&

                weCanRemoveSomething;

            this.buttonUpdate.Enabled =

                this.listViewResources.SelectedItems.Count == 1 &&

                weCanRemoveSomething;
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Handle the SelectedIndexChanged event on this form
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event data</param>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            this.ValidateForm();
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Handle the Click event of the button import
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event data</param>
        private void OnImport(object sender, EventArgs e)
        {
            string browseFolder = Settings.Default.LastAnimationDirectory;

            // With no remembered directory the browser starts in the user's Personal (documents)
            // folder.
            if (browseFolder == string.Empty)
            {
                browseFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            IEnumerable<string> files;

            if (FileBrowser.OpenBrowseForAnimationFiles(browseFolder, out files))
            {
                bool defaultDirectorySet = false;
                Guid newResourceGuid;

                foreach (string file in files)
                {
                    bool resourceAdded;

                    // Only the first chosen file's folder is stored as the next starting
                    // directory.
                    if (!defaultDirectorySet)
                    {
                        Settings.Default.LastAnimationDirectory =

                                System.IO.Path.GetDirectoryName(file);

                        defaultDirectorySet = true;
                    }

                    // AddResource reports through resourceAdded whether the file was new; when it
                    // was not, no row is added and the file name is shown in a message.
                    newResourceGuid =

                        MainForm.AnimationPackagePair.AddResource(
                            file,

                            out resourceAdded);

                    if (resourceAdded)
                    {
                        this.AddResourceFromFileToUI(newResourceGuid);
                    }
                    else
                    {
                        MessageBox.Show(
                            string.Format("Resource \"{0}\" already exists",
                                          System.IO.Path.GetFileName(file)));
                    }
                }
            }

            // Returns focus to the list so keyboard selection continues after the browse dialog
            // closes.
            this.listViewResources.Select();
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Handle the Click event of the Update button
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event data</param>
        private void OnUpdate(object sender, EventArgs e)
        {
            // Index 0 is reached only when the Update button is enabled, which ValidateForm allows
            // for exactly one selected row.
            ListViewItem item = this.listViewResources.SelectedItems[0];

            Guid resourceGuid = (Guid)item.Tag;

            string browseFolder =

                Settings.Default.LastAnimationDirectory;

            if (browseFolder == string.Empty)
            {
                browseFolder =

                    Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            string newFileName = null;

            // On success the browser fills newFileName through the ref argument.
            if (FileBrowser.OpenBrowseForAnimationFile(browseFolder, ref newFileName))
            {
                browseFolder = System.IO.Path.GetDirectoryName(newFileName);

                // The package is updated before the row is rebuilt, so UpdateResourceInUI reads
                // the new file's data.
                MainForm.AnimationPackagePair.UpdateResource(
                    resourceGuid,
                    newFileName);

                this.UpdateResourceInUI(resourceGuid);
            }

            this.listViewResources.Select();
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Handle the Click event of the Remove button
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event data</param>
        private void OnRemove(object sender, EventArgs e)
        {
            // For each selected row, the resource is dropped from the package first, then the main
            // form is told to drop its references to that Guid, then the row is removed.
            foreach (ListViewItem item in this.listViewResources.SelectedItems)
            {
                Guid resourceGuid = (Guid)item.Tag;

                MainForm.AnimationPackagePair.RemoveResource(resourceGuid);

                MainForm.TheMainForm.InvalidateAnimationResourceGuid(resourceGuid);
                this.RemoveResourceFromUI(resourceGuid);
            }
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Remove a resource ID
        /// </summary>
        /// <param name="resourceToRemoveGuid">resource ID to remove from UI</param>
        private void RemoveResourceFromUI(Guid resourceToRemoveGuid)
        {
            // Finds the row's position by matching its Tag with the given Guid.
            int selectedItemIndex = -1;

            foreach (ListViewItem item in this.listViewResources.Items)
            {
                Guid resourceGuid = (Guid)item.Tag;

                if (resourceToRemoveGuid == resourceGuid)
                {
                    selectedItemIndex = item.Index;
                }
            }

            this.listViewResources.Items.RemoveAt(selectedItemIndex);
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Handle the Click event of the button OK
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event data</param>
        private void OnOK(object sender, EventArgs e)
        {
            // For a form shown with ShowDialog, setting DialogResult closes it; the caller then
            // reads SelectedResourceGuid.
            this.DialogResult = DialogResult.OK;
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Handle the Click event of the button cancel
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event data</param>
        private void OnCancel(object sender, EventArgs e)
        {
            // The Cancel button's own DialogResult is already Cancel, so this sets the same result
            // the button would set.
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion // Form event handling
    }
}
