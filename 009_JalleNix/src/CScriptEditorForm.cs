/*
 * A resizable dialog whose multi-line monospace text box is loaded with a script file's text. OK
 * and Cancel only set the dialog result, and the caller reads the edited text through
 * GetNewScript. Nothing in this form writes the file.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Edits the text of a hand-coded CScript file. The caller writes the text back on OK.
    /// </summary>
    public class CScriptEditorForm : Dratavex.Theme.Form
    {
        private Dratavex.Theme.TextBox textBoxScript;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        /// <summary>
        /// Opens with the file's current text, or empty when the file does not exist yet.
        /// </summary>
        public CScriptEditorForm(string cscriptPathName)
        {
            InitializeComponent();
            this.Text = String.Format("CScript Editor - {0}", Path.GetFileName(cscriptPathName));
            // Without this check, ReadAllText would throw FileNotFoundException for a file that is
            // not yet created.
            if (File.Exists(cscriptPathName))
            {
                textBoxScript.Text = File.ReadAllText(cscriptPathName);
            }
        }

        /// <summary>
        /// AcceptsReturn and AcceptsTab keep Enter and Tab in the text, and no AcceptButton is set,
        /// so Enter adds a line break instead of closing the dialog; Escape still cancels.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxScript = new Dratavex.Theme.TextBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.textBoxScript.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBoxScript.AcceptsReturn = true;
            this.textBoxScript.AcceptsTab = true;
            this.textBoxScript.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f);
            this.textBoxScript.Location = new System.Drawing.Point(12, 12);
            this.textBoxScript.Multiline = true;
            this.textBoxScript.Name = "textBoxScript";
            this.textBoxScript.ScrollBars = ScrollBars.Both;
            this.textBoxScript.Size = new System.Drawing.Size(600, 400);
            this.textBoxScript.TabIndex = 0;
            this.textBoxScript.WordWrap = false;
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(456, 420);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(537, 420);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(624, 455);
            this.Controls.Add(this.textBoxScript);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "CScriptEditorForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The script text as edited.
        /// </summary>
        public string GetNewScript()
        {
            return textBoxScript.Text;
        }
    }
}
