/*
 * Dialog for naming a locale and editing its collect and leave text, used either to create a
 * locale from a suggested name or to edit an existing one. Each constructor collects the names of
 * the other locales. Validation rejects a name in that list or an empty name, showing a warning
 * and disabling OK. On load, a taken suggested name is replaced by its base plus the lowest free
 * number. The LocaleInfo property reads the result back from the text boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Theme;
using Dratavex.IO;
using Form = Dratavex.Theme.Form;
using Label = Dratavex.Theme.Label;
using TextBox = Dratavex.Theme.TextBox;
using Button = Dratavex.Theme.Button;
using GroupBox = Dratavex.Theme.GroupBox;

namespace JalleNix
{
    public class LocalePropertiesForm : Form
    {
        #region Private Fields

        string suggestedName;
        List<string> existingLocaleNames;

        #endregion

        #region Initialisation

        /// <summary>
        /// Creation mode: every existing locale name counts as taken, and the name box is left for
        /// the Load handler to fill from suggestedName.
        /// </summary>
        public LocalePropertiesForm(string suggestedName, Dictionary<Guid, LocaleInfo> locales, string collectText, string leaveText)
        {
            this.InitializeComponent();
            this.suggestedName = suggestedName;
            this.existingLocaleNames = new List<string>();

            foreach (KeyValuePair<Guid, LocaleInfo> pair in locales)
            {
                this.existingLocaleNames.Add(pair.Value.LocaleName);
            }

            this.textBoxCollect.Text = collectText;
            this.textBoxLeave.Text = leaveText;
        }

        /// <summary>
        /// Edit mode: the edited locale's own name is left out of the taken list, so keeping it
        /// unchanged passes validation. A null suggestedName makes the Load handler skip renaming.
        /// </summary>
        public LocalePropertiesForm(LocaleInfo localeInfo, Dictionary<Guid, LocaleInfo> locales)
        {
            this.InitializeComponent();

            this.suggestedName = null;
            this.existingLocaleNames = new List<string>();

            foreach (KeyValuePair<Guid, LocaleInfo> pair in locales)
            {
                if (localeInfo.LocaleName != pair.Value.LocaleName)
                {
                    this.existingLocaleNames.Add(pair.Value.LocaleName);
                }
            }

            this.textBoxName.Text = localeInfo.LocaleName;
            this.textBoxCollect.Text = localeInfo.CollectText;
            this.textBoxLeave.Text = localeInfo.LeaveText;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds a new LocaleInfo from the current text box contents on each read, so callers
        /// should read it after the dialog closes with OK.
        /// </summary>
        public LocaleInfo LocaleInfo
        {
            get
            {
                return new LocaleInfo(this.textBoxName.Text, this.textBoxCollect.Text, this.textBoxLeave.Text);
            }
        }

        #endregion

        #region Private Event Handlers

        /// <summary>
        /// A free suggested name is used as is. A taken one has its trailing digits stripped before
        /// numbering starts.
        /// </summary>
        void LocalePropertiesForm_Load(object sender, EventArgs e)
        {
            if (this.suggestedName == null)
            {
                return;
            }

            if (!this.existingLocaleNames.Contains(this.suggestedName))
            {
                this.textBoxName.Text = this.suggestedName;
                return;
            }

            // Remove any numbers from the end of the suggested name
            while (this.suggestedName.Length > 0 && char.IsDigit(this.suggestedName[this.suggestedName.Length - 1]))
            {
                this.suggestedName = this.suggestedName.Remove(this.suggestedName.Length - 1, 1);
            }

            // Numbering starts at 1. For example, if "Locale" and "Locale1" are taken and the
            // suggestion is "Locale1", it is stripped to "Locale", "Locale1" is skipped and
            // "Locale2" is chosen. An all-digit suggestion such as "12" strips to "" and becomes
            // "1".
            int num = 1;
            string newName = this.suggestedName + num.ToString();
            while (this.existingLocaleNames.Contains(newName))
            {
                num++;
                newName = this.suggestedName + num.ToString();
            }

            this.textBoxName.Text = newName;
        }

        void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        void textBoxName_TextChanged(object sender, EventArgs e)
        {
            this.ValidateForm();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs only from the name box's TextChanged handler. The duplicate check comes first, so
        /// the empty-name message appears only when no taken name matches the empty text.
        /// </summary>
        void ValidateForm()
        {
            bool valid = true;
            if (this.existingLocaleNames.Contains(this.textBoxName.Text))
            {
                this.labelWarning.Text = "Locale name already in use";
                valid = false;
            }
            else if (this.textBoxName.Text.Length == 0)
            {
                this.labelWarning.Text = "Name must have at least one character";
                valid = false;
            }

            this.labelWarning.Visible = !valid;
            this.buttonOK.Enabled = valid;
        }

        #endregion

        /// <summary>
        /// All three text boxes are capped at 32 characters, which bounds every name this dialog
        /// can return.
        /// </summary>
        void InitializeComponent()
        {
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.labelWarning = new Label();
            this.textBoxCollect = new TextBox();
            this.labelCollect = new Label();
            this.textBoxLeave = new TextBox();
            this.labelLeave = new Label();
            this.groupBoxJourneyWide = new GroupBox();
            this.groupBoxJourneyWide.SuspendLayout();
            this.SuspendLayout();
            //
            // labelName
            //
            this.labelName.AutoSize = true;
            this.labelName.ForeColor = Color.Ivory;
            this.labelName.Location = new Point(9, 15);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(38, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            //
            // labelWarning
            //
            this.labelWarning.AutoSize = true;
            this.labelWarning.ForeColor = Color.Ivory;
            this.labelWarning.Location = new Point(60, 46);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new Size(193, 13);
            this.labelWarning.TabIndex = 2;
            this.labelWarning.Text = "Name must have at least one character";
            this.labelWarning.Visible = false;
            //
            // textBoxCollect
            //
            this.textBoxCollect.Location = new Point(63, 32);
            this.textBoxCollect.MaxLength = 32;
            this.textBoxCollect.Name = "textBoxCollect";
            this.textBoxCollect.Size = new Size(186, 20);
            this.textBoxCollect.TabIndex = 1;
            //
            // labelCollect
            //
            this.labelCollect.AutoSize = true;
            this.labelCollect.ForeColor = Color.Ivory;
            this.labelCollect.Location = new Point(9, 35);
            this.labelCollect.Name = "labelCollect";
            this.labelCollect.Size = new Size(42, 13);
            this.labelCollect.TabIndex = 0;
            this.labelCollect.Text = "Collect:";
            //
            // textBoxLeave
            //
            this.textBoxLeave.Location = new Point(63, 58);
            this.textBoxLeave.MaxLength = 32;
            this.textBoxLeave.Name = "textBoxLeave";
            this.textBoxLeave.Size = new Size(186, 20);
            this.textBoxLeave.TabIndex = 3;
            //
            // labelLeave
            //
            this.labelLeave.AutoSize = true;
            this.labelLeave.ForeColor = Color.Ivory;
            this.labelLeave.Location = new Point(9, 61);
            this.labelLeave.Name = "labelLeave";
            this.labelLeave.Size = new Size(40, 13);
            this.labelLeave.TabIndex = 2;
            this.labelLeave.Text = "Leave:";
            //
            // groupBoxJourneyWide
            //
            this.groupBoxJourneyWide.Controls.Add(this.textBoxCollect);
            this.groupBoxJourneyWide.Controls.Add(this.textBoxLeave);
            this.groupBoxJourneyWide.Controls.Add(this.labelCollect);
            this.groupBoxJourneyWide.Controls.Add(this.labelLeave);
            this.groupBoxJourneyWide.ForeColor = Color.Ivory;
            this.groupBoxJourneyWide.Location = new Point(12, 73);
            this.groupBoxJourneyWide.Name = "groupBoxJourneyWide";
            this.groupBoxJourneyWide.Size = new Size(266, 100);
            this.groupBoxJourneyWide.TabIndex = 3;
            this.groupBoxJourneyWide.TabStop = false;
            this.groupBoxJourneyWide.Text = "Journey-wide localised text";
            //
            // buttonOK
            //
            this.buttonOK.FlatStyle = FlatStyle.Popup;
            this.buttonOK.ForeColor = Color.Ivory;
            this.buttonOK.Location = new Point(122, 190);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.FlatStyle = FlatStyle.Popup;
            this.buttonCancel.ForeColor = Color.Ivory;
            this.buttonCancel.Location = new Point(203, 190);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            //
            // textBoxName
            //
            this.textBoxName.Location = new Point(63, 12);
            this.textBoxName.MaxLength = 32;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(221, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);
            //
            // LocalePropertiesForm
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.FromArgb(59, 59, 59);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(293, 226);
            this.Controls.Add(this.groupBoxJourneyWide);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocalePropertiesForm";
            this.ShowIcon = false;
            this.Text = "Locale Properties";
            this.Load += new EventHandler(this.LocalePropertiesForm_Load);
            this.groupBoxJourneyWide.ResumeLayout(false);
            this.groupBoxJourneyWide.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        IContainer components;
        Label labelName;
        TextBox textBoxName;
        Button buttonOK;
        Button buttonCancel;
        Label labelWarning;
        TextBox textBoxCollect;
        Label labelCollect;
        TextBox textBoxLeave;
        Label labelLeave;
        GroupBox groupBoxJourneyWide;
    }
}
