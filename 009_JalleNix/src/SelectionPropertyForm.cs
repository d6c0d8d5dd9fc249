/*
 * Lists the choices of one SelectionProperty and writes the chosen index back to the property. The
 * choices are added on Load and the property's current index is preselected. The property changes
 * only when OK is pressed; Cancel closes the dialog and leaves it as it was.
 */
using System;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Lets the user pick one of the choices of a <see cref="SelectionProperty"/>.
    /// </summary>
    public class SelectionPropertyForm : Dratavex.Theme.Form
    {
        private SelectionProperty property;

        private Dratavex.Theme.ComboBox comboBoxChoices;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        public SelectionPropertyForm(SelectionProperty property)
        {
            this.property = property;
            // The property must be stored first, because InitializeComponent reads property.Name
            // for the window title.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.comboBoxChoices = new Dratavex.Theme.ComboBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.comboBoxChoices.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxChoices.Location = new System.Drawing.Point(12, 12);
            this.comboBoxChoices.Size = new System.Drawing.Size(198, 21);
            this.buttonOK.Location = new System.Drawing.Point(54, 44);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(135, 44);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(222, 79);
            this.Controls.Add(this.comboBoxChoices);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = property.Name;
            this.Load += new EventHandler(this.SelectionPropertyForm_Load);
            this.ResumeLayout(false);
        }

        private void SelectionPropertyForm_Load(object sender, EventArgs e)
        {
            BringToFront();
            foreach (string choice in property.Choices)
                comboBoxChoices.Items.Add(choice);
            // The index must be -1 or less than the number of choices; any other value makes the
            // ComboBox throw ArgumentOutOfRangeException.
            comboBoxChoices.SelectedIndex = property.SelectionIndex;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting the index raises the property's change event only when it really changes.
            property.SelectionIndex = comboBoxChoices.SelectedIndex;
            DialogResult = DialogResult.OK;
        }
    }
}
