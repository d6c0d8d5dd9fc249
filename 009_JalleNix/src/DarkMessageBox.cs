/*
 * Shows a message and a caption in a fixed-size themed dialog with a single OK button, and closes
 * with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DratavexTemplate
{
    /// <summary>
    /// A message box in the dark theme of the other forms: the message and an OK button.
    /// </summary>
    public class DarkMessageBox : Dratavex.Theme.Form
    {
        private Dratavex.Theme.Label labelMessage;
        private Dratavex.Theme.Button buttonOK;

        public DarkMessageBox(string message, string caption)
        {
            this.labelMessage = new Dratavex.Theme.Label();
            this.buttonOK = new Dratavex.Theme.Button();

            this.labelMessage.Location = new Point(12, 12);
            this.labelMessage.Size = new Size(320, 60);
            this.labelMessage.Text = message;

            // Because DialogResult is set on the button, a click closes the modal dialog without
            // needing a click handler.
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(257, 80);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";

            this.AcceptButton = this.buttonOK;
            // Enter and Escape both trigger the one OK button, so the dialog reports OK however it
            // is dismissed.
            this.CancelButton = this.buttonOK;
            this.ClientSize = new Size(344, 115);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = caption;
        }
    }
}
