/*
 * A two-page wizard dialog that lets the user pick a compiled billboard asset and name the entity
 * made from it, in create, clone or edit mode. The constructors store the scene and journey files;
 * the clone/edit constructor also seeds the name, the display name and the previously used
 * billboard path. The Load handler builds the page list, fills the billboard list (preselecting
 * the previous file) and proposes an entity name. Back and Next move currentPage and rerun
 * validation, which sets currentPageValid and enables Back, Next and Finish. After an OK result
 * the caller reads NewEntityName, NewEntityDisplayName and SelectedBillboardFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;

namespace JalleNix
{
    public class NewBillboardWizardForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Supplies the current locale used to look up the source display name in the clone/edit
        /// constructor.
        /// </summary>
        LearningJourneyFile journeyFile;
        /// <summary>
        /// Its localised string table provides the display name of the billboard being cloned or
        /// edited.
        /// </summary>
        SceneFile sceneFile;
        /// <summary>
        /// Chooses the window title, and decides in SetupPage2 whether the name is kept as given
        /// (Edit) or turned into a fresh numbered name (Create, Clone).
        /// </summary>
        FormMode formMode;

        /// <summary>
        /// Path stored on the source billboard, joined to the startup folder in SetupPage1 to find
        /// the list item to preselect.
        /// </summary>
        string previousBillboardFilePath;

        /// <summary>
        /// Filled in the Load handler; the list index is currentPage, so the order must match the
        /// index cases in ValidateCurrentPage.
        /// </summary>
        List<PageData> pages = new List<PageData>();
        int currentPage;
        /// <summary>
        /// Written as a side effect by each ValidatePageN method and read by ValidateButtons to
        /// decide whether Next is enabled.
        /// </summary>
        bool currentPageValid;

        /// <summary>
        /// Initial name assiged to the new entity.
        /// </summary>
        string defaultEntityName;

        /// <summary>Initial name of selected entity.</summary>
        string initialEntityName;

        /// <summary>
        /// Create is what the two-argument constructor uses; the other constructor takes the mode
        /// from its caller.
        /// </summary>
        public enum FormMode
        {
            Clone,
            Create,
            Edit
        }

        /// <summary>
        /// Create mode has no source billboard, so no path is stored and the name is built from
        /// "NewBillboard".
        /// </summary>
        public NewBillboardWizardForm(LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;

            currentPageValid = true;
            defaultEntityName = "NewBillboard";

            InitializeComponent();
            this.formMode = FormMode.Create;
        }

        /// <summary>
        /// sourceName and sourceData describe the billboard being cloned or edited; their values
        /// pre-fill both name boxes and the list selection.
        /// </summary>
        public NewBillboardWizardForm(LearningJourneyFile journeyFile, SceneFile sceneFile, FormMode formMode, string sourceName, BillboardData sourceData)
        {
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;

            currentPageValid = true;
            defaultEntityName = "NewBillboard";

            InitializeComponent();
            this.formMode = formMode;
            if (formMode == FormMode.Clone)
            {
                this.Text = "Clone Billboard Wizard";
            }
            else if (formMode == FormMode.Edit)
            {
                this.Text = "Edit Billboard Wizard";
            }

            // In Clone mode SetupPage2 strips trailing digits from this and appends the first
            // unused number; in Edit mode it is shown unchanged.
            defaultEntityName = sourceName;
            initialEntityName = sourceName;

            // The display name is read in the journey's current locale, so a billboard localised
            // differently in another locale shows only this locale's text.
            this.textBoxDisplayName.Text = this.sceneFile.LocalisedStringTable.GetLocaleString(sourceData.DisplayNameStringGuid, journeyFile.CurrentLocaleGuid);

            // Kept so SetupPage1 can reselect the same compiled billboard in the list.
            previousBillboardFilePath = sourceData.BillboardFilePath;
        }

        private void NewBillboardWizardForm_Load(object sender, EventArgs e)
        {
            // Cleared first so that raising Load again would not add the pages twice.
            pages.Clear();

            // Setup pages
            pages.Add(new PageData(page1, "Select Billboard", "Select the billboard object to use for this billboard from the list below"));
            // Only two pages are registered, so navigation never reaches index 2 and ValidatePage3
            // runs only through ValidateAllPages.
            pages.Add(new PageData(page2, "Billboard Description", "Set the descriptive details for your new billboard"));

            //
            // Setup pages
            //
            SetupPage1();
            // SetupPage1 may preselect a list item, which raises SelectedIndexChanged and so fills
            // the preview and SelectedBillboardFile before the name is proposed.
            SetupPage2();

            // Validate page
            ValidateCurrentPage();
        }

        /// <summary>
        /// Gets the name of the new entity to be created.
        /// </summary>
        public string NewEntityName
        {
            // Returns whatever is in the box; SetupPage2 proposes an unused name, but a value
            // typed by the user is not rechecked here.
            get { return this.textBoxName.Text; }
        }

        public string NewEntityDisplayName
        {
            get { return this.textBoxDisplayName.Text; }
        }

        /// <summary>
        /// Gets the selected CompiledBillboardFile entity that is used
        /// to load the new billboard.
        /// </summary>
        public CompiledBillboardFile SelectedBillboardFile
        {
            // Set by UpdatePreview to the selected list item's file, or to null when nothing is
            // selected.
            get;
            private set;
        }

        /// <summary>Initialises the first page.</summary>
        private void SetupPage1()
        {
            AssetManager assetManager;

            assetManager = AssetManager.Instance;
            // Refreshed before listing, and a fresh list is built on each call.
            assetManager.Refresh();

            listBoxBillboards.Items.Clear();

            // Populate the billboard list
            foreach (CompiledBillboardFile compiledFile in assetManager.CompiledBillboardFiles)
            {
                string pathName;
                CompiledBillboardFileItem item;

                // The displayed path is looked up by the file's AssetGuid and stored with the item
                // for the preselection test below.
                pathName = assetManager.CompiledAssetPathNames[compiledFile.AssetGuid];

                item = new CompiledBillboardFileItem(compiledFile, pathName);

                this.listBoxBillboards.Items.Add(item);

                // Case-insensitive full-path match: a startup folder "App" and a stored path
                // "Billboards\Sign.bb" give "App\Billboards\Sign.bb" on Windows. If several items
                // match, the last one stays selected.
                if ((string.Compare(pathName, Application.StartupPath + System.IO.Path.DirectorySeparatorChar + previousBillboardFilePath, true)) == 0)
                {
                    this.listBoxBillboards.SelectedItem = item;
                    tabControlObjects.SelectedIndex = 1;
                }
            }
        }

        /// <summary>Initialises the second page.</summary>
        private void SetupPage2()
        {
            // Editing keeps the existing name, so no suffix is added and no uniqueness search is
            // made.
            if (formMode == FormMode.Edit)
            {
                this.textBoxName.Text = defaultEntityName;
                return;
            }

            int x = 1;
            string testEntityName = defaultEntityName;
            // Strips every trailing digit, e.g. "Sign12" becomes "Sign"; an all-digit name shrinks
            // to the empty string and the loop stops there.
            while (defaultEntityName.Length > 0 && Char.IsDigit(defaultEntityName[defaultEntityName.Length - 1]))
            {
                defaultEntityName = defaultEntityName.Remove(defaultEntityName.Length - 1, 1);
            }

            x = 1;
            testEntityName = defaultEntityName + x.ToString();
            // Tries suffixes from 1 upward until no entity has that name: if "Sign1" and "Sign2"
            // exist, the result is "Sign3". The bare base name is never offered.
            while (EntityContainer.DoesEntityExist(testEntityName))
            {
                x++;
                testEntityName = defaultEntityName + x.ToString();
            }

            this.textBoxName.Text = testEntityName;
        }

        /// <summary>
        /// Validates the current page.
        /// </summary>
        private void ValidateCurrentPage()
        {
            // Maps the zero-based page index to its validator; any index outside 0 to 2 throws.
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

            // Buttons are refreshed after every validation, so their state always follows the last
            // check.
            ValidateButtons();
        }

        /// <summary>
        /// Validates the form data for the 'Select Object' page.
        /// </summary>
        private bool ValidatePage1()
        {
            // The page is valid once any billboard is selected; SelectedIndex is -1 when none is.
            currentPageValid = this.listBoxBillboards.SelectedIndex != -1;

            return currentPageValid;
        }

        /// <summary>
        /// Validates the form data for the 'object description' page.
        /// </summary>
        private bool ValidatePage2()
        {
            // The description page accepts any names, including empty ones.
            currentPageValid = true;

            return currentPageValid;
        }

        /// <summary>Validates the form data for the third page.</summary>
        private bool ValidatePage3()
        {
            currentPageValid = true;

            return currentPageValid;
        }

        /// <summary>
        /// Updates the buttons based on the current state of the form.
        /// </summary>
        private void ValidateButtons()
        {
            // Enable or disable the 'Back' button
            this.buttonBack.Enabled = currentPage > 0;

            // Enable or disable the 'Next' button
            if (currentPageValid == true)
            {
                // Next needs a valid page and a later page: with two pages it is enabled only on
                // page index 0 with a selection.
                this.buttonNext.Enabled = currentPage < pages.Count - 1;
            }
            else
            {
                this.buttonNext.Enabled = false;
            }

            // Enable or disable the 'Finish' button
            this.buttonFinish.Enabled = this.ValidateAllPages();
        }

        /// <summary>Validates all pages.</summary>
        private bool ValidateAllPages()
        {
            // Short-circuits on the first failure; each call also overwrites currentPageValid.
            // Finish is thus enabled on either page as soon as a billboard is selected.
            return ValidatePage1() && ValidatePage2() && ValidatePage3();
        }

        /// <summary>Shows one of the pages corresponding to the current page.</summary>
        private void ShowCurrentPage()
        {
            int x;

            // Update the current page heading text
            this.labelHeading.Text = pages[currentPage].heading;
            this.labelSubHeading.Text = pages[currentPage].subHeading;

            // Hide any pages that we don't want on show
            for (x = 0; x < pages.Count; x++)
            {
                // Every panel except the current one is hidden, so only one page shows at a time.
                if (x == currentPage)
                {
                    // Don't hide this page
                    continue;
                }

                // Hide this page
                pages[x].panel.Visible = false;
            }

            // Display the page we want
            pages[currentPage].panel.Visible = true;
        }

        /// <summary>
        /// Handles the 'Back' button click event.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            // No lower bound is checked here; currentPage stays in range only because Back is
            // disabled on page 0. Validation runs before the page is shown.
            currentPage--;
            ValidateCurrentPage();
            ShowCurrentPage();
        }

        /// <summary>
        /// Handles the 'Next' button click event.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Likewise bounded only by Next being disabled on the last page.
            currentPage++;
            ValidateCurrentPage();
            ShowCurrentPage();
        }

        /// <summary>
        /// Handles the 'Finish' button click event.
        /// </summary>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // The image reference is dropped before the thumbnail box is disposed; setting
            // DialogResult then closes the modal dialog with OK.
            this.pictureBoxThumbnail.Image = null;
            this.pictureBoxThumbnail.Dispose();
            this.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// Handles the 'Cancel' button click event.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the listBoxBillboards
        /// control.
        /// </summary>
        private void listBoxBillboards_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every selection change refreshes the preview, the exposed file and the button
            // states.
            UpdatePreview();
        }

        /// <summary>
        /// Updates the preview window with the thumbnail of the currently selected
        /// object.
        /// </summary>
        private void UpdatePreview()
        {
            CompiledBillboardFileItem item;

            if (listBoxBillboards.SelectedIndex >= 0)
            {
                // Every item added in SetupPage1 is a CompiledBillboardFileItem, so the cast
                // yields a non-null item here.
                item = (listBoxBillboards.SelectedItem as CompiledBillboardFileItem);

                this.pictureBoxThumbnail.Image = item.File.ThumbnailImage;
                this.SelectedBillboardFile = item.File;
                this.textBoxDescription.Text = item.File.Description;
                // Replaces the name seeded by the constructor with the selected file's own name.
                this.initialEntityName = item.File.Name;
            }
            else
            {
                // With no selection the preview, description and exposed file are cleared, which
                // leaves Finish disabled after validation.
                this.pictureBoxThumbnail.Image = null;
                this.textBoxDescription.Text = "";
                this.initialEntityName = "";
                this.SelectedBillboardFile = null;
            }

            // Revalidates so that Next and Finish follow the new selection.
            ValidateCurrentPage();
        }

        #region CompiledBillboardFileItem class

        /// <summary>
        /// Combines a CompiledBillboardFile and its import path.
        /// </summary>
        private class CompiledBillboardFileItem
        {
            /// <summary>
            /// Pairs a compiled billboard with its asset path; the ListBox shows it through
            /// ToString.
            /// </summary>
            private CompiledBillboardFile compiledFile;
            private string pathName;

            /// <summary>
            /// Initializes a new instance of the CompiledBillboardFileItem class.
            /// </summary>
            internal CompiledBillboardFileItem(CompiledBillboardFile compiledFile, string pathName)
            {
                this.compiledFile = compiledFile;
                this.pathName = pathName;
            }

            /// <summary>
            /// Returns this instance as a string.
            /// </summary>
            public override string ToString()
            {
                // The ListBox uses this value as the item's display text, so items show the file's
                // Name and not its path.
                return compiledFile.Name;
            }

            /// <summary>Gets the CompiledBillboardFile.</summary>
            public CompiledBillboardFile File { get { return compiledFile; } }

            /// <summary>Gets the file path name for this object.</summary>
            public string PathName { get { return pathName; } }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when not null; the designer code shown never assigns it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxHeading = new System.Windows.Forms.PictureBox();
            this.page1 = new Dratavex.Theme.Panel();
            this.groupBoxThumbnail = new Dratavex.Theme.GroupBox();
            this.pictureBoxThumbnail = new System.Windows.Forms.PictureBox();
            this.groupBoxDescription = new Dratavex.Theme.GroupBox();
            this.textBoxDescription = new Dratavex.Theme.TextBox();
            this.groupBoxModels = new Dratavex.Theme.GroupBox();
            this.tabControlObjects = new Dratavex.Theme.TabControl();
            this.tabTwObjects = new System.Windows.Forms.TabPage();
            this.listBoxBillboards = new System.Windows.Forms.ListBox();
            this.labelSubHeading = new System.Windows.Forms.Label();
            this.labelHeading = new System.Windows.Forms.Label();
            this.buttonFinish = new Dratavex.Theme.Button();
            this.buttonBack = new Dratavex.Theme.Button();
            this.buttonNext = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.page2 = new Dratavex.Theme.Panel();
            this.textBoxDisplayName = new Dratavex.Theme.TextBox();
            this.labelDisplayName = new Dratavex.Theme.Label();
            this.labelName = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).BeginInit();
            this.page1.SuspendLayout();
            this.groupBoxThumbnail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).BeginInit();
            this.groupBoxDescription.SuspendLayout();
            this.groupBoxModels.SuspendLayout();
            this.tabControlObjects.SuspendLayout();
            this.tabTwObjects.SuspendLayout();
            this.page2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxHeading
            // 
            this.pictureBoxHeading.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxHeading.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxHeading.Name = "pictureBoxHeading";
            this.pictureBoxHeading.Size = new System.Drawing.Size(746, 65);
            this.pictureBoxHeading.TabIndex = 1013;
            this.pictureBoxHeading.TabStop = false;
            // 
            // page1
            // 
            this.page1.Controls.Add(this.groupBoxThumbnail);
            this.page1.Controls.Add(this.groupBoxDescription);
            this.page1.Controls.Add(this.groupBoxModels);
            this.page1.Location = new System.Drawing.Point(14, 85);
            this.page1.Name = "page1";
            this.page1.Size = new System.Drawing.Size(629, 440);
            this.page1.TabIndex = 1012;
            // 
            // groupBoxThumbnail
            // 
            this.groupBoxThumbnail.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxThumbnail.Controls.Add(this.pictureBoxThumbnail);
            this.groupBoxThumbnail.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxThumbnail.Location = new System.Drawing.Point(287, 15);
            this.groupBoxThumbnail.Name = "groupBoxThumbnail";
            this.groupBoxThumbnail.Size = new System.Drawing.Size(333, 266);
            this.groupBoxThumbnail.TabIndex = 2;
            this.groupBoxThumbnail.TabStop = false;
            this.groupBoxThumbnail.Text = "Thumbnail";
            // 
            // pictureBoxThumbnail
            // 
            this.pictureBoxThumbnail.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxThumbnail.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxThumbnail.Name = "pictureBoxThumbnail";
            this.pictureBoxThumbnail.Size = new System.Drawing.Size(320, 240);
            this.pictureBoxThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxThumbnail.TabIndex = 0;
            this.pictureBoxThumbnail.TabStop = false;
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxDescription.Location = new System.Drawing.Point(287, 287);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(333, 145);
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
            this.textBoxDescription.Size = new System.Drawing.Size(320, 120);
            this.textBoxDescription.TabIndex = 103;
            this.textBoxDescription.TabStop = false;
            // 
            // groupBoxModels
            // 
            this.groupBoxModels.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxModels.Controls.Add(this.tabControlObjects);
            this.groupBoxModels.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxModels.Location = new System.Drawing.Point(12, 15);
            this.groupBoxModels.Name = "groupBoxModels";
            this.groupBoxModels.Size = new System.Drawing.Size(269, 417);
            this.groupBoxModels.TabIndex = 0;
            this.groupBoxModels.TabStop = false;
            this.groupBoxModels.Text = "Available object models";
            // 
            // tabControlObjects
            // 
            this.tabControlObjects.Controls.Add(this.tabTwObjects);
            this.tabControlObjects.Location = new System.Drawing.Point(6, 18);
            this.tabControlObjects.Name = "tabControlObjects";
            this.tabControlObjects.SelectedIndex = 0;
            this.tabControlObjects.Size = new System.Drawing.Size(256, 393);
            this.tabControlObjects.TabIndex = 1;
            // 
            // tabTwObjects
            // 
            this.tabTwObjects.Controls.Add(this.listBoxBillboards);
            this.tabTwObjects.Location = new System.Drawing.Point(4, 22);
            this.tabTwObjects.Name = "tabTwObjects";
            this.tabTwObjects.Padding = new System.Windows.Forms.Padding(3);
            this.tabTwObjects.Size = new System.Drawing.Size(248, 367);
            this.tabTwObjects.TabIndex = 0;
            this.tabTwObjects.Text = "TW";
            this.tabTwObjects.UseVisualStyleBackColor = true;
            // 
            // listBoxBillboards
            // 
            this.listBoxBillboards.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxBillboards.FormattingEnabled = true;
            this.listBoxBillboards.Location = new System.Drawing.Point(-1, 0);
            this.listBoxBillboards.Name = "listBoxBillboards";
            this.listBoxBillboards.Size = new System.Drawing.Size(249, 364);
            this.listBoxBillboards.TabIndex = 0;
            this.listBoxBillboards.SelectedIndexChanged += new System.EventHandler(this.listBoxBillboards_SelectedIndexChanged);
            // 
            // labelSubHeading
            // 
            this.labelSubHeading.AutoSize = true;
            this.labelSubHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelSubHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSubHeading.Location = new System.Drawing.Point(34, 49);
            this.labelSubHeading.Name = "labelSubHeading";
            this.labelSubHeading.Size = new System.Drawing.Size(104, 13);
            this.labelSubHeading.TabIndex = 1015;
            this.labelSubHeading.Text = "Select a billboard file";
            // 
            // labelHeading
            // 
            this.labelHeading.AutoSize = true;
            this.labelHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelHeading.Location = new System.Drawing.Point(23, 21);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(129, 18);
            this.labelHeading.TabIndex = 1014;
            this.labelHeading.Text = "Create Billboard";
            // 
            // buttonFinish
            // 
            this.buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFinish.Location = new System.Drawing.Point(478, 531);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 1018;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBack.Location = new System.Drawing.Point(316, 531);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 1016;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonNext.Location = new System.Drawing.Point(397, 531);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 1017;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(559, 531);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1019;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // page2
            // 
            this.page2.Controls.Add(this.textBoxDisplayName);
            this.page2.Controls.Add(this.labelDisplayName);
            this.page2.Controls.Add(this.labelName);
            this.page2.Controls.Add(this.textBoxName);
            this.page2.Location = new System.Drawing.Point(15, 85);
            this.page2.Name = "page2";
            this.page2.Size = new System.Drawing.Size(629, 440);
            this.page2.TabIndex = 1021;
            // 
            // textBoxDisplayName
            // 
            this.textBoxDisplayName.Location = new System.Drawing.Point(125, 41);
            this.textBoxDisplayName.MaxLength = 100;
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.Size = new System.Drawing.Size(489, 20);
            this.textBoxDisplayName.TabIndex = 1;
            // 
            // labelDisplayName
            // 
            this.labelDisplayName.AutoSize = true;
            this.labelDisplayName.Location = new System.Drawing.Point(9, 44);
            this.labelDisplayName.Name = "labelDisplayName";
            this.labelDisplayName.Size = new System.Drawing.Size(75, 13);
            this.labelDisplayName.TabIndex = 1017;
            this.labelDisplayName.Text = "Display Name:";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(9, 18);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 1010;
            this.labelName.Text = "Name:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(125, 15);
            this.textBoxName.MaxLength = 128;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(489, 20);
            this.textBoxName.TabIndex = 0;
            // 
            // NewBillboardWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(653, 565);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelSubHeading);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.pictureBoxHeading);
            this.Controls.Add(this.page1);
            this.Controls.Add(this.page2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewBillboardWizardForm";
            this.ShowIcon = false;
            this.Text = "New Billboard Wizard Form";
            this.Load += new System.EventHandler(this.NewBillboardWizardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).EndInit();
            this.page1.ResumeLayout(false);
            this.groupBoxThumbnail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).EndInit();
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.groupBoxModels.ResumeLayout(false);
            this.tabControlObjects.ResumeLayout(false);
            this.tabTwObjects.ResumeLayout(false);
            this.page2.ResumeLayout(false);
            this.page2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Controls

        /// <summary>
        /// Stays null here because InitializeComponent creates no components that need this
        /// container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private PictureBox pictureBoxHeading;

        /// <summary>
        /// 'Page1' panel.
        /// </summary>
        private Dratavex.Theme.Panel page1;

        private Dratavex.Theme.GroupBox groupBoxThumbnail;
        /// <summary>
        /// Disposed by the Finish handler just before the dialog closes.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxThumbnail;

        private Dratavex.Theme.GroupBox groupBoxDescription;
        private Dratavex.Theme.TextBox textBoxDescription;

        private Dratavex.Theme.GroupBox groupBoxModels;

        private Dratavex.Theme.TabControl tabControlObjects;
        private System.Windows.Forms.TabPage tabTwObjects;
        /// <summary>
        /// Holds CompiledBillboardFileItem objects; UpdatePreview and SetupPage1 depend on that
        /// item type.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxBillboards;

        /// <summary>
        /// Sub-heading label.
        /// </summary>
        private Label labelSubHeading;

        /// <summary>
        /// Heading label.
        /// </summary>
        private Label labelHeading;

        /// <summary>
        /// 'Finish' button.
        /// </summary>
        private Dratavex.Theme.Button buttonFinish;

        /// <summary>
        /// 'Back' button.
        /// </summary>
        private Dratavex.Theme.Button buttonBack;

        /// <summary>
        /// 'Next' button.
        /// </summary>
        private Dratavex.Theme.Button buttonNext;

        /// <summary>
        /// 'Cancel' button.
        /// </summary>
        private Dratavex.Theme.Button buttonCancel;

        /// <summary>
        /// Second wizard panel.
        /// </summary>
        private Dratavex.Theme.Panel page2;

        /// <summary>
        /// Text box for object display name.
        /// </summary>
        private Dratavex.Theme.TextBox textBoxDisplayName;

        private Dratavex.Theme.Label labelDisplayName;

        /// <summary>
        /// 'Name:' label.
        /// </summary>
        private Dratavex.Theme.Label labelName;

        /// <summary>
        /// Text box for object name.
        /// </summary>
        private Dratavex.Theme.TextBox textBoxName;
        #endregion
    }
}
