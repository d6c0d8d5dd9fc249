/*
 * A themed modal dialog edits the Text of a TextProperty. Loading copies the property's text into
 * the text box, and each edit runs validation that shows a warning and disables OK when the text
 * fails. OK writes the text back and closes with DialogResult.OK, while Cancel closes without
 * touching the property. The property passed to a constructor is read by load, validation and OK,
 * so a null property throws once the form loads.
 */
using Dratavex.Engine;
using Dratavex.Utils;
using System;
using System.Windows.Forms;

namespace JalleNix
{
    public partial class TextPropertyForm : Dratavex.Theme.Form
    {
        private System.ComponentModel.IContainer components;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Label labelSelection;
        private Dratavex.Theme.TextBox textBoxText;
        private Dratavex.Theme.Label labelWarning;
        /// <summary>
        /// The TextProperty being edited; OK changes it in place, so any holder of the same object
        /// sees the new text.
        /// </summary>
        private TextProperty property = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.labelSelection = new Dratavex.Theme.Label();
            this.textBoxText = new Dratavex.Theme.TextBox();
            this.labelWarning = new Dratavex.Theme.Label();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.FlatStyle = FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(163, 63);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(82, 63);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // labelSelection
            // 
            this.labelSelection.AutoSize = true;
            this.labelSelection.ForeColor = System.Drawing.Color.Ivory;
            this.labelSelection.Location = new System.Drawing.Point(8, 15);
            this.labelSelection.Name = "labelSelection";
            this.labelSelection.Size = new System.Drawing.Size(54, 13);
            this.labelSelection.TabIndex = 15;
            this.labelSelection.Text = "Selection:";
            // 
            // textBoxText
            // 
            this.textBoxText.Location = new System.Drawing.Point(68, 12);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(170, 20);
            this.textBoxText.TabIndex = 0;
            this.textBoxText.TextChanged += new EventHandler(textBoxText_TextChanged);
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Location = new System.Drawing.Point(25, 35);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(0, 13);
            this.labelWarning.TabIndex = 19;
            // 
            // TextPropertyForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(248, 98);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelSelection);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextPropertyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Text Property";
            this.Load += new EventHandler(TextPropertyForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Gives the control the theme colours.
        /// </summary>
        private static void ApplyThemeColors(Control control)
        {
            control.BackColor = Dratavex.Theme.ThemeManager.BackColor;
            control.ForeColor = Dratavex.Theme.ThemeManager.ForeColor;
        }

        /// <summary>
        /// TextPropertyForm constructor which expects a TextProperty that defines the context for this form instance.
        /// </summary>
        /// <param name="property">TextProperty that defines the context for this form instance</param>
        /// <param name="textType"></param>
        public TextPropertyForm(TextProperty property, string textType)
        {
            // Theme colours are set before InitializeComponent, which then replaces BackColor with
            // a fixed grey, so only the theme ForeColor survives on the form itself.
            ApplyThemeColors(this);
            this.property = property;
            InitializeComponent();
        }

        /// <summary>
        /// TextPropertyForm constructor which expects a TextProperty that defines the context for this form instance.
        /// </summary>
        /// <param name="property">TextProperty that defines the context for this form instance</param>
        public TextPropertyForm(TextProperty property)
        {
            ApplyThemeColors(this);
            this.property = property;
            InitializeComponent();
        }

        private void TextPropertyForm_Load(object sender, EventArgs e)
        {
            this.BringToFront();
            // Assigning a different value raises TextChanged, so the starting text is validated
            // before the user types.
            textBoxText.Text = property.Text;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            property.Text = textBoxText.Text;
            // buttonOK has no DialogResult in the designer, so this assignment is what closes the
            // modal form.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            ValidateText();
        }

        #region Validation
        /// <summary>
        /// Called when text in the textbox changes.
        /// </summary>
        private void ValidateText()
        {
            bool validate = true;

            StringBankPublisher.ValidateString(textBoxText.Text);

            // Apply validation when the property requires it.
            if (property.TextValidation)
            {
                // Checks can fail together and each overwrites labelWarning, so the last failing
                // check's message is shown; with validation on and no length limit, "!!" ends on
                // "can only contain letters and numbers".
                if (!StringValidator.StringContainsAtLeastOneLetter(textBoxText.Text))
                {
                    labelWarning.Text = string.Format("{0} must contain at least one character", property.TextContext);
                    validate = false;
                }

                if (StringValidator.StringContainsNonAlphaNumericChars(textBoxText.Text))
                {
                    labelWarning.Text = string.Format("{0} can only contain letters and numbers", property.TextContext);
                    validate = false;
                }
            }

            // Check if length exceeds.
            if (property.MaxLength > 0 && textBoxText.Text.Length > property.MaxLength)
            {
                // MaxLength of zero or less means no limit; with MaxLength 5, "abcdef" (length 6)
                // shows "must not exceed length of 5".
                labelWarning.Text = string.Format("{0} must not exceed length of {1}", property.TextContext, this.property.MaxLength);
                validate = false;
            }

            // validate starts true, so only a failing check hides OK; when hidden, labelWarning
            // keeps its old text.
            labelWarning.Visible = !validate;
            buttonOK.Enabled = validate;
        }
        #endregion
    }
}
