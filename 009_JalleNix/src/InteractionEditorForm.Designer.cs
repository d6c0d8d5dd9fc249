namespace JalleNix
{
    partial class InteractionEditorForm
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
            this.components = new System.ComponentModel.Container();
            this.listViewInteractions = new System.Windows.Forms.ListView();
            this.columnHeaderInteractionName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.contextListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRenameInteraction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddInteraction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEditInteraction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveInteraction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCloneInteraction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonAdd = new Dratavex.Theme.Button();
            this.buttonDelete = new Dratavex.Theme.Button();
            this.buttonEdit = new Dratavex.Theme.Button();
            this.buttonRename = new Dratavex.Theme.Button();
            this.buttonClone = new Dratavex.Theme.Button();
            this.buttonClose = new Dratavex.Theme.Button();
            this.buttonImport = new Dratavex.Theme.Button();
            this.labelCount = new Dratavex.Theme.Label();
            this.checkBoxHighlightUnused = new Dratavex.Theme.CheckBox();
            this.contextListView.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewInteractions
            // 
            this.listViewInteractions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewInteractions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderInteractionName,
            this.columnHeaderType});
            this.listViewInteractions.ContextMenuStrip = this.contextListView;
            this.listViewInteractions.FullRowSelect = true;
            this.listViewInteractions.Location = new System.Drawing.Point(12, 12);
            this.listViewInteractions.MultiSelect = false;
            this.listViewInteractions.Name = "listViewInteractions";
            this.listViewInteractions.Size = new System.Drawing.Size(391, 354);
            this.listViewInteractions.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewInteractions.TabIndex = 0;
            this.listViewInteractions.UseCompatibleStateImageBehavior = false;
            this.listViewInteractions.View = System.Windows.Forms.View.Details;
            this.listViewInteractions.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewInteractions_MouseDoubleClick);
            this.listViewInteractions.SelectedIndexChanged += new System.EventHandler(this.listViewInteractions_SelectedIndexChanged);
            this.listViewInteractions.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewInteractions_ColumnClick);
            // 
            // columnHeaderInteractionName
            // 
            this.columnHeaderInteractionName.Text = "Interaction Name";
            this.columnHeaderInteractionName.Width = 250;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Type";
            this.columnHeaderType.Width = 110;
            // 
            // contextListView
            // 
            this.contextListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRenameInteraction,
            this.toolStripMenuItemAddInteraction,
            this.toolStripMenuItemEditInteraction,
            this.toolStripMenuItemRemoveInteraction,
            this.toolStripMenuItemCloneInteraction,
            this.toolStripMenuItemClose});
            this.contextListView.Name = "contextListView";
            this.contextListView.Size = new System.Drawing.Size(173, 136);
            this.contextListView.Opening += new System.ComponentModel.CancelEventHandler(this.contextListView_Opening);
            // 
            // toolStripMenuItemRenameInteraction
            // 
            this.toolStripMenuItemRenameInteraction.Name = "toolStripMenuItemRenameInteraction";
            this.toolStripMenuItemRenameInteraction.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemRenameInteraction.Text = "Rename";
            this.toolStripMenuItemRenameInteraction.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // toolStripMenuItemAddInteraction
            // 
            this.toolStripMenuItemAddInteraction.Name = "toolStripMenuItemAddInteraction";
            this.toolStripMenuItemAddInteraction.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemAddInteraction.Text = "Add Interaction";
            this.toolStripMenuItemAddInteraction.Click += new System.EventHandler(this.addInteractionToolStripMenuItem_Click);
            // 
            // toolStripMenuItemEditInteraction
            // 
            this.toolStripMenuItemEditInteraction.Name = "toolStripMenuItemEditInteraction";
            this.toolStripMenuItemEditInteraction.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemEditInteraction.Text = "Edit Interaction";
            this.toolStripMenuItemEditInteraction.Click += new System.EventHandler(this.editInteractionToolStripMenuItem_Click);
            // 
            // toolStripMenuItemRemoveInteraction
            // 
            this.toolStripMenuItemRemoveInteraction.Name = "toolStripMenuItemRemoveInteraction";
            this.toolStripMenuItemRemoveInteraction.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemRemoveInteraction.Text = "Delete Interaction";
            this.toolStripMenuItemRemoveInteraction.Click += new System.EventHandler(this.removeInteractionToolStripMenuItem_Click);
            // 
            // toolStripMenuItemCloneInteraction
            // 
            this.toolStripMenuItemCloneInteraction.Name = "toolStripMenuItemCloneInteraction";
            this.toolStripMenuItemCloneInteraction.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemCloneInteraction.Text = "Clone";
            this.toolStripMenuItemCloneInteraction.Click += new System.EventHandler(this.cloneToolStripMenuItem_Click);
            // 
            // toolStripMenuItemClose
            // 
            this.toolStripMenuItemClose.Name = "toolStripMenuItemClose";
            this.toolStripMenuItemClose.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItemClose.Text = "Close";
            this.toolStripMenuItemClose.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAdd.ForeColor = System.Drawing.Color.Ivory;
            this.buttonAdd.Location = new System.Drawing.Point(409, 63);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(99, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDelete.ForeColor = System.Drawing.Color.Ivory;
            this.buttonDelete.Location = new System.Drawing.Point(409, 179);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(99, 23);
            this.buttonDelete.TabIndex = 4;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonEdit.ForeColor = System.Drawing.Color.Ivory;
            this.buttonEdit.Location = new System.Drawing.Point(409, 92);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(99, 23);
            this.buttonEdit.TabIndex = 3;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonRename
            // 
            this.buttonRename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRename.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRename.ForeColor = System.Drawing.Color.Ivory;
            this.buttonRename.Location = new System.Drawing.Point(409, 34);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(99, 23);
            this.buttonRename.TabIndex = 1;
            this.buttonRename.Text = "Rename";
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            // 
            // buttonClone
            // 
            this.buttonClone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClone.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonClone.ForeColor = System.Drawing.Color.Ivory;
            this.buttonClone.Location = new System.Drawing.Point(409, 121);
            this.buttonClone.Name = "buttonClone";
            this.buttonClone.Size = new System.Drawing.Size(99, 23);
            this.buttonClone.TabIndex = 5;
            this.buttonClone.Text = "Clone";
            this.buttonClone.UseVisualStyleBackColor = true;
            this.buttonClone.Click += new System.EventHandler(this.buttonClone_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonClose.ForeColor = System.Drawing.Color.Ivory;
            this.buttonClose.Location = new System.Drawing.Point(409, 374);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(99, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonImport.ForeColor = System.Drawing.Color.Ivory;
            this.buttonImport.Location = new System.Drawing.Point(409, 150);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(99, 23);
            this.buttonImport.TabIndex = 7;
            this.buttonImport.Text = "Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.ForeColor = System.Drawing.Color.Ivory;
            this.labelCount.Location = new System.Drawing.Point(12, 379);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(94, 13);
            this.labelCount.TabIndex = 8;
            this.labelCount.Text = "Interaction Count: ";
            // 
            // checkBoxHighlightUnused
            // 
            this.checkBoxHighlightUnused.AutoSize = true;
            this.checkBoxHighlightUnused.ForeColor = System.Drawing.Color.Ivory;
            this.checkBoxHighlightUnused.Location = new System.Drawing.Point(238, 378);
            this.checkBoxHighlightUnused.Name = "checkBoxHighlightUnused";
            this.checkBoxHighlightUnused.Size = new System.Drawing.Size(165, 17);
            this.checkBoxHighlightUnused.TabIndex = 10;
            this.checkBoxHighlightUnused.Text = "Highlight Unused Interactions";
            this.checkBoxHighlightUnused.UseVisualStyleBackColor = true;
            this.checkBoxHighlightUnused.CheckedChanged += new System.EventHandler(this.checkBoxHighlightUnused_CheckedChanged);
            // 
            // InteractionEditorForm
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(517, 411);
            this.Controls.Add(this.checkBoxHighlightUnused);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.listViewInteractions);
            this.Controls.Add(this.buttonClone);
            this.Controls.Add(this.buttonRename);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.labelCount);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1525, 440);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(525, 440);
            this.Name = "InteractionEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Interaction Editor";
            this.Load += new System.EventHandler(this.InteractionEditorForm_Load);
            this.contextListView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listViewInteractions;
        private System.Windows.Forms.ColumnHeader columnHeaderInteractionName;
        private System.Windows.Forms.ColumnHeader columnHeaderType;
        private System.Windows.Forms.ContextMenuStrip contextListView;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddInteraction;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveInteraction;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEditInteraction;
        private Dratavex.Theme.Button buttonAdd;
        private Dratavex.Theme.Button buttonDelete;
        private Dratavex.Theme.Button buttonEdit;
        private Dratavex.Theme.Button buttonRename;
        private Dratavex.Theme.Button buttonClone;
        private Dratavex.Theme.Button buttonClose;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRenameInteraction;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCloneInteraction;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClose;
        private Dratavex.Theme.Button buttonImport;
        private Dratavex.Theme.Label labelCount;
        private Dratavex.Theme.CheckBox checkBoxHighlightUnused;
    }
}
