namespace JalleNix
{
    using System;
    using System.Windows.Forms;

    using Dratavex.Engine;
    using Dratavex.IO;
    using Dratavex.Maths;
    using Dratavex.Utils;

    /// <summary>
    /// Displays a wizard for creating a new Entity.
    /// </summary>
    public class NewCameraWizardForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Gets the name of the new Entity set by the user.
        /// </summary>
        public string NewEntityName
        {
            // Only meaningful after the dialog closes with OK, since Finish is enabled only for a
            // valid name. Otherwise it holds whatever was last typed.
            get { return this.entityName; }
        }

        /// <summary>
        /// Identifies what mode the form is in.
        /// </summary>
        public enum FormMode
        {
            /// <summary>
            /// The form is creating a new Entity with a name taken from another Entity.
            /// </summary>
            Clone,

            /// <summary>
            /// The form is creating a new Entity.
            /// </summary>
            Create,

            /// <summary>
            /// The form is editing the name a new Entity.
            /// </summary>
            Edit
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on the explicit dispose path, not during
            // finalization.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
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
            this.labelWarning = new Dratavex.Theme.Label();
            this.labelHeading = new System.Windows.Forms.Label();
            this.pictureBoxHeading = new System.Windows.Forms.PictureBox();
            this.buttonFinish = new Dratavex.Theme.Button();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.labelSubHeading = new System.Windows.Forms.Label();
            this.labelName = new Dratavex.Theme.Label();
            this.page1 = new Dratavex.Theme.Panel();
            this.buttonCancel = new Dratavex.Theme.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).BeginInit();
            this.page1.SuspendLayout();
            this.SuspendLayout();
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
            // labelHeading
            // 
            this.labelHeading.AutoSize = true;
            this.labelHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelHeading.Location = new System.Drawing.Point(17, 21);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(105, 18);
            this.labelHeading.TabIndex = 1027;
            this.labelHeading.Text = "pageHeading";
            // 
            // pictureBoxHeading
            // 
            this.pictureBoxHeading.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxHeading.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxHeading.Name = "pictureBoxHeading";
            this.pictureBoxHeading.Size = new System.Drawing.Size(628, 65);
            this.pictureBoxHeading.TabIndex = 1026;
            this.pictureBoxHeading.TabStop = false;
            // 
            // buttonFinish
            // 
            this.buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFinish.Location = new System.Drawing.Point(484, 162);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 1;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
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
            // labelSubHeading
            // 
            this.labelSubHeading.AutoSize = true;
            this.labelSubHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelSubHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSubHeading.Location = new System.Drawing.Point(28, 49);
            this.labelSubHeading.Name = "labelSubHeading";
            this.labelSubHeading.Size = new System.Drawing.Size(90, 13);
            this.labelSubHeading.TabIndex = 1028;
            this.labelSubHeading.Text = "pageSubHeading";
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
            // page1
            // 
            this.page1.Controls.Add(this.labelWarning);
            this.page1.Controls.Add(this.textBoxName);
            this.page1.Controls.Add(this.labelName);
            this.page1.Location = new System.Drawing.Point(12, 94);
            this.page1.Name = "page1";
            this.page1.Size = new System.Drawing.Size(628, 62);
            this.page1.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(565, 162);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // NewCameraWizardForm
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(656, 202);
            this.Controls.Add(this.labelSubHeading);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.pictureBoxHeading);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.page1);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewCameraWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Camera Wizard";
            this.Load += new System.EventHandler(this.NewCameraWizardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).EndInit();
            this.page1.ResumeLayout(false);
            this.page1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Dratavex.Theme.Label labelWarning;
        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.PictureBox pictureBoxHeading;
        private Dratavex.Theme.Button buttonFinish;
        private Dratavex.Theme.TextBox textBoxName;
        private System.Windows.Forms.Label labelSubHeading;
        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.Panel page1;
        private Dratavex.Theme.Button buttonCancel;

        #region Variables
        private System.ComponentModel.IContainer components;

        private FormMode formMode;
        private string initialEntityName = "Camera";
        private string entityName = string.Empty;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NewCameraWizardForm" /> class in create
        /// mode, suggesting the first free name from "Camera1" up.
        /// </summary>
        public NewCameraWizardForm()
        {
            this.InitializeComponent();
            this.formMode = FormMode.Create;

            int counter = 1;
            this.entityName = this.initialEntityName + counter.ToString();

            while (EntityContainer.DoesEntityExist(this.entityName))
            {
                counter++;
                this.entityName = this.initialEntityName + counter.ToString();
            }

            this.textBoxName.Text = this.entityName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NewCameraWizardForm" /> class.
        /// </summary>
        /// <param name="formMode">The mode the form should be in (clone, create or edit).</param>
        /// <param name="sourceName">The name of the initial Entity.</param>
        /// <param name="sourceData">The camera data of the initial Entity.</param>
        public NewCameraWizardForm(FormMode formMode, string sourceName, CameraData sourceData)
        {
            // Controls must exist before the constructor writes to textBoxName below.
            this.InitializeComponent();
            this.formMode = formMode;

            // Kept unchanged so Edit mode can recognise the entity's own name during validation.
            this.initialEntityName = sourceName;
            this.entityName = sourceName;

            if (formMode == FormMode.Clone)
            {
                // Get the default prefix and remove any numbers at the end
                string baseName = this.entityName;
                // Strip trailing digits so the numbering restarts from the bare prefix. For
                // example, "Camera12" becomes "Camera". A name made only of digits leaves an empty
                // prefix.
                while (baseName.Length > 0 && char.IsDigit(baseName[baseName.Length - 1]))
                {
                    baseName = baseName.Remove(baseName.Length - 1, 1);
                }

                // Check if the default name already exists, incrementing a counter if it does.
                int counter = 1;
                this.entityName = baseName + counter.ToString();

                // Take the first free number. If "Camera1" and "Camera2" exist, the suggestion
                // becomes "Camera3".
                while (EntityContainer.DoesEntityExist(this.entityName))
                {
                    counter++;
                    this.entityName = baseName + counter.ToString();
                }
            }

            // Setting the text raises TextChanged when the value differs from the box's current
            // text, so ValidateForm runs here and sets the warning and Finish state before the
            // dialog is shown.
            this.textBoxName.Text = this.entityName;
        }

        /// <summary>
        /// Called the first time the form is loaded.
        /// </summary>
        /// <param name="sender">The origin of the event.</param>
        /// <param name="e">The arguments.</param>
        private void NewCameraWizardForm_Load(object sender, EventArgs e)
        {
            this.labelHeading.Text = "Camera Name";
            this.labelSubHeading.Text = "Set the name of the new Camera";

            // Edit also replaces the sub-heading, because the entity already exists and is being
            // renamed.
            switch (this.formMode)
            {
                case FormMode.Clone: this.Text = "Clone Camera Wizard"; break;
                case FormMode.Create: this.Text = "Create Camera Wizard"; break;
                case FormMode.Edit:
                    this.Text = "Edit Camera Wizard";
                    this.labelSubHeading.Text = "Set the new name of the Camera";
                    break;
            }
        }

        /// <summary>
        /// Called when the text in the Name textbox changes.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The caller of the event.</param>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // Keep the field in step with every edit, so NewEntityName always returns the latest
            // typed text.
            this.entityName = this.textBoxName.Text;
            this.ValidateForm();
        }

        /// <summary>
        /// Validates all of the controls on the form, showing warning labels if anything needs to be changed.
        /// </summary>
        private void ValidateForm()
        {
            bool valid;

            // The checks run in order and only the first failing rule's message is shown. The
            // existence lookup is reached only for names that pass both character rules.
            if (StringValidator.StringContainsNonAlphaNumericChars(this.entityName))
            {
                this.labelWarning.Text = "Name can only contain letters and numbers";
                valid = false;
            }
            else if (!StringValidator.StringContainsAtLeastOneLetter(this.entityName))
            {
                this.labelWarning.Text = "Name must contain at least one letter.";
                valid = false;
            }
            else if (EntityContainer.DoesEntityExist(this.entityName))
            {
                this.labelWarning.Text = "Name already in use";
                valid = false;

                // In Edit mode, keeping the unchanged name is accepted, because the existing
                // entity with that name is the one being renamed. The == comparison is
                // case-sensitive and ordinal.
                if (this.formMode == FormMode.Edit)
                {
                    if (this.initialEntityName == this.entityName)
                    {
                        valid = true;
                    }
                }
            }
            else
            {
                valid = true;
            }

            // The warning is visible exactly when Finish is disabled, so the message on screen
            // always matches the blocked state.
            this.labelWarning.Visible = !valid;
            this.buttonFinish.Enabled = valid;
        }

        /// <summary>
        /// Called when the finish button is clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The caller of the event.</param>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and returns OK to the caller of
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Called when the cancel button is clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The caller of the event.</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
