/*
 * Runs a three-step wizard that collects a new scene's file name and folder, an environment and a
 * player character, and exposes the choices through NewFilePath, NewFileName, EnvironmentPathName
 * and CharacterPathName once the dialog closes with OK. The Load handler registers the three
 * pages, fills the lists from AssetManager and shows page 0. Every input change, list selection
 * and page move ends in ValidateCurrentPage, which recomputes currentPageValid for the visible
 * page and then enables Back, Next and Finish. Each list has a VBS tab and a TW tab, and the two
 * selectedVbs flags record which one the last preview update came from; the path properties and
 * page validation read those flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.IO;
using System.IO;
using System.Collections.Specialized;
using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.Theme;

namespace JalleNix
{
    public partial class NewSceneWizardForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Wizard pages in display order; a page's position in this list is the index that
        /// currentPage and ValidateCurrentPage use.
        /// </summary>
        private List<PageData> pages = new List<PageData>();
        /// <summary>
        /// Zero-based index into pages of the panel currently shown.
        /// </summary>
        private int currentPage = 0;
        /// <summary>
        /// Result of the last validation of the current page; ValidateButtons reads it to decide
        /// whether Next or Finish may be pressed.
        /// </summary>
        private bool currentPageValid = false;

        /// <summary>
        /// Base of the suggested scene name; SetupPage1 appends a counter to it.
        /// </summary>
        private static string defaultFileName = "NewScene";
        /// <summary>
        /// Scene file extension without the dot; NewFilePath, the MaxLength formula and
        /// ValidatePage1 all add the dot themselves.
        /// </summary>
        private static string extension = "scene";

        /// <summary>
        /// Folder supplied by the caller, copied into the location box by SetupPage1.
        /// </summary>
        private string initialLocation;

        /// <summary>
        /// True when the last environment preview came from the VBS list, false when it came from
        /// the TW list; set only by the two environment preview methods.
        /// </summary>
        private bool selectedVbsEnvironmentAsset = false;
        /// <summary>
        /// Same switch for the character lists, set only by the two character preview methods.
        /// </summary>
        private bool selectedVbsCharacterAsset = false;
       
        /// <summary>
        /// Wraps a source environment file so the ListBox shows and sorts it by its Name, while the
        /// file itself stays reachable through File.
        /// </summary>
        private class EnvironmentFileItem
        {
            private EnvironmentFile file;

            internal EnvironmentFileItem(EnvironmentFile file)
            {
                this.file = file;
            }

            public override string ToString()
            {
                return file.Name;
            }

            public EnvironmentFile File
            {
                get { return file; }
            }
        }

        private partial class CompiledEnvironmentFileItem
        {
            /// <summary>
            /// Compiled environment plus the path name that AssetManager stores for its asset GUID;
            /// EnvironmentPathName uses that path for compiled entries instead of a file path.
            /// </summary>
            private CompiledEnvironmentFile compiledFile;
            private string pathName;

            internal CompiledEnvironmentFileItem(CompiledEnvironmentFile compiledFile, string pathName)
            {
                this.compiledFile = compiledFile;
                this.pathName = pathName;
            }

            public override string ToString()
            {
                return compiledFile.Name;
            }

            public CompiledEnvironmentFile File
            {
                get { return compiledFile; }
            }

            public string PathName
            {
                get { return pathName; }
            }
        }

        /// <summary>
        /// Wraps a source character file so the ListBox shows and sorts it by its Name.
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
                return file.Name;
            }

            public CharacterFile File
            {
                get { return file; }
            }

        }

        private partial class CompiledCharacterFileItem
        {
            /// <summary>
            /// Compiled character plus the path name that AssetManager stores for its asset GUID,
            /// used by CharacterPathName.
            /// </summary>
            private CompiledCharacterFile compiledFile;
            private string pathName;

            internal CompiledCharacterFileItem(CompiledCharacterFile compiledFile, string pathName)
            {
                this.compiledFile = compiledFile;
                this.pathName = pathName;
            }

            public override string ToString()
            {
                return compiledFile.Name;
            }

            public CompiledCharacterFile File
            {
                get { return compiledFile; }
            }

            public string PathName
            {
                get { return pathName; }
            }
        }

        /// <summary>
        /// Stores the starting folder only; the pages are built and filled later in the Load
        /// handler.
        /// </summary>
        public NewSceneWizardForm(string initialLocation)
        {
            InitializeComponent();
            this.initialLocation = initialLocation;
        }

        public string NewFilePath
        {
            // Combines the folder and name boxes with the extension, e.g. "C:\Scenes" and "Intro"
            // give "C:\Scenes\Intro.scene".
            get { return Path.Combine(textBoxLocation.Text, textBoxName.Text + "." + extension); } 
        }

        public string NewFileName
        {
            get { return textBoxName.Text; }
        }

        /// <summary>
        /// Returns the selected environment's path converted to be relative to
        /// Application.StartupPath. The VBS flag is checked first, so a VBS terrain wins over
        /// whatever is still selected in the TW list; for TW entries compiled items give their
        /// asset path name and source items their FilePath.
        /// </summary>
        public string EnvironmentPathName
        {
            get
            {
                string temp = "";
                string convertedPath = "";

                if (selectedVbsEnvironmentAsset)
                {
                    TerrainHelper.TerrainRef terr = (TerrainHelper.TerrainRef)listBoxVbsEnvironments.SelectedItem;

                    temp = terr.ConfigFilePath;
                }
                else if (listBoxEnvironments.SelectedItem is CompiledEnvironmentFileItem)
                {
                    CompiledEnvironmentFileItem item = (CompiledEnvironmentFileItem)listBoxEnvironments.SelectedItem;
                    temp = item.PathName;
                }
                else if (listBoxEnvironments.SelectedItem is EnvironmentFileItem)
                {
                    EnvironmentFileItem item = (EnvironmentFileItem)listBoxEnvironments.SelectedItem;
                    temp = item.File.FilePath;
                }

                // The relative form is returned through the ref argument, which is why
                // convertedPath starts out as an empty string.
                RelativePath.GetPathRelativeToRoot(temp, Application.StartupPath, ref convertedPath);

                return convertedPath;
            }
        }

        /// <summary>
        /// Returns the selected character's path. TW entries are converted to a path relative to
        /// Application.StartupPath, while a VBS model returns the absolute path from VBSModelHelper
        /// straight away and skips that conversion.
        /// </summary>
        public string CharacterPathName
        {
            get 
            {
                string temp = "";
                string convertedPath = "";

                if (selectedVbsCharacterAsset)
                {
                    return VBSModelHelper.GetAbsoluteP3DCharacterFilePath(listBoxVbsCharacters.SelectedItem.ToString());
                }
                else if (listBoxCharacters.SelectedItem is CharacterFileItem)
                {
                    CharacterFileItem item = (CharacterFileItem)listBoxCharacters.SelectedItem;
                    temp = item.File.FilePath;
                }
                else if (listBoxCharacters.SelectedItem is CompiledCharacterFileItem)
                {
                    CompiledCharacterFileItem item = (CompiledCharacterFileItem)listBoxCharacters.SelectedItem;
                    temp = item.PathName;
                }

                RelativePath.GetPathRelativeToRoot(temp, Application.StartupPath, ref convertedPath);

                return convertedPath;
            }
        }

        private void NewSceneWizardForm_Load(object sender, EventArgs e)
        {
            // Reassigns the header and footer images that the designer also sets.
            panelHeader.BackgroundImage = Properties.Resources.DialogBanner;
            panelFooter.BackgroundImage = Properties.Resources.DialogFooter;

            // Pages must be registered before the setup calls, because setting the text boxes
            // there fires TextChanged, which validates page 0 and reads pages.Count in
            // ValidateButtons.
            pages.Add(new PageData(page1, "Scene File Location", "Set the name of the new scene and its location on disk"));
            pages.Add(new PageData(page2, "Select Environment", "Select the environment to use for this scene from the list below"));
            pages.Add(new PageData(page3, "Select Player", "Select the player to use for this scene from the list below"));

            // Fills all three pages up front, so moving back and forth never reloads the asset
            // lists or loses a selection.
            SetupPage1();
            SetupPage2();
            SetupPage3();
            ShowCurrentPage();
            ValidateCurrentPage();
        }

        /// <summary>
        /// Fills the location box and suggests the first free name, counting up from 1: if
        /// NewScene1.scene and NewScene2.scene already exist in the folder, the loop stops at
        /// NewScene3.
        /// </summary>
        private void SetupPage1()
        {
            // Assigning Text fires textBoxLocation_TextChanged, which recomputes MaxLength and
            // validates the page.
            textBoxLocation.Text = initialLocation;

            UInt32 count = 1;
            string newName = defaultFileName + count.ToString();
            textBoxName.Text = newName;
            string fileName = Path.Combine(textBoxLocation.Text, textBoxName.Text + "." + extension);

            // Caps the name so that folder, separator, name, dot and extension fit in 259
            // characters; the 2 is the separator and the dot. For "C:\Scenes" (9 characters) and
            // "scene" (5) the cap is 259 - 9 - 5 - 2 = 243.
            textBoxName.MaxLength = 259 - textBoxLocation.Text.Length - extension.Length - 2;

            // Each new candidate is written to textBoxName, so every step of the loop also
            // triggers a page validation.
            while (File.Exists(fileName))
            {
                count++;
                newName = defaultFileName + count.ToString();
                textBoxName.Text = newName;
                fileName = Path.Combine(textBoxLocation.Text, textBoxName.Text + "." + extension);
            }
        }

        /// <summary>
        /// Lists compiled environments, then source environments, in one TW list. The compiled
        /// entry's path name is looked up by its AssetGuid.
        /// </summary>
        private void SetupPage2()
        {
            listBoxEnvironments.Items.Clear();

            string name;

            foreach (CompiledEnvironmentFile temp in AssetManager.Instance.CompiledEnvironmentFiles)
            {
                name = AssetManager.Instance.CompiledAssetPathNames[temp.AssetGuid];
                CompiledEnvironmentFileItem item = new CompiledEnvironmentFileItem(temp, name);

                listBoxEnvironments.Items.Add(item);
            }

            foreach (EnvironmentFile temp in AssetManager.Instance.EnvironmentFiles)
            {
                listBoxEnvironments.Items.Add(new EnvironmentFileItem(temp));
            }

            // Sorting is turned on after the items are added, so compiled and source entries are
            // mixed and ordered by their ToString text, which is the file Name.
            listBoxEnvironments.Sorted = true;

            // The designer adds the VBS tab first, so index 1 selects the TW tab before the VBS
            // tab is removed from the control.
            tabControlEnvironments.SelectedIndex = 1;
            tabControlEnvironments.TabPages.Remove(tabPageVBSEnvironments);
        }


        /// <summary>
        /// Same filling as SetupPage2 for characters: compiled entries with their asset path names
        /// first, then source character files, then sorted by name and left with only the TW tab.
        /// </summary>
        private void SetupPage3()
        {
            listBoxCharacters.Items.Clear();

            string name;
            foreach (CompiledCharacterFile temp in AssetManager.Instance.CompiledCharacterFiles)
            {
                name = AssetManager.Instance.CompiledAssetPathNames[temp.AssetGuid];
                CompiledCharacterFileItem item = new CompiledCharacterFileItem(temp, name);
                listBoxCharacters.Items.Add(item);
            }

            foreach (CharacterFile temp in AssetManager.Instance.CharacterFiles)
            {
                CharacterFileItem item = new CharacterFileItem(temp);
                listBoxCharacters.Items.Add(item);
            }

            listBoxCharacters.Sorted = true;

            tabControlCharacters.SelectedIndex = 1;
            tabControlCharacters.TabPages.Remove(tabPageVBSCharacters);
        }

        /// <summary>
        /// Dispatches on currentPage to the check for that page and then refreshes the buttons; an
        /// index outside 0 to 2 throws, so a fourth entry in pages needs its own branch here.
        /// </summary>
        private void ValidateCurrentPage()
        {
            if ( currentPage == 0 )
            {
                ValidatePage1();
            }
            else if (currentPage == 1)
            {
                ValidatePage2();
            }
            else if (currentPage == 2)
            {
                ValidatePage3();
            }
            else
            {
                throw new ApplicationException("Unregistered page");
            }

            ValidateButtons();
        }

        /// <summary>
        /// Starts valid and lets each failing check clear currentPageValid; no later check sets it
        /// back to true. The early length checks do not return, so a later failing check overwrites
        /// their message, but the page stays invalid either way.
        /// </summary>
        private void ValidatePage1()
        { 
            labelWarning.Text = "";
            currentPageValid = true;
            if (textBoxName.Text.Length == 0)
            {
                labelWarning.Text = "Enter a valid file name";
                currentPageValid = false;
            }
            else if (textBoxName.Text.Length > 64)
            {
                labelWarning.Text = "File name too long. Please shorten";
                currentPageValid = false;
            }
            else if ((textBoxName.Text.Length + textBoxLocation.Text.Length) > 240)
            {
                labelWarning.Text = "Resulting path plus file name too long. Please shorten";
                currentPageValid = false;
            }

            // Joins folder, separator, name and extension for the path checks below, e.g.
            // "C:\Scenes" and "Intro" give "C:\Scenes\Intro.scene".
            string[] components = new string[5];
            components[0] = textBoxLocation.Text;
            components[1] = Path.DirectorySeparatorChar.ToString();
            components[2] = textBoxName.Text;
            components[3] = ".";
            components[4] = extension;

            string path1 = string.Concat(components);

            // From here each failing check returns at once, so the warning shows the first of
            // these problems.
            if (StringValidator.StringContainsNonAlphaNumericChars(textBoxName.Text))
            {
                labelWarning.Text = "Scene name must only contain alpha numeric characters";
                currentPageValid = false;
                return;
            }

            if (!Dratavex.Utils.FileName.PathNameIsValid(path1))
            {
                labelWarning.Text = "File path contains invalid characters or is not a valid path name";
                currentPageValid = false;
                return;
            }

            if( textBoxLocation.Text.Length == 0 )
            {
                labelWarning.Text = "Valid location not specified";
                currentPageValid = false;
                return;
            }

            // Compares the roots of the scene folder and of the current journey file, lower-cased,
            // so "D:\Scenes" with a journey on "C:\" fails as "d:\" against "c:\".
            string path = System.IO.Path.GetPathRoot(textBoxLocation.Text).ToLower();
            string name = System.IO.Path.GetPathRoot(MainForm.CurrentJourneyFile.PathName).ToLower();
            if (path != name)
            {
                labelWarning.Text = string.Format("Scene location drive ({0}) must be the same as the journey location drive ({1})", path, name);
                currentPageValid = false;
                return;
            }

            if (!Dratavex.Utils.FileName.PathNameIsValid(textBoxLocation.Text))
            {
                labelWarning.Text = "Path name contains invalid characters";
                currentPageValid = false;
            }
            else if (!StringValidator.StringContainsAtLeastOneLetter(textBoxName.Text))
            {
                labelWarning.Text = "Name must contain at least one letter";
                currentPageValid = false;
            }
            else if (textBoxLocation.Text.Length == 0)
            {
                labelWarning.Text = "Location must be a valid absolute directory path";
                currentPageValid = false;
            }
            else if (!System.IO.Path.IsPathRooted(path1))
            {
                labelWarning.Text = "Location must be a valid absolute directory path";
                currentPageValid = false;
            }
            else if (File.Exists(path1))
            {
                labelWarning.Text = "File exists at specified location";
                currentPageValid = false;
            }
            else
            {
                // Scene names already in the journey are compared case-insensitively, so "Intro"
                // clashes with an existing "intro".
                foreach (SceneInfo temp in MainForm.CurrentJourneyFile.SceneFileInfo)
                {
                    if (temp.SceneName.ToLower() == textBoxName.Text.ToLower() )
                    {
                        labelWarning.Text = "Scene with same name already exists in current journey";
                        currentPageValid = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Valid as soon as the list that last drove the preview has a selection; which list is
        /// checked follows selectedVbsEnvironmentAsset.
        /// </summary>
        private void ValidatePage2()
        {
            if (selectedVbsEnvironmentAsset)
            {
                currentPageValid = !(listBoxVbsEnvironments.SelectedIndex == -1);
                return;
            }

            currentPageValid = !(listBoxEnvironments.SelectedIndex == -1);
        }

        /// <summary>
        /// Same rule as ValidatePage2, reading selectedVbsCharacterAsset to choose between the VBS
        /// and TW character lists.
        /// </summary>
        private void ValidatePage3()
        {
            if (selectedVbsCharacterAsset)
            {
                currentPageValid = !(listBoxVbsCharacters.SelectedIndex == -1);
                return;
            }

            currentPageValid = !(listBoxCharacters.SelectedIndex == -1);
        }

        /// <summary>
        /// Back depends only on position; Next and Finish also need a valid page. With three pages,
        /// a valid page index 2 enables Finish and disables Next, and a valid page index 1 does the
        /// reverse.
        /// </summary>
        private void ValidateButtons()
        {
            buttonBack.Enabled = (currentPage > 0);

            if( currentPageValid )
            {
                buttonNext.Enabled = (currentPage < pages.Count - 1);
                buttonFinish.Enabled = (currentPage == pages.Count - 1);
            }
            else
            {
                buttonNext.Enabled = false;
                buttonFinish.Enabled = false;
            }
        }

        /// <summary>
        /// All three panels sit at the same spot on the form, so only the visibility flag decides
        /// which page is seen; the header labels take the matching titles from PageData.
        /// </summary>
        private void ShowCurrentPage()
        {
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].panel.Visible = (i == currentPage);
            }

            labelSubHeading.Text = pages[currentPage].subHeading;
            labelHeading.Text = pages[currentPage].heading;
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Moving back needs no guard here because ValidateButtons disables Back on page 0.
            currentPage--;
            ShowCurrentPage();
            ValidateCurrentPage();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Validates the new page before showing it, so e.g. arriving on the environment page
            // with nothing selected leaves Next disabled.
            currentPage++;
            ValidateCurrentPage();
            ShowCurrentPage();
        }

        /// <summary>
        /// Creates the scene folder and any missing parents, then closes the modal dialog with OK;
        /// the caller reads the path properties afterwards.
        /// </summary>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            Directory.CreateDirectory(textBoxLocation.Text);

            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            ValidateCurrentPage();
        }

        private void textBoxLocation_TextChanged(object sender, EventArgs e)
        {
            // Recomputes the name cap as in SetupPage1 whenever the folder text changes, including
            // changes made by the Browse button.
            textBoxName.MaxLength = 259 - textBoxLocation.Text.Length - extension.Length - 2;
            ValidateCurrentPage();
        }

        /// <summary>
        /// Opens a folder picker at the current location and copies the chosen folder into the
        /// location box on OK, which in turn triggers validation; the dialog is disposed
        /// afterwards.
        /// </summary>
        private void buttonBrowseLocation_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();

            fd.SelectedPath = textBoxLocation.Text;

            while (fd.ShowDialog() == DialogResult.OK)
            {
                textBoxLocation.Text = fd.SelectedPath;
                break;
            }

            fd.Dispose();
        }

        private void listBoxEnvironments_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnvironmentPreview();
        }

        private void listBoxCharacters_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCharacterPreview();
        }

        private void listBoxVbsEnvironments_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVBSEnvironmentsPreview();
        }

        private void listBoxVbsCharacters_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVBSCharacterPreview();
        }

        /// <summary>
        /// Index 0 is treated as the VBS list and any other index as the TW list, matching the
        /// designer's order where the VBS tab is added first.
        /// </summary>
        private void tabControlCharacters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlCharacters.SelectedIndex != 0)
            {
                UpdateCharacterPreview();
            }
            else
            {
                UpdateVBSCharacterPreview();
            }
        }

        private void tabControlEnvironments_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlEnvironments.SelectedIndex != 0)
            {
                UpdateEnvironmentPreview();
            }
            else
            {
                UpdateVBSEnvironmentsPreview();
            }
        }

        /// <summary>
        /// Shows the thumbnail and description of the selected TW environment; source files decode
        /// their stored thumbnail bytes, compiled files supply a ready image. It always clears the
        /// VBS flag and hides the VBS thumbnail button, so later path and validation calls read the
        /// TW list.
        /// </summary>
        private void UpdateEnvironmentPreview()
        {
            if (listBoxEnvironments.SelectedIndex >= 0)
            {
                if (listBoxEnvironments.SelectedItem is EnvironmentFileItem)
                {
                    EnvironmentFileItem temp = (EnvironmentFileItem)listBoxEnvironments.SelectedItem;

                    // The stream stays open for as long as the image uses it.
                    MemoryStream memStream = new MemoryStream(temp.File.ThumbnailData);
                    {
                        pictureBoxThumbnail.Image = System.Drawing.Image.FromStream(memStream);
                    }

                    textBoxDescription.Text = temp.File.Description;
                }
                else if (listBoxEnvironments.SelectedItem is CompiledEnvironmentFileItem)
                {
                    CompiledEnvironmentFileItem temp = (CompiledEnvironmentFileItem)listBoxEnvironments.SelectedItem;

                    pictureBoxThumbnail.Image = temp.File.ThumbnailImage;
                    textBoxDescription.Text = temp.File.Description;
                }
            }
            else
            {
                pictureBoxThumbnail.Image = null;
                textBoxDescription.Text = "";
            }

            buttonNewEnviroThumbnail.Enabled = false;
            buttonNewEnviroThumbnail.Visible = false;
            selectedVbsEnvironmentAsset = false;

            ValidateCurrentPage();
        }

        /// <summary>
        /// Character counterpart of UpdateEnvironmentPreview: hides the VBS thumbnail button, shows
        /// the selected TW character's thumbnail and description, and clears the VBS character
        /// flag.
        /// </summary>
        private void UpdateCharacterPreview()
        {
            buttonNewNPCThumbnail.Enabled = false;
            buttonNewNPCThumbnail.Visible = false;

            if (listBoxCharacters.SelectedIndex >= 0)
            {
                if (listBoxCharacters.SelectedItem is CharacterFileItem)
                {
                    CharacterFileItem temp = (CharacterFileItem)listBoxCharacters.SelectedItem;

                    // The stream stays open for as long as the image uses it.
                    MemoryStream memStream = new MemoryStream(temp.File.ThumbnailData);
                    {
                        pictureBoxCharacterThumbnail.Image = System.Drawing.Image.FromStream(memStream);
                    }

                    textBoxCharacterDescription.Text = temp.File.Description;
                }
                else if (listBoxCharacters.SelectedItem is CompiledCharacterFileItem)
                {
                    CompiledCharacterFileItem temp = (CompiledCharacterFileItem)listBoxCharacters.SelectedItem;

                    pictureBoxCharacterThumbnail.Image = temp.File.ThumbnailImage;
                    textBoxCharacterDescription.Text = temp.File.Description; 
                }
            }
            else
            {
                pictureBoxCharacterThumbnail.Image = null;
                textBoxCharacterDescription.Text = "";
            }

            selectedVbsCharacterAsset = false;

            ValidateCurrentPage();
        }

        /// <summary>
        /// Marks the VBS environment list as the active choice and shows the default thumbnail from
        /// under the startup folder; the thumbnail button is shown so the user can replace it. An
        /// empty selection leaves the flag as it was and only clears the picture.
        /// </summary>
        private void UpdateVBSEnvironmentsPreview()
        {
            if (listBoxVbsEnvironments.SelectedIndex >= 0)
            {
                buttonNewEnviroThumbnail.Enabled = true;
                buttonNewEnviroThumbnail.Visible = true;
                selectedVbsEnvironmentAsset = true;

                pictureBoxThumbnail.Image = System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\Textures\\VBS2\\Thumbs for TW\\DefaultThumbnail.png");
            }
            else
            {
                pictureBoxThumbnail.Image = null;
            }

            textBoxDescription.Text = "";

            ValidateCurrentPage();
        }

        /// <summary>
        /// Looks for a preview image for the selected VBS character: the "bia_" prefix is stripped,
        /// then every png and jpg under StartupPath\VBS2\people\ is scanned, png files before jpg
        /// files, for a path containing both the stripped name and "preview" (case-sensitive).
        /// "bia_soldier" becomes "soldier" and matches "userThumbs\preview_bia_soldier.png", the
        /// name buttonNewNPCThumbnail_Click writes.
        /// </summary>
        private void UpdateVBSCharacterPreview()
        {
            if (listBoxVbsCharacters.SelectedIndex >= 0)
            {
                selectedVbsCharacterAsset = true;

                string vbsItemString = listBoxVbsCharacters.SelectedItem.ToString();
                vbsItemString = vbsItemString.Replace("bia_","");
                

                List<string> vbsFilePaths = new List<string>();
                vbsFilePaths.AddRange(Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\VBS2\\people\\", "*.png", SearchOption.AllDirectories));
                vbsFilePaths.AddRange(Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\VBS2\\people\\", "*.jpg", SearchOption.AllDirectories));

                bool previewFound = false;

                foreach (string str in vbsFilePaths)
                {
                    if (str.Contains(vbsItemString) && str.Contains("preview"))
                    {
                        pictureBoxCharacterThumbnail.Image = System.Drawing.Image.FromFile(str);
                        buttonNewNPCThumbnail.Enabled = buttonNewNPCThumbnail.Visible = false;
                        previewFound = true;
                        break;
                    }
                }

                // With no match the default thumbnail is shown and the New thumbnail button is
                // offered so the user can supply one.
                if (!previewFound)
                {
                    pictureBoxCharacterThumbnail.Image = System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\Textures\\VBS2\\Thumbs for TW\\DefaultThumbnail.png");
                    buttonNewNPCThumbnail.Enabled = buttonNewNPCThumbnail.Visible = true;

                }

            }
            else
            {
                pictureBoxCharacterThumbnail.Image = null;
            }

            textBoxCharacterDescription.Text = "";

            ValidateCurrentPage();
        }

        private void buttonNewNPCThumbnail_Click(object sender, EventArgs e)
        {
            string newPath, extension, copyLocation = "";
            string initialDirectory = System.Windows.Forms.Application.StartupPath;

            newPath = "";

            if (FileBrowser.OpenBrowseForThumbnailFile(initialDirectory, ref newPath))
            {
                extension = Path.GetExtension(newPath);
                pictureBoxCharacterThumbnail.Image = System.Drawing.Image.FromFile(newPath);

                copyLocation = System.Windows.Forms.Application.StartupPath + @"\VBS2\people\userThumbs\preview_" + listBoxVbsCharacters.SelectedItem.ToString() + extension;

                // Any failure while copying is reported with a message box; the picture box keeps
                // showing the chosen image either way.
                try
                {
                    File.Copy(newPath, copyLocation, true);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Unable to complete operation");
                }
            }
        }

        /// <summary>
        /// Copies a chosen terrain config into StartupPath\VBS2\Customer\Maps\ through
        /// TerrainHelper.CopyAndLoad and adds the loaded terrain to the VBS environment list; a
        /// null result adds nothing.
        /// </summary>
        private void buttonFindNewEnviro_Click(object sender, EventArgs e)
        {
            string initialDirectory, selectedFile, newPath;

            initialDirectory = System.Windows.Forms.Application.StartupPath;

            selectedFile = "";

            if (FileBrowser.OpenBrowseForTerrainConfigFile(initialDirectory, ref selectedFile))
            {
                newPath = System.Windows.Forms.Application.StartupPath + @"\VBS2\Customer\Maps\";

                TerrainHelper.TerrainRef copiedTerrain = TerrainHelper.CopyAndLoad(selectedFile, newPath, true);

                if (copiedTerrain == null)
                    return;

                // Removes every entry with the same Name before adding the new one. After RemoveAt
                // the index is stepped back so the item that slid into slot i is checked too: for
                // [A, B, B] and a copied B, both Bs go and the list ends as [A, B].
                int i = 0;
                while (i < listBoxVbsEnvironments.Items.Count)
                {
                    TerrainHelper.TerrainRef temp = (TerrainHelper.TerrainRef)listBoxVbsEnvironments.Items[i];

                    if (temp.Name == copiedTerrain.Name)
                    {
                        listBoxVbsEnvironments.Items.RemoveAt(i);
                        i--;
                    }

                    i++;
                }

                listBoxVbsEnvironments.Items.Add(copiedTerrain);
            }
        }

        /// <summary>
        /// Environment counterpart of buttonNewNPCThumbnail_Click: shows the chosen image and
        /// copies it, overwriting, to VBS2\objectThumbs\preview_ plus the selected terrain's text
        /// plus the file's extension.
        /// </summary>
        private void buttonNewEnviroThumbnail_Click(object sender, EventArgs e)
        {
            string newPath, extension, copyLocation = "";
            string initialDirectory = System.Windows.Forms.Application.StartupPath;

            newPath = "";

            if (FileBrowser.OpenBrowseForThumbnailFile(initialDirectory, ref newPath))
            {
                extension = Path.GetExtension(newPath);
                pictureBoxThumbnail.Image = System.Drawing.Image.FromFile(newPath);

                copyLocation = System.Windows.Forms.Application.StartupPath + @"\VBS2\objectThumbs\preview_" + listBoxVbsEnvironments.SelectedItem.ToString() + extension;

                try
                {
                    File.Copy(newPath, copyLocation, true);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Unable to complete operation");
                }
            }
        }

        /// <summary>
        /// Lets the user pick a folder, adds each top-level .p3d file that P3DHelper reports as
        /// having bone data to the VBS character list by file name without extension, and records
        /// the folder in the VBSCharacterDirectories setting.
        /// </summary>
        private void buttonFindNewModels_Click(object sender, EventArgs e)
        {
            string initialDirectory = "", selectedFile = "";
            string[] possibleModels;

            initialDirectory = System.Windows.Forms.Application.StartupPath;

            // Starts the folder browser at the last VBS model folder when that setting holds a
            // non-empty path, otherwise at the startup folder.
            if (Properties.Settings.Default.LastVBSModelPath != null && Properties.Settings.Default.LastVBSModelPath.Length > 0)
            {
                initialDirectory = Properties.Settings.Default.LastVBSModelPath;
            }

            if (FileBrowser.OpenBrowseForDirectory(initialDirectory, ref selectedFile))
            {
                possibleModels = Directory.GetFiles(selectedFile, "*.p3d", SearchOption.TopDirectoryOnly);

                for (int i = 0; i < possibleModels.Length; i++)
                {
                    string fileName = possibleModels[i];

                    if (!P3DHelper.CheckForBoneData(fileName))
                        continue;

                    listBoxVbsCharacters.Items.Add(System.IO.Path.GetFileNameWithoutExtension(fileName));
                }

                // When the settings collection is null, Contains throws NullReferenceException,
                // and the catch creates a new collection holding just this folder.
                try
                {
                    if (!Properties.Settings.Default.VBSCharacterDirectories.Contains(selectedFile))
                    {
                        Properties.Settings.Default.VBSCharacterDirectories.Add(selectedFile);
                    }
                }
                catch (System.NullReferenceException)
                {
                    Properties.Settings.Default.VBSCharacterDirectories = new StringCollection();
                    Properties.Settings.Default.VBSCharacterDirectories.Add(selectedFile);
                }
            }
        }
    }
}
