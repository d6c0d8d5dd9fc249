namespace JalleNix
{
    partial class AddWireForm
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
            this.labelOnEvent = new Dratavex.Theme.Label();
            this.labelPerformAction = new Dratavex.Theme.Label();
            this.comboBoxOnEvent = new Dratavex.Theme.ComboBox();
            this.comboBoxPerformAction = new Dratavex.Theme.ComboBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            // 
            // labelOnEvent
            // 
            this.labelOnEvent.AutoSize = true;
            this.labelOnEvent.ForeColor = System.Drawing.Color.Black;
            this.labelOnEvent.Location = new System.Drawing.Point(12, 15);
            this.labelOnEvent.Name = "labelOnEvent";
            this.labelOnEvent.Size = new System.Drawing.Size(55, 13);
            this.labelOnEvent.TabIndex = 2;
            this.labelOnEvent.Text = "On Event:";
            // 
            // labelPerformAction
            // 
            this.labelPerformAction.AutoSize = true;
            this.labelPerformAction.ForeColor = System.Drawing.Color.Black;
            this.labelPerformAction.Location = new System.Drawing.Point(12, 42);
            this.labelPerformAction.Name = "labelPerformAction";
            this.labelPerformAction.Size = new System.Drawing.Size(79, 13);
            this.labelPerformAction.TabIndex = 3;
            this.labelPerformAction.Text = "Perform Action:";
            // 
            // comboBoxOnEvent
            // 
            this.comboBoxOnEvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOnEvent.FormattingEnabled = true;
            this.comboBoxOnEvent.Location = new System.Drawing.Point(97, 12);
            this.comboBoxOnEvent.Name = "comboBoxOnEvent";
            this.comboBoxOnEvent.Size = new System.Drawing.Size(183, 21);
            this.comboBoxOnEvent.TabIndex = 0;
            this.comboBoxOnEvent.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // comboBoxPerformAction
            // 
            this.comboBoxPerformAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPerformAction.FormattingEnabled = true;
            this.comboBoxPerformAction.Location = new System.Drawing.Point(97, 39);
            this.comboBoxPerformAction.Name = "comboBoxPerformAction";
            this.comboBoxPerformAction.Size = new System.Drawing.Size(183, 21);
            this.comboBoxPerformAction.TabIndex = 1;
            this.comboBoxPerformAction.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.ForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(124, 81);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(205, 81);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // AddWireForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(292, 113);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxPerformAction);
            this.Controls.Add(this.comboBoxOnEvent);
            this.Controls.Add(this.labelPerformAction);
            this.Controls.Add(this.labelOnEvent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddWireForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wire Details";
            this.Load += new System.EventHandler(this.AddWireForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Dratavex.Theme.Label labelOnEvent;
        private Dratavex.Theme.Label labelPerformAction;
        private Dratavex.Theme.ComboBox comboBoxOnEvent;
        private Dratavex.Theme.ComboBox comboBoxPerformAction;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;
    }
}
