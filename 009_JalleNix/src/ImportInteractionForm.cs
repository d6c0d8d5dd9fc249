/*
 * Lets the user pick interactions from a scene in another journey file and copy them into the
 * current scene. Browsing loads the other journey and one of its scenes and checks that both are
 * at the current version. It then pairs each current locale with a source locale and lists the
 * scene's interactions. The user queues some or all of them, renaming any whose name clashes. On
 * OK, each queued interaction's localised text references are copied into the current scene's
 * string table and replaced by the new guids, and the interaction is handed to the interaction
 * manager.
 */
using System;
using System.Collections.Generic;
using Dratavex.Theme;
using Dratavex.IO;
using JalleNix.Properties;

namespace JalleNix
{
    /// <summary>
    /// Modal dialog that closes through the DialogResult set by the OK and Cancel handlers, since
    /// its control box is hidden.
    /// </summary>
    public class ImportInteractionForm : Form
    {
        #region private member variables

        /// <summary>
        /// Receives each imported interaction on OK, and supplies the existing names that force a
        /// rename when queuing.
        /// </summary>
        private InteractionManager interactionManager;
        /// <summary>
        /// Scene being imported into; its LocalisedStringTable receives a new copy of each imported
        /// string.
        /// </summary>
        private SceneFile currentSceneFile;
        /// <summary>
        /// Queued imports keyed by the name they will be added under, which can differ from the
        /// source name after a rename. Entries can come from several browsed scenes, because each
        /// browse clears the source list but not this queue, so each entry carries its own scene
        /// and locale map.
        /// </summary>
        private Dictionary<string, InteractionImport> interactionsToImport = new Dictionary<string, InteractionImport>();

        private System.ComponentModel.IContainer components = null;
        private Dratavex.Theme.Button buttonOk;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonBrowseScenes;
        private Dratavex.Theme.TextBox textBoxSceneName;
        private System.Windows.Forms.ListView listViewInteractions;
        private System.Windows.Forms.ColumnHeader columnHeaderInteractionName;
        private System.Windows.Forms.ColumnHeader columnHeaderType;
        private Dratavex.Theme.Button buttonImport;
        private System.Windows.Forms.ListView listViewImported;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private Dratavex.Theme.Button buttonRemoveImported;
        private Dratavex.Theme.Button buttonImportAll;
        private Dratavex.Theme.GroupBox groupBoxInteractions;
        private Dratavex.Theme.GroupBox groupBoxImports;

        #endregion

        /// <summary>
        /// InitializeComponent runs first so the controls exist; the two references are only stored
        /// here, and nothing is loaded until Browse is used.
        /// </summary>
        public ImportInteractionForm(SceneFile currentSceneFile, InteractionManager interactionManager)
        {
            InitializeComponent();

            this.currentSceneFile = currentSceneFile;
            this.interactionManager = interactionManager;
        }

        #region event handlers
        
