/*
 * Shows a dialog prefilled with a node's name and returns the edited text through NewNodeName; OK
 * is disabled whenever the box is emptied.
 */
using System;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Asks for a new name for a logic node.
    /// </summary>
    public class RenameNodeForm : Dratavex.Theme.Form
    {
        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        public RenameNodeForm(string nodeName)
        {
            InitializeComponent();
            textBoxName.Text = nodeName;
        }

        /// <summary>
        /// The name entered by the user.
        /// </summary>
        public string NewNodeName
        {
            get { return textBoxName.Text; }
        }

        private void InitializeComponent()
        {
            this.labelName = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 15);
            this.labelName.Text = "Name:";
            this.textBoxName.Location = new System.Drawing.Point(60, 12);
            this.textBoxName.Size = new System.Drawing.Size(200, 20);
            this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(104, 44);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(185, 44);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(272, 79);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rename node";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Only the length is checked, so a name made of spaces is accepted and no other node names
        /// are compared.
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // A node always keeps a name, so an empty one cannot be accepted.
            buttonOK.Enabled = textBoxName.Text.Length > 0;
        }
    }
}
