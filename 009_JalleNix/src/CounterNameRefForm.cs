/*
 * A modal dialog for picking one counter, meaning a whole number logic variable, from the current
 * journey and scene files. Loading fills a two-column list of name and context, and the OK button
 * is enabled only while exactly one row is selected. The caller reads SelectedCounterName after
 * the dialog returns OK. Cancel returns through DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Dratavex.IO;
using Dratavex.Theme;
using System.Windows.Forms;

namespace JalleNix
{
    public class CounterNameRefForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Dispose releases this container only when it has been set. InitializeComponent here does
        /// not assign it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.GroupBox groupBoxCounters;
        private System.Windows.Forms.ListView listViewCounters;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderContext;

        #region  construction/destruction 
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // A disposing value of true means an explicit Dispose call, so managed components are
            // released. Otherwise only the base class cleans up.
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
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.groupBoxCounters = new Dratavex.Theme.GroupBox();
            this.listViewCounters = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderContext = new System.Windows.Forms.ColumnHeader();
            this.groupBoxCounters.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.ForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(149, 339);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(230, 339);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxCounters
            // 
            this.groupBoxCounters.Controls.Add(this.listViewCounters);
            this.groupBoxCounters.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBoxCounters.ForeColor = System.Drawing.Color.Black;
            this.groupBoxCounters.Location = new System.Drawing.Point(12, 12);
            this.groupBoxCounters.Name = "groupBoxCounters";
            this.groupBoxCounters.Size = new System.Drawing.Size(293, 308);
            this.groupBoxCounters.TabIndex = 0;
            this.groupBoxCounters.TabStop = false;
            this.groupBoxCounters.Text = "Counters";
            // 
            // listViewCounters
            // 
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
            // CounterNameRefForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.Text = "Select Counter Name";
            this.ClientSize = new System.Drawing.Size(318, 375);
            this.ControlBox = false;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxCounters);
            this.Name = "CounterNameRefForm";
            this.Load += new System.EventHandler(this.CounterNameRefForm_Load);
            this.groupBoxCounters.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CounterNameRefForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is valid only when a row is selected. With no selection, indexing SelectedItems[0]
        /// throws, so read it only after the dialog returned OK.
        /// </summary>
        public string SelectedCounterName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // MultiSelect is false and OK needs exactly one selection, so index 0 is the
                // chosen row.
                ListViewItem item = listViewCounters.SelectedItems[0];
                // Every row's Tag is set in AddCounterToList, so this cast holds for each listed
                // item.
                LogicVariableData lvd = (LogicVariableData)item.Tag;
                return lvd.Name;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void CounterNameRefForm_Load(object sender, EventArgs e)
        {
            // Both current files must be open here; only whole number variables are counters.
            // Journey variables are listed before scene ones, and a name defined in both appears
            // twice with its own context.
            List<LogicVariableData> journeylist = MainForm.CurrentJourneyFile.LogicVariables;
            List<LogicVariableData> scenelist = MainForm.CurrentSceneFile.LogicVariables;
            foreach (LogicVariableData lvd in journeylist)
            {
                if (lvd.Type == LogicVariableData.VariableType.WholeNumber)
                    AddCounterToList(lvd.Name, lvd.Context);
            }
            foreach (LogicVariableData lvd in scenelist)
            {
                if (lvd.Type == LogicVariableData.VariableType.WholeNumber)
                    AddCounterToList(lvd.Name, lvd.Context);
            }
            // No row is selected yet, so OK starts disabled. If neither file has a counter, the
            // list stays empty and only Cancel can close the dialog.
            ValidateForm();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void AddCounterToList(string name, LogicVariableData.ContextType context)
        {
            // The array order gives the column order, so index 0 fills Name and index 1 fills
            // Context, matching the headers.
            string[] items = new string[2];
            items[0] = name;
            items[1] = context.ToString();
            ListViewItem item1 = new ListViewItem(items);
            // The Tag holds a new LogicVariableData built from the name and context and typed as
            // a counter (whole number), as the listed variables are; SelectedCounterName reads its
            // name back from here.
            item1.Tag = new LogicVariableData(context, name, LogicVariableData.VariableType.WholeNumber);
            listViewCounters.Items.Add(item1);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ValidateForm()
        {
            // With MultiSelect false the count is 0 or 1, so this enables OK exactly when a row is
            // selected.
            buttonOK.Enabled = (listViewCounters.SelectedIndices.Count == 1);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void listViewCounters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This event also fires when a row is deselected, which disables OK again.
            ValidateForm();
            return;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog and makes ShowDialog return OK. As
            // AcceptButton, the button is also pressed by Enter.
            DialogResult = DialogResult.OK;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The button already carries DialogResult.Cancel and is the CancelButton, so Escape
            // closes the dialog the same way.
            DialogResult = DialogResult.Cancel;
        }
    }
}
