/*
 * A modal dialog that edits one scene's environment, player character, player name and theme
 * resources. The Load handler fills three pages: TW environment and character lists from
 * AssetManager, the player name from the scene's localised string table, and theme text boxes from
 * the scene's resource guids. Selecting list entries updates the thumbnail and description
 * previews. It also sets the environmentChange and characterChange flags and the selectedVbs*
 * flags, which decide which list the EnvironmentPathName and CharacterPathName getters read. Theme
 * choices stay in the selected*Guid fields until OK. The OK handler then writes the character
 * path, theme guids, back-button flag and player name into sceneFile and marks the scene dirty.
 * The new environment path is only stored for the caller to read through the public properties.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Dratavex.IO;
using Dratavex.Theme;
using System.Collections.Generic;
using Dratavex.Resource;

namespace JalleNix
{
    public partial class SceneSettingsForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Set to true by the constructor; afterwards ValidateEnvironment and ValidatePlayer set it
        /// from whether the active list has a selection.
        /// </summary>
        private bool currentPageValid;
        private LearningJourneyFile journeyFile;
        private SceneFile sceneFile;
        /// <summary>
        /// Filled only in buttonOK_Click, and only when environmentChange is set; otherwise it
        /// stays null.
        /// </summary>
        private string newEnvironmentPathName;
        /// <summary>
        /// True while a TW or VBS environment entry is selected; cleared when the selection is
        /// empty and reset after loading.
        /// </summary>
        private bool environmentChange;
        private string newCharacterPathName;
        private bool characterChange;
        /// <summary>
        /// An empty guid here means "inherit from journey"; the Reset handlers store Guid.Empty and
        /// the text box then shows inheritedFromJourneyText.
        /// </summary>
        private Guid selectedCollectionLayoutGuid;
        private Guid selectedCommunicationLayoutGuid;
        private Guid selectedConversationLayoutGuid;
        private Guid selectedHUDGuid;
        private Guid selectedInventoryGuid;
        /// <summary>
        /// Shown in a theme text box whenever its guid is Guid.Empty, instead of a resource name.
        /// </summary>
        private static string inheritedFromJourneyText = "[Inherited from journey]";
        /// <summary>
        /// Chooses which list EnvironmentPathName reads. The VBS preview sets it, and the TW
        /// preview clears it.
        /// </summary>
        private bool selectedVbsEnvironmentAsset;
        /// <summary>
        /// Chooses which list CharacterPathName and buttonOK_Click read for the character path.
        /// </summary>
        private bool selectedVbsCharacterAsset;

        /// <summary>
        /// The journey supplies the locale used for the player name, and the scene is the object
        /// edited in place on OK.
        /// </summary>
        public SceneSettingsForm(LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;

            // The fields are assigned before InitializeComponent, so any handler that fires while
            // controls are built can already see the scene and journey.
            InitializeComponent();

            currentPageValid = true;
        }

        /// <summary>
        /// Filling the pages can raise SelectedIndexChanged handlers, for example through the
        /// SelectedIndex change in InitEnvironmentPage.
        /// </summary>
        private void SceneSettingsForm_Load(object sender, EventArgs e)
        {
            InitEnvironmentPage();
            InitPlayerCharacterPage();
            InitThemePage();

            // Those handlers may set the change flags, so both are cleared here. After this, only
            // selections the user makes count as changes on OK.
            environmentChange = false;
            characterChange = false;
        }

        /// <summary>
        /// Builds the TW character list and sets the player name box from the scene's localised
        /// string for the journey's current locale.
        /// </summary>
        private void InitPlayerCharacterPage()
        {
            // Populate the TW characters tab
            listBoxCharacters.Items.Clear();
            // Compiled characters carry no path of their own, so each one's path is looked up by
            // AssetGuid in AssetManager's CompiledAssetPathNames and kept in the list item.
            foreach (CompiledCharacterFile compiledFile in AssetManager.Instance.CompiledCharacterFiles)
            {
                string pathName = AssetManager.Instance.CompiledAssetPathNames[compiledFile.AssetGuid];
                CompiledCharacterFileItem fileItem = new CompiledCharacterFileItem(pathName, compiledFile);
                listBoxCharacters.Items.Add(fileItem);
            }
            foreach (CharacterFile file in AssetManager.Instance.CharacterFiles)
            {
                CharacterFileItem fileItem = new CharacterFileItem(file);
                listBoxCharacters.Items.Add(fileItem);
            }
            // Sorting uses each item's ToString, which is the file Name, so compiled and source
            // entries are mixed alphabetically.
            listBoxCharacters.Sorted = true;

            // Remove VBS characters page
            tabControlCharacter.TabPages.Remove(tabPageVBSCharacters);

            // Setting Text raises TextChanged, which runs ValidatePlayerTab. The OK button
            // therefore starts disabled if the stored name fails validation.
            textBoxPlayerName.Text = sceneFile.LocalisedStringTable.GetLocaleString(sceneFile.PlayerCharacterData.PlayerNameStringGuid, journeyFile.CurrentLocaleGuid);
        }

        /// <summary>
        /// Adds compiled environments, each with its path from CompiledAssetPathNames, then source
        /// environment files, to the TW list. The list is not cleared first.
        /// </summary>
        private void InitEnvironmentPage()
        {
            // Populate the TW environments tab
            foreach (CompiledEnvironmentFile compiledFile in AssetManager.Instance.CompiledEnvironmentFiles)
            {
                string pathName = AssetManager.Instance.CompiledAssetPathNames[compiledFile.AssetGuid];
                listBoxEnvironments.Items.Add(new CompiledEnvironmentFileItem(pathName, compiledFile));
            }

            // Add in any environments from the file structure
            foreach (EnvironmentFile file in AssetManager.Instance.EnvironmentFiles)
            {
                listBoxEnvironments.Items.Add(new EnvironmentFileItem(file));
            }

            // The sort key is the item's ToString, which is the file Name.
            listBoxEnvironments.Sorted = true;

            // Index 1 is the TW page in the designer's tab order (VBS first). Changing it raises
            // tabControlEnvironment_SelectedIndexChanged, which runs UpdateEnvironmentPreview.
            tabControlEnvironment.SelectedIndex = 1;
            // Remove VBS environments page
            tabControlEnvironment.TabPages.Remove(tabPageVBSEnvironments);            
        }

        /// <summary>
        /// Copies each of the scene's five theme guids into its field, then lets
        /// SetupResourceTextBox correct it and show its name. The field values are what
        /// buttonOK_Click writes back.
        /// </summary>
        private void InitThemePage()
        {           
            selectedCollectionLayoutGuid = sceneFile.CollectionLayoutGuid;
            // The guid is passed by ref because SetupResourceTextBox may replace it with the
            // default guid when the stored resource no longer exists.
            SetupResourceTextBox(textBoxCollectionLayout, MainForm.CollectionLayoutPackagePair, ref selectedCollectionLayoutGuid, ThemeGuids.DefaultCollectionLayoutGuid);

            selectedCommunicationLayoutGuid = sceneFile.CommunicationLayoutGuid;
            SetupResourceTextBox(textBoxCommunicationLayout, MainForm.CommunicationLayoutPackagePair, ref selectedCommunicationLayoutGuid, ThemeGuids.DefaultCommunicationLayoutGuid);

            selectedConversationLayoutGuid = sceneFile.ConversationLayoutGuid;
            SetupResourceTextBox(textBoxConversationLayout, MainForm.ConversationLayoutPackagePair, ref selectedConversationLayoutGuid, ThemeGuids.DefaultConversationLayoutGuid);

            selectedHUDGuid = sceneFile.HUDGuid;
            SetupResourceTextBox(textBoxHUD, MainForm.HUDPackagePair, ref selectedHUDGuid, ThemeGuids.DefaultHUDGuid);

            selectedInventoryGuid = sceneFile.InventoryGuid;
            SetupResourceTextBox(textBoxInventory, MainForm.InventoryPackagePair, ref selectedInventoryGuid, ThemeGuids.DefaultInventoryGuid);

            checkBoxCommunicationBackButton.Checked = sceneFile.ShowCommunicationBackButton;
        }

        /// <summary>
        /// A non-empty guid is checked against the package pair. If it is missing, it is swapped
        /// for the default, so the box shows the default's name and the field now holds the
        /// default. For example, a scene whose collection layout guid was deleted ends up with
        /// DefaultCollectionLayoutGuid. An empty guid shows the inherited text. The final guid is
        /// also kept in the text box's Tag.
        /// </summary>
        private void SetupResourceTextBox(System.Windows.Forms.TextBox textBox, ResourcePackagePair resourcePackagePair, ref Guid currentResourceGuid, Guid defaultResoruceGuid)
        {
            if (currentResourceGuid != Guid.Empty)
            {
                if (!resourcePackagePair.ResourceExists(currentResourceGuid))
                    currentResourceGuid = defaultResoruceGuid;

                ResourcePackageEntry entry = resourcePackagePair.GetResourceEntry(currentResourceGuid);
                textBox.Text = entry.Name;
            }
            else
            {
                textBox.Text = inheritedFromJourneyText;
            }

            textBox.Tag = currentResourceGuid;
        }

        /// <summary>
        /// Opens the selection dialog on the current guid. OK stores the chosen guid. Any other
        /// result keeps the current guid, unless the package pair no longer reports it as existing;
        /// then the field drops to Guid.Empty (inherit).
        /// </summary>
        private void OnSelectCollectionLayout(object sender, EventArgs e)
        {
            // The using block disposes the dialog after its result and SelectedResourceGuid have
            // been read.
            using (ThemeResourceSelectionForm selectionForm = new ThemeResourceSelectionForm(ThemeResourceSelectionForm.ThemeResource.Collection, selectedCollectionLayoutGuid))
            {
                if (selectionForm.ShowDialog() == DialogResult.OK)
                {
                    selectedCollectionLayoutGuid = selectionForm.SelectedResourceGuid;
                    RefreshResourceTextBox(textBoxCollectionLayout, MainForm.CollectionLayoutPackagePair, selectedCollectionLayoutGuid);
                }
                else if (!MainForm.CollectionLayoutPackagePair.ResourceExists(selectedCollectionLayoutGuid))
                {
                    selectedCollectionLayoutGuid = Guid.Empty;
                    RefreshResourceTextBox(textBoxCollectionLayout, MainForm.CollectionLayoutPackagePair, selectedCollectionLayoutGuid);
                }
            }
        }

        /// <summary>
        /// Same flow as OnSelectCollectionLayout, for the communication layout guid and its package
        /// pair.
        /// </summary>
        private void OnSelectCommunicationLayout(object sender, EventArgs e)
        {
            using (ThemeResourceSelectionForm selectionForm = new ThemeResourceSelectionForm(ThemeResourceSelectionForm.ThemeResource.Communication, selectedCommunicationLayoutGuid))
            {
                if (selectionForm.ShowDialog() == DialogResult.OK)
                {
                    selectedCommunicationLayoutGuid = selectionForm.SelectedResourceGuid;
                    RefreshResourceTextBox(textBoxCommunicationLayout, MainForm.CommunicationLayoutPackagePair, selectedCommunicationLayoutGuid);
                }
                else if (!MainForm.CommunicationLayoutPackagePair.ResourceExists(selectedCommunicationLayoutGuid))
                {
                    selectedCommunicationLayoutGuid = Guid.Empty;
                    RefreshResourceTextBox(textBoxCommunicationLayout, MainForm.CommunicationLayoutPackagePair, selectedCommunicationLayoutGuid);
                }
            }
        }

        /// <summary>
        /// Same flow as OnSelectCollectionLayout, for the conversation layout.
        /// </summary>
        private void OnSelectConversationLayout(object sender, EventArgs e)
        {
            using (ThemeResourceSelectionForm selectionForm = new ThemeResourceSelectionForm(ThemeResourceSelectionForm.ThemeResource.Conversation, selectedConversationLayoutGuid))
            {
                if (selectionForm.ShowDialog() == DialogResult.OK)
                {
                    selectedConversationLayoutGuid = selectionForm.SelectedResourceGuid;
                    RefreshResourceTextBox(textBoxConversationLayout, MainForm.ConversationLayoutPackagePair, selectedConversationLayoutGuid);                    
                }
                else if (!MainForm.ConversationLayoutPackagePair.ResourceExists(selectedConversationLayoutGuid))
                {
                    selectedConversationLayoutGuid = Guid.Empty;
                    RefreshResourceTextBox(textBoxConversationLayout, MainForm.ConversationLayoutPackagePair, selectedConversationLayoutGuid); 
                }
            }
        }

        /// <summary>
        /// Same flow as OnSelectCollectionLayout, for the HUD.
        /// </summary>
        private void OnSelectHUD(object sender, EventArgs e)
        {
            using (ThemeResourceSelectionForm selectionForm = new ThemeResourceSelectionForm(ThemeResourceSelectionForm.ThemeResource.HUD, selectedHUDGuid))
            {
                if (selectionForm.ShowDialog() == DialogResult.OK)
                {
                    selectedHUDGuid = selectionForm.SelectedResourceGuid;
                    RefreshResourceTextBox(textBoxHUD, MainForm.HUDPackagePair, selectedHUDGuid);
                }
                else if (!MainForm.HUDPackagePair.ResourceExists(selectedHUDGuid))
                {
                    selectedHUDGuid = Guid.Empty;
                    RefreshResourceTextBox(textBoxHUD, MainForm.HUDPackagePair, selectedHUDGuid);
                }
            }
        }

        /// <summary>
        /// Same flow as OnSelectCollectionLayout, for the inventory.
        /// </summary>
        private void OnSelectInventory(object sender, EventArgs e)
        {
            using (ThemeResourceSelectionForm selectionForm = new ThemeResourceSelectionForm(ThemeResourceSelectionForm.ThemeResource.Inventory, selectedInventoryGuid))
            {
                if (selectionForm.ShowDialog() == DialogResult.OK)
                {
                    selectedInventoryGuid = selectionForm.SelectedResourceGuid;
                    RefreshResourceTextBox(textBoxInventory, MainForm.InventoryPackagePair, selectedInventoryGuid);
                }
                else if (!MainForm.InventoryPackagePair.ResourceExists(selectedInventoryGuid))
                {
                    selectedInventoryGuid = Guid.Empty;
                    RefreshResourceTextBox(textBoxInventory, MainForm.InventoryPackagePair, selectedInventoryGuid);
                }
            }
        }

        /// <summary>
        /// Unlike SetupResourceTextBox, this does not check that the resource exists or fall back
        /// to a default. Callers pass either a guid just returned by the dialog or Guid.Empty.
        /// </summary>
        private void RefreshResourceTextBox(System.Windows.Forms.TextBox textBox, ResourcePackagePair resourcePackagePair, Guid resourceGuid)
        {
            if(resourceGuid != System.Guid.Empty)
            {
                ResourcePackageEntry entry = resourcePackagePair.GetResourceEntry(resourceGuid);
                textBox.Text = entry.Name;
            }
            else
            {
                textBox.Text = inheritedFromJourneyText;
            }

            textBox.Tag = resourceGuid;
        }

        /// <summary>
        /// Reverts the collection layout to inheriting from the journey; nothing is written to the
        /// scene until OK.
        /// </summary>
        private void OnResetCollectionLayout(object sender, EventArgs e)
        {
            selectedCollectionLayoutGuid = Guid.Empty;
            RefreshResourceTextBox(textBoxCollectionLayout, MainForm.CollectionLayoutPackagePair, selectedCollectionLayoutGuid); 
        }

        private void OnResetCommunicationLayout(object sender, EventArgs e)
        {
            selectedCommunicationLayoutGuid = Guid.Empty;
            RefreshResourceTextBox(textBoxCommunicationLayout, MainForm.CommunicationLayoutPackagePair, selectedCommunicationLayoutGuid); 
        }

        private void OnResetConversationLayout(object sender, EventArgs e)
        {
            selectedConversationLayoutGuid = Guid.Empty;
            RefreshResourceTextBox(textBoxConversationLayout, MainForm.ConversationLayoutPackagePair, selectedConversationLayoutGuid);
        }

        private void OnResetHUD(object sender, EventArgs e)
        {
            selectedHUDGuid = Guid.Empty;
            RefreshResourceTextBox(textBoxHUD, MainForm.HUDPackagePair, selectedHUDGuid);
        }

        private void OnResetInventory(object sender, EventArgs e)
        {
            selectedInventoryGuid = Guid.Empty;
            RefreshResourceTextBox(textBoxInventory, MainForm.InventoryPackagePair, selectedInventoryGuid);
        }

        private void listBoxCharacters_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCharacterPreview();
        }

        private void listBoxEnvironments_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnvironmentPreview();
        }

        private void listBoxVbsEnvironments_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVBSEnvironmentPreview();
        }

        private void listBoxVbsCharacters_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVBSCharacterPreview();
        }

        /// <summary>
        /// Index 0 is treated as the VBS page and any other index as TW, following the designer's
        /// page order.
        /// </summary>
        private void tabControlCharacter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlCharacter.SelectedIndex != 0)
            {                
                UpdateCharacterPreview();
            }
            else
            {
                UpdateVBSCharacterPreview();
            }
        }

        /// <summary>
        /// Same split as the character tab: a non-zero index previews the TW list, and index 0
        /// previews the VBS list.
        /// </summary>
        private void tabControlEnvironment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ( tabControlEnvironment.SelectedIndex != 0 )
            {
                UpdateEnvironmentPreview();
                return;
            }
            UpdateVBSEnvironmentPreview();
        }

        /// <summary>
        /// Shows the selected TW character's thumbnail and description and sets characterChange.
        /// Selecting from this list always clears the VBS flag first, so CharacterPathName reads
        /// the TW list.
        /// </summary>
        private void UpdateCharacterPreview()
        {
            selectedVbsCharacterAsset = false;

            // With no selection, there is nothing to apply on OK, so the change flag is cleared
            // and the preview is emptied.
            if (listBoxCharacters.SelectedIndex < 0)
            {
                // No selection made
                characterChange = false;                
                pictureBoxThumbnail.Image = null;
                textBoxDescription.Text = "";

                return;
            }

            if (listBoxCharacters.SelectedItem is CharacterFileItem)
            {
                characterChange = true;
                CharacterFileItem fileItem = (CharacterFileItem)listBoxCharacters.SelectedItem;
                // Source character files hold their thumbnail as raw bytes that must be decoded,
                // while compiled files below already expose an Image.
                MemoryStream memStream = new MemoryStream(fileItem.File.ThumbnailData); 
                try
                {
                    using (Image streamImage = Image.FromStream(memStream))
                    {
                        // The decoded image is copied into a new Bitmap, because an Image from
                        // Image.FromStream needs its stream to stay open. The copy stays valid
                        // after the stream is disposed in the finally block.
                        pictureBoxThumbnail.Image = new Bitmap(streamImage);
                    }
                }
                finally
                {
                    memStream.Dispose();
                }                 
                textBoxDescription.Text = fileItem.File.Description;
            }            
            else if (listBoxCharacters.SelectedItem is CompiledCharacterFileItem)
            {
                characterChange = true;
                CompiledCharacterFileItem fileItem = (CompiledCharacterFileItem)listBoxCharacters.SelectedItem;
                pictureBoxThumbnail.Image = fileItem.File.ThumbnailImage;
                textBoxDescription.Text = fileItem.File.Description;
            }
        }

        /// <summary>
        /// Same preview logic for the TW environment list, except selection order is by item type.
        /// Any other item, including no selection, clears the flag and the preview.
        /// </summary>
        private void UpdateEnvironmentPreview()
        {
            selectedVbsEnvironmentAsset = false;

            if ( listBoxEnvironments.SelectedItem is EnvironmentFileItem)
            {
                environmentChange = true;
                // The scene is marked dirty as soon as an environment is selected, before OK;
                // Cancel does not undo this call.
                MainForm.TheMainForm.MarkCurrentSceneDirty(true);

                EnvironmentFileItem fileItem = (EnvironmentFileItem)listBoxEnvironments.SelectedItem;
                MemoryStream memStream = new MemoryStream(fileItem.File.ThumbnailData);
                try
                {
                    using (Image streamImage = Image.FromStream(memStream))
                    {
                        pictureBoxEnvThumbnail.Image = new Bitmap(streamImage);
                    }
                }
                finally
                {
                    memStream.Dispose();
                }

                textBoxEnvDescription.Text = fileItem.File.Description;
            }
            else if (listBoxEnvironments.SelectedItem is CompiledEnvironmentFileItem)
            {
                environmentChange = true;
                MainForm.TheMainForm.MarkCurrentSceneDirty(true);

                CompiledEnvironmentFileItem fileItem = (CompiledEnvironmentFileItem)listBoxEnvironments.SelectedItem;
                pictureBoxEnvThumbnail.Image = fileItem.File.ThumbnailImage;
                textBoxEnvDescription.Text = fileItem.File.Description;
            }
            else
            {
                environmentChange = false;

                pictureBoxEnvThumbnail.Image = null;
                textBoxEnvDescription.Text = "";
            }
        }

        /// <summary>
        /// For a VBS terrain there is no per-item thumbnail, so a fixed image under the startup
        /// folder is loaded. new Bitmap throws if that file is absent.
        /// </summary>
        private void UpdateVBSEnvironmentPreview()
        {
            if(listBoxVbsEnvironments.SelectedIndex >= 0)
            {
                environmentChange = true;
                selectedVbsEnvironmentAsset = true;
                pictureBoxEnvThumbnail.Image = new Bitmap(Application.StartupPath + Path.DirectorySeparatorChar + "Textures" + Path.DirectorySeparatorChar + "VBS2" + Path.DirectorySeparatorChar + "Thumbs for TW" + Path.DirectorySeparatorChar + "DefaultThumbnail.png");
            }
            else
            {
                environmentChange = false;
                pictureBoxEnvThumbnail.Image = null;
            }            
            textBoxDescription.Text = "";
            // Updates currentPageValid from the VBS list now that selectedVbsEnvironmentAsset is
            // true or still holds its earlier value.
            ValidateEnvironment();
        }

        /// <summary>
        /// Mirrors UpdateVBSEnvironmentPreview for characters: it loads the same default thumbnail
        /// file, sets both flags when an item is selected, then revalidates.
        /// </summary>
        private void UpdateVBSCharacterPreview()
        {
            if (listBoxVbsCharacters.SelectedIndex >= 0)
            {
                characterChange = true;
                selectedVbsCharacterAsset = true;
                pictureBoxThumbnail.Image = new Bitmap(Application.StartupPath + Path.DirectorySeparatorChar + "Textures" + Path.DirectorySeparatorChar + "VBS2" + Path.DirectorySeparatorChar + "Thumbs for TW" + Path.DirectorySeparatorChar + "DefaultThumbnail.png"); 
            }
            else
            {
                characterChange = false;
                pictureBoxThumbnail.Image = null;  
            }

            textBoxDescription.Text = "";

            ValidatePlayer();
        }

        private void textBoxPlayerName_TextChanged(object sender, EventArgs e)
        {
            ValidatePlayerTab();
        }

        /// <summary>
        /// Writes the choices into sceneFile and marks the scene dirty for each part that changed.
        /// Setting DialogResult closes the dialog with OK when it is shown modally.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Filled by reference by GetPathRelativeToRoot or set from the VBS helper; the empty
            // string is its value if neither path is taken.
            string relativePathName = "";

            // Character
            if (characterChange)
            {
                // For TW items, the absolute file path (source) or asset path (compiled) is made
                // relative to the startup folder before it is stored in the scene.
                if (!selectedVbsCharacterAsset)
                {
                    string fullPath = "";
                    if (listBoxCharacters.SelectedItem is CharacterFileItem)
                    {
                        CharacterFileItem item = (CharacterFileItem)listBoxCharacters.SelectedItem;
                        fullPath = item.File.FilePath;
                    }
                    else if (listBoxCharacters.SelectedItem is CompiledCharacterFileItem)
                    {
                        CompiledCharacterFileItem item = (CompiledCharacterFileItem)listBoxCharacters.SelectedItem;
                        fullPath = item.PathName;
                    }
                    Dratavex.IO.RelativePath.GetPathRelativeToRoot(fullPath, Application.StartupPath, ref relativePathName);
                }
                else
                {
                    relativePathName = VBSModelHelper.GetRelativeP3DFilePath(listBoxVbsCharacters.SelectedItem.ToString());
                }
                // The same relative path is computed again below through CharacterPathName for
                // newCharacterPathName.
                sceneFile.PlayerCharacterData.CharacterFilePath = relativePathName;
            }

            // Theme                    
            sceneFile.SetCollectionLayoutGuid(selectedCollectionLayoutGuid, MainForm.CollectionLayoutPackagePair);
            sceneFile.SetCommunicationLayoutGuid(selectedCommunicationLayoutGuid, MainForm.CommunicationLayoutPackagePair);
            sceneFile.SetConversationLayoutGuid(selectedConversationLayoutGuid, MainForm.ConversationLayoutPackagePair);            
            
            sceneFile.SetHUDGuid(selectedHUDGuid, MainForm.HUDPackagePair);
            sceneFile.SetInventoryGuid(selectedInventoryGuid, MainForm.InventoryPackagePair);
            // Compared first, so unchanged settings do not mark the scene dirty.
            if(sceneFile.ShowCommunicationBackButton != checkBoxCommunicationBackButton.Checked)
            {                
                sceneFile.ShowCommunicationBackButton = checkBoxCommunicationBackButton.Checked;
                MainForm.TheMainForm.MarkCurrentSceneDirty(true);
            }

            // Player
            if (characterChange)
            {
                newCharacterPathName = CharacterPathName;
                MainForm.TheMainForm.MarkCurrentSceneDirty(true);
            }
          
            // The name is written only when it differs from the string stored for the current
            // locale. Other locales' strings for the same guid are left untouched.
            if (sceneFile.LocalisedStringTable.GetLocaleString(sceneFile.PlayerCharacterData.PlayerNameStringGuid, journeyFile.CurrentLocaleGuid) != textBoxPlayerName.Text)
            {
                sceneFile.LocalisedStringTable.SetLocaleString(sceneFile.PlayerCharacterData.PlayerNameStringGuid, journeyFile.CurrentLocaleGuid, textBoxPlayerName.Text);
                MainForm.TheMainForm.MarkCurrentSceneDirty(true);
            }

            // Environment
            if (environmentChange)
            {
                newEnvironmentPathName = EnvironmentPathName;
                MainForm.TheMainForm.MarkCurrentSceneDirty(true);
            }

            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on every player name edit. An invalid name puts the validator's message in
        /// labelPlayerWarning and disables OK, so an invalid name cannot be saved through OK.
        /// </summary>
        private void ValidatePlayerTab()
        {
            bool enable = true;

            labelPlayerWarning.Text = "";

            string error = "";
            // IsValidEntityName reports its reason through the ref error string, which is shown as
            // is.
            if (!Dratavex.Utils.StringValidator.IsValidEntityName(textBoxPlayerName.Text, ref error))
            {
                labelPlayerWarning.Text = error;
                enable = false;
            }

            buttonOK.Enabled = enable;
        }

        /// <summary>
        /// True when the list matching the current source flag has a selection; -1 means nothing is
        /// selected.
        /// </summary>
        private void ValidateEnvironment()
        {            
            if(selectedVbsEnvironmentAsset)
                currentPageValid = (listBoxVbsEnvironments.SelectedIndex != -1);          
            else                
                currentPageValid = (listBoxEnvironments.SelectedIndex != -1);
        }

        private void ValidatePlayer()
        {
            if( selectedVbsCharacterAsset )
                currentPageValid = (listBoxVbsCharacters.SelectedIndex != -1);
            else
                currentPageValid = (listBoxCharacters.SelectedIndex != -1);
        }


        /// <summary>
        /// Read by the caller after the dialog closes, together with NewEnvironmentPathName, to
        /// decide whether to load a new environment.
        /// </summary>
        public bool EnvironmentChanged
        {
            get { return environmentChange; }
        }

        public string NewEnvironmentPathName
        {
            get { return newEnvironmentPathName; }
        }

        public bool CharacterChanged
        {
            get { return characterChange; }
        }

        public string NewCharacterPathName
        {
            get { return newCharacterPathName; }
        }

        /// <summary>
        /// Returns the selected environment's path relative to Application.StartupPath. A VBS entry
        /// uses the terrain's config file path; a TW entry uses the compiled asset path or the
        /// source file path.
        /// </summary>
        public string EnvironmentPathName
        {
            get
            {
                String envPathName = "";
                string rootPathName = "";
                // Check if selected asset is vbs or TW
                if (selectedVbsEnvironmentAsset)
                {
                    // The VBS list holds TerrainHelper.TerrainRef objects added by
                    // buttonAddNewEnviro_Click, so the cast matches what the list contains.
                    TerrainHelper.TerrainRef tRef = (TerrainHelper.TerrainRef)listBoxVbsEnvironments.SelectedItem;
                    envPathName = tRef.ConfigFilePath;

                    Dratavex.IO.RelativePath.GetPathRelativeToRoot(envPathName, Application.StartupPath, ref rootPathName);
                    return rootPathName;
                }
                else if (listBoxEnvironments.SelectedItem is CompiledEnvironmentFileItem)
                {
                    CompiledEnvironmentFileItem fileItem = (CompiledEnvironmentFileItem)listBoxEnvironments.SelectedItem;
                    envPathName = fileItem.PathName;
                }
                else if (listBoxEnvironments.SelectedItem is EnvironmentFileItem)
                {
                    EnvironmentFileItem fileItem = (EnvironmentFileItem)listBoxEnvironments.SelectedItem;
                    envPathName = fileItem.File.FilePath;
                }

                // If no TW item matched, envPathName is still the empty string when it is passed
                // for conversion.
                Dratavex.IO.RelativePath.GetPathRelativeToRoot(envPathName, Application.StartupPath, ref rootPathName);
                return rootPathName;
            }
        }

        /// <summary>
        /// Same pattern as EnvironmentPathName. A VBS character's list text is a p3d file name
        /// without extension, which VBSModelHelper turns into a relative model path.
        /// </summary>
        public string CharacterPathName
        {
            get
            {                
                String chPathName = "";
                string rootPathName =""; 
                // Check if selected asset is vbs or TW
                if (selectedVbsCharacterAsset)
                {                        
                    rootPathName = VBSModelHelper.GetRelativeP3DFilePath(listBoxVbsCharacters.SelectedItem.ToString());
                    return rootPathName;
                }
                else
                {
                    if (listBoxCharacters.SelectedItem is CharacterFileItem)
                    {
                        CharacterFileItem fileItem = (CharacterFileItem)listBoxCharacters.SelectedItem;
                        chPathName = fileItem.File.FilePath;
                    }
                    else if (listBoxCharacters.SelectedItem is CompiledCharacterFileItem)
                    {
                        CompiledCharacterFileItem fileItem = (CompiledCharacterFileItem)listBoxCharacters.SelectedItem;
                        chPathName = fileItem.PathName;
                    }
                    Dratavex.IO.RelativePath.GetPathRelativeToRoot(chPathName, Application.StartupPath, ref rootPathName);
                    return rootPathName;
                }                
            }
        }

        /// <summary>
        /// List box wrapper for a source environment file; ToString gives the displayed text and
        /// the sort key.
        /// </summary>
        private class EnvironmentFileItem
        {
            Dratavex.IO.EnvironmentFile file;

            internal EnvironmentFileItem(Dratavex.IO.EnvironmentFile file)
            {
                this.file = file;
            }

            public override string ToString()
            {
                return file.Name;
            }

            public Dratavex.IO.EnvironmentFile File
            {
                get { return file; }
            }
        }

        /// <summary>
        /// List box wrapper for a compiled environment that also keeps the asset path looked up
        /// from AssetManager, since EnvironmentPathName needs it.
        /// </summary>
        private class CompiledEnvironmentFileItem
        {
            Dratavex.IO.CompiledEnvironmentFile compiledFile;
            string pathName;

            internal CompiledEnvironmentFileItem(string pathName, Dratavex.IO.CompiledEnvironmentFile compiledFile)
            {
                this.pathName = pathName;
                this.compiledFile = compiledFile;
            }

            public override string ToString()
            {
                return compiledFile.Name;
            }

            public Dratavex.IO.CompiledEnvironmentFile File
            {
                get { return compiledFile; }
            }

            public string PathName
            {
                get { return pathName; }
            }
        }

        /// <summary>
        /// List box wrapper for a source character file, exposing the file for its thumbnail bytes,
        /// description and FilePath.
        /// </summary>
        private class CharacterFileItem
        {
            Dratavex.IO.CharacterFile file;

            internal CharacterFileItem(Dratavex.IO.CharacterFile file)
            {
                this.file = file;
            }

            public override string ToString()
            {
                return file.Name;
            }

            public Dratavex.IO.CharacterFile File
            {
                get { return file; }
            }            
        }

        private partial class CompiledCharacterFileItem
        {
            /// <summary>
            /// Compiled character plus its asset path. ToString shows the compiled file's Name in
            /// the list, and PathName feeds CharacterPathName.
            /// </summary>
            Dratavex.IO.CompiledCharacterFile compiledFile;
            string pathName;

            internal CompiledCharacterFileItem(string pathName, Dratavex.IO.CompiledCharacterFile compiledFile)
            {
                this.pathName = pathName;
                this.compiledFile = compiledFile;
            }

            public override string ToString()
            {
                return compiledFile.Name;
            }

            public Dratavex.IO.CompiledCharacterFile File
            {
                get { return compiledFile; }
            }

            public string PathName
            {
                get { return pathName; }
            }         
        }   
        
        /// <summary>
        /// Lets the user pick a terrain config file and copies and loads it into the customer maps
        /// folder under the startup path. The result is added to the VBS environment list; a null
        /// result from CopyAndLoad leaves the list unchanged.
        /// </summary>
        private void buttonAddNewEnviro_Click(object sender, EventArgs e)
        {
            string iPathString = Application.StartupPath;
            string cPathString = "";
            if (Dratavex.IO.FileBrowser.OpenBrowseForTerrainConfigFile(iPathString, ref cPathString))
            {
                string trnPath = Application.StartupPath + @"\VBS2\Customer\Maps\";
                TerrainHelper.TerrainRef trnRef = TerrainHelper.CopyAndLoad(cPathString, trnPath, true);

                if (trnRef == null)
                    return;

                // Removes earlier entries with the same terrain Name so the reloaded terrain
                // replaces them. After RemoveAt, later items shift down, so i is stepped back. For
                // example, with [A, B, C] and a new B, B at index 1 is removed and index 1 is
                // checked again, now holding C.
                for (int i = 0; i < listBoxVbsEnvironments.Items.Count; i++)
                {
                    TerrainHelper.TerrainRef itemRef = (TerrainHelper.TerrainRef)listBoxVbsEnvironments.Items[i];
                    if (itemRef.Name == trnRef.Name)
                    {
                        listBoxVbsEnvironments.Items.RemoveAt(i);
                        i--;
                    }
                }
                listBoxVbsEnvironments.Items.Add(trnRef);
            }
        }

        /// <summary>
        /// Starts browsing at the last saved VBS model folder when one is set, otherwise at the
        /// startup folder. Only top-level .p3d files that P3DHelper reports as having bone data are
        /// listed, by file name without extension.
        /// </summary>
        private void buttonBrowseForModels_Click(object sender, EventArgs e)
        {
            string iPathString, cPathString = "";
            if (JalleNix.Properties.Settings.Default.LastVBSModelPath != null && JalleNix.Properties.Settings.Default.LastVBSModelPath.Length > 0)
                iPathString = JalleNix.Properties.Settings.Default.LastVBSModelPath;
            else
                iPathString = Application.StartupPath;
            if (Dratavex.IO.FileBrowser.OpenBrowseForDirectory(iPathString, ref cPathString))
            {
                foreach (string f in Directory.GetFiles(cPathString, "*.p3d", SearchOption.TopDirectoryOnly))
                {
                    if (Dratavex.Utils.P3DHelper.CheckForBoneData(f))
                    {
                        listBoxVbsCharacters.Items.Add(Path.GetFileNameWithoutExtension(f));
                    }
                }

                // stores directory path to give more info for vbs characters later on
                try
                {
                    // The folder is added only if it is not already in the collection, so repeated
                    // browses of one folder do not duplicate it.
                    if (!JalleNix.Properties.Settings.Default.VBSCharacterDirectories.Contains(cPathString))
                        JalleNix.Properties.Settings.Default.VBSCharacterDirectories.Add(cPathString);
                }
                catch (NullReferenceException)
                {
                    // A null VBSCharacterDirectories setting makes Contains throw
                    // NullReferenceException, so a new collection is created holding just this
                    // folder.
                    JalleNix.Properties.Settings.Default.VBSCharacterDirectories = new System.Collections.Specialized.StringCollection();
                    JalleNix.Properties.Settings.Default.VBSCharacterDirectories.Add(cPathString);
                }
            }
        }
    }

};
