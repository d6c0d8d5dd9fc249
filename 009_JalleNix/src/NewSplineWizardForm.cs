/*
 * A modal dialog that asks for the name of a path entity when creating, cloning or renaming one.
 * The constructors pick a starting name and put it in the text box, which fires TextChanged; that
 * copies the text into entityName and runs ValidateForm. Finish stays disabled, with a warning
 * shown, while the name has a non-alphanumeric character, has no letter, or is taken. Finish and
 * Cancel only set DialogResult, and the caller reads NewEntityName afterwards.
 */
using System;
using System.Media;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Web.Services.Protocols;

using Dratavex.Theme;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    public class NewSplineWizardForm : Dratavex.Theme.Form
    {
        public enum FormMode
        {
            Clone,
            Create,
            Edit,
        }

        FormMode formMode;

        string initialEntityName;
        string entityName;

        SplineData splineData;

        bool createSplinePointOnExit;

        public NewSplineWizardForm()
        {
            // Must run first: it creates textBoxName and wires the TextChanged handler that the
            // text assignment below triggers.
            InitializeComponent();

            formMode = FormMode.Create;

            initialEntityName = "Path";
            int i = 1;
            entityName = initialEntityName + i.ToString();

            // The first free name from "Path1" up is suggested.
            while (EntityContainer.DoesEntityExist(entityName))
            {
                i++;
                entityName = initialEntityName + i.ToString();
            }

            this.textBoxName.Text = entityName;
        }

        public NewSplineWizardForm(FormMode formMode, string sourceName, SplineData sourceData)
        {
            InitializeComponent();

            // Assigned before textBoxName.Text is set below, because the validation that
            // assignment triggers reads formMode.
            this.formMode = formMode;
            // Kept so ValidateForm can accept an unchanged name in Edit mode even though that
            // entity exists.
            initialEntityName = sourceName;
            entityName = sourceName;

            if (formMode == FormMode.Clone)
            {
                // Trailing digits are stripped, so cloning "Path12" suggests "Path1" and up.
                string basePart = entityName;
                // An all-digit name such as "42" shrinks to empty, giving "1", which then fails
                // the at-least-one-letter check.
                while (basePart.Length > 0 && char.IsDigit(basePart[basePart.Length - 1]))
                    basePart = basePart.Remove(basePart.Length - 1, 1);

                int i = 1;
                entityName = basePart + i.ToString();

                // Counts up until the name is free: if Path1 and Path2 exist, Path3 is chosen.
                while (EntityContainer.DoesEntityExist(entityName))
                {
                    i++;
                    entityName = basePart + i.ToString();
                }
            }

            // In Edit and Create mode the source name is shown unchanged, and in Create it is
            // flagged as in use if that entity exists.
            this.textBoxName.Text = entityName;
            this.splineData = sourceData;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Dratavex.Theme.Button buttonCancel;
        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.PictureBox pictureBoxHeading;
        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Panel page1;
        private Dratavex.Theme.Label labelWarning;
        private Dratavex.Theme.Button buttonFinish;
        private System.Windows.Forms.Label labelSubHeading;
        /// <summary>
        /// Only sets captions; Create keeps the window title set in InitializeComponent.
        /// </summary>
        private void NewSplineWizardForm_Load(object sender, EventArgs e)
        {
            switch (formMode)
            {
                case FormMode.Clone:
                    {
                        labelHeading.Text = "Path Name";
                        this.Text = "Clone Path Wizard";
                        labelSubHeading.Text = "Set the name of the new Path";
                    }
                    break;
                case FormMode.Edit:
                    {
                        labelHeading.Text = "Path Name";
                        this.Text = "Edit Path Wizard";
                        labelSubHeading.Text = "Set the new name of the Path";
                    }
                    break;
                case FormMode.Create:
                    {
                        labelHeading.Text = "Path Name";
                        labelSubHeading.Text = "Set the name of the new Path";
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog; Finish can only be clicked while the last
        /// validation passed.
        /// </summary>
        private void buttonFinish_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on every edit, including the constructors' own assignment, so entityName tracks the
        /// box.
        /// </summary>
        private void textBoxName_TextChanged(Object sender, EventArgs e)
        {
            entityName = textBoxName.Text;
            ValidateForm();
        }

        private void buttonAddSplinePoint_Click(Object sender, EventArgs e)
        {
            createSplinePointOnExit = true;

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The checks run in order and the first failure wins: characters, then a letter, then
        /// uniqueness. In Edit mode a name equal to the original skips the uniqueness test, so
        /// keeping "Path3" as "Path3" stays allowed.
        /// </summary>
        private void ValidateForm()
        {
            bool enabled = true;

            if (StringValidator.StringContainsNonAlphaNumericChars(entityName))
            {
                labelWarning.Text = "Name can only contain letters and numbers";
                enabled = false;
            }
            else if (!StringValidator.StringContainsAtLeastOneLetter(entityName))
            {
                labelWarning.Text = "Name must contain at least one letter.";
                enabled = false;
            }
            else if ((formMode == FormMode.Edit) && (initialEntityName == entityName))
            {
                enabled = true;
            }
            else if (EntityContainer.DoesEntityExist(entityName))
            {
                labelWarning.Text = "Name already in use";
                enabled = false;
            }

            // The warning text is written only on failure, and the label is hidden whenever Finish
            // is enabled, whatever text it last held.
            labelWarning.Visible = !enabled;
            buttonFinish.Enabled = enabled;
        }

        /// <summary>
        /// Holds the last typed text whether or not the dialog was accepted, so callers should
        /// check DialogResult first.
        /// </summary>
        public string NewEntityName
        {
            get { return entityName; }
        }

        public bool CreateSplinePointOnExit
        {
            get { return createSplinePointOnExit; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose; otherwise the call
            // goes straight to the base.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelWarning = new Dratavex.Theme.Label();
            this.buttonFinish = new Dratavex.Theme.Button();
            this.labelSubHeading = new System.Windows.Forms.Label();
            this.labelHeading = new System.Windows.Forms.Label();
            this.pictureBoxHeading = new System.Windows.Forms.PictureBox();
            this.labelName = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.page1 = new Dratavex.Theme.Panel();
            this.buttonCancel = new Dratavex.Theme.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).BeginInit();
            this.page1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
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
            // pictureBoxHeading
            // 
            this.pictureBoxHeading.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxHeading.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxHeading.Name = "pictureBoxHeading";
            this.pictureBoxHeading.Size = new System.Drawing.Size(628, 65);
            this.pictureBoxHeading.TabIndex = 1020;
            this.pictureBoxHeading.TabStop = false;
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
            // buttonFinish
            // 
            this.buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFinish.Location = new System.Drawing.Point(484, 177);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 1;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // NewSplineWizardForm
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(656, 210);
            this.Controls.Add(this.labelSubHeading);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.pictureBoxHeading);
            this.Controls.Add(this.page1);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewSplineWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Path Wizard";
            this.Load += new System.EventHandler(this.NewSplineWizardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).EndInit();
            this.page1.ResumeLayout(false);
            this.page1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
