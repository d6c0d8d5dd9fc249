/*
 * Flattens a journey's localisable text into CSV rows for translation export, and keeps the locale
 * list view in step with the form's locale dictionary. AddJourneyRows and AddSceneRows each append
 * a title row, then a header row, then one data row per string. Each data row holds the string's
 * Guid, a readable context label, a validation code and one cell per locale. AddSceneRows walks
 * the scene's player, interactions, objects, billboards, NPCs and characters, and
 * AddInteractionToCSV dispatches each interaction to a per-type writer. Every header and data row
 * enumerates the same locales collection, which is what keeps the locale columns aligned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dratavex.Theme;
using Dratavex.IO;
using Dratavex.Utils;
using CSVRow = Dratavex.Utils.CSVParser.CSVRow;
using System.Drawing;

namespace JalleNix
{
    public partial class JourneyPropertiesForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Rebuilds the locale list from the locales collection, one single-column item per locale
        /// showing its LocaleName, and keeps whatever the user had selected.
        /// </summary>
        private void PopulateLocaleListView()
        {
            // The selection has to be read before Items.Clear runs, because clearing the list
            // discards the selected items. With no selection this holds Guid.Empty.
            Guid selectedGuid = GetSelectedGuid();

            listViewLocales.Items.Clear();

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                string[] subItems = new string[1];

                subItems[0] = currentLocaleInfo.Value.LocaleName;

                ListViewItem currentLocaleItem = new ListViewItem(subItems);

                // The locale's key is stored on the item so that GetSelectedGuid can map a list
                // item back to its entry in locales without matching display text.
                currentLocaleItem.Tag = currentLocaleInfo.Key;

                // The item for the locale held in currentLocaleGuid is drawn with
                // currentLocaleFont so it stands out from the others.
                if(currentLocaleInfo.Key == currentLocaleGuid)
                {
                    currentLocaleItem.Font = currentLocaleFont;
                }

                // Restores the previous selection by key rather than by position, so it survives
                // any reordering of locales. If the selected locale has been removed, no item
                // matches and the list is left with nothing selected.
                if(selectedGuid == currentLocaleInfo.Key)
                    currentLocaleItem.Selected = true;

                listViewLocales.Items.Add(currentLocaleItem);
            }

            // Runs after the list is fully rebuilt and the selection restored, so the validation
            // sees the final state of the list.
            ValidateLocaleTab();
        }

        /// <summary>
        /// Returns the key of the first selected locale item, or Guid.Empty when nothing is
        /// selected. Callers can therefore test against Guid.Empty rather than checking the
        /// selection themselves.
        /// </summary>
        private Guid GetSelectedGuid()
        {
            if(listViewLocales.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = listViewLocales.SelectedItems[0];

                // The cast relies on each item's Tag being the Guid that PopulateLocaleListView
                // assigned.
                return (Guid)selectedItem.Tag;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Returns the LocaleInfo for the selected list item. A selection must exist before this is
        /// called, because indexing SelectedItems[0] on an empty selection throws.
        /// </summary>
        private LocaleInfo GetSelectedLocale()
        {
            ListViewItem selectedItem = listViewLocales.SelectedItems[0];

            Guid selectedGuid = GetSelectedGuid();

            // Looks the locale up by the key taken from the item's Tag, so the result is the
            // stored entry itself and not a copy built from the list text.
            return locales[selectedGuid];
        }

        /// <summary>
        /// Appends four rows for the journey-level strings: a title row, a header row, then one row
        /// each for the collect text and the leave text. With two locales, each of the last three
        /// rows has five cells.
        /// </summary>
        private void AddJourneyRows(List<CSVRow> rows)
        {
            // Add title for journey strings
            CSVRow row = new CSVRow();
            // The title row has a single cell that begins with "//", which marks where a section
            // starts in the exported sheet.
            row.RowData.Add("// Journey");
            rows.Add(row);

            // Add headers
            row = new CSVRow();
            // The first header cell is left blank because journey strings have no Guid of their
            // own. Scene headers put "Guid" in this position instead.
            row.RowData.Add("");
            row.RowData.Add("Context");
            row.RowData.Add("Validation");
            // Adds one column per locale in the locales enumeration order. Each data row below
            // adds its values in that same order, so the header names line up with the values only
            // while locales is not changed during the export.
            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                row.RowData.Add(currentLocaleInfo.Value.LocaleName);
            }
            rows.Add(row);

            // Collect text
            row = new CSVRow();
            row.RowData.Add("");
            row.RowData.Add("Collect Text");
            // Builds the code with all six flags false. Most rows in this export use this same
            // call.
            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                // Journey texts come straight from each LocaleInfo and not from a localised string
                // table, so every locale supplies its own value directly.
                row.RowData.Add(currentLocaleInfo.Value.CollectText);
            }
            rows.Add(row);

            // Leave text
            row = new CSVRow();
            row.RowData.Add("");
            row.RowData.Add("Leave Text");
            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));
            
            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                row.RowData.Add(currentLocaleInfo.Value.LeaveText);
            }
            rows.Add(row);
        }
        
        /// <summary>
        /// Appends one scene's block of rows: a title row carrying the scene name and Guid, a
        /// header row, the player name row, then rows for interactions, objects, billboards, NPCs
        /// and characters, in that order.
        /// </summary>
        private void AddSceneRows(List<CSVRow> rows, SceneFile sceneFile)
        {
            // Add title for scene strings
            CSVRow row = new CSVRow();
            // The scene title goes in the first cell and the scene's Guid in the second, so the
            // section marker also identifies which scene the following rows belong to.
            row.RowData.Add(string.Format("// {0}", sceneFile.Name));
            row.RowData.Add(sceneFile.SceneGuid.ToString());
            rows.Add(row);
            
            // Add headers
            row = new CSVRow();
            // The header has the same column layout as the journey header, but names the first
            // column "Guid" because every scene row carries a string Guid.
            row.RowData.Add("Guid");
            row.RowData.Add("Context");
            row.RowData.Add("Validation");
            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                row.RowData.Add(currentLocaleInfo.Value.LocaleName);
            }
            rows.Add(row);
            
            // Player Name Guid
            row = new CSVRow();
            // A scene has a single player name string, and its Guid leads the row like every other
            // scene string.
            row.RowData.Add(sceneFile.PlayerCharacterData.PlayerNameStringGuid.ToString());
            row.RowData.Add("Player Name");
            // Unlike the other rows in this file, the first two validation flags are true here, so
            // the player name is given its own validation code.
            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(true, true, false, false, false, false)));
            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                // Each locale's cell is fetched from the scene's LocalisedStringTable by the
                // string Guid and the locale key, in the same order as the header's locale
                // columns.
                row.RowData.Add(sceneFile.LocalisedStringTable.GetLocaleString(sceneFile.PlayerCharacterData.PlayerNameStringGuid,
                    currentLocaleInfo.Key));
            }
            rows.Add(row);

            // Interaction name guids
            foreach(KeyValuePair<string, InteractionData> interactionData in sceneFile.InteractionData)
            {
                // Interactions come before objects, billboards, NPCs and characters. Within each
                // group, rows follow the enumeration order of the matching scene collection.
                AddInteractionToCSV(sceneFile, rows, interactionData.Key, interactionData.Value);
            }

            // Object name guids
            foreach(KeyValuePair<string, ObjectData> objectData in sceneFile.ObjectData)
            {
                AddObjectToCSV(objectData.Value, objectData.Key, rows, sceneFile);
            }

            // Billboard name guids
            foreach(KeyValuePair<string, BillboardData> billboardData in sceneFile.BillboardData)
            {
                AddBillboardToCSV(billboardData.Value, billboardData.Key, rows, sceneFile);
            }

            // NPC name guids
            foreach(KeyValuePair<string, NPCData> npcData in sceneFile.NPCData)
            {
                AddCharacterToCSV(npcData.Value, npcData.Key, rows, sceneFile);
            }

            // SelrovelCharacter name guids
            foreach(KeyValuePair<string, SelrovelCharacterData> characterData in sceneFile.SelrovelCharacterData)
            {
                AddSelrovelCharacterToCSV(characterData.Value, characterData.Key, rows, sceneFile);
            }
        }

        /// <summary>
        /// Picks a per-type writer with a chain of type tests, and only the first matching test
        /// runs. An interaction whose type matches none of the listed types adds no rows.
        /// </summary>
        private void AddInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, InteractionData interactionData)
        {
            if(interactionData is BranchInteractionData)
                AddBranchInteractionToCSV(sceneFile, rows, interactionName, (BranchInteractionData)interactionData);
            else if(interactionData is CheckListInteractionData)
                AddCheckListInteractionToCSV(sceneFile, rows, interactionName, (CheckListInteractionData)interactionData);
            else if(interactionData is CommunicationInteractionData)
                AddCommunicationInteractionToCSV(sceneFile, rows, interactionName, (CommunicationInteractionData)interactionData);
            else if(interactionData is ConversationInteractionData)
                AddConversationInteractionToCSV(sceneFile, rows, interactionName, (ConversationInteractionData)interactionData);
            else if(interactionData is CustomInteractionData)
                AddCustomInteractionToCSV(sceneFile, rows, interactionName, (CustomInteractionData)interactionData);
            else if(interactionData is FreeformBranchInteractionData)
                AddFreeformBranchInteractionToCSV(sceneFile, rows, interactionName, (FreeformBranchInteractionData)interactionData);
            else if(interactionData is LabelInteractionData)
                AddLabelInteractionToCSV(sceneFile, rows, interactionName, (LabelInteractionData)interactionData);
            else if(interactionData is MCQInteractionData)
                AddMCQInteractionToCSV(sceneFile, rows, interactionName, (MCQInteractionData)interactionData);
            else if(interactionData is OptionListInteractionData)
                AddOptionListInteractionToCSV(sceneFile, rows, interactionName, (OptionListInteractionData)interactionData);
        }

        /// <summary>
        /// Writes one row per branch item. Each row's context is the interaction name followed by
        /// the item's Identifier, for example "Intro Left" for an interaction named Intro and an
        /// item identified as Left.
        /// </summary>
        private void AddBranchInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, BranchInteractionData interactionData)
        {
            foreach(BranchInteractionItemData itemData in interactionData.ItemData)
            {
                CSVRow row = new CSVRow();
                row.RowData.Add(itemData.TextGuid.ToString());
                // Branch items are labelled by their own Identifier rather than by a running
                // count, so the label does not change if the items are reordered.
                row.RowData.Add(string.Format("{0} {1}", interactionName, itemData.Identifier));

                row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

                foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                {
                    string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(itemData.TextGuid, currentLocaleInfo.Key);
                    row.RowData.Add(localisedString);
                }

                rows.Add(row);
            }
        }

        /// <summary>
        /// Writes fixed rows for the title, the description and the heading, in that order,
        /// followed by one row per checklist item. A checklist with two items therefore produces
        /// five rows.
        /// </summary>
        private void AddCheckListInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, CheckListInteractionData interactionData)
        {
            // Title
            CSVRow row = new CSVRow();
            row.RowData.Add(interactionData.TitleTextGuid.ToString());
            row.RowData.Add(string.Format("{0} Title", interactionName));
            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.TitleTextGuid,
                    currentLocaleInfo.Key);
                row.RowData.Add(localisedString);
            }

            rows.Add(row);

            // Description
            row = new CSVRow();
            row.RowData.Add(interactionData.DescriptionTextGuid.ToString());
            row.RowData.Add(string.Format("{0} Description", interactionName));
            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.DescriptionTextGuid,
                    currentLocaleInfo.Key);
                row.RowData.Add(localisedString);
            }

            rows.Add(row);

            // Heading
            row = new CSVRow();
            row.RowData.Add(interactionData.HeadingTextGuid.ToString());
            row.RowData.Add(string.Format("{0} Heading", interactionName));
            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.HeadingTextGuid,
                    currentLocaleInfo.Key);
                row.RowData.Add(localisedString);
            }

            rows.Add(row);

            // Items
            int index = 0;
            // index starts at 0 and is pre-incremented in the label, so items are numbered from 1.
            // Two items become "X Item 1" and "X Item 2".
            foreach(CheckListItemData itemData in interactionData.ItemData)
            {
                row = new CSVRow();
                row.RowData.Add(itemData.TextGuid.ToString());
                row.RowData.Add(string.Format("{0} Item {1}", interactionName, ++index));
                row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

                
                foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                {
                    string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(itemData.TextGuid,
                        currentLocaleInfo.Key);
                    row.RowData.Add(localisedString);
                }

                rows.Add(row);
            }
        }

        /// <summary>
        /// Writes one row per communication page, labelled "&lt;interaction&gt; Page n". Pages are
        /// numbered from 1 in the order the Pages collection enumerates them.
        /// </summary>
        private void AddCommunicationInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, CommunicationInteractionData interactionData)
        {
            int pageNumber = 0;
            foreach(CommunicationPageData pageData in interactionData.Pages)
            {
                CSVRow row = new CSVRow();
                row.RowData.Add(pageData.TextGuid.ToString());
                // The pre-increment makes the first page "Page 1", so the label follows the page's
                // position in the collection and not anything stored on the page.
                row.RowData.Add(string.Format("{0} Page {1}", interactionName, ++pageNumber));

                row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

                foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                {
                    string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(pageData.TextGuid, currentLocaleInfo.Key);
                    row.RowData.Add(localisedString);
                }

                rows.Add(row);
            }
        }

        /// <summary>
        /// Follows the same pattern as the communication writer: one row per conversation page,
        /// labelled with a page number counted from 1.
        /// </summary>
        private void AddConversationInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, ConversationInteractionData interactionData)
        {
            int pageNumber = 0;
            foreach(ConversationPageData pageData in interactionData.Pages)
            {
                CSVRow row = new CSVRow();
                row.RowData.Add(pageData.TextGuid.ToString());
                row.RowData.Add(string.Format("{0} Page {1}", interactionName, ++pageNumber));

                row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

                foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                {
                    string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(pageData.TextGuid, currentLocaleInfo.Key);
                    row.RowData.Add(localisedString);
                }

                rows.Add(row);
            }
        }

        /// <summary>
        /// Exports only the localised text boxes in the interaction's layout. Every other control
        /// type is skipped, so a layout without text boxes adds no rows.
        /// </summary>
        private void AddCustomInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, CustomInteractionData interactionData)
        {
            foreach(LayoutControlFileData controlData in interactionData.LayoutData.LayoutControls)
            {
                // The type test comes before the cast, so controls that are not localised text
                // boxes never reach the cast.
                if(controlData is LayoutLocalisedTextBoxFileData)
                {
                    CSVRow row = new CSVRow();
                    LayoutLocalisedTextBoxFileData textBoxData = (LayoutLocalisedTextBoxFileData)controlData;

                    row.RowData.Add(textBoxData.TextGuid.ToString());
                    // The context joins the interaction name, the control's Name and "Text". For
                    // an interaction named Intro with a control named Body this gives "Intro Body
                    // Text".
                    row.RowData.Add(string.Format("{0} {1} Text", interactionName, textBoxData.Name));

                    row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

                    foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                    {
                        string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(textBoxData.TextGuid,
                            currentLocaleInfo.Key);
                        row.RowData.Add(localisedString);
                    }

                    rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Handles free-form branch layouts exactly as custom layouts are handled: one row for each
        /// localised text box control, and no rows for other controls.
        /// </summary>
        private void AddFreeformBranchInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, FreeformBranchInteractionData interactionData)
        {
            foreach(LayoutControlFileData controlData in interactionData.LayoutData.LayoutControls)
            {
                if(controlData is LayoutLocalisedTextBoxFileData)
                {
                    CSVRow row = new CSVRow();
                    LayoutLocalisedTextBoxFileData textBoxData = (LayoutLocalisedTextBoxFileData)controlData;

                    row.RowData.Add(textBoxData.TextGuid.ToString());
                    row.RowData.Add(string.Format("{0} {1} Text", interactionName, textBoxData.Name));

                    row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

                    foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                    {
                        string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(textBoxData.TextGuid,
                            currentLocaleInfo.Key);
                        row.RowData.Add(localisedString);
                    }

                    rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Label interactions export their layout text boxes using the same rules as custom and
        /// free-form branch layouts.
        /// </summary>
        private void AddLabelInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, LabelInteractionData interactionData)
        {
            foreach(LayoutControlFileData controlData in interactionData.LayoutData.LayoutControls)
            {
                if(controlData is LayoutLocalisedTextBoxFileData)
                {
                    CSVRow row = new CSVRow();
                    LayoutLocalisedTextBoxFileData textBoxData = (LayoutLocalisedTextBoxFileData)controlData;

                    row.RowData.Add(textBoxData.TextGuid.ToString());
                    row.RowData.Add(string.Format("{0} {1} Text", interactionName, textBoxData.Name));

                    row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

                    foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                    {
                        string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(textBoxData.TextGuid,
                            currentLocaleInfo.Key);
                        row.RowData.Add(localisedString);
                    }

                    rows.Add(row);
                }
            }
        }

        /// <summary>
        /// For each question, writes one row for the question text and then one row for each of its
        /// answers. A question with three answers produces four rows.
        /// </summary>
        private void AddMCQInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, MCQInteractionData interactionData)
        {
            // The question counter lives outside the loop so that the answer labels inside it can
            // refer to the question number of the current pass.
            int currentQuestionIndex = 0;

            foreach(MCQQuestionPageData mcqQuestion in interactionData.Questions)
            {
                CSVRow row = new CSVRow();
                row.RowData.Add(mcqQuestion.QuestionTextGuid.ToString());
                // The question counter is pre-incremented, so the first question is labelled
                // "Question 1", and the answer rows below reuse that same number.
                row.RowData.Add(string.Format("{0} Question {1}", interactionName, ++currentQuestionIndex));

                // Uses the literal code 31 instead of a GetValidationCode call. Every question row
                // and answer row here carries this same code.
                row.RowData.Add(GetCSVValidationString(31));

                foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                {
                    string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(mcqQuestion.QuestionTextGuid,
                        currentLocaleInfo.Key);
                    row.RowData.Add(localisedString);
                }

                rows.Add(row);

                // Answers are counted from 1, and that count is what decides the label given to
                // each answer row.
                int currentAnswerIndex = 1;
                foreach(Guid answerTextGuid in mcqQuestion.AnswerTextGuids)
                {
                    row = new CSVRow();
                    row.RowData.Add(answerTextGuid.ToString());

                    // First answer is always the correct answer
                    if(currentAnswerIndex == 1)
                    {
                        // Answer 1 is labelled "Correct answer", which follows the rule stated
                        // above that the first answer is the correct one.
                        row.RowData.Add(string.Format("{0} Question {1} Correct answer", interactionName, currentQuestionIndex));
                    }
                    else
                    {
                        // Later answers are numbered from 1 among the incorrect ones. With three
                        // answers, the second becomes "Incorrect answer 1" and the third becomes
                        // "Incorrect answer 2".
                        row.RowData.Add(string.Format("{0} Question {1} Incorrect answer {2}", interactionName, currentQuestionIndex, currentAnswerIndex - 1));
                    }

                    row.RowData.Add(GetCSVValidationString(31));

                    foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                    {
                        string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(answerTextGuid, currentLocaleInfo.Key);
                        row.RowData.Add(localisedString);
                    }

                    rows.Add(row);

                    // Incremented only after the row is added, so the test for answer 1 sees the
                    // count before it moves on.
                    ++currentAnswerIndex;
                }
            }
        }

        /// <summary>
        /// Writes the title and description rows, then one row per column heading, then one row per
        /// option set, in that order.
        /// </summary>
        private void AddOptionListInteractionToCSV(SceneFile sceneFile, List<CSVRow> rows, string interactionName, OptionListInteractionData interactionData)
        {
            // Title
            CSVRow row = new CSVRow();
            row.RowData.Add(interactionData.TitleTextGuid.ToString());
            row.RowData.Add(string.Format("{0} Title", interactionName));
            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.TitleTextGuid,
                    currentLocaleInfo.Key);
                row.RowData.Add(localisedString);
            }

            rows.Add(row);

            // Description
            row = new CSVRow();
            row.RowData.Add(interactionData.DescriptionTextGuid.ToString());
            row.RowData.Add(string.Format("{0} Description", interactionName));
            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.DescriptionTextGuid,
                    currentLocaleInfo.Key);
                row.RowData.Add(localisedString);
            }

            rows.Add(row);

            // Column Headings
            int index = 0;
            // Column headings are numbered from 1 and labelled "<interaction> Heading n".
            foreach(Guid columnHeadingGuid in interactionData.ColumnHeadingTextGuids)
            {
                row = new CSVRow();
                row.RowData.Add(columnHeadingGuid.ToString());
                row.RowData.Add(string.Format("{0} Heading {1}", interactionName, ++index));

                row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

                foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                {
                    string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(columnHeadingGuid,
                        currentLocaleInfo.Key);
                    row.RowData.Add(localisedString);
                }

                rows.Add(row);
            }

            // Options
            index = 0;
            // index was reset to 0 just above, so options are also numbered from 1 whatever the
            // number of headings. Options reuse the "Item n" wording that checklist items use.
            foreach(OptionListSetData itemData in interactionData.Sets)
            {
                row = new CSVRow();
                row.RowData.Add(itemData.OptionTextGuid.ToString());
                row.RowData.Add(string.Format("{0} Item {1}", interactionName, ++index));

                row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));
                
                foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
                {
                    string localisedString = sceneFile.LocalisedStringTable.GetLocaleString(itemData.OptionTextGuid,
                        currentLocaleInfo.Key);
                    row.RowData.Add(localisedString);
                }

                rows.Add(row);
            }
        }
        
        /// <summary>
        /// Writes three rows per object: the display name, the description and the inventory
        /// description. Each row's context quotes the object's key from the scene dictionary.
        /// </summary>
        private void AddObjectToCSV(ObjectData objectData, string objectName, List<CSVRow> rows, SceneFile sceneFile)
        {
            // Display Names
            CSVRow row = new CSVRow();
            row.RowData.Add(objectData.DisplayNameStringGuid.ToString());
            // The object name is wrapped in escaped quotes, so a name that contains spaces still
            // reads as a single item in the context column.
            row.RowData.Add(string.Format("Object \"{0}\" Display Name", objectName));

            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                row.RowData.Add(sceneFile.LocalisedStringTable.GetLocaleString(objectData.DisplayNameStringGuid,
                    currentLocaleInfo.Key));
            }

            rows.Add(row);

            // Descriptions
            row = new CSVRow();
            row.RowData.Add(objectData.DescriptionStringGuid.ToString());
            row.RowData.Add(string.Format("Object \"{0}\" Description", objectName));

            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                row.RowData.Add(sceneFile.LocalisedStringTable.GetLocaleString(objectData.DescriptionStringGuid,
                    currentLocaleInfo.Key));
            }

            rows.Add(row);

            // Inventory Descriptions
            row = new CSVRow();
            row.RowData.Add(objectData.InventoryDescriptionStringGuid.ToString());
            row.RowData.Add(string.Format("Object \"{0}\" Inventory Description", objectName));

            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                row.RowData.Add(sceneFile.LocalisedStringTable.GetLocaleString(objectData.InventoryDescriptionStringGuid,
                    currentLocaleInfo.Key));
            }

            rows.Add(row);
        }

        /// <summary>
        /// Writes two rows per billboard, the display name and the description. The billboard's
        /// dictionary key arrives through the parameter named objectName.
        /// </summary>
        private void AddBillboardToCSV(BillboardData billboardData, string objectName, List<CSVRow> rows, SceneFile sceneFile)
        {
            // Display Names
            CSVRow row = new CSVRow();
            row.RowData.Add(billboardData.DisplayNameStringGuid.ToString());
            row.RowData.Add(string.Format("Billboard \"{0}\" Display Name", objectName));

            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                row.RowData.Add(sceneFile.LocalisedStringTable.GetLocaleString(billboardData.DisplayNameStringGuid,
                    currentLocaleInfo.Key));
            }

            rows.Add(row);

            // Descriptions
            row = new CSVRow();
            row.RowData.Add(billboardData.DescriptionStringGuid.ToString());
            row.RowData.Add(string.Format("Billboard \"{0}\" Description", objectName));

            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                row.RowData.Add(sceneFile.LocalisedStringTable.GetLocaleString(billboardData.DescriptionStringGuid,
                    currentLocaleInfo.Key));
            }

            rows.Add(row);
        }

        /// <summary>
        /// Writes a single display-name row for each NPC, with the context labelled "Character" and
        /// the NPC's dictionary key shown in quotes.
        /// </summary>
        private void AddCharacterToCSV(NPCData npcData, string characterName, List<CSVRow> rows, SceneFile sceneFile)
        {
            // Display Names
            CSVRow row = new CSVRow();
            row.RowData.Add(npcData.DisplayNameStringGuid.ToString());
            row.RowData.Add(string.Format("Character \"{0}\" Display Name", characterName));

            row.RowData.Add(GetCSVValidationString(StringValidator.GetValidationCode(false, false, false, false, false, false)));

            foreach(KeyValuePair<Guid, LocaleInfo> currentLocaleInfo in locales)
            {
                row.RowData.Add(sceneFile.LocalisedStringTable.GetLocaleString(npcData.DisplayNameStringGuid,
                    currentLocaleInfo.Key));
            }

            rows.Add(row);
        }
    }
}
