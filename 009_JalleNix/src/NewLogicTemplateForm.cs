/*
 * A dialog that collects a name and a description for a new logic template. When it loads, it
 * fills the name box with the first "NewTemplateN" that is not in the caller's list. Each edit of
 * the name runs ValidateForm, which turns the OK button on or off and shows or hides the warning
 * label. After DialogResult is OK, the caller reads NewName and NewDescription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Utils;

namespace JalleNix
{
	public class NewLogicTemplateForm : Dratavex.Theme.Form
	{
		/// <summary>
		/// This field holds the caller's own list, not a copy. Any change the caller makes to the
		/// list affects later validation.
		/// </summary>
		private List<string> existingNames;

		public NewLogicTemplateForm(List<string> existingNames)
		{
			this.existingNames = existingNames;
			InitializeComponent();
		}

		public string NewName
		{
			get
			{
				return textBoxName.Text;
			}
		}

		public string NewDescription
		{
			get
			{
				return textBoxDescription.Text;
			}
		}

		private void NewLogicTemplateForm_Load(object sender, EventArgs e)
		{
			// The counter goes up until it finds a free name. For example, if the list holds
			// NewTemplate1 and NewTemplate2, the loop stops at NewTemplate3.
			int i = 1;
			string newName = "NewTemplate" + i;

			while (existingNames.Contains(newName))
			{
				i += 1;
				newName = string.Format("NewTemplate{0}", i);
			}

			textBoxName.Text = newName;
		}

		private void textBoxName_TextChanged(object sender, EventArgs e)
		{
			// ValidateForm runs twice here, and each run rewrites labelWarning.Text. The text box
			// has not changed between the calls, so both runs give the same result.
			buttonOK.Enabled = ValidateForm();
			labelWarning.Visible = !ValidateForm();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The three checks run one after another, and each failure overwrites labelWarning.Text.
		/// When more than one check fails, the label shows the message of the last one that failed.
		/// </summary>
		private bool ValidateForm()
		{
			bool ok = true;

			if (existingNames.Contains(textBoxName.Text) == true)
			{
				labelWarning.Text = "Name already in use";
				ok = false;
			}

			if (StringValidator.StringContainsAtLeastOneLetter(textBoxName.Text) == false)
			{
				labelWarning.Text = "Name must contain at least one letter";
				ok = false;
			}

			if (StringValidator.StringContainsNonAlphaNumericChars(textBoxName.Text) == true)
			{
				labelWarning.Text = "Name must only contain letters and numbers";
				ok = false;
			}

			return ok;
		}

		// The maximum number of characters that can be manually entered into the 
		// text entry box. Use zero to set no explicit limit.
		public int MaxLength
		{
			get
			{
				return textBoxName.MaxLength;
			}
			set
			{
				textBoxName.MaxLength = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only buttonCancel has a DialogResult property set. The OK button closes the form through
		/// buttonOK_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelName = new Dratavex.Theme.Label();
			this.buttonCancel = new Dratavex.Theme.Button();
			this.textBoxDescription = new Dratavex.Theme.TextBox();
			this.labelDescription = new Dratavex.Theme.Label();
			this.textBoxName = new Dratavex.Theme.TextBox();
			this.buttonOK = new Dratavex.Theme.Button();
			this.labelWarning = new Dratavex.Theme.Label();
			this.SuspendLayout();
			
			this.textBoxDescription.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
							| System.Windows.Forms.AnchorStyles.Left 
							| System.Windows.Forms.AnchorStyles.Right;
			this.textBoxDescription.Location = new Point(86, 62);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.MaxLength = 3000;
			this.textBoxDescription.Size = new Size(374, 173);
			this.textBoxDescription.ScrollBars = ScrollBars.Vertical;
			this.textBoxDescription.TabIndex = 1;
			// 
			// labelDescription
			// 
			this.labelDescription.AutoSize = true;
			this.labelDescription.ForeColor = Color.Ivory;
			this.labelDescription.Location = new Point(10, 65);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new Size(63, 13);
			this.labelDescription.TabIndex = 6;
			this.labelDescription.Text = "Description:";
			
			this.textBoxName.Location = new Point(86, 12);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new Size(374, 20);
			this.textBoxName.TabIndex = 0;
			this.textBoxName.TextChanged += new EventHandler(textBoxName_TextChanged);
			
			this.labelName.AutoSize = true;
			this.labelName.Location = new Point(10, 15);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(38, 13);
			this.labelName.TabIndex = 4;
			this.labelName.Text = "Name:";
			this.labelName.ForeColor = Color.Ivory;
			
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.FlatStyle = FlatStyle.Popup;
			this.buttonCancel.ForeColor = Color.Ivory;
			this.buttonCancel.Location = new Point(385, 241);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(buttonCancel_Click);
			
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.FlatStyle = FlatStyle.Popup;
			this.buttonOK.ForeColor = Color.Ivory;
			this.buttonOK.Location = new Point(304, 241);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(buttonOK_Click);
	
			// 
			// labelWarning
			// 
			this.labelWarning.AutoSize = true;
			this.labelWarning.ForeColor = System.Drawing.Color.Ivory;
			this.labelWarning.Location = new System.Drawing.Point(83, 35);
			this.labelWarning.Name = "labelWarning";
			this.labelWarning.Size = new System.Drawing.Size(101, 13);
			this.labelWarning.TabIndex = 10;
			this.labelWarning.Text = "name already in use";
			this.labelWarning.Visible = false;
			// 
			// NewLogicTemplateForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = Color.FromArgb(59, 59, 59);
			this.ClientSize = new System.Drawing.Size(472, 275);
			this.Controls.Add(this.labelWarning);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewLogicTemplateForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Create New Logic Template";
			this.StartPosition = FormStartPosition.CenterParent;
			this.TopMost = true;
			this.Load += new EventHandler(NewLogicTemplateForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
			
		}

		private IContainer components;
		private Dratavex.Theme.TextBox textBoxDescription;
		private Dratavex.Theme.Label labelDescription;
		private Dratavex.Theme.TextBox textBoxName;
		private Dratavex.Theme.Label labelName;
		private Dratavex.Theme.Button buttonCancel;
		private Dratavex.Theme.Button buttonOK;
		private Dratavex.Theme.Label labelWarning;
	}
}
