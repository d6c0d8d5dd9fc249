/*
 * Dialog that edits an IntCounterHybridProperty as either a fixed integer or a named counter. Load
 * copies the property's mode, value and counter name into the controls, and the radio buttons'
 * CheckedChanged handlers switch which input is enabled and when OK may be pressed. OK writes the
 * chosen mode back and resets the field that mode does not use; Cancel changes nothing.
 */
using System;
using Dratavex.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalleNix
{
	/// <summary>
	/// Summary description for IntCounterHybridPropertyForm.
	/// </summary>
	public class IntCounterHybridPropertyForm : Dratavex.Theme.Form
	{
		private IntCounterHybridProperty property;

		public IntCounterHybridPropertyForm(IntCounterHybridProperty property)
		{
			InitializeComponent();
			this.property = property;
		}

		private System.ComponentModel.IContainer components = null;
		private Dratavex.Theme.Button buttonCancel;
		private Dratavex.Theme.Button buttonOK;
		private Dratavex.Forms.DratavexNumericTextBox numeric;
		private Dratavex.Theme.RadioButton radioButtonValue;
		private Dratavex.Theme.RadioButton radioButtonCounter;
		private Dratavex.Theme.Button buttonSelectCounter;
		private Dratavex.Theme.TextBox textBoxCounter;

		private void IntCounterHybridPropertyForm_Load(object sender, EventArgs e)
		{
			BringToFront(); // Since CounterProperty disables it 

			// Initialize value

			radioButtonValue.Checked = property.ValueMode == IntCounterHybridProperty.Mode.Value;

			// Setting Checked raises CheckedChanged, so the matching handler sets the enabled
			// state of the inputs.
			radioButtonCounter.Checked = property.ValueMode == IntCounterHybridProperty.Mode.Counter;
			
			numeric.Text = property.Value.ToString();
			
			textBoxCounter.Text = property.CounterName;
		}

		private void radioButtonValue_CheckedChanged(object sender, EventArgs e)
		{
			// Enable editing of numeric
			numeric.Enabled = true;

			textBoxCounter.Enabled = false; // disable editing of textBoxCounter

			// Disable counter selection
			buttonSelectCounter.Enabled = false;
			// In value mode, OK is allowed only while the numeric box holds a valid integer within
			// the Int32 range set in InitializeComponent.
			buttonOK.Enabled = numeric.Valid;
		}

		private void radioButtonCounter_CheckedChanged(object sender, EventArgs e)
		{
			// Disable editing numeric
			numeric.Enabled = false;

			textBoxCounter.Enabled = true; // enable editing of textBoxCounter

			// Enable counter selection
			buttonSelectCounter.Enabled = true;
			// Counter mode allows OK whatever the counter text box contains.
			buttonOK.Enabled = true;
		}

		private void buttonSelectCounter_Click(object sender, EventArgs e)
		{
			// The counter text box is read-only, so a name can only be entered through this nested
			// dialog.
			using (CounterPropertyForm cpf = new CounterPropertyForm())
			{
				DialogResult result = cpf.ShowDialog();
				
				if (result == DialogResult.OK)
				{
					textBoxCounter.Text = cpf.SelectedCounter;
					MainForm.TheMainForm.LogicDatabase.ValidateAllCounterPropertyReferences();
				}
			}
		}

		/// <summary>
		/// Only value mode depends on the number's validity, so counter mode leaves OK alone.
		/// </summary>
		private void numeric_NumericValueChanged(object sender, EventArgs e)
		{
			// Check numeric validity
			if (radioButtonValue.Checked)
				buttonOK.Enabled = numeric.Valid;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Save
			if (radioButtonValue.Checked)
			{
				property.ValueMode = IntCounterHybridProperty.Mode.Value;
				// NumericValue is a float (the designer sets 0F), so it is cast back to int.
				property.Value = (int)numeric.NumericValue;
				property.CounterName = "{None}";
			}
			else if (radioButtonCounter.Checked)
			{
				property.ValueMode = IntCounterHybridProperty.Mode.Counter;
				// The unused field is reset in each mode: here the value becomes 0, and in value
				// mode the counter name becomes "{None}".
				property.Value = 0;
				property.CounterName = textBoxCounter.Text;				
			}

			// If neither radio button is checked, the dialog still returns OK without changing the
			// property.
			DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Enter triggers OK and Escape triggers Cancel via AcceptButton and CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCancel = new Dratavex.Theme.Button();
			this.buttonOK = new Dratavex.Theme.Button();
			this.numeric = new Dratavex.Forms.DratavexNumericTextBox();
			this.radioButtonValue = new Dratavex.Theme.RadioButton();
			this.radioButtonCounter = new Dratavex.Theme.RadioButton();
			this.buttonSelectCounter = new Dratavex.Theme.Button();
			this.textBoxCounter = new Dratavex.Theme.TextBox();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ForeColor = Color.Black;
			this.buttonCancel.Location = new System.Drawing.Point(224, 89);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.ForeColor = System.Drawing.Color.Black;
			this.buttonOK.Location = new System.Drawing.Point(143, 89);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// numeric
			// 
			this.numeric.AllowDecimal = false;
			this.numeric.Location = new System.Drawing.Point(85, 11);
			this.numeric.MaxValue = Int32.MaxValue;
			this.numeric.MinValue = Int32.MinValue;
			this.numeric.Name = "numeric";
			this.numeric.NumericValue = 0F;
			this.numeric.Size = new System.Drawing.Size(164, 20);
			this.numeric.TabIndex = 6;
			this.numeric.Text = "0";
			this.numeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numeric.NumericValueChanged += new System.EventHandler(this.numeric_NumericValueChanged);
			// 
			// radioButtonValue
			// 
			this.radioButtonValue.AutoSize = true;
			this.radioButtonValue.ForeColor = Color.Black;
			this.radioButtonValue.Location = new System.Drawing.Point(12, 12);
			this.radioButtonValue.Name = "radioButtonValue";
			this.radioButtonValue.Size = new System.Drawing.Size(55, 17);
			this.radioButtonValue.TabIndex = 0;
			this.radioButtonValue.TabStop = true;
			this.radioButtonValue.Text = "Value:";
			this.radioButtonValue.UseVisualStyleBackColor = true;
			this.radioButtonValue.CheckedChanged += new System.EventHandler(this.radioButtonValue_CheckedChanged);
			// 
			// radioButtonCounter
			// 
			this.radioButtonCounter.AutoSize = true;
			this.radioButtonCounter.ForeColor = Color.Black;
			this.radioButtonCounter.Location = new System.Drawing.Point(12, 47);
			this.radioButtonCounter.Name = "radioButtonCounter";
			this.radioButtonCounter.Size = new System.Drawing.Size(65, 17);
			this.radioButtonCounter.TabIndex = 2;
			this.radioButtonCounter.TabStop = true;
			this.radioButtonCounter.Text = "Counter:";
			this.radioButtonCounter.UseVisualStyleBackColor = true;
			this.radioButtonCounter.CheckedChanged += new System.EventHandler(this.radioButtonCounter_CheckedChanged);
			// 
			// buttonSelectCounter
			// 
			this.buttonSelectCounter.ForeColor = Color.Black;
			this.buttonSelectCounter.Location = new System.Drawing.Point(255, 44);
			this.buttonSelectCounter.Name = "buttonSelectCounter";
			this.buttonSelectCounter.Size = new System.Drawing.Size(46, 23);
			this.buttonSelectCounter.TabIndex = 3;
			this.buttonSelectCounter.Text = "...";
			this.buttonSelectCounter.UseVisualStyleBackColor = true;
			this.buttonSelectCounter.Click += new System.EventHandler(this.buttonSelectCounter_Click);
			// 
			// textBoxCounter
			// 
			this.textBoxCounter.ReadOnly = true;
			this.textBoxCounter.Location = new System.Drawing.Point(85, 46);
			this.textBoxCounter.Name = "textBoxCounter";
			this.textBoxCounter.Size = new System.Drawing.Size(164, 20);
			this.textBoxCounter.TabIndex = 3;
			// 
			// IntCounterHybridPropertyForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(311, 124);
			this.Controls.Add(this.textBoxCounter);
			this.Controls.Add(this.buttonSelectCounter);
			this.Controls.Add(this.radioButtonCounter);
			this.Controls.Add(this.radioButtonValue);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.numeric);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IntCounterHybridPropertyForm";
			this.ShowIcon = false;
			this.Text = "Edit Value Property";
			this.Load += new System.EventHandler(this.IntCounterHybridPropertyForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
