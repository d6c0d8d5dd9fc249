/*
 * Edits a FloatProperty in a dialog. The load handler copies the property's bounds and value into
 * the numeric box, and OK stays enabled only while the box reports a valid number. Only the OK
 * click writes the value back, so cancelling leaves the property unchanged.
 */
using System;
using System.Windows.Forms;

using Dratavex.Forms;

namespace JalleNix
{
    /// <summary>
    /// Represents a property form for the <see cref="FloatProperty"/> class.
    /// </summary>
    public class FloatPropertyForm : Dratavex.Theme.Form
    {
        private FloatProperty property;

        private DratavexNumericTextBox numeric;
        private Dratavex.Theme.Label labelValue;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        public FloatPropertyForm(FloatProperty property)
        {
            this.property = property;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.numeric = new DratavexNumericTextBox();
            this.labelValue = new Dratavex.Theme.Label();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.labelValue.AutoSize = true;
            this.labelValue.Location = new System.Drawing.Point(12, 15);
            this.labelValue.Text = "Value:";
            this.numeric.Location = new System.Drawing.Point(60, 12);
            this.numeric.Size = new System.Drawing.Size(150, 20);
            this.numeric.NumericValueChanged += new EventHandler(this.numeric_NumericValueChanged);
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
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.numeric);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = property.Name;
            this.Load += new EventHandler(this.FloatPropertyForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void FloatPropertyForm_Load(object sender, EventArgs e)
        {
            BringToFront();
            // The minimum is lowered first, since each bound is only accepted inside the other.
            numeric.MinValue = property.Min;
            numeric.MaxValue = property.Max;
            numeric.NumericValue = property.Value;
        }

        private void numeric_NumericValueChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = numeric.Valid;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // This is the only place the property changes; setting DialogResult then closes the
            // dialog.
            property.Value = numeric.NumericValue;
            DialogResult = DialogResult.OK;
        }
    }
}
