using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.Theme;
using Dratavex.IO;

namespace JalleNix
{
    public class VariablePropertyForm : Dratavex.Theme.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;
        private System.Windows.Forms.TreeView treeViewVariables;
        private Dratavex.Theme.GroupBox groupBoxVariables;
        private Dratavex.Theme.Button buttonCreateVariable;
        private Dratavex.Theme.Button buttonReset;

        private string variableName;
        private List<LogicVariableData.VariableType> validTypes;
        private bool resetAllowed;

        private bool wasReset = false;
        private LogicVariableData selectedVariable;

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

        /// <summary>
        /// Creates and lays out the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.treeViewVariables = new System.Windows.Forms.TreeView();
            this.groupBoxVariables = new Dratavex.Theme.GroupBox();
            this.buttonCreateVariable = new Dratavex.Theme.Button();
            this.buttonReset = new Dratavex.Theme.Button();
            this.groupBoxVariables.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(188, 286);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnOK);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(269, 286);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // treeViewVariables
            // 
            this.treeViewVariables.Location = new System.Drawing.Point(6, 19);
            this.treeViewVariables.Name = "treeViewVariables";
            this.treeViewVariables.Size = new System.Drawing.Size(239, 243);
            this.treeViewVariables.TabIndex = 1;
            this.treeViewVariables.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnVariableSelect);
            // 
            // groupBoxVariables
            // 
            this.groupBoxVariables.Controls.Add(this.buttonCreateVariable);
            this.groupBoxVariables.Controls.Add(this.treeViewVariables);
            this.groupBoxVariables.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxVariables.Location = new System.Drawing.Point(12, 12);
            this.groupBoxVariables.Name = "groupBoxVariables";
            this.groupBoxVariables.Size = new System.Drawing.Size(332, 268);
            this.groupBoxVariables.TabIndex = 1;
            this.groupBoxVariables.TabStop = false;
            this.groupBoxVariables.Text = "Variables";
            // 
            // buttonCreateVariable
            // 
            this.buttonCreateVariable.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCreateVariable.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCreateVariable.Location = new System.Drawing.Point(251, 29);
            this.buttonCreateVariable.Name = "buttonCreateVariable";
            this.buttonCreateVariable.Size = new System.Drawing.Size(75, 23);
            this.buttonCreateVariable.TabIndex = 2;
            this.buttonCreateVariable.Text = "Create...";
            this.buttonCreateVariable.UseVisualStyleBackColor = true;
            this.buttonCreateVariable.Click += new System.EventHandler(this.OnCreateVariable);
            // 
            // buttonReset
            // 
            this.buttonReset.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonReset.ForeColor = System.Drawing.Color.Ivory;
            this.buttonReset.Location = new System.Drawing.Point(12, 286);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 3;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.OnReset);
            // 
            // VariablePropertyForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(356, 321);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.groupBoxVariables);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VariablePropertyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Edit Variable Property";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.groupBoxVariables.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Constructor - pass in the current logic variable name, the valid variable types
        /// for the current script conditions, and whether resetting is allowed.
        /// </summary>
        /// <param name="variableName">Current logic variable name</param>
        /// <param name="validTypes">List of valid variable types</param>
        /// <param name="resetAllowed">Whether the Reset button is shown</param>
        public VariablePropertyForm(string variableName, List<LogicVariableData.VariableType> validTypes, bool resetAllowed)
        {
            InitializeComponent();

            this.variableName = variableName;
            this.validTypes = validTypes;
            this.resetAllowed = resetAllowed;
        }

        /// <summary>
        /// Returns the selected variable from the UI
        /// </summary>
        public LogicVariableData SelectedVariable
        {
            get
            {
                // Taken from the tree when OK is pressed, as the tree may lose its selection once the
                // dialog closes. OK is enabled by ValidateForm only for variable nodes.
                return selectedVariable;
            }
        }

        /// <summary>
        /// Query whether the Reset button was pressed
        /// </summary>
        public bool WasReset
        {
            get { return wasReset; }
        }

        /// <summary>
        /// Called when the form is loaded. Initialise UI.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            buttonReset.Visible = resetAllowed;

            // The flag is cleared on every load, so a value from an earlier showing of the form
            // does not carry over.
            wasReset = false;

            // Bring this modal window to the front.
            BringToFront();

            // Get a dictionary of <variable type, list<variables of that type>>
            // for currently visible variables (global and local) for this scene.
            SortedDictionary<LogicVariableData.VariableType, List<LogicVariableData>> treeItems = new SortedDictionary<LogicVariableData.VariableType, List<LogicVariableData>>();

            // Populate dictionary with all possible types
            foreach (LogicVariableData.VariableType type in validTypes)
            {
                // Every valid type gets a root node even when it has no variables, so a newly
                // created variable of that type always has a parent to go under. A duplicate entry
                // in validTypes makes Add throw.
                treeItems.Add(type, new List<LogicVariableData>());
            }

            // Place currently visible variables in the treeItems dictionary
            foreach (LogicVariableData localVar in MainForm.CurrentJourneyFile.LogicVariables)
            {
                // Is the type in the valid types list?
                if (treeItems.ContainsKey(localVar.Type))
                {
                    // Variables whose type is not in validTypes are left out of the tree.
                    treeItems[localVar.Type].Add(localVar);
                }
            }
            foreach (LogicVariableData localVar in MainForm.CurrentSceneFile.LogicVariables)
            {
                // Is the type in the valid types list?
                if (treeItems.ContainsKey(localVar.Type))
                {
                    treeItems[localVar.Type].Add(localVar);
                }
            }

            // Now populate the treeView UI with all variables 
            foreach (KeyValuePair<LogicVariableData.VariableType, List<LogicVariableData>> pair in treeItems)
            {
                // Add a root node named by the type
                string typeName = LogicVariableData.VariableTypeAsString(pair.Key);
                // The type's display string is used as the node key, so OnCreateVariable can find
                // the root by that string later.
                TreeNode typeRoot = treeViewVariables.Nodes.Add(typeName, typeName);
                typeRoot.Tag = pair.Key;

                // Sort all variables for this type into alphabetical order, just to make things
                // easier for the user
                pair.Value.Sort();

                // Now add all children to this node
                foreach (LogicVariableData localVar in pair.Value)
                {
                    // Add a node for this variable
                    TreeNode variableEntry = typeRoot.Nodes.Add(localVar.Name);
                    variableEntry.Tag = localVar;

                    // Is this variable our current variable? If so, select it in the tree view
                    if (variableName == localVar.Name)
                    {
                        // When several variables share this name, the last one added wins the
                        // selection, and scene variables are added after journey ones. If no name
                        // matches, nothing is selected and OK stays disabled.
                        treeViewVariables.SelectedNode = variableEntry;
                    }
                }
            }

            treeViewVariables.ExpandAll();

            // This has to run after the tree is filled so that OK reflects whether the current
            // variable was found.
            ValidateForm();
        }

        /// <summary>
        /// Called when a variable in the list is selected
        /// </summary>
        private void OnVariableSelect(object sender, TreeViewEventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// Called when the Reset button is pressed. Sets the wasReset flag and
        /// sets the DialogResult to OK.
        /// </summary>
        private void OnReset(object sender, EventArgs e)
        {
            wasReset = true;
            // Reset closes the dialog with OK but leaves the selection unread. Callers must check
            // WasReset before they use SelectedVariable.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Called when the OK button is pressed.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            selectedVariable = (LogicVariableData)treeViewVariables.SelectedNode.Tag;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Called when the Cancel button is pressed.
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Enables the OK button only when a variable node is selected.
        /// </summary>
        private void ValidateForm()
        {
            if (treeViewVariables.SelectedNode == null)
            {
                buttonOK.Enabled = false;
            }
            else
            {
                // Type roots carry a VariableType in their Tag. Only variable leaves carry
                // LogicVariableData, so selecting a root keeps OK disabled.
                if (treeViewVariables.SelectedNode.Tag is LogicVariableData)
                {
                    buttonOK.Enabled = true;
                }
                else
                {
                    buttonOK.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Called when the Create button is pressed. Lets the user create a new variable
        /// and selects it in the tree view.
        /// </summary>
        private void OnCreateVariable(object sender, EventArgs e)
        {
            // Get a list of variable names as strings. We will send this in the constructor of CreateVariableForm
            // so that the user can't create variables with the same name as existing ones.
            List<string> variableNames = new List<string>();

            // Get list of all variables from available lists and add those to the list - we do this so that the
            // user can't create variables with the same names as existing ones.
            foreach (LogicVariableData var in MainForm.CurrentJourneyFile.LogicVariables)
                variableNames.Add(var.Name);
			// Both journey and scene names are collected so a new variable cannot repeat a name
			// from either scope. For example, a scene variable may not reuse a journey variable's
			// name.
			foreach (LogicVariableData var in MainForm.CurrentSceneFile.LogicVariables)
                variableNames.Add(var.Name);

            // Construct the dialog and launch it. The dialog will validate itself so we don't
            // need to worry about that here.
            using (CreateVariableForm createVariableForm = new CreateVariableForm(variableNames, validTypes))
            {
                // Did the user create a variable, or cancel?
                if (createVariableForm.ShowDialog() == DialogResult.OK)
                {
					// Get the tree view node parent and expand it so we can see added variables
					string newVariableTypeName = LogicVariableData.VariableTypeAsString(createVariableForm.NewVariableType);
					// The lookup uses the type's display string as the node key, matching the key
					// given when the type roots were added on load. It returns null if the new
					// type was not among the valid types, and the next line would then throw.
					TreeNode parent = treeViewVariables.Nodes[newVariableTypeName];

					// The node is added before the variable exists, and it only gets its Tag once
					// the variable has been built. If the context check below throws, the tree is
					// left holding an untagged node.
					TreeNode newNode = parent.Nodes.Add(createVariableForm.NewVariableName);
					parent.Expand();

					// Create a variable and add it to the list within our journey or scene file.
                    List<LogicVariableData> variables;
                    if (createVariableForm.NewVariableContext == LogicVariableData.ContextType.Journey)
                    {
                        variables = MainForm.CurrentJourneyFile.LogicVariables;
                    }
                    else if (createVariableForm.NewVariableContext == LogicVariableData.ContextType.Scene)
                    {
                        variables = MainForm.CurrentSceneFile.LogicVariables;
                    }
                    else
                    {
                        // Only Journey and Scene contexts are handled. Any other value throws
                        // after the tree node has already been added.
                        throw new ApplicationException("Unrecognised variable context");
                    }
                    LogicVariableData newVariable = new LogicVariableData(createVariableForm.NewVariableContext,
						createVariableForm.NewVariableName, createVariableForm.NewVariableType);
					// The new variable goes straight into the open file's list, so it stays there
					// even if this dialog is later cancelled.
					variables.Add(newVariable);
					newNode.Tag = newVariable;

					// This will make the selection invisible no doubt - but we need to visually update or it'll
					// look odd (i.e. pressing create shouldn't add and select a variable!)
					treeViewVariables.HideSelection = true;

					// Set node for user to do this
					treeViewVariables.SelectedNode = newNode;
					// Setting SelectedNode raises AfterSelect, which calls ValidateForm. Because
					// the new node is tagged with a LogicVariableData, this enables OK.
					treeViewVariables.HideSelection = false;

					// Mark scenes or journey as dirty
                    if (createVariableForm.NewVariableContext == LogicVariableData.ContextType.Journey)
                    {
                        MainForm.TheMainForm.SetJourneyDirtyStatus(true);
                    }
                    else if (createVariableForm.NewVariableContext == LogicVariableData.ContextType.Scene)
                    {
                        // Journey variables and scene variables live in different files, so the
                        // dirty mark must go to the file that actually received the new variable.
                        MainForm.TheMainForm.MarkSceneDirtyAndUpdateUI(MainForm.CurrentSceneFile);
                    }

				    // Set focus to treeview so the user's input gets assigned correctly for expand/collapse etc.
				    treeViewVariables.Focus();
                }
            }
        }
    }
}
