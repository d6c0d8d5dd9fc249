namespace JalleNix
{
	public partial class EntityDisplayOptionsForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
this.checkBoxHide = new Dratavex.Theme.CheckBox();
this.groupBoxGeneral = new Dratavex.Theme.GroupBox();
this.labelName = new Dratavex.Theme.Label();
this.buttonDone = new Dratavex.Theme.Button();
this.groupBoxGeneral.SuspendLayout();
this.SuspendLayout();
this.checkBoxHide.AutoSize = true;
this.checkBoxHide.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
this.checkBoxHide.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
this.checkBoxHide.ForeColor = System.Drawing.Color.Ivory;
this.checkBoxHide.Location = new System.Drawing.Point(6, 58);
this.checkBoxHide.Name = "checkBoxHide";
this.checkBoxHide.Size = new System.Drawing.Size(75, 17);
this.checkBoxHide.TabIndex = 0;
this.checkBoxHide.Text = "Hide Entity";
this.checkBoxHide.UseVisualStyleBackColor = false;
this.checkBoxHide.CheckedChanged += new System.EventHandler(this.checkBoxHide_CheckedChanged);

// groupBoxGeneral

this.groupBoxGeneral.Controls.Add(this.labelName);
this.groupBoxGeneral.Controls.Add(this.checkBoxHide);
this.groupBoxGeneral.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
this.groupBoxGeneral.ForeColor = System.Drawing.Color.Ivory;
this.groupBoxGeneral.Location = new System.Drawing.Point(7, 11);
this.groupBoxGeneral.Name = "groupBoxGeneral";
this.groupBoxGeneral.Size = new System.Drawing.Size(224, 89);
this.groupBoxGeneral.TabIndex = 1;
this.groupBoxGeneral.TabStop = false;
this.groupBoxGeneral.Text = "General";
this.labelName.AutoSize = true;
this.labelName.ForeColor = System.Drawing.Color.Ivory;
this.labelName.Location = new System.Drawing.Point(6, 28);
this.labelName.Name = "labelName";
this.labelName.Size = new System.Drawing.Size(38, 13);
this.labelName.TabIndex = 1;
this.labelName.Text = "Name:";
this.buttonDone.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
this.buttonDone.ForeColor = System.Drawing.Color.Ivory;
this.buttonDone.Location = new System.Drawing.Point(156, 106);
this.buttonDone.Name = "buttonDone";
this.buttonDone.Size = new System.Drawing.Size(75, 23);
this.buttonDone.TabIndex = 2;
this.buttonDone.Text = "Done";
this.buttonDone.UseVisualStyleBackColor = true;
this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
this.Text = "Entity Display Options";
this.ClientSize = new System.Drawing.Size(237, 138);
this.ControlBox = false;
this.Controls.Add(this.buttonDone);
this.Controls.Add(this.groupBoxGeneral);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = "EntityDisplayOptionsForm";
this.ShowIcon = false;
this.Load += new System.EventHandler(this.EntityDisplayOptionsForm_Load);
this.groupBoxGeneral.ResumeLayout(false);
this.groupBoxGeneral.PerformLayout();
this.ResumeLayout(false);

		}

		Dratavex.Theme.CheckBox checkBoxHide;
		Dratavex.Theme.GroupBox groupBoxGeneral;
		Dratavex.Theme.Label labelName;
		Dratavex.Theme.Button buttonDone;
	}
}
