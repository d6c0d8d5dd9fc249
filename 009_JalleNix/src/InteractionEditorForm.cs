/*
 * Shows the interactions held in the interaction manager's InteractionData in a two-column list
 * (name, type) and lets the user add, edit, delete, rename, clone and import them from buttons,
 * the context menu or a double-click. Add, edit and delete go through the interaction handler, and
 * import goes through MainForm.TheMainForm. After an add, edit or delete the list view is patched
 * row by row; after a rename, clone or import it is rebuilt by PopulateListView. Either way
 * UpdateListViewHighlight runs last to recolour rows and reset the count label. The edit, delete,
 * rename and clone actions read SelectedIndices[0], so they are gated on exactly one selected row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Dratavex.Theme;
using Dratavex.IO;
using Dratavex.Forms;

namespace JalleNix
{
	public partial class InteractionEditorForm : Dratavex.Theme.Form
	{
        #region Private Data
        /// <summary>
        /// Passed unchanged to the handler's AddInteraction and EditInteraction together with
        /// sceneFile.
        /// </summary>
        private Dratavex.IO.LearningJourneyFile journeyFile = null;
        private Dratavex.IO.SceneFile sceneFile = null;

        /// <summary>
        /// Source of truth for names and data; every list rebuild and unused-check enumerates its
        /// InteractionData dictionary.
        /// </summary>
        private InteractionManager interactionManager = null;
        /// <summary>
        /// Performs add, edit, remove, rename and clone, while this form only mirrors the results
        /// in the list view.
        /// </summary>
        private InteractionHandler interactionHandler = null;
        #endregion Private Data

        public InteractionEditorForm(LearningJourneyFile journeyFile, SceneFile sceneFile, InteractionManager interactionManager, InteractionHandler interactionHandler)
        {
            // Must run before the fields are used, because the handlers wired here read them only
            // once events start firing.
            InitializeComponent();

            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.interactionManager = interactionManager;
            this.interactionHandler = interactionHandler;
        }

        #region Private Methods

        #region Event Handlers

        private void InteractionEditorForm_Load(object sender, System.EventArgs e)
        {
            // The list is filled at load time rather than in the constructor, so it reflects the
            // manager's contents when the dialog is shown.
            PopulateListView();
            InitialiseButtonTooltips();
        }
        #endregion Event Handlers

        /// <summary>
        /// Clearing first makes this a full rebuild, and it also drops any selection, so
        /// ValidateDialog then disables the selection-based buttons.
        /// </summary>
        private void PopulateListView()
        {
            listViewInteractions.Items.Clear();
            foreach (KeyValuePair<string, InteractionData> kvp in interactionManager.InteractionData)
            {
                AddInteractionToListView(kvp.Key, kvp.Value);
            }

            // May be overwritten straight away by UpdateListViewHighlight when the highlight box
            // is checked.
            labelCount.Text = "Interaction Count: " + listViewInteractions.Items.Count;

            UpdateListViewHighlight();

            ValidateDialog();
        }

        /// <summary>
        /// Only Add, Edit and Delete get tooltips; the other buttons have none.
        /// </summary>
        private void InitialiseButtonTooltips()
        {
            Dratavex.Theme.ToolTip buttonTooltip = null;

            buttonTooltip = new Dratavex.Theme.ToolTip();
            buttonTooltip.SetToolTip(buttonAdd, "Add Interaction");

            buttonTooltip = new Dratavex.Theme.ToolTip();
            buttonTooltip.SetToolTip(buttonEdit, "Edit Interaction");

            buttonTooltip = new Dratavex.Theme.ToolTip();

            buttonTooltip.SetToolTip(buttonDelete, "Delete Interaction");
        }

        /// <summary>
        /// MultiSelect is off, so the count is 0 or 1 and the four buttons simply follow whether a
        /// row is selected; Add and Import are never disabled here.
        /// </summary>
        private void ValidateDialog()
        {
            bool enable = true;
            if (listViewInteractions.SelectedIndices.Count == 1)
            {
                enable = true;
            }
            else
            {
                enable = false;
            }

            buttonEdit.Enabled = enable;
            buttonDelete.Enabled = enable;
            buttonRename.Enabled = enable;
            buttonClone.Enabled = enable;
        }

        /// <summary>
        /// Matches on item.Text (the name column), selects the first hit and scrolls to it; with no
        /// hit the list still takes focus but nothing is selected.
        /// </summary>
        private void FocusOnInteraction(string interactionName)
        {
            listViewInteractions.Focus();
            foreach (ListViewItem item in listViewInteractions.Items)
            {
                if (item.Text == interactionName)
                {
                    item.Selected = true;
                    listViewInteractions.EnsureVisible(item.Index);
                    break;
                }
            }
        }

        /// <summary>
        /// The list view's sort order, or a column comparer if one was set, decides where the new
        /// row lands, not the order of adding.
        /// </summary>
        private void AddInteractionToListView(string interactionName, InteractionData interactionData)
        {
            string[] stringBuffer = new string[2];
            stringBuffer[0] = interactionName;
            stringBuffer[1] = interactionData.GetInteractionTypeName();

            ListViewItem newListViewItem = new ListViewItem(stringBuffer);

            listViewInteractions.Items.Add(newListViewItem);
        }

        /// <summary>
        /// Removes only the first row whose name column matches; an unknown name leaves the list
        /// untouched.
        /// </summary>
        private void RemoveInteractionFromListView(string interactionName)
        {
            int listViewContentListIndex = 0;
            while (listViewContentListIndex < listViewInteractions.Items.Count)
            {
                if (listViewInteractions.Items[listViewContentListIndex].SubItems[0].Text == interactionName)
                {
                    listViewInteractions.Items.RemoveAt(listViewContentListIndex);
                    break;
                }

                listViewContentListIndex++;
            }
        }

        private void contextListView_Opening(object sender, CancelEventArgs e)
        {
            // Same one-row rule as ValidateDialog; Add and Close are never changed here, so they
            // stay enabled.
            toolStripMenuItemRemoveInteraction.Enabled = listViewInteractions.SelectedIndices.Count == 1;
            toolStripMenuItemEditInteraction.Enabled = listViewInteractions.SelectedIndices.Count == 1;
            toolStripMenuItemCloneInteraction.Enabled = listViewInteractions.SelectedIndices.Count == 1;
            toolStripMenuItemRenameInteraction.Enabled = listViewInteractions.SelectedIndices.Count == 1;
        }

        private void AddInteraction()
        {
            // The returned name is only trusted if the manager actually holds it; otherwise no row
            // is added, but the highlight and count are still refreshed.
            string newInteractionName = interactionHandler.AddInteraction(journeyFile, sceneFile);

            if (interactionManager.InteractionData.ContainsKey(newInteractionName) == true)
            {
                InteractionData interactionData = interactionManager.GetInteraction(newInteractionName);

                AddInteractionToListView(newInteractionName, interactionData);

                FocusOnInteraction(newInteractionName);
            }

            UpdateListViewHighlight();
        }

        private void EditInteraction()
        {
            // Throws if no row is selected, so callers rely on one row being selected.
            int selectedIndex = listViewInteractions.SelectedIndices[0];
            string currentInteractionName = listViewInteractions.Items[selectedIndex].SubItems[0].Text;
            // The handler may return a different name than it was given, which is why the old row
            // is removed by its old name and a new one added.
            string newInteractionName = interactionHandler.EditInteraction(journeyFile, sceneFile, currentInteractionName);

            if (interactionManager.InteractionData.ContainsKey(newInteractionName) == true)
            {
                InteractionData interactionData = interactionManager.GetInteraction(newInteractionName);

                // When the name is unchanged this still removes and re-adds the row, which
                // refreshes its type column.
                RemoveInteractionFromListView(currentInteractionName);

                AddInteractionToListView(newInteractionName, interactionData);

                FocusOnInteraction(newInteractionName);
            }

            UpdateListViewHighlight();
        }

        private void RemoveInteraction()
        {
            int selectedIndex = listViewInteractions.SelectedIndices[0];
            string interactionNameToDelete = listViewInteractions.Items[selectedIndex].SubItems[0].Text;

            // The name was read before the prompt, so the index captured above still points at it
            // after the dialog closes.
            string deleteItemString = String.Format("Are you sure you want to delete the interaction \"{0}\"?  This operation cannot be undone.", interactionNameToDelete);
            
            string caption = "Are you sure?";
            DialogResult dialogResult = MessageBox.Show(deleteItemString, caption, MessageBoxButtons.YesNo);
            // The box offers only Yes or No, so anything but No continues with the delete.
            if (dialogResult == DialogResult.No)
            {
                return;
            }

            // Disabled directly because the selected row is about to disappear.
            buttonEdit.Enabled = false;
            buttonDelete.Enabled = false;

            // The manager-side removal happens before the row is removed, and both use the name
            // and index captured before the prompt.
            interactionHandler.RemoveInteraction(interactionNameToDelete);
            listViewInteractions.Items.RemoveAt(selectedIndex);

            UpdateListViewHighlight();
        }

        /// <summary>
        /// Shows the import interaction dialog.
        /// </summary>
        private void ImportInteraction()
        {
            MainForm.TheMainForm.ShowImportInteractionDialog();
            // A full rebuild is needed because the import dialog reports nothing about which
            // interactions it added.
            PopulateListView();
        }

        private void RenameInteraction()
        {
            // Every existing name, including the current one, is handed to RenameForm.
            List<string> interactionNameList = new List<string>();
            foreach (KeyValuePair<string, InteractionData> kvp in interactionManager.InteractionData)
            {
                interactionNameList.Add(kvp.Key);
            }
            RenameForm updateForm = null;

            int index = listViewInteractions.SelectedIndices[0];
            string currentInteractionName = listViewInteractions.Items[index].SubItems[0].Text;

            updateForm = new RenameForm("Rename Interaction", "Interaction Name:", currentInteractionName, interactionNameList, false, false);

            try
            {
                updateForm.MaxLength = 128;

                if (updateForm.ShowDialog() == DialogResult.OK)
                {
                    // The handler receives the new name, the old name and the existing data object
                    // looked up by the old key.
                    interactionHandler.RenameInteraction(updateForm.NewText, currentInteractionName, interactionManager.InteractionData[currentInteractionName]);
                    // Rebuilt rather than patched, because the old row's name no longer matches
                    // any key.
                    PopulateListView();

                    FocusOnInteraction(updateForm.NewText);
                }
            }
            finally
            {
                if (updateForm != null)
                {
                    // Disposed in the finally block so the modal form is released even if the
                    // rename throws.
                    updateForm.Dispose();
                }
            }
        }

        private void CloneInteraction()
        {
            List<string> interactionNameList = new List<string>();
            foreach (KeyValuePair<string, InteractionData> kvp in interactionManager.InteractionData)
            {
                interactionNameList.Add(kvp.Key);
            }

            int index;
            index = listViewInteractions.SelectedIndices[0];
            string currentInteractionName = listViewInteractions.Items[index].SubItems[0].Text;

            RenameForm updateForm = new RenameForm("Clone Interaction", "Interaction Name:", currentInteractionName, interactionNameList, false, false);

            try
            {
                updateForm.MaxLength = 128;

                if (updateForm.ShowDialog() == DialogResult.OK)
                {
                    InteractionData cloneBase = interactionManager.InteractionData[currentInteractionName];
                    // The handler produces the new data from cloneBase, and the result is stored
                    // under the name typed in the dialog.
                    InteractionData newInteractionData = interactionHandler.CloneInteraction(cloneBase);

                    interactionManager.AddInteraction(updateForm.NewText, newInteractionData);

                    // The manager is updated directly here rather than through the handler, so the
                    // scene's dirty flag is set explicitly.
                    MainForm.TheMainForm.MarkCurrentSceneDirty(true);

                    PopulateListView();

                    FocusOnInteraction(updateForm.NewText);
                }
            }
            finally
            {
                if (updateForm != null)
                {
                    updateForm.Dispose();
                }
            }
        }
        
        #region ToolStrip Handlers

        private void addInteractionToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            AddInteraction();
        }

        private void removeInteractionToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            RemoveInteraction();
        }
        private void editInteractionToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            EditInteraction();
        }

        /// <summary>
        /// Same path as the Edit button, so it needs a selected row under the cursor.
        /// </summary>
        private void listViewInteractions_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditInteraction();
        }
        #endregion ToolStrip Handlers

        #region Button Handlers
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            AddInteraction();
        }
        private void buttonEdit_Click(object sender, System.EventArgs e)
        {
            EditInteraction();
        }
        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            RemoveInteraction();
        }
        private void buttonRename_Click(object sender, System.EventArgs e)
        {
            RenameInteraction();
        }

        private void buttonClone_Click(object sender, System.EventArgs e)
        {
            CloneInteraction();
        }

        /// <summary>
        /// Event handler for import button
        /// </summary>
        /// <param name="sender">The object that triggered the event</param>
        /// <param name="e">The arguments relating to the event</param>
        private void buttonImport_Click(object sender, System.EventArgs e)
        {
            ImportInteraction();
        }

        private void renameToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            RenameInteraction();
        }

        private void cloneToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            CloneInteraction();
        }

        private void closeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion Button Handlers

        /// <summary>
        /// The designer also makes this the accept and cancel button with DialogResult.Cancel, so
        /// Enter and Escape close the form too.
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void listViewInteractions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ValidateDialog();
        }

        private void listViewInteractions_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Assigning a new comparer for the clicked column re-sorts the list immediately.
            listViewInteractions.ListViewItemSorter = new ListViewItemComparer(e.Column);
        }

        private void checkBoxHighlightUnused_CheckedChanged(object sender, EventArgs e)
        {
            UpdateListViewHighlight();
        }

        /// <summary>
        /// Recolours and recounts after every change; for example, with five interactions of which
        /// two are unused, two rows turn yellow and the label reads "Unused Interaction Count: 2".
        /// </summary>
        private void UpdateListViewHighlight()
        {
            if (checkBoxHighlightUnused.Checked == true)
            {
                var mainForm = MainForm.TheMainForm;

                // get a list of interaction names that are NOT used
                List<string> unusedInteractionNames = new List<string>();
                bool isUsed = false;
                foreach (KeyValuePair<string, InteractionData> kvp in interactionManager.InteractionData)
                {
                    // Usage is decided by the main form's logic database, keyed by interaction
                    // name.
                    isUsed = mainForm.LogicDatabase.IsInteractionUsed(kvp.Key);

                    if (isUsed == true)
                    {
                        continue;
                    }

                    unusedInteractionNames.Add(kvp.Key);
                }

                // iterate through all items
                foreach (string interactionName in unusedInteractionNames)
                {
                    foreach (ListViewItem item in listViewInteractions.Items)
                    {
                        // Matches on the name column; the break stops at the first matching row.
                        if (item.Text == interactionName)
                        {
                            item.BackColor = Color.Yellow;
                            break;
                        }
                    }
                }

                // In this mode the label counts only unused interactions, not every row.
                labelCount.Text = "Unused Interaction Count: " + unusedInteractionNames.Count;
            }
            else
            {
                // iterate through all items
                foreach (ListViewItem item in listViewInteractions.Items)
                {
                    // Switching the box off resets every row to white and restores the total
                    // count.
                    item.BackColor = Color.White;
                }

                labelCount.Text = "Interaction Count: " + listViewInteractions.Items.Count;
            }
        }
        #endregion Private Methods
    }
}
