/*
 * A two-page wizard dialog that collects a trigger volume's name and shape, working in create,
 * clone or edit mode. The constructors choose a starting name, the Load handler registers the two
 * panels as pages and fills them, and Back and Next move a shared page index that ShowCurrentPage
 * and ValidateCurrentPage read. Name validation reruns on every text change and decides whether
 * Finish is enabled. Finish builds or updates the TriggerVolumeData and closes with OK, after
 * which the caller reads NewEntityName and TriggerVolumeData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Utils;
using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Form that allows the user to set the properties of a trigger volume
    /// </summary>
    public class NewTriggerVolumeWizardForm : Dratavex.Theme.Form
    {
        #region Constructors

        /// <summary>
        /// Create mode: tries TriggerVolume1, TriggerVolume2 and so on until a free name is found,
        /// so if TriggerVolume1 and TriggerVolume2 exist the textbox starts with TriggerVolume3.
        /// </summary>
        public NewTriggerVolumeWizardForm()
        {
            InitializeComponent();

            formMode = FormMode.Create;

            initialEntityName = "TriggerVolume";
            int i = 1;
            entityName = initialEntityName + i.ToString();

            while (EntityContainer.DoesEntityExist(entityName))
            {
                i++;
                entityName = initialEntityName + i.ToString();
            }

            this.textBoxName.Text = entityName;
        }

        /// <summary>
        /// Used for Clone and Edit; sourceName is kept as initialEntityName so that ValidatePage1
        /// can let an edited volume keep its own name.
        /// </summary>
        public NewTriggerVolumeWizardForm(FormMode formMode, string sourceName, TriggerVolumeData triggerVolumeData)
        {
            InitializeComponent();

            this.formMode = formMode;
            initialEntityName = sourceName;
            entityName = sourceName;

            if (formMode == FormMode.Clone)
            {
                string basePart = entityName;

                // Trailing digits are stripped so a clone of "Door12" tries Door1, Door2 and so on
                // rather than Door121; an all-digit name strips to nothing, leaving candidates
                // such as "1" and "2".
                while (basePart.Length > 0 && char.IsDigit(basePart[basePart.Length - 1]))
                    basePart = basePart.Remove(basePart.Length - 1, 1);

                int i = 1;
                entityName = basePart + i.ToString();

                while (EntityContainer.DoesEntityExist(entityName))
                {
                    i++;
                    entityName = basePart + i.ToString();
                }
            }

            this.textBoxName.Text = entityName;
            // SetupPage2 reads this on load to preselect the shape, and in Edit mode Finish
            // changes this same object.
            this.triggerVolumeData = triggerVolumeData;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Create mode keeps the title set in InitializeComponent. Pages must be added before
        /// ShowCurrentPage, which indexes pages by currentPage.
        /// </summary>
        private void NewTriggerVolumeWizardForm_Load(object sender, EventArgs e)
        {
            if (formMode == FormMode.Clone)
                this.Text = "Clone Trigger Volume Wizard";

            if (formMode == FormMode.Edit)
                this.Text = "Edit Trigger Volume Wizard";

            this.labelHeading.Text = "Trigger Volume Name";

            pages.Add(new PageData(page1, "Trigger Volume Name", "Set the name of the new trigger volume"));
            pages.Add(new PageData(page2, "Trigger Volume Properties", "Set the properties of the new trigger volume"));

            SetupPage1();
            SetupPage2();

            ShowCurrentPage();
            ValidateCurrentPage();

            this.textBoxName.Focus();
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // No bounds check here; the Enabled states set by ValidateButtons keep currentPage
            // between 0 and pages.Count - 1.
            currentPage--;
            ShowCurrentPage();
            ValidateCurrentPage();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            currentPage++;
            ShowCurrentPage();
            ValidateCurrentPage();
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // In Create and Clone a fresh TriggerVolumeData is made from the typed name, so only
            // the shape picked below is carried onto it; in Edit the passed-in object is modified
            // in place.
            if (formMode != FormMode.Edit)
            {
                triggerVolumeData = new TriggerVolumeData(this.textBoxName.Text);
            }
            // Mirrors SetupPage2, which selects the combo item by GetShapeString.
            triggerVolumeData.Shape = TriggerVolumeData.GetShapeFromString(comboBoxShape.SelectedItem.ToString());
            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {            
            DialogResult = DialogResult.Cancel;
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // ValidateButtons revalidates all pages, so the warning label and the Finish button
            // follow every keystroke.
            entityName = this.textBoxName.Text;
            ValidateButtons();
        }

        #endregion

        #region Control Setup Methods

        private void SetupPage1()
        {
            // Clears the designer's placeholder warning text.
            labelWarning.Text = "";
        }

        private void SetupPage2()
        {
            // Edit and Clone preselect the source volume's shape; Create starts on the first list
            // item, "Cube".
            if (triggerVolumeData != null)
            {
                comboBoxShape.SelectedItem = TriggerVolumeData.GetShapeString(triggerVolumeData.Shape);
            }
            else
            {
                comboBoxShape.SelectedIndex = 0;
            }
        }

        #endregion

        #region Validation Methods

        /// <summary>
        /// Shows the current page on the wizard, while hiding the others.
        /// </summary>
        private void ShowCurrentPage()
        {
            // Both panels sit at the same location, so visibility alone decides which page shows.
            for (int i = 0; i < pages.Count; i++)
                pages[i].panel.Visible = (i == currentPage);

            labelHeading.Text = pages[currentPage].heading;
            labelSubHeading.Text = pages[currentPage].subHeading;
        }

        /// <summary>
        /// Determines whether the current page and all the pages before it are valid.
        /// Controls whether the Next or Finish button should be enabled.
        /// </summary>
        private void ValidateButtons()
        {
            // back button is enabled unless on the first page
            this.buttonBack.Enabled = (currentPage > 0);

            // next button is enabled unless on the last page
            this.buttonNext.Enabled = (currentPage < pages.Count - 1);

            // finish button is enabled if all pages are valid
            this.buttonFinish.Enabled = ValidateAllPages();
        }

        /// <summary>
        /// Performs validation on the current page only.
        /// </summary>
        private void ValidateCurrentPage()
        {
            // Any index other than 0 is treated as page 2.
            if (currentPage == 0)
                ValidatePage1();
            else
                ValidatePage2();

            ValidateButtons();
        }

        /// <summary>
        /// Validates the entity name textbox.
        /// </summary>
        private bool ValidatePage1()
        {
            bool isValid;

            // Checks run in order and the first failure sets the message; "Box 1" fails the
            // letters-and-numbers check because of its space.
            if (StringValidator.StringContainsNonAlphaNumericChars(this.entityName))
            {
                labelWarning.Text = "Name can only contain letters and numbers";
                isValid = false;
            }
            else if (!StringValidator.StringContainsAtLeastOneLetter(this.entityName))
            {
                labelWarning.Text = "Name must contain at least one letter.";
                isValid = false;
            }
            else if (EntityContainer.DoesEntityExist(entityName))
            {
                labelWarning.Text = "Name already in use";
                isValid = false;

                // Editing "Door1" without renaming it finds "Door1" already in use, but since it
                // matches initialEntityName it stays valid; in Clone or Create the same name is
                // rejected.
                if (initialEntityName == entityName && formMode == FormMode.Edit)
                    isValid = true;
            }
            else
            {
                isValid = true;
            }

            if (isValid)
                labelWarning.Text = "";

            // The result is only recorded as the page's state while page 1 is the one showing.
            if (currentPage == 0)
                this.currentPageValid = isValid;

            return isValid;
        }

        private bool ValidatePage2()
        {
            // Page 2 has no checks: the shape combo is a drop-down list, so the user can only
            // choose a listed item.
            bool isValid = true;

            if (currentPage == 1)
                currentPageValid = isValid;

            return isValid;
        }

        /// <summary>
        /// Returns true if all the pages on the wizard are valid.
        /// Returns false if one or more are invalid.
        /// </summary>
        private bool ValidateAllPages()
        {
            // The && short-circuits, so ValidatePage2 runs only when the name passes;
            // ValidatePage1 also updates the warning label as a side effect.
            return (ValidatePage1() && ValidatePage2());
        }

        #endregion

        #region Class Properties

        /// <summary>
        /// Gets the name for the new entity
        /// </summary>
        public string NewEntityName
        {
            // Tracks the textbox's latest text through textBoxName_TextChanged.
            get { return entityName; }
        }

        /// <summary>
        /// Gets whether the new entity should be added to the scene
        /// </summary>
        public bool CreateTriggerVolumeOnExit
        {
            get { return createTriggerVolumeOnExit; }
        }

        public TriggerVolumeData TriggerVolumeData
        {
            // After OK this holds the new or edited data; after Cancel in Create mode it is still
            // null.
            get { return triggerVolumeData; }
        }

        #endregion

        #region Clean-up Code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new Dratavex.Theme.Button();
            this.labelHeading = new System.Windows.Forms.Label();
            this.pictureBoxHeading = new System.Windows.Forms.PictureBox();
            this.labelName = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.page2 = new Dratavex.Theme.Panel();
            this.labelShape = new Dratavex.Theme.Label();
            this.comboBoxShape = new Dratavex.Theme.ComboBox();
            this.page1 = new Dratavex.Theme.Panel();
            this.labelWarning = new Dratavex.Theme.Label();
            this.buttonFinish = new Dratavex.Theme.Button();
            this.labelSubHeading = new System.Windows.Forms.Label();
            this.buttonBack = new Dratavex.Theme.Button();
            this.buttonNext = new Dratavex.Theme.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).BeginInit();
            this.page1.SuspendLayout();
            this.page2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(565, 177);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelHeading
            // 
            this.labelHeading.AutoSize = true;
            this.labelHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelHeading.Location = new System.Drawing.Point(17, 21);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(105, 18);
            this.labelHeading.TabIndex = 1021;
            this.labelHeading.Text = "pageHeading";
            // 
            // pictureBoxHeading
            // 
            this.pictureBoxHeading.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxHeading.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxHeading.Name = "pictureBoxHeading";
            this.pictureBoxHeading.Size = new System.Drawing.Size(628, 65);
            this.pictureBoxHeading.TabIndex = 1020;
            this.pictureBoxHeading.TabStop = false;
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
            this.textBoxName.Location = new System.Drawing.Point(90, 15);
            this.textBoxName.MaxLength = 128;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(523, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // page2
            // 
            this.page2.Controls.Add(this.labelShape);
            this.page2.Controls.Add(this.comboBoxShape);
            this.page2.Location = new System.Drawing.Point(12, 94);
            this.page2.Name = "page2";
            this.page2.Size = new System.Drawing.Size(628, 77);
            this.page2.TabIndex = 1016;
            // 
            // labelShape
            // 
            this.labelShape.AutoSize = true;
            this.labelShape.Location = new System.Drawing.Point(9, 17);
            this.labelShape.Name = "labelShape";
            this.labelShape.Size = new System.Drawing.Size(77, 13);
            this.labelShape.TabIndex = 1;
            this.labelShape.Text = "Volume shape:";
            // 
            // comboBoxShape
            // 
            this.comboBoxShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxShape.FormattingEnabled = true;
            this.comboBoxShape.Items.AddRange(new object[] {
            "Cube",
            "Cylinder"});
            this.comboBoxShape.Location = new System.Drawing.Point(90, 14);
            this.comboBoxShape.Name = "comboBoxShape";
            this.comboBoxShape.Size = new System.Drawing.Size(173, 21);
            this.comboBoxShape.TabIndex = 0;
            // 
            // page1
            // 
            this.page1.Controls.Add(this.labelWarning);
            this.page1.Controls.Add(this.textBoxName);
            this.page1.Controls.Add(this.labelName);
            this.page1.Location = new System.Drawing.Point(12, 94);
            this.page1.Name = "page1";
            this.page1.Size = new System.Drawing.Size(628, 77);
            this.page1.TabIndex = 0;
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Location = new System.Drawing.Point(87, 38);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(120, 13);
            this.labelWarning.TabIndex = 1015;
            this.labelWarning.Text = "warning text will go here";
            // 
            // buttonFinish
            // 
            this.buttonFinish.Location = new System.Drawing.Point(484, 177);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 1;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // labelSubHeading
            // 
            this.labelSubHeading.AutoSize = true;
            this.labelSubHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelSubHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSubHeading.Location = new System.Drawing.Point(28, 49);
            this.labelSubHeading.Name = "labelSubHeading";
            this.labelSubHeading.Size = new System.Drawing.Size(90, 13);
            this.labelSubHeading.TabIndex = 1022;
            this.labelSubHeading.Text = "pageSubHeading";
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(322, 177);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 1023;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(403, 177);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 1024;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // NewTriggerVolumeWizardForm
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(652, 210);
            this.Controls.Add(this.page2);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.labelSubHeading);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.pictureBoxHeading);
            this.Controls.Add(this.page1);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewTriggerVolumeWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Trigger Volume Wizard";
            this.Load += new System.EventHandler(this.NewTriggerVolumeWizardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).EndInit();
            this.page1.ResumeLayout(false);
            this.page1.PerformLayout();
            this.page2.ResumeLayout(false);
            this.page2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

        #endregion

        /// <summary>
        /// Create is set by the parameterless constructor; Clone and Edit are passed to the other
        /// one.
        /// </summary>
        public enum FormMode
        {
            Clone,
            Create,
            Edit,
        }

        #region Variable Declarations

        private FormMode formMode;

        /// <summary>
        /// List order defines page indexes: page1 is 0 and page2 is 1.
        /// </summary>
        List<PageData> pages = new List<PageData>();

        /// <summary>
        /// Index into pages, starting at 0, changed only by the Back and Next handlers.
        /// </summary>
        int currentPage;
        bool currentPageValid;

        /// <summary>
        /// The name the form opened with, compared against entityName in ValidatePage1 for Edit
        /// mode.
        /// </summary>
        string initialEntityName;
        /// <summary>
        /// Starts empty but both constructors overwrite it before the form is shown.
        /// </summary>
        string entityName = "";
        TriggerVolumeData triggerVolumeData;

        bool createTriggerVolumeOnExit;
        private IContainer components;
        private Dratavex.Theme.Button buttonCancel;
        private Label labelHeading;
        private PictureBox pictureBoxHeading;
        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Panel page1;
        private Dratavex.Theme.Label labelWarning;
        private Dratavex.Theme.Button buttonFinish;
        private Label labelSubHeading;
        private Dratavex.Theme.Button buttonBack;
        private Dratavex.Theme.Button buttonNext;
        private Dratavex.Theme.ComboBox comboBoxShape;
        private Dratavex.Theme.Panel page2;
        private Dratavex.Theme.Label labelShape;

        #endregion
    }
}
