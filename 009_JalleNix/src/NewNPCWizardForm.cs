/*
 * Runs a three-page modal wizard for creating, cloning or editing a scene character. The pages
 * collect a character model, an entity name and display name, and collision, visibility, radar and
 * interaction-distance settings. The constructors seed the controls with defaults or from a source
 * character, and the Load handler registers the pages, fills the model list and generates a free
 * entity name. Every selection, tab switch or name edit reruns validation of the current page,
 * which sets Back, Next and Finish through the shared currentPage and currentPageValid fields.
 * After DialogResult OK, the caller reads the choices through the public properties, which convert
 * the distance back to inches and the model to a root-relative path.
 */
namespace JalleNix
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Dratavex.Forms;
    using Dratavex.IO;
    using Dratavex.Theme;
    using Dratavex.Utils;

    public class NewNPCWizardForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Only used to supply the current locale when the source display name is looked up.
        /// </summary>
        private LearningJourneyFile journeyFile;
        /// <summary>
        /// Its localised string table turns the source's display-name guid into text.
        /// </summary>
        private SceneFile sceneFile;
        /// <summary>
        /// Decides the window title and, in Edit, lets the entity keep its initial name during
        /// validation.
        /// </summary>
        private FormMode formMode;
        /// <summary>
        /// Relative to the application startup folder; SetupPage1 preselects the list item whose
        /// full path matches it. The Create constructor leaves it null.
        /// </summary>
        private string previousCharacterFilePath;
        /// <summary>
        /// True when the chosen model comes from listBoxVbsCharacters, false when it comes from
        /// listBoxCharacters. The preview updaters set it, and ValidatePage1 and CharacterPathName
        /// use it to decide which list to read.
        /// </summary>
        private bool selectedVbsAsset;

        /// <summary>
        /// Indexed by currentPage: 0 is the model page, 1 the name page, 2 the properties page.
        /// Filled in the Load handler.
        /// </summary>
        private List<PageData> pages;
        private int currentPage;
        /// <summary>
        /// Holds the result of the most recent single-page validation; ValidateAllPages overwrites
        /// it with the result of the last page it checks.
        /// </summary>
        private bool currentPageValid;
        /// <summary>
        /// Base for the generated entity name; SetupPage2 strips trailing digits from it in place.
        /// </summary>
        private string defaultEntityName;
        /// <summary>
        /// Null in Create mode. In Edit mode, the entity may keep this name even though an entity
        /// with that name already exists.
        /// </summary>
        private string initialEntityName;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Create keeps the designer title; the second constructor retitles the form for Clone and
        /// Edit.
        /// </summary>
        public enum FormMode
        {
            Clone,
            Create,
            Edit
        }

        /// <summary>
        /// Create mode: blank display name, both check boxes ticked by the designer, distance 0 and
        /// radar set to None.
        /// </summary>
        public NewNPCWizardForm(LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.formMode = FormMode.Create;
            this.selectedVbsAsset = true;

            this.currentPageValid = true;
            this.defaultEntityName = "NewCharacter";

            // The controls exist only after this call, so every control assignment has to follow
            // it.
            this.InitializeComponent();

            this.pages = new List<PageData>();

            this.InitialiseRadarDisplayComboBox();
            // The combo is a drop-down list that shows only registered items, so the items must be
            // added before one is selected.
            this.comboBoxRadarDisplay.SelectedItem = "None";
        }

        /// <summary>
        /// An NPC's settings are taken into the wizard the same way as a character's.
        /// </summary>
        public NewNPCWizardForm(LearningJourneyFile journeyFile, SceneFile sceneFile, FormMode formMode, string sourceName, NPCData sourceData)
            : this(journeyFile, sceneFile, formMode, sourceName, new SelrovelCharacterData(sourceData.CharacterFilePath, sourceData.DisplayNameStringGuid,
                sourceData.IsCollidable, sourceData.IsVisible, sourceData.RadarDisplay, sourceData.InteractionDistance))
        {
        }

        /// <summary>
        /// Seeds every control from the source data. In Edit mode the name stays the source name;
        /// in Clone and Create, SetupPage2 derives a fresh numbered name from it.
        /// </summary>
        public NewNPCWizardForm(LearningJourneyFile journeyFile, SceneFile sceneFile, FormMode formMode, string sourceName, SelrovelCharacterData sourceData)
        {
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.formMode = formMode;
            this.selectedVbsAsset = true;
            
            this.currentPageValid = true;
            this.defaultEntityName = "NewCharacter";

            this.InitializeComponent();

            switch (formMode)
            {
                case FormMode.Clone:
                    this.Text = "Clone Character Wizard";
                    break;
                case FormMode.Edit:
                    this.Text = "Edit Character Wizard";
                    break;
            }

            this.defaultEntityName = sourceName;
            this.initialEntityName = sourceName;
            this.pages = new List<PageData>();            

            // The display name is stored as a guid into the scene's localised string table and
            // read here for the journey's current locale.
            this.textBoxDisplayName.Text = this.sceneFile.LocalisedStringTable.GetLocaleString(sourceData.DisplayNameStringGuid, this.journeyFile.CurrentLocaleGuid);
            this.previousCharacterFilePath = sourceData.CharacterFilePath;
            this.checkBoxCollidable.Checked = sourceData.IsCollidable;
            this.checkBoxVisible.Checked = sourceData.IsVisible;

            this.InitialiseRadarDisplayComboBox();
            this.comboBoxRadarDisplay.SelectedItem = sourceData.RadarDisplay;
            // The source distance is in inches and the box shows metres;
            // NewEntityInteractionDistance converts the value back.
            this.numericTextBoxInteractionDistance.NumericValue = Dratavex.Conversion.Distance.InchesToMetres(sourceData.InteractionDistance);
        }

        /// <summary>
        /// The items are plain strings. RadarDisplay returns the selected text, and the
        /// constructors select an item by matching that text.
        /// </summary>
        private void InitialiseRadarDisplayComboBox()
        {
            this.comboBoxRadarDisplay.Items.Add("None");
            this.comboBoxRadarDisplay.Items.Add("Red circle");
            this.comboBoxRadarDisplay.Items.Add("Green circle");
            this.comboBoxRadarDisplay.Items.Add("Blue circle");
            this.comboBoxRadarDisplay.Items.Add("Cyan circle");
            this.comboBoxRadarDisplay.Items.Add("Magenta circle");
            this.comboBoxRadarDisplay.Items.Add("Yellow circle");
        }

        /// <summary>
        /// Gets the name of the new character entity
        /// </summary>
        public string NewEntityName
        {
            get { return this.textBoxName.Text; }
        }

        /// <summary>
        /// Gets the display name of the new character entity
        /// </summary>
        public string NewEntityDisplayName
        {
            get { return this.textBoxDisplayName.Text; }
        }

        public bool NewEntityIsCollidable
        {
            get { return this.checkBoxCollidable.Checked; }
        }

        public bool NewEntityIsVisible
        {
            get { return this.checkBoxVisible.Checked; }
        }

        /// <summary>
        /// Converts the metre value shown back to inches, the unit the constructor received, so an
        /// unedited value comes back in the source's unit.
        /// </summary>
        public float NewEntityInteractionDistance
        {
            get { return Dratavex.Conversion.Distance.MetresToInches(this.numericTextBoxInteractionDistance.NumericValue); }
        }

        /// <summary>
        /// Returns the displayed text, which is one of the strings added in
        /// InitialiseRadarDisplayComboBox.
        /// </summary>
        public string RadarDisplay
        {
            get { return this.comboBoxRadarDisplay.Text; }
        }

        /// <summary>
        /// Gets the character's file path relative to the NVE root
        /// </summary>
        public string CharacterPathName
        {
            // For a listBoxVbsCharacters choice, the item text goes through VBSModelHelper.
            // Otherwise, a compiled item's asset-manager path or a plain file's own path is made
            // relative to the startup folder. If the selected item is neither type, an empty path
            // is passed on.
            get 
            {
                string path = "";
                string pathName = "";

                if (this.selectedVbsAsset)
                {
                    return VBSModelHelper.GetRelativeP3DFilePath(this.listBoxVbsCharacters.SelectedItem.ToString());
                }

                if (this.listBoxCharacters.SelectedItem is CharacterFileItem)
                {
                    CharacterFileItem charFileItem = (CharacterFileItem)this.listBoxCharacters.SelectedItem;
                    pathName = charFileItem.File.FilePath;
                }
                else
                {
                    if (this.listBoxCharacters.SelectedItem is CompiledCharacterFileItem)
                    {
                        CompiledCharacterFileItem charFileItem = (CompiledCharacterFileItem)this.listBoxCharacters.SelectedItem;
                        pathName = charFileItem.PathName;
                    }
                }

                RelativePath.GetPathRelativeToRoot(pathName, Application.StartupPath, ref path);

                return path;

            }
        }

        /// <summary>
        /// Reflects which list supplied the last selection, not which tab is currently showing.
        /// </summary>
        public bool IsSelrovelCharacter
        {
            get { return this.selectedVbsAsset; }
        }

        /// <summary>
        /// Pages are registered before setup because selecting an item during SetupPage1 triggers
        /// validation, which reads pages.Count.
        /// </summary>
        private void NewNPCWizardForm_Load_1(object sender, EventArgs e)
        {
            this.pages.Add(new PageData(this.page1, "Select Character Model", "Select the charcter model to use for this character from the list below"));
            this.pages.Add(new PageData(this.page2, "Character name", "Set the name of the new Character"));
            this.pages.Add(new PageData(this.page3, "Set Character Properties", "Set the properties for the charcter"));

            this.SetupPage1();
            this.SetupPage2();
            this.SetupPage3();

            // currentPage is still 0 here, so the model page is shown first.
            this.ShowCurrentPage();

            this.ValidateCurrentPage();

            this.textBoxDisplayName.Focus();
        }

        private void SetupPage1()
        {
            // Refreshes the asset manager before its compiled and plain character file lists are
            // read.
            AssetManager.Instance.Refresh();

            this.listBoxCharacters.Items.Clear();
            // With Sorted set, the list orders its items by their ToString text, which is the
            // file name. It is set before the items are added, so the item selected below stays
            // selected; sorting afterwards keeps the selected index under Mono, not the item.
            this.listBoxCharacters.Sorted = true;
            foreach (CompiledCharacterFile compiledCharFile in AssetManager.Instance.CompiledCharacterFiles)
            {
                // CompiledAssetPathNames maps the asset guid to a full path; that path is stored
                // on the item and also compared with the previous model path.
                string characterFilePath = AssetManager.Instance.CompiledAssetPathNames[compiledCharFile.AssetGuid];
                CompiledCharacterFileItem itm = new CompiledCharacterFileItem(compiledCharFile, characterFilePath);
                this.listBoxCharacters.Items.Add(itm);
                // Compares ignoring letter case against the startup folder, a separator and the
                // stored relative path, e.g. stored Models/a.chr is compared with the startup
                // folder followed by that path.
                if (string.Compare(characterFilePath, Application.StartupPath + Path.DirectorySeparatorChar + this.previousCharacterFilePath, true) == 0)
                {
                    this.listBoxCharacters.SelectedItem = itm;
                    // Index 1 is the TW tab, since the designer adds tabPage2 ahead of tabPage1.
                    this.tabControlCharacters.SelectedIndex = 1;
                }
            }

            foreach (Dratavex.IO.CharacterFile charFile in AssetManager.Instance.CharacterFiles)
            {

                CharacterFileItem itm = new CharacterFileItem(charFile);
                this.listBoxCharacters.Items.Add(itm);
                if (string.Compare(charFile.FilePath, Application.StartupPath + Path.DirectorySeparatorChar + this.previousCharacterFilePath, true) == 0)
                {
                    this.listBoxCharacters.SelectedItem = itm;
                    this.tabControlCharacters.SelectedIndex = 1;
                }
            }

            // Set again unconditionally so the TW tab is shown even when no previous model
            // matched; only then is the other tab removed.
            this.tabControlCharacters.SelectedIndex = 1;
            this.tabControlCharacters.TabPages.Remove(this.tabPage2);
            this.buttonNewThumbnail.Visible = false;
        }

        private void SetupPage2()
        {
            // Edit keeps the existing name; Clone and Create generate the first unused numbered
            // name.
            switch (this.formMode)
            {
                case FormMode.Edit:
                    this.textBoxName.Text = this.initialEntityName;
                    break;
                case FormMode.Clone:
                case FormMode.Create:
                default:
                    {
                        // remove ending numbers from name
                        while (this.defaultEntityName.Length > 0)
                        {
                            // Trims one trailing digit per pass, e.g. Guard12 becomes Guard. A
                            // name made only of digits ends up empty and yields just 1, 2 and so
                            // on.
                            if (char.IsDigit(this.defaultEntityName[this.defaultEntityName.Length - 1]))
                            {
                                this.defaultEntityName = this.defaultEntityName.Remove(this.defaultEntityName.Length - 1, 1);
                            }
                            else
                            {
                                break;
                            }
                        }

                        // Numbering starts at 1 and counts up until EntityContainer reports no
                        // entity by that name, e.g. NewCharacter1, then NewCharacter2 if the first
                        // is taken.
                        int name_number = 1;
                        string nextName = this.defaultEntityName + name_number.ToString();

                        while (Dratavex.Engine.EntityContainer.DoesEntityExist(nextName))
                        {
                            name_number++;
                            nextName = this.defaultEntityName + name_number.ToString();
                        }

                        this.textBoxName.Text = nextName;
                        break;
                    }
            }            
        }

        /// <summary>
        /// The properties page needs no setup, because the constructors already filled its
        /// controls.
        /// </summary>
        private void SetupPage3()
        {
        }

        /// <summary>
        /// Each page validator sets currentPageValid, and the button states follow from it. A
        /// currentPage outside 0 to 2 throws.
        /// </summary>
        private void ValidateCurrentPage()
        {
            switch (this.currentPage)
            {
                case 0:
                    this.ValidatePage1();
                    break;
                case 1:
                    this.ValidatePage2();
                    break;
                case 2:
                    this.ValidatePage3();
                    break;
                default:
                    throw new ApplicationException("Unregistered page");
            }
            this.ValidateButtons();
        }

        private bool ValidatePage1()
        {
            // Valid when the list that supplied the last selection has an item selected; an index
            // of -1 means none.
            this.currentPageValid = this.selectedVbsAsset ? this.listBoxVbsCharacters.SelectedIndex != -1 : this.listBoxCharacters.SelectedIndex != -1;
            return this.currentPageValid;
        }

        /// <summary>
        /// Checks the name syntax first, then uniqueness. The warning label is cleared first so
        /// that an accepted name shows no stale message.
        /// </summary>
        private bool ValidatePage2()
        {
            string error = "";

            this.labelPage1Warning.Text = "";
            this.currentPageValid = true;

            if (Dratavex.Utils.StringValidator.IsValidEntityName(this.textBoxName.Text, ref error))
            {

                if (Dratavex.Engine.EntityContainer.DoesEntityExist(this.textBoxName.Text))
                {
                    // In Edit, the edited entity already exists under its initial name, so only a
                    // different name that is taken gets rejected.
                    if (this.formMode == FormMode.Edit)
                    {
                        if (this.textBoxName.Text != this.initialEntityName)
                        {
                            this.labelPage1Warning.Text = "Entity name entered is already in use";
                            this.currentPageValid = false;
                        }
                    }
                    else
                    {
                        this.labelPage1Warning.Text = "Entity name entered is already in use";
                        this.currentPageValid = false;
                    }
                }

            }
            else
            {
                // The validator fills error with the reason the name was rejected.
                this.labelPage1Warning.Text = error;
                this.currentPageValid = false;
            }

            return this.currentPageValid;
        }

        /// <summary>
        /// Always valid; it only clears its warning label.
        /// </summary>
        private bool ValidatePage3()
        {
            this.labelPage3Warning.Text = "";
            this.currentPageValid = true;
            return this.currentPageValid;
        }

        private void ValidateButtons()
        {
            // Next needs both a valid current page and a page after it, so it stays disabled on
            // the last page even when that page is valid.
            this.buttonBack.Enabled = this.currentPage > 0;
            if (this.currentPageValid)
            {
                this.buttonNext.Enabled = this.currentPage < this.pages.Count - 1;
            }
            else
            {
                this.buttonNext.Enabled = false;
            }

            // Computed last because ValidateAllPages overwrites currentPageValid, which the Next
            // logic above has already read.
            this.buttonFinish.Enabled = this.ValidateAllPages();
        }

        private bool ValidateAllPages()
        {
            // The && stops at the first invalid page, so that call doesn't refresh the warnings of
            // later pages. Each validator also rewrites currentPageValid.
            return this.ValidatePage1() && this.ValidatePage2() && this.ValidatePage3();
        }

        /// <summary>
        /// The page panels sit at almost the same spot, so showing only the current one is what
        /// switches pages.
        /// </summary>
        private void ShowCurrentPage()
        {
            this.labelHeading.Text = this.pages[this.currentPage].heading;
            this.labelSubHeading.Text = this.pages[this.currentPage].subHeading;

            for (int i = 0; i < this.pages.Count; ++i)
            {
                this.pages[i].panel.Visible = (i == this.currentPage) ? true : false;
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Back is enabled only above page 0 and Next only below the last page, so the index
            // stays in range.
            this.currentPage--;
            this.ShowCurrentPage();
            this.ValidateCurrentPage();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            this.currentPage++;
            this.ShowCurrentPage();
            this.ValidateCurrentPage();
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // A compiled model is extracted into the Models, Thumbnails and Animations folders
            // under the startup folder before the dialog closes; plain character files are not
            // extracted.
            if (this.listBoxCharacters.SelectedItem is CompiledCharacterFileItem)
            {
                CompiledCharacterFileItem charFile = (CompiledCharacterFileItem)this.listBoxCharacters.SelectedItem;
                charFile.File.Extract(Path.Combine(Application.StartupPath, "Models", "Characters"), Path.Combine(Application.StartupPath, "Textures", "Thumbnails", "Characters"), Path.Combine(Application.StartupPath, "Animations"));
            }


            // Setting DialogResult closes a form shown with ShowDialog, returning this value.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void listBoxCharacters_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateCharacterPreview();
        }

        private void listBoxVbsCharacters_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateVBSCharacterPreview();   
        }

        private void tabControlCharacters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While both tabs exist, tab 0 is the one holding listBoxVbsCharacters.
            if(this.tabControlCharacters.SelectedIndex == 0)
            {
                this.UpdateVBSCharacterPreview();
            }
            else
            {
                this.UpdateCharacterPreview();
            }
        }

        private void UpdateCharacterPreview()
        {
            // Any preview from this list marks the selection as coming from listBoxCharacters.
            this.selectedVbsAsset = false;

            this.buttonNewThumbnail.Visible = this.buttonNewThumbnail.Enabled = false;

            if (this.listBoxCharacters.SelectedIndex >= 0)
            {
                if (this.listBoxCharacters.SelectedItem is CharacterFileItem)
                {
                    CharacterFileItem charFileItem = (CharacterFileItem)this.listBoxCharacters.SelectedItem;

                    // The image is copied into a new Bitmap because an Image made by FromStream
                    // needs its stream for its whole life, and this stream is disposed when the
                    // using block ends.
                    using (MemoryStream stream = new MemoryStream(charFileItem.File.ThumbnailData))
                    using (Image image = Image.FromStream(stream))
                    {
                        this.pictureBoxThumbnail.Image = new Bitmap(image);
                    }
                    this.textBoxDescription.Text = charFileItem.File.Description;
                }
                else if (this.listBoxCharacters.SelectedItem is CompiledCharacterFileItem)
                {
                    CompiledCharacterFileItem charFileItem = (CompiledCharacterFileItem)this.listBoxCharacters.SelectedItem;
                    // Compiled files supply a ready thumbnail image, which is used as it is.
                    this.pictureBoxThumbnail.Image = charFileItem.File.ThumbnailImage;
                    this.textBoxDescription.Text = charFileItem.File.Description;
                }
            }
            else
            {
                this.pictureBoxThumbnail.Image = null;
                this.textBoxDescription.Text = "";
            }

            // Revalidates so that selecting or clearing an item updates the buttons.
            this.ValidateCurrentPage();
        }

        private void UpdateVBSCharacterPreview()
        {
            // selectedVbsAsset is set to true only when this list has a selection; with none, the
            // flag keeps its last value.
            if (this.listBoxVbsCharacters.SelectedIndex >= 0)
            {
                selectedVbsAsset = true;

                bool found = false;

                string name = this.listBoxVbsCharacters.SelectedItem.ToString();
                // Removes every occurrence of bia_ from the item text, so bia_soldier is searched
                // for as soldier.
                name = name.Replace("bia_", "");
                List<string> pNGs = new List<string>();

                // All PNG files below people are collected before any JPG files, so the loop
                // reaches matching PNGs first.
                pNGs.AddRange(Directory.GetFiles(Path.Combine(Application.StartupPath, "VBS2", "people"), "*.png", SearchOption.AllDirectories));

                pNGs.AddRange(Directory.GetFiles(Path.Combine(Application.StartupPath, "VBS2", "people"), "*.jpg", SearchOption.AllDirectories));

                foreach (string pNG in pNGs) 
                {                   
                    // If the file contains what we are after and the path has preview in it, then we want to assign it. 
                    if (pNG.Contains(name) && pNG.Contains("preview"))
                    {
                        this.pictureBoxThumbnail.Image = Image.FromFile(pNG);
                        found = true;
                        this.buttonNewThumbnail.Visible = this.buttonNewThumbnail.Enabled = false;
                        break;
                    }
                }

                if (!found)
                {
                    // No preview matched, so a default thumbnail is shown and the New thumbnail
                    // button lets the user choose one.
                    this.pictureBoxThumbnail.Image = Image.FromFile(Path.Combine(Application.StartupPath, "Textures", "VBS2", "Thumbs for TW", "DefaultThumbnail.png"));
                    this.buttonNewThumbnail.Visible = this.buttonNewThumbnail.Enabled = true;
                }
            }
            else
            {
                this.pictureBoxThumbnail.Image = null;
                this.textBoxDescription.Text = "";
            }

            this.ValidateCurrentPage();
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            this.ValidateCurrentPage();
        }

        /// <summary>
        /// Browsing starts at the last saved model folder, or at the startup folder if none is
        /// stored.
        /// </summary>
        private void OnFindNewModelsClicked(object sender, EventArgs e)
        {
            string directory = "";
            string origDirectory = Application.StartupPath;

            if (Properties.Settings.Default.LastVBSModelPath != null && Properties.Settings.Default.LastVBSModelPath.Length > 0)
            {
                origDirectory = Properties.Settings.Default.LastVBSModelPath;
            }

            if (FileBrowser.OpenBrowseForDirectory(origDirectory, ref directory))
            {
                // Only the chosen folder itself is scanned, not its subfolders.
                string[] files = Directory.GetFiles(directory, "*.p3d", SearchOption.TopDirectoryOnly);

                for (int index = 0; index < files.Length; index++)
                {
                    string filePath = files[index];

                    // Only add certain models.
                    if (P3DHelper.CheckForBoneData(filePath) && !P3DHelper.CheckIfMLOD(filePath))
                    {
                        // The list shows names without their extension; CharacterPathName turns
                        // such a name back into a path through VBSModelHelper.
                        this.listBoxVbsCharacters.Items.Add(Path.GetFileNameWithoutExtension(filePath));
                    }
                }

                // The folder is recorded once in the settings. A null collection throws
                // NullReferenceException, which is caught to create the collection with this
                // folder.
                try
                {
                    if (!Properties.Settings.Default.VBSCharacterDirectories.Contains(directory))
                    {
                        Properties.Settings.Default.VBSCharacterDirectories.Add(directory);
                    }
                }
                catch (NullReferenceException)
                {
                    Properties.Settings.Default.VBSCharacterDirectories = new System.Collections.Specialized.StringCollection();
                    Properties.Settings.Default.VBSCharacterDirectories.Add(directory);
                }
            }
        }

        /// <summary>
        /// Shows the chosen image at once and copies it, overwriting, as preview_, the item text
        /// and the extension into people/userThumbs. The next search in UpdateVBSCharacterPreview
        /// then finds it: bia_soldier gives preview_bia_soldier.png, which contains both soldier
        /// and preview.
        /// </summary>
        private void OnNewThumbnailClicked(object sender, EventArgs e)
        {
            string path = "";
            string initialDir = Application.StartupPath;

            if (FileBrowser.OpenBrowseForThumbnailFile(initialDir, ref path))
            {
                string extension = Path.GetExtension(path);

                this.pictureBoxThumbnail.Image = Image.FromFile(path);
                string destination = Path.Combine(Application.StartupPath, "VBS2", "people", "userThumbs", "preview_" + this.listBoxVbsCharacters.SelectedItem.ToString() + extension);

                try
                {
                    File.Copy(path, destination, true);
                }
                catch
                {
                    // A failed copy only shows a message; the picture already shown stays in
                    // place.
                    MessageBox.Show("Unable to complete operation");
                }
            }
        }

        /// <summary>
        /// Wraps a plain character file so the list shows and sorts it by its Name.
        /// </summary>
        private class CharacterFileItem
        {
            private CharacterFile file;

            internal CharacterFileItem(CharacterFile file)
            {
                this.file = file;
            }

            public override string ToString()
            {
                return this.file.Name;
            }

            public CharacterFile File
            {
                get { return this.file; }
            }
        }

        /// <summary>
        /// Wraps a compiled character file with its full path from the asset manager; Finish
        /// extracts the file, and CharacterPathName makes the path relative.
        /// </summary>
        private class CompiledCharacterFileItem
        {
            private CompiledCharacterFile compiledFile;
            private string pathName;

            internal CompiledCharacterFileItem(CompiledCharacterFile compiledFile, string pathName)
            {
                this.compiledFile = compiledFile;
                this.pathName = pathName;
            }

            public override string ToString()
            {
                return this.compiledFile.Name;
            }

            public CompiledCharacterFile File
            {
                get { return this.compiledFile; }
            }

            public string PathName
            {
                get { return this.pathName; }
            }
        }

        /// <summary>
        /// Disposes the designer container, if there is one, before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.groupBoxThumbnail = new Dratavex.Theme.GroupBox();
            this.buttonNewThumbnail = new System.Windows.Forms.Button();
            this.pictureBoxThumbnail = new System.Windows.Forms.PictureBox();
            this.groupBoxDescription = new Dratavex.Theme.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.buttonFinish = new Dratavex.Theme.Button();
            this.buttonBack = new Dratavex.Theme.Button();
            this.buttonNext = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.page2 = new Dratavex.Theme.Panel();
            this.textBoxDisplayName = new Dratavex.Theme.TextBox();
            this.labelDisplayName = new Dratavex.Theme.Label();
            this.labelPage1Warning = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.labelName = new Dratavex.Theme.Label();
            this.page1 = new Dratavex.Theme.Panel();
            this.groupBoxModels = new Dratavex.Theme.GroupBox();
            this.tabControlCharacters = new Dratavex.Theme.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.listBoxCharacters = new System.Windows.Forms.ListBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.listBoxVbsCharacters = new System.Windows.Forms.ListBox();
            this.buttonFindNewModels = new System.Windows.Forms.Button();
            this.labelSubHeading = new System.Windows.Forms.Label();
            this.labelHeading = new System.Windows.Forms.Label();
            this.pictureBoxHeading = new System.Windows.Forms.PictureBox();
            this.page3 = new Dratavex.Theme.Panel();
            this.labelMetres = new Dratavex.Theme.Label();
            this.labelInteractionDistance = new Dratavex.Theme.Label();
            this.numericTextBoxInteractionDistance = new Dratavex.Forms.DratavexNumericTextBox();
            this.labelPage3Warning = new Dratavex.Theme.Label();
            this.labelRadarDisplay = new Dratavex.Theme.Label();
            this.comboBoxRadarDisplay = new System.Windows.Forms.ComboBox();
            this.checkBoxVisible = new Dratavex.Theme.CheckBox();
            this.checkBoxCollidable = new Dratavex.Theme.CheckBox();
            this.groupBoxThumbnail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).BeginInit();
            this.groupBoxDescription.SuspendLayout();
            this.page2.SuspendLayout();
            this.page1.SuspendLayout();
            this.groupBoxModels.SuspendLayout();
            this.tabControlCharacters.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).BeginInit();
            this.page3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxThumbnail
            // 
            this.groupBoxThumbnail.Controls.Add(this.buttonNewThumbnail);
            this.groupBoxThumbnail.Controls.Add(this.pictureBoxThumbnail);
            this.groupBoxThumbnail.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxThumbnail.Location = new System.Drawing.Point(287, 15);
            this.groupBoxThumbnail.Name = "groupBoxThumbnail";
            this.groupBoxThumbnail.Size = new System.Drawing.Size(332, 266);
            this.groupBoxThumbnail.TabIndex = 2;
            this.groupBoxThumbnail.TabStop = false;
            this.groupBoxThumbnail.Text = "Thumbnail";
            // 
            // buttonNewThumbnail
            // 
            this.buttonNewThumbnail.Enabled = false;
            this.buttonNewThumbnail.ForeColor = System.Drawing.Color.Black;
            this.buttonNewThumbnail.Location = new System.Drawing.Point(226, 235);
            this.buttonNewThumbnail.Name = "buttonNewThumbnail";
            this.buttonNewThumbnail.Size = new System.Drawing.Size(99, 23);
            this.buttonNewThumbnail.TabIndex = 1;
            this.buttonNewThumbnail.Text = "New thumbnail...";
            this.buttonNewThumbnail.UseVisualStyleBackColor = true;
            this.buttonNewThumbnail.Click += new System.EventHandler(this.OnNewThumbnailClicked);
            // 
            // pictureBoxThumbnail
            // 
            this.pictureBoxThumbnail.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxThumbnail.Name = "pictureBoxThumbnail";
            this.pictureBoxThumbnail.Size = new System.Drawing.Size(320, 240);
            this.pictureBoxThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxThumbnail.TabIndex = 0;
            this.pictureBoxThumbnail.TabStop = false;
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxDescription.Location = new System.Drawing.Point(287, 287);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(332, 134);
            this.groupBoxDescription.TabIndex = 1;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(6, 19);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new System.Drawing.Size(320, 109);
            this.textBoxDescription.TabIndex = 103;
            this.textBoxDescription.TabStop = false;
            // 
            // buttonFinish
            // 
            this.buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFinish.Location = new System.Drawing.Point(484, 531);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 4;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBack.Location = new System.Drawing.Point(322, 531);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonNext.Location = new System.Drawing.Point(403, 531);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 3;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(565, 531);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // page2
            // 
            this.page2.Controls.Add(this.textBoxDisplayName);
            this.page2.Controls.Add(this.labelDisplayName);
            this.page2.Controls.Add(this.labelPage1Warning);
            this.page2.Controls.Add(this.textBoxName);
            this.page2.Controls.Add(this.labelName);
            this.page2.Location = new System.Drawing.Point(12, 83);
            this.page2.Name = "page2";
            this.page2.Size = new System.Drawing.Size(628, 431);
            this.page2.TabIndex = 0;
            // 
            // textBoxDisplayName
            // 
            this.textBoxDisplayName.Location = new System.Drawing.Point(90, 41);
            this.textBoxDisplayName.MaxLength = 100;
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.Size = new System.Drawing.Size(523, 20);
            this.textBoxDisplayName.TabIndex = 1;
            // 
            // labelDisplayName
            // 
            this.labelDisplayName.AutoSize = true;
            this.labelDisplayName.ForeColor = System.Drawing.Color.Ivory;
            this.labelDisplayName.Location = new System.Drawing.Point(9, 44);
            this.labelDisplayName.Name = "labelDisplayName";
            this.labelDisplayName.Size = new System.Drawing.Size(75, 13);
            this.labelDisplayName.TabIndex = 1017;
            this.labelDisplayName.Text = "Display Name:";
            // 
            // labelPage1Warning
            // 
            this.labelPage1Warning.AutoSize = true;
            this.labelPage1Warning.ForeColor = System.Drawing.Color.Ivory;
            this.labelPage1Warning.Location = new System.Drawing.Point(87, 73);
            this.labelPage1Warning.Name = "labelPage1Warning";
            this.labelPage1Warning.Size = new System.Drawing.Size(120, 13);
            this.labelPage1Warning.TabIndex = 1015;
            this.labelPage1Warning.Text = "warning text will go here";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(90, 15);
            this.textBoxName.MaxLength = 128;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(523, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.ForeColor = System.Drawing.Color.Ivory;
            this.labelName.Location = new System.Drawing.Point(9, 18);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 1010;
            this.labelName.Text = "Name:";
            // 
            // page1
            // 
            this.page1.Controls.Add(this.groupBoxThumbnail);
            this.page1.Controls.Add(this.groupBoxDescription);
            this.page1.Controls.Add(this.groupBoxModels);
            this.page1.Location = new System.Drawing.Point(12, 80);
            this.page1.Name = "page1";
            this.page1.Size = new System.Drawing.Size(628, 431);
            this.page1.TabIndex = 0;
            // 
            // groupBoxModels
            // 
            this.groupBoxModels.Controls.Add(this.tabControlCharacters);
            this.groupBoxModels.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxModels.Location = new System.Drawing.Point(12, 15);
            this.groupBoxModels.Name = "groupBoxModels";
            this.groupBoxModels.Size = new System.Drawing.Size(269, 406);
            this.groupBoxModels.TabIndex = 0;
            this.groupBoxModels.TabStop = false;
            this.groupBoxModels.Text = "Available character models";
            // 
            // tabControlCharacters
            // 
            this.tabControlCharacters.Controls.Add(this.tabPage2);
            this.tabControlCharacters.Controls.Add(this.tabPage1);
            this.tabControlCharacters.Location = new System.Drawing.Point(7, 20);
            this.tabControlCharacters.Name = "tabControlCharacters";
            this.tabControlCharacters.SelectedIndex = 0;
            this.tabControlCharacters.Size = new System.Drawing.Size(256, 380);
            this.tabControlCharacters.TabIndex = 1;
            this.tabControlCharacters.SelectedIndexChanged += new System.EventHandler(this.tabControlCharacters_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listBoxCharacters);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(248, 354);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "TW";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // listBoxCharacters
            // 
            this.listBoxCharacters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxCharacters.FormattingEnabled = true;
            this.listBoxCharacters.Location = new System.Drawing.Point(0, 0);
            this.listBoxCharacters.Name = "listBoxCharacters";
            this.listBoxCharacters.Size = new System.Drawing.Size(248, 351);
            this.listBoxCharacters.TabIndex = 0;
            this.listBoxCharacters.SelectedIndexChanged += new System.EventHandler(this.listBoxCharacters_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.buttonFindNewModels);
            this.tabPage2.Controls.Add(this.listBoxVbsCharacters);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(248, 354);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "VBS";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // listBoxVbsCharacters
            // 
            this.listBoxVbsCharacters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxVbsCharacters.FormattingEnabled = true;
            this.listBoxVbsCharacters.Location = new System.Drawing.Point(0, 0);
            this.listBoxVbsCharacters.Name = "listBoxVbsCharacters";
            this.listBoxVbsCharacters.Size = new System.Drawing.Size(248, 338);
            this.listBoxVbsCharacters.TabIndex = 0;
            this.listBoxVbsCharacters.SelectedIndexChanged += new System.EventHandler(this.listBoxVbsCharacters_SelectedIndexChanged);
            // 
            // buttonFindNewModels
            // 
            this.buttonFindNewModels.ForeColor = System.Drawing.Color.Black;
            this.buttonFindNewModels.Location = new System.Drawing.Point(-4, 335);
            this.buttonFindNewModels.Name = "buttonFindNewModels";
            this.buttonFindNewModels.Size = new System.Drawing.Size(269, 23);
            this.buttonFindNewModels.TabIndex = 2;
            this.buttonFindNewModels.Text = "Find new models...";
            this.buttonFindNewModels.UseVisualStyleBackColor = true;
            this.buttonFindNewModels.Visible = false;
            this.buttonFindNewModels.Click += new System.EventHandler(this.OnFindNewModelsClicked);
            // 
            // labelSubHeading
            // 
            this.labelSubHeading.AutoSize = true;
            this.labelSubHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelSubHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSubHeading.Location = new System.Drawing.Point(28, 49);
            this.labelSubHeading.Name = "labelSubHeading";
            this.labelSubHeading.Size = new System.Drawing.Size(90, 13);
            this.labelSubHeading.TabIndex = 1013;
            this.labelSubHeading.Text = "pageSubHeading";
            // 
            // labelHeading
            // 
            this.labelHeading.AutoSize = true;
            this.labelHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.labelHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelHeading.Location = new System.Drawing.Point(17, 21);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(105, 18);
            this.labelHeading.TabIndex = 1012;
            this.labelHeading.Text = "pageHeading";
            // 
            // pictureBoxHeading
            // 
            this.pictureBoxHeading.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxHeading.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxHeading.Name = "pictureBoxHeading";
            this.pictureBoxHeading.Size = new System.Drawing.Size(746, 65);
            this.pictureBoxHeading.TabIndex = 1011;
            this.pictureBoxHeading.TabStop = false;
            // 
            // page3
            // 
            this.page3.Controls.Add(this.labelMetres);
            this.page3.Controls.Add(this.labelInteractionDistance);
            this.page3.Controls.Add(this.numericTextBoxInteractionDistance);
            this.page3.Controls.Add(this.labelPage3Warning);
            this.page3.Controls.Add(this.labelRadarDisplay);
            this.page3.Controls.Add(this.comboBoxRadarDisplay);
            this.page3.Controls.Add(this.checkBoxVisible);
            this.page3.Controls.Add(this.checkBoxCollidable);
            this.page3.Location = new System.Drawing.Point(12, 83);
            this.page3.Name = "page3";
            this.page3.Size = new System.Drawing.Size(628, 431);
            this.page3.TabIndex = 1029;
            // 
            // labelMetres
            // 
            this.labelMetres.AutoSize = true;
            this.labelMetres.Location = new System.Drawing.Point(284, 76);
            this.labelMetres.Name = "labelMetres";
            this.labelMetres.Size = new System.Drawing.Size(38, 13);
            this.labelMetres.TabIndex = 1036;
            this.labelMetres.Text = "metres";
            // 
            // labelInteractionDistance
            // 
            this.labelInteractionDistance.AutoSize = true;
            this.labelInteractionDistance.Location = new System.Drawing.Point(9, 76);
            this.labelInteractionDistance.Name = "labelInteractionDistance";
            this.labelInteractionDistance.Size = new System.Drawing.Size(105, 13);
            this.labelInteractionDistance.TabIndex = 1035;
            this.labelInteractionDistance.Text = "Interaction Distance:";
            // 
            // numericTextBoxInteractionDistance
            // 
            this.numericTextBoxInteractionDistance.AllowDecimal = true;
            this.numericTextBoxInteractionDistance.Location = new System.Drawing.Point(120, 73);
            this.numericTextBoxInteractionDistance.MaxValue = 3.402823E+38F;
            this.numericTextBoxInteractionDistance.MinValue = 0F;
            this.numericTextBoxInteractionDistance.Name = "numericTextBoxInteractionDistance";
            this.numericTextBoxInteractionDistance.NumericValue = 0F;
            this.numericTextBoxInteractionDistance.Size = new System.Drawing.Size(161, 20);
            this.numericTextBoxInteractionDistance.TabIndex = 1034;
            this.numericTextBoxInteractionDistance.Text = "0";
            this.numericTextBoxInteractionDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelPage3Warning
            // 
            this.labelPage3Warning.AutoSize = true;
            this.labelPage3Warning.Location = new System.Drawing.Point(87, 141);
            this.labelPage3Warning.Name = "labelPage3Warning";
            this.labelPage3Warning.Size = new System.Drawing.Size(120, 13);
            this.labelPage3Warning.TabIndex = 1033;
            this.labelPage3Warning.Text = "warning text will go here";
            // 
            // labelRadarDisplay
            // 
            this.labelRadarDisplay.AutoSize = true;
            this.labelRadarDisplay.Location = new System.Drawing.Point(9, 109);
            this.labelRadarDisplay.Name = "labelRadarDisplay";
            this.labelRadarDisplay.Size = new System.Drawing.Size(76, 13);
            this.labelRadarDisplay.TabIndex = 1032;
            this.labelRadarDisplay.Text = "Radar Display:";
            // 
            // comboBoxRadarDisplay
            // 
            this.comboBoxRadarDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRadarDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxRadarDisplay.FormattingEnabled = true;
            this.comboBoxRadarDisplay.Location = new System.Drawing.Point(120, 106);
            this.comboBoxRadarDisplay.Name = "comboBoxRadarDisplay";
            this.comboBoxRadarDisplay.Size = new System.Drawing.Size(161, 21);
            this.comboBoxRadarDisplay.TabIndex = 1031;
            // 
            // checkBoxVisible
            // 
            this.checkBoxVisible.AllowDrop = true;
            this.checkBoxVisible.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxVisible.Checked = true;
            this.checkBoxVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxVisible.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.checkBoxVisible.Location = new System.Drawing.Point(8, 43);
            this.checkBoxVisible.Name = "checkBoxVisible";
            this.checkBoxVisible.Size = new System.Drawing.Size(127, 24);
            this.checkBoxVisible.TabIndex = 1030;
            this.checkBoxVisible.Text = "Is Visible:";
            this.checkBoxVisible.UseVisualStyleBackColor = false;
            // 
            // checkBoxCollidable
            // 
            this.checkBoxCollidable.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxCollidable.Checked = true;
            this.checkBoxCollidable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCollidable.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.checkBoxCollidable.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.checkBoxCollidable.Location = new System.Drawing.Point(8, 13);
            this.checkBoxCollidable.Name = "checkBoxCollidable";
            this.checkBoxCollidable.Size = new System.Drawing.Size(127, 24);
            this.checkBoxCollidable.TabIndex = 1029;
            this.checkBoxCollidable.Text = "Is Collidable:";
            this.checkBoxCollidable.UseVisualStyleBackColor = false;
            // 
            // NewNPCWizardForm
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(655, 567);
            this.Controls.Add(this.labelSubHeading);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.pictureBoxHeading);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.page1);
            this.Controls.Add(this.page3);
            this.Controls.Add(this.page2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewNPCWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Character Wizard";
            this.Load += new System.EventHandler(this.NewNPCWizardForm_Load_1);
            this.groupBoxThumbnail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).EndInit();
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.page2.ResumeLayout(false);
            this.page2.PerformLayout();
            this.page1.ResumeLayout(false);
            this.groupBoxModels.ResumeLayout(false);
            this.tabControlCharacters.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).EndInit();
            this.page3.ResumeLayout(false);
            this.page3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Dratavex.Theme.GroupBox groupBoxThumbnail;
        private Dratavex.Theme.GroupBox groupBoxDescription;
        private Dratavex.Theme.GroupBox groupBoxModels;
        private System.Windows.Forms.PictureBox pictureBoxHeading;
        private System.Windows.Forms.PictureBox pictureBoxThumbnail;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.ListBox listBoxCharacters;
        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.Label labelSubHeading;
        /// <summary>
        /// Holds tabPage2 at index 0 and tabPage1 at index 1 until SetupPage1 removes tabPage2.
        /// </summary>
        private Dratavex.Theme.TabControl tabControlCharacters;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListBox listBoxVbsCharacters;
        private Dratavex.Theme.Panel page1;
        private Dratavex.Theme.Panel page2;
        /// <summary>
        /// Although it is named for page 1, it sits on page2 and shows the entity-name errors from
        /// ValidatePage2.
        /// </summary>
        private Dratavex.Theme.Label labelPage1Warning;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.Button buttonNext;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonFinish;
        private System.Windows.Forms.Button buttonNewThumbnail;
        /// <summary>
        /// Hidden by the designer, and it sits on a tab that SetupPage1 removes.
        /// </summary>
        private System.Windows.Forms.Button buttonFindNewModels;
        private Dratavex.Theme.TextBox textBoxDisplayName;
        private Dratavex.Theme.Label labelDisplayName;
        private Dratavex.Theme.Panel page3;
        private Dratavex.Theme.Label labelPage3Warning;
        private Dratavex.Theme.Label labelRadarDisplay;
        private System.Windows.Forms.ComboBox comboBoxRadarDisplay;
        private Dratavex.Theme.CheckBox checkBoxVisible;
        private Dratavex.Theme.CheckBox checkBoxCollidable;
        private Dratavex.Theme.Label labelInteractionDistance;
        /// <summary>
        /// Shows metres, limited by the designer to zero or more, with decimals allowed.
        /// </summary>
        private DratavexNumericTextBox numericTextBoxInteractionDistance;
        private Dratavex.Theme.Label labelMetres;
        private Dratavex.Theme.Button buttonBack;
    }
}
