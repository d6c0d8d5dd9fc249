/*
 * Runs a three-page wizard that collects everything needed to create, clone or edit a scene
 * object: a model, a name and display name, and object properties. The Load handler builds the
 * `pages` list and fills each page; `currentPage` indexes into that list. Every navigation click,
 * list selection and name edit ends in `ValidateCurrentPage`, which checks the active page and
 * then sets the Back, Next and Finish buttons, with Finish also re-running every page check. The
 * second constructor copies an existing object's data into the controls. Once the dialog returns
 * OK, the caller reads the results through the public properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dratavex.Conversion;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Utils;
using Dratavex.Theme;

namespace JalleNix
{
	public partial class NewObjectWizardForm : Dratavex.Theme.Form
	{
		/// <summary>
		/// Create is set only by the two-argument constructor; Clone and Edit retitle the form, and
		/// only Edit lets the name stay equal to the object's current name.
		/// </summary>
		public enum FormMode
		{
			Clone,
			Create,
			Edit
		}

		private LearningJourneyFile                 journeyFile;
        private SceneFile                           sceneFile;
		private NewObjectWizardForm.FormMode        formMode;
		/// <summary>
		/// Startup-relative model path of the source object; SetupPage1 prefixes it with the
		/// startup folder to find and preselect the matching list item.
		/// </summary>
		private string                              previousObjectFilePath;
        /// <summary>
        /// Guid.Empty means no video, which UpdateVideoText shows as an empty box.
        /// </summary>
        private Guid                                selectedVideoResourceGuid = Guid.Empty;
        /// <summary>
        /// Set true by a VBS-list preview and false by a TW-list preview; ObjectPathName and
        /// ValidatePage1 read whichever list this flag names.
        /// </summary>
        private bool selectedVbsAsset;
        #region Forms data storage

        //Page 1
        private List<PageData>                      pages;                      // list of pages
        /// <summary>
        /// Kept within 0..pages.Count-1 only by Back and Next being disabled at the ends;
        /// ValidateCurrentPage throws for any other value.
        /// </summary>
        private int                                 currentPage;                // number of the page currently active, zero based
        /// <summary>
        /// Shared result written by every ValidatePageN. ValidateButtons reads it for Next before
        /// ValidateAllPages overwrites it with the last page check that ran.
        /// </summary>
        private bool                                currentPageValid;

        /// <summary>
        /// Base for generated names; SetupPage2 strips trailing digits from it before adding a free
        /// counter.
        /// </summary>
        private string defaultEntityName;
        private string initialEntityName; //used in edit mode, contains the name of object being edited

		//Page 3
		private class ObjectFileItem
		{
			/// <summary>
			/// Wraps an ObjectFile so the list box shows and sorts it by its Name.
			/// </summary>
			private ObjectFile                      file;

            internal ObjectFileItem(ObjectFile file)
			{
				this.file = file;
			}

			public override string ToString()
			{
				return file.Name;
			}

			public ObjectFile File
			{
				get
				{
					return file;
				}
			}
		}

        private partial class CompiledObjectFileItem
        {
            /// <summary>
            /// Keeps the absolute path looked up from AssetManager, because a compiled file is
            /// located through this path rather than through the file object.
            /// </summary>
            private CompiledObjectFile              compiledFile;
            private string                          pathName;

            internal CompiledObjectFileItem(CompiledObjectFile compiledFile, string pathName)
            {
                this.compiledFile = compiledFile;
                this.pathName = pathName;
            }

            public override string ToString()
            {
                return compiledFile.Name;
            }

            public CompiledObjectFile File
            {
                get
                {
                    return compiledFile;
                }
            }

            public string PathName
            {
                get
                {
                    return pathName;
                }
            }
        }

        #endregion

		/// <summary>
		/// Create-mode constructor. With the base name "NewObject", the first free name tried is
		/// "NewObject1". InitializeComponent must run before the radar combo is filled and
		/// defaulted to "None".
		/// </summary>
		public NewObjectWizardForm(LearningJourneyFile journeyFile, SceneFile sceneFile)
		{
			this.journeyFile = journeyFile;
			this.sceneFile = sceneFile;
			this.formMode = FormMode.Create;
			this.currentPageValid = true;
			this.defaultEntityName = "NewObject";

			InitializeComponent();

			this.pages = new List<PageData>();

			InitialiseRadarDisplayComboBox();
			comboBoxRadarDisplay.SelectedItem = "None";
		}

		/// <summary>
		/// Clone or edit constructor. Localised strings are looked up in the scene's string table
		/// for the journey's current locale.
		/// </summary>
		public NewObjectWizardForm(LearningJourneyFile journeyFile, SceneFile sceneFile, FormMode formMode, string sourceName, ObjectData sourceData)
		{
			this.journeyFile = journeyFile;
			this.sceneFile = sceneFile;
			this.formMode = formMode;
			this.currentPageValid = true;

			InitializeComponent();

			// Create needs no case here because it keeps the designer title "New Object Wizard".
			switch (formMode)
			{
				case FormMode.Clone:
					this.Text = "Clone Object Wizard";
					break;
				case FormMode.Edit:
					this.Text = "Edit Object Wizard";
					break;
			}

			// In Clone mode this becomes the naming base; for example "Crate3" is later stripped
			// to "Crate" and renumbered from 1.
			this.defaultEntityName = sourceName;
			this.initialEntityName = sourceName;
			this.pages = new List<PageData>();

			textBoxDisplayName.Text = sceneFile.LocalisedStringTable.GetLocaleString(sourceData.DisplayNameStringGuid, journeyFile.CurrentLocaleGuid);
			textBoxObjectDescription.Text = sceneFile.LocalisedStringTable.GetLocaleString(sourceData.DescriptionStringGuid, journeyFile.CurrentLocaleGuid);
			textBoxObjectInventoryDescription.Text = sceneFile.LocalisedStringTable.GetLocaleString(sourceData.InventoryDescriptionStringGuid, journeyFile.CurrentLocaleGuid);
			this.previousObjectFilePath = sourceData.ObjectFilePath;
			checkBoxCollectable.Checked = sourceData.IsCollectable;
			checkBoxCollidable.Checked = sourceData.IsCollidable;
			checkBoxVisible.Checked = sourceData.IsVisible;
			this.selectedVideoResourceGuid = sourceData.VideoResourceGuid;

			InitialiseRadarDisplayComboBox();
			comboBoxRadarDisplay.SelectedItem = sourceData.RadarDisplay;
			// Interaction distance is stored in inches and edited in metres;
			// NewEntityInteractionDistance converts it back.
			numericTextBoxInteractionDistance.NumericValue = Distance.InchesToMetres(sourceData.InteractionDistance);
		}

		/// <summary>
		/// These strings are also the values RadarDisplay returns, so callers match on this exact
		/// text. Each constructor calls this once.
		/// </summary>
		private void InitialiseRadarDisplayComboBox()
		{
			comboBoxRadarDisplay.Items.Add( "Red circle"  );
			comboBoxRadarDisplay.Items.Add( "Green circle");
			comboBoxRadarDisplay.Items.Add( "Blue circle" );
            comboBoxRadarDisplay.Items.Add("Cyan circle");
			comboBoxRadarDisplay.Items.Add( "Magenta circle" );
			comboBoxRadarDisplay.Items.Add( "Yellow circle" );
			comboBoxRadarDisplay.Items.Add( "None" );
		}

		/// <summary>
		/// These properties read the controls directly, so they give the final values once the
		/// dialog has closed with OK.
		/// </summary>
		public string NewEntityName
		{
			get
			{
				return textBoxName.Text;
			}
		}

		public string NewEntityDisplayName
		{
			get
			{
				return textBoxDisplayName.Text;
			}
		}

		public string NewEntityDescription
		{
			get
			{
				return textBoxObjectDescription.Text;
			}
		}

		public string NewEntityInventoryDescription
		{
			get
			{
				return textBoxObjectInventoryDescription.Text;
			}
		}

		public bool NewEntityIsCollectable
		{
			get
			{
				return checkBoxCollectable.Checked;
			}
		}

		public bool NewEntityIsCollidable
		{
			get
			{
				return checkBoxCollidable.Checked;
			}
		}

		public bool NewEntityIsVisible
		{
			get
			{
				return checkBoxVisible.Checked;
			}
		}

        public float NewEntityInteractionDistance
        {
            get
            {
                return Distance.MetresToInches(numericTextBoxInteractionDistance.NumericValue);
            }
        }

		/// <summary>
		/// With a DropDownList combo, Text is the selected item's text, or empty when nothing is
		/// selected.
		/// </summary>
		public string RadarDisplay
		{
			get
			{
				return comboBoxRadarDisplay.Text;
			}
		}

		public Guid VideoResourceGuid
		{
			get
			{
				return selectedVideoResourceGuid;
			}
		}

		/// <summary>
		/// For a VBS selection, the selected name is turned into a model path by VBSModelHelper.
		/// Otherwise the selected item's absolute path is made relative to the startup folder; with
		/// no item selected, the empty path is passed through instead.
		/// </summary>
		public string ObjectPathName
		{
			get
			{
                if(selectedVbsAsset)
                {
                    string path = listBoxVbsObjects.SelectedItem.ToString();
                    return VBSModelHelper.GetRelativeP3DObjectFilePath(path);
                }
                else
                {
                    string sourceObjectPathName = "";
                    string absolutePath = "";
                    if (listBoxObjects.SelectedItem is CompiledObjectFileItem)
                    {
                        CompiledObjectFileItem item = (CompiledObjectFileItem)listBoxObjects.SelectedItem;
                        absolutePath = item.PathName;
                    }
                    else if (listBoxObjects.SelectedItem is ObjectFileItem)
                    {
                        ObjectFileItem item = (ObjectFileItem)listBoxObjects.SelectedItem;
                        absolutePath = item.File.FilePath;
                    }

                    RelativePath.GetPathRelativeToRoot(absolutePath, Application.StartupPath, ref sourceObjectPathName);

                    return sourceObjectPathName;
                }
			}
		}

		/// <summary>
		/// The page order here must match the indices in ValidateCurrentPage: 0 for the model, 1
		/// for the name, 2 for the properties.
		/// </summary>
		private void NewObjectWizardForm_Load_1(object sender, EventArgs e)
		{
            #region Initialising Form Data

            //Page 1
            pages.Add(new PageData(page1, "Select Object Model", "Select the object model to use for this Object from the list below"));
            //Page 2
            pages.Add(new PageData(page2, "Object Description", "Set the descriptive details for the new object"));
            //Page 3
            pages.Add(new PageData(page3, "Object Properties", "Set the object properties"));

            // The pages must already be listed here, because filling pages 1 and 2 raises
            // selection and text events that call ValidateCurrentPage, which reads pages.Count.
            SetupPage1();
            SetupPage2();
            SetupPage3();
            ShowCurrentPage();

            // Sets the navigation buttons for page 0 once everything is filled.
            ValidateCurrentPage();

            textBoxDisplayName.Focus();

            #endregion

        }

        /// <summary>
        /// Rescans the assets, then lists compiled files first and plain object files after them.
        /// An entry whose path matches the source object is selected.
        /// </summary>
        private void SetupPage1()
        {
            listBoxObjects.Items.Clear();
            AssetManager.Instance.Refresh();
            // Sorting is turned on before the items are added, so both the compiled and plain
            // object files go into their places in one alphabetical list and the item selected
            // below stays selected; sorting afterwards keeps the selected index under Mono, not
            // the item.
            listBoxObjects.Sorted = true;

            foreach (CompiledObjectFile file in AssetManager.Instance.CompiledObjectFiles)
            {
                string filePath = AssetManager.Instance.CompiledAssetPathNames[file.AssetGuid];
                CompiledObjectFileItem item = new CompiledObjectFileItem(file, filePath);
                listBoxObjects.Items.Add(item);

                // The match ignores case. For example, a startup folder "App" and a previous path
                // "Objects\crate.obj" must match "App\Objects\crate.obj".
                if (string.Compare(filePath, Application.StartupPath + Path.DirectorySeparatorChar + previousObjectFilePath, true) == 0)
                {
                    listBoxObjects.SelectedItem = item;
                    tabControlObjects.SelectedIndex = 1;
                }
            }

            foreach (ObjectFile file in AssetManager.Instance.ObjectFiles)
            {
                ObjectFileItem item = new ObjectFileItem(file);
                listBoxObjects.Items.Add(item);

                if (string.Compare(file.FilePath, Application.StartupPath + Path.DirectorySeparatorChar + previousObjectFilePath, true) == 0)
                {
                    listBoxObjects.SelectedItem = item;
                    tabControlObjects.SelectedIndex = 1;
                }
            }

            // Selects the TW tab, then removes the VBS tab, so the VBS list and its Find button
            // cannot be reached from this form.
            this.tabControlObjects.SelectedIndex = 1;
            this.tabControlObjects.TabPages.Remove(this.tabVbsAssets);

            buttonNewThumbnail.Visible = false;
        }

        /// <summary>
        /// In Edit mode the current name is kept. Otherwise digits are stripped and the lowest free
        /// suffix is appended: "Crate12" becomes "Crate", then Crate1, Crate2 and so on are tried
        /// until one is unused. An all-digit name becomes "", giving "1", "2" and so on.
        /// </summary>
        private void SetupPage2()
        {
            int count;
            string entityName;

            if (this.formMode == FormMode.Edit)
            {
                textBoxName.Text = initialEntityName;
            }
            else
            {
                //strip off all trailing numbers representing a count.
                while (defaultEntityName.Length > 0)
                {
                    if (Char.IsDigit(defaultEntityName[defaultEntityName.Length - 1]))
                    {
                        defaultEntityName = defaultEntityName.Remove(defaultEntityName.Length - 1, 1);
                    }
                    else
                    {
                        break;
                    }
                }

                //find an unused name.
                count = 1;
                entityName = defaultEntityName + count.ToString();
                while (EntityContainer.DoesEntityExist(entityName))
                {
                    count++;
                    entityName = defaultEntityName + count.ToString();
                }

                //set the name of the entity to the default.
                textBoxName.Text = entityName;
            }
        }

		/// <summary>
		/// Shows the name of any video guid copied in by the clone or edit constructor.
		/// </summary>
		private void SetupPage3()
		{
			UpdateVideoText();
		}

		private void RefeshPage3()
		{
		}

        /// <summary>
        /// Throws for any index outside 0 to 2.
        /// </summary>
        private void ValidateCurrentPage()
        {
            //validate the active page
            switch (currentPage)
            {
                case 0:
                    ValidatePage1();
                    break;

                case 1:
                    ValidatePage2();
                    break;

                case 2:
                    ValidatePage3();
                    break;

                default:
                    throw new ApplicationException("Unregistered page");
            }

            //show or hide the navigation buttons
            ValidateButtons();
        }

        /// <summary>
        /// Page 1 is valid when the list chosen by selectedVbsAsset has a selection.
        /// </summary>
        private bool ValidatePage1()
        {
            if(!this.selectedVbsAsset)
            {
                currentPageValid = listBoxObjects.SelectedIndex != -1;
            }
            else
            {
                currentPageValid = listBoxVbsObjects.SelectedIndex != -1;
            }

			return currentPageValid;
        }

        /// <summary>
        /// Writes to labelPage1Warning, which sits on page2. A name that fails StringValidator
        /// shows the validator's message. A name that already exists is rejected, except in Edit
        /// mode when it equals the object's own original name.
        /// </summary>
        private bool ValidatePage2()
        {
            String message;

            labelPage1Warning.Text = "";

            //show all buttons and panels
            currentPageValid = true;
            
            message = "";

            //check if the entity name is valid or not
            if (!StringValidator.IsValidEntityName(textBoxName.Text, ref message))
            {
                labelPage1Warning.Text = message;
                currentPageValid = false;
            }
            else if (EntityContainer.DoesEntityExist(textBoxName.Text))
            {
                if (formMode == FormMode.Edit)
                {
                    if (textBoxName.Text != initialEntityName)
                    {
                        labelPage1Warning.Text = "Entity name entered is already in use";
                        currentPageValid = false;
                    }
                }
                else
                {
                    labelPage1Warning.Text = "Entity name entered is already in use";
                    currentPageValid = false;
                }
            }

            return currentPageValid;
        }

        /// <summary>
        /// Always returns true; this check only adjusts controls. The video selector is enabled
        /// only when the selected TW model has a video material. A model with no geometry file
        /// forces Collidable off and disables it. When a model with geometry is chosen later, the
        /// box is enabled again and re-checked, so an earlier user choice is not restored. A VBS or
        /// empty selection takes the re-enable path but leaves the video selector off.
        /// </summary>
        private bool ValidatePage3()
        {
			string message = "";
            string geometryFileName = "";
            string videoPackageName = "";
            bool videoExists = false;

            if (listBoxObjects.SelectedItem is ObjectFileItem)
            {
                ObjectFile objData = (ObjectFile)((ObjectFileItem)listBoxObjects.SelectedItem).File;
                geometryFileName = objData.GeometryFileName;
                videoPackageName = objData.VideoMaterial;
            }
            else if (listBoxObjects.SelectedItem is CompiledObjectFileItem)
            {
                CompiledObjectFileItem data = (CompiledObjectFileItem)listBoxObjects.SelectedItem;
                geometryFileName = data.File.GeometryPathName;
                videoPackageName = data.File.VideoMaterial;
            }
            else
            {
                videoExists = true;
            }

            buttonSelectVideoResource.Enabled = videoPackageName != "";

            currentPageValid = true;

			labelPage3Warning.Text = message;

            if ((geometryFileName == "") && (!videoExists))
            {
                checkBoxCollidable.Checked = false;
                checkBoxCollidable.Enabled = false;
            }
            else
            {
                if (!checkBoxCollidable.Enabled)
                {
                    checkBoxCollidable.Enabled = true;
                    checkBoxCollidable.Checked = true;
                }
            }

            return currentPageValid;
        }

        /// <summary>
        /// Next needs the current page to be valid and not to be the last page. Finish needs all
        /// three page checks to pass.
        /// </summary>
        private void ValidateButtons()
        {
            //validate the back and next buttons
            this.buttonBack.Enabled = this.currentPage > 0;
            if (currentPageValid)
            {
                this.buttonNext.Enabled = this.currentPage < this.pages.Count - 1;
            }
            else
            {
                this.buttonNext.Enabled = false;
            }
            this.buttonFinish.Enabled = ValidateAllPages();
        }

        /// <summary>
        /// Runs in order and stops at the first failure. It still has side effects while another
        /// page is shown: page 2's warning text and page 3's Collidable state are updated from page
        /// 1.
        /// </summary>
        private bool ValidateAllPages()
        {
            return ValidatePage1() && 
                   ValidatePage2() && 
                   ValidatePage3();
        }

		/// <summary>
		/// All three panels share one location, so showing only the current panel switches pages.
		/// </summary>
		private void ShowCurrentPage()
		{
			int count;

			for( count = 0; count < pages.Count; count++ )
			{
				pages[count].panel.Visible = (count == currentPage);
			}

			//use the "page" array to get the current page heading and subheading
            labelHeading.Text = pages[currentPage].heading;
			labelSubHeading.Text = pages[currentPage].subHeading;
		}

		private void buttonBack_Click( object sender, EventArgs e )
		{
            currentPage--;
            ShowCurrentPage();
            ValidateCurrentPage();
		}

		private void buttonNext_Click( object sender, EventArgs e )
		{
            currentPage++;
            ShowCurrentPage();
            ValidateCurrentPage();
		}

		/// <summary>
		/// Releases the preview image and disposes the picture box before closing. Setting
		/// DialogResult on a modal form closes it.
		/// </summary>
		private void buttonFinish_Click(object sender, EventArgs e)
		{
            pictureBoxThumbnail.Image = null;
            pictureBoxThumbnail.Dispose();
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The designer also sets Cancel as the form's CancelButton with DialogResult Cancel, so
		/// Esc closes the form the same way.
		/// </summary>
		private void buttonCancel_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.Cancel;
		}

		private void textBoxName_TextChanged( object sender, EventArgs e )
		{
			ValidateCurrentPage();
		}

		private void listBoxObjects_SelectedIndexChanged( object sender, EventArgs e )
		{
                UpdateObjectPreview();
		}

        /// <summary>
        /// Tab index 0 is the VBS tab while it exists; any other index previews the TW list.
        /// </summary>
        private void tabControlObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlObjects.SelectedIndex == 0)
            {
                UpdateVBSObjectPreview();
            }
            else
            {
                UpdateObjectPreview();
            }
        }

        private void listBoxVbsObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateVBSObjectPreview();
        }

        /// <summary>
        /// On each call, rescans every png and jpg under the startup folder's VBS2 directory. It
        /// shows the first file whose path contains both the stripped name and "preview", or else a
        /// default image. The match is a case-sensitive substring test, so "tower" also matches
        /// "wireless_tower_preview.png". The New thumbnail button stays visible only when no
        /// preview is found.
        /// </summary>
        private void UpdateVBSObjectPreview()
        {
            if (listBoxVbsObjects.SelectedIndex >= 0)
            {
                bool vbsImageFound = false;

                buttonNewThumbnail.Enabled = buttonNewThumbnail.Visible = true;

                selectedVbsAsset = true;
                string vbsPath = listBoxVbsObjects.SelectedItem.ToString();
                
                // remove the "bia_" (or prefix in the future) from the path, as vbs doesn't use this.
                // e.g. bia_wireless_tower will become wireless_tower for the VBS2 location.
                vbsPath = vbsPath.Replace("bia_", "");

                // preview images are named after the string in the list box
                List<string> allThumbnails = new List<string>();
                allThumbnails.AddRange(Directory.GetFiles(Path.Combine(Application.StartupPath, "VBS2"), "*.png", SearchOption.AllDirectories));
                allThumbnails.AddRange(Directory.GetFiles(Path.Combine(Application.StartupPath, "VBS2"), "*.jpg", SearchOption.AllDirectories));

                foreach(string thumbnail in allThumbnails)
                {
                    // be sure to check that the thubnail is a preview, other images may also be in the folder
                    if (thumbnail.Contains(vbsPath) && thumbnail.Contains("preview"))
                    {
                        // Image.FromFile keeps the file open until the image is disposed.
                        pictureBoxThumbnail.Image = Image.FromFile(thumbnail);
                        buttonNewThumbnail.Visible = buttonNewThumbnail.Enabled = false;
                        vbsImageFound = true;
                        break;
                    }
                }

                // in the event that we didn't find a suitable thumbnail for the in game object, 
                // fall back on a default thumbnail.
                if(!vbsImageFound)
                {
                    pictureBoxThumbnail.Image = Image.FromFile(Path.Combine(Application.StartupPath, "Textures", "VBS2", "Thumbs for TW", "DefaultThumbnail.png"));
                }

            }
            else
            {
                pictureBoxThumbnail.Image = null;
                textBoxDescription.Text = "";
            }
            ValidateCurrentPage();
        }

        /// <summary>
        /// Marks the TW list as the source and hides the thumbnail button, which applies only to
        /// VBS models. It then shows the selected item's thumbnail and description.
        /// </summary>
        private void UpdateObjectPreview()
        {
            selectedVbsAsset = false;
            buttonNewThumbnail.Enabled = buttonNewThumbnail.Visible = false;

            if (listBoxObjects.SelectedIndex < 0)
            {
                pictureBoxThumbnail.Image = null;
                textBoxDescription.Text = "";
            }
            else if (listBoxObjects.SelectedItem is ObjectFileItem)
            {
                // load thumbnail image
                ObjectFileItem item = (ObjectFileItem)listBoxObjects.SelectedItem;

                // The decoded image is copied into a new Bitmap, so the stream it was read from
                // can be closed without breaking the displayed image.
                MemoryStream imageStream = new MemoryStream( item.File.ThumbnailData );
                try
                {
                    using( Image image = Image.FromStream( imageStream ) )
                    {
                        pictureBoxThumbnail.Image = new Bitmap( image );
                    }
                }
                finally
                {
                    if( imageStream != null )
                    {
                        imageStream.Dispose();
                    }
                }

                textBoxDescription.Text = item.File.Description;
            }
            else if (listBoxObjects.SelectedItem is CompiledObjectFileItem)
            {
                CompiledObjectFileItem item = (CompiledObjectFileItem)listBoxObjects.SelectedItem;
                // Compiled files already hold a ready image, so it is shown directly.
                pictureBoxThumbnail.Image = item.File.ThumbnailImage;
                textBoxDescription.Text = item.File.Description;
            }

            ValidateCurrentPage();
        }

        private void OnSelectVideoResource( object sender, EventArgs e )
		{
			// The dialog opens on the current guid; only an OK result changes the selection.
			using( VideoResourceSelectionForm form = new VideoResourceSelectionForm( selectedVideoResourceGuid ) )
			{
				if( form.ShowDialog() == DialogResult.OK )
				{
					selectedVideoResourceGuid = form.SelectedResourceGuid;
					UpdateVideoText();
				}
			}
        }

		private void OnResetVideo( object sender, EventArgs e )
		{
			selectedVideoResourceGuid = Guid.Empty;
			UpdateVideoText();
		}

		/// <summary>
		/// Looks the name up through MainForm.VideoPackagePair for a non-empty guid.
		/// </summary>
		private void UpdateVideoText()
		{
			if( selectedVideoResourceGuid != Guid.Empty )
			{
				textBoxVideoResource.Text = MainForm.VideoPackagePair.GetResourceEntry( selectedVideoResourceGuid ).Name;
			}
			else
			{
				textBoxVideoResource.Text = "";
			}
		}

		#region Form data loaders and data storage

		//Page 1

        private void OnNewThumbnailClicked(object sender, EventArgs e)
        {
            // The browse call starts in the startup folder and writes the chosen file back into
            // the same variable. The file is copied, overwriting any existing copy, to
            // VBS2\objectThumbs as "preview_" plus the list item name plus the original extension.
            // That name includes "preview", so the search in UpdateVBSObjectPreview can find it. A
            // failed copy still leaves the image on screen.
            string thumbnailDirPath;

            thumbnailDirPath = Application.StartupPath;
            if (Dratavex.IO.FileBrowser.OpenBrowseForThumbnailFile(
                thumbnailDirPath,
                ref thumbnailDirPath))
            {

                string extension = Path.GetExtension(thumbnailDirPath);

                string newThumbPath =
                    Path.Combine(Application.StartupPath, "VBS2", "objectThumbs", "preview_" +
                     listBoxVbsObjects.SelectedItem.ToString() + extension);

                pictureBoxThumbnail.Image = Image.FromFile(thumbnailDirPath);

                try
                {
                    File.Copy(thumbnailDirPath, newThumbPath, true);
                }
                catch
                {
                    MessageBox.Show("Unable to complete operation");
                }
            }
        }

        private void OnFindNewModelsClicked(object sender, EventArgs e)
        {
            //Get the directory from the user.
            //List all the files in the chosen directory
            //add the list to the VBSObject list.
            string directoryName, initialDirectory;
            // Starts browsing at the last saved VBS folder when that setting is non-empty. It adds
            // each top-level .p3d file that is not MLOD and has no bone data, by file name without
            // extension; duplicates are not checked. The folder is then added to the saved folder
            // list, which is created when the setting is null.
            string[] files;

            directoryName = "";
            initialDirectory = Application.StartupPath;
            if (Properties.Settings.Default.LastVBSObjectPath != null)
            {
                if (Properties.Settings.Default.LastVBSObjectPath.Length > 0)
                {
                    initialDirectory = Properties.Settings.Default.LastVBSObjectPath;
                }
            }

            if (Dratavex.IO.FileBrowser.OpenBrowseForDirectory(
                initialDirectory,
                ref directoryName))
            {
                string fileName;
                files = Directory.GetFiles(directoryName, "*.p3d", SearchOption.TopDirectoryOnly);

                for(int fileCount = 0; fileCount < files.Length; fileCount++)
                {
                    fileName = files[fileCount];

                    if (P3DHelper.CheckIfMLOD(fileName))
                    {
                        continue;
                    }

                    if (!P3DHelper.CheckForBoneData(fileName))
                    {
                        listBoxVbsObjects.Items.Add(Path.GetFileNameWithoutExtension(fileName));
                    }
                    
                }

                try
                {
                    if (!Properties.Settings.Default.VBSObjectDirectories.Contains(directoryName))
                    {
                        Properties.Settings.Default.VBSObjectDirectories.Add(directoryName);
                    }
                }
                catch (NullReferenceException)
                {
                    Properties.Settings.Default.VBSObjectDirectories = new StringCollection();
                    Properties.Settings.Default.VBSObjectDirectories.Add(directoryName);
                }
            }
        }

		#endregion
    }
}
