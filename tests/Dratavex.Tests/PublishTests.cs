/*
 * Drives the authoring program's main window through reflection and simulated clicks to publish
 * and export a small journey, then checks the files those jobs write. Install prepares the program
 * folder, replaces the window's static error report with a Recorder proxy and shows a new
 * MainForm. NewScene builds a scene and Open saves it, loads the journey and selects the scene.
 * Publish and Export click menu items inside ClosingMessageBoxes, whose timer fills in the export
 * dialog and closes each message box. Install must run before NewScene, which reads
 * MainForm.TheMainForm, and every test that installs calls Uninstall in its finally block to
 * dispose the window and clear the statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Dratavex.IO;
using JalleNix;
using Xunit;
using static Dratavex.Tests.SceneEditingTests;

namespace Dratavex.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which these tests need because
    /// they share MainForm's static fields, the static error report and the program folder.
    /// </summary>
    [Collection("WinForms")]
    public class PublishTests
    {
        /// <summary>
        /// Covers private and public, static and instance members, so one set of flags reaches
        /// every field and method the tests read or set through reflection.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        // Records the messages an IReport is given; any other interface's calls do nothing.
        class Recorder : RealProxy
        {
            /// <summary>
            /// Filled by Invoke with one entry per Add... call, in call order. Tests mostly assert
            /// that every entry starts with "AddInfo".
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            public Recorder(Type type) : base(type) { }
            /// <summary>
            /// The transparent proxy implements the interface type given to the constructor, so the
            /// cast succeeds for that type and routes each call to Invoke.
            /// </summary>
            public T As<T>() { return (T)GetTransparentProxy(); }
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                // Only methods whose names start with "Add" are recorded, as the name and the
                // first argument. For example, AddError("Audio conversion failed") becomes
                // "AddError: Audio conversion failed".
                if (call.MethodName.StartsWith("Add")) Messages.Add(call.MethodName + ": " + call.Args[0]);
                // A bool-returning method answers true once any AddError entry has been recorded,
                // and false before that. Every other method returns null.
                object result = ((MethodInfo)call.MethodBase).ReturnType == typeof(bool) ? (object)(Messages.Count(m => m.StartsWith("AddError")) > 0) : null;
                // The call is completed with no out arguments, and the call's own context is
                // passed back.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        // The main window's report is made once, by its static constructor: the tests put it back.
        static readonly object MainReport = typeof(MainForm).GetField("errorReport", Any).GetValue(null);

        /// <summary>
        /// Encodes a blank 8 by 8 bitmap as PNG bytes. The result is the only byte-array argument
        /// given to the compiled object below.
        /// </summary>
        static byte[] Png()
        {
            // Both the bitmap and the stream are disposed when the block ends. ToArray copies the
            // bytes out before that happens.
            using (Bitmap bitmap = new Bitmap(8, 8))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        // The install beside the program: the data the build ships (theme packages, templates,
        // config, environment, player, the game player's stand-in) and the object the scene uses, then the main window,
        // made behind the licence check as the program does after login; returns the report
        // publishing writes to.
        static Recorder Install(string dir)
        {
            // Application.StartupPath is the folder the later assertions read published files
            // from, so the compiled object is written under it.
            string root = Application.StartupPath;
            TestPaths.InstallProgram();
            Directory.CreateDirectory(Path.Combine(root, "Objects"));
            // Each file holds just its own name as text, so the paths given to the compiled object
            // point at files that exist.
            foreach (string name in new[] { "m.model", "m.mtrl", "g.geo" }) File.WriteAllText(Path.Combine(dir, name), name);
            // The object is saved as Objects/PubCrate.compiledobject under the program folder.
            // That is the relative path NewScene gives the crate.
            new CompiledObjectFile("PubCrate", Path.Combine(dir, "m.model"), new List<string>(), Path.Combine(dir, "g.geo"), "", Png(), Path.Combine(dir, "m.mtrl"), "", new Dictionary<string, string>())
                .Save(null, Path.Combine(root, "Objects/PubCrate.compiledobject"));

            Recorder report = new Recorder(typeof(Dratavex.Error.IReport));
            // Swaps the window's static report for the proxy before the window is made. Uninstall
            // puts MainReport back.
            typeof(MainForm).GetField("errorReport", Any).SetValue(null, report.As<Dratavex.Error.IReport>());
            // Turned off before MainForm is constructed and shown.
            JalleNix.Properties.Settings.Default.ShowGettingStartedWizard = false;
            // The tests reach this window afterwards only through MainForm.TheMainForm. Uninstall
            // disposes it.
            new MainForm().Show();
            return report;
        }

        // The journey with the scene saved, opened in the main window and the scene selected.
        static void Open(LearningJourneyFile journey, SceneFile scene)
        {
            // The scene is written before the journey names it, so loading the journey can find
            // PubHall.scene.
            scene.Save(scene.PathName);
            // The file name matches the one NewScene gave the scene's path, and the guid ties the
            // entry to this scene.
            journey.SceneFileInfo.Add(new SceneInfo("PubHall.scene", "PubHall", scene.SceneGuid));
            journey.Save(journey.PathName);
            // LoadJourney is private, so it is called through reflection on the live window with
            // the journey's path.
            typeof(MainForm).GetMethod("LoadJourney", Any).Invoke(MainForm.TheMainForm, new object[] { journey.PathName });
            TreeView explorer = Field<TreeView>(MainForm.TheMainForm, "treeViewLJExplorer");
            // The first child of the first root node is the one scene just added. Selecting it is
            // what the scene's Publish menu item acts on.
            explorer.SelectedNode = explorer.Nodes[0].Nodes[0];
        }

        /// <summary>
        /// Undoes Install. The engine is disposed before the form that holds it, then the statics
        /// are cleared so the next test's new MainForm starts without a previous journey, scene or
        /// window.
        /// </summary>
        static void Uninstall()
        {
            Field<IDisposable>(MainForm.TheMainForm, "theEngine").Dispose();
            MainForm.TheMainForm.Dispose();
            foreach (string name in new[] { "theMainForm", "currentJourneyFile", "currentSceneFile" })
                typeof(MainForm).GetField(name, Any).SetValue(null, null);
            // Restores the report captured when the class was first used, so later tests and other
            // classes get the window's own report again.
            typeof(MainForm).GetField("errorReport", Any).SetValue(null, MainReport);
        }

        // The selected scene's Publish menu item.
        static List<string> Publish()
        {
            // The returned list holds the text of every message box shown during the click, so an
            // empty list means the publish raised none.
            return ClosingMessageBoxes(() => Field<ToolStripItem>(MainForm.TheMainForm, "contextScenePublish").PerformClick());
        }

        // File > Export Journey, its dialog answered with the platform (its index in the list), the
        // folder and, if given, more choices.
        static List<string> Export(int platform, string folder, Action<Form> more = null)
        {
            // The click opens the export dialog. ClosingMessageBoxes hands the dialog to this
            // callback, which sets the platform and folder, runs more and presses OK.
            return ClosingMessageBoxes(() => Field<ToolStripItem>(MainForm.TheMainForm, "menuFileExportLJ").PerformClick(), dialog =>
            {
                // Platform indices follow the list asserted later: 0 is Standalone, 1 is iPad /
                // iPhone, 2 and 3 are the two Internet entries.
                Field<ComboBox>(dialog, "comboBoxPlatform").SelectedIndex = platform;
                Field<TextBox>(dialog, "textBoxLocation").Text = folder;
                // Runs after the platform and folder are set and before OK, so extra choices such
                // as quality or locale go into the same export.
                more?.Invoke(dialog);
                Field<Button>(dialog, "buttonOK").PerformClick();
            });
        }

        // A scene with a crate, a communication and the logic "scene start -> display it".
        static SceneFile NewScene(string dir, LearningJourneyFile journey, InteractionManager interactions)
        {
            // Every string added below is stored under this locale, so publishing in the journey's
            // current locale finds them.
            Guid locale = journey.CurrentLocaleGuid;
            // The scene's path is dir/PubHall.scene, the same file name Open records in the
            // journey.
            SceneFile scene = new SceneFile(locale, Path.Combine(dir, "PubHall.scene"), "Environments/BlankEnvironment.compiledenvironment", "Characters/BlankPlayer.compiledcharacter");
            LocalisedStringTable strings = scene.LocalisedStringTable;
            // Each AddLocaleString call adds a text to the scene's table and passes its key to the
            // object. The crate points at the compiled object Install saved.
            scene.ObjectData["Crate1"] = new ObjectData("Objects/PubCrate.compiledobject", strings.AddLocaleString(locale, "Crate"), strings.AddLocaleString(locale, "A crate"),
                strings.AddLocaleString(locale, "A crate"), true, true, true, "None", Guid.Empty, 100f);
            // The publish test later expects the entity file to show this as "Translation 1 0 2".
            scene.ObjectData["Crate1"].Translation = new Dratavex.Maths.Position(1f, 0f, 2f);
            scene.ObjectData["Crate1"].RotationAngles = new Dratavex.Maths.Vector3(0f, 90f, 0f);
            scene.ObjectData["Crate1"].Scale = new Dratavex.Maths.Vector3(1f, 1f, 1f);
            CommunicationInteractionData greeting = new CommunicationInteractionData();
            greeting.Pages.Add(new CommunicationPageData(strings.AddLocaleString(locale, "Welcome to the hall")));
            // The key "Greeting" is the name the display node and the later tests use to refer to
            // this communication.
            scene.InteractionData["Greeting"] = greeting;
            // A guard placed without an interaction.
            scene.NPCData["Guard1"] = new NPCData("Characters/BlankPlayer.compiledcharacter", strings.AddLocaleString(locale, "Guard"), true, true, "None", 100f);
            // The manager gets its own copy of the scene's interaction dictionary, so logic built
            // on it can name "Greeting". Later changes to one dictionary are not seen in the
            // other.
            interactions.InteractionData = new Dictionary<string, InteractionData>(scene.InteractionData);

            // NodeColourManager is read from the live window, so Install must already have run.
            LogicDatabase logic = new LogicDatabase(interactions, MainForm.TheMainForm.NodeColourManager, LogicData.Context.RootLogic);
            LogicStartNode start = new LogicStartNode(logic, new Point(0, 0), "Scene start");
            DisplayCommunicationNode display = new DisplayCommunicationNode(logic, new Point(0, 200), "Greet");
            display.InteractionName = "Greeting";
            logic.AddNode(start);
            logic.AddNode(display);
            // Connects the start node's OnStart output to the display node's Display input, which
            // gives the logic "scene start, then show Greeting".
            logic.AddWire(new LogicWire("OnStart", "Display"), start.GetAnyCreationMarker(), display.GetAnyCreationMarker());
            // Wires are saved before nodes. Each BuildSaveData call is given the other collection
            // so the saved data can refer across them.
            foreach (LogicWire wire in logic.Wires) scene.WireData.Add(wire.BuildSaveData(logic.Nodes));
            foreach (LogicNode node in logic.Nodes) scene.NodeData.Add(node.BuildSaveData(logic.Wires));
            return scene;
        }

        // Runs body while closing, and collecting, any message box it shows; the export dialog
        // goes to answer.
        static List<string> ClosingMessageBoxes(Action body, Action<Form> answer = null)
        {
            List<string> texts = new List<string>();
            // This is the Windows Forms timer, so Tick runs on the UI thread only while messages
            // are pumped. That happens inside the modal dialogs and message boxes body opens.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Copies the open forms first, because closing a form changes
                    // Application.OpenForms and enumerating a changing collection would throw.
                    foreach (Form open in new ArrayList(Application.OpenForms))
                    {
                        // Each tick hands a visible export dialog to answer. Callers that expect
                        // the dialog always pass one.
                        if (open is ExportJourneyForm && open.Visible) answer(open);
                        // Message boxes are recognised by their runtime type name, and any other
                        // form is skipped.
                        if (open.GetType().Name != "MessageBoxForm") continue;
                        // The text is read from the box's private field before Close, so it is
                        // recorded even though the box never waits for a user.
                        texts.Add((string)open.GetType().GetField("msgbox_text", Any).GetValue(open));
                        open.Close();
                    }
                };
                // Started before body so the first tick can come as soon as body opens a modal
                // window. Disposing the timer at the end of the using block stops it.
                timer.Start();
                body();
            }
            return texts;
        }

        /// <summary>
        /// Reads a file the publish wrote under the program folder as folder/PubTrip/file, where
        /// PubTrip is the journey's file name without its extension.
        /// </summary>
        static string Published(string folder, string file)
        {
            return File.ReadAllText(Path.Combine(Application.StartupPath, folder, "PubTrip", file));
        }

        // Job 1 (publish a scene from its Publish menu item), job 2 (File > Export Journey for iOS,
        // where its textures go through the DDSToPVR converter, and standalone, then for another
        // locale), then cleaning up.
        [Fact]
        public void PublishedSceneIsExportedPerPlatformAndCleanedUp()
        {
            // Each value captured here is restored in the finally block: the current directory and
            // the export quality setting are both changed further down.
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "PubTrip.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            string cwd = Environment.CurrentDirectory;
            uint quality = JalleNix.Properties.Settings.Default.LastExportQualityLevel;
            string player = Path.Combine(Application.StartupPath, "AuthoringToolData", "Binaries", "ThinkingWorldsPlayer.exe");
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            try
            {
                Recorder report = Install(dir);
                InteractionManager interactions = new InteractionManager();
                SceneFile scene = NewScene(dir, journey, interactions);
                Open(journey, scene);

                // An empty list means no message box appeared. The next line then checks that the
                // report was given nothing but AddInfo calls.
                Assert.Empty(Publish());
                Assert.DoesNotContain(report.Messages, m => !m.StartsWith("AddInfo"));
                Assert.Contains("CollectionPanel", Published("Layouts", "PubHallAuthoredLayouts.txt"));
                // The entity file lays out the crate with a newline and tab indentation, and its
                // translation is the 1, 0, 2 set in NewScene.
                Assert.Contains("InteractionEntity \"Crate1\"\n\t{\n\t\tTranslation 1 0 2", Published("SceneGraphs", "PubHallEntities.txt"));
                // The logic's start runs the communication, which the interactions file lays out
                // on the default theme's communication panel with its text from the string bank.
                Assert.Contains("StartInteraction( CommunicationInteraction1_InteractionID", Published("CScripts", "PubHall.cscript"));
                Assert.Contains("StaticPage \"Page0\" \"CommsPanel\"", Published("Interactions", "PubHallInteractions.txt"));
                // NUL characters are removed first so the pattern sees the string key and the
                // greeting as plain text.
                Assert.Matches("\"String[0-9]+\" \"Welcome to the hall\"", Published("Strings", "PubHallStringBank.txt").Replace("\0", ""));

                // The trailing separator lets file names be appended directly, as in export +
                // "PubTrip.pak".
                string export = Path.Combine(dir, "export") + "/";
                // Index 1 is iPad / iPhone. The pack file is named after the journey inside the
                // chosen folder.
                Assert.Empty(Export(1, export));
                // Entry names are stored padded with NUL characters, so they are trimmed before
                // the Contains checks.
                List<string> packed = PackFile.Load(export + "PubTrip.pak").PackFileEntryHeaders.Select(e => e.RelativePathName.TrimEnd('\0')).ToList();
                Assert.Contains("CScripts/PubTrip/PubHall.cscript", packed);
                Assert.Contains("Textures/Common/DialogBoxes/ButtonBackground2.pvr", packed);
                Assert.Contains("Fonts/CustomFonts/PubTrip/Font1.pvr", packed);
                Assert.Contains("config.cfg", packed);
                // No error, nor a warning of missing dependencies.
                Assert.DoesNotContain(report.Messages, m => !m.StartsWith("AddInfo"));

                // Another quality level (the export dialog's slider) converts the textures again.
                string pvr = Path.Combine(Application.StartupPath, "Textures/Common/DialogBoxes/ButtonBackground2.pvr");
                // The converted texture's write time before the second iOS export. A later time
                // afterwards shows the conversion ran again.
                DateTime converted = File.GetLastWriteTime(pvr);
                // One above the last saved level, so the slider's value always differs from the
                // previous export. For example, a saved level of 2 sets the slider to 3 and
                // expects the setting to read 3 afterwards.
                int level = (int)JalleNix.Properties.Settings.Default.LastExportQualityLevel + 1;
                Export(1, export, dialog => Field<TrackBar>(dialog, "trackBarIOSQuality").Value = level);
                Assert.True(File.GetLastWriteTime(pvr) > converted);
                // The export dialog stores the chosen level back into the settings. The finally
                // block restores the value captured at the start.
                Assert.Equal((uint)level, JalleNix.Properties.Settings.Default.LastExportQualityLevel);

                // The standalone export packs the DDS textures themselves and copies the installed
                // game player (the build's stand-in) beside them.
                string standalone = Path.Combine(dir, "standalone");
                // Index 0 is Standalone. Its pack goes to pakfiles/export.pak under the chosen
                // folder, not to a file named after the journey.
                Export(0, standalone);
                packed = PackFile.Load(Path.Combine(standalone, "pakfiles", "export.pak")).PackFileEntryHeaders.Select(e => e.RelativePathName.TrimEnd('\0')).ToList();
                Assert.Contains("Textures/Common/DialogBoxes/ButtonBackground2.dds", packed);
                Assert.Contains("Strings/PubTrip/PubHallStringBank.txt", packed);
                // Byte-for-byte equality with the player under AuthoringToolData/Binaries shows
                // the export copied that file unchanged.
                Assert.Equal(File.ReadAllBytes(player), File.ReadAllBytes(Path.Combine(standalone, "ThinkingWorldsPlayer.exe")));

                // The web players' exports write the page, the web player's stand-ins and the packed journey.
                string[][] written = {
                    new[] { "generic.dcr", "generic.htm", "images/background.jpg", "images/progbar_empty.jpg", "images/progbar_filled.jpg", "metadata.txt", "packfiles/generic.zip", "packfiles/packfilemap.pfm" },
                    new[] { "TWJar.jar", "TW_Applet.html", "TW_DLL.dll.jar", "images/background.jpg", "images/progbar_empty.jpg", "images/progbar_filled.jpg", "metadata.txt", "packfiles/generic.zip", "packfiles/packfilemap.pfm" } };
                // Filled in by the dialog callback on each web export. Both exports see the same
                // list, so the last value is the one checked.
                List<string> offered = null;
                for (int web = 0; web < written.Length; web++)
                {
                    // A separate folder per web platform, so each listing holds only that export's
                    // files.
                    string page = Path.Combine(dir, "web" + web) + "/";
                    // web + 2 picks indices 2 and 3, the two Internet entries. The callback also
                    // captures the platform list's display strings.
                    Assert.Empty(Export(web + 2, page, dialog => offered = Field<ComboBox>(dialog, "comboBoxPlatform").Items.Cast<object>().Select(name => name.ToString()).ToList()));
                    // Paths are made relative to the folder and sorted ordinally, so uppercase
                    // sorts before lowercase, "TWJar.jar" before "TW_Applet.html", and both before
                    // "images/...".
                    Assert.Equal(written[web], Directory.GetFiles(page, "*", SearchOption.AllDirectories).Select(file => file.Substring(page.Length)).OrderBy(file => file, StringComparer.Ordinal));
                }
                Assert.Equal(new[] { "Standalone", "iPad / iPhone", "Internet (Shockwave)", "Internet (Java Applet)" }, offered);
                Assert.DoesNotContain(report.Messages, m => !m.StartsWith("AddInfo"));

                // Another locale is published with its own collect and leave texts.
                Guid french = Guid.NewGuid();
                // The added locale brings its own collect and leave texts, "Prendre" and "Partir".
                MainForm.CurrentJourneyFile.Locales.Add(french, new LocaleInfo("French", "Prendre", "Partir"));
                // The third entry of the locale list is chosen. The string bank check that follows
                // expects it to be the locale just added.
                Assert.Empty(Export(0, standalone, dialog => Field<ComboBox>(dialog, "comboBoxLocales").SelectedIndex = 2));
                // The standalone export also republishes under the program folder, so the string
                // bank read here now holds the new locale's collect text.
                Assert.Contains("\"Prendre\"", Published("Strings", "PubHallStringBank.txt").Replace("\0", ""));

                // Clean up works on the folders of the current directory, the program's own.
                Environment.CurrentDirectory = Application.StartupPath;
                Field<ToolStripItem>(MainForm.TheMainForm, "menuPublishCleanUp").PerformClick();
                // The published Layouts folder and the journey's own script folder are removed,
                // while the shared CScripts/Common folder is kept.
                Assert.False(Directory.Exists(Path.Combine(Application.StartupPath, "Layouts")));
                Assert.False(Directory.Exists(Path.Combine(Application.StartupPath, "CScripts", "PubTrip")));
                Assert.True(Directory.Exists(Path.Combine(Application.StartupPath, "CScripts", "Common")));
            }
            finally
            {
                // Runs even when an assertion fails, so later tests get back the directory, the
                // quality setting and a cleared main window.
                Environment.CurrentDirectory = cwd;
                JalleNix.Properties.Settings.Default.LastExportQualityLevel = quality;
                Uninstall();
            }
        }

        // Job: after File > Publish Journey, the toolbar's Run Player saves the journey and starts the
        // player (the build's stand-in) from the program's folder, which finds the world the publish named.
        [Fact]
        public void RunPlayerStartsThePlayerOnThePublishedWorld()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "PubTrip.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            string cwd = Environment.CurrentDirectory;
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            try
            {
                Install(dir);
                Open(journey, NewScene(dir, journey, new InteractionManager()));
                // Publishing and running the player both happen with the program folder as the
                // current directory.
                Environment.CurrentDirectory = Application.StartupPath;
                Assert.Empty(ClosingMessageBoxes(() => Field<ToolStripItem>(MainForm.TheMainForm, "menuFilePublishLJ").PerformClick()));
                // The journey file's write time after the publish. Run Player must save it again,
                // leaving a later time.
                DateTime saved = File.GetLastWriteTime(journey.PathName);
                // Waits just over a second so a new save records a write time that is measurably
                // later than the one just read.
                System.Threading.Thread.Sleep(1100);
                Assert.Empty(ClosingMessageBoxes(() => Field<ToolStripItem>(MainForm.TheMainForm, "toolStripButtonRunPlayer").PerformClick()));

                Assert.True(File.GetLastWriteTime(journey.PathName) > saved);
                // The process the Run Player button started is read from the window's field.
                System.Diagnostics.Process player = Field<System.Diagnostics.Process>(MainForm.TheMainForm, "WorldPlayerProcess");
                // Gives the player up to a minute to exit. An exit code of 0 means it ran on the
                // world the publish named.
                Assert.True(player.WaitForExit(60000));
                Assert.Equal(0, player.ExitCode);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Uninstall();
            }
        }

        // Job: while File > Publish Journey's progress shows, a click on the scene's Publish button
        // (the user's input, taken as the work pumps the thread's messages) starts nothing; once the
        // progress has closed, the click publishes the scene.
        [Fact]
        public void PublishButtonTakesNoClickWhileTheJourneyPublishes()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "PubTrip.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            try
            {
                Install(dir);
                Open(journey, NewScene(dir, journey, new InteractionManager()));
                Button publish = Field<Button>(MainForm.TheMainForm, "btnPublishScene");
                // clicks counts the clicks this test sends, and published counts how often the
                // button actually raised Click.
                int clicks = 0, published = 0;
                // Added after the window's own handlers, so it counts every Click the button
                // raises, including the one that publishes.
                publish.Click += delegate { published++; };
                // With a 1 ms interval, the timer ticks whenever the journey publish pumps
                // messages, standing for user input that arrives during the work.
                using (Timer user = new Timer { Interval = 1 })
                {
                    user.Tick += delegate
                    {
                        // Clicks only once, and only while a progress form is visible, so the
                        // click lands while the journey publish is still running.
                        if (clicks == 0 && Application.OpenForms.OfType<Dratavex.Progress.ProgressForm>().Any(progress => progress.Visible))
                        {
                            clicks++;
                            publish.PerformClick();
                        }
                    };
                    user.Start();
                    Assert.Empty(ClosingMessageBoxes(() => Field<ToolStripItem>(MainForm.TheMainForm, "menuFilePublishLJ").PerformClick()));
                }
                // Exactly one click was sent during the progress, and none of them raised Click.
                Assert.Equal(1, clicks);
                Assert.Equal(0, published);

                // Once the journey publish has finished, the same click publishes the scene and
                // raises Click once, with no message box.
                Assert.Empty(ClosingMessageBoxes(publish.PerformClick));
                Assert.Equal(1, published);
            }
            finally
            {
                Uninstall();
            }
        }

        // Job 1 with the shipped script templates: a scene whose quiz (MCQ) leads to a text compare
        // and a manipulate-entity node publishes a CScript holding the templates' functions.
        [Fact]
        public void SceneWithQuizCompareAndManipulateIncludesTheTemplates()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "PubTrip.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            // Turned on for this test only, and switched back off in the finally block.
            JalleNix.Properties.Settings.Default.AdditionalInteractionReporting = true;
            try
            {
                Recorder report = Install(dir);
                InteractionManager interactions = new InteractionManager();
                SceneFile scene = NewScene(dir, journey, interactions);
                // A marker the manipulate node moves the crate to, placed at 4, 0, 2 and turned 45
                // degrees.
                scene.MarkerData["Spot1"] = new MarkerData("Spot1") { Translation = new Dratavex.Maths.Position(4f, 0f, 2f), RotationAngles = new Dratavex.Maths.Vector3(0f, 45f, 0f), Scale = new Dratavex.Maths.Vector3(1f, 1f, 1f) };
                // The quiz form and the logic below find the scene and the interaction manager
                // through these statics. The finally block clears the scene again.
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, scene);
                typeof(MainForm).GetField("interactionManager", Any).SetValue(MainForm.TheMainForm, interactions);
                using (MCQInteractionForm form = new MCQInteractionForm(journey.CurrentLocaleGuid, scene.LocalisedStringTable, interactions, "Quiz"))
                {
                    // The form is never shown, so its Load handler is run directly to set up its
                    // controls before the text boxes are filled.
                    typeof(MCQInteractionForm).GetMethod("MCQInteractionForm_Load", Any).Invoke(form, new object[] { null, EventArgs.Empty });
                    // Fills in the question, the correct answer and one wrong answer, the least
                    // the quiz is given here.
                    foreach (string[] text in new[] { new[] { "textBoxQuestionText", "Sky colour?" }, new[] { "textBoxCorrectAnswer", "Blue" }, new[] { "textBoxIncorrectAnswer1", "Green" } })
                        ((TextBox)typeof(MCQInteractionForm).GetField(text[0], Any).GetValue(form)).Text = text[1];
                    // The OK handler builds the form's InteractionData from the filled fields, and
                    // it is read on the next line.
                    typeof(MCQInteractionForm).GetMethod("buttonOK_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
                    scene.InteractionData["Quiz"] = form.InteractionData;
                    // Registered with the manager as well as the scene, so the quiz node can name
                    // "Quiz".
                    interactions.AddInteraction("Quiz", form.InteractionData);
                }

                LogicDatabase logic = new LogicDatabase(interactions, MainForm.TheMainForm.NodeColourManager, LogicData.Context.RootLogic);
                LogicStartNode start = new LogicStartNode(logic, new Point(0, 0), "Scene start");
                InteractionControlNode quiz = new InteractionControlNode(logic, new Point(0, 100), "Ask") { EntityName = "Crate1", InteractionName = "Quiz" };
                StringCompareNode compare = new StringCompareNode(logic, new Point(0, 200), "Same");
                // Both text-or-variable properties are set to "Blue", the quiz's correct answer.
                foreach (TextOrVariableProperty text in compare.Properties.OfType<TextOrVariableProperty>()) text.Value = "Blue";
                ManipulateEntityNode move = new ManipulateEntityNode(logic, new Point(0, 300), "Move");
                // The first entity property is set to the crate and the last to the marker Spot1.
                move.Properties.OfType<EntityProperty>().First().EntityName = "Crate1";
                move.Properties.OfType<EntityProperty>().Last().EntityName = "Spot1";
                foreach (LogicNode node in new LogicNode[] { start, quiz, compare, move }) logic.AddNode(node);
                // The wires run start to quiz, quiz completion to the text compare, and the
                // compare's StartsWith output to the manipulate node.
                logic.AddWire(new LogicWire("OnStart", "Start"), start.GetAnyCreationMarker(), quiz.GetAnyCreationMarker());
                logic.AddWire(new LogicWire("OnInteractionComplete", "Test"), quiz.GetAnyCreationMarker(), compare.GetAnyCreationMarker());
                logic.AddWire(new LogicWire("StartsWith", "Manipulate"), compare.GetAnyCreationMarker(), move.GetAnyCreationMarker());
                // Writes the logic database's nodes and wires into the scene before Open saves it.
                SceneFileUpdater.UpdateSceneFileLogic(scene, logic);
                Open(journey, scene);

                Assert.Empty(Publish());
                Assert.DoesNotContain(report.Messages, m => !m.StartsWith("AddInfo"));
                // Each template is read from beside the program, the manipulate one sized for its one node.
                string script = Published("CScripts", "PubHall.cscript"), templates = Path.Combine(Application.StartupPath, "AuthoringToolData", "CScripts");
                // Each template's whole text must appear in the published script.
                Assert.Contains(File.ReadAllText(Path.Combine(templates, "MCQCommon.cscript")), script);
                Assert.Contains(File.ReadAllText(Path.Combine(templates, "StringFuncs.cscript")), script);
                // With a single manipulate node, the template's <NodeNumber> placeholder becomes
                // 1.
                Assert.Contains(File.ReadAllText(Path.Combine(templates, "ManipulateEntityGeneric.cscript")).Replace("<NodeNumber>", "1"), script);
                // The node reports the answer given to each question.
                Assert.Contains("QuizQ1AnswerLogicVariableValue := g_mcqResponses[ 0 ]", script);
            }
            finally
            {
                JalleNix.Properties.Settings.Default.AdditionalInteractionReporting = false;
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
                Uninstall();
            }
        }

        // Job 2 with SCORM: the internet page wraps a GetLMSValue() that reads each node's data
        // item into "variable-value" pairs, between the page templates the program ships.
        [Fact]
        public void ScormPageReadsEachDataItemIntoNamedPairs()
        {
            string dir = TestPaths.NewTempDirectory();
            // Copies the data folder from the test output into the program folder, where the page
            // templates below are read from.
            TestPaths.CopyTree(Path.Combine(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'), "AuthoringToolData"), Path.Combine(Application.StartupPath, "AuthoringToolData"));
            LogicDatabase logic = new LogicDatabase(new InteractionManager(), new NodeColourManager(), LogicData.Context.RootLogic);
            // Each pair is a variable name and the data item it reads, giving two nodes in order:
            // Score, then Place.
            foreach (string[] pair in new[] { new[] { "Score", "cmi.core.score.raw" }, new[] { "Place", "cmi.core.lesson_location" } })
            {
                GetScormDataNode node = new GetScormDataNode(logic, Point.Empty, "Get" + pair[0]);
                // Each node has exactly one variable property and one text property, so Single is
                // used for both.
                node.Properties.OfType<VariableProperty>().Single().VariableName = pair[0];
                node.Properties.OfType<TextProperty>().Single().Text = pair[1];
                logic.AddNode(node);
            }

            // Writes generic.htm into dir from the nodes in the logic database.
            GenericHTMLWithScormPublisher.CreateHTMFile(dir, logic);

            string page = File.ReadAllText(Path.Combine(dir, "generic.htm"));
            // The page starts with PreLogic.txt and ends with PostLogic.txt, with the generated
            // function between them.
            Assert.StartsWith(File.ReadAllText(Path.Combine(Application.StartupPath, "AuthoringToolData", "FilesForExport", "PreLogic.txt")), page);
            Assert.EndsWith(File.ReadAllText(Path.Combine(Application.StartupPath, "AuthoringToolData", "FilesForExport", "PostLogic.txt")), page);
            // The first pair is written with no leading comma. Its value is read with the node's
            // data item.
            Assert.Contains("result = result + \"Score-\";\n\t\n\tvalue = doLMSGetValue(\"cmi.core.score.raw\");", page);
            // Later pairs are preceded by a comma, so the result reads Score-, its value, then
            // ,Place- and its value.
            Assert.Contains("result = result + \",Place-\";", page);
        }

        // Job 3: a PNG texture goes to PVR through the converters beside the program (PNGToRAWi,
        // then RAWiToPVR); the intermediate RAWi file is removed.
        [Fact]
        public void PngTextureIsConvertedToPvrThroughRawi()
        {
            string dir = TestPaths.NewTempDirectory();
            string png = Path.Combine(dir, "wall.png"), pvr = Path.Combine(dir, "wall.pvr");
            // Width 4 and height 2, so the header check below can tell the two dimensions apart.
            using (Bitmap bitmap = new Bitmap(4, 2)) bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            PNGToPVRJob job = new PNGToPVRJob(png, pvr, 10, 0);

            // Runs the job through the batch processor, which records a status on it.
            new BatchProcessor().Process(new List<IBatchJob> { job });

            Assert.Equal(BatchProcessor.JobStatus.Success, job.Status);
            byte[] header = File.ReadAllBytes(pvr);
            // The first four bytes of the output must equal a fixed header value.
            Assert.Equal(0x03525650u, BitConverter.ToUInt32(header, 0));
            // The integer at byte 24 is the height, 2, and the one at byte 28 is the width, 4.
            Assert.Equal(new[] { 2, 4 }, new[] { BitConverter.ToInt32(header, 24), BitConverter.ToInt32(header, 28) });
            // The intermediate file beside the PNG, with a .rawi extension, must be gone once the
            // job succeeds.
            Assert.False(File.Exists(Path.ChangeExtension(png, ".rawi")));
        }

        // A sound that cannot be converted is reported, and its WAV still counts as a dependency
        // (missing, so the publish warns about it).
        [Fact]
        public void FailedOggConversionIsReportedAndItsWavListedMissing()
        {
            string dir = TestPaths.NewTempDirectory();
            // The name is relative to the program's Sounds folder, made from the temporary
            // folder's name plus broken.ogg.
            string name = Path.GetFileName(dir) + "/broken.ogg";
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Sounds", Path.GetFileName(dir)));
            // The file holds plain text rather than audio data, so the conversion cannot succeed.
            File.WriteAllText(Path.Combine(Application.StartupPath, "Sounds", name), "not a vorbis stream");
            // No window is made here, so only the static report is swapped, and the finally block
            // restores it.
            Recorder report = new Recorder(typeof(Dratavex.Error.IReport));
            typeof(MainForm).GetField("errorReport", Any).SetValue(null, report.As<Dratavex.Error.IReport>());
            try
            {
                DependencyCollection dependencies = new DependencyCollection(false);
                // The converter is private to the program's assembly, so it is found by type name
                // and invoked with the name list and the dependency collection.
                typeof(MainForm).Assembly.GetType("JalleNix.AudioConverter").GetMethod("ConvertOGGToWAV", Any).Invoke(null, new object[] { new[] { name }, dependencies });

                // Exactly one entry is expected: the failure reported once, with no other Add
                // calls.
                Assert.Equal(new[] { "AddError: Audio conversion failed" }, report.Messages);
                // The WAV path that would have been produced is still listed, but as missing.
                Assert.Contains(Path.Combine(Application.StartupPath, "Sounds", Path.ChangeExtension(name, ".wav")), dependencies.MissingPathNames);
            }
            finally
            {
                typeof(MainForm).GetField("errorReport", Any).SetValue(null, MainReport);
            }
        }

        // Job 1 with a variable shown in a text: two set nodes fill the text variable "Score" from
        // "Name", then the greeting shows "Score"; the scene publishes without an error.
        [Fact]
        public void TextVariableSetTwiceFromAnotherIsPublished()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "PubTrip.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            try
            {
                Recorder report = Install(dir);
                InteractionManager interactions = new InteractionManager();
                SceneFile scene = NewScene(dir, journey, interactions);
                // The greeting's first page now shows the Score variable in place of its fixed
                // text.
                scene.LocalisedStringTable.SetLocaleString(((CommunicationInteractionData)scene.InteractionData["Greeting"]).Pages[0].TextGuid, journey.CurrentLocaleGuid, "Welcome {ScoreLogicVariableValue}");
                // Both variables are scene-scoped text variables, matching the nodes' variable
                // names below.
                foreach (string name in new[] { "Score", "Name" })
                    scene.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Scene, name, LogicVariableData.VariableType.Text));
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, scene);

                LogicDatabase logic = new LogicDatabase(interactions, MainForm.TheMainForm.NodeColourManager, LogicData.Context.RootLogic);
                LogicStartNode start = new LogicStartNode(logic, new Point(0, 0), "Scene start");
                logic.AddNode(start);
                LogicNode previous = start;
                foreach (string name in new[] { "Set1", "Set2" })
                {
                    // Both set nodes sit at the same point, since only their wiring matters to the
                    // publish.
                    VariableSetNode set = new VariableSetNode(logic, new Point(0, 100), name);
                    set.Properties.OfType<VariableProperty>().Single().VariableName = "Score";
                    TextOrVariableProperty value = set.Properties.OfType<TextOrVariableProperty>().Single();
                    // Set to Variable mode, so the value is copied from Name instead of being
                    // literal text.
                    value.ValueMode = TextOrVariableProperty.Mode.Variable;
                    value.VariableName = "Name";
                    logic.AddNode(set);
                    // Set1 is fed from the start node's OnStart, and Set2 from Set1's OnSet,
                    // chaining start, Set1, Set2.
                    logic.AddWire(new LogicWire(previous == start ? "OnStart" : "OnSet", "SetVariable"), previous.GetAnyCreationMarker(), set.GetAnyCreationMarker());
                    previous = set;
                }
                DisplayCommunicationNode display = new DisplayCommunicationNode(logic, new Point(0, 300), "Greet");
                display.InteractionName = "Greeting";
                logic.AddNode(display);
                // The display runs after the second set, from its OnSet output.
                logic.AddWire(new LogicWire("OnSet", "Display"), previous.GetAnyCreationMarker(), display.GetAnyCreationMarker());
                SceneFileUpdater.UpdateSceneFileLogic(scene, logic);
                Open(journey, scene);

                Assert.Empty(Publish());
                Assert.DoesNotContain(report.Messages, m => !m.StartsWith("AddInfo"));
                // The script assigns Score from Name, as both set nodes do.
                Assert.Contains("ScoreLogicVariableValue := NameLogicVariableValue", Published("CScripts", "PubHall.cscript"));
            }
            finally
            {
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
                Uninstall();
            }
        }

        // Job 1 with a theme collection layout holding an image that was given no picture: the
        // publish leaves that image out and writes the layouts.
        [Fact]
        public void ImageWithNoPictureInTheThemeLayoutIsLeftOutOfThePublish()
        {
            string dir = TestPaths.NewTempDirectory();
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            try
            {
                Recorder report = Install(dir);
                string bare = Path.Combine(dir, "Bare.layout");
                // The default collection layout is written out to dir/Bare.layout so it can be
                // edited.
                MainForm.CollectionLayoutPackagePair.ExtractResource(ThemeGuids.DefaultCollectionLayoutGuid, bare, true);
                LayoutFile layout = LayoutFile.Load(bare);
                // An image control with an empty file path, at 10, 10 and 40 by 40.
                layout.Data.LayoutControls.Add(new LayoutImageFileData(Guid.NewGuid(), "Blank", false, new Rectangle(10, 10, 40, 40), "", false));
                layout.Save(bare);
                // AddResource returns the guid the edited layout is stored under. The journey's
                // first guid argument then uses it.
                Guid collection = MainForm.CollectionLayoutPackagePair.AddResource(bare);
                LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "PubTrip.journey"), collection, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
                Open(journey, NewScene(dir, journey, new InteractionManager()));

                Assert.Empty(Publish());
                Assert.DoesNotContain(report.Messages, m => !m.StartsWith("AddInfo"));
                // The layouts file is still written, with its collection panel, despite the image
                // with no file.
                Assert.Contains("CollectionPanel", Published("Layouts", "PubHallAuthoredLayouts.txt"));
            }
            finally
            {
                Uninstall();
            }
        }

        // Job 1 with a journey text variable: the journey's main script declares it a string and
        // clears it to empty text in Main.
        [Fact]
        public void JourneyTextVariableIsClearedToEmptyTextInMain()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "PubTrip.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            try
            {
                Recorder report = Install(dir);
                // A journey-scoped text variable, added before Open saves the journey.
                journey.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Journey, "Visitor", LogicVariableData.VariableType.Text));
                Open(journey, NewScene(dir, journey, new InteractionManager()));

                Assert.Empty(Publish());
                Assert.DoesNotContain(report.Messages, m => !m.StartsWith("AddInfo"));
                // The journey's main script is published under this fixed file name.
                string main = Published("CScripts", "E9129F437EA040568BAE1CE6BFC6344F.cscript");
                Assert.Contains("string VisitorLogicVariableValue", main);
                Assert.Contains("VisitorLogicVariableValue := \"\"", main);
            }
            finally
            {
                Uninstall();
            }
        }

        // Opens a new scene, holding the user camera Cam1, whose start shakes the named camera.
        static void OpenSceneWithShake(string dir, LearningJourneyFile journey, string camera)
        {
            InteractionManager interactions = new InteractionManager();
            SceneFile scene = NewScene(dir, journey, interactions);
            // A user camera, so the shake node can be pointed at Cam1.
            scene.CameraData["Cam1"] = new CameraData(CameraData.CameraType.User);
            typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, scene);
            LogicDatabase logic = new LogicDatabase(interactions, MainForm.TheMainForm.NodeColourManager, LogicData.Context.RootLogic);
            LogicStartNode start = new LogicStartNode(logic, new Point(0, 0), "Scene start");
            CameraShakeNode shake = new CameraShakeNode(logic, new Point(0, 100), "Shake");
            // The shake node's single entity property is set to the camera named by the caller,
            // either Cam1 or the player camera.
            shake.Properties.OfType<EntityProperty>().Single().EntityName = camera;
            logic.AddNode(start);
            logic.AddNode(shake);
            logic.AddWire(new LogicWire("OnStart", "Start"), start.GetAnyCreationMarker(), shake.GetAnyCreationMarker());
            SceneFileUpdater.UpdateSceneFileLogic(scene, logic);
            Open(journey, scene);
        }

        // Job 1 with a camera shake at scene start, published twice in one session: each
        // published script's loop updates the shake.
        [Fact]
        public void CameraShakeIsUpdatedInEveryPublish()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "PubTrip.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            try
            {
                Recorder report = Install(dir);
                OpenSceneWithShake(dir, journey, "Cam1");

                // Publishing twice in the same window checks that the second publish still writes
                // the shake update into the script.
                for (int publish = 0; publish < 2; publish++)
                {
                    Assert.Empty(Publish());
                    Assert.DoesNotContain(report.Messages, m => !m.StartsWith("AddInfo"));
                    Assert.Contains("UpdateCameraShake()", Published("CScripts", "PubHall.cscript"));
                }
            }
            finally
            {
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
                Uninstall();
            }
        }

        // Job 1 with a camera shake on the 3rd person player camera, which the node's camera list
        // offers: the scene publishes and the script shakes the follow camera.
        [Fact]
        public void CameraShakeOnThePlayerCameraIsPublished()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "PubTrip.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            try
            {
                Recorder report = Install(dir);
                OpenSceneWithShake(dir, journey, "3rd Person Player Camera");

                Assert.Empty(Publish());
                Assert.DoesNotContain(report.Messages, m => !m.StartsWith("AddInfo"));
                // Naming the 3rd person player camera makes the script shake the follow camera
                // entity.
                Assert.Contains("StartCameraShake( g_followCameraEntity,", Published("CScripts", "PubHall.cscript"));
            }
            finally
            {
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
                Uninstall();
            }
        }
    }
}
