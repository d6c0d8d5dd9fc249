/*
 * Moves localised text between a journey's scene files and CSV rows, and validates each imported
 * value before storing it. Rows use a fixed column layout: text id, a description, a validation
 * label, then one column per locale from column 3 onward. ImportJourneyText reads a small block of
 * journey rows into each LocaleInfo in this.locales. ImportSceneText finds one scene's block of
 * rows, matches its locale header to this.locales by locale name, and checks each value against
 * the per-id flags from GetCSVRequiredValidation before writing it to the scene's
 * LocalisedStringTable. Bad input is recorded as a warning on this.errorReport and the existing
 * text is left in place, so one bad cell does not stop the import.
 */
using System;
using System.Windows.Forms;
using Dratavex.Resource;
using Dratavex.Theme;
using Dratavex.IO;
using Dratavex.Maths;
using System.Collections.Generic;
using Dratavex.Error;
using Dratavex.Utils;
using CSVRow = Dratavex.Utils.CSVParser.CSVRow;

namespace JalleNix
{
    /// <summary>
    /// A form showing properties about a Journey.
    /// </summary>
    public partial class JourneyPropertiesForm : Dratavex.Theme.Form
    {
        #region CSV Methods
        //Leave as no inline. Prevents the clr from trying to load this in other methods before it's needed.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddSelrovelCharacterToCSV(SelrovelCharacterData selrovelCharacterData, string characterName, List<CSVRow> rows, SceneFile sceneFile)
        {
            // Builds one export row for a character's display name in the shared column layout:
            // id, description, validation label, then locale values. Validation 0 is written as
            // "None", which matches the 0 that GetCSVRequiredValidation stores for character
            // display names, so the row passes the same check when imported.
            CSVRow row = new CSVRow();
            row.RowData.Add(selrovelCharacterData.DisplayNameStringGuid.ToString());
            row.RowData.Add(String.Format("Character \"{0}\" Display Name", characterName));
            row.RowData.Add(this.GetCSVValidationString(0));
            // Adds one cell per entry of this.locales, in enumeration order, starting at column 3,
            // where the import methods begin reading locale values.
            foreach (KeyValuePair<Guid, LocaleInfo> locale in this.locales)
            {
                row.RowData.Add(sceneFile.LocalisedStringTable.GetLocaleString(selrovelCharacterData.DisplayNameStringGuid, locale.Key));
            }
            rows.Add(row);
        }

        //Leave as no inline. Prevents the clr from trying to load this in other methods unless it is needed.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ImportJourneyText(List<CSVRow> rows)
        {
            // Does nothing unless the CSV holds at least the rows set aside for journey text. Row
            // 1 holds the locale names, row 2 the collect text and row 3 the leave text, each read
            // from column 3 onward.
            if (rows.Count >= rowsUsedByJourneyText)
            {
                Dictionary<String, String> collectText = new Dictionary<String, String>();
                Dictionary<String, String> leaveText = new Dictionary<String, String>();

                // If this check fails, a warning is added and both dictionaries stay empty, so the
                // loop below changes nothing.
                if (rows.Count >= minimumRowsRequiredForJourneyText)
                {
                    if (rows[1].RowData.Count >= 4)
                    {
                        // Columns 0 to 2 hold the id, description and validation label, so locale
                        // cells start at index 3. If a locale name appears twice in the header,
                        // the first column's value is kept because later duplicates are skipped.
                        for (int i = 3; i < rows[1].RowData.Count; i++)
                        {
                            String locale = rows[1].RowData[i];
                            // A text row shorter than the header simply has no value for the
                            // remaining locales; the index is never read out of range.
                            if (rows[2].RowData.Count > i && !collectText.ContainsKey(locale))
                            {
                                collectText.Add(locale, rows[2].RowData[i]);
                            }

                            if (rows[3].RowData.Count > i && !leaveText.ContainsKey(locale))
                            {
                                leaveText.Add(locale, rows[3].RowData[i]);
                            }
                        }
                    }
                    else
                    {
                        this.errorReport.AddWarning("Could not import Journey text", "No locales could be found");
                    }
                }
                else
                {
                    this.errorReport.AddWarning("Could not import Journey text", String.Format("At least {0} rows were expected for journey", minimumRowsRequiredForJourneyText));
                }

                // Collect and leave text are applied separately, by locale name. A locale missing
                // from the CSV, or one whose value fails validation, keeps its current text, and a
                // failure is also reported as a warning.
                foreach (KeyValuePair<Guid, LocaleInfo> info in this.locales)
                {
                    String locale = info.Value.LocaleName;

                    if (collectText.ContainsKey(locale))
                    {
                        // Uses validation flag value 3, the same flags GetCSVRequiredValidation
                        // assigns to the player name string.
                        if (StringValidator.IsStringValid(collectText[locale], (Byte)3))
                        {
                            info.Value.CollectText = collectText[locale];
                        }
                        else
                        {
                            this.errorReport.AddWarning("Could not import Collect text.", String.Format("Collect Text \"{0}\" for locale \"{1}\", is invalid. Collect text must only contain letters and digits with no spaces.", collectText[locale], locale));
                        }
                    }

                    if (leaveText.ContainsKey(locale))
                    {
                        if (StringValidator.IsStringValid(leaveText[locale], (Byte)3))
                        {
                            info.Value.LeaveText = leaveText[locale];
                        }
                        else
                        {
                            this.errorReport.AddWarning("Could not import Leave text.", String.Format("Leave Text \"{0}\" for locale \"{1}\", is invalid. Leave text must only contain letters and digits with no spaces.", leaveText[locale], locale));
                        }
                    }
                }
            }
        }

