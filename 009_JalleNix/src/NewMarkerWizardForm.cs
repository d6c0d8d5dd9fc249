/*
 * A modal dialog asks for a marker name in create, clone or edit mode, suggests a starting name
 * and exposes the accepted text as NewEntityName. Create mode suggests the first unused "MarkerN".
 * Clone mode strips trailing digits from the source name and suggests the first unused numbered
 * variant. Edit mode shows the source name as it is. Every text change copies the box into
 * entityName and runs ValidateForm, which shows a warning and disables Finish until the name is
 * alphanumeric, has a letter and is unused. Load sets the window title and subheading by mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Dratavex.Theme;
using Dratavex.IO;
using Microsoft.Win32;
using Dratavex.Resource;
using Dratavex.Utils;
using Dratavex.Engine;


namespace JalleNix
{
    public class NewMarkerWizardForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Chooses the suggested name, the window texts and whether an existing name may be kept.
        /// </summary>
        private FormMode formMode;
        /// <summary>
        /// "Marker" in create mode, otherwise the source name; ValidateForm compares against it so
        /// edit mode may keep the original name.
        /// </summary>
        private string initialEntityName;
        /// <summary>
        /// The current candidate name, refreshed on every text change and returned by
        /// NewEntityName.
        /// </summary>
        string entityName;

        public NewMarkerWizardForm()
        {
            InitializeComponent();

            formMode = FormMode.Create;

            initialEntityName = "Marker";
            int i = 1;
            entityName = initialEntityName + i.ToString();

            // The first free name from "Marker1" up is suggested.
            while (EntityContainer.DoesEntityExist(entityName))
            {
                i++;
                entityName = initialEntityName + i.ToString();
            }

            this.textBoxName.Text = entityName;
        }

        public NewMarkerWizardForm(FormMode formMode, string sourceName, MarkerData sourceData)
        {
            InitializeComponent();

            this.formMode = formMode;
            initialEntityName = sourceName;
            entityName = sourceName;

            if (formMode == FormMode.Clone)
            {
                // Trailing digits are stripped, so cloning "Marker12" suggests "Marker1" and up.
                string basePart = entityName;
                // The loop stops at an empty string, so an all-digit name such as "123" gives an
                // empty base and suggestions "1", "2" and so on.
                while (basePart.Length > 0 && char.IsDigit(basePart[basePart.Length - 1]))
                    basePart = basePart.Remove(basePart.Length - 1, 1);

                int i = 1;
                entityName = basePart + i.ToString();

                // Counting starts at 1: if "Marker1" and "Marker2" exist, the loop ends on
                // "Marker3".
                while (EntityContainer.DoesEntityExist(entityName))
                {
                    i++;
                    entityName = basePart + i.ToString();
                }
            }

            this.textBoxName.Text = entityName;
        }

        private void NewMarkerWizardForm_Load(object sender, EventArgs e)
        {
            labelHeading.Text = "Marker Name";

            // Create mode keeps the designer title "Create Marker Wizard".
            if (formMode == FormMode.Clone)
            {
                this.Text = "Clone Marker Wizard";

                labelSubHeading.Text = "Set the name of the new Marker";
            }
            else if (formMode == FormMode.Edit)
            {
                this.Text = "Edit Marker Wizard";

                labelSubHeading.Text = "Set the new name of the Marker";
            }
            else
            {
                labelSubHeading.Text = "Set the name of the new Marker";
            }
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // Finish is enabled only after ValidateForm accepts the name, so an OK result always
            // carries a name that passed the checks.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        public string NewEntityName
        {
            get { return entityName; }
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            entityName = textBoxName.Text;
            ValidateForm();
        }

        /// <summary>
        /// The do/while(false) block lets each failed check break out with its own warning;
        /// reaching the end sets valid, which hides the warning and enables Finish.
        /// </summary>
        void ValidateForm()
        {
            bool valid = false;

            do
            {
                if (StringValidator.StringContainsNonAlphaNumericChars(entityName))
                {
                    labelWarning.Text = "Name can only contain letters and numbers";
                    break;
                }

                if (!StringValidator.StringContainsAtLeastOneLetter(entityName))
                {
                    labelWarning.Text = "Name must contain at least one letter.";
                    break;
                }

                // An existing name still sets the warning text, but in edit mode the label stays
                // hidden when valid becomes true.
                if (EntityContainer.DoesEntityExist(entityName) == true)
                {
                    labelWarning.Text = "Name already in use";

                    // Editing "Marker3" and leaving it as "Marker3" passes, while changing it to
                    // an existing "Marker1" breaks and stays invalid.
                    if (!(formMode == FormMode.Edit && initialEntityName == entityName))
                        break;
                }

                valid = true;
            } while (false);

            labelWarning.Visible = !valid;
            buttonFinish.Enabled = valid;
        }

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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelHeading = new System.Windows.Forms.Label();
            this.pictureBoxHeading = new System.Windows.Forms.PictureBox();
            this.labelSubHeading = new System.Windows.Forms.Label();
            this.buttonFinish = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.labelName = new Dratavex.Theme.Label();
            this.page1 = new Dratavex.Theme.Panel();
            this.labelWarning = new Dratavex.Theme.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).BeginInit();
            this.page1.SuspendLayout();
            this.SuspendLayout();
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
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Location = new System.Drawing.Point(87, 38);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(120, 13);
            this.labelWarning.TabIndex = 1015;
            this.labelWarning.Text = "warning text will go here";
            // 
            // NewMarkerWizardForm
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(656, 197);
            this.Controls.Add(this.labelSubHeading);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.pictureBoxHeading);
            this.Controls.Add(this.page1);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewMarkerWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Marker Wizard";
            this.Load += new System.EventHandler(this.NewMarkerWizardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).EndInit();
            this.page1.ResumeLayout(false);
            this.page1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
        private Dratavex.Theme.Button buttonCancel;
        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.PictureBox pictureBoxHeading;
        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Panel page1;
        private Dratavex.Theme.Label labelWarning;
        private Dratavex.Theme.Button buttonFinish;
        private System.Windows.Forms.Label labelSubHeading;
        private IContainer components;

        /// <summary>
        /// Create is the mode the parameterless constructor sets. Clone and Edit come from the
        /// other constructor.
        /// </summary>
        public enum FormMode
        {
            Clone,
            Create,
            Edit,
        }
    }
}
