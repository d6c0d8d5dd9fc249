namespace JalleNix
{
    partial class TextOrVariablePropertyForm
    {
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxVariable = new Dratavex.Theme.TextBox();
			this.buttonSelectVariable = new Dratavex.Theme.Button();
			this.radioButtonCounter = new Dratavex.Theme.RadioButton();
			this.radioButtonValue = new Dratavex.Theme.RadioButton();
			this.buttonCancel = new Dratavex.Theme.Button();
			this.buttonOK = new Dratavex.Theme.Button();
			this.textBoxValue = new Dratavex.Theme.TextBox();
			this.SuspendLayout();
			// 
			// textBoxVariable
			// 
			this.textBoxVariable.Location = new System.Drawing.Point(85, 46);
			this.textBoxVariable.Name = "textBoxVariable";
			this.textBoxVariable.ReadOnly = true;
			this.textBoxVariable.Size = new System.Drawing.Size(164, 20);
			this.textBoxVariable.TabIndex = 3;
			// 
			// buttonSelectVariable
			// 
			this.buttonSelectVariable.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSelectVariable.ForeColor = System.Drawing.Color.Ivory;
			this.buttonSelectVariable.Location = new System.Drawing.Point(255, 44);
			this.buttonSelectVariable.Name = "buttonSelectVariable";
			this.buttonSelectVariable.Size = new System.Drawing.Size(44, 23);
			this.buttonSelectVariable.TabIndex = 4;
			this.buttonSelectVariable.Text = "...";
			this.buttonSelectVariable.UseVisualStyleBackColor = true;
			this.buttonSelectVariable.Click += new System.EventHandler(this.OnSelectVariable);
			// 
			// radioButtonCounter
			// 
			this.radioButtonCounter.AutoSize = true;
			this.radioButtonCounter.ForeColor = System.Drawing.Color.Ivory;
			this.radioButtonCounter.Location = new System.Drawing.Point(12, 47);
			this.radioButtonCounter.Name = "radioButtonCounter";
			this.radioButtonCounter.Size = new System.Drawing.Size(66, 17);
			this.radioButtonCounter.TabIndex = 2;
			this.radioButtonCounter.TabStop = true;
			this.radioButtonCounter.Text = "Variable:";
			this.radioButtonCounter.UseVisualStyleBackColor = true;
			this.radioButtonCounter.CheckedChanged += new System.EventHandler(this.OnVariableClicked);
			// 
			// radioButtonValue
			// 
			this.radioButtonValue.AutoSize = true;
			this.radioButtonValue.ForeColor = System.Drawing.Color.Ivory;
			this.radioButtonValue.Location = new System.Drawing.Point(12, 12);
			this.radioButtonValue.Name = "radioButtonValue";
			this.radioButtonValue.Size = new System.Drawing.Size(55, 17);
			this.radioButtonValue.TabIndex = 7;
			this.radioButtonValue.TabStop = true;
			this.radioButtonValue.Text = "Value:";
			this.radioButtonValue.UseVisualStyleBackColor = true;
			this.radioButtonValue.CheckedChanged += new System.EventHandler(this.OnValueClick);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
			this.buttonCancel.Location = new System.Drawing.Point(224, 89);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
			this.buttonOK.Location = new System.Drawing.Point(143, 89);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.OnOK);
			// 
			// textBoxValue
			// 
			this.textBoxValue.Location = new System.Drawing.Point(85, 11);
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.Size = new System.Drawing.Size(164, 20);
			this.textBoxValue.TabIndex = 1;
			// 
			// TextOrVariablePropertyForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(309, 126);
			this.Controls.Add(this.textBoxValue);
			this.Controls.Add(this.textBoxVariable);
			this.Controls.Add(this.buttonSelectVariable);
			this.Controls.Add(this.radioButtonCounter);
			this.Controls.Add(this.radioButtonValue);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TextOrVariablePropertyForm";
			this.ShowIcon = false;
			this.Text = "Edit Text/Variable Property";
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
    }
}
