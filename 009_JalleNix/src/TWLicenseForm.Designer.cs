using System;
using System.Runtime.CompilerServices;
using Dratavex.Theme;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace JalleNix
{
    public partial class TWLicenseForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.panelInfo = new Dratavex.Theme.Panel();
            this.lbFeatures = new Dratavex.Theme.ListBox();
            this.labelPurchasedFeatures = new Dratavex.Theme.Label();
            this.lblLicenseTitle = new Dratavex.Theme.Label();
            this.labelLicenseKey = new Dratavex.Theme.Label();
            this.labelLicensedTo = new Dratavex.Theme.Label();
            this.btnOK = new Dratavex.Theme.Button();
            this.panelInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.Color.Transparent;
            this.panelInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelInfo.Controls.Add(this.lbFeatures);
            this.panelInfo.Controls.Add(this.labelPurchasedFeatures);
            this.panelInfo.Controls.Add(this.lblLicenseTitle);
            this.panelInfo.Controls.Add(this.labelLicenseKey);
            this.panelInfo.Controls.Add(this.labelLicensedTo);
            this.panelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInfo.Location = new System.Drawing.Point(12, 12);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(388, 291);
            this.panelInfo.TabIndex = 5;
            // 
            // lbFeatures
            // 
            this.lbFeatures.FormattingEnabled = true;
            this.lbFeatures.ItemHeight = 20;
            this.lbFeatures.Location = new System.Drawing.Point(30, 172);
            this.lbFeatures.Name = "lbFeatures";
            this.lbFeatures.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lbFeatures.Size = new System.Drawing.Size(355, 104);
            this.lbFeatures.TabIndex = 8;
            // 
            // labelPurchasedFeatures
            // 
            this.labelPurchasedFeatures.AutoSize = true;
            this.labelPurchasedFeatures.BackColor = System.Drawing.Color.Transparent;
            this.labelPurchasedFeatures.ForeColor = System.Drawing.Color.Ivory;
            this.labelPurchasedFeatures.Location = new System.Drawing.Point(3, 149);
            this.labelPurchasedFeatures.Name = "labelPurchasedFeatures";
            this.labelPurchasedFeatures.Size = new System.Drawing.Size(231, 20);
            this.labelPurchasedFeatures.TabIndex = 7;
            this.labelPurchasedFeatures.Text = "Additional Purchased Features:";
            // 
            // lblLicenseTitle
            // 
            this.lblLicenseTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblLicenseTitle.ForeColor = System.Drawing.Color.Ivory;
            this.lblLicenseTitle.Location = new System.Drawing.Point(3, 40);
            this.lblLicenseTitle.Name = "lblLicenseTitle";
            this.lblLicenseTitle.Size = new System.Drawing.Size(101, 29);
            this.lblLicenseTitle.TabIndex = 7;
            this.lblLicenseTitle.Text = "Licence Key:";
            // 
            // labelLicenseKey
            // 
            this.labelLicenseKey.BackColor = System.Drawing.Color.Transparent;
            this.labelLicenseKey.ForeColor = System.Drawing.Color.Ivory;
            this.labelLicenseKey.Location = new System.Drawing.Point(100, 40);
            this.labelLicenseKey.Name = "labelLicenseKey";
            this.labelLicenseKey.Size = new System.Drawing.Size(285, 109);
            this.labelLicenseKey.TabIndex = 7;
            this.labelLicenseKey.Text = "{0}";
            // 
            // labelLicensedTo
            // 
            this.labelLicensedTo.AutoSize = true;
            this.labelLicensedTo.BackColor = System.Drawing.Color.Transparent;
            this.labelLicensedTo.ForeColor = System.Drawing.Color.Ivory;
            this.labelLicensedTo.Location = new System.Drawing.Point(3, 10);
            this.labelLicensedTo.Name = "labelLicensedTo";
            this.labelLicensedTo.Size = new System.Drawing.Size(114, 20);
            this.labelLicensedTo.TabIndex = 2;
            this.labelLicensedTo.Text = "Licensed to {0}";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(327, 309);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(73, 30);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // TWLicenseForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(412, 351);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panelInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TWLicenseForm";
            this.ShowIcon = false;
            this.Text = "Licence Information";
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Dratavex.Theme.Panel panelInfo;
        private Dratavex.Theme.Label labelLicenseKey;
        private Dratavex.Theme.Label labelLicensedTo;
        private Dratavex.Theme.Button btnOK;
        private Dratavex.Theme.ListBox lbFeatures;
        private Dratavex.Theme.Label labelPurchasedFeatures;
        private Dratavex.Theme.Label lblLicenseTitle;
    }
}
