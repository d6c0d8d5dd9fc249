using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalleNix
{
	partial class Login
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            this.lblWelcome = new Dratavex.Theme.Label();
            this.panelLogin = new Dratavex.Theme.Panel();
            this.btnClickToRegister = new Dratavex.Theme.Button();
            this.lblPin = new Dratavex.Theme.Label();
            this.lblEmail = new Dratavex.Theme.Label();
            this.checkBoxRememberLogin = new Dratavex.Theme.CheckBox();
            this.lblLogin = new Dratavex.Theme.Label();
            this.resend = new Dratavex.Theme.Button();
            this.BtnLogin = new Dratavex.Theme.Button();
            this.TbPIN = new Dratavex.Theme.TextBox();
            this.TbEmail = new Dratavex.Theme.TextBox();
            this.panelRegister = new Dratavex.Theme.Panel();
            this.button1 = new Dratavex.Theme.Button();
            this.lblRegister = new Dratavex.Theme.Label();
            this.lblEmailRegister = new Dratavex.Theme.Label();
            this.BtnRegister = new Dratavex.Theme.Button();
            this.TbEmailRegister = new Dratavex.Theme.TextBox();
            this.panelLogin.SuspendLayout();
            this.panelRegister.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWelcome
            // 
            this.lblWelcome.AutoSize = true;
            this.lblWelcome.BackColor = System.Drawing.Color.Transparent;
            this.lblWelcome.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcome.Location = new System.Drawing.Point(2, 19);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(180, 24);
            this.lblWelcome.TabIndex = 16;
            this.lblWelcome.Text = "Welcome - Login";
            // 
            // panelLogin
            // 
            this.panelLogin.BackColor = System.Drawing.Color.Transparent;
            this.panelLogin.Controls.Add(this.btnClickToRegister);
            this.panelLogin.Controls.Add(this.lblPin);
            this.panelLogin.Controls.Add(this.lblEmail);
            this.panelLogin.Controls.Add(this.checkBoxRememberLogin);
            this.panelLogin.Controls.Add(this.lblLogin);
            this.panelLogin.Controls.Add(this.resend);
            this.panelLogin.Controls.Add(this.BtnLogin);
            this.panelLogin.Controls.Add(this.TbPIN);
            this.panelLogin.Controls.Add(this.TbEmail);
            this.panelLogin.Location = new System.Drawing.Point(227, 48);
            this.panelLogin.Name = "panelLogin";
            this.panelLogin.Size = new System.Drawing.Size(321, 288);
            this.panelLogin.TabIndex = 18;
            // 
            // btnClickToRegister
            // 
            this.btnClickToRegister.Location = new System.Drawing.Point(95, 194);
            this.btnClickToRegister.Name = "btnClickToRegister";
            this.btnClickToRegister.Size = new System.Drawing.Size(155, 22);
            this.btnClickToRegister.TabIndex = 3;
            this.btnClickToRegister.Text = "Click here to register";
            this.btnClickToRegister.UseVisualStyleBackColor = true;
            this.btnClickToRegister.Click += new System.EventHandler(this.btnClickToRegister_Click);
            // 
            // lblPin
            // 
            this.lblPin.AutoSize = true;
            this.lblPin.BackColor = System.Drawing.Color.Transparent;
            this.lblPin.Location = new System.Drawing.Point(35, 133);
            this.lblPin.Name = "lblPin";
            this.lblPin.Size = new System.Drawing.Size(25, 13);
            this.lblPin.TabIndex = 22;
            this.lblPin.Text = "PIN";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.Location = new System.Drawing.Point(35, 107);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(32, 13);
            this.lblEmail.TabIndex = 23;
            this.lblEmail.Text = "Email";
            // 
            // checkBoxRememberLogin
            // 
            this.checkBoxRememberLogin.AutoSize = true;
            this.checkBoxRememberLogin.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxRememberLogin.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxRememberLogin.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.checkBoxRememberLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.checkBoxRememberLogin.Location = new System.Drawing.Point(163, 133);
            this.checkBoxRememberLogin.Name = "checkBoxRememberLogin";
            this.checkBoxRememberLogin.Size = new System.Drawing.Size(125, 17);
            this.checkBoxRememberLogin.TabIndex = 2;
            this.checkBoxRememberLogin.Text = "Remember my details";
            this.checkBoxRememberLogin.UseVisualStyleBackColor = false;
            // 
            // lblLogin
            // 
            this.lblLogin.BackColor = System.Drawing.Color.Transparent;
            this.lblLogin.Location = new System.Drawing.Point(23, 47);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(281, 41);
            this.lblLogin.TabIndex = 20;
            this.lblLogin.Text = "Enter your email address and PIN to login. If you have not yet registered, do so " +
    "now by clicking on the register button below.";
            // 
            // resend
            // 
            this.resend.Location = new System.Drawing.Point(6, 251);
            this.resend.Name = "resend";
            this.resend.Size = new System.Drawing.Size(89, 30);
            this.resend.TabIndex = 4;
            this.resend.Text = "Resend my PIN";
            this.resend.UseVisualStyleBackColor = true;
            this.resend.Click += new System.EventHandler(this.resend_Click);
            // 
            // BtnLogin
            // 
            this.BtnLogin.Location = new System.Drawing.Point(249, 251);
            this.BtnLogin.Margin = new System.Windows.Forms.Padding(2);
            this.BtnLogin.Name = "BtnLogin";
            this.BtnLogin.Size = new System.Drawing.Size(67, 30);
            this.BtnLogin.TabIndex = 5;
            this.BtnLogin.Text = "Log In";
            this.BtnLogin.UseVisualStyleBackColor = true;
            this.BtnLogin.Click += new System.EventHandler(this.BtnLogin_Click);
            // 
            // TbPIN
            // 
            this.TbPIN.Location = new System.Drawing.Point(85, 130);
            this.TbPIN.Margin = new System.Windows.Forms.Padding(2);
            this.TbPIN.Name = "TbPIN";
            this.TbPIN.PasswordChar = '*';
            this.TbPIN.Size = new System.Drawing.Size(73, 20);
            this.TbPIN.TabIndex = 1;
            this.TbPIN.UseSystemPasswordChar = true;
            // 
            // TbEmail
            // 
            this.TbEmail.Location = new System.Drawing.Point(85, 104);
            this.TbEmail.Margin = new System.Windows.Forms.Padding(2);
            this.TbEmail.Name = "TbEmail";
            this.TbEmail.Size = new System.Drawing.Size(203, 20);
            this.TbEmail.TabIndex = 0;
            // 
            // panelRegister
            // 
            this.panelRegister.BackColor = System.Drawing.Color.Transparent;
            this.panelRegister.Controls.Add(this.button1);
            this.panelRegister.Controls.Add(this.lblRegister);
            this.panelRegister.Controls.Add(this.lblEmailRegister);
            this.panelRegister.Controls.Add(this.BtnRegister);
            this.panelRegister.Controls.Add(this.TbEmailRegister);
            this.panelRegister.Location = new System.Drawing.Point(227, 48);
            this.panelRegister.Name = "panelRegister";
            this.panelRegister.Size = new System.Drawing.Size(321, 288);
            this.panelRegister.TabIndex = 19;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(95, 194);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(155, 22);
            this.button1.TabIndex = 23;
            this.button1.Text = "Back to Login";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblRegister
            // 
            this.lblRegister.BackColor = System.Drawing.Color.Transparent;
            this.lblRegister.Location = new System.Drawing.Point(23, 75);
            this.lblRegister.Name = "lblRegister";
            this.lblRegister.Size = new System.Drawing.Size(281, 27);
            this.lblRegister.TabIndex = 22;
            this.lblRegister.Text = "Enter a valid Email address then click Register. ";
            // 
            // lblEmailRegister
            // 
            this.lblEmailRegister.AutoSize = true;
            this.lblEmailRegister.BackColor = System.Drawing.Color.Transparent;
            this.lblEmailRegister.Location = new System.Drawing.Point(35, 107);
            this.lblEmailRegister.Name = "lblEmailRegister";
            this.lblEmailRegister.Size = new System.Drawing.Size(32, 13);
            this.lblEmailRegister.TabIndex = 21;
            this.lblEmailRegister.Text = "Email";
            // 
            // BtnRegister
            // 
            this.BtnRegister.Location = new System.Drawing.Point(249, 251);
            this.BtnRegister.Margin = new System.Windows.Forms.Padding(2);
            this.BtnRegister.Name = "BtnRegister";
            this.BtnRegister.Size = new System.Drawing.Size(66, 30);
            this.BtnRegister.TabIndex = 2;
            this.BtnRegister.Text = "Register";
            this.BtnRegister.UseVisualStyleBackColor = true;
            this.BtnRegister.Click += new System.EventHandler(this.BtnRegister_Click);
            // 
            // TbEmailRegister
            // 
            this.TbEmailRegister.Location = new System.Drawing.Point(85, 104);
            this.TbEmailRegister.Margin = new System.Windows.Forms.Padding(2);
            this.TbEmailRegister.Name = "TbEmailRegister";
            this.TbEmailRegister.Size = new System.Drawing.Size(203, 20);
            this.TbEmailRegister.TabIndex = 0;
            // 
            // Login
            // 
            this.AcceptButton = this.BtnLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::JalleNix.Properties.Resources.LoginScreen;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(554, 333);
            this.Controls.Add(this.lblWelcome);
            this.Controls.Add(this.panelLogin);
            this.Controls.Add(this.panelRegister);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Login";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Thinking Worlds";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Login_Load);
            this.Shown += new System.EventHandler(this.Login_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Login_FormClosed);
            this.panelLogin.ResumeLayout(false);
            this.panelLogin.PerformLayout();
            this.panelRegister.ResumeLayout(false);
            this.panelRegister.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private Dratavex.Theme.Label lblWelcome;
        private Dratavex.Theme.Panel panelLogin;
        private Dratavex.Theme.CheckBox checkBoxRememberLogin;
        private Dratavex.Theme.Label lblLogin;
        private Dratavex.Theme.Button resend;
        private Dratavex.Theme.Button BtnLogin;
        private Dratavex.Theme.TextBox TbPIN;
        private Dratavex.Theme.TextBox TbEmail;
        private Dratavex.Theme.Panel panelRegister;
        private Dratavex.Theme.Label lblRegister;
        private Dratavex.Theme.Label lblEmailRegister;
        private Dratavex.Theme.Button BtnRegister;
        private Dratavex.Theme.TextBox TbEmailRegister;
        private Dratavex.Theme.Button btnClickToRegister;
        private Dratavex.Theme.Label lblPin;
        private Dratavex.Theme.Label lblEmail;
        private Dratavex.Theme.Button button1;
	}
}
