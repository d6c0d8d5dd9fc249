using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalleNix
{
	public partial class TutorialForm : Dratavex.Theme.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelTutorial = new Dratavex.Theme.Label();
			this.checkBoxShowHints = new Dratavex.Theme.CheckBox();
			this.SuspendLayout();
			// 
			// labelTutorial
			// 
			this.labelTutorial.Anchor = ( ( AnchorStyles )( ( ( AnchorStyles.Top | AnchorStyles.Bottom ) | AnchorStyles.Left )
						| AnchorStyles.Right ) );
			this.labelTutorial.Location = new System.Drawing.Point( 12, 9 );
			this.labelTutorial.Name = "labelTutorial";
			this.labelTutorial.Size = new System.Drawing.Size( 408, 91 );
			this.labelTutorial.TabIndex = 0;
			this.labelTutorial.Text = "label1";
			// 
			// checkBoxShowHints
			// 
			this.checkBoxShowHints.AutoSize = true;
			this.checkBoxShowHints.Checked = true;
			this.checkBoxShowHints.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowHints.Location = new System.Drawing.Point( 15, 103 );
			this.checkBoxShowHints.Name = "checkBoxShowHints";
			this.checkBoxShowHints.Size = new System.Drawing.Size( 142, 17 );
			this.checkBoxShowHints.TabIndex = 1;
			this.checkBoxShowHints.Text = "Show Tutorial Messages";
			this.checkBoxShowHints.UseVisualStyleBackColor = true;
			this.checkBoxShowHints.CheckedChanged += new System.EventHandler( this.OnShowMessagesCheckedChanged );
			// 
			// TutorialForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size( 432, 133 );
			this.Controls.Add( this.checkBoxShowHints );
			this.Controls.Add( this.labelTutorial );
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TutorialForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "{0} Tutorial";
			this.Load += new EventHandler( this.OnFormLoad );
			this.FormClosing += new FormClosingEventHandler( this.OnFormClosing );
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private Dratavex.Theme.Label labelTutorial;
		private Dratavex.Theme.CheckBox checkBoxShowHints;

	}
}
