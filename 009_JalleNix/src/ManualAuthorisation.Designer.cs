namespace JalleNix
{
    partial class ManualAuthorisation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualAuthorisation));
            this.tbReference = new Dratavex.Theme.Label();
            this.linkPurchase = new Dratavex.Theme.LinkLabel();
            this.label2 = new Dratavex.Theme.Label();
            this.tbEnterLicenseKey = new Dratavex.Theme.Label();
            this.tbLicenseKey = new Dratavex.Theme.TextBox();
            this.proceed = new Dratavex.Theme.Button();
            this.labelNotValid = new Dratavex.Theme.Label();
            this.quit = new Dratavex.Theme.Button();
            this.tbHeader = new Dratavex.Theme.Label();
            this.tbGuide = new Dratavex.Theme.Label();
            this.btnCopyMachineID = new Dratavex.Theme.Button();
            this.panelMachineID = new Dratavex.Theme.Panel();
            this.panelMachineID.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbReference
            // 
            this.tbReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbReference.Location = new System.Drawing.Point(9, 23);
            this.tbReference.Name = "tbReference";
            this.tbReference.Size = new System.Drawing.Size(287, 20);
            this.tbReference.TabIndex = 1;
            // 
            // linkPurchase
            // 
            this.linkPurchase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkPurchase.Location = new System.Drawing.Point(12, 75);
            this.linkPurchase.Name = "linkPurchase";
            this.linkPurchase.Size = new System.Drawing.Size(338, 23);
            this.linkPurchase.TabIndex = 3;
            this.linkPurchase.TabStop = true;
            this.linkPurchase.Text = "http://www.licensing-portal.example/auth";
            this.linkPurchase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkPurchase.VisitedLinkColor = System.Drawing.Color.Purple;
            this.linkPurchase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(175, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "and quote the following MachineID:";
            // 
            // tbEnterLicenseKey
            // 
            this.tbEnterLicenseKey.Location = new System.Drawing.Point(12, 163);
            this.tbEnterLicenseKey.Name = "tbEnterLicenseKey";
            this.tbEnterLicenseKey.Size = new System.Drawing.Size(339, 13);
            this.tbEnterLicenseKey.TabIndex = 5;
            this.tbEnterLicenseKey.Text = "Once you have a license key, please enter this below to proceed: ";
            this.tbEnterLicenseKey.BackColor = System.Drawing.Color.Transparent;
            // 
            // tbLicenseKey
            // 
            this.tbLicenseKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLicenseKey.Location = new System.Drawing.Point(11, 182);
            this.tbLicenseKey.Name = "tbLicenseKey";
            this.tbLicenseKey.Size = new System.Drawing.Size(340, 20);
            this.tbLicenseKey.TabIndex = 6;
            // 
            // proceed
            // 
            this.proceed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.proceed.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.proceed.Location = new System.Drawing.Point(116, 250);
            this.proceed.Name = "proceed";
            this.proceed.Size = new System.Drawing.Size(114, 23);
            this.proceed.TabIndex = 7;
            this.proceed.Text = "Proceed";
            this.proceed.UseVisualStyleBackColor = true;
            this.proceed.Click += new System.EventHandler(this.proceed_Click);
            // 
            // labelNotValid
            // 
            this.labelNotValid.AutoSize = true;
            this.labelNotValid.BackColor = System.Drawing.SystemColors.Control;
            this.labelNotValid.ForeColor = System.Drawing.Color.Black;
            this.labelNotValid.Location = new System.Drawing.Point(10, 210);
            this.labelNotValid.Name = "labelNotValid";
            this.labelNotValid.Size = new System.Drawing.Size(265, 13);
            this.labelNotValid.TabIndex = 8;
            this.labelNotValid.Text = "The key was not accepted please check and try again";
            this.labelNotValid.Visible = false;
            // 
            // quit
            // 
            this.quit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.quit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.quit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.quit.Location = new System.Drawing.Point(236, 250);
            this.quit.Name = "quit";
            this.quit.Size = new System.Drawing.Size(114, 23);
            this.quit.TabIndex = 9;
            this.quit.Text = "Quit";
            this.quit.UseVisualStyleBackColor = true;
            this.quit.Click += new System.EventHandler(this.quit_Click);
            // 
            // tbHeader
            // 
            this.tbHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHeader.BackColor = System.Drawing.Color.Transparent;
            this.tbHeader.Location = new System.Drawing.Point(11, 12);
            this.tbHeader.Name = "tbHeader";
            this.tbHeader.Size = new System.Drawing.Size(339, 42);
            this.tbHeader.TabIndex = 10;
            this.tbHeader.Text = "Thinking Worlds was unable to connect to the licensing server. In order to proceed" +
                " it will be necessary for you to enter your license key manually.";
            // 
            // tbGuide
            // 
            this.tbGuide.BackColor = System.Drawing.Color.Transparent;
            this.tbGuide.Location = new System.Drawing.Point(11, 50);
            this.tbGuide.Name = "tbGuide";
            this.tbGuide.Size = new System.Drawing.Size(339, 30);
            this.tbGuide.TabIndex = 11;
            this.tbGuide.Text = "If you do not have one please visit";
            // 
            // btnCopyMachineID
            // 
            this.btnCopyMachineID.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCopyMachineID.Location = new System.Drawing.Point(302, 21);
            this.btnCopyMachineID.Name = "btnCopyMachineID";
            this.btnCopyMachineID.Size = new System.Drawing.Size(46, 23);
            this.btnCopyMachineID.TabIndex = 12;
            this.btnCopyMachineID.Text = "Copy";
            this.btnCopyMachineID.UseVisualStyleBackColor = true;
            this.btnCopyMachineID.Click += new System.EventHandler(this.btnCopyMachineID_Click);
            // 
            // panelMachineID
            // 
            this.panelMachineID.Controls.Add(this.label2);
            this.panelMachineID.Controls.Add(this.btnCopyMachineID);
            this.panelMachineID.Controls.Add(this.tbReference);
            this.panelMachineID.Location = new System.Drawing.Point(2, 103);
            this.panelMachineID.Name = "panelMachineID";
            this.panelMachineID.Size = new System.Drawing.Size(359, 54);
            this.panelMachineID.TabIndex = 13;
            // 
            // ManualAuthorisation
            // 
            this.AcceptButton = this.proceed;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.quit;
            this.ClientSize = new System.Drawing.Size(362, 285);
            this.Controls.Add(this.panelMachineID);
            this.Controls.Add(this.tbGuide);
            this.Controls.Add(this.tbHeader);
            this.Controls.Add(this.quit);
            this.Controls.Add(this.labelNotValid);
            this.Controls.Add(this.proceed);
            this.Controls.Add(this.tbLicenseKey);
            this.Controls.Add(this.tbEnterLicenseKey);
            this.Controls.Add(this.linkPurchase);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ManualAuthorisation";
            this.Text = "License Key Required";
            this.panelMachineID.ResumeLayout(false);
            this.panelMachineID.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Dratavex.Theme.Label tbReference;
        private Dratavex.Theme.LinkLabel linkPurchase;
        private Dratavex.Theme.Label label2;
        private Dratavex.Theme.Label tbEnterLicenseKey;
        private Dratavex.Theme.TextBox tbLicenseKey;
        private Dratavex.Theme.Button proceed;
        private Dratavex.Theme.Label labelNotValid;
        private Dratavex.Theme.Button quit;
        private Dratavex.Theme.Label tbHeader;
        private Dratavex.Theme.Label tbGuide;
        private Dratavex.Theme.Button btnCopyMachineID;
        private Dratavex.Theme.Panel panelMachineID;
    }
}
