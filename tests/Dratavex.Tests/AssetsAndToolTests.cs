/*
 * Drives the editor's WinForms windows and its asset tools from xUnit tests. A timer answers each
 * modal dialog, so handlers that block while a dialog is open still run to the end. Helpers reach
 * private fields and handlers by reflection. They build a main window without running its
 * constructor, and they make compiled object and billboard files by driving the tool forms that
 * write them. Tests that replace static state (the main window's journey and scene, the asset
 * manager instance, user settings) put it back in finally blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Dratavex.Asset;
using Dratavex.IO;
using JalleNix;
using Xunit;

namespace Dratavex.Tests
{
    /// <summary>
    /// xUnit runs tests of one named collection one after another, which these tests need because
    /// they share Application.OpenForms, static fields and settings.
    /// </summary>
    [Collection("WinForms")]
    public class AssetsAndToolTests
    {
        /// <summary>
        /// Lets reflection find private and public members, both static and instance.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Reads a field by name from the owner's runtime type and casts it to T. A missing name
        /// gives a NullReferenceException, and a private field declared only on a base class is not
        /// found.
        /// </summary>
        static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);

        /// <summary>
        /// Invokes an event handler by name with the (sender, EventArgs) pair, passing the owner
        /// itself as sender. The method must take exactly those two parameters.
        /// </summary>
        static void Call(object owner, string name) => owner.GetType().GetMethod(name, Any).Invoke(owner, new object[] { owner, EventArgs.Empty });

        /// <summary>
        /// Yields every descendant control depth-first: each child comes first, then all of that
        /// child's descendants, found by recursion.
        /// </summary>
        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        // Runs show() while a timer answers each window it opens: file dialogs get fileName, other
        // dialogs are handed to answer (or closed); returns the titles and message box texts seen.
        internal static List<string> Answering(Action show, string fileName = null, Action<Form> answer = null)
        {
            List<string> seen = new List<string>();
            // A WinForms Timer ticks through the UI thread's message loop, so it still fires while
            // show() sits in a modal dialog's loop. Disposing it when show() returns ends the
            // ticks.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    // Copies OpenForms first, because closing a form inside the loop changes the
                    // collection being enumerated.
                    foreach (Form open in new ArrayList(Application.OpenForms))
                    {
                        // Only modal forms are answered; windows opened with Show, such as the
                        // main window or a tool form, are left alone.
                        if (!open.Modal)
                            continue;
                        // A form with a msgbox_text field is treated as a message box. Its text is
                        // recorded instead of its title, and it is never passed to answer, only
                        // closed.
                        FieldInfo text = open.GetType().GetField("msgbox_text", Any);
                        // One entry is added per modal form per tick, so a dialog that stays open
                        // across several ticks is recorded several times.
                        seen.Add(text != null ? (string)text.GetValue(open) : open.Text);
                        // File dialogs are matched by a type name ending in DialogForm and are
                        // filled in only when a file name was given; without one they fall through
                        // to answer or Close like any other dialog.
                        if (open.GetType().FullName.EndsWith("DialogForm") && fileName != null)
                        {
                            // The editable combo box takes the file name, then the Open or Save
                            // button is clicked to accept it.
                            foreach (Control c in All(open))
                                if (c is ComboBox box && box.DropDownStyle == ComboBoxStyle.DropDown)
                                    box.Text = fileName;
                            foreach (Control c in All(open))
                                if (c is Button b && (b.Text == "Open" || b.Text == "Save"))
                                    b.PerformClick();
                        }
                        else if (answer != null && text == null)
                            answer(open);
                        else
                            open.Close();
                    }
                };
                // Started before show() so the first tick, 200 ms later, lands inside the modal
                // loop show() enters.
                timer.Start();
                show();
            }
            // Entries are in the order the ticks saw them, so seen[0] is the first modal form that
            // was open.
            return seen;
        }

        // MainForm stands behind the licence check: the handlers get the main window with the
        // journey and scene it would hold.
        static MainForm NewMainForm(string dir, string journeyName = "J")
        {
            // No constructor runs, so only the fields set below hold values; any handler that uses
            // another field of the form gets its default.
            MainForm mainForm = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            // The static instance is set so that code reaching the main window through theMainForm
            // gets this object.
            typeof(MainForm).GetField("theMainForm", Any).SetValue(null, mainForm);
            typeof(MainForm).GetField("journeyTreeNode", Any).SetValue(mainForm, new TreeNode());
            // The journey's path is dir plus journeyName plus ".journey", so a test can choose the
            // name that later paths are built from.
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, journeyName + ".journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            typeof(MainForm).GetField("currentJourneyFile", Any).SetValue(null, journey);
            // The scene takes the journey's current locale guid and lies at dir\S.scene, with
            // relative environment and character paths.
            typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, "S.scene"), "Environments\\E.compiledenvironment", "Characters\\P.compiledcharacter"));
            return mainForm;
        }

        /// <summary>
        /// Clears the static journey and scene so later tests do not see them; theMainForm is left
        /// set.
        /// </summary>
        static void CloseMainForm()
        {
            typeof(MainForm).GetField("currentJourneyFile", Any).SetValue(null, null);
            typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
        }

        // A compiled object as ImageModelBuilder's Create writes it.
        static string NewCompiledObject()
        {
            // A fresh root with the folders the builder writes into: the compiled object, its
            // thumbnails and its models.
            string root = TestPaths.NewTempDirectory();
            foreach (string folder in new[] { "Objects", "Textures/Thumbnails/Objects", "Models/Objects" })
                Directory.CreateDirectory(Path.Combine(root, folder));
            // Settings is reached by name through the tool's assembly. Setting LastCreateLocation
            // to root makes the builder write under it.
            Type settings = typeof(ImageModelBuilder.MainForm).Assembly.GetType("ImageModelBuilder.Properties.Settings");
            settings.GetProperty("LastCreateLocation").SetValue(settings.GetProperty("Default").GetValue(null), root);
            string png = Path.Combine(root, "image.png");
            // A blank 64x64 bitmap saved as PNG is the image the quad is built from.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(64, 64))
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            using (var form = new ImageModelBuilder.MainForm())
            {
                form.Show();
                // The browse handler opens a file dialog, and Answering fills it with the PNG
                // path.
                Answering(() => Call(form, "buttonBrowse_Click"), png);
                // A random six-hex-digit suffix keeps names from colliding across runs.
                Field<TextBox>(form, "textBoxName").Text = "Quad " + Guid.NewGuid().ToString("N").Substring(0, 6);
                Call(form, "buttonCreateModel_Click");
            }
            // Root is new, so the Objects folder holds only the file just written and index 0 is
            // that file.
            return Directory.GetFiles(Path.Combine(root, "Objects"), "*.compiledobject")[0];
        }

        // A billboard of one animation of one frame as BillboardCreator's Compile writes it.
        static string NewCompiledBillboard()
        {
            // The current directory is saved so the finally block can restore it after the change
            // below.
            string root = TestPaths.NewTempDirectory(), png = Path.Combine(root, "frame.png"), current = Environment.CurrentDirectory;
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(8, 8))
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            Assembly creator = typeof(BillboardCreator.MainForm).Assembly;
            // Creates a BillboardCreator type by name, using non-public constructors as well; null
            // arguments pick the parameterless one.
            Func<string, object[], object> make = (type, args) => Activator.CreateInstance(creator.GetType("BillboardCreator." + type), Any, null, args, null);
            object frames = make("FrameBank", null), animations = make("AnimationsBank", null), walk = make("Animation", new object[] { "Walk" });
            // AddFrame returns the frame, whose ID is then added to the Walk animation with the
            // value 1f.
            object frame = frames.GetType().GetMethod("AddFrame").Invoke(frames, new object[] { png });
            walk.GetType().GetMethod("AddFrame").Invoke(walk, new[] { frame.GetType().GetProperty("ID").GetValue(frame), 1f });
            animations.GetType().GetMethod("AddAnimation").Invoke(animations, new[] { walk });
            Type settings = creator.GetType("BillboardCreator.Properties.Settings");
            // ATRoot is set to root, which is why the result is later looked for in
            // root\Billboards.
            settings.GetProperty("ATRoot").SetValue(settings.GetProperty("Default").GetValue(null), root);
            // The process's current directory is root while the form compiles, and is restored in
            // finally even if compiling throws.
            Environment.CurrentDirectory = root;
            try
            {
                using (var form = new BillboardCreator.MainForm())
                {
                    form.Show();
                    // The banks are swapped in after Show, so the form works on the frame and
                    // animation built above.
                    form.GetType().GetField("animationsBank", Any).SetValue(form, animations);
                    form.GetType().GetField("frameBank", Any).SetValue(form, frames);
                    Field<TextBox>(form, "textBoxName").Text = "Sign" + Guid.NewGuid().ToString("N").Substring(0, 6);
                    // The form's default thumbnail loads in the background first, as it does before
                    // a user can pick another.
                    PictureBox preview = Field<PictureBox>(form, "pictureBoxPreview");
                    // Waits up to 500 rounds of 10 ms, about five seconds, pumping messages so the
                    // background load can finish. Setting ImageLocation before that load completes
                    // could be overwritten by it.
                    for (int i = 0; i < 500 && (preview.Image == null || preview.Image == preview.InitialImage); i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                    preview.ImageLocation = png;
                    // ValidateForm is invoked so the form re-checks its fields after the name and
                    // image were set from code.
                    form.GetType().GetMethod("ValidateForm", Any).Invoke(form, null);
                    Field<ToolStripMenuItem>(form, "compileToolStripMenuItem").PerformClick();
                    // The form's error report window is disposed here after compiling.
                    Field<Form>(form, "errorReport").Dispose();
                }
            }
            finally { Environment.CurrentDirectory = current; }
            return Directory.GetFiles(Path.Combine(root, "Billboards"), "*.compiledbillboard")[0];
        }

        // Export assets: the package saved where the dialog says reads back with the asset.
        [Fact]
        public void ExportedAssetPackageReadsBackWithTheAsset()
        {
            string source = NewCompiledObject();
            string package = Path.Combine(Path.GetDirectoryName(source), "out.assets");
            // The ref argument starts empty and must come back as the path typed into the save
            // dialog.
            string destination = "";
            Answering(() => Assert.True(FileBrowser.SaveBrowseForAssetPackageFile(Path.GetDirectoryName(source), ref destination)), package);
            Assert.Equal(package, destination);
            // Root is two folders up from the object, the temp root. The trailing backslash makes
            // the package's relative path come out as Objects\name.compiledobject, as the assert
            // below expects.
            string root = Path.GetDirectoryName(Path.GetDirectoryName(source));
            AssetPackageBuilder.Build(Dratavex.Error.ReportFactory.CreateReportForm(), root + "\\", new[] { source }, destination);

            // LoadHeaders reads only the asset list; Load must run before GetAssetData can return
            // the bytes.
            AssetPackageFile read = AssetPackageFile.LoadHeaders(package);
            Guid guid = CompiledObjectFile.LoadHeader(source).AssetGuid;
            Assert.Equal(Path.Combine("Objects", Path.GetFileName(source)), read.AssetHeaders[guid].OriginalRelativePathName);
            read.Load();
            Assert.Equal(File.ReadAllBytes(source), read.GetAssetData(guid));
        }

        // Purchase: the refusing licence server leads to manual authorisation, which refuses a key
        // that is not valid for this machine; Licence Information and About open.
        [Fact]
        public void PurchaseFallsBackToManualAuthorisationWhichRefusesAForeignKey()
        {
            MainForm mainForm = NewMainForm(TestPaths.NewTempDirectory());
            try
            {
                bool refused = false;
                // The answer fills in a made-up key, clicks proceed, and reads whether the
                // not-valid label appeared before closing the dialog.
                List<string> seen = Answering(() => Call(mainForm, "OnPurchaseClick"), null, dialog =>
                {
                    Field<TextBox>(dialog, "tbLicenseKey").Text = "AAAAA-BBBBB-CCCCC-DDDDD-EEEEE";
                    Field<Button>(dialog, "proceed").PerformClick();
                    refused = Field<Label>(dialog, "labelNotValid").Visible;
                    dialog.Close();
                });
                // seen[0] is the title of the first modal dialog, the manual authorisation window.
                Assert.Equal("Manual Authorisation - New Features", seen[0]);
                Assert.True(refused);
                // Each of these handlers opens one modal dialog, whose title is the first entry
                // recorded.
                Assert.Equal("Licence Information", Answering(() => Call(mainForm, "OnLicenseInformation"))[0]);
                Assert.Equal("About " + Dratavex.Theme.ThemeManager.ProductName, Answering(() => Call(mainForm, "aboutJalleNixToolStripMenuItem_Click"))[0]);
            }
            finally { CloseMainForm(); }
        }

        // Import assets: a compiled object added through the dialog is copied into the program's
        // Objects folder and listed by the asset manager; the open scene is marked changed.
        [Fact]
        public void ImportedCompiledObjectIsListedByTheAssetManager()
        {
            string source = NewCompiledObject();
            Guid guid = CompiledObjectFile.LoadHeader(source).AssetGuid;
            MainForm mainForm = NewMainForm(TestPaths.NewTempDirectory());
            // The asset manager's static instance is saved so finally can restore it after the new
            // AssetManager below.
            FieldInfo instance = typeof(AssetManager).GetField("instance", Any);
            object before = instance.GetValue(null);
            // The import dialog can change the last asset directory setting, so it is saved and
            // restored.
            string lastDirectory = JalleNix.Properties.Settings.Default.LastAssetDirectory;
            AssetManager assets = new AssetManager();
            string imported = "";
            // The main window's start loads the assets, which makes their folders.
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Objects"));
            // Cleared so the assert after the import shows that importing set it.
            MainForm.CurrentSceneFile.IsDirty = false;
            try
            {
                // Import returns true only when the import reported errors, so false means it
                // succeeded.
                Assert.False(Import(() => Call(mainForm, "OnImportAssets"), source));
                imported = assets.GetCompiledAssetFilePath(guid);
                Assert.Equal(Path.Combine(Application.StartupPath, "Objects"), Path.GetDirectoryName(imported));
                Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(imported));
                Assert.Equal(guid, assets.GetCompiledObject(imported).AssetGuid);
                Assert.True(MainForm.CurrentSceneFile.IsDirty);
            }
            finally
            {
                // Cleanup runs only if the import got as far as a path; it removes the copied file
                // and the guid-named model and thumbnail folders beside the program.
                if (imported != "")
                {
                    File.Delete(imported);
                    Directory.Delete(Path.Combine(Application.StartupPath, "Models", "Objects", guid.ToString()), true);
                    Directory.Delete(Path.Combine(Application.StartupPath, "Textures", "Thumbnails", "Objects", guid.ToString()), true);
                }
                instance.SetValue(null, before);
                JalleNix.Properties.Settings.Default.LastAssetDirectory = lastDirectory;
                CloseMainForm();
            }
        }

        // Tools > Import assets, answered with the file: adds it, selects all, imports, runs
        // beforeDone on the dialog and is done; true when the import reported errors.
        static bool Import(Action open, string source, Action<Form> beforeDone = null)
        {
            bool driven = false, failed = false;
            Answering(open, source, dialog =>
            {
                // answer runs on every tick for every modal dialog, so the flag makes only the
                // first sight of the import dialog drive it.
                if (!(dialog is ImportAssetsForm) || driven)
                    return;
                driven = true;
                // Run after the timer's tick, so the timer can answer the file dialog.
                dialog.BeginInvoke((MethodInvoker)delegate
                {
                    Call(dialog, "OnAddAssets");
                    Call(dialog, "buttonSelectAll_Click");
                    Call(dialog, "OnImport");
                    // Errors are read before OnDone, while the dialog and its report still hold
                    // the import's result.
                    failed = Field<Dratavex.Error.IReport>(dialog, "errorReport").HasErrors();
                    if (beforeDone != null)
                        beforeDone(dialog);
                    Call(dialog, "OnDone");
                });
            });
            // The posted steps end in OnDone, which closes the dialog; show() returns only after
            // that, so failed is set by the time it is returned here.
            return failed;
        }

        // Import assets: a compiled billboard added through the dialog is copied into the
        // program's Billboards folder (a second import overwrites it); Create > Billboard... offers
        // it and a click on the ground places it in the open scene; Export assets packages it, and
        // importing the package puts it back into the Billboards folder.
        [Fact]
        public void ImportedBillboardIsOfferedByCreateBillboardAndPlaced()
        {
            string source = NewCompiledBillboard();
            CompiledBillboardFile header = CompiledBillboardFile.LoadHeader(source);
            // The imported copy is named after the billboard's name and asset guid, as the import
            // writes it.
            string imported = Path.Combine(Application.StartupPath, "Billboards", header.Name + " " + header.AssetGuid + ".compiledbillboard");
            SceneEditingTests.WithOpenScene((mainForm, world, scene) =>
            {
                try
                {
                    Action open = () => Field<ToolStripMenuItem>(mainForm, "menuImportAssets").PerformClick();
                    // Both imports report no errors; the second writes over the copy the first
                    // made.
                    Assert.Equal(new[] { false, false }, new[] { Import(open, source), Import(open, source) });
                    object picked = null;
                    Answering(() => Field<ToolStripMenuItem>(mainForm, "menuCreateBillboard").PerformClick(), null, dialog =>
                    {
                        ListBox billboards = Field<ListBox>(dialog, "listBoxBillboards");
                        // The billboard is matched by its list text, which is compared with the
                        // header's name.
                        foreach (object item in billboards.Items)
                            if (item.ToString() == header.Name)
                                billboards.SelectedItem = picked = item;
                        if (picked != null)
                            Field<Button>(dialog, "buttonFinish").PerformClick();
                        else
                            dialog.Close();
                    });
                    Assert.NotNull(picked);
                    Control viewport = Field<Control>(mainForm, "viewport");
                    // The point is at the horizontal middle and three quarters down the viewport,
                    // where the test expects ground.
                    SceneEditingTests.Drag(mainForm, viewport.ClientSize.Width / 2, viewport.ClientSize.Height * 3 / 4, 0, 0);
                    // The first billboard placed is named NewBillboard1, and it refers to the
                    // imported copy by its path relative to the program folder.
                    Assert.Equal(Path.Combine("Billboards", Path.GetFileName(imported)), scene.BillboardData["NewBillboard1"].BillboardFilePath);
                    string package = Path.Combine(TestPaths.NewTempDirectory(), "out.assets");
                    Answering(() => Field<ToolStripMenuItem>(mainForm, "menuExportAssets").PerformClick(), package);
                    Assert.Equal(Path.Combine("Billboards", Path.GetFileName(imported)), AssetPackageFile.LoadHeaders(package).AssetHeaders[header.AssetGuid].OriginalRelativePathName);
                    // The copy is deleted so that only importing the package can bring it back;
                    // the byte comparison then proves the package carried the whole file.
                    File.Delete(imported);
                    Assert.False(Import(open, package));
                    Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(imported));
                }
                finally
                {
                    File.Delete(imported);
                }
            }, open => true);
        }

        // Getting started (Help menu): the wizard stays on the journey page while no journey is
        // made; then it makes the journey and a scene on the shipped environment and player, and
        // Finish opens the scene; "don't show again" turns it off for the next start.
        [Fact]
        public void GettingStartedWizardMakesAJourneyAndASceneAndOpensTheScene()
        {
            // Returns the folder the new journey is made in, with the environment and player the
            // scene wizard needs.
            string dir = SceneEditingTests.InstallEnvironmentAndPlayer();
            var settings = JalleNix.Properties.Settings.Default;
            bool before = settings.ShowGettingStartedWizard;
            // Kept false while the main window is made and shown, then set true so the last assert
            // can see the wizard turn it off.
            settings.ShowGettingStartedWizard = false;
            using (MainForm mainForm = new MainForm())
            {
                mainForm.Show();
                settings.ShowGettingStartedWizard = true;
                try
                {
                    List<int> pages = new List<int>();
                    bool journeyRefused = false;
                    List<string> seen = Answering(() => Field<ToolStripMenuItem>(mainForm, "getingStartedWizardToolStripMenuItem").PerformClick(), null, dialog =>
                    {
                        // The first journey dialog is closed unanswered, so the wizard must stay
                        // on its journey page.
                        if (dialog is NewFileForm && !journeyRefused)
                        {
                            journeyRefused = true;
                            dialog.Close();
                        }
                        else if (dialog is NewFileForm)
                        {
                            Field<TextBox>(dialog, "textBoxLocation").Text = dir;
                            Field<TextBox>(dialog, "textBoxName").Text = "Trip";
                            // Mono draws the caret of a focused text box after its window is gone.
                            Field<Button>(dialog, "buttonOK").Focus();
                            Field<Button>(dialog, "buttonOK").PerformClick();
                        }
                        else if (dialog is NewSceneWizardForm)
                            SceneEditingTests.FinishNewSceneWizard(dialog);
                        else if (dialog is FirstTimeUseWizardForm && pages.Count == 0)
                        {
                            // The first Continue, made within the tick, opens no dialog and moves
                            // from the opening page to page 2.
                            Field<Button>(dialog, "buttonContinue").PerformClick();
                            pages.Add(Field<int>(dialog, "currentPage"));
                            // The remaining Continues open journey and scene dialogs modally, so
                            // they are posted to run after the tick and leave the timer free to
                            // answer them.
                            dialog.BeginInvoke((MethodInvoker)delegate
                            {
                                Field<CheckBox>(dialog, "checkBoxDontShowAgain").Checked = true;
                                // Trace: the first Continue opens the journey dialog, which is
                                // refused, so it stays on 2; the next makes the journey, giving 3;
                                // the last finishes the scene wizard, giving 4. With the first
                                // Continue this gives 2, 2, 3, 4.
                                for (int step = 0; step < 3; step++)
                                {
                                    Field<Button>(dialog, "buttonContinue").PerformClick();
                                    pages.Add(Field<int>(dialog, "currentPage"));
                                }
                                Field<Button>(dialog, "buttonFinish").PerformClick();
                            });
                        }
                        else if (!(dialog is FirstTimeUseWizardForm))
                            dialog.Close();
                    });
                    Assert.Equal(new[] { 2, 2, 3, 4 }, pages);
                    Assert.Contains("New Learning Journey", seen);
                    Assert.Equal(Path.Combine(dir, "Trip.journey"), MainForm.CurrentJourneyFile.PathName);
                    Assert.True(File.Exists(MainForm.CurrentJourneyFile.PathName));
                    Assert.Equal(Path.Combine(dir, "Trip", "NewScene1.scene"), MainForm.CurrentSceneFile.PathName);
                    Assert.True(File.Exists(MainForm.CurrentSceneFile.PathName));
                    Assert.NotNull(Field<Dratavex.Engine.World>(mainForm, "theWorld").SceneGraph.FindChildByName("Environment"));
                    Assert.False(settings.ShowGettingStartedWizard);
                }
                finally
                {
                    settings.ShowGettingStartedWizard = before;
                    SceneEditingTests.CloseMainForm(mainForm);
                }
            }
        }

        // Tutorial: the hint is shown, closing only hides the window, and unticking the box
        // tells the owner to stop showing hints.
        [Fact]
        public void TutorialHidesOnCloseAndReportsTheHintsSwitchedOff()
        {
            using (TutorialForm tutorial = new TutorialForm())
            {
                bool showMessages = true;
                // The handler records each value the tutorial reports when its hint box changes.
                tutorial.OnShowMessagesChanged += value => showMessages = value;
                tutorial.SetMessageText("Click an entity to select it.");
                tutorial.Show();
                Assert.Equal("Click an entity to select it.", Field<Label>(tutorial, "labelTutorial").Text);
                Field<CheckBox>(tutorial, "checkBoxShowHints").Checked = false;
                // Close only hides the window; the using block disposes it.
                tutorial.Close();
                Assert.False(tutorial.Visible);
                Assert.False(tutorial.IsDisposed);
                Assert.False(showMessages);
            }
        }

        // User dependencies: a file outside the program's folder is refused and the scene is left
        // unchanged; one inside it is added, saved with the scene and listed again when the scene
        // is loaded back.
        [Fact]
        public void UserDependencyInsideTheProgramFolderIsKeptWithTheSceneAndOneOutsideIsRefused()
        {
            string dir = TestPaths.NewTempDirectory();
            MainForm mainForm = NewMainForm(dir);
            string outside = Path.Combine(dir, "outside.txt");
            // A random name inside the UserFiles folder beside the program, so runs do not
            // collide.
            string name = Guid.NewGuid().ToString("N") + ".txt", inside = Path.Combine(Application.StartupPath, "UserFiles", name);
            File.WriteAllText(outside, "");
            Directory.CreateDirectory(Path.GetDirectoryName(inside));
            File.WriteAllText(inside, "notes");
            MainForm.CurrentSceneFile.IsDirty = false;
            List<string> seen = new List<string>();
            // Opens the dialog, adds the file through its Add button (none: only looks) and
            // returns what it lists.
            List<string> listedAfterAdding(string file)
            {
                List<string> listed = null;
                seen.AddRange(Answering(() => Call(mainForm, "OnUserDependencies"), file, dialog =>
                {
                    // Guards against repeat ticks, which would otherwise open the same work again
                    // while the dialog is still open.
                    if (listed != null)
                        return;
                    listed = new List<string>();
                    // Posted because the Add button opens a file dialog that the timer must be
                    // free to answer.
                    dialog.BeginInvoke((MethodInvoker)delegate
                    {
                        if (file != null)
                            Call(dialog, "buttonAdd_Click");
                        foreach (object item in Field<ListBox>(dialog, "listBoxDependencies").Items)
                            listed.Add((string)item);
                        dialog.Close();
                    });
                }));
                return listed;
            }
            try
            {
                Assert.Empty(listedAfterAdding(outside));
                // The refusal comes as a message box, whose text Answering recorded.
                Assert.Contains("Only files inside the program's folder can be added.", seen);
                Assert.False(MainForm.CurrentSceneFile.IsDirty);

                Assert.Equal(new[] { Path.Combine("UserFiles", name) }, listedAfterAdding(inside));
                Assert.True(MainForm.CurrentSceneFile.IsDirty);
                MainForm.CurrentSceneFile.Save(MainForm.CurrentSceneFile.PathName);
                // The scene is saved and loaded back, with null for the other arguments, and put
                // in the static field, so the last check lists what was read from disk.
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, SceneFile.Load(MainForm.CurrentSceneFile.PathName, null, null, null, null, null, null, null, null, null));
                Assert.Equal(new[] { Path.Combine("UserFiles", name) }, listedAfterAdding(null));
            }
            finally { File.Delete(inside); CloseMainForm(); }
        }

        // Hand-coded CScript: OK saves the text where the publisher's hand-coded step keeps it,
        // making the folder a journey not yet published lacks.
        [Fact]
        public void CScriptEditorSavesTheHandCodedScriptThePublisherKeeps()
        {
            // A unique journey name gives a fresh CScripts folder, so its creation is proven by
            // this run.
            string journeyName = "J" + Guid.NewGuid().ToString("N");
            MainForm mainForm = NewMainForm(TestPaths.NewTempDirectory(), journeyName);
            string folder = Path.Combine(Application.StartupPath, "CScripts", journeyName);
            try
            {
                Answering(() => Call(mainForm, "OnCScriptEditor"), null, dialog =>
                {
                    Field<TextBox>(dialog, "textBoxScript").Text = "function HandCodedUpdate()\r\n{\r\n\tPrint( \"mine\" )\r\n}\r\n";
                    Field<Button>(dialog, "buttonOK").PerformClick();
                });
                string file = Path.Combine(folder, "SHandCoded.cscript");
                // Calling the publisher's hand-coded step on the saved file must keep the text
                // typed in the editor rather than replace it.
                CScriptPublisher.CreateHandCodedCScriptFile(file);
                Assert.Contains("Print( \"mine\" )", File.ReadAllText(file));
            }
            finally { Directory.Delete(folder, true); CloseMainForm(); }
        }

        // Import assets: a package cut short after its list of assets, as an unfinished copy
        // leaves it, fails to load; its asset is shown red and not marked imported.
        [Fact]
        public void AssetOfAPackageThatFailsToLoadIsShownNotImported()
        {
            string source = NewCompiledObject();
            string root = Path.GetDirectoryName(Path.GetDirectoryName(source)), package = Path.Combine(root, "cut.assets");
            AssetPackageBuilder.Build(Dratavex.Error.ReportFactory.CreateReportForm(), root + "\\", new[] { source }, package);
            byte[] bytes = File.ReadAllBytes(package);
            // Cutting off the last 16 bytes leaves the header and list of assets intact but the
            // asset data short.
            Array.Resize(ref bytes, bytes.Length - 16);
            File.WriteAllBytes(package, bytes);
            MainForm mainForm = NewMainForm(TestPaths.NewTempDirectory());
            FieldInfo instance = typeof(AssetManager).GetField("instance", Any);
            object before = instance.GetValue(null);
            string lastDirectory = JalleNix.Properties.Settings.Default.LastAssetDirectory;
            // Constructed for its effect on the static instance, which is restored in finally.
            new AssetManager();
            System.Drawing.Color shown = System.Drawing.Color.Empty;
            string alreadyImported = null;
            try
            {
                // true means the import reported errors; the callback reads the first row's colour
                // and third column before the dialog is closed.
                Assert.True(Import(() => Call(mainForm, "OnImportAssets"), package, dialog =>
                {
                    ListViewItem item = Field<ListView>(dialog, "listViewAssets").Items[0];
                    shown = item.BackColor;
                    alreadyImported = item.SubItems[2].Text;
                }));
                Assert.Equal(System.Drawing.Color.Red, shown);
                // The third column shows False, meaning the asset was not imported.
                Assert.Equal("False", alreadyImported);
            }
            finally
            {
                instance.SetValue(null, before);
                JalleNix.Properties.Settings.Default.LastAssetDirectory = lastDirectory;
                CloseMainForm();
            }
        }

        // The asset load the main window's start makes, run a second time, lists an environment
        // placed beside the program once.
        [Fact]
        public void SecondAssetLoadListsEachEnvironmentOnce()
        {
            string name = "Room" + Guid.NewGuid().ToString("N");
            string file = Path.Combine(Application.StartupPath, "Environments", name + ".environment");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The environment file is written beside the program, where the asset load looks for
            // environments.
            new EnvironmentFile(file, name, "room.model", "room.geo", new List<string>(), "A room", null).Save();
            FieldInfo instance = typeof(AssetManager).GetField("instance", Any);
            object before = instance.GetValue(null);
            try
            {
                AssetManager assets = new AssetManager();
                assets.LoadAndReportErrors(Dratavex.Error.ReportFactory.CreateReportForm());
                // The load runs twice on the same manager; the assert checks the second run does
                // not add a duplicate entry.
                assets.LoadAndReportErrors(Dratavex.Error.ReportFactory.CreateReportForm());
                Assert.Single(assets.EnvironmentFiles.FindAll(environment => environment.Name == name));
            }
            finally
            {
                File.Delete(file);
                instance.SetValue(null, before);
            }
        }
    }
}
