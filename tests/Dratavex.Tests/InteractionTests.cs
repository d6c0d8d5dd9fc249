/*
 * Tests the editor's interaction dialogs by driving their real windows the way a user would. Most
 * tests create a journey and a scene in a temporary folder and install them, with an interaction
 * manager and a logic database, into the main window through SceneEditingTests.NewMainForm and
 * private fields. Those tests put it back with ResetMainForm in finally. Answer runs an action
 * that opens modal dialogs while a WinForms timer hands each new dialog once to a handler that
 * fills it in and presses a button. Field, imported statically from SceneEditingTests, reads
 * private controls. Results are checked through the manager, the scene's localised string table,
 * logic nodes and scenes saved and loaded again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dratavex.IO;
using JalleNix;
using Xunit;
using static Dratavex.Tests.SceneEditingTests;

namespace Dratavex.Tests
{
    [Collection("WinForms")]
    public class InteractionTests
    {
        /// <summary>
        /// Reaches private and public members, instance or static, for the controls and handlers
        /// the forms keep private.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        static LearningJourneyFile NewJourney(string dir)
        {
            // The journey sits at Journey1.journey in the given folder; the scene helpers below
            // take its current locale from it.
            return new LearningJourneyFile(Path.Combine(dir, "Journey1.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
        }

        static SceneFile NewScene(LearningJourneyFile journey, string dir, string name)
        {
            // The scene is tied to the journey's current locale. Its path is the folder plus
            // name.scene, and it takes the environment and character file names as given.
            return new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, name + ".scene"), "room.environment", "hero.character");
        }

        // MainForm stands behind the licence check: the handlers get the main window with the
        // journey, scene, interactions and logic it would have open.
        static MainForm NewMainForm(LearningJourneyFile journey, SceneFile scene, InteractionManager manager)
        {
            // The install beside the program holds the common art the build ships.
            TestPaths.CopyTree(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Textures"), Path.Combine(Application.StartupPath, "Textures"));
            // The base window comes from SceneEditingTests with the journey and scene open. The
            // manager is then set straight into its private field, so the handlers change the same
            // manager the test checks.
            MainForm mainForm = SceneEditingTests.NewMainForm(journey, scene);
            typeof(MainForm).GetField("interactionManager", Any).SetValue(mainForm, manager);
            // The logic database wraps that same manager, so logic nodes see interactions the
            // tests add, rename or remove, as the property test relies on.
            typeof(MainForm).GetField("logicDatabase", Any).SetValue(mainForm, new LogicDatabase(manager, new NodeColourManager(), LogicData.Context.RootLogic));
            return mainForm;
        }

        // Runs an action that opens dialogs; each dialog is answered once by the given handler
        // (which fills it and presses a button), as the user would.
        static void Answer(Action<Form> answer, Action act)
        {
            // A dialog stays in Application.OpenForms for as long as it is open, so without this
            // list the handler would run on it again at every tick.
            List<Form> answered = new List<Form>();
            // A Windows Forms timer ticks on the UI thread, and the modal loop of each dialog that
            // act opens keeps dispatching those ticks. The handler therefore runs while act is
            // blocked inside the dialog, and leaving the using block disposes of the timer.
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    // OpenForms is copied first, because a handler that closes or opens a form
                    // changes the collection during the loop, which would throw.
                    foreach (Form open in new ArrayList(Application.OpenForms))
                    {
                        // Only visible modal forms are answered. The main window and forms opened
                        // with Show, such as the interaction editor, are left alone.
                        if (open.Modal && open.Visible && !answered.Contains(open))
                        {
                            answered.Add(open);
                            answer(open);
                        }
                    }
                };
                timer.Start();
                act();
            }
        }

        static void Ok(Form form)
        {
            // A disabled OK button ignores PerformClick, so a dialog whose OK is off stays open
            // after this.
            Field<Button>(form, "buttonOK").PerformClick();
        }

        static LearningJourneyFile NewJourneyWithBranch(string dir, out SceneFile scene, out InteractionManager manager)
        {
            // Gives a journey and a scene Scene1 with a branch named Branch1, whose choices Left
            // and Right have the texts "Go left" and "Go right". Both texts are added to the
            // scene's string table under the current locale.
            LearningJourneyFile journey = NewJourney(dir);
            scene = NewScene(journey, dir, "Scene1");
            BranchInteractionData branch = new BranchInteractionData();
            branch.ItemData.Add(new BranchInteractionItemData("Left", scene.LocalisedStringTable.AddLocaleString(journey.CurrentLocaleGuid, "Go left")));
            branch.ItemData.Add(new BranchInteractionItemData("Right", scene.LocalisedStringTable.AddLocaleString(journey.CurrentLocaleGuid, "Go right")));
            manager = new InteractionManager();
            manager.AddInteraction("Branch1", branch);
            // The branch is put both in the manager and in the scene's own table, so the two agree
            // as they would in a loaded scene.
            scene.InteractionData["Branch1"] = branch;
            return journey;
        }

        // Create > Interaction: the picker offers a free name for the chosen type; the MCQ form
        // keeps OK off while a question is empty; the two questions come back from the saved scene
        // with their texts.
        [Fact]
        public void CreatedMcqWithTwoQuestionsIsSavedAndLoadedBackWithItsTexts()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = NewJourney(dir);
            SceneFile scene = NewScene(journey, dir, "Scene1");
            InteractionManager manager = new InteractionManager();
            NewMainForm(journey, scene, manager);
            try
            {
                // Each value starts opposite to what the checks expect, so a dialog that never
                // opened makes the test fail.
                string offered = null;
                bool okWithEmptyQuestion = true;
                string created = null;
                Answer(form =>
                {
                    if (form is NewInteractionForm)
                    {
                        // Choosing the type fills the name box with a free name for it, so the
                        // name is read only after the choice.
                        Field<ComboBox>(form, "comboBoxInteractions").SelectedItem = "MCQ";
                        offered = Field<TextBox>(form, "textBoxName").Text;
                        Ok(form);
                    }
                    else if (form is MCQInteractionForm)
                    {
                        // OK is read before any text is typed, while the question is still empty.
                        okWithEmptyQuestion = Field<Button>(form, "buttonOK").Enabled;
                        Field<TextBox>(form, "textBoxQuestionText").Text = "Sky colour?";
                        Field<TextBox>(form, "textBoxCorrectAnswer").Text = "Blue";
                        Field<TextBox>(form, "textBoxIncorrectAnswer1").Text = "Green";
                        // Add stores the first question, which has one incorrect answer. The same
                        // boxes are then filled again for the second question, which OK stores as
                        // Question2.
                        Field<Button>(form, "buttonAdd").PerformClick();
                        // With three answers the second question gets a second incorrect answer
                        // box, and the interaction's MaxAnswers becomes 3.
                        Field<ComboBox>(form, "comboBoxNumberOfAnswers").SelectedItem = "3";
                        Field<TextBox>(form, "textBoxQuestionText").Text = "Two plus two?";
                        Field<TextBox>(form, "textBoxCorrectAnswer").Text = "Four";
                        Field<TextBox>(form, "textBoxIncorrectAnswer1").Text = "Three";
                        Field<TextBox>(form, "textBoxIncorrectAnswer2").Text = "Five";
                        Ok(form);
                    }
                }, () => created = new InteractionHandler(manager).AddInteraction(journey, scene));

                Assert.Equal("MCQ1", offered);
                Assert.False(okWithEmptyQuestion);
                Assert.Equal("MCQ1", created);
                // Creating the interaction marks the scene as changed.
                Assert.True(scene.IsDirty);

                // The edits live in the manager, so they are written into the scene before it is
                // saved and read back from disk.
                SceneFileUpdater.UpdateInteractions(scene, manager);
                scene.Save(scene.PathName);
                SceneFile loaded = SceneFile.Load(scene.PathName, null, null, null, null, null, null, null, null, null);
                MCQInteractionData mcq = (MCQInteractionData)loaded.InteractionData["MCQ1"];
                Func<Guid, string> text = guid => loaded.LocalisedStringTable.GetLocaleString(guid, journey.CurrentLocaleGuid);
                Assert.Equal(new[] { "Question1", "Question2" }, mcq.Questions.Select(q => q.Name));
                Assert.Equal(new[] { "Sky colour?", "Two plus two?" }, mcq.Questions.Select(q => text(q.QuestionTextGuid)));
                // The answers come back with the correct answer first, then the incorrect ones in
                // box order.
                Assert.Equal(new[] { "Four", "Three", "Five" }, mcq.Questions[1].AnswerTextGuids.Select(text));
                Assert.Equal(3, mcq.MaxAnswers);
            }
            finally
            {
                ResetMainForm();
            }
        }

        // A Label starts from its default layout: the layout editor loads its art from below the
        // program folder, and on closing the layout keeps those paths below it.
        [Fact]
        public void CreatedLabelLayoutLoadsItsDefaultArt()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = NewJourney(dir);
            SceneFile scene = NewScene(journey, dir, "Scene1");
            InteractionManager manager = new InteractionManager();
            NewMainForm(journey, scene, manager);
            try
            {
                // The interaction picker chooses Label. Any other dialog, such as the layout
                // editor, is closed without changes, so what is checked is the default layout that
                // creation sets up.
                Answer(form =>
                {
                    if (form is NewInteractionForm)
                    {
                        Field<ComboBox>(form, "comboBoxInteractions").SelectedItem = "Label";
                        Ok(form);
                    }
                    else
                        form.Close();
                }, () => new InteractionHandler(manager).AddInteraction(journey, scene));

                LayoutImageFileData background = (LayoutImageFileData)((LabelInteractionData)manager.GetInteraction("Label1")).LayoutData.LayoutControls[0];
                // The image path is stored with a leading separator below the program folder. It
                // is therefore joined to StartupPath by plain concatenation: Path.Combine would
                // return the rooted second part alone.
                Assert.Equal(Path.Combine("/Textures", "Common", "Label", "WideBackground.dds"), background.ImagePathName);
                // The file exists because NewMainForm copied the built Textures tree beside the
                // program.
                Assert.True(File.Exists(Application.StartupPath + background.ImagePathName));
            }
            finally
            {
                ResetMainForm();
            }
        }

        // Interaction editor: rename, clone under a free name (an existing one, the source's too, is refused) with
        // texts of its own, and remove with its texts.
        [Fact]
        public void EditorRenamesClonesAndRemovesAnInteraction()
        {
            string dir = TestPaths.NewTempDirectory();
            SceneFile scene;
            InteractionManager manager;
            LearningJourneyFile journey = NewJourneyWithBranch(dir, out scene, out manager);
            // A second interaction gives a name that rename and clone must refuse.
            manager.AddInteraction("Other", new CommunicationInteractionData());
            NewMainForm(journey, scene, manager);
            try
            {
                using (InteractionEditorForm editor = new InteractionEditorForm(journey, scene, manager, new InteractionHandler(manager)))
                {
                    editor.Show();
                    ListView list = Field<ListView>(editor, "listViewInteractions");
                    // Selects the list row with the given text, then calls the editor's private
                    // parameterless handler, which opens its dialog against that selection.
                    Action<string, string> run = (name, method) =>
                    {
                        list.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
                        editor.GetType().GetMethod(method, Any).Invoke(editor, null);
                    };
                    bool existingNameAccepted = true, sourceNameAccepted = true;
                    Answer(form =>
                    {
                        // The clone dialog's OK is read first, while its name box still holds the
                        // source's own name.
                        if (form.Text == "Clone Interaction")
                            sourceNameAccepted = Field<Button>(form, "buttonOK").Enabled;
                        Field<TextBox>(form, "textBoxName").Text = "Other";
                        existingNameAccepted = Field<Button>(form, "buttonOK").Enabled;
                        // Branch1 is renamed to Fork before the clone runs, so the clone finds
                        // Fork and copies it to ForkCopy.
                        Field<TextBox>(form, "textBoxName").Text = form.Text == "Clone Interaction" ? "ForkCopy" : "Fork";
                        Ok(form);
                    }, () => { run("Branch1", "RenameInteraction"); run("Fork", "CloneInteraction"); });

                    Assert.False(existingNameAccepted);
                    Assert.False(sourceNameAccepted);
                    Assert.Equal(new[] { "Fork", "ForkCopy", "Other" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    BranchInteractionData fork = (BranchInteractionData)manager.GetInteraction("Fork");
                    BranchInteractionData copy = (BranchInteractionData)manager.GetInteraction("ForkCopy");
                    // The clone gets new text GUIDs holding the same texts, so editing one
                    // interaction's texts leaves the other's alone.
                    Assert.NotEqual(fork.ItemData[0].TextGuid, copy.ItemData[0].TextGuid);
                    Assert.Equal("Go left", scene.LocalisedStringTable.GetLocaleString(copy.ItemData[0].TextGuid, journey.CurrentLocaleGuid));

                    // The removal confirmation is answered Yes by setting its DialogResult, which
                    // closes a modal form.
                    Answer(form => form.DialogResult = DialogResult.Yes, () => run("ForkCopy", "RemoveInteraction"));

                    Assert.False(manager.InteractionExists("ForkCopy"));
                    Assert.Equal(new[] { "Fork", "Other" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    // Removing the clone also removed its texts from the scene's table, so looking
                    // up its GUID throws.
                    Assert.Throws<ApplicationException>(() => scene.LocalisedStringTable.GetLocalisedString(copy.ItemData[0].TextGuid));
                    editor.Close();
                }
            }
            finally
            {
                ResetMainForm();
            }
        }

        // Import: browse to another journey, pick its scene and the locale to take, import all; a
        // name already in use is renamed on the way and the texts are copied into the current scene.
        [Fact]
        public void ImportBringsInteractionsAndTheirTextsFromAnotherScene()
        {
            string dir = TestPaths.NewTempDirectory();
            SceneFile source;
            InteractionManager sourceManager;
            // The source journey and scene get their own folder, because both journeys use the
            // same file names.
            string sourceDir = Path.Combine(dir, "Source");
            Directory.CreateDirectory(sourceDir);
            LearningJourneyFile sourceJourney = NewJourneyWithBranch(sourceDir, out source, out sourceManager);
            Guid french = Guid.NewGuid();
            sourceJourney.Locales.Add(french, new LocaleInfo("French", "Prendre", "Partir"));
            BranchInteractionData sourceBranch = (BranchInteractionData)source.InteractionData["Branch1"];
            // The source branch's two choices get French texts beside the ones in the current
            // locale.
            source.LocalisedStringTable.SetLocaleString(sourceBranch.ItemData[0].TextGuid, french, "A gauche");
            source.LocalisedStringTable.SetLocaleString(sourceBranch.ItemData[1].TextGuid, french, "A droite");
            source.Save(source.PathName);
            // The scene is listed in the source journey, which is then saved, so the scene picker
            // can offer it after the journey file is opened.
            sourceJourney.SceneFileInfo.Add(new SceneInfo("Scene1.scene", "Scene1", Guid.NewGuid()));
            sourceJourney.Save(sourceJourney.PathName);

            LearningJourneyFile journey = NewJourney(dir);
            SceneFile scene = NewScene(journey, dir, "Scene1");
            InteractionManager manager = new InteractionManager();
            // An empty branch already named Branch1 makes the imported one clash, which brings up
            // the rename dialog.
            manager.AddInteraction("Branch1", new BranchInteractionData());
            NewMainForm(journey, scene, manager);
            // The stored last journey directory is read now and put back in finally, because the
            // browse step here goes through another journey's folder.
            string lastDirectory = JalleNix.Properties.Settings.Default.LastJourneyDirectory;
            try
            {
                using (ImportInteractionForm form = new ImportInteractionForm(scene, manager))
                {
                    form.Show();
                    string renameOffered = null;
                    Answer(dialog =>
                    {
                        if (dialog is SceneSelectionForm)
                        {
                            // Index 0 is the only scene listed in the source journey.
                            Field<ListBox>(dialog, "listBoxScenes").SelectedIndex = 0;
                            Ok(dialog);
                        }
                        else if (dialog is InteractionImportLocaleSelectionForm)
                        {
                            // The source journey has two locales: its French texts are taken.
                            ComboBox theirs = Field<ComboBox>(dialog, "comboBoxImportLocales");
                            // The locale is matched by its display text, so the item's ToString
                            // must give "French".
                            theirs.SelectedItem = theirs.Items.Cast<object>().First(l => l.ToString() == "French");
                            Ok(dialog);
                        }
                        else if (dialog is RenameForm)
                        {
                            renameOffered = Field<TextBox>(dialog, "textBoxName").Text;
                            Field<TextBox>(dialog, "textBoxName").Text = "Crossroads";
                            Ok(dialog);
                        }
                        else
                        {
                            // The open-journey file dialog.
                            List<Control> controls = new List<Control>();
                            // Walks every nested control of the dialog, since the file name box
                            // and Open button sit below other containers.
                            Action<Control> all = null;
                            all = c => { foreach (Control child in c.Controls) { controls.Add(child); all(child); } };
                            all(dialog);
                            // The file name box is taken to be the plain ComboBox whose text is
                            // empty; the exact type check skips subclasses. The journey path goes
                            // into it, and Open is pressed.
                            controls.First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = sourceJourney.PathName;
                            ((Button)controls.First(c => c is Button && c.Text == "Open")).PerformClick();
                        }
                    }, () =>
                    {
                        // Browse and Import All open the file, scene, locale and rename dialogs.
                        // The handler answers them in whatever order they appear.
                        Field<Button>(form, "buttonBrowseScenes").PerformClick();
                        Field<Button>(form, "buttonImportAll").PerformClick();
                    });
                    // The import form was opened with Show, not as a dialog, so Answer leaves it
                    // alone and OK is pressed here.
                    Field<Button>(form, "buttonOk").PerformClick();

                    // The rename dialog offers the clashing name itself for the user to change.
                    Assert.Equal("Branch1", renameOffered);
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }

                BranchInteractionData imported = (BranchInteractionData)manager.GetInteraction("Crossroads");
                // The French texts are copied into the current scene under the target journey's
                // current locale.
                Assert.Equal(new[] { "A gauche", "A droite" }, imported.ItemData.Select(i => scene.LocalisedStringTable.GetLocaleString(i.TextGuid, journey.CurrentLocaleGuid)));
            }
            finally
            {
                JalleNix.Properties.Settings.Default.LastJourneyDirectory = lastDirectory;
                ResetMainForm();
            }
        }

        // A logic node's interaction property: the picker offers the types the node takes, the
        // node gets the branch's choices as events, follows a rename and drops a removed one.
        [Fact]
        public void InteractionPropertyPicksFollowsARenameAndDropsARemovedInteraction()
        {
            string dir = TestPaths.NewTempDirectory();
            SceneFile scene;
            InteractionManager manager;
            LearningJourneyFile journey = NewJourneyWithBranch(dir, out scene, out manager);
            manager.AddInteraction("Welcome", new CommunicationInteractionData());
            MainForm mainForm = NewMainForm(journey, scene, manager);
            try
            {
                // Adding the node to the database places its interaction property among the logic
                // the manager changes below.
                InteractionControlNode node = new InteractionControlNode(mainForm.LogicDatabase, new System.Drawing.Point(0, 0), "Interaction 1");
                mainForm.LogicDatabase.AddNode(node);
                InteractionProperty property = Field<InteractionProperty>(node, "interactionProperty");
                string[] offered = null;
                Answer(form =>
                {
                    ListBox list = Field<ListBox>(form, "listBoxInteractions");
                    offered = list.Items.Cast<string>().ToArray();
                    list.SelectedItem = "Branch1";
                    Ok(form);
                }, () => property.Edit());

                // Only "{None}" and the branch are offered; the communication interaction is left
                // out because the node doesn't take that type.
                Assert.Equal(new[] { "{None}", "Branch1" }, offered);
                // Each choice identifier becomes an event named On plus the identifier, in choice
                // order.
                Assert.Equal(new[] { "OnLeft", "OnRight" }, node.Events.Cast<string>());

                InteractionHandler handler = new InteractionHandler(manager);
                // The new name comes first; the node follows the rename without being touched,
                // through the shared manager and logic database.
                handler.RenameInteraction("Fork", "Branch1", manager.GetInteraction("Branch1"));
                Assert.Equal("Fork", node.InteractionName);
                Assert.True(mainForm.LogicDatabase.IsInteractionUsed("Fork"));

                handler.RemoveInteraction("Fork");
                // The scene's entry was added under Branch1 and is taken out by that key. Only
                // then are dead references cleared, which puts the node back to "{None}".
                scene.InteractionData.Remove("Branch1");
                property.RemoveDeadReferences();
                Assert.Equal("{None}", node.InteractionName);
            }
            finally
            {
                ResetMainForm();
            }
        }

        // Branch form: a duplicate choice identifier blocks OK; on OK the choices and their texts are stored.
        [Fact]
        public void BranchFormRefusesDuplicateIdentifiersAndStoresChoiceTexts()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = NewJourney(dir);
            SceneFile scene = NewScene(journey, dir, "Scene1");

            // The form works without the main window, taking the journey, scene and a new empty
            // manager.
            using (BranchInteractionForm form = new BranchInteractionForm(journey, scene, new InteractionManager(), "Branch1"))
            {
                form.Show();
                Button ok = Field<Button>(form, "buttonOK");
                // Selecting the first default choice makes the detail boxes edit it.
                Field<ListView>(form, "listViewChoices").Items[0].Selected = true;

                // Choice2 is already the second default choice's identifier, so the clash turns OK
                // off.
                Field<TextBox>(form, "textBoxDetailIdentifier").Text = "Choice2";
                Assert.False(ok.Enabled);

                Field<TextBox>(form, "textBoxDetailIdentifier").Text = "Left";
                Field<TextBox>(form, "textBoxDetailText").Text = "Go left";
                Assert.True(ok.Enabled);
                ok.PerformClick();

                // The first choice took the new identifier and the second keeps its default one.
                Assert.Equal(new[] { "Left", "Choice2" }, form.InteractionData.ItemData.Select(i => i.Identifier));
                Assert.Equal("Go left", scene.LocalisedStringTable.GetLocaleString(form.InteractionData.ItemData[0].TextGuid, journey.CurrentLocaleGuid));
            }
        }

        // Branch, check list, MCQ and option list forms: a deleted choice (the option list's third
        // heading) keeps its text on Cancel, so the interaction opens again; on OK the text goes.
        [Theory]
        [InlineData("Simple Branch")]
        [InlineData("Check List")]
        [InlineData("MCQ")]
        [InlineData("Option List")]
        public void DeletedChoiceKeepsItsTextOnCancelAndLosesItOnOk(string type)
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = NewJourney(dir);
            SceneFile scene = NewScene(journey, dir, "Scene1");
            InteractionManager manager = new InteractionManager();
            NewMainForm(journey, scene, manager);
            try
            {
                InteractionHandler handler = new InteractionHandler(manager);
                string name = null;
                // Creates an interaction of the given type, with at least one item to delete. The
                // option list gets three headings, the MCQ two questions and the others one added
                // option, and every dialog, the type picker included, is confirmed with OK.
                Answer(form =>
                {
                    if (form is NewInteractionForm)
                        Field<ComboBox>(form, "comboBoxInteractions").SelectedItem = type;
                    else if (form is OptionListInteractionForm)
                        Field<NumericUpDown>(form, "numericUpDownHeadings").Value = 3;
                    else if (form is MCQInteractionForm)
                        foreach (string question in new[] { "Q1", "Q2" })
                        {
                            foreach (string box in new[] { "textBoxQuestionText", "textBoxCorrectAnswer", "textBoxIncorrectAnswer1" })
                                Field<TextBox>(form, box).Text = question;
                            // Only the first question goes through Add; the second is stored by
                            // OK.
                            if (question == "Q1")
                                Field<Button>(form, "buttonAdd").PerformClick();
                        }
                    else
                        Field<Button>(form, "buttonOptionAdd").PerformClick();
                    Ok(form);
                }, () => name = handler.AddInteraction(journey, scene));

                // Reads, each time it is called, the text GUID the edit below deletes: the first
                // choice, the third heading or the first question's text.
                Func<Guid> first = () => manager.GetInteraction(name) switch
                {
                    BranchInteractionData b => b.ItemData[0].TextGuid,
                    CheckListInteractionData c => c.ItemData[0].TextGuid,
                    OptionListInteractionData o => o.ColumnHeadingTextGuids[2],
                    var m => ((MCQInteractionData)m).Questions[0].QuestionTextGuid,
                };
                Guid deleted = first();
                // The text is kept so it can be compared after Cancel.
                string text = scene.LocalisedStringTable.GetLocaleString(deleted, journey.CurrentLocaleGuid);
                // Cancel runs first, so the same interaction is still whole when OK runs.
                foreach (string button in new[] { "buttonCancel", "buttonOK" })
                {
                    Answer(form =>
                    {
                        // Dropping the heading count from 3 to 2 deletes the third heading; the
                        // other forms delete the selected item with their Delete button.
                        if (form is OptionListInteractionForm)
                            Field<NumericUpDown>(form, "numericUpDownHeadings").Value = 2;
                        else
                            Field<Button>(form, form is MCQInteractionForm ? "buttonDelete" : "buttonOptionDelete").PerformClick();
                        Field<Button>(form, button).PerformClick();
                    }, () => handler.EditInteraction(journey, scene, name));
                    // After Cancel the item is read again from the manager, so this checks both
                    // that the item is still there and that its text was kept.
                    if (button == "buttonCancel")
                        Assert.Equal(text, scene.LocalisedStringTable.GetLocaleString(first(), journey.CurrentLocaleGuid));
                }
                // After OK the deleted item's text has left the scene's table, so its GUID no
                // longer resolves.
                Assert.Throws<ApplicationException>(() => scene.LocalisedStringTable.GetLocalisedString(deleted));
            }
            finally
            {
                ResetMainForm();
            }
        }

        // Communication form: with the second of three pages picked, the third is deleted from its
        // right-click menu; the second is now the last, so Move Down is off and does nothing.
        [Fact]
        public void CommunicationPageDeletedBelowThePickedOneTurnsMoveDownOff()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = NewJourney(dir);
            SceneFile scene = NewScene(journey, dir, "Scene1");

            using (CommunicationInteractionForm form = new CommunicationInteractionForm(journey, scene, new InteractionManager(), "Communication1"))
            {
                form.Show();
                // The form starts with one page, so two Adds give three.
                Field<Button>(form, "buttonAdd").PerformClick();
                Field<Button>(form, "buttonAdd").PerformClick();
                IList pages = Field<IList>(form, "pages");
                // Each page object exposes its PictureBox through a property found by reflection.
                Func<int, PictureBox> page = i => (PictureBox)pages[i].GetType().GetProperty("PictureBox").GetValue(pages[i]);
                // OnClick and OnMouseEnter are protected, so they are called through reflection.
                // The click picks the second page, and the pointer then rests on the third, which
                // the right-click menu acts on.
                typeof(Control).GetMethod("OnClick", Any).Invoke(page(1), new object[] { EventArgs.Empty });
                typeof(Control).GetMethod("OnMouseEnter", Any).Invoke(page(2), new object[] { EventArgs.Empty });
                ContextMenuStrip menu = Field<ContextMenuStrip>(form, "contextMenuStripInteractionPages");
                // Opening the menu over the third page sets it up as the user's right-click would
                // before the delete item is clicked.
                menu.Show(page(2), new System.Drawing.Point(5, 5));
                Field<ToolStripMenuItem>(form, "deletePageToolStripMenuItem").PerformClick();
                menu.Close();

                Assert.Equal(2, pages.Count);
                Button moveDown = Field<Button>(form, "buttonMovePageDown");
                // The picked second page is now the last, so Move Down is off.
                Assert.False(moveDown.Enabled);
                // PerformClick does nothing on a disabled button, so the page count stays at two.
                moveDown.PerformClick();
                Assert.Equal(2, pages.Count);

                // The preview capture the page changes started runs before the form goes.
                Timer capture = Field<Timer>(form, "timer");
                // DoEvents keeps pumping messages until the capture timer has stopped itself, so
                // its tick doesn't run after the form is disposed.
                while (capture.Enabled)
                    Application.DoEvents();
            }
        }
    }
}
