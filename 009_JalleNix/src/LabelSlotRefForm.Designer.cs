namespace JalleNix
{
    partial class LabelSlotRefForm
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
            labelAvailableSlots = new Dratavex.Theme.Label();
            listBoxSlots = new System.Windows.Forms.ListBox();
            buttonCancel = new Dratavex.Theme.Button();
            buttonOK = new Dratavex.Theme.Button();
            SuspendLayout();
            // 
            // labelAvailableSlots
            // 
            labelAvailableSlots.AutoSize = true;
            labelAvailableSlots.ForeColor = System.Drawing.Color.Black;
            labelAvailableSlots.Location = new System.Drawing.Point(12, 9);
            labelAvailableSlots.Name = "labelAvailableSlots";
            labelAvailableSlots.Size = new System.Drawing.Size(77, 13);
            labelAvailableSlots.TabIndex = 0;
            labelAvailableSlots.Text = "Available slots:";
            // 
            // listBoxSlots
            // 
            listBoxSlots.FormattingEnabled = true;
            listBoxSlots.Location = new System.Drawing.Point(12, 25);
            listBoxSlots.Name = "listBoxSlots";
            listBoxSlots.Size = new System.Drawing.Size(268, 186);
            listBoxSlots.TabIndex = 0;
            listBoxSlots.SelectedIndexChanged += new System.EventHandler(listBoxSlots_SelectedIndexChanged);
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.ForeColor = System.Drawing.Color.Black;
            buttonCancel.Location = new System.Drawing.Point(205, 231);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // buttonOK
            // 
            buttonOK.ForeColor = System.Drawing.Color.Black;
            buttonOK.Location = new System.Drawing.Point(124, 231);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(75, 23);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // LabelSlotRefForm
            // 
            AcceptButton = buttonOK;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            BackColor = System.Drawing.SystemColors.Control;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(292, 266);
            ControlBox = false;
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            Controls.Add(listBoxSlots);
            Controls.Add(labelAvailableSlots);
            MaximumSize = new System.Drawing.Size(300, 300);
            MinimumSize = new System.Drawing.Size(300, 300);
            Name = "LabelSlotRefForm";
            ShowIcon = false;
            Text = "Select Label Slot";
            Load += new System.EventHandler(LabelSlotRefForm_Load);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private Dratavex.Theme.Label labelAvailableSlots;
        private System.Windows.Forms.ListBox listBoxSlots;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
    }
}
