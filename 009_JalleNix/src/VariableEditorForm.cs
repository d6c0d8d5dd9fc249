using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.IO;
using Dratavex.Theme;
using Dratavex.Forms;

namespace JalleNix
{
    /// <summary>
    /// This is a form that lets you rename, delete and add variables.
    /// </summary>
    public class VariableEditorForm : Dratavex.Theme.Form
    {
        private System.ComponentModel.IContainer components;
        private Dratavex.Theme.Button buttonClose;
        private Dratavex.Theme.ListView listViewVariables;
        private Dratavex.Theme.ColumnHeader columnHeaderVariableName;
        private Dratavex.Theme.ColumnHeader columnHeaderType;
        private Dratavex.Theme.Button buttonAdd;
        private Dratavex.Theme.Button buttonDelete;
        private Dratavex.Theme.ColumnHeader columnHeaderContext;
        private Dratavex.Theme.ColumnHeader columnHeaderMandatory;
        private Dratavex.Theme.Button buttonRename;

        /// <summary>
        /// The journey file. This is used to handle variables that
        /// have a context of a journey
        /// </summary>
        private LearningJourneyFile journeyFile;

        /// <summary>
        /// The currently loaded scene. This is used to validate
        /// variable references and to handle variables that have
        /// a context of a scene.
        /// </summary>
        private SceneFile sceneFile;

        /// <summary>
        /// A list of mandatory variables. You cannot
        /// delete these
        /// </summary>
        private List<string> mandatoryVariableNames;

        /// <summary>
        /// Set to true if some variables were
        /// deleted by the user
        /// </summary>
        private bool variablesWereDeleted;

        public VariableEditorForm(LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            InitializeComponent();
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            mandatoryVariableNames = new List<string>();
        }

