using System;

namespace JalleNix
{
  partial class ModelPropertyForm
  {
    #region Disposal, Designer compatibility

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1816:CallGCSuppressFinalizeCorrectly")]
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.PanelMain = new Dratavex.Theme.Panel();
      this.groupBoxThumbnail = new Dratavex.Theme.GroupBox();
      this.pictureBoxThumbnail = new System.Windows.Forms.PictureBox();
      this.groupBoxDecsription = new Dratavex.Theme.GroupBox();
      this.textBoxDescription = new Dratavex.Theme.TextBox();
      this.groupBoxModels = new Dratavex.Theme.GroupBox();
      this.listBoxModels = new System.Windows.Forms.ListBox();
      this.buttonOK = new Dratavex.Theme.Button();
      this.buttonCancel = new Dratavex.Theme.Button();
      this.PanelMain.SuspendLayout();
      this.groupBoxThumbnail.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).BeginInit();
      this.groupBoxDecsription.SuspendLayout();
      this.groupBoxModels.SuspendLayout();
      this.SuspendLayout();
      // 
      // PanelMain
      // 
      this.PanelMain.Controls.Add(this.groupBoxThumbnail);
      this.PanelMain.Controls.Add(this.groupBoxDecsription);
      this.PanelMain.Controls.Add(this.groupBoxModels);
      this.PanelMain.Location = new System.Drawing.Point(3, 0);
      this.PanelMain.Name = "PanelMain";
      this.PanelMain.Size = new System.Drawing.Size(629, 440);
      this.PanelMain.TabIndex = 2;
      // 
      // groupBoxThumbnail
      // 
      this.groupBoxThumbnail.Controls.Add(this.pictureBoxThumbnail);
      this.groupBoxThumbnail.ForeColor = System.Drawing.Color.Ivory;
      this.groupBoxThumbnail.Location = new System.Drawing.Point(287, 15);
      this.groupBoxThumbnail.Name = "groupBoxThumbnail";
      this.groupBoxThumbnail.Size = new System.Drawing.Size(333, 266);
      this.groupBoxThumbnail.TabIndex = 2;
      this.groupBoxThumbnail.TabStop = false;
      this.groupBoxThumbnail.Text = "Thumbnail";
      // 
      // pictureBoxThumbnail
      // 
      this.pictureBoxThumbnail.Location = new System.Drawing.Point(6, 19);
      this.pictureBoxThumbnail.Name = "pictureBoxThumbnail";
      this.pictureBoxThumbnail.Size = new System.Drawing.Size(320, 240);
      this.pictureBoxThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBoxThumbnail.TabIndex = 0;
      this.pictureBoxThumbnail.TabStop = false;
      // 
      // groupBoxDecsription
      // 
      this.groupBoxDecsription.Controls.Add(this.textBoxDescription);
      this.groupBoxDecsription.ForeColor = System.Drawing.Color.Ivory;
      this.groupBoxDecsription.Location = new System.Drawing.Point(287, 287);
      this.groupBoxDecsription.Name = "groupBoxDecsription";
      this.groupBoxDecsription.Size = new System.Drawing.Size(333, 145);
      this.groupBoxDecsription.TabIndex = 1;
      this.groupBoxDecsription.TabStop = false;
      this.groupBoxDecsription.Text = "Description";
      // 
      // textBoxDescription
      // 
      this.textBoxDescription.Location = new System.Drawing.Point(6, 19);
      this.textBoxDescription.Multiline = true;
      this.textBoxDescription.Name = "textBoxDescription";
      this.textBoxDescription.ReadOnly = true;
      this.textBoxDescription.Size = new System.Drawing.Size(320, 120);
      this.textBoxDescription.TabIndex = 103;
      this.textBoxDescription.TabStop = false;
      // 
      // groupBoxModels
      // 
      this.groupBoxModels.Controls.Add(this.listBoxModels);
      this.groupBoxModels.ForeColor = System.Drawing.Color.Ivory;
      this.groupBoxModels.Location = new System.Drawing.Point(12, 15);
      this.groupBoxModels.Name = "groupBoxModels";
      this.groupBoxModels.Size = new System.Drawing.Size(269, 417);
      this.groupBoxModels.TabIndex = 0;
      this.groupBoxModels.TabStop = false;
      this.groupBoxModels.Text = "Available object models";
      // 
      // listBoxModels
      // 
      this.listBoxModels.FormattingEnabled = true;
      this.listBoxModels.Location = new System.Drawing.Point(7, 19);
      this.listBoxModels.Name = "listBoxModels";
      this.listBoxModels.Size = new System.Drawing.Size(256, 394);
      this.listBoxModels.TabIndex = 0;
      this.listBoxModels.SelectedIndexChanged += new System.EventHandler(this.listBoxModels_SelectedIndexChanged);
      // 
      // buttonOK
      // 
      this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
      this.buttonOK.Location = new System.Drawing.Point(467, 446);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 3;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
      this.buttonCancel.Location = new System.Drawing.Point(548, 446);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 4;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // ModelPropertyForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
      this.Text = "Edit Entity Model";
      this.ClientSize = new System.Drawing.Size(630, 476);
      this.ControlBox = false;
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.PanelMain);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "ModelPropertyForm";
      this.Load += new System.EventHandler(this.ModelPropertyForm_Load);
      this.PanelMain.ResumeLayout(false);
      this.groupBoxThumbnail.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).EndInit();
      this.groupBoxDecsription.ResumeLayout(false);
      this.groupBoxDecsription.PerformLayout();
      this.groupBoxModels.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
