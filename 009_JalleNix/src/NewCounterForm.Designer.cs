using Dratavex.Theme;

namespace JalleNix {
    partial class NewCounterForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.textBoxCounterName = new TextBox();
            this.comboBoxCounterContext = new ComboBox();
            this.labelCounterName = new Label();
            this.labelCounterContext = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.labelWarning = new Label();
            this.SuspendLayout();
            // 
            // textBoxCounterName
            // 
            this.textBoxCounterName.Location = new System.Drawing.Point(111, 12);
            this.textBoxCounterName.Name = "textBoxCounterName";
            this.textBoxCounterName.Size = new System.Drawing.Size(169, 20);
            this.textBoxCounterName.TabIndex = 0;
            this.textBoxCounterName.TextChanged += new System.EventHandler(this.textBoxCounterName_TextChanged);
            // 
            // comboBoxCounterContext
            // 
            this.comboBoxCounterContext.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCounterContext.FormattingEnabled = true;
            this.comboBoxCounterContext.Location = new System.Drawing.Point(111, 38);
            this.comboBoxCounterContext.Name = "comboBoxCounterContext";
            this.comboBoxCounterContext.Size = new System.Drawing.Size(169, 21);
            this.comboBoxCounterContext.TabIndex = 1;
            // 
            // labelCounterName
            // 
            this.labelCounterName.AutoSize = true;
            this.labelCounterName.ForeColor = System.Drawing.Color.Black;
            this.labelCounterName.Location = new System.Drawing.Point(12, 15);
            this.labelCounterName.Name = "labelCounterName";
            this.labelCounterName.Size = new System.Drawing.Size(76, 13);
            this.labelCounterName.TabIndex = 2;
            this.labelCounterName.Text = "Counter name:";
            // 
            // labelCounterContext
            // 
            this.labelCounterContext.AutoSize = true;
            this.labelCounterContext.ForeColor = System.Drawing.Color.Black;
            this.labelCounterContext.Location = new System.Drawing.Point(12, 41);
            this.labelCounterContext.Name = "labelCounterContext";
            this.labelCounterContext.Size = new System.Drawing.Size(85, 13);
            this.labelCounterContext.TabIndex = 3;
            this.labelCounterContext.Text = "Counter context:";
            // 
            // buttonOK
            // 
            this.buttonOK.ForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(381, 83);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(462, 83);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.ForeColor = System.Drawing.Color.Black;
            this.labelWarning.Location = new System.Drawing.Point(286, 15);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(64, 13);
            this.labelWarning.TabIndex = 6;
            this.labelWarning.Text = "warning text";
            this.labelWarning.Visible = false;
            // 
            // NewCounterForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(551, 120);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelCounterContext);
            this.Controls.Add(this.labelCounterName);
            this.Controls.Add(this.comboBoxCounterContext);
            this.Controls.Add(this.textBoxCounterName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(557, 152);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(557, 152);
            this.Name = "NewCounterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Counter";
            this.Load += new System.EventHandler(this.NewCounterForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox textBoxCounterName;
        private ComboBox comboBoxCounterContext;
        private Label labelCounterName;
        private Label labelCounterContext;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelWarning;
    }
}