        /// <summary>
        /// Called to release resources
        /// as the form is closing
        /// </summary>
        /// <param name="disposing">true if we should release all resources, false otherwise</param>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when disposing is true.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Called to initialise the form
        /// </summary>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.listViewVariables = new Dratavex.Theme.ListView();
            this.columnHeaderVariableName = new Dratavex.Theme.ColumnHeader();
            this.columnHeaderType = new Dratavex.Theme.ColumnHeader();
            this.columnHeaderContext = new Dratavex.Theme.ColumnHeader();
            this.columnHeaderMandatory = new Dratavex.Theme.ColumnHeader();
            this.buttonAdd = new Dratavex.Theme.Button();
            this.buttonDelete = new Dratavex.Theme.Button();
            this.buttonRename = new Dratavex.Theme.Button();
            this.buttonClose = new Dratavex.Theme.Button();
            this.SuspendLayout();
            // 
            // listViewVariables
            // 
            this.listViewVariables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewVariables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderVariableName,
            this.columnHeaderType,
            this.columnHeaderContext,
            this.columnHeaderMandatory});
            this.listViewVariables.FullRowSelect = true;
            this.listViewVariables.Location = new System.Drawing.Point(12, 12);
            this.listViewVariables.Name = "listViewVariables";
            this.listViewVariables.Size = new System.Drawing.Size(531, 325);
            this.listViewVariables.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewVariables.TabIndex = 7;
            this.listViewVariables.UseCompatibleStateImageBehavior = false;
            this.listViewVariables.View = System.Windows.Forms.View.Details;
            this.listViewVariables.SelectedIndexChanged += new System.EventHandler(this.OnVariableSelectionChanged);
            this.listViewVariables.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            // 
            // columnHeaderVariableName
            // 
            this.columnHeaderVariableName.Text = "Variable Name";
            this.columnHeaderVariableName.Width = 200;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Type";
            this.columnHeaderType.Width = 110;
            // 
            // columnHeaderContext
            // 
            this.columnHeaderContext.Text = "Context";
            this.columnHeaderContext.Width = 110;
            // 
            // columnHeaderMandatory
            // 
            this.columnHeaderMandatory.Text = "Mandatory";
            this.columnHeaderMandatory.Width = 80;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.Location = new System.Drawing.Point(549, 34);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(99, 23);
            this.buttonAdd.TabIndex = 8;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.OnAddVariable);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.Location = new System.Drawing.Point(549, 63);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(99, 23);
            this.buttonDelete.TabIndex = 9;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.OnDeleteVariable);
            // 
            // buttonRename
            // 
            this.buttonRename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRename.Location = new System.Drawing.Point(549, 92);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(99, 23);
            this.buttonRename.TabIndex = 12;
            this.buttonRename.Text = "Rename";
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.OnRenameVariable);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(549, 345);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(99, 23);
            this.buttonClose.TabIndex = 11;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.OnClose);
            // 
            // VariableEditorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(655, 376);
            this.Controls.Add(this.buttonRename);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.listViewVariables);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonDelete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VariableEditorForm";
            this.ShowIcon = false;
            this.Text = "Variable Editor";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Called when the form is first loaded
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnFormLoad(object sender, EventArgs e)
        {
            // The list is filled on Load, so journeyFile, sceneFile and mandatoryVariableNames
            // must be set before the form is shown.
            PopulateVariableList();
        }

        /// <summary>
        /// Called to populate the list view with all the variables in the currently
        /// loaded journey and scene.
        /// </summary>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PopulateVariableList()
        {
            // Remove all items in the list view

            listViewVariables.Items.Clear();

            // Add all the journey variables to the list view.

            foreach(LogicVariableData variableData in journeyFile.LogicVariables)
            {
                // Journey rows are flagged mandatory by name. Scene rows are always shown as not
                // mandatory.
                bool isMandatory = mandatoryVariableNames.Contains(variableData.Name);
                AddVariableToListView(variableData.Name,
                                      LogicVariableData.VariableTypeAsString(variableData.Type),
                                      variableData.Context.ToString(),
                                      isMandatory);
            }

            // Add all the scene variables to the list view.

            foreach (LogicVariableData variableData in sceneFile.LogicVariables)
            {
                AddVariableToListView(variableData.Name,
                                      LogicVariableData.VariableTypeAsString(variableData.Type),
                                      variableData.Context.ToString(),
                                      false);
            }

            // Update the state of the buttons

            UpdateButtonStatus();
        }

        /// <summary>
        /// Called when the selected set of variables in
        /// the list view changes
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnVariableSelectionChanged(object sender, EventArgs e)
        {
            UpdateButtonStatus();
        }

        /// <summary>
        /// Called when a column header has been clicked. Sorts the
        /// list by the clicked column.
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">The arguments for the event</param>
		/// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Assigning a new sorter makes the list view re-sort straight away by the clicked
            // column. Each click creates a new comparer.
            listViewVariables.ListViewItemSorter = new ListViewItemComparer(e.Column);
        }

        /// <summary>
        /// Called when the "add" button has been pressed. Show the "create 
        /// variable" modal dialog.
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnAddVariable(object sender, EventArgs e)
        {
            // Names from both contexts are passed to the dialog together, so a journey variable
            // and a scene variable are offered as one set of names.
            List<string> names = new List<string>();
            List<LogicVariableData.VariableType> types = new List<LogicVariableData.VariableType>();

            // Add the variable types that can be created

            types.Add(LogicVariableData.VariableType.WholeNumber);
            // Only these four types are offered when creating a variable.
            types.Add(LogicVariableData.VariableType.SoundClip);
            types.Add(LogicVariableData.VariableType.Text);
            types.Add(LogicVariableData.VariableType.DecimalNumber);

            // Add all journey variable names

            foreach (LogicVariableData variable in journeyFile.LogicVariables)
            {
                names.Add(variable.Name);
            }

            // Add all scene variable names

            foreach (LogicVariableData variable in sceneFile.LogicVariables)
            {
                names.Add(variable.Name);
            }

            // Show the "Create Variable" dialog and handle its result

            using (CreateVariableForm form = new CreateVariableForm(names, types))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Add the new variable data to the list view

                    AddVariableToListView(form.NewVariableName, LogicVariableData.VariableTypeAsString(form.NewVariableType), form.NewVariableContext.ToString(), false);

                    List<LogicVariableData> list = null;

                    // Look at the context. It must be either Scene or Journey

                    if (form.NewVariableContext == LogicVariableData.ContextType.Journey) 
                    {
                        list = journeyFile.LogicVariables;
                    }
                    else if (form.NewVariableContext == LogicVariableData.ContextType.Scene)
                    {
                        list = sceneFile.LogicVariables;
                    }
                    else
                    {
                        throw new ApplicationException("Unrecognised variable context");
                    }

                    // Create a new variable data and add it to the list
                    // in the correct context.

                    list.Add(new LogicVariableData(form.NewVariableContext, form.NewVariableName, form.NewVariableType));

                    // Mark the journey or the scene as dirty,
                    // depending on the context of the variable.

                    if (form.NewVariableContext == LogicVariableData.ContextType.Journey)
                    {
                        MainForm.TheMainForm.SetJourneyDirtyStatus(true);
                    }
                    else if(form.NewVariableContext == LogicVariableData.ContextType.Scene)
                    {
                        // Scene variables mark only the scene as modified; journey variables mark
                        // only the journey.
                        MainForm.TheMainForm.MarkSceneDirtyAndUpdateUI(sceneFile); 
                    }
                }
            }
        }

        /// <summary>
        /// Called when the "delete" button is pressed. This
        /// only deletes variables that are not mandatory.
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDeleteVariable(object sender, EventArgs e)
        {
            bool mandatoryVariables = false;
            bool deletedJourneyVariables = false;
            bool deletedSceneVariables = false;
            List<ListViewItem> itemsToDelete = new List<ListViewItem>();

            // Go through all the selected variables, check if they belong
            // in the mandatory list and if not, add them to the list
            // to be deleted.

            foreach (ListViewItem item in listViewVariables.SelectedItems)
            {
                // Column 0 holds the variable name. The mandatory check goes by name alone, so a
                // scene variable whose name is in the mandatory list is also kept.
                bool mandatory = mandatoryVariableNames.Contains(item.SubItems[0].Text);

                // Keeps a running flag so the message is shown once after the loop, however many
                // mandatory items were selected.
                mandatoryVariables |= mandatory;

                if (mandatory)
                {
                    continue;
                }

                // Deletion is done in a second loop over this copy, because removing items from
                // the list view while iterating SelectedItems would change that collection.
                itemsToDelete.Add(item);
            }

            // Go through the list of items to be deleted

            foreach (ListViewItem item in itemsToDelete)
            {
                // Find the variable in the variable list for its
                // context and remove it.

                List<LogicVariableData> variablesList;

                // These comparisons depend on column 2 holding ContextType.ToString(), as written
                // by AddVariableToListView. Renaming the enum members would make every deletion
                // throw here.
                if (item.SubItems[2].Text == "Scene")
                {
                    variablesList = sceneFile.LogicVariables;
                    deletedSceneVariables = true;
                }
                else if (item.SubItems[2].Text == "Journey")
                {
                    variablesList = journeyFile.LogicVariables;
                    deletedJourneyVariables = true;
                }
                else
                {
                    throw new ApplicationException("Unrecognised variable context");
                }

                int n = 0;

                // Removes every entry with this name, not just the first. The index only advances
                // when nothing was removed, because RemoveAt shifts the later entries down into
                // slot n.
                while (n < variablesList.Count)
                {
                    if (item.SubItems[0].Text == variablesList[n].Name)
                    {
                        variablesList.RemoveAt(n);
                    }
                    else
                    {
                        n++;
                    }
                }

                // Remove it from the list view

                listViewVariables.Items.Remove(item);

                // Remember that we have made changes

                variablesWereDeleted = true;
            }

            // Validate all variable references now that variables have been removed.

            MainForm.TheMainForm.LogicDatabase.ValidateAllVariablePropertyReferences();

            // If variables were deleted from a journey, mark the journey as dirty

            if (deletedJourneyVariables)
            {
                // Each document is marked modified at most once, however many of its variables
                // were removed.
                MainForm.TheMainForm.SetJourneyDirtyStatus(true);
            }

            // If variables were deleted from a scene, mark the scene as dirty

            if (deletedSceneVariables)
            {
                MainForm.TheMainForm.MarkSceneDirtyAndUpdateUI(sceneFile);
            }

            // Complain if some of the variables were mandatory

            if (mandatoryVariables)
            {
                MessageBox.Show("Mandatory variables cannot be deleted", "Unable to delete some selected variables");
            }
        }

        /// <summary>
        /// Called to rename the currently selected variable in
        /// response to the user clicking the rename button
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRenameVariable(object sender, EventArgs e)
        {
            List<string> exisitingNames = new List<string>();
            // Assumes exactly one selected row. UpdateButtonStatus enables Rename only when
            // SelectedItems.Count is 1.
            ListViewItem selectedVariable = listViewVariables.SelectedItems[0];
            string variableName = selectedVariable.SubItems[0].Text;

            // Check this is not a mandatory variable

            bool mandatory = mandatoryVariableNames.Contains(variableName);

            if (mandatory)
            {
                // Returns without a message; normally unreachable, because Rename is disabled for
                // mandatory names.
                return;
            }

            // Build a list of all existing scene and journey variable names

            // First add the journey variable names

            foreach (LogicVariableData data in journeyFile.LogicVariables)
            {
                exisitingNames.Add(data.Name);
            }

            // Now add the scene variable names
            foreach (LogicVariableData data in sceneFile.LogicVariables)
            {
                exisitingNames.Add(data.Name);
            }

            // The existing names include the current name of the variable being renamed.
            using (UpdateStringForm form = new UpdateStringForm("Rename Variable", "New Name:", variableName, exisitingNames, false, false))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    DialogResult result = MessageBox.Show("This will perform a save on the current scene, do you want to continue?", "Change of variable name", MessageBoxButtons.OKCancel);
                    if (result == DialogResult.OK)
                    {
                        // The journey list is searched first, so if a journey variable and a scene
                        // variable share a name, the journey variable is the one renamed.
                        LogicVariableData variable = null;

                        // Does the variable come from the Journey file

                        foreach (LogicVariableData data in journeyFile.LogicVariables)
                        {
                            if (data.Name == variableName)
                            {
                                variable = data;
                                break;
                            }
                        }

                        // Does the variable come from the currently loaded scene

                        if (variable == null)
                        {
                            foreach (LogicVariableData data in sceneFile.LogicVariables)
                            {
                                if (data.Name == variableName)
                                {
                                    variable = data;
                                    break;
                                }
                            }
                        }

                        // Update the description of the variable with
                        // its new name

                        if (variable != null)
                        {
                            variable.Name = form.NewText;

                            // Find where the variable is referred to by binding
                            // properties and update them...

                            MainForm.TheMainForm.LogicDatabase.UpdateVariableReferences(variableName, form.NewText);

                            // The current scene will have been modified so mark it as such

                            MainForm.TheMainForm.MarkSceneDirtyAndUpdateUI(sceneFile);

                            if (variable.Context == LogicVariableData.ContextType.Journey)
                            {
                                MainForm.TheMainForm.SetJourneyDirtyStatus(true);
                            }
                        }

                        // Finally update the list view so it displays the new variable name

                        PopulateVariableList();
                    }
                }
            }
        }

        /// <summary>
        /// Called to close the modal dialog.
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnClose(object sender, EventArgs e)
        {
            // The Close button has DialogResult Cancel set in the designer, but this handler sets
            // OK, so ShowDialog returns OK when the form is closed with it.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Called to add a new variable to the list view.
        /// </summary>
        /// <param name="name">The name of the new variable</param>
        /// <param name="type">The type as a string</param>
        /// <param name="context">The context as a string</param>
        /// <param name="mandatory">
        /// True if it is a mandatory variable so we 
        /// can add Yes or No to the fourth column
        /// </param>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddVariableToListView(string name, string type, string context, bool mandatory)
        {
            // The order of these four values must match the column order: name, type, context,
            // mandatory.
            string[] strings = new string[4];

            // Add the item

            strings[0] = name;
            strings[1] = type;
            strings[2] = context;
            // bool.ToString() writes "True" or "False" into the Mandatory column.
            strings[3] = mandatory.ToString();

            ListViewItem item = new ListViewItem(strings);

            listViewVariables.Items.Add(item);
        }

        /// <summary>
        /// Called to update the status of the buttons 
        /// depending on what is selected
        /// </summary>
        /// 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateButtonStatus()
        {
            //Enable or disable the delete button
            buttonDelete.Enabled = (listViewVariables.SelectedIndices.Count > 0);

            //Enable or disable the rename button
            buttonRename.Enabled = false;

            if (listViewVariables.SelectedItems.Count == 1)
            {
                ListViewItem listViewItem = listViewVariables.SelectedItems[0];
                string selectedName = listViewItem.SubItems[0].Text;

                bool mandatory = mandatoryVariableNames.Contains(selectedName);

                buttonRename.Enabled = !mandatory;
                // This only covers a single selection. With several rows selected, Delete stays
                // enabled even if some are mandatory; the handler then skips those and reports
                // them.
                buttonDelete.Enabled = !mandatory;
            }
        }

        /// <summary>
        /// Signals whether any variables were deleted by the user using
        /// this form or not
        /// </summary>
        /// 
        public bool VariablesWereDeleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return variablesWereDeleted; }
        }
    }
}
