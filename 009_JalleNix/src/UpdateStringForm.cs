/*
 * Shows a small fixed dialog that asks for one line of text, or several lines through the second
 * constructor, and hands the result back through NewText. Each constructor sets the checking state
 * before InitializeComponent builds and lays out the controls. buttonOK_Click then reads that
 * state and sets DialogResult to OK only when the text passes. Cancel closes the dialog through
 * its preset DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Asks for a new text (a name to rename something to, or a comment). A name must not be one of
    /// the existing names given, and must not be empty unless empty strings are allowed.
    /// </summary>
    public class UpdateStringForm : Dratavex.Theme.Form
    {
        private Dratavex.Theme.Label labelPrompt;
        private Dratavex.Theme.TextBox textBoxText;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        private List<string> existingStrings;
        private bool allowEmptyStrings;

        public UpdateStringForm(string title, string prompt, string text, List<string> existingStrings, bool allowEmptyStrings, bool canCancel)
        {
            this.existingStrings = existingStrings;
            this.allowEmptyStrings = allowEmptyStrings;
            // Passing false for all three text-box flags makes this form single-line, so
            // InitializeComponent makes OK the AcceptButton and Enter submits.
            InitializeComponent(title, prompt, text, false, false, false);
            this.buttonCancel.Visible = canCancel;
        }

        public UpdateStringForm(string title, string prompt, string text, bool multiline, bool wordWrap, bool verticalScrollBar)
        {
            // With an empty list and empty text allowed, neither check in buttonOK_Click can fail,
            // so OK closes the dialog with any text.
            this.existingStrings = new List<string>();
            this.allowEmptyStrings = true;
            InitializeComponent(title, prompt, text, multiline, wordWrap, verticalScrollBar);
        }

        public string NewText
        {
            get { return this.textBoxText.Text; }
        }

        /// <summary>
        /// This only sets TextBox.MaxLength, which limits what the user types; text already placed
        /// in the box by code is not cut short.
        /// </summary>
        public int MaxLength
        {
            set { this.textBoxText.MaxLength = value; }
        }

        /// <summary>
        /// The layout grows with textHeight. Single-line: height 20, buttons at y 64, client area
        /// 99 high. Multi-line: height 120, buttons at y 164, client area 199 high. In multi-line
        /// mode AcceptButton is null, so Enter adds a new line instead of pressing OK.
        /// </summary>
        private void InitializeComponent(string title, string prompt, string text, bool multiline, bool wordWrap, bool verticalScrollBar)
        {
            int textHeight = multiline ? 120 : 20;

            this.labelPrompt = new Dratavex.Theme.Label();
            this.textBoxText = new Dratavex.Theme.TextBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();

            this.labelPrompt.AutoSize = true;
            this.labelPrompt.Location = new Point(12, 12);
            this.labelPrompt.Text = prompt;

            this.textBoxText.Location = new Point(12, 32);
            this.textBoxText.Size = new Size(320, textHeight);
            this.textBoxText.Multiline = multiline;
            this.textBoxText.AcceptsReturn = multiline;
            this.textBoxText.WordWrap = wordWrap;
            this.textBoxText.ScrollBars = verticalScrollBar ? ScrollBars.Vertical : ScrollBars.None;
            this.textBoxText.Text = text;

            this.buttonOK.Location = new Point(176, 44 + textHeight);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(257, 44 + textHeight);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";

            this.AcceptButton = multiline ? null : this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(344, 79 + textHeight);
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = title;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The dialog stays open until the text is acceptable or the user cancels.
            if (!this.allowEmptyStrings && this.textBoxText.Text.Trim().Length == 0)
            {
                // The check trims first, so "   " counts as empty, but NewText still returns the
                // untrimmed text.
                MessageBox.Show(this, "Please enter a name.", this.Text);
                return;
            }

            // List.Contains compares exactly, including case and spaces, so "Name" blocks only
            // "Name", not "name" or " Name".
            if (this.existingStrings.Contains(this.textBoxText.Text))
            {
                MessageBox.Show(this, string.Format("\"{0}\" is already in use, please enter another name.", this.textBoxText.Text), this.Text);
                return;
            }

            this.DialogResult = DialogResult.OK;
        }
    }
}
