namespace JalleNix
{
    partial class OptionListInteractionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionListInteractionForm));
            this.comboBoxDetailHeading = new Dratavex.Theme.ComboBox();
            this.textBoxHeading2 = new Dratavex.Theme.TextBox();
            this.textBoxDetailText = new Dratavex.Theme.TextBox();
            this.textBoxHeading1 = new Dratavex.Theme.TextBox();
            this.labelCorrectHeading = new Dratavex.Theme.Label();
            this.labelHeadingText = new Dratavex.Theme.Label();
            this.numericUpDownHeadings = new System.Windows.Forms.NumericUpDown();
            this.labelNumberOfHeadings = new Dratavex.Theme.Label();
            this.labelText = new Dratavex.Theme.Label();
            this.listViewOptions = new System.Windows.Forms.ListView();
            this.columnHeaderText = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCorrectHeading = new System.Windows.Forms.ColumnHeader();
            this.groupBoxOptionDetails = new Dratavex.Theme.GroupBox();
            this.groupBoxOptions = new Dratavex.Theme.GroupBox();
            this.buttonOptionMoveDown = new Dratavex.Theme.Button();
            this.buttonOptionMoveUp = new Dratavex.Theme.Button();
            this.buttonOptionDelete = new Dratavex.Theme.Button();
            this.buttonOptionAdd = new Dratavex.Theme.Button();
            this.groupBoxGeneral = new Dratavex.Theme.GroupBox();
            this.textBoxTitle = new Dratavex.Theme.TextBox();
            this.textBoxHeading3 = new Dratavex.Theme.TextBox();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.labelTitle = new Dratavex.Theme.Label();
            this.textBoxDescription = new Dratavex.Theme.TextBox();
            this.labelDescription = new Dratavex.Theme.Label();
            this.buttonEditLayout = new Dratavex.Theme.Button();
            this.buttonGenerateLayout = new Dratavex.Theme.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeadings)).BeginInit();
            this.groupBoxOptionDetails.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            this.groupBoxGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxDetailHeading
            // 
            this.comboBoxDetailHeading.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDetailHeading.FormattingEnabled = true;
            this.comboBoxDetailHeading.Location = new System.Drawing.Point(97, 45);
            this.comboBoxDetailHeading.Name = "comboBoxDetailHeading";
            this.comboBoxDetailHeading.Size = new System.Drawing.Size(152, 21);
            this.comboBoxDetailHeading.TabIndex = 1;
            this.comboBoxDetailHeading.SelectedIndexChanged += new System.EventHandler(this.comboBoxDetailHeading_SelectedIndexChanged);
            // 
            // textBoxHeading2
            // 
            this.textBoxHeading2.Location = new System.Drawing.Point(328, 143);
            this.textBoxHeading2.MaxLength = 65536;
            this.textBoxHeading2.Name = "textBoxHeading2";
            this.textBoxHeading2.Size = new System.Drawing.Size(132, 20);
            this.textBoxHeading2.TabIndex = 3;
            this.textBoxHeading2.TextChanged += new System.EventHandler(this.textBoxHeading2_TextChanged);
            // 
            // textBoxDetailText
            // 
            this.textBoxDetailText.Location = new System.Drawing.Point(97, 19);
            this.textBoxDetailText.MaxLength = 65536;
            this.textBoxDetailText.Name = "textBoxDetailText";
            this.textBoxDetailText.Size = new System.Drawing.Size(152, 20);
            this.textBoxDetailText.TabIndex = 0;
            this.textBoxDetailText.TextChanged += new System.EventHandler(this.textBoxDetailText_TextChanged);
            // 
            // textBoxHeading1
            // 
            this.textBoxHeading1.Location = new System.Drawing.Point(176, 143);
            this.textBoxHeading1.MaxLength = 65536;
            this.textBoxHeading1.Name = "textBoxHeading1";
            this.textBoxHeading1.Size = new System.Drawing.Size(133, 20);
            this.textBoxHeading1.TabIndex = 2;
            this.textBoxHeading1.TextChanged += new System.EventHandler(this.textBoxHeading1_TextChanged);
            // 
            // labelCorrectHeading
            // 
            this.labelCorrectHeading.AutoSize = true;
            this.labelCorrectHeading.ForeColor = System.Drawing.Color.Ivory;
            this.labelCorrectHeading.Location = new System.Drawing.Point(6, 48);
            this.labelCorrectHeading.Name = "labelCorrectHeading";
            this.labelCorrectHeading.Size = new System.Drawing.Size(85, 13);
            this.labelCorrectHeading.TabIndex = 1;
            this.labelCorrectHeading.Text = "Correct heading:";
            // 
            // labelHeadingText
            // 
            this.labelHeadingText.AutoSize = true;
            this.labelHeadingText.ForeColor = System.Drawing.Color.Ivory;
            this.labelHeadingText.Location = new System.Drawing.Point(6, 146);
            this.labelHeadingText.Name = "labelHeadingText";
            this.labelHeadingText.Size = new System.Drawing.Size(70, 13);
            this.labelHeadingText.TabIndex = 12;
            this.labelHeadingText.Text = "Heading text:";
            // 
            // numericUpDownHeadings
            // 
            this.numericUpDownHeadings.Location = new System.Drawing.Point(176, 169);
            this.numericUpDownHeadings.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownHeadings.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownHeadings.Name = "numericUpDownHeadings";
            this.numericUpDownHeadings.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownHeadings.TabIndex = 5;
            this.numericUpDownHeadings.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownHeadings.ValueChanged += new System.EventHandler(this.numericUpDownHeadings_ValueChanged);
            // 
            // labelNumberOfHeadings
            // 
            this.labelNumberOfHeadings.AutoSize = true;
            this.labelNumberOfHeadings.ForeColor = System.Drawing.Color.Ivory;
            this.labelNumberOfHeadings.Location = new System.Drawing.Point(6, 171);
            this.labelNumberOfHeadings.Name = "labelNumberOfHeadings";
            this.labelNumberOfHeadings.Size = new System.Drawing.Size(105, 13);
            this.labelNumberOfHeadings.TabIndex = 10;
            this.labelNumberOfHeadings.Text = "Number of headings:";
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.ForeColor = System.Drawing.Color.Ivory;
            this.labelText.Location = new System.Drawing.Point(6, 22);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(31, 13);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "Text:";
            // 
            // listViewOptions
            // 
            this.listViewOptions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderText,
            this.columnHeaderCorrectHeading});
            this.listViewOptions.FullRowSelect = true;
            this.listViewOptions.Location = new System.Drawing.Point(6, 19);
            this.listViewOptions.MultiSelect = false;
            this.listViewOptions.Name = "listViewOptions";
            this.listViewOptions.Size = new System.Drawing.Size(345, 151);
            this.listViewOptions.TabIndex = 0;
            this.listViewOptions.UseCompatibleStateImageBehavior = false;
            this.listViewOptions.View = System.Windows.Forms.View.Details;
            this.listViewOptions.SelectedIndexChanged += new System.EventHandler(this.listViewOptions_SelectedIndexChanged);
            // 
            // columnHeaderText
            // 
            this.columnHeaderText.Text = "Text";
            this.columnHeaderText.Width = 210;
            // 
            // columnHeaderCorrectHeading
            // 
            this.columnHeaderCorrectHeading.Text = "Correct Heading";
            this.columnHeaderCorrectHeading.Width = 120;
            // 
            // groupBoxOptionDetails
            // 
            this.groupBoxOptionDetails.Controls.Add(this.comboBoxDetailHeading);
            this.groupBoxOptionDetails.Controls.Add(this.labelCorrectHeading);
            this.groupBoxOptionDetails.Controls.Add(this.labelText);
            this.groupBoxOptionDetails.Controls.Add(this.textBoxDetailText);
            this.groupBoxOptionDetails.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxOptionDetails.Location = new System.Drawing.Point(375, 219);
            this.groupBoxOptionDetails.Name = "groupBoxOptionDetails";
            this.groupBoxOptionDetails.Size = new System.Drawing.Size(260, 219);
            this.groupBoxOptionDetails.TabIndex = 2;
            this.groupBoxOptionDetails.TabStop = false;
            this.groupBoxOptionDetails.Text = "Option details";
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.buttonOptionMoveDown);
            this.groupBoxOptions.Controls.Add(this.buttonOptionMoveUp);
            this.groupBoxOptions.Controls.Add(this.buttonOptionDelete);
            this.groupBoxOptions.Controls.Add(this.buttonOptionAdd);
            this.groupBoxOptions.Controls.Add(this.listViewOptions);
            this.groupBoxOptions.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxOptions.Location = new System.Drawing.Point(12, 219);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new System.Drawing.Size(357, 219);
            this.groupBoxOptions.TabIndex = 1;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "Options";
            // 
            // buttonOptionMoveDown
            // 
            this.buttonOptionMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOptionMoveDown.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOptionMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionMoveDown.Image")));
            this.buttonOptionMoveDown.Location = new System.Drawing.Point(126, 176);
            this.buttonOptionMoveDown.Name = "buttonOptionMoveDown";
            this.buttonOptionMoveDown.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionMoveDown.TabIndex = 4;
            this.buttonOptionMoveDown.UseVisualStyleBackColor = true;
            this.buttonOptionMoveDown.Click += new System.EventHandler(this.buttonOptionMoveDown_Click);
            // 
            // buttonOptionMoveUp
            // 
            this.buttonOptionMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOptionMoveUp.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOptionMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionMoveUp.Image")));
            this.buttonOptionMoveUp.Location = new System.Drawing.Point(86, 176);
            this.buttonOptionMoveUp.Name = "buttonOptionMoveUp";
            this.buttonOptionMoveUp.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionMoveUp.TabIndex = 3;
            this.buttonOptionMoveUp.UseVisualStyleBackColor = true;
            this.buttonOptionMoveUp.Click += new System.EventHandler(this.buttonOptionMoveUp_Click);
            // 
            // buttonOptionDelete
            // 
            this.buttonOptionDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOptionDelete.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOptionDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionDelete.Image")));
            this.buttonOptionDelete.Location = new System.Drawing.Point(46, 176);
            this.buttonOptionDelete.Name = "buttonOptionDelete";
            this.buttonOptionDelete.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionDelete.TabIndex = 2;
            this.buttonOptionDelete.UseVisualStyleBackColor = true;
            this.buttonOptionDelete.Click += new System.EventHandler(this.buttonOptionDelete_Click);
            // 
            // buttonOptionAdd
            // 
            this.buttonOptionAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOptionAdd.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOptionAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionAdd.Image")));
            this.buttonOptionAdd.Location = new System.Drawing.Point(6, 176);
            this.buttonOptionAdd.Name = "buttonOptionAdd";
            this.buttonOptionAdd.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionAdd.TabIndex = 1;
            this.buttonOptionAdd.UseVisualStyleBackColor = true;
            this.buttonOptionAdd.Click += new System.EventHandler(this.buttonOptionAdd_Click);
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.textBoxTitle);
            this.groupBoxGeneral.Controls.Add(this.textBoxHeading3);
            this.groupBoxGeneral.Controls.Add(this.textBoxHeading2);
            this.groupBoxGeneral.Controls.Add(this.textBoxHeading1);
            this.groupBoxGeneral.Controls.Add(this.labelHeadingText);
            this.groupBoxGeneral.Controls.Add(this.numericUpDownHeadings);
            this.groupBoxGeneral.Controls.Add(this.labelNumberOfHeadings);
            this.groupBoxGeneral.Controls.Add(this.labelTitle);
            this.groupBoxGeneral.Controls.Add(this.textBoxDescription);
            this.groupBoxGeneral.Controls.Add(this.labelDescription);
            this.groupBoxGeneral.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxGeneral.Location = new System.Drawing.Point(12, 12);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(623, 201);
            this.groupBoxGeneral.TabIndex = 0;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "General";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(176, 23);
            this.textBoxTitle.MaxLength = 65536;
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(433, 20);
            this.textBoxTitle.TabIndex = 0;
            this.textBoxTitle.TextChanged += new System.EventHandler(this.textBoxTitle_TextChanged);
            // 
            // textBoxHeading3
            // 
            this.textBoxHeading3.Location = new System.Drawing.Point(477, 143);
            this.textBoxHeading3.MaxLength = 65536;
            this.textBoxHeading3.Name = "textBoxHeading3";
            this.textBoxHeading3.Size = new System.Drawing.Size(132, 20);
            this.textBoxHeading3.TabIndex = 4;
            this.textBoxHeading3.TextChanged += new System.EventHandler(this.textBoxHeading3_TextChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(560, 458);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(479, 458);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.ForeColor = System.Drawing.Color.Ivory;
            this.labelTitle.Location = new System.Drawing.Point(6, 26);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(30, 13);
            this.labelTitle.TabIndex = 54;
            this.labelTitle.Text = "Title:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(176, 49);
            this.textBoxDescription.MaxLength = 65536;
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(433, 88);
            this.textBoxDescription.TabIndex = 1;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.ForeColor = System.Drawing.Color.Ivory;
            this.labelDescription.Location = new System.Drawing.Point(6, 52);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 52;
            this.labelDescription.Text = "Description:";
            // 
            // buttonEditLayout
            // 
            this.buttonEditLayout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonEditLayout.ForeColor = System.Drawing.Color.Ivory;
            this.buttonEditLayout.Location = new System.Drawing.Point(12, 458);
            this.buttonEditLayout.Name = "buttonEditLayout";
            this.buttonEditLayout.Size = new System.Drawing.Size(160, 23);
            this.buttonEditLayout.TabIndex = 3;
            this.buttonEditLayout.Text = "Edit Layout";
            this.buttonEditLayout.UseVisualStyleBackColor = true;
            this.buttonEditLayout.Click += new System.EventHandler(this.buttonEditLayout_Click);
            // 
            // buttonGenerateLayout
            // 
            this.buttonGenerateLayout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonGenerateLayout.ForeColor = System.Drawing.Color.Ivory;
            this.buttonGenerateLayout.Location = new System.Drawing.Point(178, 458);
            this.buttonGenerateLayout.Name = "buttonGenerateLayout";
            this.buttonGenerateLayout.Size = new System.Drawing.Size(160, 23);
            this.buttonGenerateLayout.TabIndex = 4;
            this.buttonGenerateLayout.Text = "Auto Generate Layout";
            this.buttonGenerateLayout.UseVisualStyleBackColor = true;
            this.buttonGenerateLayout.Click += new System.EventHandler(this.buttonGenerateLayout_Click);
            // 
            // OptionListInteractionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.Text = "Option List";
            this.ClientSize = new System.Drawing.Size(646, 491);
            this.ControlBox = false;
            this.Controls.Add(this.buttonGenerateLayout);
            this.Controls.Add(this.buttonEditLayout);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxOptionDetails);
            this.Controls.Add(this.groupBoxOptions);
            this.Controls.Add(this.groupBoxGeneral);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(2000, 2000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(652, 454);
            this.Name = "OptionListInteractionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.OptionListInteractionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeadings)).EndInit();
            this.groupBoxOptionDetails.ResumeLayout(false);
            this.groupBoxOptionDetails.PerformLayout();
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxGeneral.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Dratavex.Theme.ComboBox comboBoxDetailHeading;
        private Dratavex.Theme.TextBox textBoxHeading2;
        private Dratavex.Theme.TextBox textBoxDetailText;
        private Dratavex.Theme.TextBox textBoxHeading1;
        private Dratavex.Theme.Label labelCorrectHeading;
        private Dratavex.Theme.Label labelHeadingText;
        private System.Windows.Forms.NumericUpDown numericUpDownHeadings;
        private Dratavex.Theme.Label labelNumberOfHeadings;
        private Dratavex.Theme.Label labelText;
        private System.Windows.Forms.ListView listViewOptions;
        private System.Windows.Forms.ColumnHeader columnHeaderText;
        private System.Windows.Forms.ColumnHeader columnHeaderCorrectHeading;
        private Dratavex.Theme.GroupBox groupBoxOptionDetails;
        private Dratavex.Theme.GroupBox groupBoxOptions;
        private Dratavex.Theme.Button buttonOptionMoveDown;
        private Dratavex.Theme.Button buttonOptionMoveUp;
        private Dratavex.Theme.Button buttonOptionDelete;
        private Dratavex.Theme.Button buttonOptionAdd;
        private Dratavex.Theme.GroupBox groupBoxGeneral;
        private Dratavex.Theme.TextBox textBoxHeading3;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.TextBox textBoxTitle;
        private Dratavex.Theme.Label labelTitle;
        private Dratavex.Theme.TextBox textBoxDescription;
        private Dratavex.Theme.Label labelDescription;
        private Dratavex.Theme.Button buttonEditLayout;
        private Dratavex.Theme.Button buttonGenerateLayout;

    }
}
