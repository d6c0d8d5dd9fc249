/*
 * A modal dialog for editing the choices of a branch interaction, where each choice pairs an
 * identifier with a text stored in the scene's localised string table under a Guid. On load it
 * reads the existing choices from the interaction manager, or seeds two empty ones, and puts a
 * BranchChoiceFormData in each list row's Tag as the working copy that the detail text boxes edit.
 * Added choices get a string entry at once, but removed choices' entries are queued and removed
 * only on OK. OK also writes every choice's text for the current locale and builds InteractionData
 * for the caller to read. Validation and button states are recomputed after each edit.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Theme;
using Dratavex.IO;

namespace JalleNix
{
    public class BranchInteractionForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Upper bound on rows: the add button is enabled only while fewer than this many choices
        /// exist, so with 4 rows it is disabled.
        /// </summary>
        static int choicesLimit = 4;

        private LearningJourneyFile journeyFile;
        private SceneFile sceneFile;
        private InteractionManager interactionManager;

        private string interactionName;
        private BranchInteractionData interactionData;

        /// <summary>
        /// Text Guids of choices removed in this session, applied to the string table in
        /// buttonOK_Click and left untouched on cancel.
        /// </summary>
        private List<Guid> deletedStrings = new List<Guid>();

        public BranchInteractionForm(LearningJourneyFile journeyFile, SceneFile sceneFile, InteractionManager interactionManager, string interactionName)
        {
            InitializeComponent();

            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.interactionManager = interactionManager;
            this.interactionName = interactionName;
        }

        public string InteractionName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return interactionName; }
        }

        /// <summary>
        /// Stays null until GenerateInteractionData runs from the OK handler.
        /// </summary>
        public BranchInteractionData InteractionData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return interactionData; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BranchInteraction_Load(object sender, EventArgs e)
        {
            this.Text += " : " + interactionName;

            // An existing interaction is reloaded with each choice's text looked up for the
            // journey's current locale; otherwise the dialog starts from scratch.
            if (interactionManager.InteractionExists(interactionName))
            {
                BranchInteractionData branchData = (BranchInteractionData)interactionManager.GetInteraction(interactionName);

                foreach (BranchInteractionItemData itemData in branchData.ItemData)
                {
                    String text = sceneFile.LocalisedStringTable.GetLocaleString(itemData.TextGuid,
                        journeyFile.CurrentLocaleGuid);

                    AddChoiceItem(itemData.Identifier, itemData.TextGuid, text);
                }

                // Selecting the first row lets the UpdateChoiceDetails call below fill the detail
                // boxes from it.
                listViewChoices.Items[0].Selected = true;
            }
            else
            {
                // Two starting choices match the minimum that UpdateActionButtons allows to
                // remain; each gets a fresh empty string entry whose returned Guid becomes its
                // TextGuid.
                AddChoiceItem("Choice1", sceneFile.LocalisedStringTable.AddLocaleString(
                    journeyFile.CurrentLocaleGuid, ""), "");

                AddChoiceItem("Choice2", sceneFile.LocalisedStringTable.AddLocaleString(
                    journeyFile.CurrentLocaleGuid, ""), "");
            }

            UpdateChoiceDetails();
            UpdateActionButtons();
            ValidateChoices();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBoxInteractionName_TextChanged(object sender, EventArgs e)
        {
            ValidateDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void listViewOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateChoiceDetails();
            UpdateActionButtons();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBoxDetailIdentifier_TextChanged(object sender, EventArgs e)
        {
            if (listViewChoices.SelectedItems.Count == 0)
            {
                pictureBoxDuplicateID.Visible = false;

                ValidateChoices();
                return;
            }

            ListViewItem item = listViewChoices.SelectedItems[0];
            // Sub-item 0 is the Identifier column, since columnHeaderID is added first in
            // InitializeComponent.
            item.SubItems[0].Text = textBoxDetailIdentifier.Text;

            BranchChoiceFormData choice = (BranchChoiceFormData)item.Tag;
            choice.Identifier = textBoxDetailIdentifier.Text;

            bool foundDuplicate = false;

            // Compares against every other row, skipping the edited one by reference; for rows
            // "Choice1" and "Choice2", renaming the second to "Choice1" sets the flag. Two empty
            // identifiers also count as duplicates.
            foreach (ListViewItem listItem in listViewChoices.Items)
            {
                BranchChoiceFormData listFormData = (BranchChoiceFormData)listItem.Tag;

                if (listFormData != choice && (String)listFormData.Identifier == choice.Identifier)
                {
                    foundDuplicate = true;
                }
            }

            pictureBoxDuplicateID.Visible = foundDuplicate;
            // Disabling the choices group locks the list and its buttons, so the selection cannot
            // leave the conflicting row until its identifier is unique; ValidateChoices reads the
            // icon's visibility as the duplicate flag.
            groupBoxChoices.Enabled = !foundDuplicate;

            ValidateChoices();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBoxDetailText_TextChanged(object sender, EventArgs e)
        {
            if (listViewChoices.SelectedItems.Count == 0)
                return;

            ListViewItem item = listViewChoices.SelectedItems[0];
            // Sub-item 1 is the Text column; the string table itself is updated only on OK.
            item.SubItems[1].Text = textBoxDetailText.Text;

            BranchChoiceFormData choice = (BranchChoiceFormData)item.Tag;
            choice.Text = textBoxDetailText.Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonOptionAdd_Click(object sender, EventArgs e)
        {
            // Collects current identifiers so a new choice gets "Choice1" if free, or else a
            // variant from GetUniqueString.
            StringBank stringBank = new StringBank();

            foreach (ListViewItem item in listViewChoices.Items)
            {
                BranchChoiceFormData choice = (BranchChoiceFormData)item.Tag;
                stringBank.AddString(choice.Identifier);
            }

            string baseIdentifier = String.Format("Choice{0}", 1);
            string identifier = baseIdentifier;

            if (stringBank.Contains(baseIdentifier))
                identifier = stringBank.GetUniqueString(baseIdentifier);

            AddChoiceItem(identifier,
                sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, ""), "");

            UpdateActionButtons();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonOptionDelete_Click(object sender, EventArgs e)
        {
            BranchChoiceFormData itemFormData = (BranchChoiceFormData)listViewChoices.SelectedItems[0].Tag;
            // The choice's localised string is removed from the scene table only when the dialog
            // is confirmed with OK. This needs a selection, and the delete button is only enabled
            // when there is one.
            deletedStrings.Add(itemFormData.TextGuid);
            // Removing the selected row leaves no selection, so UpdateActionButtons then disables
            // delete and both move buttons.
            listViewChoices.Items.Remove(listViewChoices.SelectedItems[0]);
            UpdateActionButtons();
            ValidateChoices();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonOptionMoveUp_Click(object sender, EventArgs e)
        {
            // The index is read before removal, then the item is reinserted one slot higher; a row
            // at index 2 ends up at 1. The move-up button is disabled on row 0, so the index never
            // goes below zero.
            int selectedIndex = listViewChoices.SelectedIndices[0];

            ListViewItem item = listViewChoices.SelectedItems[0];
            listViewChoices.Items.Remove(item);
            listViewChoices.Items.Insert(selectedIndex - 1, item);

            UpdateActionButtons();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonOptionMoveDown_Click(object sender, EventArgs e)
        {
            // Mirrors move up; the button is disabled on the last row, so index + 1 stays within
            // the list after removal.
            int selectedIndex = listViewChoices.SelectedIndices[0];

            ListViewItem item = listViewChoices.SelectedItems[0];
            listViewChoices.Items.Remove(item);
            listViewChoices.Items.Insert(selectedIndex + 1, item);

            UpdateActionButtons();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Texts are written before the queued deletions run; removed choices are no longer in
            // the list, so their Guids are not written again.
            GenerateInteractionData();

            foreach (Guid stringGuid in deletedStrings)
                sceneFile.LocalisedStringTable.RemoveLocalisedString(stringGuid);

            // Setting DialogResult closes the modal dialog and reports the result to the caller.
            DialogResult = DialogResult.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Builds a row with identifier then text, matching the column order, and keeps the form
        /// data in Tag for the handlers to cast back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddChoiceItem(string identifier, Guid textGuid, string text)
        {
            string[] itemStrings = new string[2];

            BranchChoiceFormData choice = new BranchChoiceFormData(identifier, textGuid,
                text);

            itemStrings[0] = choice.Identifier;
            itemStrings[1] = choice.Text;

            ListViewItem item = new ListViewItem(itemStrings);
            item.Tag = choice;

            listViewChoices.Items.Add(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateChoiceDetails()
        {
            // Enable/disable detail controls
            if (listViewChoices.SelectedItems.Count == 1)
            {
                ListViewItem selectedItem = listViewChoices.SelectedItems[0];

                BranchChoiceFormData choice = (BranchChoiceFormData)selectedItem.Tag;

                textBoxDetailIdentifier.Enabled = true;
                textBoxDetailIdentifier.Text = choice.Identifier;

                textBoxDetailText.Enabled = true;
                textBoxDetailText.Text = choice.Text;
            }
            else
            {
                textBoxDetailIdentifier.Enabled = false;
                textBoxDetailIdentifier.Text = "";

                textBoxDetailText.Enabled = false;
                textBoxDetailText.Text = "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateDialog()
        {
            bool valid = true;

            valid &= ValidateChoices();

            buttonOK.Enabled = valid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateChoices()
        {
            // The loop stops at the first empty identifier; if a duplicate is also flagged, the
            // duplicate message replaces the empty-identifier one.
            bool allIdentifiersOK = true;

            foreach (ListViewItem item in listViewChoices.Items)
            {
                BranchChoiceFormData Choice = (BranchChoiceFormData)item.Tag;

                if (Choice.Identifier.Length == 0)
                {
                    allIdentifiersOK = false;
                    labelChoiceWarning.Text = "One or more choices have no identifier";
                    break;
                }
            }

            if (pictureBoxDuplicateID.Visible)
            {
                allIdentifiersOK = false;
                labelChoiceWarning.Text = "Duplicate choice identifiers exist";
            }

            // Sets the OK button directly, so ValidateDialog's own assignment only repeats this
            // result.
            buttonOK.Enabled = allIdentifiersOK;
            labelChoiceWarning.Visible = !allIdentifiersOK;

            UpdateActionButtons();

            return allIdentifiersOK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenerateInteractionData()
        {
            // Walks the rows in display order, so the list order becomes the order of ItemData.
            // Validation normally keeps OK disabled while identifiers are empty or duplicated;
            // these branches rename any duplicate that still reaches here.
            BranchInteractionData data = new BranchInteractionData();

            StringBank stringBank = new StringBank();

            foreach (ListViewItem item in listViewChoices.Items)
            {
                BranchChoiceFormData choice = (BranchChoiceFormData)item.Tag;

                if (stringBank.Contains(choice.Identifier))
                {
                    if (String.Compare(choice.Identifier, "") == 0)
                    {
                        // A duplicate empty identifier is named from the selected row's position,
                        // e.g. "Choice3" when the third row is selected.
                        choice.Identifier = String.Format("Choice{0}",
                            listViewChoices.SelectedIndices[0] + 1);
                    }
                    else
                    {
                        choice.Identifier = stringBank.GetUniqueString(choice.Identifier);
                    }
                }
                else
                {
                    stringBank.AddString(choice.Identifier);
                }

                // Writes each choice's text under its Guid for the current locale, creating or
                // overwriting that locale's entry as SetLocaleString does.
                sceneFile.LocalisedStringTable.SetLocaleString(choice.TextGuid,
                    journeyFile.CurrentLocaleGuid, choice.Text);

                data.ItemData.Add(new BranchInteractionItemData(choice.Identifier,
                    choice.TextGuid));
            }

            interactionData = data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateActionButtons()
        {
            // Delete needs a selection and more than two rows, so at least two choices always
            // remain; move up is off on the first row and move down on the last.
            buttonOptionAdd.Enabled = listViewChoices.Items.Count < choicesLimit;

            buttonOptionDelete.Enabled = listViewChoices.SelectedIndices.Count != 0 &&
                listViewChoices.Items.Count > 2;

            buttonOptionMoveUp.Enabled = listViewChoices.SelectedIndices.Count != 0 &&
                listViewChoices.SelectedIndices[0] != 0;

            buttonOptionMoveDown.Enabled = listViewChoices.SelectedIndices.Count != 0 &&
                listViewChoices.SelectedIndices[0] != listViewChoices.Items.Count - 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal; components is disposed only when non-null, then the base
            // form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The identifier box is limited to 15 characters and the text box to 46.
        /// The Load handler is attached last, so BranchInteraction_Load runs after all controls
        /// exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchInteractionForm));
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonOptionAdd = new Dratavex.Theme.Button();
            this.buttonOptionDelete = new Dratavex.Theme.Button();
            this.buttonOptionMoveUp = new Dratavex.Theme.Button();
            this.buttonOptionMoveDown = new Dratavex.Theme.Button();
            this.groupBoxChoices = new Dratavex.Theme.GroupBox();
            this.listViewChoices = new System.Windows.Forms.ListView();
            this.columnHeaderText = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderID = new System.Windows.Forms.ColumnHeader();
            this.groupBoxChoiceDetails = new Dratavex.Theme.GroupBox();
            this.textBoxDetailIdentifier = new Dratavex.Theme.TextBox();
            this.textBoxDetailText = new Dratavex.Theme.TextBox();
            this.labelText = new Dratavex.Theme.Label();
            this.labelIdentifier = new Dratavex.Theme.Label();
            this.labelChoiceWarning = new Dratavex.Theme.Label();
            this.pictureBoxDuplicateID = new Dratavex.Theme.PictureBox();
            this.groupBoxChoices.SuspendLayout();
            this.groupBoxChoiceDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDuplicateID)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(646, 244);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.ForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(565, 244);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonOptionAdd
            // 
            this.buttonOptionAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionAdd.Image")));
            this.buttonOptionAdd.Location = new System.Drawing.Point(6, 176);
            this.buttonOptionAdd.Name = "buttonOptionAdd";
            this.buttonOptionAdd.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionAdd.TabIndex = 1;
            this.buttonOptionAdd.UseVisualStyleBackColor = true;
            this.buttonOptionAdd.Click += new System.EventHandler(this.buttonOptionAdd_Click);
            // 
            // buttonOptionDelete
            // 
            this.buttonOptionDelete.Enabled = false;
            this.buttonOptionDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionDelete.Image")));
            this.buttonOptionDelete.Location = new System.Drawing.Point(46, 176);
            this.buttonOptionDelete.Name = "buttonOptionDelete";
            this.buttonOptionDelete.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionDelete.TabIndex = 2;
            this.buttonOptionDelete.UseVisualStyleBackColor = true;
            this.buttonOptionDelete.Click += new System.EventHandler(this.buttonOptionDelete_Click);
            // 
            // buttonOptionMoveUp
            // 
            this.buttonOptionMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionMoveUp.Image")));
            this.buttonOptionMoveUp.Location = new System.Drawing.Point(86, 176);
            this.buttonOptionMoveUp.Name = "buttonOptionMoveUp";
            this.buttonOptionMoveUp.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionMoveUp.TabIndex = 3;
            this.buttonOptionMoveUp.UseVisualStyleBackColor = true;
            this.buttonOptionMoveUp.Click += new System.EventHandler(this.buttonOptionMoveUp_Click);
            // 
            // buttonOptionMoveDown
            // 
            this.buttonOptionMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionMoveDown.Image")));
            this.buttonOptionMoveDown.Location = new System.Drawing.Point(126, 176);
            this.buttonOptionMoveDown.Name = "buttonOptionMoveDown";
            this.buttonOptionMoveDown.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionMoveDown.TabIndex = 4;
            this.buttonOptionMoveDown.UseVisualStyleBackColor = true;
            this.buttonOptionMoveDown.Click += new System.EventHandler(this.buttonOptionMoveDown_Click);
            // 
            // groupBoxChoices
            // 
            this.groupBoxChoices.Controls.Add(this.buttonOptionMoveDown);
            this.groupBoxChoices.Controls.Add(this.buttonOptionMoveUp);
            this.groupBoxChoices.Controls.Add(this.buttonOptionDelete);
            this.groupBoxChoices.Controls.Add(this.buttonOptionAdd);
            this.groupBoxChoices.Controls.Add(this.listViewChoices);
            this.groupBoxChoices.ForeColor = System.Drawing.Color.Black;
            this.groupBoxChoices.Location = new System.Drawing.Point(12, 12);
            this.groupBoxChoices.Name = "groupBoxChoices";
            this.groupBoxChoices.Size = new System.Drawing.Size(357, 219);
            this.groupBoxChoices.TabIndex = 0;
            this.groupBoxChoices.TabStop = false;
            this.groupBoxChoices.Text = "Choices";
            // 
            // listViewChoices
            // 
            this.listViewChoices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderID,
            this.columnHeaderText});
            this.listViewChoices.FullRowSelect = true;
            this.listViewChoices.Location = new System.Drawing.Point(6, 19);
            this.listViewChoices.MultiSelect = false;
            this.listViewChoices.Name = "listViewChoices";
            this.listViewChoices.Size = new System.Drawing.Size(345, 151);
            this.listViewChoices.TabIndex = 0;
            this.listViewChoices.UseCompatibleStateImageBehavior = false;
            this.listViewChoices.View = System.Windows.Forms.View.Details;
            this.listViewChoices.SelectedIndexChanged += new System.EventHandler(this.listViewOptions_SelectedIndexChanged);
            // 
            // columnHeaderText
            // 
            this.columnHeaderText.Text = "Text";
            this.columnHeaderText.Width = 210;
            // 
            // columnHeaderID
            // 
            this.columnHeaderID.Text = "Identifier";
            this.columnHeaderID.Width = 120;
            // 
            // groupBoxChoiceDetails
            // 
            this.groupBoxChoiceDetails.Controls.Add(this.labelChoiceWarning);
            this.groupBoxChoiceDetails.Controls.Add(this.pictureBoxDuplicateID);
            this.groupBoxChoiceDetails.Controls.Add(this.textBoxDetailText);
            this.groupBoxChoiceDetails.Controls.Add(this.textBoxDetailIdentifier);
            this.groupBoxChoiceDetails.Controls.Add(this.labelText);
            this.groupBoxChoiceDetails.Controls.Add(this.labelIdentifier);
            this.groupBoxChoiceDetails.ForeColor = System.Drawing.Color.Black;
            this.groupBoxChoiceDetails.Location = new System.Drawing.Point(375, 12);
            this.groupBoxChoiceDetails.Name = "groupBoxChoiceDetails";
            this.groupBoxChoiceDetails.Size = new System.Drawing.Size(346, 219);
            this.groupBoxChoiceDetails.TabIndex = 1;
            this.groupBoxChoiceDetails.TabStop = false;
            this.groupBoxChoiceDetails.Text = "Choice details";
            // 
            // textBoxDetailIdentifier
            // 
            this.textBoxDetailIdentifier.Location = new System.Drawing.Point(62, 19);
            this.textBoxDetailIdentifier.MaxLength = 15;
            this.textBoxDetailIdentifier.Name = "textBoxDetailIdentifier";
            this.textBoxDetailIdentifier.Size = new System.Drawing.Size(252, 20);
            this.textBoxDetailIdentifier.TabIndex = 0;
            this.textBoxDetailIdentifier.TextChanged += new System.EventHandler(this.textBoxDetailIdentifier_TextChanged);
            // 
            // textBoxDetailText
            // 
            this.textBoxDetailText.Location = new System.Drawing.Point(62, 45);
            this.textBoxDetailText.MaxLength = 46;
            this.textBoxDetailText.Multiline = true;
            this.textBoxDetailText.Name = "textBoxDetailText";
            this.textBoxDetailText.Size = new System.Drawing.Size(278, 125);
            this.textBoxDetailText.TabIndex = 1;
            this.textBoxDetailText.TextChanged += new System.EventHandler(this.textBoxDetailText_TextChanged);
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.ForeColor = System.Drawing.Color.Black;
            this.labelText.Location = new System.Drawing.Point(6, 48);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(31, 13);
            this.labelText.TabIndex = 1;
            this.labelText.Text = "Text:";
            // 
            // labelIdentifier
            // 
            this.labelIdentifier.AutoSize = true;
            this.labelIdentifier.ForeColor = System.Drawing.Color.Black;
            this.labelIdentifier.Location = new System.Drawing.Point(6, 22);
            this.labelIdentifier.Name = "labelIdentifier";
            this.labelIdentifier.Size = new System.Drawing.Size(50, 13);
            this.labelIdentifier.TabIndex = 0;
            this.labelIdentifier.Text = "Identifier:";
            // 
            // labelChoiceWarning
            // 
            this.labelChoiceWarning.AutoSize = true;
            this.labelChoiceWarning.Location = new System.Drawing.Point(61, 187);
            this.labelChoiceWarning.Name = "labelChoiceWarning";
            this.labelChoiceWarning.Size = new System.Drawing.Size(0, 13);
            this.labelChoiceWarning.TabIndex = 27;
            // 
            // pictureBoxDuplicateID
            // 
            this.pictureBoxDuplicateID.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxDuplicateID.Image")));
            this.pictureBoxDuplicateID.Location = new System.Drawing.Point(320, 19);
            this.pictureBoxDuplicateID.Name = "pictureBoxDuplicateID";
            this.pictureBoxDuplicateID.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxDuplicateID.TabIndex = 73;
            this.pictureBoxDuplicateID.TabStop = false;
            this.pictureBoxDuplicateID.Visible = false;
            // 
            // BranchInteractionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(733, 278);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxChoiceDetails);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxChoices);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BranchInteractionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Branch";
            this.Load += new EventHandler(BranchInteraction_Load);
            this.groupBoxChoices.ResumeLayout(false);
            this.groupBoxChoiceDetails.ResumeLayout(false);
            this.groupBoxChoiceDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDuplicateID)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Controls created in InitializeComponent; the handlers above read and write their state.
        /// </summary>
        private Dratavex.Theme.Button buttonCancel;
        private System.Windows.Forms.ColumnHeader columnHeaderText;
        private System.Windows.Forms.ColumnHeader columnHeaderID;
        private Dratavex.Theme.TextBox textBoxDetailIdentifier;
        private Dratavex.Theme.GroupBox groupBoxChoiceDetails;
        private Dratavex.Theme.TextBox textBoxDetailText;
        private Dratavex.Theme.Label labelText;
        private Dratavex.Theme.Label labelIdentifier;
        private Dratavex.Theme.Button buttonOptionMoveDown;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonOptionMoveUp;
        private Dratavex.Theme.Button buttonOptionDelete;
        private Dratavex.Theme.Button buttonOptionAdd;
        private Dratavex.Theme.GroupBox groupBoxChoices;
        private System.Windows.Forms.ListView listViewChoices;
        private Dratavex.Theme.Label labelChoiceWarning;
        private Dratavex.Theme.PictureBox pictureBoxDuplicateID;

        /// <summary>
        /// Designer container for non-visual components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
    }
}
