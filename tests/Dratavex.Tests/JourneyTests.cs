/*
 * Tests that drive the journey editor's main window and dialogs through reflection on their
 * private fields and methods, working on journeys and scenes written to fresh temporary
 * directories. MakeJourney lays a journey out on disk, and WithMainForm creates the window, runs a
 * test body on it, then disposes its engine, nulls the window's static journey and scene and
 * reloads the settings. Answering and MessageBoxCaptions start a WinForms timer before calling
 * code that blocks in a modal loop. Its ticks answer the modal forms that come up: Answering
 * answers message boxes and queued dialogs in order, filling file dialogs for PickFile entries
 * found in the static picks map, while MessageBoxCaptions closes message boxes and records their
 * captions.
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

namespace Dratavex.Tests
{
    /// <summary>
    /// xUnit runs the tests of one named collection one after another, which these tests need
    /// because they share MainForm's statics, the application settings and the static picks map.
    /// </summary>
    [Collection("WinForms")]
    public class JourneyTests
    {
        /// <summary>
        /// Reads a non-public instance field found by name on the object's runtime type and casts
        /// it to T; a private field declared on a base class is not found, and a wrong name fails
        /// with a NullReferenceException.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Builds a journey object with Guid.Empty for each of its six Guid arguments; MakeJourney
        /// saves it, while the tests that use it directly never save it.
        /// </summary>
        static LearningJourneyFile NewJourney(string pathName)
        {
            return new LearningJourneyFile(pathName, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
        }

        /// <summary>
        /// Covers instance and static, public and non-public members, for lookups such as
        /// currentJourneyFile and errorReport that are static and set or read with a null target.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        // A journey "Trip" in dir with its scenes saved under dir/Trip, as the program lays them out.
        static string MakeJourney(string dir, params string[] scenes)
        {
            // The environment and player the scenes use, installed as the program ships them.
            SceneEditingTests.InstallEnvironmentAndPlayer();
            // The journey file is dir/Trip.journey; for MakeJourney(dir, "Hall", "Yard") the
            // scenes go to dir/Trip/Hall.scene and dir/Trip/Yard.scene.
            LearningJourneyFile journey = NewJourney(Path.Combine(dir, "Trip.journey"));
            // The scene folder has to exist before any scene is saved into it.
            Directory.CreateDirectory(Path.Combine(dir, "Trip"));
            foreach (string name in scenes)
            {
                // Each scene uses the journey's current locale Guid and the blank environment and
                // player paths, which are relative to the installed program.
                SceneFile scene = new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, "Trip", name + ".scene"), "Environments/BlankEnvironment.compiledenvironment", "Characters/BlankPlayer.compiledcharacter");
                scene.Save(scene.PathName);
                // The entry holds the path relative to the journey's folder, the scene name and
                // the scene's Guid, and entries follow the order of the arguments, which the order
                // assertions in the tests rely on.
                journey.SceneFileInfo.Add(new SceneInfo(Path.Combine("Trip", name + ".scene"), name, scene.SceneGuid));
            }
            // Saved after the loop so the journey file lists every scene written above.
            journey.Save(journey.PathName);
            return journey.PathName;
        }

        // Runs body on a main window created behind the licence check, as the program does after
        // login, then releases its engine and puts back the statics and settings it changed.
        internal static void WithMainForm(Action<MainForm> body)
        {
            // Set before the window is created; the Reload in the finally block brings back the
            // stored value afterwards.
            JalleNix.Properties.Settings.Default.ShowGettingStartedWizard = false;
            // Each run logs into a new temporary directory.
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(TestPaths.NewTempDirectory(), "ToolLog.txt"));
            // The program files are installed before the window is constructed.
            TestPaths.InstallProgram();
            try
            {
                using (MainForm mainForm = new MainForm())
                {
                    // Show raises the window's load handling, and DoEvents then pumps the messages
                    // it queued, so the body starts on a fully shown window.
                    mainForm.Show();
                    Application.DoEvents();
                    // The engine is disposed in a finally block, so it is released even when the
                    // body throws, and before the using block disposes the form.
                    try { body(mainForm); }
                    finally { ((IDisposable)typeof(MainForm).GetField("theEngine", Any).GetValue(mainForm)).Dispose(); }
                }
            }
            finally
            {
                // Both fields are static, so the target is null; clearing them keeps a journey or
                // scene from this test out of the next one.
                typeof(MainForm).GetField("currentJourneyFile", Any).SetValue(null, null);
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
                // Drops any settings change a test made in memory and did not save.
                JalleNix.Properties.Settings.Default.Reload();
            }
        }

        // Runs run while answering the dialogs it opens: message boxes get reply, every other
        // dialog the next action (an action clicks through Later, so nested dialogs get answered
        // too); a PickFile action answers Mono's file dialog until it closes.
        internal static void Answering(DialogResult reply, Action run, params Action<Form>[] dialogs)
        {
            // Dialog actions are used strictly in the order given; message boxes never take one.
            Queue<Action<Form>> queue = new Queue<Action<Form>>(dialogs);
            // The top modal form seen on the previous tick; a form is only answered when two ticks
            // in a row see it.
            Form seen = null;
            // Keeps the first exception an action throws; later ones are dropped, and it is
            // rethrown once run returns.
            Exception failure = null;
            // A System.Windows.Forms timer ticks on the UI thread, so its handler runs inside the
            // modal loop that run blocks in, and inside the loops of any nested dialogs.
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    // The innermost open dialog is taken to be the last modal, visible form in
                    // Application.OpenForms.
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    // A dialog is answered on the tick after it is first seen, once it has settled.
                    if (top == null || top != seen) { seen = top; return; }
                    // Resetting seen means a form still open after it has been answered needs two
                    // more ticks before it is answered again, which gives a posted click time to
                    // close it.
                    seen = null;
                    string path;
                    // Every message box gets the same reply, whatever the queue holds.
                    if (top.GetType().Name == "MessageBoxForm") top.DialogResult = reply;
                    else if (queue.Count > 0 && picks.TryGetValue(queue.Peek(), out path) && top.GetType().Name == "DialogForm") Pick(top, path);
                    else
                    {
                        // A pick still at the head of the queue while a different dialog is on top
                        // means its file dialog has closed, so the pick is dropped and the next
                        // action answers this dialog.
                        if (queue.Count > 0 && picks.ContainsKey(queue.Peek())) queue.Dequeue();
                        // With no action left, the dialog is cancelled, so unexpected dialogs
                        // cannot hang the test.
                        try { if (queue.Count > 0) queue.Dequeue()(top); else top.DialogResult = DialogResult.Cancel; }
                        catch (Exception e) { failure = failure ?? e; top.DialogResult = DialogResult.Cancel; }
                    }
                };
                // The timer starts before run, because run does not return until its dialogs are
                // closed; the using block stops the timer afterwards.
                timer.Start();
                run();
            }
            if (failure != null) throw failure;
            // Every ordinary action must have been used; picks left in the queue are allowed,
            // because a pick is only dequeued when a later dialog appears.
            Assert.Empty(queue.Where(action => !picks.ContainsKey(action)));
        }

        /// <summary>
        /// Clicks a button field of the form by name; the click is posted, so the tick handler
        /// returns first, and any dialog the click opens is answered on later ticks.
        /// </summary>
        static void Later(Form form, string button)
        {
            // The field must implement IButtonControl, otherwise the cast fails when the posted
            // delegate runs.
            object control = form.GetType().GetField(button, Any).GetValue(form);
            form.BeginInvoke((Action)delegate { ((IButtonControl)control).PerformClick(); });
        }

        /// <summary>
        /// Maps each pick delegate to its path and is looked up by delegate identity; entries stay
        /// for later tests, and Add would throw on a delegate added twice.
        /// </summary>
        static Dictionary<Action<Form>, string> picks = new Dictionary<Action<Form>, string>();

        static Action<Form> PickFile(string path)
        {
            // Captures path, so each pick is a delegate of its own.
            Action<Form> pick = delegate { path.ToString(); };
            picks.Add(pick, path);
            return pick;
        }

        // Mono's file dialog: the path goes into its file name box, then Open/Save.
        static void Pick(Form dialog, string path)
        {
            // Collects every descendant control of the dialog, depth first, so nested name boxes
            // and buttons can be found.
            List<Control> controls = new List<Control>();
            Action<Control> walk = null;
            walk = delegate(Control c) { foreach (Control child in c.Controls) { controls.Add(child); walk(child); } };
            walk(dialog);
            // The file-type filter box shows a pattern containing "(*.", so the name box is the
            // first exact ComboBox whose text lacks it.
            controls.First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*.")).Text = path;
            Button open = (Button)controls.First(c => c is Button && (c.Text == "Open" || c.Text == "Save"));
            // Posted, like Later's click, so the tick handler returns before the dialog closes.
            dialog.BeginInvoke((Action)open.PerformClick);
        }

        /// <summary>
        /// Scene names in journey order, the form in which the tests compare scene lists.
        /// </summary>
        static List<string> SceneNames(LearningJourneyFile journey)
        {
            return journey.SceneFileInfo.Select(info => info.SceneName).ToList();
        }

        // Start page: the recent journeys and the example journey the install ships are listed,
        // Open Selected opens the chosen one into the explorer, and the recent menu opens another.
        [Fact]
        public void StartPageOpensARecentOrExampleJourney()
        {
            // The recent list holds the new journey and a path that is never created, so the start
            // page can be checked to leave out missing files.
            string dir = TestPaths.NewTempDirectory();
            string trip = MakeJourney(dir, "Hall", "Yard");
            string example = Path.Combine(Application.StartupPath, "ExampleJourneys", "ExampleJourney.journey");
            JalleNix.Properties.Settings.Default.LastOpenedJourneysList = new System.Collections.Specialized.StringCollection { trip, Path.Combine(dir, "Gone.journey") };
            WithMainForm(delegate(MainForm mainForm)
            {
                // Each list item's Tag holds the full journey path.
                ListView recent = Field<ListView>(mainForm, "listViewRecentJourneys");
                List<string> listed = recent.Items.Cast<ListViewItem>().Select(item => (string)item.Tag).ToList();
                Assert.Contains(trip, listed);
                Assert.Contains(example, listed);
                Assert.DoesNotContain(Path.Combine(dir, "Gone.journey"), listed);

                // Selects the trip only, then calls the button handler directly with a null
                // sender.
                recent.Items.Cast<ListViewItem>().First(item => (string)item.Tag == trip).Selected = true;
                Call(mainForm, "btnOpenSelected_Click", null, EventArgs.Empty);
                Assert.Equal(trip, MainForm.CurrentJourneyFile.PathName);
                TreeView explorer = Field<TreeView>(mainForm, "treeViewLJExplorer");
                // The explorer's root node holds the journey, and its children are the scenes in
                // journey order.
                Assert.Equal(new[] { "Hall", "Yard" }, explorer.Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text));

                // The previous selection is cleared so only the example journey is selected before
                // LoadRecentJourneyItem runs with no arguments.
                recent.SelectedItems.Clear();
                recent.Items.Cast<ListViewItem>().First(item => (string)item.Tag == example).Selected = true;
                Call(mainForm, "LoadRecentJourneyItem");
                Assert.Equal(example, MainForm.CurrentJourneyFile.PathName);
                Assert.Equal(new[] { "FirstScene" }, explorer.Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text));

                // The recent menu's items are also tagged with journey paths; OnMRUItemClick is
                // public, so it is called without reflection.
                ToolStripItem menuItem = Field<ToolStripMenuItem>(mainForm, "contextMRU").DropDownItems.Cast<ToolStripItem>().First(item => (string)item.Tag == trip);
                mainForm.OnMRUItemClick(menuItem, EventArgs.Empty);
                Assert.Equal(trip, MainForm.CurrentJourneyFile.PathName);
            });
        }

        // Managing scenes from the explorer: clone beside the source, rename (a name already taken
        // is refused, another one moves the file), move up, down, to top and bottom, and remove.
        [Fact]
        public void ScenesAreClonedRenamedMovedAndRemoved()
        {
            string dir = TestPaths.NewTempDirectory();
            string trip = MakeJourney(dir, "Hall", "Yard", "Zoo");
            WithMainForm(delegate(MainForm mainForm)
            {
                Call(mainForm, "LoadJourney", trip);
                LearningJourneyFile journey = MainForm.CurrentJourneyFile;
                TreeView explorer = Field<TreeView>(mainForm, "treeViewLJExplorer");
                // Finds a scene node by name, ignoring any leading asterisks on its text.
                Func<string, TreeNode> node = name => explorer.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text.TrimStart('*') == name);

                explorer.SelectedNode = node("Hall");
                // Only message boxes are expected here; any other dialog would be cancelled. The
                // clone is appended as the fourth scene, after Hall, Yard and Zoo.
                Answering(DialogResult.OK, () => Call(mainForm, "OnCloneScene", null, EventArgs.Empty));
                Assert.Equal(Path.Combine("Trip", "Copy of Hall.scene"), journey.SceneFileInfo[3].RelativePathName);
                Assert.True(File.Exists(Path.Combine(dir, "Trip", "Copy of Hall.scene")));

                explorer.SelectedNode = node("Yard");
                // The first name dialog gets the taken name Zoo and must be shown again; the
                // second checks that Yard.scene has not moved yet, then gives Garden.
                Answering(DialogResult.Yes, () => Call(mainForm, "OnRenameScene", null, EventArgs.Empty),
                    dialog => { dialog.Controls.OfType<TextBox>().First().Text = "Zoo"; Later(dialog, "buttonOK"); },
                    dialog => { Assert.True(File.Exists(Path.Combine(dir, "Trip", "Yard.scene"))); dialog.Controls.OfType<TextBox>().First().Text = "Garden"; Later(dialog, "buttonOK"); });
                // The renamed scene keeps Yard's position in the list.
                Assert.Equal(new[] { "Hall", "Garden", "Zoo", "Copy of Hall" }, SceneNames(journey));
                Assert.True(File.Exists(Path.Combine(dir, "Trip", "Garden.scene")));

                explorer.SelectedNode = node("Copy of Hall");
                // Copy of Hall starts last: moving it to the top puts it first, and moving it to
                // the bottom puts it back last.
                Call(mainForm, "OnMoveSceneToTop", null, EventArgs.Empty);
                Assert.Equal(new[] { "Copy of Hall", "Hall", "Garden", "Zoo" }, SceneNames(journey));
                Call(mainForm, "OnMoveSceneToBottom", null, EventArgs.Empty);
                Assert.Equal(new[] { "Hall", "Garden", "Zoo", "Copy of Hall" }, SceneNames(journey));
                explorer.SelectedNode = node("Zoo");
                // Zoo is third of four: up swaps it with Garden, and down swaps them back.
                Call(mainForm, "OnMoveSceneUp", null, EventArgs.Empty);
                Assert.Equal(new[] { "Hall", "Zoo", "Garden", "Copy of Hall" }, SceneNames(journey));
                Call(mainForm, "OnMoveSceneDown", null, EventArgs.Empty);
                Assert.Equal(new[] { "Hall", "Garden", "Zoo", "Copy of Hall" }, SceneNames(journey));

                explorer.SelectedNode = node("Hall");
                // The confirmation is answered Yes, and the journey is left changed and unsaved.
                Answering(DialogResult.Yes, () => Call(mainForm, "OnRemoveScene", null, EventArgs.Empty));
                Assert.Equal(new[] { "Garden", "Zoo", "Copy of Hall" }, SceneNames(journey));
                Assert.True(journey.IsDirty);
            });
        }

        // Scene selection of an imported journey takes its first scene.
        static void PickFirstScene(Form dialog)
        {
            // Takes the first scene of the imported journey's list and confirms with a posted OK.
            Field<ListBox>(dialog, "listBoxScenes").SelectedIndex = 0;
            Later(dialog, "buttonOK");
        }

        // File > New with an imported first scene, then Add > Imported Scene: the scene is copied
        // into the new journey's scene folder with a new Guid; importing it again under a taken
        // name asks for another name.
        [Fact]
        public void SceneIsImportedFromAnotherJourney()
        {
            string dir = TestPaths.NewTempDirectory();
            string other = MakeJourney(TestPaths.NewTempDirectory(), "Attic");
            WithMainForm(delegate(MainForm mainForm)
            {
                // The new-journey dialog is filled with the location, the name Trip and the
                // import-scene choice, then the file dialog is given the other journey and the
                // scene list takes its first scene, Attic.
                Answering(DialogResult.Yes, () => Field<ToolStripMenuItem>(mainForm, "menuFileNewLJ").PerformClick(),
                    dialog => { Field<TextBox>(dialog, "textBoxLocation").Text = dir; Field<TextBox>(dialog, "textBoxName").Text = "Trip"; Field<RadioButton>(dialog, "radioImportScene").Checked = true; Later(dialog, "buttonOK"); },
                    PickFile(other), PickFirstScene);
                // Importing Attic a second time takes the same file and scene, and the name now
                // clashes, so a name dialog gets Attic2.
                Answering(DialogResult.Yes, () => Field<ToolStripMenuItem>(mainForm, "contextJourneyAddImportedScene").PerformClick(), PickFile(other), PickFirstScene,
                    dialog => { dialog.Controls.OfType<TextBox>().First().Text = "Attic2"; Later(dialog, "buttonOK"); });

                LearningJourneyFile journey = MainForm.CurrentJourneyFile;
                Assert.Equal(new[] { "Attic", "Attic2" }, SceneNames(journey));
                Assert.Equal(Path.Combine("Trip", "Attic2.scene"), journey.SceneFileInfo[1].RelativePathName);
                // Loaded with nine null arguments, only to read the file's scene Guid.
                SceneFile imported = SceneFile.Load(Path.Combine(dir, "Trip", "Attic.scene"), null, null, null, null, null, null, null, null, null);
                // The journey records the first import's Guid, and the second import must have a
                // different one.
                Assert.Equal(journey.SceneFileInfo[0].SceneGuid, imported.SceneGuid);
                Assert.NotEqual(journey.SceneFileInfo[1].SceneGuid, imported.SceneGuid);
            });
        }

        // Add > Imported Scene of a scene whose Variable set node uses a variable it does not
        // declare: Missing Variable's Delete References and Create Variable (Scene) reach the
        // imported scene saved in the journey.
        [Fact]
        public void MissingVariableChoicesReachTheImportedScene()
        {
            string other = MakeJourney(TestPaths.NewTempDirectory(), "Hall");
            string hallFile = Path.Combine(Path.GetDirectoryName(other), "Trip", "Hall.scene");
            SceneFile hall = SceneFile.Load(hallFile, null, null, null, null, null, null, null, null, null);
            // An empty wire list for every border value, so the node has no connections.
            Dictionary<LogicNodeBorder.Border, List<int>> unwired = Enum.GetValues(typeof(LogicNodeBorder.Border)).Cast<LogicNodeBorder.Border>().ToDictionary(border => border, border => new List<int>());
            // A Variable set node naming Lives, which the scene does not declare.
            hall.NodeData.Add(new LogicNodeSaveData("Set Lives", "Variable set", typeof(VariableSetNode), new List<string> { "OnSet" }, new List<string> { "SetVariable" },
                new List<NodeProperty> { new VariableProperty("Variable", "Lives", VariableProperty.AllowedTypes.AnyVariable) }, 1, System.Drawing.Point.Empty, System.Drawing.Color.Empty, unwired));
            hall.Save(hallFile);
            string dir = TestPaths.NewTempDirectory();
            string trip = MakeJourney(dir, "Yard");
            WithMainForm(delegate(MainForm mainForm)
            {
                Call(mainForm, "LoadJourney", trip);
                // The first import answers the missing-variable dialog with Delete References.
                Answering(DialogResult.Yes, () => Field<ToolStripMenuItem>(mainForm, "contextJourneyAddImportedScene").PerformClick(), PickFile(other), PickFirstScene,
                    dialog => Later(dialog, "buttonDeleteReferences"));
                // The second import creates Lives as a whole number in scene scope; Hall is taken
                // by then, so the name dialog gets Hall2.
                Answering(DialogResult.Yes, () => Field<ToolStripMenuItem>(mainForm, "contextJourneyAddImportedScene").PerformClick(), PickFile(other), PickFirstScene,
                    dialog => { Field<RadioButton>(dialog, "radioButtonSceneScope").Checked = true; Field<RadioButton>(dialog, "radioButtonWholeNumberType").Checked = true; Later(dialog, "buttonCreateVariable"); },
                    dialog => { dialog.Controls.OfType<TextBox>().First().Text = "Hall2"; Later(dialog, "buttonOK"); });

                SceneFile deleted = SceneFile.Load(Path.Combine(dir, "Trip", "Hall.scene"), null, null, null, null, null, null, null, null, null);
                // Deleting the references leaves the node's variable name empty.
                Assert.Equal("", deleted.NodeData.Single().Properties.OfType<VariableProperty>().Single().VariableName);
                SceneFile created = SceneFile.Load(Path.Combine(dir, "Trip", "Hall2.scene"), null, null, null, null, null, null, null, null, null);
                Assert.Equal(LogicVariableData.ContextType.Scene, created.LogicVariables.Single(variable => variable.Name == "Lives").Context);
            });
        }

        // Unsaved changes are asked about at each File > Open and Exit (Cancel stays); Save As
        // copies the journey and its scenes under the new name and opens the copy; Exit answered
        // Yes saves the journey and, as closing the window does, the settings.
        [Fact]
        public void DirtyPromptSaveAsAndExit()
        {
            string dir = TestPaths.NewTempDirectory();
            string trip = MakeJourney(dir, "Hall", "Yard");
            WithMainForm(delegate(MainForm mainForm)
            {
                Call(mainForm, "LoadJourney", trip);
                // Marked changed so the prompts below are shown.
                mainForm.MarkCurrentJourneyDirty(true);
                // The prompt is answered No, and the open-file dialog that follows is cancelled,
                // since no action is queued.
                Answering(DialogResult.No, () => Field<ToolStripMenuItem>(mainForm, "menuFileOpenLJ").PerformClick());
                // Cancel at the prompt keeps the window open.
                Answering(DialogResult.Cancel, () => Field<ToolStripMenuItem>(mainForm, "menuFileExit").PerformClick());
                Assert.False(mainForm.IsDisposed);

                // The changes prompt is answered No before the new-file dialog is filled with the
                // name Tour.
                Answering(DialogResult.No, () => Call(mainForm, "OnSaveAs", null, EventArgs.Empty),
                    dialog => { Field<TextBox>(dialog, "textBoxLocation").Text = dir; Field<TextBox>(dialog, "textBoxName").Text = "Tour"; Later(dialog, "buttonOK"); });

                LearningJourneyFile copy = MainForm.CurrentJourneyFile;
                Assert.Equal(Path.Combine(dir, "Tour.journey"), copy.PathName);
                Assert.Equal(new[] { "Hall", "Yard" }, SceneNames(copy));
                Assert.True(File.Exists(Path.Combine(dir, "Tour", "Yard.scene")));
                // The original journey on disk still lists its two scenes after the copy.
                Assert.Equal(new[] { "Hall", "Yard" }, SceneNames(LearningJourneyFile.Load(trip, null, null, null, null, null, null)));

                mainForm.MarkCurrentJourneyDirty(true);
                // Yes at the prompt saves the copy, which leaves it not changed, and closes the
                // window.
                Answering(DialogResult.Yes, () => Field<ToolStripMenuItem>(mainForm, "menuFileExit").PerformClick());
                Assert.True(mainForm.IsDisposed);
                Assert.False(copy.IsDirty);
                // Reloading reads the stored settings, so the first recent entry shows that the
                // settings were saved on exit.
                JalleNix.Properties.Settings.Default.Reload();
                Assert.Equal(copy.PathName, JalleNix.Properties.Settings.Default.LastOpenedJourneysList[0]);
            });
        }

        // Journey properties on a new journey: every tab fills, a locale added in the dialog and
        // the theme kept are written back on OK and the journey is marked changed.
        [Fact]
        public void JourneyPropertiesAddALocaleToANewJourney()
        {
            string dir = TestPaths.NewTempDirectory();
            string trip = MakeJourney(dir, "Hall");
            WithMainForm(delegate(MainForm mainForm)
            {
                Call(mainForm, "LoadJourney", trip);
                LearningJourneyFile journey = MainForm.CurrentJourneyFile;
                // One text file is added as a resource to each of the six package pairs, and the
                // journey is set to use it.
                string layout = Path.Combine(dir, "Theme.layout");
                File.WriteAllText(layout, "layout");
                journey.SetCollectionLayoutGuid(MainForm.CollectionLayoutPackagePair.AddResource(layout), MainForm.CollectionLayoutPackagePair);
                journey.SetCommunicationLayoutGuid(MainForm.CommunicationLayoutPackagePair.AddResource(layout), MainForm.CommunicationLayoutPackagePair);
                journey.SetConversationLayoutGuid(MainForm.ConversationLayoutPackagePair.AddResource(layout), MainForm.ConversationLayoutPackagePair);
                journey.SetHUDGuid(MainForm.HUDPackagePair.AddResource(layout), MainForm.HUDPackagePair);
                journey.SetLoadingScreenGuid(MainForm.LoadingScreenPackagePair.AddResource(layout), MainForm.LoadingScreenPackagePair);
                journey.SetInventoryGuid(MainForm.InventoryPackagePair.AddResource(layout), MainForm.InventoryPackagePair);
                Guid hud = journey.HUDGuid;
                // Cleared so the final changed flag can only come from the dialog's OK.
                journey.IsDirty = false;

                // The first action selects the second tab and clicks Add, the second names the new
                // locale French, and the third closes the properties dialog with OK.
                Answering(DialogResult.OK, () => Call(mainForm, "OnJourneyProperties", null, EventArgs.Empty),
                    dialog => { Field<TabControl>(dialog, "tabControl").SelectedIndex = 1; Later(dialog, "buttonAdd"); },
                    dialog => { Field<TextBox>(dialog, "textBoxName").Text = "French"; Later(dialog, "buttonOK"); },
                    dialog => Later(dialog, "buttonOK"));

                Assert.Equal(new[] { "Default", "French" }, journey.Locales.Values.Select(locale => locale.LocaleName));
                Assert.Equal(hud, journey.HUDGuid);
                // W is checked as the player's forward key to show the settings tab kept the
                // journey's value.
                Assert.Equal(CScriptKeyboard.KeyboardKey.W, journey.ConfigSettings.PlayerForwardKey);
                Assert.True(journey.IsDirty);
            });
        }

        // Opening a scene checks it first: a scene whose environment is missing is not opened and,
        // when the repair is declined, the broken file is reported; a variable whose name starts
        // with a digit is offered for renaming before the scene opens; an accepted repair opens it.
        [Fact]
        public void EditingABrokenSceneChecksItFirst()
        {
            string dir = TestPaths.NewTempDirectory();
            string trip = MakeJourney(dir, "Broken", "BadVar");
            string broken = Path.Combine(dir, "Trip", "Broken.scene");
            SceneFile scene = SceneFile.Load(broken, null, null, null, null, null, null, null, null, null);
            // Points the environment at a file that is not installed.
            scene.EnvironmentData.EnvironmentFilePath = "Environments/JourneyTestsGone.compiledenvironment";
            scene.Save(broken);
            SceneFile badVar = SceneFile.Load(Path.Combine(dir, "Trip", "BadVar.scene"), null, null, null, null, null, null, null, null, null);
            // A variable whose name starts with a digit.
            badVar.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Scene, "1count", LogicVariableData.VariableType.WholeNumber));
            badVar.Save(badVar.PathName);
            WithMainForm(delegate(MainForm mainForm)
            {
                Call(mainForm, "LoadJourney", trip);
                TreeView explorer = Field<TreeView>(mainForm, "treeViewLJExplorer");
                // The error report is a static field of the window; it is cleared in a finally
                // block so errors from this test do not reach others.
                Dratavex.Error.IReport report = (Dratavex.Error.IReport)typeof(MainForm).GetField("errorReport", Any).GetValue(null);
                try
                {
                    explorer.SelectedNode = explorer.Nodes[0].Nodes[0];
                    // No declines the repair, so the scene is not opened and an error is reported.
                    Answering(DialogResult.No, () => Call(mainForm, "btnEditScene_Click", null, EventArgs.Empty));
                    Assert.True(report.HasErrors());
                    Assert.Null(MainForm.CurrentSceneFile);
                    report.Clear();

                    explorer.SelectedNode = explorer.Nodes[0].Nodes[1];
                    List<string> offered = new List<string>();
                    // Records the name the rename dialog offers, then replaces it with count.
                    Answering(DialogResult.Yes, () => Call(mainForm, "btnEditScene_Click", null, EventArgs.Empty),
                        dialog => { TextBox name = dialog.Controls.OfType<TextBox>().First(); offered.Add(name.Text); name.Text = "count"; Later(dialog, "buttonOK"); });
                    Assert.Equal(new[] { "1count" }, offered);

                    // Accepted, the resolver repairs the environment with the one picked by Browse.
                    explorer.SelectedNode = explorer.Nodes[0].Nodes[0];
                    string shipped = Path.Combine(Application.StartupPath, "Environments", "BlankEnvironment.compiledenvironment");
                    // The resolver selects the first missing environment and opens Browse, the
                    // file dialog picks the shipped environment, then Resolve is clicked directly
                    // and OK is posted.
                    Answering(DialogResult.Yes, () => Call(mainForm, "btnEditScene_Click", null, EventArgs.Empty),
                        resolver => { TreeView missing = Field<TreeView>(resolver, "treeViewDependencies"); missing.SelectedNode = missing.Nodes["Environment"].Nodes[0]; Later(resolver, "buttonBrowseEnvironments"); },
                        PickFile(shipped), resolver => { Field<Button>(resolver, "buttonResolveEnvironment").PerformClick(); Later(resolver, "buttonOk"); });
                    Assert.Equal("Broken", MainForm.CurrentSceneFile.Name);
                    // The repaired path is stored relative to the program's folder.
                    Assert.Equal(Path.Combine("Environments", "BlankEnvironment.compiledenvironment"), MainForm.CurrentSceneFile.EnvironmentData.EnvironmentFilePath);
                }
                finally
                {
                    report.Clear();
                }
            });
        }

        // File > New: the dialog offers the first free journey name and refuses one already on disk.
        [Fact]
        public void NewJourneyDialogOffersAFreeNameAndRefusesAnExistingFile()
        {
            string dir = TestPaths.NewTempDirectory();
            // An empty file takes the first numbered name.
            File.WriteAllText(Path.Combine(dir, "LearningJourney1.journey"), "");

            using (NewFileForm form = new NewFileForm(dir, "New Learning Journey", "LearningJourney", "journey", false))
            {
                form.Show();
                // LearningJourney1 is taken, so the dialog offers LearningJourney2.
                Assert.Equal("LearningJourney2", form.NewFileName);
                Assert.Equal(Path.Combine(dir, "LearningJourney2.journey"), form.NewFilePath);
                Assert.True(Field<Button>(form, "buttonOK").Enabled);

                Field<TextBox>(form, "textBoxName").Text = "LearningJourney1";
                Assert.False(Field<Button>(form, "buttonOK").Enabled);
                Assert.Equal("File exists at specified location", Field<Label>(form, "labelWarning").Text);

                // A name containing a space also disables OK.
                Field<TextBox>(form, "textBoxName").Text = "Learning Journey";
                Assert.False(Field<Button>(form, "buttonOK").Enabled);
            }
        }

        /// <summary>
        /// Invokes a non-public instance method by name. The params array lets Call(x, "m", null,
        /// EventArgs.Empty) pass two arguments and Call(x, "m") pass none. An exception from the
        /// method arrives wrapped in a TargetInvocationException, and overloaded names fail the
        /// lookup.
        /// </summary>
        static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        // Journey properties, CSV export then import: a text changed in the CSV comes back into the
        // scene's string table under its locale.
        [Fact]
        public void SceneTextChangedInTheExportedCsvIsImportedBack()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = NewJourney(Path.Combine(dir, "J.journey"));
            SceneFile scene = new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, "S.scene"), "Environments\\E.compiledenvironment", "Characters\\P.compiledcharacter");
            Guid playerName = scene.PlayerCharacterData.PlayerNameStringGuid;
            // The player name string is given the text Player in the journey's current locale.
            scene.LocalisedStringTable.SetLocaleString(playerName, journey.CurrentLocaleGuid, "Player");
            string csv = Path.Combine(dir, "texts.csv");

            using (JourneyPropertiesForm form = new JourneyPropertiesForm(journey, null))
            {
                // The locales field is set directly, because the row methods are called without
                // showing the form.
                form.GetType().GetField("locales", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, journey.Locales);
                List<Dratavex.Utils.CSVParser.CSVRow> rows = new List<Dratavex.Utils.CSVParser.CSVRow>();
                Call(form, "AddJourneyRows", rows);
                Call(form, "AddSceneRows", rows, scene);
                Dratavex.Utils.CSVParser.ExportCSV(csv, rows);

                // Changes Player to Alex, relying on the exported row ending with that text
                // followed by CRLF.
                File.WriteAllText(csv, File.ReadAllText(csv).Replace(",Player\r\n", ",Alex\r\n"));
                rows = Dratavex.Utils.CSVParser.ImportCSV(csv);
                // Journey rows are imported before scene rows, the same order in which they were
                // exported.
                Call(form, "ImportJourneyText", rows);
                Call(form, "ImportSceneText", rows, scene);
            }

            Assert.Equal("Alex", scene.LocalisedStringTable.GetLocaleString(playerName, journey.CurrentLocaleGuid));
        }

        // Checking a scene: each missing file is reported once, however many entries use it.
        [Fact]
        public void SceneCheckReportsEachMissingFileOnce()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = NewJourney(Path.Combine(dir, "J.journey"));
            // Both the environment and the player character are missing files.
            SceneFile scene = new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, "S.scene"), "Environments\\Gone.compiledenvironment", "Characters\\Gone.compiledcharacter");
            // Two guards use the player's missing character, so three entries share one file.
            scene.NPCData.Add("Guard1", new NPCData("Characters\\Gone.compiledcharacter", Guid.NewGuid(), true, true, "None", 100f));
            scene.NPCData.Add("Guard2", new NPCData("Characters\\Gone.compiledcharacter", Guid.NewGuid(), true, true, "None", 100f));

            List<BrokenSceneDependency> broken;
            Assert.False(SceneDependencyChecker.CheckDependencies(scene, out broken));

            // The shared character is reported once, for the player, followed by the environment.
            Assert.Equal(2, broken.Count);
            Assert.Same(scene.PlayerCharacterData, broken[0].Data);
            Assert.Same(scene.EnvironmentData, broken[1].Data);
        }

        // Tool options: OK stores the ticked options in the settings; Cancel leaves them.
        [Fact]
        public void ToolOptionsAreStoredOnOkOnly()
        {
            // The setting is put back and saved in the finally block, whatever the assertions do.
            bool before = JalleNix.Properties.Settings.Default.EditSceneOnJourneyLoad;
            try
            {
                using (ToolOptionsForm form = new ToolOptionsForm())
                {
                    form.Show();
                    Field<CheckBox>(form, "checkBoxEditSceneOnJourneyLoad").Checked = !before;
                    // Cancel leaves the stored setting as it was.
                    Field<Button>(form, "buttonCancel").PerformClick();
                    Assert.Equal(before, JalleNix.Properties.Settings.Default.EditSceneOnJourneyLoad);
                }
                using (ToolOptionsForm form = new ToolOptionsForm())
                {
                    form.Show();
                    Field<CheckBox>(form, "checkBoxEditSceneOnJourneyLoad").Checked = !before;
                    // OK closes the form with an OK result and stores the flipped value.
                    Field<Button>(form, "buttonOK").PerformClick();
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    Assert.Equal(!before, JalleNix.Properties.Settings.Default.EditSceneOnJourneyLoad);
                }
            }
            finally
            {
                JalleNix.Properties.Settings.Default.EditSceneOnJourneyLoad = before;
                JalleNix.Properties.Settings.Default.Save();
            }
        }

        // A new scene saved and loaded back has what editing it reads: the "User" camera, placed,
        // and a logic zoom the canvas accepts.
        [Fact]
        public void NewSceneLoadsBackWithTheUserCameraAndAValidZoom()
        {
            string dir = TestPaths.NewTempDirectory();
            // Saved straight after construction, with no editing, then loaded back.
            new SceneFile(Guid.Empty, Path.Combine(dir, "S.scene"), "Environments/E.compiledenvironment", "Characters/P.compiledcharacter").Save(Path.Combine(dir, "S.scene"));
            SceneFile scene = SceneFile.Load(Path.Combine(dir, "S.scene"), null, null, null, null, null, null, null, null, null);

            Assert.Equal("User", scene.CurrentCamera);
            Assert.Equal(0f, scene.CameraData["User"].PointOfInterest.X);
            Assert.InRange(scene.ZoomLevel, TalraTec.Canvas.MinimumZoom, TalraTec.Canvas.MaximumZoom);
        }

        // Importing a scene: with one locale on each side the locales are paired without asking.
        [Fact]
        public void ImportedSceneLocaleIsPairedWhenEachJourneyHasOne()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile current = NewJourney(Path.Combine(dir, "Current.journey"));
            LearningJourneyFile imported = NewJourney(Path.Combine(dir, "Imported.journey"));

            using (LocaleSwitchForm form = new LocaleSwitchForm(imported, null, current))
            {
                // ShowDialog returns OK with no timer answering it, so the form closes on its own
                // when each side has one locale.
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal(current.CurrentLocaleGuid, form.LocalePairing[imported.CurrentLocaleGuid]);
                // The only pairing maps the imported locale to the current one.
                Assert.Single(form.LocalePairing);
            }
        }

        // A Java export that fails, here on a published file gone before the pack is built, tells
        // the user so instead of ending as if it had succeeded.
        [Fact]
        public void FailedJavaExportIsReportedToTheUser()
        {
            TestPaths.InstallProgram();
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(TestPaths.NewTempDirectory(), "ToolLog.txt"));
            // A file under the installed program that is never created.
            string gone = Path.Combine(Application.StartupPath, "CScripts", "Common", "Gone.txt");
            foreach (JourneyExporter.Platform platform in new[] { JourneyExporter.Platform.Internet_JavaApplet, JourneyExporter.Platform.Internet_JavaWebStart })
            {
                // Both Java platforms must show exactly one message box, captioned Export Error.
                List<string> shown = MessageBoxCaptions(() => JourneyExporter.Export("Trip", TestPaths.NewTempDirectory() + Path.DirectorySeparatorChar, platform,
                    new List<string> { gone }, new List<string>(), new Dictionary<string, string>(), false, null));
                Assert.Equal(new[] { "Export Error" }, shown);
            }
        }

        // Runs run while closing, and collecting the captions of, the message boxes it shows.
        static List<string> MessageBoxCaptions(Action run)
        {
            List<string> shown = new List<string>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    // Only message boxes are handled here; other dialogs are left open.
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f.GetType().Name == "MessageBoxForm");
                    // Checking for DialogResult.None keeps a box from being recorded twice while
                    // it is still closing.
                    if (box != null && box.DialogResult == DialogResult.None) { shown.Add(box.Text); box.DialogResult = DialogResult.OK; }
                };
                timer.Start();
                run();
            }
            return shown;
        }

        // The internet exports pack a dependant file under the alias the publish gave it, as the
        // standalone and iOS exports do, so a model the scene graph names under VBS2\userDir is found.
        [Fact]
        public void InternetExportPacksDependantFilesUnderTheirAliases()
        {
            TestPaths.InstallProgram();
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(TestPaths.NewTempDirectory(), "ToolLog.txt"));
            // A model file written under the install's import folder for the test.
            string model = Path.Combine(Application.StartupPath, "VBS2", "importDir", "PBOExtract", "JourneyTests", "crate.p3d");
            Directory.CreateDirectory(Path.GetDirectoryName(model));
            File.WriteAllText(model, "crate");
            DependencyCollection dependencies = new DependencyCollection(false);
            // The alias prefix applies only to files added while it is pushed.
            dependencies.PushFileAliasPefix(@"VBS2\userDir\");
            dependencies.AddDependantFile(model);
            dependencies.PopFileAliasPefix();
            foreach (JourneyExporter.Platform platform in new[] { JourneyExporter.Platform.Internet_Shockwave, JourneyExporter.Platform.Internet_JavaApplet, JourneyExporter.Platform.Internet_JavaWebStart })
            {
                string export = TestPaths.NewTempDirectory() + Path.DirectorySeparatorChar;
                // Any message boxes shown are closed, and their captions are not checked here.
                MessageBoxCaptions(() => JourneyExporter.Export("Trip", export, platform,
                    new List<string>(dependencies.PathNames), new List<string>(), dependencies.FileAliases, false, null));
                // The generated pack is copied out of packfiles/generic.zip into its own file so
                // PackFile can load it.
                string pak = Path.Combine(TestPaths.NewTempDirectory(), "export.pak");
                using (ICSharpCode.SharpZipLib.Zip.ZipFile zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(Path.Combine(export, "packfiles", "generic.zip")))
                using (Stream packed = zip.GetInputStream(zip.GetEntry("export.pak")))
                using (FileStream file = File.Create(pak))
                    packed.CopyTo(file);
                // Entry names are trimmed of trailing NUL characters before the forward-slash
                // alias is looked for.
                Assert.Contains("VBS2/userDir/crate.p3d", PackFile.Load(pak).PackFileEntryHeaders.Select(entry => entry.RelativePathName.TrimEnd('\0')));
            }
        }

        // A Java export whose archive cannot be made, here for a file left in its packfiles folder
        // that another program holds open, tells the user so, as the Shockwave export does.
        [Fact]
        public void JavaExportThatCannotMakeItsArchiveIsReported()
        {
            TestPaths.InstallProgram();
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(TestPaths.NewTempDirectory(), "ToolLog.txt"));
            foreach (JourneyExporter.Platform platform in new[] { JourneyExporter.Platform.Internet_JavaApplet, JourneyExporter.Platform.Internet_JavaWebStart })
            {
                string export = TestPaths.NewTempDirectory() + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(Path.Combine(export, "packfiles", "videos"));
                // FileShare.None keeps the file locked until the export has run.
                using (new FileStream(Path.Combine(export, "packfiles", "videos", "intro.wmv"), FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    Assert.Equal(new[] { "Unexpected Export Error" }, MessageBoxCaptions(() => JourneyExporter.Export("Trip", export, platform,
                        new List<string>(), new List<string>(), new Dictionary<string, string>(), false, null)));
                }
            }
        }

        // A scene saved with the logic zoom 0 that new scenes had before they started at 1.
        static void SaveWithZoomZero(string scenePath)
        {
            // Sets the logic zoom of a saved scene to 0 and writes the file again.
            SceneFile scene = SceneFile.Load(scenePath, null, null, null, null, null, null, null, null, null);
            scene.ZoomLevel = 0;
            scene.Save(scenePath);
        }

        // A journey publish in which a scene's publish throws is no success, so the export that
        // asked for it does not pack a half-published journey: here the config file the scene's
        // world is written into is held open by another program, and then a scene's logic
        // cannot be laid out.
        [Fact]
        public void JourneyPublishWhoseScenePublishThrowsFails()
        {
            string dir = TestPaths.NewTempDirectory();
            string trip = MakeJourney(dir, "Hall");
            WithMainForm(delegate(MainForm mainForm)
            {
                Call(mainForm, "LoadJourney", trip);
                // The PublishJourney overload is chosen by its three parameter types.
                MethodInfo publishJourney = typeof(MainForm).GetMethod("PublishJourney", Any, null, new[] { typeof(JourneyExporter.Platform), typeof(DependencyCollection), typeof(FontHandler) }, null);
                Func<bool> publish = () => (bool)publishJourney.Invoke(mainForm, new object[] { JourneyExporter.Platform.Standalone, new DependencyCollection(false), new FontHandler("Trip") });
                bool published = true;
                // The install's config.cfg is held with FileShare.None while publishing, which
                // must show one message box captioned Exception! and return false.
                using (new FileStream(Path.Combine(Application.StartupPath, "config.cfg"), FileMode.Open, FileAccess.Read, FileShare.None))
                    Assert.Equal(new[] { "Exception!" }, MessageBoxCaptions(() => published = publish()));
                Assert.False(published);

                // With the scene's zoom at 0, publishing shows exactly one message box of any
                // caption and returns false.
                SaveWithZoomZero(Path.Combine(dir, "Trip", "Hall.scene"));
                published = true;
                Assert.Single(MessageBoxCaptions(() => published = publish()));
                Assert.False(published);
            });
        }

        // A journey publish in which a scene throws, here one saved with the logic zoom 0, puts
        // back what it set for the publish: the scene open in the editor stays the current one
        // with its logic, reference validation is on again and the culture is the user's.
        [Fact]
        public void JourneyPublishThatThrowsPutsBackTheEditedScene()
        {
            string dir = TestPaths.NewTempDirectory();
            string trip = MakeJourney(dir, "Hall", "Yard");
            SaveWithZoomZero(Path.Combine(dir, "Trip", "Yard.scene"));
            // The user's culture is saved and set back in the finally block.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // The culture is set to de-DE before the window exists, so the test can check that
                // the publish restores it afterwards.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                WithMainForm(delegate(MainForm mainForm)
                {
                    Call(mainForm, "LoadJourney", trip);
                    TreeView explorer = Field<TreeView>(mainForm, "treeViewLJExplorer");
                    explorer.SelectedNode = explorer.Nodes[0].Nodes[0];
                    // Opens Hall in the editor, answering any message box with OK.
                    Answering(DialogResult.OK, () => Call(mainForm, "btnEditScene_Click", null, EventArgs.Empty));
                    SceneFile hall = MainForm.CurrentSceneFile;
                    Assert.Equal("Hall", hall.Name);

                    // Publishing from the menu reaches Yard, saved with zoom 0, and shows exactly
                    // one message box.
                    Assert.Single(MessageBoxCaptions(() => Field<ToolStripMenuItem>(mainForm, "menuFilePublishLJ").PerformClick()));
                    Assert.Same(hall, MainForm.CurrentSceneFile);
                    Assert.True(mainForm.LogicDatabase.ValidateReferencesOnLoad);
                    Assert.Equal("de-DE", System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                });
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