        //Leave as no inline. Prevents the clr from trying to load this in other methods unless it is needed.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ImportSceneText(List<CSVRow> rows, SceneFile sceneFile)
        {
            // Holds only this scene's block: index 0 is the marker row, index 1 the locale header,
            // and the text rows follow.
            List<CSVRow> sceneRows = new List<CSVRow>();

            bool isCurrentScene = false;
            // Rows are read in order. A marker row switches collection on when it names this scene
            // and off when it names another, so everything between this scene's marker and the
            // next marker belongs to this scene.
            for (int i = rowsUsedByJourneyText; i < rows.Count; i++) //The initial rows are info about the journey.
            {
                // Rows with fewer than two cells are dropped here. They can be neither a marker,
                // which needs the guid in column 1, nor a useful text row.
                if (rows[i].RowData.Count > 1)
                {
                    if (rows[i].RowData[0].StartsWith("// "))
                    {
                        // Guid.ToString() gives the lowercase hyphenated form, and the string
                        // comparison is exact. An uppercase or braced guid in the CSV therefore
                        // does not match, and the scene's rows are not collected.
                        isCurrentScene = rows[i].RowData[1] == sceneFile.SceneGuid.ToString();
                    }

                    if (isCurrentScene)
                    {
                        sceneRows.Add(rows[i]);
                    }
                }
            }

            // More than two rows means the block has at least one text row after the marker and
            // the header. Otherwise a single "could not find text" warning is added for the scene.
            if (sceneRows.Count > 2)//The first row is the Scene info, the second is the column information.
            {
                // Maps each locale name to its guid so header cells can be resolved by name.
                // Dictionary.Add throws if two locales share a LocaleName.
                Dictionary<String, Guid> neededLocales = new Dictionary<String, Guid>();
                foreach (KeyValuePair<Guid, LocaleInfo> locale in this.locales)
                {
                    neededLocales.Add(locale.Value.LocaleName, locale.Key);
                }

                // Built once per scene. Every text id in the scene gets an entry, and ids without
                // one are rejected by IsCSVStringValid.
                Dictionary<Guid, Byte> csvRequiredValidation = this.GetCSVRequiredValidation(sceneFile);

                for (int i = 2; i < sceneRows.Count; i++)
                {
                    CSVRow currentRow = sceneRows[i];
                    if (currentRow.RowData.Count > 0)
                    {
                        // Checking the format first means a malformed id only produces a warning.
                        // Calling the Guid constructor on it directly would throw.
                        if (this.IsValidGuid(currentRow.RowData[0]))
                        {
                            Guid currentGuid = new Guid(currentRow.RowData[0]);
                            // Stops at whichever is shorter, the data row or the header. Extra
                            // cells with no locale name are ignored, and header locales not in
                            // this.locales are skipped without a warning.
                            for (int c = 3; c < currentRow.RowData.Count && c < sceneRows[1].RowData.Count; c++) //The second row contains the locale definitions.
                            {
                                String currentLocaleName = sceneRows[1].RowData[c];
                                if (neededLocales.ContainsKey(currentLocaleName))
                                {
                                    Guid currentLocale = neededLocales[currentLocaleName];
                                    String info = "";
                                    // IsCSVStringValid fills info with the reason for a failure,
                                    // and that reason is quoted in the warning together with the
                                    // row's description cell.
                                    if (this.IsCSVStringValid(csvRequiredValidation, currentGuid, currentRow.RowData[c], ref info))
                                    {
                                        sceneFile.LocalisedStringTable.SetLocaleString(currentGuid, currentLocale, currentRow.RowData[c]);
                                    }
                                    else
                                    {
                                        this.errorReport.AddWarning(String.Format("Could not import scene \"{0}\" text.", sceneFile.Name), String.Format("Scene \"{0}\" {1} text \"{2}\" is invalid because \"{3}\".", sceneFile.Name, currentRow.RowData[1], currentRow.RowData[c], info));
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.errorReport.AddWarning(String.Format("Could not import scene \"{0}\" text.", sceneFile.Name), String.Format("Text ID \"{0}\" was not a valid id string, the file may be incorrectly formatted.", currentRow.RowData[0]));
                        }
                    }
                    else
                    {
                        this.errorReport.AddWarning(String.Format("Could not import scene \"{0}\" text.", sceneFile.Name), String.Format("No text was found on row {0}.", i));
                    }
                }
            }
            else
            {
                this.errorReport.AddWarning(String.Format("Could not import scene \"{0}\" text.", sceneFile.Name), String.Format("Could not find text for scene \"{0}\".", sceneFile.Name));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsValidGuid(string guid)
        {
            //must be 36 characters long
            if (guid.Length != 36)
                return false;

            // Accepts only the lowercase 8-4-4-4-12 form. For example,
            // "0a1b2c3d-0000-1111-2222-abcdefabcdef" passes, but the same string with "ABCDEF"
            // fails on the first uppercase letter, and a string without hyphens fails the
            // 36-character length test.
            for (int i = 0; i < 36; i++)
            {
                // Positions 8, 13, 18 and 23 are the four hyphen separators. No other position may
                // hold a hyphen, because the letter-or-digit test below rejects it.
                if (i == 8 || i == 13 || i == 18 || i == 23)
                {
                    if (guid[i] != '-')
                        return false;

                    continue;
                }

                if (!Char.IsLetterOrDigit(guid[i]))
                    return false;

                if ((char.IsLetter(guid[i])))
                {
                    if (guid[i] > 'f' || guid[i] < 'a')
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private String GetCSVValidationString(Byte validation)
        {
            // Turns validation flags into the human-readable label written in a row's validation
            // column. Zero gives "None".
            if (validation == 0)
            {
                return "None";
            }

            // Each allowed flag adds its name, joined with ", " in a fixed order. For example,
            // flags allowing letters and digits but nothing else give "Letters, Digits". A
            // non-zero value that sets none of the checked flags gives an empty string.
            String output = "";
            if (Dratavex.Utils.StringValidator.AllowLetters(validation))
            {
                output += "Letters";
            }

            if (Dratavex.Utils.StringValidator.AllowDigits(validation))
            {
                if (output.Length > 0)
                {
                    output += ", ";
                }

                output += "Digits";
            }

            if (Dratavex.Utils.StringValidator.AllowSpaces(validation))
            {
                if (output.Length > 0)
                {
                    output += ", ";
                }

                output += "Spaces";
            }

            if (Dratavex.Utils.StringValidator.AllowNonAlphaCharacters(validation))
            {
                if (output.Length > 0)
                {
                    output += ", ";
                }

                output += "Alpha Characters";
            }

            if (Dratavex.Utils.StringValidator.AllowLeadingDigits(validation))
            {
                if (output.Length > 0)
                {
                    output += ", ";
                }

                output += "Leading Digits";
            }

            return output;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Dictionary<Guid, Byte> GetCSVRequiredValidation(SceneFile sceneFile)
        {
            // Maps every localised text id the scene owns to the validation flags its imported
            // value must meet. Because Dictionary.Add throws on a repeated key, each id must occur
            // only once across all the sources below.
            Dictionary<Guid, Byte> output = new Dictionary<Guid, Byte>();

            // The player name is the only entry given flags 3. MCQ questions and answers get 31,
            // and every other text gets 0.
            output.Add(sceneFile.PlayerCharacterData.PlayerNameStringGuid, (Byte)3);

            #region Interactions
            foreach (KeyValuePair<String, InteractionData> interactionData in sceneFile.InteractionData)
            {
                InteractionData data = interactionData.Value;
                // Interaction types are checked one by one with "is". An interaction matching none
                // of the branches adds no ids, so text for it would be rejected on import as
                // "String ID not found".
                if (data is BranchInteractionData)
                {
                    BranchInteractionData branchData = (BranchInteractionData)data;
                    foreach (BranchInteractionItemData itemData in branchData.ItemData)
                    {
                        output.Add(itemData.TextGuid, 0);
                    }
                }
                else if (data is CheckListInteractionData)
                {
                    CheckListInteractionData checkListData = (CheckListInteractionData)data;
                    output.Add(checkListData.TitleTextGuid, 0);
                    output.Add(checkListData.DescriptionTextGuid, 0);
                    output.Add(checkListData.HeadingTextGuid, 0);
                    foreach (var itemData in checkListData.ItemData)
                    {
                        output.Add(itemData.TextGuid, 0);
                    }
                }
                else if (data is CommunicationInteractionData)
                {
                    CommunicationInteractionData commData = (CommunicationInteractionData)data;
                    foreach (CommunicationPageData pageData in commData.Pages)
                    {
                        output.Add(pageData.TextGuid, 0);
                    }
                }
                else if (data is ConversationInteractionData)
                {
                    ConversationInteractionData commData = (ConversationInteractionData)data;
                    foreach (var pageData in commData.Pages)
                    {
                        output.Add(pageData.TextGuid, 0);
                    }
                }
                else if (data is CustomInteractionData)
                {
                    CustomInteractionData customData = (CustomInteractionData)data;
                    // For layout-based interactions, only localised text box controls carry text
                    // ids, and all other control types are passed over.
                    foreach (var controlData in customData.LayoutData.LayoutControls)
                    {
                        if (controlData is LayoutLocalisedTextBoxFileData)
                        {
                            LayoutLocalisedTextBoxFileData boxData = (LayoutLocalisedTextBoxFileData)controlData;
                            output.Add(boxData.TextGuid, 0);
                        }
                    }
                }
                else if (data is FreeformBranchInteractionData)
                {
                    FreeformBranchInteractionData branchData = (FreeformBranchInteractionData)data;
                    foreach (var controlData in branchData.LayoutData.LayoutControls)
                    {
                        if (controlData is LayoutLocalisedTextBoxFileData)
                        {
                            LayoutLocalisedTextBoxFileData boxData = (LayoutLocalisedTextBoxFileData)controlData;
                            output.Add(boxData.TextGuid, 0);
                        }
                    }
                }
                else if (data is LabelInteractionData)
                {
                    LabelInteractionData labelData = (LabelInteractionData)data;
                    foreach (var controlData in labelData.LayoutData.LayoutControls)
                    {
                        if (controlData is LayoutLocalisedTextBoxFileData)
                        {
                            LayoutLocalisedTextBoxFileData boxData = (LayoutLocalisedTextBoxFileData)controlData;
                            output.Add(boxData.TextGuid, 0);
                        }
                    }
                }
                else if (data is MCQInteractionData)
                {
                    MCQInteractionData mcqData = (MCQInteractionData)data;
                    foreach (var questionData in mcqData.Questions)
                    {
                        // Both the question text and every answer text of each question use flags
                        // 31.
                        output.Add(questionData.QuestionTextGuid, (Byte)31);
                        foreach (var answerTextGuid in questionData.AnswerTextGuids)
                        {
                            output.Add(answerTextGuid, (Byte)31);
                        }
                    }
                }
                else if (data is OptionListInteractionData)
                {
                    OptionListInteractionData optionListData = (OptionListInteractionData)data;
                    output.Add(optionListData.TitleTextGuid, 0);
                    output.Add(optionListData.DescriptionTextGuid, 0);
                    foreach (var guid in optionListData.ColumnHeadingTextGuids)
                    {
                        output.Add(guid, 0);
                    }
                    foreach (var set in optionListData.Sets)
                    {
                        output.Add(set.OptionTextGuid, 0);
                    }
                }
            }
            #endregion
            #region Objects
            // Objects contribute three ids each, billboards two, NPCs and characters one.
            // Character display names are included so that rows written by
            // AddSelrovelCharacterToCSV can be imported.
            foreach (KeyValuePair<String, ObjectData> objectData in sceneFile.ObjectData)
            {
                output.Add(objectData.Value.DisplayNameStringGuid, 0);
                output.Add(objectData.Value.DescriptionStringGuid, 0);
                output.Add(objectData.Value.InventoryDescriptionStringGuid, 0);
            }
            #endregion
            #region Billboards
            foreach (KeyValuePair<String, BillboardData> billboardData in sceneFile.BillboardData)
            {
                output.Add(billboardData.Value.DisplayNameStringGuid, 0);
                output.Add(billboardData.Value.DescriptionStringGuid, 0);
            }
            #endregion
            #region NPCs
            foreach (KeyValuePair<String, NPCData> npcData in sceneFile.NPCData)
            {
                output.Add(npcData.Value.DisplayNameStringGuid, 0);
            }
            #endregion
            #region SelrovelCharacters
            foreach (KeyValuePair<String, SelrovelCharacterData> bCharacterData in sceneFile.SelrovelCharacterData)
            {
                output.Add(bCharacterData.Value.DisplayNameStringGuid, 0);
            }
            #endregion

            return output;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Boolean IsCSVStringValid(Dictionary<Guid, Byte> csvRequiredValidation, Guid stringGuid, String value, ref string info)
        {
            // Delegates to StringValidator with the id's flags, which also sets info. An id with
            // no entry is rejected outright with its own reason text.
            if (csvRequiredValidation.ContainsKey(stringGuid))
            {
                return Dratavex.Utils.StringValidator.IsStringValid(value, csvRequiredValidation[stringGuid], ref info);
            }

            info = "String ID not found";
            return false;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Standard form disposal. The components container is disposed only on an explicit
            // dispose and only if it exists, and the base Form always disposes afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
