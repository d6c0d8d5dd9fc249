/*
 * Edits a check-list interaction in a modal dialog: a title, a description, a heading and up to
 * eight options, each marked correct or incorrect. On load it either reads an existing interaction
 * from the interaction manager, turning its string GUIDs into text in the journey's current
 * locale, or creates fresh locale strings and a default one-option layout. While the dialog is
 * open the list view is the working copy: each row's Tag holds the option's string GUID, text and
 * correct flag, and the detail fields write straight back into it. GenerateInteractionData turns
 * that working state into a new CheckListInteractionData, writing every text into the scene's
 * string table and rebuilding the layout so it holds one option text box and one check box per
 * row. OK, Edit Layout and Auto Generate Layout all call it first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Dratavex.IO;

namespace JalleNix
{
    public partial class CheckListInteractionForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Upper bound on the number of rows. UpdateActionButtons disables the add button once the
        /// list holds this many, so with 8 the ninth option can't be added from the dialog.
        /// </summary>
        private static int optionsLimit = 8;

        /// <summary>
        /// Text given to every newly created option, both in the list and in the locale string made
        /// for it.
        /// </summary>
        private static String defaultItemText = "New Item";

        #region Constructor/Destructor

        /// <summary>
        /// Only stores its arguments and builds the controls. The real interaction data is chosen
        /// in the Load handler, so the placeholder data created here is replaced there, or later by
        /// GenerateInteractionData.
        /// </summary>
        public CheckListInteractionForm(LearningJourneyFile journeyFile, SceneFile sceneFile, InteractionManager interactionManager, String interactionName)
        {
            this.interactionName = interactionName;
            this.sceneFile = sceneFile;
            this.interactionManager = interactionManager;

            interactionData = new CheckListInteractionData();

            headings = new List<TextBox>();

            InitializeComponent();
            this.journeyFile = journeyFile;
        }

        /// <summary>
        /// Releases the designer's component container along with the form when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds and places the controls and wires each event handler. The heading combo box is a
        /// DropDownList, so the user can pick only the entries that the Load handler adds to it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckListInteractionForm));
            this.comboBoxDetailHeading = new Dratavex.Theme.ComboBox();
            this.groupBoxOptionDetails = new Dratavex.Theme.GroupBox();
            this.textBoxDetailText = new Dratavex.Theme.TextBox();
            this.labelCorrect = new Dratavex.Theme.Label();
            this.labelText = new Dratavex.Theme.Label();
            this.buttonOptionMoveDown = new Dratavex.Theme.Button();
            this.buttonOptionMoveUp = new Dratavex.Theme.Button();
            this.groupBoxOptions = new Dratavex.Theme.GroupBox();
            this.buttonOptionDelete = new Dratavex.Theme.Button();
            this.buttonOptionAdd = new Dratavex.Theme.Button();
            this.listViewOptions = new System.Windows.Forms.ListView();
            this.columnHeaderText = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCorrectHeading = new System.Windows.Forms.ColumnHeader();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.groupBoxGeneral = new Dratavex.Theme.GroupBox();
            this.textBoxTitle = new Dratavex.Theme.TextBox();
            this.labelTitle = new Dratavex.Theme.Label();
            this.textBoxDescription = new Dratavex.Theme.TextBox();
            this.labelDescription = new Dratavex.Theme.Label();
            this.textBoxHeadingText = new Dratavex.Theme.TextBox();
            this.labelHeadingText = new Dratavex.Theme.Label();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonGenerateLayout = new Dratavex.Theme.Button();
            this.buttonEditLayout = new Dratavex.Theme.Button();
            this.groupBoxOptionDetails.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            this.groupBoxGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxDetailHeading
            // 
            this.comboBoxDetailHeading.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDetailHeading.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxDetailHeading.FormattingEnabled = true;
            this.comboBoxDetailHeading.Location = new System.Drawing.Point(97, 45);
            this.comboBoxDetailHeading.Name = "comboBoxDetailHeading";
            this.comboBoxDetailHeading.Size = new System.Drawing.Size(152, 21);
            this.comboBoxDetailHeading.TabIndex = 1;
            this.comboBoxDetailHeading.SelectedIndexChanged += new System.EventHandler(this.comboBoxDetailHeading_SelectedIndexChanged);
            // 
            // groupBoxOptionDetails
            // 
            this.groupBoxOptionDetails.Controls.Add(this.textBoxDetailText);
            this.groupBoxOptionDetails.Controls.Add(this.comboBoxDetailHeading);
            this.groupBoxOptionDetails.Controls.Add(this.labelCorrect);
            this.groupBoxOptionDetails.Controls.Add(this.labelText);
            this.groupBoxOptionDetails.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxOptionDetails.Location = new System.Drawing.Point(375, 192);
            this.groupBoxOptionDetails.Name = "groupBoxOptionDetails";
            this.groupBoxOptionDetails.Size = new System.Drawing.Size(260, 219);
            this.groupBoxOptionDetails.TabIndex = 2;
            this.groupBoxOptionDetails.TabStop = false;
            this.groupBoxOptionDetails.Text = "Option details";
            // 
            // textBoxDetailText
            // 
            this.textBoxDetailText.Location = new System.Drawing.Point(97, 19);
            this.textBoxDetailText.MaxLength = 65536;
            this.textBoxDetailText.Name = "textBoxDetailText";
            this.textBoxDetailText.Size = new System.Drawing.Size(152, 20);
            this.textBoxDetailText.TabIndex = 0;
            this.textBoxDetailText.TextChanged += new System.EventHandler(this.textBoxDetailText_TextChanged);
            // 
            // labelCorrect
            // 
            this.labelCorrect.AutoSize = true;
            this.labelCorrect.ForeColor = System.Drawing.Color.Ivory;
            this.labelCorrect.Location = new System.Drawing.Point(6, 48);
            this.labelCorrect.Name = "labelCorrect";
            this.labelCorrect.Size = new System.Drawing.Size(50, 13);
            this.labelCorrect.TabIndex = 1;
            this.labelCorrect.Text = "Correct?:";
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.ForeColor = System.Drawing.Color.Ivory;
            this.labelText.Location = new System.Drawing.Point(6, 22);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(31, 13);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "Text:";
            // 
            // buttonOptionMoveDown
            // 
            this.buttonOptionMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOptionMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionMoveDown.Image")));
            this.buttonOptionMoveDown.Location = new System.Drawing.Point(126, 176);
            this.buttonOptionMoveDown.Name = "buttonOptionMoveDown";
            this.buttonOptionMoveDown.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionMoveDown.TabIndex = 4;
            this.buttonOptionMoveDown.UseVisualStyleBackColor = true;
            this.buttonOptionMoveDown.Click += new System.EventHandler(this.buttonOptionMoveDown_Click);
            // 
            // buttonOptionMoveUp
            // 
            this.buttonOptionMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOptionMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionMoveUp.Image")));
            this.buttonOptionMoveUp.Location = new System.Drawing.Point(86, 176);
            this.buttonOptionMoveUp.Name = "buttonOptionMoveUp";
            this.buttonOptionMoveUp.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionMoveUp.TabIndex = 3;
            this.buttonOptionMoveUp.UseVisualStyleBackColor = true;
            this.buttonOptionMoveUp.Click += new System.EventHandler(this.buttonOptionMoveUp_Click);
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.buttonOptionMoveDown);
            this.groupBoxOptions.Controls.Add(this.buttonOptionMoveUp);
            this.groupBoxOptions.Controls.Add(this.buttonOptionDelete);
            this.groupBoxOptions.Controls.Add(this.buttonOptionAdd);
            this.groupBoxOptions.Controls.Add(this.listViewOptions);
            this.groupBoxOptions.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxOptions.Location = new System.Drawing.Point(12, 192);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new System.Drawing.Size(357, 219);
            this.groupBoxOptions.TabIndex = 1;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "Options";
            // 
            // buttonOptionDelete
            // 
            this.buttonOptionDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOptionDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionDelete.Image")));
            this.buttonOptionDelete.Location = new System.Drawing.Point(46, 176);
            this.buttonOptionDelete.Name = "buttonOptionDelete";
            this.buttonOptionDelete.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionDelete.TabIndex = 2;
            this.buttonOptionDelete.UseVisualStyleBackColor = true;
            this.buttonOptionDelete.Click += new System.EventHandler(this.buttonOptionDelete_Click);
            // 
            // buttonOptionAdd
            // 
            this.buttonOptionAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOptionAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonOptionAdd.Image")));
            this.buttonOptionAdd.Location = new System.Drawing.Point(6, 176);
            this.buttonOptionAdd.Name = "buttonOptionAdd";
            this.buttonOptionAdd.Size = new System.Drawing.Size(34, 34);
            this.buttonOptionAdd.TabIndex = 1;
            this.buttonOptionAdd.UseVisualStyleBackColor = true;
            this.buttonOptionAdd.Click += new System.EventHandler(this.buttonOptionAdd_Click);
            // 
            // listViewOptions
            // 
            this.listViewOptions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderText,
            this.columnHeaderCorrectHeading});
            this.listViewOptions.FullRowSelect = true;
            this.listViewOptions.Location = new System.Drawing.Point(6, 19);
            this.listViewOptions.MultiSelect = false;
            this.listViewOptions.Name = "listViewOptions";
            this.listViewOptions.Size = new System.Drawing.Size(345, 151);
            this.listViewOptions.TabIndex = 0;
            this.listViewOptions.UseCompatibleStateImageBehavior = false;
            this.listViewOptions.View = System.Windows.Forms.View.Details;
            this.listViewOptions.SelectedIndexChanged += new System.EventHandler(this.listViewOptions_SelectedIndexChanged);
            // 
            // columnHeaderText
            // 
            this.columnHeaderText.Text = "Text";
            this.columnHeaderText.Width = 270;
            // 
            // columnHeaderCorrectHeading
            // 
            this.columnHeaderCorrectHeading.Text = "Correct?";
            // 
            // buttonCancel
            // 
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(560, 417);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.textBoxTitle);
            this.groupBoxGeneral.Controls.Add(this.labelTitle);
            this.groupBoxGeneral.Controls.Add(this.textBoxDescription);
            this.groupBoxGeneral.Controls.Add(this.labelDescription);
            this.groupBoxGeneral.Controls.Add(this.textBoxHeadingText);
            this.groupBoxGeneral.Controls.Add(this.labelHeadingText);
            this.groupBoxGeneral.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxGeneral.Location = new System.Drawing.Point(12, 12);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(623, 174);
            this.groupBoxGeneral.TabIndex = 0;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "General";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(176, 22);
            this.textBoxTitle.MaxLength = 65536;
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(436, 20);
            this.textBoxTitle.TabIndex = 0;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.ForeColor = System.Drawing.Color.Ivory;
            this.labelTitle.Location = new System.Drawing.Point(6, 25);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(30, 13);
            this.labelTitle.TabIndex = 58;
            this.labelTitle.Text = "Title:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(176, 48);
            this.textBoxDescription.MaxLength = 65536;
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(436, 88);
            this.textBoxDescription.TabIndex = 1;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.ForeColor = System.Drawing.Color.Ivory;
            this.labelDescription.Location = new System.Drawing.Point(6, 51);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 56;
            this.labelDescription.Text = "Description:";
            // 
            // textBoxHeadingText
            // 
            this.textBoxHeadingText.Location = new System.Drawing.Point(176, 142);
            this.textBoxHeadingText.MaxLength = 65536;
            this.textBoxHeadingText.Name = "textBoxHeadingText";
            this.textBoxHeadingText.Size = new System.Drawing.Size(132, 20);
            this.textBoxHeadingText.TabIndex = 2;
            // 
            // labelHeadingText
            // 
            this.labelHeadingText.AutoSize = true;
            this.labelHeadingText.ForeColor = System.Drawing.Color.Ivory;
            this.labelHeadingText.Location = new System.Drawing.Point(6, 145);
            this.labelHeadingText.Name = "labelHeadingText";
            this.labelHeadingText.Size = new System.Drawing.Size(70, 13);
            this.labelHeadingText.TabIndex = 12;
            this.labelHeadingText.Text = "Heading text:";
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(479, 417);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonGenerateLayout
            // 
            this.buttonGenerateLayout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonGenerateLayout.ForeColor = System.Drawing.Color.Ivory;
            this.buttonGenerateLayout.Location = new System.Drawing.Point(178, 417);
            this.buttonGenerateLayout.Name = "buttonGenerateLayout";
            this.buttonGenerateLayout.Size = new System.Drawing.Size(160, 23);
            this.buttonGenerateLayout.TabIndex = 4;
            this.buttonGenerateLayout.Text = "Auto Generate Layout";
            this.buttonGenerateLayout.UseVisualStyleBackColor = true;
            this.buttonGenerateLayout.Click += new System.EventHandler(this.buttonGenerateLayout_Click);
            // 
            // buttonEditLayout
            // 
            this.buttonEditLayout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonEditLayout.ForeColor = System.Drawing.Color.Ivory;
            this.buttonEditLayout.Location = new System.Drawing.Point(12, 417);
            this.buttonEditLayout.Name = "buttonEditLayout";
            this.buttonEditLayout.Size = new System.Drawing.Size(160, 23);
            this.buttonEditLayout.TabIndex = 3;
            this.buttonEditLayout.Text = "Edit Layout";
            this.buttonEditLayout.UseVisualStyleBackColor = true;
            this.buttonEditLayout.Click += new System.EventHandler(this.buttonEditLayout_Click);
            // 
            // CheckListInteractionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.Text = "Check List";
            this.ClientSize = new System.Drawing.Size(647, 451);
            this.ControlBox = false;
            this.Controls.Add(this.buttonGenerateLayout);
            this.Controls.Add(this.buttonEditLayout);
            this.Controls.Add(this.groupBoxOptionDetails);
            this.Controls.Add(this.groupBoxOptions);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxGeneral);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckListInteractionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.CheckListInteractionForm_Load);
            this.groupBoxOptionDetails.ResumeLayout(false);
            this.groupBoxOptionDetails.PerformLayout();
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxGeneral.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Private Member Functions

        #region GUI Event Handler Functions

        /// <summary>
        /// Runs once, when the form first loads. Its order matters: the combo entries are added
        /// before any row is shown, because UpdateCheckListItemDetails selects an entry by its
        /// text.
        /// </summary>
        private void CheckListInteractionForm_Load(object sender, EventArgs e)
        {
            // "Correct" must stay at index 0, because comboBoxDetailHeading_SelectedIndexChanged
            // treats index 0 as "should be checked".
            comboBoxDetailHeading.Items.Add("Correct");
            comboBoxDetailHeading.Items.Add("Incorrect");
            Text += " : " + interactionName;

            // The interaction name picks the branch. An existing interaction is edited in place;
            // otherwise a new one is built with default strings and layout.
            if (interactionManager.InteractionExists(interactionName))
            {
                //Retrieve data of existing interaction
                interactionData = (CheckListInteractionData)interactionManager.GetInteraction(interactionName);

                // Each stored text is a GUID into the scene's localised string table, read here
                // for the journey's current locale only.
                textBoxTitle.Text = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.TitleTextGuid, journeyFile.CurrentLocaleGuid);
                textBoxDescription.Text = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.DescriptionTextGuid, journeyFile.CurrentLocaleGuid);
                textBoxHeadingText.Text = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.HeadingTextGuid, journeyFile.CurrentLocaleGuid);

                // Rows are added in the stored ItemData order, and that order becomes the option
                // numbering when the data is rebuilt.
                foreach (CheckListItemData item in interactionData.ItemData)
                {
                    String text = sceneFile.LocalisedStringTable.GetLocaleString(item.TextGuid, journeyFile.CurrentLocaleGuid);

                    AddCheckListItem(item.TextGuid, text, item.Correct);
                }

                // Selecting the first row fires SelectedIndexChanged, which fills the detail
                // fields. The explicit call after it makes sure the fields match the selection.
                listViewOptions.Items[0].Selected = true;
                UpdateCheckListItemDetails();
            }
            else
            {
                interactionData = new CheckListInteractionData();

                // The default layout is built before any string GUIDs exist. It holds controls for
                // one heading and one option, which matches the single default row added below.
                CreateDefaultCheckListLayout();

                // Title and description start as empty strings, but they still get GUIDs, so
                // GenerateInteractionData can later write into them with SetLocaleString.
                interactionData.TitleTextGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, "");
                interactionData.DescriptionTextGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, "");
                interactionData.HeadingTextGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, "Heading");
                textBoxHeadingText.Text = "Heading";

                // The default option's string is created in the table now, so the row already owns
                // a GUID to reuse or to schedule for removal.
                Guid textGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, defaultItemText);

                AddCheckListItem(textGuid, defaultItemText, false);
                
                // No row is selected at this point, so this call disables the detail fields and
                // clears them.
                UpdateCheckListItemDetails();
            }
            
            UpdateActionButtons();
        }

        private void textBoxInteractionName_TextChanged(object sender, EventArgs e)
        {
            ValidateDialog(); 
        }

        /// <summary>
        /// Keeps the detail fields and the add, delete and move buttons in step with the current
        /// selection, including when a removal clears it.
        /// </summary>
        private void listViewOptions_SelectedIndexChanged(Object sender, EventArgs e)
        {
            UpdateCheckListItemDetails();
            UpdateActionButtons();
        }

        /// <summary>
        /// UpdateCheckListItemDetails also sets this text box, which fires this handler and writes
        /// the same text back into the row. When nothing is selected, the handler does nothing, so
        /// clearing the box leaves the rows unchanged.
        /// </summary>
        private void textBoxDetailText_TextChanged(Object sender, EventArgs e)
        {
            ListViewItem item;

            if (listViewOptions.SelectedItems.Count != 0)
            {
                item = (ListViewItem)listViewOptions.SelectedItems[0];
                // Column 0 is the visible text. The Tag copy is the one GenerateInteractionData
                // reads, so both must be updated.
                item.SubItems[0].Text = textBoxDetailText.Text;
                CheckListOptionFormData data = (CheckListOptionFormData)item.Tag;
                data.Text = textBoxDetailText.Text;
            }
        }

        /// <summary>
        /// Setting the combo's text in UpdateCheckListItemDetails can also fire this handler. With
        /// no selected row, the change is ignored.
        /// </summary>
        private void comboBoxDetailHeading_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListViewItem item;

            if (listViewOptions.SelectedItems.Count != 0)
            {
                item = listViewOptions.SelectedItems[0];
                // Column 1 shows the chosen word, while the Tag keeps it as a bool: index 0
                // ("Correct") gives true, index 1 ("Incorrect") gives false.
                item.SubItems[1].Text = (String)comboBoxDetailHeading.Text;
                CheckListOptionFormData data = (CheckListOptionFormData)item.Tag;
                data.ShouldBeChecked = (comboBoxDetailHeading.SelectedIndex == 0);
            }
        }

        /// <summary>
        /// The new option's locale string is created at once and its GUID is stored in the row. The
        /// row goes to the end of the list and is not selected.
        /// </summary>
        private void buttonOptionAdd_Click(object sender, EventArgs e)
        {
            Guid textGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, defaultItemText);
            AddCheckListItem(textGuid, defaultItemText, false);

            UpdateActionButtons();
        }

        private void buttonOptionDelete_Click(object sender, EventArgs e)
        {
            ListViewItem item;

            // The delete button is enabled only when a row is selected and more than one row
            // exists, so there is always a selection here and at least one option remains
            // afterwards.
            item = (ListViewItem)listViewOptions.SelectedItems[0];
            // Removing the selected item clears the selection, which fires SelectedIndexChanged
            // and disables the detail fields.
            listViewOptions.Items.Remove(item);

            // remove loc string
            CheckListOptionFormData itemData = (CheckListOptionFormData)item.Tag;
            // The string is removed from the table only when the dialog is confirmed with OK.
            deletedStrings.Add(itemData.TextGuid);

            UpdateActionButtons();
        }

        /// <summary>
        /// The index is read before the removal. For example, with the selected row at index 2 of
        /// 4, it is removed and then inserted at 1. The button is disabled for index 0, so index -
        /// 1 is never negative.
        /// </summary>
        private void buttonOptionMoveUp_Click(object sender, EventArgs e)
        {
            int index;
            ListViewItem item;

            index = listViewOptions.SelectedIndices[0];
            item = (ListViewItem)listViewOptions.SelectedItems[0];
            listViewOptions.Items.Remove(item);
            listViewOptions.Items.Insert(index - 1, item);

            UpdateActionButtons();
        }

        private void buttonOptionMoveDown_Click(object sender, EventArgs e)
        {
            int index;
            ListViewItem item;

            // Insertion happens after the removal, so index + 1 is counted in the shorter list.
            // Moving index 1 of 4 removes it, leaving 3 rows, and inserts it at 2. The button is
            // disabled for the last row, so index + 1 never exceeds the count.
            index = listViewOptions.SelectedIndices[0];
            item = listViewOptions.SelectedItems[0];
            listViewOptions.Items.Remove(item);
            listViewOptions.Items.Insert(index + 1, item);

            UpdateActionButtons();
        }

        /// <summary>
        /// The texts of the remaining rows are written first. The strings of deleted rows are
        /// removed only afterwards, and only on OK, so backing out of the dialog leaves them in the
        /// table.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            GenerateInteractionData();

            foreach (Guid stringGuid in deletedStrings)
                sceneFile.LocalisedStringTable.RemoveLocalisedString(stringGuid);

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A prompt appears only after a layout edit or regeneration has been accepted. Other
        /// unsaved changes are dropped without asking.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            bool cancel = true;

            if (layoutChanged)
            {
                DialogResult result = MessageBox.Show("The layout has been changed, if you cancel changes will be lost. Do you still want to cancel?", "Continue?", MessageBoxButtons.YesNo);
                cancel = result == System.Windows.Forms.DialogResult.Yes;
            }

            if (cancel)
            {
                DialogResult = DialogResult.Cancel;
            }
        }
        #endregion

        /// <summary>
        /// Wraps the option in a CheckListOptionFormData held in the row's Tag. That object is the
        /// working state for the row's text, GUID and correct flag, and the columns only display
        /// it.
        /// </summary>
        private void AddCheckListItem(Guid textGuid, String text, bool correct)
        {
            CheckListOptionFormData itemFormData = new CheckListOptionFormData(textGuid, text, correct);
            String[] items = new String[2];
            items[0] = itemFormData.Text;

            if (correct)
                items[1] = "Correct";
            else
                items[1] = "Incorrect";

            ListViewItem item = new ListViewItem(items);
            item.Tag = itemFormData;

            listViewOptions.Items.Add(item);
        }

        /// <summary>
        /// Exactly one selected row enables both detail fields and loads that row's Tag into them.
        /// With no selection, they are disabled and cleared. MultiSelect is off, so more than one
        /// selected row doesn't arise.
        /// </summary>
        private void UpdateCheckListItemDetails()
        {
            if (listViewOptions.SelectedItems.Count == 1)
            {
                ListViewItem item = (ListViewItem)listViewOptions.SelectedItems[0];
                CheckListOptionFormData itemData = (CheckListOptionFormData)item.Tag;
                textBoxDetailText.Enabled = true;
                textBoxDetailText.Text = itemData.Text;
                comboBoxDetailHeading.Enabled = true;
                if (itemData.ShouldBeChecked)
                    comboBoxDetailHeading.Text = "Correct";
                else
                    comboBoxDetailHeading.Text = "Incorrect";
            }
            else
            {
                textBoxDetailText.Enabled = false;
                textBoxDetailText.Text = "";
                comboBoxDetailHeading.Enabled = false;
                comboBoxDetailHeading.Text = "";
            }
        }

        /// <summary>
        /// Enables OK every time it runs. No field is checked first.
        /// </summary>
        private void ValidateDialog()
        {
            bool enableOK = true;

            buttonOK.Enabled = enableOK;
        }

        /// <summary>
        /// Recomputed after every change to the list or selection. Add needs fewer than
        /// optionsLimit rows; delete needs a selection and at least two rows; move up needs a
        /// selection not at the top; move down needs a selection not at the bottom.
        /// </summary>
        private void UpdateActionButtons()
        {
            buttonOptionAdd.Enabled = (listViewOptions.Items.Count < optionsLimit);
            buttonOptionDelete.Enabled = (((listViewOptions.SelectedIndices.Count != 0) && (listViewOptions.Items.Count > 1)));
            buttonOptionMoveUp.Enabled = ((listViewOptions.SelectedIndices.Count != 0) && (listViewOptions.SelectedIndices[0] != 0));
            buttonOptionMoveDown.Enabled = ((listViewOptions.SelectedIndices.Count != 0) && (listViewOptions.SelectedIndices[0] != listViewOptions.Items.Count - 1));
        }

        #region Layout Creation Functions

        /// <summary>
        /// Builds a one-option layout and records each control's GUID in interactionData.ControlIDs
        /// under its key ("Background", "Title", "Description", "HeadingText1", "OptionText1",
        /// "CheckBox1", "ConfirmButton"). Every control starts at (0, 0), and the finished layout
        /// and IDs are then passed to OptionListInteractionForm.AutoGenerateOptionListLayout.
        /// </summary>
        private void CreateDefaultCheckListLayout()
        {
            LayoutFile layoutFile = new LayoutFile();
            LayoutFileData layout = (LayoutFileData)layoutFile.Data;

            Dictionary<String, Guid> controlIDs = interactionData.ControlIDs;

            AddDefaultBackgroundToLayout(layout, controlIDs);
            AddDefaultTitleToLayout(layout, controlIDs);
            AddDefaultDescriptionToLayout(layout, controlIDs);
            AddHeadingToLayout(layout, controlIDs);
            AddOptionTextToLayout(layout, controlIDs, 1);
            AddCheckBoxToLayout(layout, controlIDs, 1);
            AddConfirmButtonToLayout(layout, controlIDs);

            interactionData.LayoutData = layout;

            OptionListInteractionForm.AutoGenerateOptionListLayout(interactionData.LayoutData, interactionData.ControlIDs);
        }

        /// <summary>
        /// Stores the control's file data in the layout rather than the LayoutControl object
        /// itself.
        /// </summary>
        private void AddLayoutControl(LayoutFileData layout, LayoutControl layoutControl)
        {
            layout.LayoutControls.Add(layoutControl.GetFileData());
        }

        /// <summary>
        /// Every Add*ToLayout helper follows the same pattern: a new GUID, a control with fixed
        /// size and images, an entry in the layout, and an entry in controlIDs. Dictionary.Add
        /// throws if the key is already present, so each helper must run at most once per key in a
        /// given dictionary.
        /// </summary>
        private void AddDefaultBackgroundToLayout(LayoutFileData layout, Dictionary<String, Guid> controlIDs)
        {
            Guid textureGuid = Guid.NewGuid();
            LayoutImage control = new LayoutImage(textureGuid, "Background", true);
            control.ImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "Background.dds");
            control.Location = new Point(0, 0);
            control.Size = new Size(600, 600);

            AddLayoutControl(layout, control);

            controlIDs.Add("Background", textureGuid);
        }

        private void AddDefaultTitleToLayout(LayoutFileData layout, Dictionary<String, Guid> controlIDs)
        {
            Guid textBoxGuid = Guid.NewGuid();
            LayoutTextBox control = new LayoutTextBox(textBoxGuid, "Title", true, "Title");
            control.Location = new Point(0, 0);
            control.Size = new Size(200, 50);

            AddLayoutControl(layout, control);

            controlIDs.Add("Title", textBoxGuid);
        }

        private void AddDefaultDescriptionToLayout(LayoutFileData layout, Dictionary<String, Guid> controlIDs)
        {
            Guid textBoxGuid = Guid.NewGuid();
            LayoutTextBox control = new LayoutTextBox(textBoxGuid, "Description", true, "Description");
            control.Location = new Point(0, 0);
            control.Size = new Size(200, 50);

            AddLayoutControl(layout, control);

            controlIDs.Add("Description", textBoxGuid);
        }

        /// <summary>
        /// The heading number is fixed at 1, so the key is always "HeadingText1". That is the key
        /// GenerateInteractionData looks up.
        /// </summary>
        private void AddHeadingToLayout(LayoutFileData layout, Dictionary<String, Guid> controlIDs)
        {
            int n = 1;
            Guid textBoxGuid = Guid.NewGuid();
            LayoutTextBox control = new LayoutTextBox(textBoxGuid, "HeadingText" + n, true, "Heading " + n);
            control.Location = new Point(0, 0);
            control.Size = new Size(200, 50);

            AddLayoutControl(layout, control);

            controlIDs.Add("HeadingText" + n, textBoxGuid);
        }

        /// <summary>
        /// The option number becomes part of the key. Option 3, for example, gets "OptionText3",
        /// and GenerateInteractionData matches rows to controls by that number.
        /// </summary>
        private void AddOptionTextToLayout(LayoutFileData layout, Dictionary<String, Guid> controlIDs, int optionNumber)
        {
            Guid textBoxGuid = Guid.NewGuid();
            LayoutTextBox control = new LayoutTextBox(textBoxGuid, "OptionText" + optionNumber, true, "Option " + optionNumber + " Text");
            control.Location = new Point(0, 0);
            control.Size = new Size(200, 50);

            AddLayoutControl(layout, control);

            controlIDs.Add("OptionText" + optionNumber, textBoxGuid);
        }

        /// <summary>
        /// Creates the check box for the option with the same number, keyed "CheckBox" plus that
        /// number, with separate images for the unchecked and checked states.
        /// </summary>
        private void AddCheckBoxToLayout(LayoutFileData layout, Dictionary<String, Guid> controlIDs, int number)
        {
            Guid radioButtonGuid = Guid.NewGuid();
            LayoutCheckBox control = new LayoutCheckBox(radioButtonGuid, "CheckBox" + number, true);
            control.Location = new Point(0, 0);
            control.Size = new Size(32, 32);

            control.ImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "Outline.dds");
            control.CheckedImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "RadioSelect.dds");

            AddLayoutControl(layout, control);

            controlIDs.Add("CheckBox" + number, radioButtonGuid);
        }

        /// <summary>
        /// The confirm button has a normal image and a highlighted image.
        /// </summary>
        private void AddConfirmButtonToLayout(LayoutFileData layout, Dictionary<String, Guid> controlIDs)
        {
            Guid buttonGuid = Guid.NewGuid();
            LayoutButton control = new LayoutButton(buttonGuid, "ConfirmButton", true);
            control.Location = new Point(0, 0);
            control.Size = new Size(64, 64);

            control.ImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "Confirm.dds");
            control.HighlightedImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "ConfirmHighlight.dds");

            AddLayoutControl(layout, control);

            controlIDs.Add("ConfirmButton", buttonGuid);
        }

        /// <summary>
        /// Builds a fresh CheckListInteractionData and replaces this.interactionData with it at the
        /// end. The local variable shadows the field, so "this.interactionData" below always means
        /// the previous data. It also writes the current texts into the string table for the
        /// current locale.
        /// </summary>
        private void GenerateInteractionData()
        {
            CheckListInteractionData interactionData = new CheckListInteractionData();

            Dictionary<String, Guid> controlIDs = this.interactionData.ControlIDs;

            // Indexes the previous layout's controls by UID. Each control that is reused is taken
            // out of this map, so what is left afterwards is the set of controls nobody claimed.
            Dictionary<Guid, LayoutControlFileData> layout = new Dictionary<Guid, LayoutControlFileData>();

            foreach (LayoutControlFileData layoutControl in this.interactionData.LayoutData.LayoutControls)
            {
                layout.Add(layoutControl.UID, layoutControl);
            }

            LayoutFileData fileData = new LayoutFileData();

            interactionData.HeadingTextGuid = this.interactionData.HeadingTextGuid;
            sceneFile.LocalisedStringTable.SetLocaleString(interactionData.HeadingTextGuid, journeyFile.CurrentLocaleGuid, textBoxHeadingText.Text);

            Guid guid;

            // A known key whose control exists is reused as the same object from the old layout. A
            // missing key gets a new default control. The title, description, background, confirm
            // button and each option slot below follow the same pattern.
            if (controlIDs.ContainsKey("HeadingText1"))
            {
                guid = controlIDs["HeadingText1"];
                fileData.LayoutControls.Add(layout[guid]);
                interactionData.ControlIDs.Add("HeadingText1", guid);
                layout.Remove(guid);
            }
            else
            {
                AddHeadingToLayout(fileData, interactionData.ControlIDs);
            }

            // Create new collection of item data
            Guid controlGuid;

            int n = 1;
            // The list order fixes the numbering: the first row uses OptionText1 and CheckBox1,
            // the second row uses OptionText2 and CheckBox2, and so on. After a move, a row takes
            // over whatever controls sit at its new position.
            foreach (ListViewItem item in listViewOptions.Items)
            {
                CheckListOptionFormData checkListItemFormData = (CheckListOptionFormData)item.Tag;

                CheckListItemData itemData = new CheckListItemData(checkListItemFormData.TextGuid, checkListItemFormData.ShouldBeChecked);
                sceneFile.LocalisedStringTable.SetLocaleString(checkListItemFormData.TextGuid, journeyFile.CurrentLocaleGuid, checkListItemFormData.Text);

                interactionData.ItemData.Add(itemData);

                if (!controlIDs.ContainsKey("OptionText" + n))
                {
                    AddOptionTextToLayout(fileData, interactionData.ControlIDs, n);
                }
                else
                {
                    controlGuid = controlIDs["OptionText" + n];
                    fileData.LayoutControls.Add(layout[controlGuid]);
                    interactionData.ControlIDs.Add("OptionText" + n, controlGuid);
                    layout.Remove(controlGuid);
                }

                if (!controlIDs.ContainsKey("CheckBox" + n))
                {
                    AddCheckBoxToLayout(fileData, interactionData.ControlIDs, n);
                }
                else
                {
                    controlGuid = controlIDs["CheckBox" + n];
                    fileData.LayoutControls.Add(layout[controlGuid]);
                    interactionData.ControlIDs.Add("CheckBox" + n, controlGuid);
                    layout.Remove(controlGuid);
                }

                n++;
            }

            interactionData.TitleTextGuid = this.interactionData.TitleTextGuid;
            sceneFile.LocalisedStringTable.SetLocaleString(interactionData.TitleTextGuid, journeyFile.CurrentLocaleGuid, textBoxTitle.Text);
            interactionData.DescriptionTextGuid = this.interactionData.DescriptionTextGuid;
            sceneFile.LocalisedStringTable.SetLocaleString(interactionData.DescriptionTextGuid, journeyFile.CurrentLocaleGuid, textBoxDescription.Text);

            // The title control is kept or created only while the title text is non-empty. If the
            // title is cleared, its old control stays in the leftover map and is dropped by the
            // filter below.
            if (textBoxTitle.Text.Length > 0)
            {
                if (controlIDs.ContainsKey("Title"))
                {
                    guid = controlIDs["Title"];
                    fileData.LayoutControls.Add(layout[guid]);
                    interactionData.ControlIDs.Add("Title", guid);
                    layout.Remove(guid);
                }
                else
                {
                    AddDefaultTitleToLayout(fileData, interactionData.ControlIDs);
                }
            }

            if (textBoxDescription.Text.Length > 0)
            {
                if (controlIDs.ContainsKey("Description"))
                {
                    guid = controlIDs["Description"];
                    fileData.LayoutControls.Add(layout[guid]);
                    interactionData.ControlIDs.Add("Description", guid);
                    layout.Remove(guid);
                }
                else
                {
                    AddDefaultDescriptionToLayout(fileData, interactionData.ControlIDs);
                }
            }

            if (controlIDs.ContainsKey("Background"))
            {
                guid = controlIDs["Background"];
                fileData.LayoutControls.Add(layout[guid]);
                interactionData.ControlIDs.Add("Background", guid);
                layout.Remove(guid);
            }
            else
            {
                AddDefaultBackgroundToLayout(fileData, interactionData.ControlIDs);
            }

            if (controlIDs.ContainsKey("ConfirmButton"))
            {
                guid = controlIDs["ConfirmButton"];
                fileData.LayoutControls.Add(layout[guid]);
                interactionData.ControlIDs.Add("ConfirmButton", guid);
                layout.Remove(guid);
            }
            else
            {
                AddConfirmButtonToLayout(fileData, interactionData.ControlIDs);
            }

            // Add Remaining Layout Controls to File Data
            foreach (KeyValuePair<Guid, LayoutControlFileData> control in layout)
            {
                if(!controlIDs.ContainsValue(control.Key))
                {
                    fileData.LayoutControls.Add(control.Value);
                }
            }

            // Reorders the result. Surviving controls keep their order from the old layout, and
            // newly created controls follow at the end in creation order. Reused controls are the
            // same objects as before, so IndexOf finds them in the old list.
            n = 1;
            List<LayoutControlFileData> list = new List<LayoutControlFileData>();
            foreach (LayoutControlFileData control in this.interactionData.LayoutData.LayoutControls)
            {
                int index = fileData.LayoutControls.IndexOf(control);
                if (index >= 0)
                {
                    list.Add(fileData.LayoutControls[index]);
                }
                n++;
            }

            foreach (LayoutControlFileData control in fileData.LayoutControls)
            {
                if (!this.interactionData.LayoutData.LayoutControls.Contains(control) && !list.Contains(control))
                {
                    list.Add(control);
                }
            }

            // The reordered list replaces the collection built above, so only controls that passed
            // the filters appear in the saved layout.
            fileData.LayoutControls = list;
            interactionData.LayoutData = fileData;

            this.interactionData = interactionData;
        }

        /// <summary>
        /// Rebuilds the data first so the editor sees a layout that matches the current rows. The
        /// editor receives this LayoutData object, and only an OK result marks the layout as
        /// changed.
        /// </summary>
        private void buttonEditLayout_Click(object sender, EventArgs e)
        {
            GenerateInteractionData();

            LayoutEditorForm layoutEditor = new LayoutEditorForm(InteractionName, interactionData.LayoutData, LayoutEditorForm.UserControls.OptionList);

            if (layoutEditor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                layoutChanged = true;
            }
        }

        /// <summary>
        /// The rebuild runs before the question is asked, so this.interactionData is replaced even
        /// if the user answers No. Only a Yes passes the layout to AutoGenerateOptionListLayout and
        /// marks it changed.
        /// </summary>
        private void buttonGenerateLayout_Click(object sender, EventArgs e)
        {
            GenerateInteractionData();

            DialogResult result = MessageBox.Show("This will replace your current layout, Do you want to continue?", "Continue?", MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                OptionListInteractionForm.AutoGenerateOptionListLayout(interactionData.LayoutData, interactionData.ControlIDs);

                layoutChanged = true;
            }
        }

        #endregion

        #endregion

        #region Member Functions

        public String InteractionName
        {
            get
            {
                return interactionName;
            }
        }

        /// <summary>
        /// The data produced by the most recent GenerateInteractionData call, or the data set up on
        /// load if that method never ran. After OK it holds the saved result.
        /// </summary>
        public CheckListInteractionData InteractionData
        {
            get
            {
                return interactionData;
            }
        }

        #endregion

        #region Member Data

        LearningJourneyFile journeyFile;
        SceneFile sceneFile;
        InteractionManager interactionManager;
        String interactionName;
        /// <summary>
        /// Replaced wholesale by every GenerateInteractionData call. Its ControlIDs map is the link
        /// between layout control keys and layout control UIDs.
        /// </summary>
        CheckListInteractionData interactionData;
        List<TextBox> headings;
        /// <summary>
        /// GUIDs of strings belonging to deleted rows. They stay in the string table until OK
        /// removes them.
        /// </summary>
        List<Guid> deletedStrings = new List<Guid>();

        /// <summary>
        /// Set when the layout editor returns OK or the layout is regenerated. It makes Cancel ask
        /// for confirmation.
        /// </summary>
        bool layoutChanged = false;

        private System.ComponentModel.IContainer components = null;
        private Dratavex.Theme.ComboBox comboBoxDetailHeading;
        private Dratavex.Theme.GroupBox groupBoxOptionDetails;
        private Dratavex.Theme.TextBox textBoxDetailText;
        private Dratavex.Theme.Label labelCorrect;
        private Dratavex.Theme.Label labelText;
        private Dratavex.Theme.Button buttonOptionMoveDown;
        private Dratavex.Theme.Button buttonOptionMoveUp;
        private Dratavex.Theme.GroupBox groupBoxOptions;
        private Dratavex.Theme.Button buttonOptionDelete;
        private Dratavex.Theme.Button buttonOptionAdd;
        private System.Windows.Forms.ListView listViewOptions;
        private System.Windows.Forms.ColumnHeader columnHeaderText;
        private System.Windows.Forms.ColumnHeader columnHeaderCorrectHeading;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.GroupBox groupBoxGeneral;
        private Dratavex.Theme.TextBox textBoxHeadingText;
        private Dratavex.Theme.Label labelHeadingText;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.TextBox textBoxTitle;
        private Dratavex.Theme.Label labelTitle;
        private Dratavex.Theme.TextBox textBoxDescription;
        private Dratavex.Theme.Label labelDescription;
        private Dratavex.Theme.Button buttonGenerateLayout;
        private Dratavex.Theme.Button buttonEditLayout;

        #endregion

    }
}
