/*
 * Presents a modal list of one kind of theme resource, read from the package pair that MainForm
 * holds for that kind, and lets the user pick one, whose Guid SelectedResourceGuid then returns.
 * The constructor fixes the kind, its package pair, its default resource and, for interaction
 * layouts, the interaction type; OnFormLoad fills the list and restores the initial selection.
 * Add, update, import and remove change the package pair first and then mirror the change in the
 * list view, whose rows carry each resource's Guid in Tag; export only writes a copy to disk.
 * ValidateForm recomputes which buttons are enabled after load and on every selection change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Dratavex.IO;
using Dratavex.Resource;

namespace JalleNix {
    /// <summary>
    /// Dialog form built on Dratavex.Theme.Form; it is constructed with a resource kind and a Guid
    /// to preselect, and SelectedResourceGuid holds the pick once OK closes it.
    /// </summary>
    public class ThemeResourceSelectionForm : Dratavex.Theme.Form {

        /// <summary>
        /// Kind of resource the dialog manages; the constructor maps each value to its package pair
        /// and default, and its name goes into the suggested name for new resources, e.g.
        /// "NewInventory1".
        /// </summary>
        public enum ThemeResource {
            Collection,
            Communication,
            Conversation,
            HUD,
            LoadingScreen,
            Inventory
        }

        #region Properties

        /// <summary>
        /// Guid stored in the Tag of the single selected row; with zero or several rows selected it
        /// is Guid.Empty, matching OK being enabled only for exactly one selection.
        /// </summary>
        public Guid SelectedResourceGuid {
            get {
                if (listViewResources.SelectedItems.Count == 1) {
                    return (Guid) (listViewResources.SelectedItems[0].Tag);
                }
                else {
                    return Guid.Empty;
                }
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Kind chosen at construction; the handlers branch on it to pick file extensions, browse
        /// dialogs, editor controls and import validation.
        /// </summary>
        private ThemeResource themeResource;
        /// <summary>
        /// Interaction type an imported layout must carry; it stays Unknown for HUD, LoadingScreen
        /// and Inventory, and of these only Inventory reaches the layout check on import, where it
        /// is compared against Unknown.
        /// </summary>
        private Interaction.Type appropriateInteractionType;
        /// <summary>
        /// Guid whose row OnFormLoad selects and scrolls to, if the package contains it.
        /// </summary>
        private Guid initialSelection;
        /// <summary>
        /// Package pair for the chosen kind, taken from MainForm; every read and write of resources
        /// goes through it, and list rows are built from its entries.
        /// </summary>
        private ResourcePackagePair resourcePackagePair;
        /// <summary>
        /// Resource copied out as the starting file when a new resource is created.
        /// </summary>
        private Guid defaultResourceGuid;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores state; nothing is read from the package until OnFormLoad iterates
        /// resourcePackagePair, so it must be non-null by then.
        /// </summary>
        public ThemeResourceSelectionForm(ThemeResource themeResource, Guid initialSelection) {
            InitializeComponent();

            this.themeResource = themeResource;
            this.initialSelection = initialSelection;

            // Each kind of resource lives in its own package and has its own default; only the
            // interaction layouts have an interaction type that imported layouts must match.
            appropriateInteractionType = Interaction.Type.Unknown;
            switch (themeResource) {
                case ThemeResource.Collection:
                    resourcePackagePair = MainForm.CollectionLayoutPackagePair;
                    defaultResourceGuid = ThemeGuids.DefaultCollectionLayoutGuid;
                    appropriateInteractionType = Interaction.Type.Collection;
                    break;
                case ThemeResource.Communication:
                    resourcePackagePair = MainForm.CommunicationLayoutPackagePair;
                    defaultResourceGuid = ThemeGuids.DefaultCommunicationLayoutGuid;
                    appropriateInteractionType = Interaction.Type.Communication;
                    break;
                case ThemeResource.Conversation:
                    resourcePackagePair = MainForm.ConversationLayoutPackagePair;
                    defaultResourceGuid = ThemeGuids.DefaultConversationLayoutGuid;
                    appropriateInteractionType = Interaction.Type.Conversation;
                    break;
                case ThemeResource.HUD:
                    resourcePackagePair = MainForm.HUDPackagePair;
                    defaultResourceGuid = ThemeGuids.DefaultHUDGuid;
                    break;
                case ThemeResource.LoadingScreen:
                    resourcePackagePair = MainForm.LoadingScreenPackagePair;
                    defaultResourceGuid = ThemeGuids.DefaultLoadingScreenGuid;
                    break;
                case ThemeResource.Inventory:
                    resourcePackagePair = MainForm.InventoryPackagePair;
                    defaultResourceGuid = ThemeGuids.DefaultInventoryGuid;
                    break;
            }
        }

        #endregion

        #region Event Handlers

        private void OnFormLoad(object sender, EventArgs e) {
            // Without a loading-screen package pair in MainForm the editing buttons start
            // disabled; ValidateForm never touches Import or Add new and sets Update and Export
            // only when that pair exists, though it still sets Remove from the selection.
            if (MainForm.LoadingScreenPackagePair == null) {
                buttonRemove.Enabled = false;
                buttonUpdate.Enabled = false;
                buttonExport.Enabled = false;
                buttonImport.Enabled = false;
                buttonAddNew.Enabled = false;
            }

            // One row per resource in the package; the list view's ascending sort then orders rows
            // by the text of the name column.
            foreach (Guid resourceGuid in resourcePackagePair.ResourceGuids) {
                AddResourceFromFileToUI(resourceGuid);
            }

            listViewResources.Focus();

            // Preselect the row whose Tag equals initialSelection; with a Guid not in the package
            // nothing is selected, so OK starts disabled.
            foreach (ListViewItem listViewItem in listViewResources.Items) {
                Guid itemGuid = (Guid) (listViewItem.Tag);
                if (itemGuid == initialSelection) {
                    listViewItem.Selected = true;
                    listViewResources.EnsureVisible(listViewItem.Index);
                    break;
                }
            }

            listViewResources.Select();

            // Called here as well so the buttons reflect the selection even when no row was
            // selected above.
            ValidateForm();
        }

        private void OnSelectionChanged(object sender, EventArgs e) {
            ValidateForm();
        }

        private void OnAddNewResource(object sender, EventArgs e) {
            // Names without extension are passed to the name dialog together with the suggested
            // name, so it has the names already in use.
            List<string> existingItemNames = new List<string>();
            foreach (Guid resourceGuid in resourcePackagePair.ResourceGuids) {
                existingItemNames.Add(Path.GetFileNameWithoutExtension(resourcePackagePair.GetResourceEntry(resourceGuid).Name));
            }

            // Suggested name is "New" + kind + "1", e.g. "NewHUD1" for a HUD.
            string defaultFileName = String.Format("New{0}1", themeResource.ToString());
            // Spaces are allowed in names of every kind except HUD, whose flag is cleared below.
            AddThemeResourceForm.AddThemeResourceFormFlags flags = AddThemeResourceForm.AddThemeResourceFormFlags.AllowSpaces;
            if (themeResource == ThemeResource.HUD) {
                flags &= ~AddThemeResourceForm.AddThemeResourceFormFlags.AllowSpaces;
            }

            using (AddThemeResourceForm addResourceForm = new AddThemeResourceForm(existingItemNames, defaultFileName, flags)) {
                if (addResourceForm.ShowDialog() != DialogResult.OK) {
                    return;
                }

                // New files are staged in a "Theme data" folder beside the executable, created if
                // absent.
                string tempDirectory = Path.Combine(System.Windows.Forms.Application.StartupPath, "Theme data");
                Directory.CreateDirectory(tempDirectory);

                string tempFilePath;
                LayoutEditorForm.UserControls layoutEditorUserControls;
                if (themeResource == ThemeResource.HUD) {
                    // A new HUD is staged in the "Resources" folder beside the executable instead,
                    // with a .hud extension.
                    tempFilePath = Path.Combine(Application.StartupPath, "Resources", addResourceForm.NewResourceName + ".hud");

                    layoutEditorUserControls = LayoutEditorForm.UserControls.Hud;
                }
                else if (themeResource == ThemeResource.LoadingScreen) {
                    tempFilePath = Path.Combine(tempDirectory, addResourceForm.NewResourceName + ".ls");

                    layoutEditorUserControls = LayoutEditorForm.UserControls.LoadingScreen;
                }
                else if (themeResource == ThemeResource.Inventory) {
                    tempFilePath = Path.Combine(tempDirectory, addResourceForm.NewResourceName + ".inventory");

                    // Inventory uses the Standard editor controls but its own .inventory
                    // extension; collection, communication and conversation layouts fall through
                    // to .layout.
                    layoutEditorUserControls = LayoutEditorForm.UserControls.Standard;
                }
                else {
                    tempFilePath = Path.Combine(tempDirectory, addResourceForm.NewResourceName + ".layout");

                    layoutEditorUserControls = LayoutEditorForm.UserControls.Standard;
                }

                // The new resource starts as a copy of this kind's default, written to the staging
                // path and then edited there.
                resourcePackagePair.ExtractResource(defaultResourceGuid, tempFilePath, true);

                using(LayoutEditorForm layoutEditor = new LayoutEditorForm(addResourceForm.NewResourceName, tempFilePath, layoutEditorUserControls)) {

                    // Only an OK from the editor adds the edited file as a new resource, gives it
                    // a row and selects it; on cancel the package is left as it was.
                    if (layoutEditor.ShowDialog() == DialogResult.OK) {
                        Guid newResourceGuid = resourcePackagePair.AddResource(tempFilePath);
                        AddResourceFromFileToUI(newResourceGuid);
                        SelectResourceOnUI(newResourceGuid);
                    }
                }

                // The staging file is deleted after the editor closes, whether or not it was
                // confirmed.
                File.Delete(tempFilePath);
            }
        }

        /// <summary>
        /// Edits the single selected resource through SelectedItems[0], relying on ValidateForm
        /// enabling Update only when exactly one User resource is selected.
        /// </summary>
        private void OnUpdateResource(object sender, EventArgs e) {
            string tempDirectory = Path.Combine(Application.StartupPath, "Theme data");
            if (themeResource == ThemeResource.HUD) {
                // HUD files are staged in "Resources" rather than "Theme data", the same folder
                // OnAddNewResource uses for new HUDs.
                tempDirectory = tempDirectory.Replace("Theme data", "Resources");
            }
            Directory.CreateDirectory(tempDirectory);

            Guid resourceGuid = (Guid)listViewResources.SelectedItems[0].Tag;
            ResourcePackageEntry resourcePackageEntry = resourcePackagePair.GetResourceEntry(resourceGuid);

            // The staging file keeps the entry's stored name, and the editor gets that name
            // without extension, e.g. "MyHud.hud" gives "MyHud".
            string tempFilePath = Path.Combine(tempDirectory, resourcePackageEntry.Name);

            string layoutName = Path.GetFileNameWithoutExtension(tempFilePath);

            resourcePackagePair.ExtractResource(resourceGuid, tempFilePath, true);

            // Inventory and the interaction layouts keep the Standard controls; only HUD and
            // loading screen switch.
            LayoutEditorForm.UserControls layoutEditorUserControls = LayoutEditorForm.UserControls.Standard;
            if (themeResource == ThemeResource.HUD) {
                layoutEditorUserControls = LayoutEditorForm.UserControls.Hud;
            }
            else if (themeResource == ThemeResource.LoadingScreen) {
                layoutEditorUserControls = LayoutEditorForm.UserControls.LoadingScreen;
            }
            using (LayoutEditorForm layoutEditor = new LayoutEditorForm(layoutName, tempFilePath, layoutEditorUserControls)) {
                if (layoutEditor.ShowDialog() == DialogResult.OK) {

                    // On OK the edited file replaces the resource under the same Guid, then its
                    // row is rebuilt so size and date are current.
                    resourcePackagePair.UpdateResource(resourceGuid, tempFilePath);

                    UpdateResourceInUI(resourceGuid);
                    SelectResourceOnUI(resourceGuid);
                }
            }
            File.Delete(tempFilePath);

        }

        /// <summary>
        /// Rebuilds a resource's row in place: it builds the new row, finds the old one by Guid,
        /// removes it and inserts the new row at the old index.
        /// </summary>
        private void UpdateResourceInUI(Guid resourceGuid) {
            ResourcePackageEntry resourcePackageEntry = resourcePackagePair.GetResourceEntry(resourceGuid);

            // Size is bytes divided by 1024 in format ##.0, e.g. 2560 bytes gives "2.5", 20480
            // gives "20.0", and 512 gives ".5" because the integer digits are optional; FileTime
            // is read as a Windows file time and shown in the culture's general date pattern.
            string[] subItems = new string[] {
                resourcePackageEntry.Name,
                resourcePackagePair.GetResourceContext(resourceGuid).ToString(),
                String.Format("{0:##.0}", resourcePackageEntry.FileSize / 1024f),
                String.Format("{0:G}", DateTime.FromFileTime(resourcePackageEntry.FileTime))
            };

            ListViewItem newListViewItem = new ListViewItem(subItems);

            int newItemIndex = -1;

            ListViewItem itemToRemove = null;
            // The loop does not stop at the first match, so if several rows carried the Guid the
            // last one would be the one replaced.
            foreach (ListViewItem listViewItem in listViewResources.Items) {
                Guid listViewItemGuid = (Guid)listViewItem.Tag;
                if (resourceGuid == listViewItemGuid) {
                    newItemIndex = listViewItem.Index;
                    itemToRemove = listViewItem;
                }
            }

            listViewResources.Items.Remove(itemToRemove);
            newListViewItem.Tag = resourceGuid;

            listViewResources.Items.Insert(newItemIndex, newListViewItem);
        }

        /// <summary>
        /// Asks once for the whole selection; on Yes each selected resource is removed from the
        /// package and then its row is dropped.
        /// </summary>
        private void OnRemoveResource(object sender, EventArgs e) {
            string message = "Are you sure you want to delete these resources?  This operation cannot be undone.";
            string caption = "Are you sure?";

            DialogResult dialogResult = MessageBox.Show(message, caption, MessageBoxButtons.YesNo);

            if (dialogResult == DialogResult.No) {
                return;
            }

            foreach (ListViewItem listViewItem in listViewResources.SelectedItems) {
                Guid resourceToRemoveGuid;

                resourceToRemoveGuid = (Guid)(listViewItem.Tag);
                resourcePackagePair.RemoveResource(resourceToRemoveGuid);

                RemoveResourceFromUI(resourceToRemoveGuid);
            }
        }

        /// <summary>
        /// Removes the row whose Tag equals the Guid; if several match, the last index found is the
        /// one removed.
        /// </summary>
        private void RemoveResourceFromUI(Guid resourceToRemoveGuid) {

            int itemToRemoveIndex = -1;

            foreach (ListViewItem listViewItem in listViewResources.Items) {

                Guid listItemGuid = (Guid)listViewItem.Tag;
                if (resourceToRemoveGuid == listItemGuid) {
                    itemToRemoveIndex = listViewItem.Index;
                }

            }
            listViewResources.Items.RemoveAt(itemToRemoveIndex);
            return;
        }

        /// <summary>
        /// Imports one or more files from the browse dialog for this kind; each file is loaded as a
        /// check before it is added to the package.
        /// </summary>
        private void OnImportResource(object sender, EventArgs e) {

            IEnumerable<string> filePaths;
            string lastThemeDirectory = JalleNix.Properties.Settings.Default.LastThemeDirectory;

            // An empty saved directory falls back to the user's documents folder.
            if (lastThemeDirectory == "") {
                lastThemeDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }


            bool fileChosen = false;

            if (themeResource == ThemeResource.HUD) {

                if (FileBrowser.OpenBrowseForHUDFiles(lastThemeDirectory, out filePaths)) {
                    fileChosen = true;
                }
            }

            else if (themeResource == ThemeResource.LoadingScreen) {

                if (FileBrowser.OpenBrowseForLoadingScreenFiles(lastThemeDirectory, out filePaths)) {
                    fileChosen = true;
                }
            }

            else {

                if(FileBrowser.OpenBrowseForLayoutFiles(lastThemeDirectory, out filePaths)) {
                    fileChosen = true;
                }
            }

            if (fileChosen) {
                // Only the first file's folder is remembered as LastThemeDirectory.
                bool haveSavedLastThemeDirectory = false;

                foreach (string filePath in filePaths) {
                    if (!haveSavedLastThemeDirectory) {
                        JalleNix.Properties.Settings.Default.LastThemeDirectory = Path.GetDirectoryName(filePath);
                        haveSavedLastThemeDirectory = true;
                    }

                    bool success = true;

                    if (themeResource == ThemeResource.HUD) {
                        try {
                            HUDFile hudFile = HUDFile.Load(filePath);
                            string fileName = Path.GetFileNameWithoutExtension(filePath);
                            // A HUD's internal name is compared with an identifier made from its
                            // file name; on a mismatch the user may rename it, and the file is
                            // saved back over the picked path before being added.
                            string newName = Variable.CreateValidIdentifier(fileName);
                            if (hudFile.Name != newName) {
                                DialogResult result = MessageBox.Show(String.Format("The imported HUD's filename '{0}' is different to the name of this HUD '{1}' or is invalid. Would you like to update this assets name to '{2}' (Recommended)", fileName, hudFile.Name, newName), "Rename HUD file", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.Yes) {
                                    hudFile.Name = newName;
                                    try {
                                        hudFile.Save(filePath);
                                    }
                                    catch (IOException ex) {
                                        // A failed save is only reported; success stays true, so
                                        // the file as it is on disk is still added.
                                        MessageBox.Show(ex.Message, "Failed to save file", MessageBoxButtons.OK);
                                    }
                                }
                            }
                        }
                        catch {
                            MessageBox.Show("Unable to load hud file selected");
                            success = false;
                        }
                    }
                    else if( themeResource == ThemeResource.LoadingScreen) {
                        try {
                            // The loaded file is discarded; only an exception marks it as bad.
                            LoadingScreenFile.Load(filePath);
                        }
                        catch {
                            MessageBox.Show("Unable to load LoadingScreen file selected");
                            success = false;
                        }
                    }
                    else {
                        try {
                            LayoutFile layoutFile = LayoutFile.Load(filePath);
                            // Layouts must match the interaction type set in the constructor; for
                            // Inventory that type is Unknown.
                            if (layoutFile.Data.InteractionType != appropriateInteractionType) {
                                MessageBox.Show("Layout file selected is the wrong type");
                                success = false;
                            }
                        }
                        catch {
                            MessageBox.Show("Unable to load layout file selected");
                            success = false;
                        }
                    }

                    bool hadToOverwriteExisting = false;

                    if (success) {
                        Guid newResourceGuid;
                        // HUDs go through AddResourceCheckFileStamp and the other kinds through
                        // AddResource; both report through hadToOverwriteExisting.
                        if (themeResource == ThemeResource.HUD) {
                            newResourceGuid = resourcePackagePair.AddResourceCheckFileStamp(filePath, out hadToOverwriteExisting);
                        }
                        else {
                            newResourceGuid = resourcePackagePair.AddResource(filePath, out hadToOverwriteExisting);
                        }

                        // A true flag is what gets a new row here; a false flag is reported as an
                        // already existing resource and no row is added.
                        if (hadToOverwriteExisting) {
                            AddResourceFromFileToUI(newResourceGuid);
                        }
                        else {
                            MessageBox.Show(String.Format("Resource \"{0}\" already exists", Path.GetFileName(filePath)));
                        }
                    }
                }
            }

            listViewResources.Select();
            return;
        }

        /// <summary>
        /// Writes a copy of the selected resource to a path from a save dialog; Export is enabled
        /// only for exactly one selection, so SelectedItems[0] exists.
        /// </summary>
        private void OnExportResource(object sender, EventArgs e) {
            string lastThemeDirectory = JalleNix.Properties.Settings.Default.LastThemeDirectory;

            if (lastThemeDirectory == "") {
                lastThemeDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            string importFilePath = "";

            bool fileSelected = false;

            if (themeResource == ThemeResource.HUD) {

                if (FileBrowser.SaveBrowseForHUDFile(lastThemeDirectory, ref importFilePath)) {
                    fileSelected = true;
                }
            }
            else if (themeResource == ThemeResource.LoadingScreen) {

                if (FileBrowser.SaveBrowseForLoadingScreenFile(lastThemeDirectory, ref importFilePath)) {
                    fileSelected = true;
                }
            }
            else {

                if (FileBrowser.SaveBrowseForLayoutFile(lastThemeDirectory, ref importFilePath)) {
                    fileSelected = true;
                }
            }

            // A cancelled save dialog changes nothing beyond returning focus to the list.
            if (!fileSelected) {
                listViewResources.Select();
                return;
            }

            // The chosen folder becomes the start folder for later import and export dialogs.
            JalleNix.Properties.Settings.Default.LastThemeDirectory = Path.GetDirectoryName(importFilePath);

            Guid resourceGuid = (Guid)listViewResources.SelectedItems[0].Tag;
            resourcePackagePair.ExtractResource(resourceGuid, importFilePath, true);

            listViewResources.Select();
        }

        /// <summary>
        /// Setting DialogResult closes the modal form with OK; the chosen resource is then
        /// available from SelectedResourceGuid.
        /// </summary>
        private void OnOK(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
        }

        private void OnCancel(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Private Interface

        /// <summary>
        /// Appends a row with the same four columns as UpdateResourceInUI and the Guid in Tag,
        /// which every lookup in this form depends on.
        /// </summary>
        private void AddResourceFromFileToUI(Guid resourceGuid) {
            ResourcePackageEntry resourcePackageEntry = resourcePackagePair.GetResourceEntry(resourceGuid);

            string[] subItems = new string[] {
                resourcePackageEntry.Name,
                resourcePackagePair.GetResourceContext(resourceGuid).ToString(),
                String.Format("{0:##.0}", resourcePackageEntry.FileSize / 1024f),
                String.Format("{0:G}", DateTime.FromFileTime(resourcePackageEntry.FileTime))
            };

            ListViewItem newListViewItem = new ListViewItem(subItems);
            newListViewItem.Tag = resourceGuid;
            listViewResources.Items.Add(newListViewItem);
        }

        /// <summary>
        /// Makes the resource's row the only selection, scrolls it into view and focuses the list;
        /// a Guid without a row changes nothing.
        /// </summary>
        private void SelectResourceOnUI(Guid resourceGuid) {

            foreach (ListViewItem listViewItem in listViewResources.Items) {
                Guid listViewItemGuid = (Guid)listViewItem.Tag;
                if (listViewItemGuid == resourceGuid) {
                    listViewResources.SelectedItems.Clear();
                    listViewItem.Selected = true;
                    listViewResources.EnsureVisible(listViewItem.Index);
                    listViewResources.Select();
                    break;
                }
            }
        }

        /// <summary>
        /// OK needs exactly one selected row, Remove needs one or more rows whose contexts are all
        /// User, and Update needs exactly one such row.
        /// </summary>
        private void ValidateForm() {

            buttonOK.Enabled = (listViewResources.SelectedItems.Count == 1) ? true : false;
            bool hasResources = false;
            if (listViewResources.SelectedItems.Count > 0) {
                hasResources = true;
                foreach (ListViewItem listViewItem in listViewResources.SelectedItems) {
                    Guid listItemGuid = (Guid)listViewItem.Tag;
                    // A single non-User row disables Remove and Update for the whole selection,
                    // e.g. two User rows plus one row of another context leave hasResources false.
                    if (resourcePackagePair.GetResourceContext(listItemGuid) != ResourcePackagePair.Context.User) {
                        hasResources = false;
                        break;
                    }
                }
            }
            buttonRemove.Enabled = hasResources;

            // Update and Export are set only when MainForm has a loading-screen package pair;
            // otherwise they keep the disabled state from OnFormLoad.
            if (MainForm.LoadingScreenPackagePair != null) {

                buttonUpdate.Enabled = (listViewResources.SelectedItems.Count == 1) ? hasResources : false;
                buttonExport.Enabled = (listViewResources.SelectedItems.Count == 1) ? true : false;
            }
        }

        /// <summary>
        /// On explicit disposal the designer's component container is released before the base form
        /// disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer Code

        /// <summary>
        /// Creates and places the controls and wires Load, SelectedIndexChanged and each button's
        /// Click to the handlers above; the list view uses detail view, full-row selection and
        /// ascending sort.
        /// </summary>
        private void InitializeComponent() {
            this.buttonImport = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.listViewResources = new Dratavex.Theme.ListView();
            this.columnHeaderName = new Dratavex.Theme.ColumnHeader();
            this.columnHeaderContext = new Dratavex.Theme.ColumnHeader();
            this.columnHeaderSize = new Dratavex.Theme.ColumnHeader();
            this.columnHeaderLastModified = new Dratavex.Theme.ColumnHeader();
            this.label1 = new Dratavex.Theme.Label();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonRemove = new Dratavex.Theme.Button();
            this.buttonExport = new Dratavex.Theme.Button();
            this.buttonAddNew = new Dratavex.Theme.Button();
            this.buttonUpdate = new Dratavex.Theme.Button();
            this.SuspendLayout();
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonImport.Location = new Point(536, 144);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new Size(75, 23);
            this.buttonImport.TabIndex = 5;
            this.buttonImport.Text = "Import...";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new EventHandler(this.OnImportResource);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(536, 390);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.OnCancel);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonRemove.Location = new Point(536, 105);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(75, 23);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Visible = false;
            this.buttonRemove.Click += new EventHandler(this.OnRemoveResource);
            // 
            // listViewResources
            // 
            this.listViewResources.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.listViewResources.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderContext,
            this.columnHeaderSize,
            this.columnHeaderLastModified});
            this.listViewResources.FullRowSelect = true;
            this.listViewResources.Location = new Point(12, 25);
            this.listViewResources.Name = "listViewResources";
            this.listViewResources.Size = new Size(518, 359);
            this.listViewResources.Sorting = SortOrder.Ascending;
            this.listViewResources.TabIndex = 1;
            this.listViewResources.UseCompatibleStateImageBehavior = false;
            this.listViewResources.View = View.Details;
            this.listViewResources.SelectedIndexChanged += new EventHandler(this.OnSelectionChanged);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 248;
            // 
            // columnHeaderContext
            // 
            this.columnHeaderContext.Text = "Context";
            // 
            // columnHeaderSize
            // 
            this.columnHeaderSize.Text = "Size (KB)";
            this.columnHeaderSize.Width = 77;
            // 
            // columnHeaderLastModified
            // 
            this.columnHeaderLastModified.Text = "Last Modified";
            this.columnHeaderLastModified.Width = 124;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(61, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "Resources:";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.Location = new Point(455, 390);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.OnOK);
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonExport.Location = new Point(536, 173);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new Size(75, 23);
            this.buttonExport.TabIndex = 6;
            this.buttonExport.Text = "Export...";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new EventHandler(this.OnExportResource);
            // 
            // buttonAddNew
            // 
            this.buttonAddNew.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonAddNew.Location = new Point(536, 47);
            this.buttonAddNew.Name = "buttonAddNew";
            this.buttonAddNew.Size = new Size(75, 23);
            this.buttonAddNew.TabIndex = 2;
            this.buttonAddNew.Text = "Add new...";
            this.buttonAddNew.UseVisualStyleBackColor = true;
            this.buttonAddNew.Click += new EventHandler(this.OnAddNewResource);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonUpdate.Location = new Point(536, 77);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new Size(75, 23);
            this.buttonUpdate.TabIndex = 3;
            this.buttonUpdate.Text = "Update...";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new EventHandler(this.OnUpdateResource);
            // 
            // ThemeResourceSelectionForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.ClientSize = new Size(623, 430);
            this.Controls.Add(this.buttonAddNew);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewResources);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonRemove);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(631, 459);
            this.Name = "ThemeResourceSelectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Select Resource";
            this.Load += new EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Container for non-visual designer components, released by Dispose when non-null.
        /// </summary>
        private IContainer components = null;
        private Button buttonUpdate;
        private Button buttonImport;
        private Label label1;
        private Button buttonOK;
        private ListView listViewResources;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderContext;
        private ColumnHeader columnHeaderSize;
        private ColumnHeader columnHeaderLastModified;
        private Button buttonCancel;
        private Button buttonRemove;
        private Button buttonExport;
        private Button buttonAddNew;

        #endregion

        #endregion
    }
}
