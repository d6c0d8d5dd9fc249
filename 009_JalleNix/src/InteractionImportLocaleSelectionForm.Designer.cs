namespace JalleNix
{
    partial class InteractionImportLocaleSelectionForm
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.labelCurrentLocales = new Dratavex.Theme.Label();
            this.labelImportLocale = new Dratavex.Theme.Label();
            this.listBoxLocales = new System.Windows.Forms.ListBox();
            this.comboBoxImportLocales = new Dratavex.Theme.ComboBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.panelLocales = new System.Windows.Forms.Panel();
            this.panelLocales.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(527, 276);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.ForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(446, 276);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelLocales
            // 
            this.panelLocales.Controls.Add(this.labelCurrentLocales);
            this.panelLocales.Controls.Add(this.labelImportLocale);
            this.panelLocales.Controls.Add(this.listBoxLocales);
            this.panelLocales.Controls.Add(this.comboBoxImportLocales);
            this.panelLocales.Location = new System.Drawing.Point(11, 12);
            this.panelLocales.Name = "panelLocales";
            this.panelLocales.Size = new System.Drawing.Size(590, 258);
            this.panelLocales.TabIndex = 1;
            // 
            // labelCurrentLocales
            // 
            this.labelCurrentLocales.AutoSize = true;
            this.labelCurrentLocales.BackColor = System.Drawing.SystemColors.Control;
            this.labelCurrentLocales.ForeColor = System.Drawing.Color.Black;
            this.labelCurrentLocales.Location = new System.Drawing.Point(9, 7);
            this.labelCurrentLocales.Name = "labelCurrentLocales";
            this.labelCurrentLocales.Size = new System.Drawing.Size(80, 13);
            this.labelCurrentLocales.TabIndex = 4;
            this.labelCurrentLocales.Text = "Current locales:";
            // 
            // labelImportLocale
            // 
            this.labelImportLocale.AutoSize = true;
            this.labelImportLocale.BackColor = System.Drawing.SystemColors.Control;
            this.labelImportLocale.ForeColor = System.Drawing.Color.Black;
            this.labelImportLocale.Location = new System.Drawing.Point(303, 7);
            this.labelImportLocale.Name = "labelImportLocale";
            this.labelImportLocale.Size = new System.Drawing.Size(93, 13);
            this.labelImportLocale.TabIndex = 3;
            this.labelImportLocale.Text = "Import from locale:";
            // 
            // listBoxLocales
            // 
            this.listBoxLocales.FormattingEnabled = true;
            this.listBoxLocales.Location = new System.Drawing.Point(12, 23);
            this.listBoxLocales.Name = "listBoxLocales";
            this.listBoxLocales.Size = new System.Drawing.Size(278, 225);
            this.listBoxLocales.TabIndex = 2;
            this.listBoxLocales.SelectedIndexChanged += new System.EventHandler(this.listBoxLocales_SelectedIndexChanged);
            // 
            // comboBoxImportLocales
            // 
            this.comboBoxImportLocales.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxImportLocales.FormattingEnabled = true;
            this.comboBoxImportLocales.Location = new System.Drawing.Point(306, 23);
            this.comboBoxImportLocales.Name = "comboBoxImportLocales";
            this.comboBoxImportLocales.Size = new System.Drawing.Size(278, 21);
            this.comboBoxImportLocales.TabIndex = 0;
            this.comboBoxImportLocales.SelectedIndexChanged += new System.EventHandler(this.comboBoxImportLocales_SelectedIndexChanged);
            // 
            // InteractionImportLocaleSelectionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Text = "Interaction Locale Selection";
            this.ClientSize = new System.Drawing.Size(613, 308);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.panelLocales);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "InteractionImportLocaleSelectionForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.InteractionImportLocaleSelectionForm_Load);
            this.panelLocales.ResumeLayout(false);
            this.panelLocales.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Dratavex.Theme.ComboBox comboBoxImportLocales;
        private System.Windows.Forms.Panel panelLocales;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;
        private System.Windows.Forms.ListBox listBoxLocales;
        private Dratavex.Theme.Label labelImportLocale;
        private Dratavex.Theme.Label labelCurrentLocales;
    }
}
