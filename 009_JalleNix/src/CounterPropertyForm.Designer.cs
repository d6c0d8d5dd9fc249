namespace JalleNix
{
    partial class CounterPropertyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CounterPropertyForm));
            this.groupBoxCounters = new Dratavex.Theme.GroupBox();
            this.listViewCounters = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderContext = new System.Windows.Forms.ColumnHeader();
            this.buttonCounterDelete = new Dratavex.Theme.Button();
            this.buttonCounterAdd = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.groupBoxCounters.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCounters
            // 
            this.groupBoxCounters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCounters.Controls.Add(this.buttonCounterDelete);
            this.groupBoxCounters.Controls.Add(this.listViewCounters);
            this.groupBoxCounters.Controls.Add(this.buttonCounterAdd);
            this.groupBoxCounters.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxCounters.Location = new System.Drawing.Point(12, 12);
            this.groupBoxCounters.Name = "groupBoxCounters";
            this.groupBoxCounters.Size = new System.Drawing.Size(293, 341);
            this.groupBoxCounters.TabIndex = 0;
            this.groupBoxCounters.TabStop = false;
            this.groupBoxCounters.Text = "Counters";
            // 
            // listViewCounters
            // 
            this.listViewCounters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewCounters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderContext});
            this.listViewCounters.FullRowSelect = true;
            this.listViewCounters.Location = new System.Drawing.Point(6, 19);
            this.listViewCounters.MultiSelect = false;
            this.listViewCounters.Name = "listViewCounters";
            this.listViewCounters.Size = new System.Drawing.Size(281, 278);
            this.listViewCounters.TabIndex = 0;
            this.listViewCounters.UseCompatibleStateImageBehavior = false;
            this.listViewCounters.View = System.Windows.Forms.View.Details;
            this.listViewCounters.SelectedIndexChanged += new System.EventHandler(this.listViewCounters_SelectedIndexChanged);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 200;
            // 
            // columnHeaderContext
            // 
            this.columnHeaderContext.Text = "Context";
            this.columnHeaderContext.Width = 70;
            // 
            // buttonCounterDelete
            // 
            this.buttonCounterDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCounterDelete.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCounterDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonCounterDelete.Image")));
            this.buttonCounterDelete.Location = new System.Drawing.Point(46, 303);
            this.buttonCounterDelete.Name = "buttonCounterDelete";
            this.buttonCounterDelete.Size = new System.Drawing.Size(34, 34);
            this.buttonCounterDelete.TabIndex = 2;
            this.buttonCounterDelete.UseVisualStyleBackColor = true;
            this.buttonCounterDelete.Click += new System.EventHandler(this.buttonOptionDelete_Click);
            // 
            // buttonCounterAdd
            // 
            this.buttonCounterAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCounterAdd.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCounterAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonCounterAdd.Image")));
            this.buttonCounterAdd.Location = new System.Drawing.Point(6, 303);
            this.buttonCounterAdd.Name = "buttonCounterAdd";
            this.buttonCounterAdd.Size = new System.Drawing.Size(34, 34);
            this.buttonCounterAdd.TabIndex = 1;
            this.buttonCounterAdd.UseVisualStyleBackColor = true;
            this.buttonCounterAdd.Click += new System.EventHandler(this.buttonOptionAdd_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(232, 372);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(151, 372);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // CounterPropertyForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(319, 414);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxCounters);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(327, 443);
            this.Name = "CounterPropertyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Counter Property";
            this.Load += new System.EventHandler(this.CounterPropertyForm_Load);
            this.groupBoxCounters.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private Dratavex.Theme.GroupBox groupBoxCounters;
        private System.Windows.Forms.ListView listViewCounters;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderContext;
        private Dratavex.Theme.Button buttonCounterDelete;
        private Dratavex.Theme.Button buttonCounterAdd;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
    }
}
