/*
 * Shows a dialog with one text box and OK/Cancel buttons, and keeps OK enabled only while the
 * entered text passes ValidateDialog. Every text change reruns that check, and the caller reads
 * NewText and NameChanged after the dialog closes. The constructor stores the name list and the
 * empty-string rule before its last validation, so the button state on opening already reflects
 * them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Asks for a new name or text. OK stays disabled while the text is a name already in the list
    /// of existing names, or is empty and empty strings are not allowed.
    /// </summary>
    public class RenameForm : Dratavex.Theme.Form
    {
        private Dratavex.Theme.Label labelPrompt;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;
        private string originalText;
        private List<string> existingNames;
        private bool allowEmptyStrings;

        public RenameForm(string title, string prompt, string currentText, List<string> existingNames, bool allowEmptyStrings)
            : this(title, prompt, currentText, existingNames, allowEmptyStrings, true)
        {
        }

        /// <summary>
        /// Hides Cancel when canCancel is false; the shorter constructor always passes true.
        /// </summary>
        public RenameForm(string title, string prompt, string currentText, List<string> existingNames, bool allowEmptyStrings, bool canCancel)
        {
            InitializeComponent();
            this.Text = title;
            this.labelPrompt.Text = prompt;
            this.textBoxName.Text = currentText;
            // Kept so NameChanged can compare the final text against it.
            this.originalText = currentText;
            this.existingNames = existingNames;
            this.allowEmptyStrings = allowEmptyStrings;
            this.buttonCancel.Visible = canCancel;
            // Setting the text above can already fire TextChanged while the list and empty rule
            // are not yet stored; this call recomputes OK with them.
            ValidateDialog();
        }

        private void InitializeComponent()
        {
            this.labelPrompt = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.labelPrompt.AutoSize = true;
            this.labelPrompt.Location = new System.Drawing.Point(12, 9);
            this.labelPrompt.Name = "labelPrompt";
            this.textBoxName.Location = new System.Drawing.Point(12, 28);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(300, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.buttonOK.Location = new System.Drawing.Point(156, 60);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(237, 60);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 95);
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "RenameForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            ValidateDialog();
        }

        private void ValidateDialog()
        {
            string text = this.textBoxName.Text;
            // A name the list holds is refused, the current one too: callers leave it out of the
            // list where keeping it is allowed.
            bool taken = existingNames != null && existingNames.Contains(text);
            // Whitespace counts as empty: "  " trims to length 0 and disables OK unless empty
            // strings are allowed.
            bool empty = !allowEmptyStrings && text.Trim().Length == 0;
            this.buttonOK.Enabled = !taken && !empty;
        }

        /// <summary>
        /// The text entered.
        /// </summary>
        public string NewText
        {
            get { return this.textBoxName.Text; }
        }

        /// <summary>
        /// True when the text entered differs from the text the form opened with.
        /// </summary>
        public bool NameChanged
        {
            // String inequality is case-sensitive, so editing "Node" to "node" counts as a change.
            get { return this.textBoxName.Text != originalText; }
        }

        public int MaxLength
        {
            get { return this.textBoxName.MaxLength; }
            set { this.textBoxName.MaxLength = value; }
        }
    }
}