        /// <summary>
        /// Both lists are empty at load, so this leaves Import, Import All, Remove Imported and OK
        /// disabled.
        /// </summary>
        private void ImportInteractionForm_Load(object sender, EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// Browse runs a chain of checks. A failed check shows a message or does nothing, and only
        /// a fully successful pass replaces the source list. ValidateForm runs at the end whichever
        /// way the checks went.
        /// </summary>
        private void buttonBrowseScenes_Click(object sender, EventArgs e)
        {
            string journeyDirectory = Settings.Default.LastJourneyDirectory;
            string sceneName = "";

            // sceneName is filled by ref with the chosen journey file path; a false return skips
            // straight to ValidateForm.
            if (Dratavex.IO.FileBrowser.OpenBrowseForLearningJourneyFile(journeyDirectory, ref sceneName))
            {
                LearningJourneyFile sceneJourneyFile = MainForm.TheMainForm.LoadExternalJourney(sceneName);
                // The external journey must report the same loaded version as the open journey,
                // otherwise the out-of-date message below is shown.
                if (sceneJourneyFile.LoadedVersion == MainForm.CurrentJourneyFile.LoadedVersion)
                {
                    SceneFile sceneFile = null;

                    using (SceneSelectionForm form = new SceneSelectionForm(sceneJourneyFile))
                    {
                        if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // Scene paths are relative to their journey file, so the chosen
                            // journey's directory is joined with the scene's RelativePathName,
                            // e.g. folder "Journeys" and "Scenes/Intro.scene" give
                            // "Journeys/Scenes/Intro.scene".
                            string sceneFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sceneName), form.SelectedScene.RelativePathName);

                            // The interactions of this loaded scene are the objects that OK later
                            // rewrites in place and adds.
                            sceneFile = SceneFile.Load(sceneFileName, 
                                MainForm.AudioPackagePair, 
                                MainForm.AnimationPackagePair,
                                MainForm.CollectionLayoutPackagePair,
                                MainForm.CommunicationLayoutPackagePair,
                                MainForm.ConversationLayoutPackagePair,
                                MainForm.HUDPackagePair,
                                MainForm.InventoryPackagePair,
                                MainForm.VideoPackagePair,
                                MainForm.FlashPackagePair);

                            // Unlike the journey check, the scene must match
                            // SceneFile.CurrentVersion itself.
                            if (sceneFile.LoadedVersion == SceneFile.CurrentVersion)
                            {
                                int numInteractions = 0;
                                // Counts the keys by enumeration; only whether the count is above
                                // zero is used.
                                foreach (string _ in sceneFile.InteractionData.Keys)
                                {
                                    numInteractions++;
                                }

                                if (numInteractions > 0)
                                {
                                    // serviceMCQ records whether a locale map was obtained; the
                                    // source list is only rebuilt when it is true.
                                    bool serviceMCQ = false;
                                    Dictionary<Guid, Guid> localeMatches = null;

                                    // With exactly one source locale there is nothing to choose,
                                    // so every current locale is mapped to it. A source journey
                                    // with zero or several locales goes to the selection dialog
                                    // instead.
                                    if (sceneJourneyFile.Locales.Count == 1)
                                    {
                                        localeMatches = new Dictionary<Guid, Guid>();

                                        Guid guid = Guid.Empty;
                                        // After this loop, guid holds the key of the single
                                        // locale.
                                        foreach (KeyValuePair<Guid, LocaleInfo> pair in sceneJourneyFile.Locales)
                                        {
                                            guid = pair.Key;
                                        }

                                        // The map is keyed by current-journey locale and valued by
                                        // source locale, e.g. current locales A and B with source
                                        // locale S give {A to S, B to S}.
                                        foreach (KeyValuePair<Guid, LocaleInfo> pair in MainForm.CurrentJourneyFile.Locales)
                                        {
                                            localeMatches.Add(pair.Key, guid);
                                        }

                                        serviceMCQ = true;
                                    }
                                    else
                                    {
                                        // Cancelling this dialog leaves serviceMCQ false, so the
                                        // source list and scene name stay as they were.
                                        using (InteractionImportLocaleSelectionForm localeSelectionForm = new InteractionImportLocaleSelectionForm(MainForm.CurrentJourneyFile, currentSceneFile, sceneJourneyFile, sceneFile))
                                        {
                                            if (localeSelectionForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                            {
                                                serviceMCQ = true;

                                                localeMatches = localeSelectionForm.MatchingLocales;
                                            }
                                        }
                                    }
                                    
                                    if (serviceMCQ)
                                    {
                                        // Clearing replaces the previous browse's list; imports
                                        // already queued are kept.
                                        listViewInteractions.Items.Clear();

                                        foreach (KeyValuePair<string, InteractionData> pair in sceneFile.InteractionData)
                                        {
                                            // Every interaction listed in this browse shares the
                                            // same scene and the same locale map object.
                                            InteractionImport interactionImport = 
                                                new InteractionImport(sceneFile, pair.Key, pair.Value, localeMatches);

                                            AddInteractionToListView(interactionImport);
                                        }

                                        textBoxSceneName.Text = System.IO.Path.GetFileName(sceneName);

                                        // Remembered only after a scene is listed successfully,
                                        // and used as the starting folder for the next browse.
                                        Settings.Default.LastJourneyDirectory = 
                                            System.IO.Path.GetDirectoryName(sceneName);
                                    }
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        "The selected scene does not contain any available interactions",
                                        "Selected scene contains no available interactions.");
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(
                                    "Selected scene version is out of date.  The scene must be saved with the latest tool for interaction import to be possible",
                                    "Scene out of date");
                            }
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(
                        "Selected journey version is out of date.  The journey must be saved with the latest tool for interaction import to be possible",
                        "Journey out of date");
                }
            }

            ValidateForm();
        }

        /// <summary>
        /// Rewrites and adds each queued import, then closes with OK. Each text guid field is
        /// replaced by the guid of a fresh copy in the current scene before AddInteraction, so the
        /// added data points into the current scene's string table. The InteractionData objects are
        /// the ones loaded from the source scene and are changed in place. An interaction of a type
        /// not tested here is added with its text guids unchanged.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<string, InteractionImport> pair in interactionsToImport)
            {
                InteractionData interactionData = pair.Value.InteractionData;
                SceneFile importSourceSceneFile = pair.Value.SceneFile;

                // Each branch below covers the text guid fields one interaction type holds; a new
                // interaction type that carries text needs its own branch here.
                if (interactionData is BranchInteractionData)
                {
                    BranchInteractionData branchInteractionData = (BranchInteractionData)interactionData;

                    foreach (BranchInteractionItemData itemData in branchInteractionData.ItemData)
                    {
                        itemData.TextGuid = 
                            CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, itemData.TextGuid);
                    }
                }
                else if (interactionData is CheckListInteractionData)
                {
                    CheckListInteractionData checkListInteractionData = (CheckListInteractionData)interactionData;

                    checkListInteractionData.TitleTextGuid = 
                        CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, checkListInteractionData.TitleTextGuid);
                    checkListInteractionData.DescriptionTextGuid = 
                        CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, checkListInteractionData.DescriptionTextGuid);
                    checkListInteractionData.HeadingTextGuid = 
                        CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, checkListInteractionData.HeadingTextGuid);

