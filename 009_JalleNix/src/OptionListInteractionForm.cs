/*
 * Edits one option-list interaction: a title, a description, two or three column headings, and a
 * list of option rows, each of which marks one heading as correct, together with a screen layout
 * of named controls for them. Load either reads the stored interaction from the InteractionManager
 * and its texts from the scene's localised string table, or creates new strings and a default
 * layout. While the dialog is open, each option row lives as an OptionItem on the Tag of a list
 * view item, and the headings list holds the heading text boxes in use. GenerateInteractionData
 * turns that state into a new OptionListInteractionData, writes every text to the string table for
 * the current locale, and rebuilds the layout control list, reusing controls by their names in
 * ControlIDs. OK, Edit Layout and Auto Generate Layout all call it first; OK then removes the
 * strings queued in deletedStrings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Dratavex.IO;

namespace JalleNix
{
    public partial class OptionListInteractionForm : Dratavex.Theme.Form
    {
        #region Member Data

        /// <summary>
        /// Upper bound on option rows: UpdateActionButtons disables the Add button once the list
        /// holds this many, so rows can only be added up to 8.
        /// </summary>
        private static int optionsLimit = 8;

        /// <summary>
        /// Given to each new option both as its localised string in the current locale and as the
        /// row's visible text.
        /// </summary>
        private static string defaultOptionText = "New Option";

        /// <summary>
        /// journeyFile supplies CurrentLocaleGuid for every string read and write, and sceneFile
        /// owns the LocalisedStringTable. interactionManager is only consulted in Load, to check
        /// for and fetch an existing interaction.
        /// </summary>
        private LearningJourneyFile journeyFile;
        private SceneFile sceneFile;
        private InteractionManager interactionManager;

        /// <summary>
        /// Key that Load passes to the InteractionManager to choose between editing and adding. It
        /// is also appended to the caption and handed to the layout editor.
        /// </summary>
        private string interactionName;
        /// <summary>
        /// Working interaction. In Load it is the stored object when editing, or a new one when
        /// adding. Each GenerateInteractionData call replaces it with a freshly built object, and
        /// the InteractionData property returns whichever object is current.
        /// </summary>
        private OptionListInteractionData interactionData;

        /// <summary>
        /// Heading text boxes in use, in column order: two, or three when the spin box is at 3. Its
        /// Count decides how many headings GenerateInteractionData writes and how the correct check
        /// box index is computed. The same list instance is passed to every OptionItem.
        /// </summary>
        private List<System.Windows.Forms.TextBox> headings = new List<System.Windows.Forms.TextBox>();

        /// <summary>
        /// String GUIDs waiting to be removed from the localised string table. Only buttonOK_Click
        /// removes them, after GenerateInteractionData has run, so cancelling leaves these strings
        /// in the table.
        /// </summary>
        private List<Guid> deletedStrings = new List<Guid>();

        /// <summary>
        /// Set when the layout editor returns OK or when an auto layout is applied.
        /// buttonCancel_Click asks for confirmation only when it is true.
        /// </summary>
        private bool layoutChanged = false;

        #endregion

        #region Layout Dimensions

        /// <summary>
        /// Pixel sizes used by AutoGenerateOptionListLayout. With a gap of 20 and an option text
        /// width of 300, the first heading column starts at 2*20+300 = 340, and each further column
        /// starts 150+20 = 170 further right.
        /// </summary>
        private static int optionListHorizontalGap = 20;
        private static int optionListVerticalGap = 20;
        private static int optionListTextEntityHeight = 30;
        private static int optionListHeadingTextWidth = 150;
        private static int optionListOptionTextWidth = 300;
        private static int optionListCheckBoxHeight = 30;
        private static int optionListCheckBoxWidth = 30;
        private static int optionListConfirmButtonWidth = 64;
        private static int optionListConfirmButtonHeight = 64;
        /// <summary>
        /// Height given to the description box. The title gets optionListTextEntityHeight, 30.
        /// </summary>
        private static int optionListDescriptionHeight = 90;

        #endregion

        #region Constructors

        /// <summary>
        /// Use for interactions being added or edited. All data passed to the dialog is manipulated directly.
        /// </summary>
        /// <param name="journeyFile"></param>
        /// <param name="sceneFile"></param>
        /// <param name="interactionManager"></param>
        /// <param name="interactionName"></param>
        public OptionListInteractionForm(LearningJourneyFile journeyFile, SceneFile sceneFile, InteractionManager interactionManager, string interactionName)
        {
            // InitializeComponent must run first so that the designer controls exist. The
            // constructor only stores references; all reading and creating of data waits for the
            // Load event.
            InitializeComponent();

            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.interactionManager = interactionManager;
            this.interactionName = interactionName;
        }

        #endregion

        #region Methods

        #region Load

        private void OptionListInteractionForm_Load(object sender, EventArgs e)
        {
            // Appends the interaction name to the designer caption, giving "Option List : name".
            Text = Text + " : " + interactionName;

            // Setup interactionName specific settings
            if (interactionManager.InteractionExists(interactionName))
            {
                // Editing existing interaction

                interactionData = (OptionListInteractionData) interactionManager.GetInteraction(interactionName);

                // Editing path. Each text box is filled from the string table in the current
                // locale, using the GUIDs kept on the stored interaction.
                textBoxTitle.Text = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.TitleTextGuid, journeyFile.CurrentLocaleGuid);
                textBoxDescription.Text = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.DescriptionTextGuid, journeyFile.CurrentLocaleGuid);

                // SetupHeadings fills the headings list and the combo box for the stored column
                // count before the loop below assigns the stored texts. Setting those texts then
                // updates the combo entries and list view cells through the heading TextChanged
                // handlers.
                SetupHeadings(interactionData.ColumnHeadingTextGuids.Count);

                // Setup heading text boxes and data.
                for (int headingIndex = 0; headingIndex < interactionData.ColumnHeadingTextGuids.Count; headingIndex++)
                {
                    headings[headingIndex].Text = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.ColumnHeadingTextGuids[headingIndex], journeyFile.CurrentLocaleGuid);
                }

                // The designer starts Value at 2, so only a stored count of 3 raises ValueChanged
                // here.
                numericUpDownHeadings.Value = interactionData.ColumnHeadingTextGuids.Count;

                // Position of the current option's first check box. Each option owns
                // ColumnHeadingTextGuids.Count consecutive check boxes, so this offset grows by
                // that count per set.
                var index = 0; // The current index in the layout control list

                // Set up options and option data
                foreach (var optionListSetData in interactionData.Sets)
                {
                    var optionText = (string) sceneFile.LocalisedStringTable.GetLocaleString(optionListSetData.OptionTextGuid, journeyFile.CurrentLocaleGuid);

                    // CorrectCheckBox counts check boxes from zero across all options, so
                    // subtracting the row's offset gives the zero-based heading index. Example:
                    // with three headings, the second set has offset 3, so a CorrectCheckBox of 4
                    // gives 4 - 3 = 1, the second heading.
                    AddOptionItem(optionListSetData.OptionTextGuid, optionText, optionListSetData.CorrectCheckBox - index);

                    index += interactionData.ColumnHeadingTextGuids.Count;
                }

                // Selecting the first row fills the detail box. This requires the stored
                // interaction to have at least one set. The Delete button always leaves one row,
                // so data saved by this dialog has at least one set.
                listViewOptions.Items[0].Selected = true;

                UpdateOptionDetails();
                UpdateActionButtons();
            }
            else
            {
                // Adding new interaction

                interactionData = new OptionListInteractionData();

                // Set up defaults layout
                CreateDefaultOptionListLayout();

                // Setup empty description string data.
                interactionData.TitleTextGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, "");
                // Title and description start as empty strings in the current locale, so their
                // GUIDs exist before GenerateInteractionData writes the typed text into them.
                interactionData.DescriptionTextGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, "");

                // Setup default options
                SetupHeadings(2);
                // These two GUIDs line up with the two heading boxes that SetupHeadings(2) adds.
                // GenerateInteractionData reads ColumnHeadingTextGuids by position in the headings
                // list.
                interactionData.ColumnHeadingTextGuids.Add(sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, "Heading 1"));
                interactionData.ColumnHeadingTextGuids.Add(sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, "Heading 2"));

                // The first option gets its own string. Passing index 0 to AddOptionItem marks the
                // first heading as correct.
                var optionGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, defaultOptionText);
                AddOptionItem(optionGuid, defaultOptionText, 0);

                UpdateOptionDetails();
                UpdateActionButtons();
            }
        }

        #region Default layout

        /// <summary>
        /// Builds the layout for a new interaction: a background, title, description, two headings,
        /// one option text and that option's two check boxes. This matches SetupHeadings(2) and the
        /// single default option that Load adds. Each helper adds the control's file data to
        /// layoutData and records its name in interactionData.ControlIDs. GenerateInteractionData
        /// and AutoGenerateOptionListLayout later find controls only through those names.
        /// </summary>
        private void CreateDefaultOptionListLayout()
        {
            var layoutFile = new LayoutFile();
            LayoutFileData layoutData = layoutFile.Data;

            var controlIDs = interactionData.ControlIDs;

            AddDefaultBackgroundToLayout(layoutData, controlIDs);
            AddDefaultTitleToLayout(layoutData, controlIDs);
            AddDefaultDescriptionToLayout(layoutData, controlIDs);

            AddHeadingToLayout(layoutData, controlIDs, 1);
            AddHeadingToLayout(layoutData, controlIDs, 2);

            AddOptionTextToLayout(layoutData, controlIDs, 1);
            AddCheckBoxToLayout(layoutData, controlIDs, 1);
            AddCheckBoxToLayout(layoutData, controlIDs, 2);

            AddConfirmButtonToLayout(layoutData, controlIDs);

            interactionData.LayoutData = layoutData;

            // Every control above was placed at (0,0), and the auto layout positions them. It
            // looks controls up by ControlIDs inside the layout it receives, so LayoutData has to
            // be assigned before this call.
            AutoGenerateOptionListLayout(interactionData.LayoutData, interactionData.ControlIDs);
        }

        private void AddLayoutControl(LayoutFileData layout, LayoutControl layoutControl)
        {
            // The layout keeps only the file data form; the LayoutControl object is not stored.
            layout.LayoutControls.Add(layoutControl.GetFileData());
        }

        /// <summary>
        /// Adds a fullscreen background image control to the layout.
        /// </summary>
        /// <param name="layout">The layout to which the control should be added.</param>
        /// <param name="controlIDs">The control name/id dictionary to add the control to.</param>
        private void AddDefaultBackgroundToLayout(LayoutFileData layout, Dictionary<string, Guid> controlIDs)
        {
            // The same GUID becomes the control's UID in the layout and its value in controlIDs,
            // which links names to controls in later lookups. Dictionary.Add throws if the name is
            // already in controlIDs, so each helper can add its name only once per dictionary.
            var controlGUID = Guid.NewGuid();
            var backgroundImageControl = new LayoutImage(controlGUID, "Background", true);

            backgroundImageControl.ImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "Background.dds");
            backgroundImageControl.Location = new Point(0, 0);
            // A placeholder size; AutoGenerateOptionListLayout resizes the background to fit the
            // other controls.
            backgroundImageControl.Size = new Size(600, 600);

            AddLayoutControl(layout, backgroundImageControl);
            controlIDs.Add("Background", controlGUID);
        }

        /// <summary>
        /// Adds a title text control to the layout.
        /// </summary>
        /// <param name="layout">The layout to which the control should be added.</param>
        /// <param name="controlIDs">The control name/id dictionary to add the control to.</param>
        private void AddDefaultTitleToLayout(LayoutFileData layout, Dictionary<string, Guid> controlIDs)
        {
            var controlGUID = Guid.NewGuid();
            var titleControl = new LayoutTextBox(controlGUID, "Title", true, "Title");

            titleControl.Location = new Point(0, 0);
            titleControl.Size = new Size(200, 50);

            AddLayoutControl(layout, titleControl);
            controlIDs.Add("Title", controlGUID);

        }

        /// <summary>
        /// Adds a description text control to the layout.
        /// </summary>
        /// <param name="layout">The layout to which the control should be added.</param>
        /// <param name="controlIDs">The control name/id dictionary to add the control to.</param>
        private void AddDefaultDescriptionToLayout(LayoutFileData layout, Dictionary<string, Guid> controlIDs)
        {
            var controlGUID = Guid.NewGuid();
            var descriptionControl = new LayoutTextBox(controlGUID, "Description", true, "Description");

            descriptionControl.Location = new Point(0, 0);
            descriptionControl.Size = new Size(200, 50);

            AddLayoutControl(layout, descriptionControl);
            controlIDs.Add("Description", controlGUID);

        }

        /// <summary>
        /// Adds a text control, named HeadingText[headingNumber], to the layout.
        /// </summary>
        /// <param name="layout">The layout to which the control should be added.</param>
        /// <param name="controlIDs">The control name/id dictionary to add the control to.</param>
        /// <param name="headingNumber">The column number that the control represents.</param>
        private void AddHeadingToLayout(LayoutFileData layout, Dictionary<string, Guid> controlIDs, int headingNumber)
        {
            var controlGUID = Guid.NewGuid();
            // The name "HeadingText" plus the 1-based column number, for example HeadingText2, is
            // the key that GenerateInteractionData and AutoGenerateOptionListLayout rebuild from
            // the column number. The last argument is the display label, "Heading 2".
            var headingControl = new LayoutTextBox(controlGUID, "HeadingText" + headingNumber, true, "Heading " + headingNumber);

            headingControl.Location = new Point(0, 0);
            headingControl.Size = new Size(200, 50);

            AddLayoutControl(layout, headingControl);
            controlIDs.Add("HeadingText" + headingNumber, controlGUID);
        }

        /// <summary>
        /// Adds a text control, named OptionText[optionNumber], to the layout.
        /// </summary>
        /// <param name="layout">The layout to which the control should be added.</param>
        /// <param name="controlIDs">The control name/id dictionary to add the control to.</param>
        /// <param name="optionNumber">The column number that the control represents.</param>
        private void AddOptionTextToLayout(LayoutFileData layout, Dictionary<string, Guid> controlIDs, int optionNumber)
        {
            var controlGUID = Guid.NewGuid();
            // Named by the 1-based option row, for example OptionText1, which is how the auto
            // layout finds each row's text.
            var optionTextControl = new LayoutTextBox(controlGUID, "OptionText" + optionNumber, true, "Option " + optionNumber + " Text");

            optionTextControl.Location = new Point(0, 0);
            optionTextControl.Size = new Size(200, 50);

            AddLayoutControl(layout, optionTextControl);
            controlIDs.Add("OptionText" + optionNumber, controlGUID);
        }

        /// <summary>
        /// Adds an image control, named CheckBox[number], to the layout.
        /// </summary>
        /// <param name="layout">The layout to which the control should be added.</param>
        /// <param name="controlIDs">The control name/id dictionary to add the control to.</param>
        /// <param name="number">The column number that the control represents.</param>
        private void AddCheckBoxToLayout(LayoutFileData layout, Dictionary<string, Guid> controlIDs, int number)
        {
            var controlGUID = Guid.NewGuid();
            // The number counts across all options, not within one. With two headings, option 2's
            // boxes are CheckBox3 and CheckBox4.
            var checkBoxControl = new LayoutCheckBox(controlGUID, "CheckBox" + number, true);

            checkBoxControl.Location = new Point(0, 0);
            checkBoxControl.Size = new Size(32, 32);
            checkBoxControl.ImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "Outline.dds");
            checkBoxControl.CheckedImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "RadioSelect.dds");

            AddLayoutControl(layout, checkBoxControl);
            controlIDs.Add("CheckBox" + number, controlGUID);
        }

        /// <summary>
        /// Adds a button control, named ConfirmButton, to the layout.
        /// </summary>
        /// <param name="layout">The layout to which the control should be added.</param>
        /// <param name="controlIDs">The control name/id dictionary to add the control to.</param>
        private void AddConfirmButtonToLayout(LayoutFileData layout, Dictionary<string, Guid> controlIDs)
        {
            var controlGUID = Guid.NewGuid();
            var confirmButtonControl = new LayoutButton(controlGUID, "ConfirmButton", true);

            confirmButtonControl.Location = new Point(0, 0);
            confirmButtonControl.Size = new Size(64, 64);
            confirmButtonControl.ImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "Confirm.dds");
            confirmButtonControl.HighlightedImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "CheckBox", "ConfirmHighlight.dds");

            AddLayoutControl(layout, confirmButtonControl);
            controlIDs.Add("ConfirmButton", controlGUID);
        }

        #endregion

        #endregion

        #region OK/Cancel

        /// <summary>
        /// Writes the edited state into interactionData and the string table before removing queued
        /// strings. At that point, a GUID in deletedStrings is no longer listed in the rebuilt
        /// data. Setting DialogResult on the modal form closes it.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            GenerateInteractionData();

            foreach (Guid stringGuid in deletedStrings)
                sceneFile.LocalisedStringTable.RemoveLocalisedString(stringGuid);

            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The dialog closes unless the layout was changed and the user answers No; in that
            // case DialogResult is not set and the dialog stays open.
            var exit = false;

            if (layoutChanged)
            {
                var result = MessageBox.Show("The layout has been changed, if you cancel changes will be lost. Do you still want to cancel?", "Continue?", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    exit = true;
                }
            }
            else
            {
                exit = true;
            }

            if (exit)
            {
                // Cancel
                DialogResult = DialogResult.Cancel;
            }
        }

        #endregion

        #region Interaction name

        private void textBoxInteractionName_TextChanged(object sender, EventArgs e)
        {
            ValidateDialog();
        }

        #endregion

        #region Heading names

        /// <summary>
        /// Keeps the first combo entry and the Correct Heading column in step with this heading's
        /// text. The count check matters during SetupHeadings, which sets the texts before it
        /// refills the combo box.
        /// </summary>
        private void textBoxHeading1_TextChanged(object sender, EventArgs e)
        {
            if (comboBoxDetailHeading.Items.Count > 0)
            {
                comboBoxDetailHeading.Items[0] = textBoxHeading1.Text;
            }

            UpdateListViewOnHeadingChange(0, textBoxHeading1.Text);
        }

        private void textBoxHeading2_TextChanged(object sender, EventArgs e)
        {
            if (comboBoxDetailHeading.Items.Count > 1)
            {
                comboBoxDetailHeading.Items[1] = textBoxHeading2.Text;
            }

            UpdateListViewOnHeadingChange(1, textBoxHeading2.Text);
        }

        /// <summary>
        /// The third combo entry exists only while three headings are in use, so with two headings
        /// only the list view cells and validation are updated.
        /// </summary>
        private void textBoxHeading3_TextChanged(object sender, EventArgs e)
        {
            if (comboBoxDetailHeading.Items.Count > 2)
            {
                comboBoxDetailHeading.Items[2] = textBoxHeading3.Text;
            }

            UpdateListViewOnHeadingChange(2, textBoxHeading3.Text);

        }

        #endregion

        #region Option list view

        /// <summary>
        /// ListView raises this both when a row is selected and when the selection is cleared, so
        /// UpdateOptionDetails can see zero selected rows in between.
        /// </summary>
        private void listViewOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOptionDetails();
            UpdateActionButtons();
        }

        #endregion

        #region Option details

        private void textBoxDetailText_TextChanged(object sender, EventArgs e)
        {
            // The text goes to both the visible cell and the OptionItem; GenerateInteractionData
            // saves the OptionItem's text. This handler also runs when UpdateOptionDetails loads a
            // row's text, writing the same text back.
            if (listViewOptions.SelectedItems.Count != 0)
            {
                var listViewItem = listViewOptions.SelectedItems[0];
                listViewItem.SubItems[0].Text = textBoxDetailText.Text;

                var optionItem = (OptionItem) listViewItem.Tag;
                optionItem.Text = textBoxDetailText.Text;

                ValidateDialog();
            }
        }

        /// <summary>
        /// Stores the combo box's zero-based index as the correct heading. This matches the heading
        /// column because the combo entries follow the same order as the headings list.
        /// </summary>
        private void comboBoxDetailHeading_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewOptions.SelectedItems.Count > 0)
            {
                var item = listViewOptions.SelectedItems[0];
                item.SubItems[1].Text = comboBoxDetailHeading.Text;

                var optionItem = ((OptionItem)item.Tag);
                optionItem.CorrectHeadingIndex = comboBoxDetailHeading.SelectedIndex;
            }
        }

        #endregion

        #region Options

        private void buttonOptionAdd_Click(object sender, EventArgs e)
        {
            Guid optionTextGuid;

            // Each added option gets a new string in the current locale straight away. Index 0
            // marks the first heading as correct.
            optionTextGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, defaultOptionText);
            AddOptionItem(optionTextGuid, defaultOptionText, 0);
            UpdateActionButtons();
        }

        private void buttonOptionDelete_Click(object sender, EventArgs e)
        {
            // The Delete button is enabled only when a row is selected and at least two rows
            // exist, so SelectedItems[0] is present and one row always remains.
            listViewOptions.Items.Remove(listViewOptions.SelectedItems[0]);

            UpdateActionButtons();
        }

        private void buttonOptionMoveUp_Click(object sender, EventArgs e)
        {
            // Removes the row and reinserts it one place earlier, then reselects it. Move Up is
            // disabled on row 0, so index - 1 is never negative. Row order is the order
            // GenerateInteractionData writes, and it decides which OptionText and CheckBox names
            // each row takes.
            var index = listViewOptions.SelectedIndices[0];
            var temp = listViewOptions.SelectedItems[0];

            listViewOptions.Items.Remove(temp);
            listViewOptions.Items.Insert(index - 1, temp);

            listViewOptions.Items[index - 1].Selected = true;

            UpdateActionButtons();
        }

        private void buttonOptionMoveDown_Click(object sender, EventArgs e)
        {
            // Move Down is disabled on the last row, so index + 1 is always a valid insert
            // position after the removal.
            var index = listViewOptions.SelectedIndices[0];
            var temp = listViewOptions.SelectedItems[0];

            listViewOptions.Items.Remove(temp);
            listViewOptions.Items.Insert(index + 1, temp);

            listViewOptions.Items[index + 1].Selected = true;

            UpdateActionButtons();
        }

        #endregion

        #region Headings

        #region Number of headings

        private void numericUpDownHeadings_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDownHeadings.Value == 2)
            {
                // Remove Heading 3.
                headings.RemoveAt(2);

                // The count guards keep this handler repeatable. Load sets Value after
                // SetupHeadings has already matched the lists, so a second add or remove must not
                // happen. Heading 3 keeps its GUID in the list (the stored interaction's when
                // editing), so Cancel leaves it; GenerateInteractionData takes only the headings in
                // use, and the string is removed from the table only when the dialog is confirmed
                // with OK.
                if (interactionData.ColumnHeadingTextGuids.Count == 3)
                {
                    deletedStrings.Add(interactionData.ColumnHeadingTextGuids[2]);
                }

                textBoxHeading3.Enabled = false;

                if (comboBoxDetailHeading.SelectedIndex == 2)
                {
                    comboBoxDetailHeading.SelectedIndex = 1;
                }

                comboBoxDetailHeading.Items.RemoveAt(2);

                // Options that were correct for Heading 3 now point at Heading 2.
                foreach (var item in listViewOptions.Items)
                {
                    var subItem = (System.Windows.Forms.ListViewItem)item;
                    var optionItem = (OptionItem)subItem.Tag;

                    if (optionItem.CorrectHeadingIndex == 2)
                    {
                        optionItem.CorrectHeadingIndex = 1;
                    }
                }
            }
            else if (numericUpDownHeadings.Value == 3)
            {
                // A new heading string is created only once. Going from 3 to 2 and back keeps the
                // old "Heading 3" string, which is then no longer removed on OK.
                if (interactionData.ColumnHeadingTextGuids.Count == 2)
                {
                    // Add Heading 3.
                    interactionData.ColumnHeadingTextGuids.Add(sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, "Heading 3"));
                }

                deletedStrings.Remove(interactionData.ColumnHeadingTextGuids[2]);

                textBoxHeading3.Enabled = true;

                if (comboBoxDetailHeading.Items.Count == 2)
                {
                    comboBoxDetailHeading.Items.Add(textBoxHeading3.Text);
                }

                if (headings.Count == 2)
                {
                    headings.Add(textBoxHeading3);
                }
            }
        }

        #endregion

        /// <summary>
        /// Resets the three heading texts to their defaults and fills headings and the combo box
        /// for 2 or 3 columns; any count other than 3 sets up two. It appends to headings rather
        /// than clearing it, so it is called once, from Load, while the list is empty.
        /// </summary>
        private void SetupHeadings(int count)
        {
            // Each Text assignment raises that box's TextChanged handler, which updates the combo
            // box and list view and runs ValidateDialog.
            textBoxHeading1.Text = "Heading 1";
            textBoxHeading2.Text = "Heading 2";
            textBoxHeading3.Text = "Heading 3";

            // Set up correct heading combo box.
            headings.Add(textBoxHeading1);
            headings.Add(textBoxHeading2);

            comboBoxDetailHeading.Items.Clear();
            comboBoxDetailHeading.Items.Add(textBoxHeading1.Text);
            comboBoxDetailHeading.Items.Add(textBoxHeading2.Text);

            // Insert Heading
            if (count == 3)
            {
                headings.Add(textBoxHeading3);
                comboBoxDetailHeading.Items.Add(textBoxHeading3.Text);
            }

            // The third heading box is editable only when three columns are in use.
            textBoxHeading3.Enabled = count == 3;
        }

        #endregion

        #region Interaction options Add/Delete/Move Up/Move Down

        /// <summary>
        /// index is the zero-based correct heading. The row shows the OptionItem's Text and
        /// CorrectHeading, and the OptionItem stays on Tag, where every later handler reads it.
        /// </summary>
        private void AddOptionItem(Guid textGuid, string optionText, int index)
        {
            var optionItem = new OptionItem(textGuid, optionText, index, headings);

            var item = new[] {optionItem.Text, optionItem.CorrectHeading};

            var listViewItem = new System.Windows.Forms.ListViewItem(item);
            listViewItem.Tag = optionItem;

            listViewOptions.Items.Add(listViewItem);
        }

        /// <summary>
        /// MultiSelect is off, so the only cases are one selected row or none. Setting Text on a
        /// DropDownList combo box selects the entry with that text, which raises
        /// comboBoxDetailHeading_SelectedIndexChanged.
        /// </summary>
        private void UpdateOptionDetails()
        {
            if (listViewOptions.SelectedItems.Count == 1)
            {
                var item = listViewOptions.SelectedItems[0];

                var optionItem = ((OptionItem)item.Tag);

                textBoxDetailText.Enabled = true;
                textBoxDetailText.Text = optionItem.Text;

                comboBoxDetailHeading.Enabled = true;
                comboBoxDetailHeading.Text = optionItem.CorrectHeading;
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
        /// Example: with three rows and the last one selected, Add, Delete and Move Up are enabled
        /// and Move Down is not. With a single row, Delete, Move Up and Move Down are all disabled.
        /// </summary>
        private void UpdateActionButtons()
        {
            buttonOptionAdd.Enabled = (listViewOptions.Items.Count < optionsLimit);
            buttonOptionDelete.Enabled = (listViewOptions.SelectedIndices.Count != 0 && listViewOptions.Items.Count > 1);
            buttonOptionMoveUp.Enabled = (listViewOptions.SelectedIndices.Count != 0 && listViewOptions.SelectedIndices[0] != 0 && listViewOptions.Items.Count > 1);
            buttonOptionMoveDown.Enabled = (listViewOptions.SelectedIndices.Count != 0 && listViewOptions.SelectedIndices[0] != listViewOptions.Items.Count - 1 && listViewOptions.Items.Count > 1);
        }

        #endregion

        #region Validate Dialog

        /// <summary>
        /// Enables OK only when every enabled heading and every option text pass IsTextValid. Title
        /// and description are checked with allowBlank true, so neither can disable OK.
        /// </summary>
        private void ValidateDialog()
        {
            var valid = true;

            // Each check keeps valid false once any earlier check has failed.
            valid = IsTextValid(textBoxTitle.Text, true) ? valid : false;

            valid = IsTextValid(textBoxDescription.Text, true) ? valid : false;

            if (textBoxHeading1.Enabled)
            {
                valid = IsTextValid(textBoxHeading1.Text) ? valid : false;
            }

            if (textBoxHeading2.Enabled)
            {
                valid = IsTextValid(textBoxHeading2.Text) ? valid : false;
            }

            if (textBoxHeading3.Enabled)
            {
                valid = IsTextValid(textBoxHeading3.Text) ? valid : false;
            }

            foreach (var item in listViewOptions.Items)
            {
                var subItem = (System.Windows.Forms.ListViewItem)item;
                var optionItem = (OptionItem)subItem.Tag;
                valid = IsTextValid(optionItem.Text) ? valid : false;
            }

            buttonOK.Enabled = valid;
        }

        #endregion

        #region Heading name/Option fix ups

        /// <summary>
        /// Only rows whose correct heading is the edited column get the new cell text. Validation
        /// runs again because heading text counts toward it.
        /// </summary>
        private void UpdateListViewOnHeadingChange(int index, string text)
        {
            foreach (var item in listViewOptions.Items)
            {
                var subItem = (System.Windows.Forms.ListViewItem)item;
                var optionItem = (OptionItem)subItem.Tag;

                if (optionItem.CorrectHeadingIndex == index)
                {
                    subItem.SubItems[1].Text = text;
                }
            }

            ValidateDialog();
        }

        #endregion

        #region Generate Interaction Data

        /// <summary>
        /// Builds a new interaction from the dialog state instead of editing the current one in
        /// place, and reads the old ControlIDs and layout while doing so. Every part looks for its
        /// name in the old ControlIDs. If found, the same file data object is carried over, keeping
        /// any position or style set in the layout editor. If not, a default control is created.
        /// </summary>
        private void GenerateInteractionData()
        {
            OptionListInteractionData newInteractionData = new OptionListInteractionData();

            var controlIDs = interactionData.ControlIDs;

            // Map from UID to the old control. Reused controls are removed from it, and the
            // controls left over are later either kept as extra controls or dropped.
            // Dictionary.Add throws on a repeated UID, so UIDs in the layout must be distinct.
            var oldLayoutControlDict = new Dictionary<Guid, LayoutControlFileData>();
            foreach (var currLayoutControl in interactionData.LayoutData.LayoutControls)
            {
                oldLayoutControlDict.Add(currLayoutControl.UID, currLayoutControl);
            }

            var data = new LayoutFileData();

            // Generate updated heading data
            for (var headingNumber = 0; headingNumber < headings.Count; headingNumber++)
            {
                var heading = headings[headingNumber];
                // Heading GUIDs are taken by position, up to headings.Count. After a switch to two
                // headings the third GUID is not copied; that GUID is the one queued in
                // deletedStrings.
                newInteractionData.ColumnHeadingTextGuids.Add(interactionData.ColumnHeadingTextGuids[headingNumber]);

                sceneFile.LocalisedStringTable.SetLocaleString(newInteractionData.ColumnHeadingTextGuids[headingNumber], journeyFile.CurrentLocaleGuid, heading.Text);

                // Example: headingNumber 0 gives HeadingText1.
                var textControlName = string.Format("HeadingText{0}", headingNumber + 1);
                if (controlIDs.ContainsKey(textControlName))
                {
                    var controlID = controlIDs[textControlName];

                    // Indexing the old map requires every ID in ControlIDs to exist in the old
                    // layout.
                    data.LayoutControls.Add(oldLayoutControlDict[controlID]);

                    newInteractionData.ControlIDs.Add(textControlName, controlID);
                    oldLayoutControlDict.Remove(controlID);
                }
                else
                {
                    // Add heading control
                    AddHeadingToLayout(data, newInteractionData.ControlIDs, headingNumber + 1);
                }
            }

            // Generate updated data
            var optionNumber = 1;

            // The current index in the layout control list
            var index = 0;

            newInteractionData.Sets.Clear();

            foreach (System.Windows.Forms.ListViewItem item in listViewOptions.Items)
            {
                var optionItem = (OptionItem) item.Tag;

                sceneFile.LocalisedStringTable.SetLocaleString(optionItem.TextGuid, journeyFile.CurrentLocaleGuid, optionItem.Text);

                // The correct check box is counted across all options from zero. Example: with
                // three headings, the second row has index 3, and a correct heading of 1 gives 4,
                // which is the control named CheckBox5.
                var optionListSetData = new OptionListSetData(optionItem.TextGuid, index + optionItem.CorrectHeadingIndex, headings.Count);
                newInteractionData.Sets.Add(optionListSetData);

                // Names follow row position: after a move or delete, the row now in position n
                // takes OptionText n along with that name's old control.
                var optionTextControlName = "OptionText" + optionNumber;
                if (controlIDs.ContainsKey(optionTextControlName))
                {
                    var controlID = controlIDs[optionTextControlName];

                    data.LayoutControls.Add(oldLayoutControlDict[controlID]);

                    newInteractionData.ControlIDs.Add(optionTextControlName, controlID);
                    oldLayoutControlDict.Remove(controlID);
                }
                else
                {
                    // Add control
                    AddOptionTextToLayout(data, newInteractionData.ControlIDs, optionNumber);
                }

                for (var headingNumber = 1; headingNumber <= newInteractionData.ColumnHeadingTextGuids.Count; headingNumber++)
                {
                    // Example: optionNumber 2 with three headings and headingNumber 1 gives
                    // (2-1)*3+1 = 4, so CheckBox4.
                    var checkBoxNumber = (optionNumber - 1) * newInteractionData.ColumnHeadingTextGuids.Count + headingNumber;

                    var checkboxControlName = "CheckBox" + checkBoxNumber;
                    if (controlIDs.ContainsKey(checkboxControlName))
                    {
                        var controlID = controlIDs[checkboxControlName];

                        data.LayoutControls.Add(oldLayoutControlDict[controlID]);

                        newInteractionData.ControlIDs.Add(checkboxControlName, controlID);
                        oldLayoutControlDict.Remove(controlID);
                    }
                    else
                    {
                        // Add control
                        AddCheckBoxToLayout(data, newInteractionData.ControlIDs, checkBoxNumber);
                    }
                }

                optionNumber++;
                index += newInteractionData.ColumnHeadingTextGuids.Count;
            }

            // Set Interaction Name/Data.
            newInteractionData.TitleTextGuid = interactionData.TitleTextGuid;
            sceneFile.LocalisedStringTable.SetLocaleString(newInteractionData.TitleTextGuid, journeyFile.CurrentLocaleGuid, textBoxTitle.Text);

            newInteractionData.DescriptionTextGuid = interactionData.DescriptionTextGuid;
            sceneFile.LocalisedStringTable.SetLocaleString(newInteractionData.DescriptionTextGuid, journeyFile.CurrentLocaleGuid, textBoxDescription.Text);

            // A title control is carried over or created only when the title is not empty. When
            // the title is empty, the old title control is dropped, because its ID is in the old
            // ControlIDs. If a title is typed later, a new default title control is created.
            if (textBoxTitle.Text.Length > 0)
            {
                if (controlIDs.ContainsKey("Title"))
                {
                    var titleControlId = controlIDs["Title"];
                    data.LayoutControls.Add(oldLayoutControlDict[titleControlId]);
                    newInteractionData.ControlIDs.Add("Title", titleControlId);
                    oldLayoutControlDict.Remove(titleControlId);
                }
                else
                {
                    // Add control
                    AddDefaultTitleToLayout(data, newInteractionData.ControlIDs);
                }
            }

            if (textBoxDescription.Text.Length > 0)
            {
                if (controlIDs.ContainsKey("Description"))
                {
                    var descriptionControlID = controlIDs["Description"];
                    data.LayoutControls.Add(oldLayoutControlDict[descriptionControlID]);
                    newInteractionData.ControlIDs.Add("Description", descriptionControlID);
                    oldLayoutControlDict.Remove(descriptionControlID);
                }
                else
                {
                    AddDefaultDescriptionToLayout(data, newInteractionData.ControlIDs);
                }
            }

            // The background and confirm button are kept or recreated whatever the texts are.
            if (controlIDs.ContainsKey("Background"))
            {
                var backgroundControlID = controlIDs["Background"];
                data.LayoutControls.Add(oldLayoutControlDict[backgroundControlID]);
                newInteractionData.ControlIDs.Add("Background", backgroundControlID);
                oldLayoutControlDict.Remove(backgroundControlID);
            }
            else
            {
                AddDefaultBackgroundToLayout(data, newInteractionData.ControlIDs);
            }

            if (controlIDs.ContainsKey("ConfirmButton"))
            {
                var confirmButtonId = controlIDs["ConfirmButton"];
                data.LayoutControls.Add(oldLayoutControlDict[confirmButtonId]);
                newInteractionData.ControlIDs.Add("ConfirmButton", confirmButtonId);
                oldLayoutControlDict.Remove(confirmButtonId);
            }
            else
            {
                AddConfirmButtonToLayout(data, newInteractionData.ControlIDs);
            }

            // Keep any additional controls that are not part of the interaction.
            foreach (var oldLayoutControl in oldLayoutControlDict)
            {
                // Keeps only controls whose IDs never appeared in the old ControlIDs, that is,
                // controls outside the interaction's named set. Named controls that were not
                // reused, such as an OptionText beyond the row count or HeadingText3 after a
                // switch to two headings, are dropped here.
                if (!controlIDs.ContainsValue(oldLayoutControl.Key))
                {
                    data.LayoutControls.Add(oldLayoutControl.Value);
                }
            }

            // Keep the original ordering of existing controls, new controls go last.
            var orderedLayoutControls = new List<LayoutControlFileData>();
            // The first pass keeps surviving old controls in their old order. The second pass
            // appends newly created controls in creation order. IndexOf and Contains find the
            // reused controls because they are the same objects taken from the old list.
            foreach (var oldLayoutControl in interactionData.LayoutData.LayoutControls)
            {
                var controlIndex = data.LayoutControls.IndexOf(oldLayoutControl);
                if (controlIndex >= 0)
                {
                    orderedLayoutControls.Add(data.LayoutControls[controlIndex]);
                }
            }

            foreach (var layoutControl in data.LayoutControls)
            {
                if (!interactionData.LayoutData.LayoutControls.Contains(layoutControl) && !orderedLayoutControls.Contains(layoutControl))
                {
                    orderedLayoutControls.Add(layoutControl);
                }
            }

            data.LayoutControls = orderedLayoutControls;

            newInteractionData.LayoutData = data;

            // From here on, ControlIDs and LayoutData are read from this new object, and the
            // InteractionData property returns it.
            interactionData = newInteractionData;
        }

        #endregion

        #region Event Handlers

        private void textBoxTitle_TextChanged(object sender, EventArgs e)
        {
            ValidateDialog();
        }

        #endregion

        #region Layout Handlers

        private void buttonEditLayout_Click(object sender, EventArgs e)
        {
            // Regenerating first gives the layout editor controls that match the current headings
            // and options.
            GenerateInteractionData();

            var layoutEditor = new LayoutEditorForm(InteractionName, interactionData.LayoutData, LayoutEditorForm.UserControls.OptionList);

            // Only an OK result from the editor counts as a layout change for the Cancel prompt.
            if (layoutEditor.ShowDialog() == DialogResult.OK)
            {
                this.layoutChanged = true;
            }
        }

        private void buttonGenerateLayout_Click(object sender, EventArgs e)
        {
            // Regeneration runs before the question is asked, so the interaction data and string
            // table are already updated when the user answers No.
            GenerateInteractionData();

            var result = MessageBox.Show("This will replace your current layout, Do you want to continue?", "Continue?", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                AutoGenerateOptionListLayout(interactionData.LayoutData, interactionData.ControlIDs);
                this.layoutChanged = true;
            }
        }

        /// <summary>
        /// Positions the named controls: the title and description at the top, a row of headings,
        /// then one option text per row with its check boxes centred under the headings, and the
        /// confirm button centred below. The background is then sized around them, and the whole
        /// group is centred on a 1024 by 768 area. Controls not named in controlIDs keep their file
        /// data unchanged. It expects every ID in controlIDs to exist in layoutData, including
        /// Background and ConfirmButton entries.
        /// </summary>
        public static void AutoGenerateOptionListLayout(LayoutFileData layoutData, Dictionary<string, Guid> controlIDs)
        {
            var headingControls = new Dictionary<string, LayoutControl>();
            var checkBoxControls = new Dictionary<string, LayoutControl>();
            var optionControls = new Dictionary<string, LayoutControl>();
            var descriptionTitleControls = new Dictionary<string, LayoutControl>();
            LayoutControl confirmButtonControl = null;
            LayoutControl backgroundControl = null;

            var fileDataControls = new Dictionary<Guid, LayoutControlFileData>();

            foreach (var fileDataControl in layoutData.LayoutControls)
            {
                fileDataControls.Add(fileDataControl.UID, fileDataControl);
            }

            foreach (var controlName in controlIDs)
            {
                // Throws KeyNotFoundException if a named ID has no control in the layout. Removing
                // each named entry leaves only the unnamed controls in fileDataControls.
                var fileData = fileDataControls[controlName.Value];

                fileDataControls.Remove(controlName.Value);

                // Names are matched by prefix, so HeadingText1 to HeadingText3 all fall into this
                // group.
                if (controlName.Key.StartsWith("Heading"))
                {
                    LayoutControl textBoxControl = CreateTextBoxFromFileData((LayoutTextBoxFileData)fileData);
                    headingControls.Add(controlName.Key, textBoxControl);
                }
                else if (controlName.Key.StartsWith("CheckBox"))
                {
                    LayoutControl checkBoxControl = CreateCheckBoxFromFileData((LayoutCheckBoxFileData)fileData);
                    checkBoxControls.Add(controlName.Key, checkBoxControl);
                }
                else if (controlName.Key.StartsWith("OptionText"))
                {
                    LayoutControl textBoxControl = CreateTextBoxFromFileData((LayoutTextBoxFileData)fileData);
                    optionControls.Add(controlName.Key, textBoxControl);
                }
                else if (controlName.Key.StartsWith("Title") ||
                         controlName.Key.StartsWith("Description"))
                {
                    LayoutControl textBoxControl = CreateTextBoxFromFileData((LayoutTextBoxFileData)fileData);
                    descriptionTitleControls.Add(controlName.Key, textBoxControl);
                }
                else if (controlName.Key.StartsWith("ConfirmButton"))
                {
                    confirmButtonControl = CreateButtonFromFileData((LayoutButtonFileData)fileData);
                }
                else if (controlName.Key.StartsWith("Background"))
                {
                    backgroundControl = CreateImageFromFileData((LayoutImageFileData)fileData);
                }
            }

            // Calc layout
            var x = 0;
            // Positions are first computed relative to the background's top-left corner, then
            // everything is shifted once the background's place is known.
            var y = 0;
            var width = 0;
            var height = 0;

            var verticalOffset = optionListVerticalGap;

            // Example: the title goes to (20, 20) with height 30, and the offset becomes 20+30+20
            // = 70.
            if (descriptionTitleControls.ContainsKey("Title"))
            {
                var titleControl = descriptionTitleControls["Title"];
                x = optionListHorizontalGap;
                y = verticalOffset;
                width = titleControl.Bounds.Width;
                height = optionListTextEntityHeight;

                titleControl.Bounds = new Rectangle(x, y, width, height);

                verticalOffset += optionListTextEntityHeight + optionListVerticalGap;
            }

            // Example: the description goes to y 70 with height 90, and the offset becomes
            // 70+90+20 = 180. Without a title or description, the headings start higher.
            if (descriptionTitleControls.ContainsKey("Description"))
            {
                var descriptionControl = descriptionTitleControls["Description"];
                x = optionListHorizontalGap;
                y = verticalOffset;
                width = descriptionControl.Bounds.Width;
                height = optionListDescriptionHeight;

                descriptionControl.Bounds = new Rectangle(x, y, width, height);
                verticalOffset += optionListDescriptionHeight + optionListVerticalGap;
            }

            for (var i = 1; i <= headingControls.Count; i++)
            {
                var controlName = "HeadingText";
                controlName += i;

                // Names are rebuilt from 1 to the count, so HeadingText1 up to HeadingText n must
                // all be present.
                var headingControl = headingControls[controlName];

                width = optionListHeadingTextWidth;
                height = optionListTextEntityHeight;

                // Example: i=1 gives x 340, i=2 gives 510, i=3 gives 680, all at y 180 when both
                // title and description are present.
                x = optionListHorizontalGap * 2 + optionListOptionTextWidth + (optionListHeadingTextWidth + optionListHorizontalGap) * (i - 1);
                y = verticalOffset;

                headingControl.Bounds = new Rectangle(x, y, width, height);
            }

            // Uses x and width left over from the last heading. With two headings this is
            // 510+150+20 = 680; with three it is 850. This value becomes the background width.
            var headingWidthAndOffset = x + width + optionListHorizontalGap;

            // Option rows start below the heading row: 180+30+20 = 230.
            verticalOffset += optionListTextEntityHeight + optionListVerticalGap;

            for (var i = 1; i <= optionControls.Count; i++)
            {
                var controlName = "OptionText";
                controlName += i;

                var optionTextControl = optionControls[controlName];

                width = optionListOptionTextWidth;
                height = optionListTextEntityHeight;

                x = optionListHorizontalGap;
                y = verticalOffset;

                optionTextControl.Bounds = new Rectangle(x, y, width, height);

                // Each row sits 50 lower than the one before: 230, 280, 330 and so on.
                verticalOffset += optionListTextEntityHeight + optionListVerticalGap;
            }

            for (var i = 1; i <= checkBoxControls.Count; i++)
            {
                var controlName = "CheckBox";
                controlName += i;

                var checkBoxControl = checkBoxControls[controlName];

                width = optionListCheckBoxWidth;
                height = optionListCheckBoxHeight;

                // Despite its name, headingNumber here is the option row, ceil(i / heading count),
                // and calcHeadingNumberIndex is the column. Example: with two headings, i=3 gives
                // row 2 and column 1, so x = 340+75-15 = 400 and y is OptionText2's y.
                var headingNumber = (int)Math.Ceiling(((float)i / (float)headingControls.Count));
                var calcHeadingNumberIndex = i - headingControls.Count * (headingNumber - 1);
                var headingControl = headingControls["HeadingText" + calcHeadingNumberIndex];

                x = (headingControl.X + (headingControl.Width / 2) - (width / 2));
                y = optionControls["OptionText" + headingNumber].Y;

                checkBoxControl.Bounds = new Rectangle(x, y, width, height);
            }

            width = optionListConfirmButtonWidth;
            height = optionListConfirmButtonHeight;

            // Centres the button across the heading width: 680/2 - 64/2 = 308. With one option it
            // sits at y 280, below the last row.
            x = (headingWidthAndOffset / 2) - (width / 2);
            y = verticalOffset;

            confirmButtonControl.Bounds = new Rectangle(x, y, width, height);
            // Example: the offset becomes 280+64+20 = 364, which becomes the background height.
            verticalOffset += height + optionListVerticalGap;

            width = headingWidthAndOffset;
            height = verticalOffset;

            // Centres the background in a 1024 by 768 area with integer division: (1024-680)/2 =
            // 172 and (768-364)/2 = 202. This x and y are then added to every other positioned
            // control.
            x = (1024 - width) / 2;
            y = (768 - height) / 2;

            backgroundControl.Bounds = new Rectangle(x, y, width, height);

            // The list is rebuilt with the background first, then the unnamed controls as they
            // were, then the positioned controls group by group.
            layoutData.LayoutControls.Clear();

            layoutData.LayoutControls.Add(backgroundControl.GetFileData());

            foreach (var control in fileDataControls)
            {
                layoutData.LayoutControls.Add(control.Value);
            }

            foreach (var headingControl in descriptionTitleControls)
            {
                var control = headingControl.Value;
                // Title and description are shifted and stretched to the heading width less two
                // gaps: 680 - 40 = 640.
                control.Bounds = new Rectangle(control.X + x, control.Y + y, headingWidthAndOffset - (2 * optionListHorizontalGap), control.Height);
                layoutData.LayoutControls.Add(control.GetFileData());
            }

            foreach (var headingControl in headingControls)
            {
                var control = headingControl.Value;
                // Headings, option texts, check boxes and the confirm button are shifted by the
                // background's origin while keeping their sizes.
                control.Bounds = new Rectangle(control.X + x, control.Y + y, control.Width, control.Height);
                layoutData.LayoutControls.Add(control.GetFileData());
            }

            foreach (var optionTextControl in optionControls)
            {
                var control = optionTextControl.Value;
                control.Bounds = new Rectangle(control.X + x, control.Y + y, control.Width, control.Height);
                layoutData.LayoutControls.Add(control.GetFileData());
            }

            foreach (var checkBoxControl in checkBoxControls)
            {
                var control = checkBoxControl.Value;
                control.Bounds = new Rectangle(control.X + x, control.Y + y, control.Width, control.Height);
                layoutData.LayoutControls.Add(control.GetFileData());
            }

            {
                var control = confirmButtonControl;
                control.Bounds = new Rectangle(control.X + x, control.Y + y, control.Width, control.Height);
                layoutData.LayoutControls.Add(control.GetFileData());
            }
        }

        #endregion

        #region Validation Handlers
        
        private bool IsTextValid(string text)
        {
            return IsTextValid(text, false);
        }

        /// <summary>
        /// Returns false only when allowBlank is false and the text contains no letter or digit;
        /// spaces and punctuation do not count. Examples: "   " and "-?" fail, " a" passes, and an
        /// empty string fails unless allowBlank is true.
        /// </summary>
        private bool IsTextValid(string text, bool allowBlank)
        {
            var onlySpaces = true;
            var stripped = text;
            var i = 0;
            // The scan stops at the first letter or digit, since one is enough to pass.
            for (; i < stripped.Length;)
            {
                var next = stripped[i];
                if (next != ' ')
                {
                    if (char.IsLetterOrDigit(next))
                    {
                        onlySpaces = false;
                        break;
                    }
                }
                i++;
            }
            if (onlySpaces && !allowBlank)
            {
                return false;
            }
            return true;
        }

        #endregion
        #region Control creation

        private static LayoutControl CreateButtonFromFileData(LayoutButtonFileData buttonFileData)
        {
            LayoutButton button;

            button = new LayoutButton(buttonFileData.UID, buttonFileData.Name, buttonFileData.Mandatory);
            // Prepends StartupPath to the stored image paths by plain string concatenation, so no
            // separator is inserted between them.
            button.ImagePathName = Application.StartupPath + buttonFileData.ImagePathName;
            button.HighlightedImagePathName = Application.StartupPath + buttonFileData.HighlightImagePathName;
            button.Bounds = buttonFileData.Bounds;

            return button;
        }

        private static LayoutControl CreateCheckBoxFromFileData(LayoutCheckBoxFileData checkBoxFileData)
        {
            LayoutCheckBox checkBox;

            checkBox = new LayoutCheckBox(checkBoxFileData.UID, checkBoxFileData.Name, checkBoxFileData.Mandatory);
            checkBox.CheckedImagePathName = Application.StartupPath + checkBoxFileData.CheckedImagePathName;
            checkBox.ImagePathName = Application.StartupPath + checkBoxFileData.ImagePathName;
            checkBox.Bounds = checkBoxFileData.Bounds;

            return checkBox;
        }

        private static LayoutControl CreateImageFromFileData(LayoutImageFileData imageFileData)
        {
            var imageControl = new LayoutImage(imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);

            // An empty stored path stays empty instead of becoming StartupPath alone.
            if (imageFileData.ImagePathName == "")
            {
                imageControl.ImagePathName = "";
            }
            else
            {
                imageControl.ImagePathName = Application.StartupPath + imageFileData.ImagePathName;
            }

            imageControl.Bounds = imageFileData.Bounds;

            return imageControl;
        }

        private static LayoutControl CreateTextBoxFromFileData(LayoutTextBoxFileData textBoxFileData)
        {
            LayoutTextBox textBox;

            // Copies the name, display name, font, colour, shadow and bounds, so the auto layout
            // can change the bounds and then turn the control back into file data with
            // GetFileData.
            textBox = new LayoutTextBox(textBoxFileData.UID, textBoxFileData.Name, textBoxFileData.Mandatory, textBoxFileData.DisplayName);
            textBox.Font = textBoxFileData.Font;
            textBox.Color = textBoxFileData.Color;
            textBox.Shadow = textBoxFileData.Shadow;
            textBox.Bounds = textBoxFileData.Bounds;

            return textBox;
        }

        #endregion

        #endregion

        #region Properties

        public string InteractionName
        {
            get { return interactionName; }
        }

        /// <summary>
        /// Returns null before Load has run. After OK it holds the object rebuilt by
        /// GenerateInteractionData.
        /// </summary>
        public OptionListInteractionData InteractionData
        {
            get { return interactionData; }
        }

        #endregion

        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            ValidateDialog();
        }
    }
}