                    foreach (CheckListItemData itemData in checkListInteractionData.ItemData)
                    {
                        itemData.TextGuid = 
                            CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, itemData.TextGuid);
                    }
                }
                else if (interactionData is CommunicationInteractionData)
                {
                    CommunicationInteractionData communicationInteractionData = (CommunicationInteractionData)interactionData;

                    foreach (CommunicationPageData pageData in communicationInteractionData.Pages)
                    {
                        pageData.TextGuid = 
                            CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, pageData.TextGuid);
                    }
                }
                else if (interactionData is ConversationInteractionData)
                {
                    ConversationInteractionData conversationInteractionData = (ConversationInteractionData)interactionData;

                    foreach (ConversationPageData pageData in conversationInteractionData.Pages)
                    {
                        pageData.TextGuid = 
                            CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, pageData.TextGuid);
                    }
                }
                else if (interactionData is MCQInteractionData)
                {
                    MCQInteractionData mcqInteractionData = (MCQInteractionData)interactionData;
                    
                    foreach (MCQQuestionPageData questionPageData in mcqInteractionData.Questions)
                    {
                        questionPageData.QuestionTextGuid =
                            CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, questionPageData.QuestionTextGuid);

                        // Index loops are used where the guids sit in a list, so each element can
                        // be assigned back.
                        for (int i = 0; i < questionPageData.AnswerTextGuids.Count; ++i)
                        {
                            questionPageData.AnswerTextGuids[i] =
                                CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, questionPageData.AnswerTextGuids[i]);
                        }
                    }
                }
                else if (interactionData is OptionListInteractionData)
                {
                    OptionListInteractionData optionListInteractionData = (OptionListInteractionData)interactionData;

                    optionListInteractionData.TitleTextGuid = 
                        CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, optionListInteractionData.TitleTextGuid);
                    optionListInteractionData.DescriptionTextGuid = 
                        CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, optionListInteractionData.DescriptionTextGuid);

                    // Each column heading guid is replaced at its own index, so the headings keep
                    // their order.
                    for (int column = 0; column < optionListInteractionData.ColumnHeadingTextGuids.Count; ++column)
                    {
                        optionListInteractionData.ColumnHeadingTextGuids[column] = 
                            CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, optionListInteractionData.ColumnHeadingTextGuids[column]);
                    }

                    foreach (OptionListSetData optionListSetData in optionListInteractionData.Sets)
                    {
                        optionListSetData.OptionTextGuid =
                            CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, optionListSetData.OptionTextGuid);
                    }
                }
                else if (interactionData is LabelInteractionData)
                {
                    LabelInteractionData labelInteractionData = (LabelInteractionData)interactionData;
                    
                    // Only layout controls that are LayoutLocalisedTextBoxFileData carry a text
                    // guid; other controls are left as they are.
                    foreach (LayoutControlFileData layoutControlFileData in labelInteractionData.LayoutData.LayoutControls)
                    {
                        if (layoutControlFileData is LayoutLocalisedTextBoxFileData)
                        {
                            LayoutLocalisedTextBoxFileData textBox = (LayoutLocalisedTextBoxFileData)layoutControlFileData;

                            textBox.TextGuid = 
                                CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, textBox.TextGuid);
                        }
                    }
                }
                else if (interactionData is CustomInteractionData)
                {
                    CustomInteractionData customInteractionData = (CustomInteractionData)interactionData;
                    
                    foreach (LayoutControlFileData layoutControlFileData in customInteractionData.LayoutData.LayoutControls)
                    {
                        if (layoutControlFileData is LayoutLocalisedTextBoxFileData)
                        {
                            LayoutLocalisedTextBoxFileData textBox = (LayoutLocalisedTextBoxFileData)layoutControlFileData;

                            textBox.TextGuid = 
                                CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, textBox.TextGuid);
                        }
                    }
                }
                else if (interactionData is FreeformBranchInteractionData)
                {
                    FreeformBranchInteractionData customInteractionData = (FreeformBranchInteractionData)interactionData;

                    foreach (LayoutControlFileData layoutControlFileData in customInteractionData.LayoutData.LayoutControls)
                    {
                        if (layoutControlFileData is LayoutLocalisedTextBoxFileData)
                        {
                            LayoutLocalisedTextBoxFileData textBox = (LayoutLocalisedTextBoxFileData)layoutControlFileData;

                            textBox.TextGuid = 
                                CopyStringToCurrentScene(pair.Value.LocaleMatches, importSourceSceneFile, textBox.TextGuid);
                        }
                    }
                }

                // The queue key is used here, so a renamed interaction is added under its new
                // name.
                interactionManager.AddInteraction(pair.Key, interactionData);
            }

            // Setting DialogResult on a modal form closes it.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        
        /// <summary>
        /// Queues each selected source item from the InteractionImport stored in its Tag. Items
        /// already queued are skipped, and each clashing name opens its own rename dialog.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.ListViewItem item in listViewInteractions.SelectedItems)
            {
                AddInteractionToImports((InteractionImport)item.Tag);
            }

            ValidateForm();
        }

        /// <summary>
        /// Same as Import, but for every listed item regardless of selection.
        /// </summary>
        private void buttonImportAll_Click(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.ListViewItem item in listViewInteractions.Items)
            {
                AddInteractionToImports((InteractionImport)item.Tag);
            }

            ValidateForm();
        }

        /// <summary>
        /// Drops the selected rows from both the list and the queue. The row text works as the
        /// queue key because both are set from the same final name in AddInteractionToImports.
        /// </summary>
        private void buttonRemoveImported_Click(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.ListViewItem item in listViewImported.SelectedItems)
            {
                listViewImported.Items.Remove(item);
                interactionsToImport.Remove(item.Text);
            }

            ValidateForm();
        }

        /// <summary>
        /// A selection change in either list only changes which buttons are enabled.
        /// </summary>
        private void listViewInteractions_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void listViewImported_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        #endregion

        #region private member methods

        /// <summary>
        /// Lists one source interaction unless a row with the same name is already shown. The Tag
        /// set here is what the Import buttons read back.
        /// </summary>
        private void AddInteractionToListView(InteractionImport interactionImport)
        {
            bool add = true;

            foreach (System.Windows.Forms.ListViewItem item in listViewInteractions.Items)
            {
                if (item.Text == interactionImport.InteractionName)
                {
                    add = false;

                    break;
                }
            }

            if (add)
            {
                System.Windows.Forms.ListViewItem listViewItem = 
                    new System.Windows.Forms.ListViewItem(
                    new string[] { interactionImport.InteractionName, interactionImport.InteractionData.GetInteractionTypeName() });

                listViewInteractions.Items.Add(listViewItem);
                listViewItem.Tag = interactionImport;
            }

            ValidateForm();
        }

        /// <summary>
        /// The parameter is an unboxed copy of the struct in the row's Tag. A rename below
        /// therefore changes only the queued copy, and the source row keeps its original name.
        /// </summary>
        private void AddInteractionToImports(InteractionImport interactionImport)
        {
            bool add = true;

            // A source interaction that is already queued is not queued again, because the queued
            // entries share the same InteractionData object.
            foreach (InteractionImport queuedImport in interactionsToImport.Values)
            {
                if (object.ReferenceEquals(queuedImport.InteractionData, interactionImport.InteractionData))
                {
                    return;
                }
            }

            // A rename is asked for when the name is already queued, already held by the manager,
            // or starts with a digit.
            if (interactionsToImport.ContainsKey(interactionImport.InteractionName) ||
                interactionManager.InteractionData.ContainsKey(interactionImport.InteractionName) ||
                char.IsDigit(interactionImport.InteractionName[0]))
            {
                // Names from both the manager and the queue are gathered and passed to the rename
                // form.
                List<string> existingInteractionNames = new List<string>();

                foreach (string interactionName in interactionManager.InteractionData.Keys)
                {
                    existingInteractionNames.Add(interactionName);
                }

                foreach (string interactionName in interactionsToImport.Keys)
                {
                    existingInteractionNames.Add(interactionName);
                }

                using (
                    RenameForm form = 
                    new RenameForm(
                    "Rename Interaction",
                    "Interaction Name:",
                    interactionImport.InteractionName,
                    existingInteractionNames,
                    false,
                    false))
                {
                    // OK takes the new name; Cancel leaves the interaction unqueued.
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        interactionImport.InteractionName = form.NewText;
                    }
                    else
                    {
                        add = false;
                    }
                }

                ValidateForm();
            }

            if (add)
            {
                // The row text and the queue key both use the final name, which Remove Imported
                // relies on.
                String[] itemStrings = new string[]{interactionImport.InteractionName, interactionImport.InteractionData.GetInteractionTypeName()};
                System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem(itemStrings);

                listViewImported.Items.Add(listViewItem);
                listViewItem.Tag = interactionImport;
                interactionsToImport.Add(interactionImport.InteractionName, interactionImport);
            }
        }

        /// <summary>
        /// Keeps the buttons in step with the lists; it is called on load, after a browse, and
        /// after each change to either list.
        /// </summary>
        private void ValidateForm()
        {
            // disable OK if nothing has been selected

            buttonImportAll.Enabled = listViewInteractions.Items.Count > 0;
            buttonImport.Enabled = listViewInteractions.SelectedIndices.Count > 0;
            buttonRemoveImported.Enabled = listViewImported.SelectedIndices.Count > 0;

            buttonOk.Enabled = listViewImported.Items.Count > 0;
        }

        /// <summary>
        /// Makes a copy of one source string in the current scene and returns the new guid. For
        /// each pair in localeMatches, the text stored under the source locale (the value) is
        /// written under the current locale (the key), e.g. {A to S, B to S} stores the S text
        /// under both A and B. Current locales missing from the map are not set on the new string.
        /// </summary>
        private Guid CopyStringToCurrentScene(Dictionary<Guid, Guid> localeMatches, SceneFile sourceSceneFile, Guid textGuid)
        {
            LocalisedString importedString = sourceSceneFile.LocalisedStringTable.GetLocalisedString(textGuid);
            LocalisedString newString = new LocalisedString();

            foreach (KeyValuePair<Guid, Guid> pair in localeMatches)
            {
                string localisedString = importedString.GetLocaleString(pair.Value);

                newString.SetLocaleString(pair.Key, localisedString);
            }

            // The table assigns the new guid, and the caller stores it in place of the source
            // guid.
            return currentSceneFile.LocalisedStringTable.AddLocalisedString(newString);
        }

        /// <summary>
        /// Layout and event wiring. Both lists sort ascending by name and use the full-row details
        /// view. Import All and Remove Imported share a position but sit in different group boxes.
        /// With the control box hidden, OK and Cancel are the ways to close the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOk = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonBrowseScenes = new Dratavex.Theme.Button();
            this.textBoxSceneName = new Dratavex.Theme.TextBox();
            this.listViewInteractions = new System.Windows.Forms.ListView();
            this.columnHeaderInteractionName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.buttonImport = new Dratavex.Theme.Button();
            this.listViewImported = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.buttonRemoveImported = new Dratavex.Theme.Button();
            this.buttonImportAll = new Dratavex.Theme.Button();
            this.groupBoxInteractions = new Dratavex.Theme.GroupBox();
            this.groupBoxImports = new Dratavex.Theme.GroupBox();
            this.groupBoxInteractions.SuspendLayout();
            this.groupBoxImports.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOk.Location = new System.Drawing.Point(643, 359);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(724, 359);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonBrowseScenes
            // 
            this.buttonBrowseScenes.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseScenes.ForeColor = System.Drawing.Color.Ivory;
            this.buttonBrowseScenes.Location = new System.Drawing.Point(298, 16);
            this.buttonBrowseScenes.Name = "buttonBrowseScenes";
            this.buttonBrowseScenes.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseScenes.TabIndex = 3;
            this.buttonBrowseScenes.Text = "Browse ...";
            this.buttonBrowseScenes.UseVisualStyleBackColor = true;
            this.buttonBrowseScenes.Click += new System.EventHandler(this.buttonBrowseScenes_Click);
            // 
            // textBoxSceneName
            // 
            this.textBoxSceneName.Location = new System.Drawing.Point(6, 18);
            this.textBoxSceneName.Name = "textBoxSceneName";
            this.textBoxSceneName.ReadOnly = true;
            this.textBoxSceneName.Size = new System.Drawing.Size(286, 20);
            this.textBoxSceneName.TabIndex = 4;
            // 
            // listViewInteractions
            // 
            this.listViewInteractions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderInteractionName,
            this.columnHeaderType});
            this.listViewInteractions.FullRowSelect = true;
            this.listViewInteractions.Location = new System.Drawing.Point(6, 45);
            this.listViewInteractions.Name = "listViewInteractions";
            this.listViewInteractions.Size = new System.Drawing.Size(367, 257);
            this.listViewInteractions.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewInteractions.TabIndex = 5;
            this.listViewInteractions.UseCompatibleStateImageBehavior = false;
            this.listViewInteractions.View = System.Windows.Forms.View.Details;
            this.listViewInteractions.SelectedIndexChanged += new System.EventHandler(this.listViewInteractions_SelectedIndexChanged);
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
            // buttonImport
            // 
            this.buttonImport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonImport.ForeColor = System.Drawing.Color.Ivory;
            this.buttonImport.Location = new System.Drawing.Point(217, 308);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 23);
            this.buttonImport.TabIndex = 6;
            this.buttonImport.Text = "Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // listViewImported
            // 
            this.listViewImported.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewImported.FullRowSelect = true;
            this.listViewImported.Location = new System.Drawing.Point(6, 45);
            this.listViewImported.Name = "listViewImported";
            this.listViewImported.Size = new System.Drawing.Size(367, 257);
            this.listViewImported.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewImported.TabIndex = 7;
            this.listViewImported.UseCompatibleStateImageBehavior = false;
            this.listViewImported.View = System.Windows.Forms.View.Details;
            this.listViewImported.SelectedIndexChanged += new System.EventHandler(this.listViewImported_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Interaction Name";
            this.columnHeader1.Width = 250;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 110;
            // 
            // buttonRemoveImported
            // 
            this.buttonRemoveImported.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRemoveImported.ForeColor = System.Drawing.Color.Ivory;
            this.buttonRemoveImported.Location = new System.Drawing.Point(298, 308);
            this.buttonRemoveImported.Name = "buttonRemoveImported";
            this.buttonRemoveImported.Size = new System.Drawing.Size(75, 23);
            this.buttonRemoveImported.TabIndex = 8;
            this.buttonRemoveImported.Text = "Remove Imported";
            this.buttonRemoveImported.UseVisualStyleBackColor = true;
            this.buttonRemoveImported.Click += new System.EventHandler(this.buttonRemoveImported_Click);
            // 
            // buttonImportAll
            // 
            this.buttonImportAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonImportAll.ForeColor = System.Drawing.Color.Ivory;
            this.buttonImportAll.Location = new System.Drawing.Point(298, 308);
            this.buttonImportAll.Name = "buttonImportAll";
            this.buttonImportAll.Size = new System.Drawing.Size(75, 23);
            this.buttonImportAll.TabIndex = 9;
            this.buttonImportAll.Text = "Import All";
            this.buttonImportAll.UseVisualStyleBackColor = true;
            this.buttonImportAll.Click += new System.EventHandler(this.buttonImportAll_Click);
            // 
            // groupBoxInteractions
            // 
            this.groupBoxInteractions.Controls.Add(this.textBoxSceneName);
            this.groupBoxInteractions.Controls.Add(this.buttonImportAll);
            this.groupBoxInteractions.Controls.Add(this.buttonBrowseScenes);
            this.groupBoxInteractions.Controls.Add(this.listViewInteractions);
            this.groupBoxInteractions.Controls.Add(this.buttonImport);
            this.groupBoxInteractions.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxInteractions.Location = new System.Drawing.Point(12, 12);
            this.groupBoxInteractions.Name = "groupBoxInteractions";
            this.groupBoxInteractions.Size = new System.Drawing.Size(384, 341);
            this.groupBoxInteractions.TabIndex = 10;
            this.groupBoxInteractions.TabStop = false;
            this.groupBoxInteractions.Text = "Interactions";
            // 
            // groupBoxImports
            // 
            this.groupBoxImports.Controls.Add(this.listViewImported);
            this.groupBoxImports.Controls.Add(this.buttonRemoveImported);
            this.groupBoxImports.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxImports.Location = new System.Drawing.Point(426, 12);
            this.groupBoxImports.Name = "groupBoxImports";
            this.groupBoxImports.Size = new System.Drawing.Size(384, 341);
            this.groupBoxImports.TabIndex = 11;
            this.groupBoxImports.TabStop = false;
            this.groupBoxImports.Text = "Import";
            // 
            // ImportInteractionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.Text = "Import Interactions";
            this.ClientSize = new System.Drawing.Size(819, 390);
            this.ControlBox = false;
            this.Controls.Add(this.groupBoxImports);
            this.Controls.Add(this.groupBoxInteractions);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ImportInteractionForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.ImportInteractionForm_Load);
            this.groupBoxInteractions.ResumeLayout(false);
            this.groupBoxInteractions.PerformLayout();
            this.groupBoxImports.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region protected member methods

        /// <summary>
        /// Standard disposal: components is disposed only when disposing is true and the field is
        /// set.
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

        #region private struct definitions
        
        /// <summary>
        /// One candidate import: the name it will be added under, the scene whose string table
        /// holds its text, its data, and the current-to-source locale map. Because it is a struct,
        /// each list row's Tag holds its own boxed copy.
        /// </summary>
        private struct InteractionImport
        {
            /// <summary>
            /// Starts as the source key and is changed on the queued copy when the user renames it.
            /// </summary>
            public String InteractionName;
            public SceneFile SceneFile;
            public InteractionData InteractionData;
            /// <summary>
            /// Keys are current-journey locale guids; values are the source locale guids their text
            /// is taken from.
            /// </summary>
            public Dictionary<Guid, Guid> LocaleMatches;

            public InteractionImport(SceneFile sceneFile, String interactionName, InteractionData interactionData, Dictionary<Guid,Guid> localeMatches)
            {
                SceneFile = sceneFile;
                InteractionName = interactionName;
                InteractionData = interactionData;
                LocaleMatches = localeMatches;
            }
        }

        #endregion

    }
}
