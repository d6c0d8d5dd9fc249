/*
 * These tests drive the logic editor and the pieces around it: the canvas, node property forms,
 * wire handling, validators, save and load of scenes and templates, and script export. Most tests
 * start from NewDatabase, which builds a bare MainForm by reflection, and then add nodes and wires
 * through the small helpers below. Several tests set MainForm's static fields (scene, journey,
 * resource packages) by reflection, and most of those reset them in finally blocks so later tests
 * start clean. Modal dialogs are answered either by a WinForms Timer that polls
 * Application.OpenForms on the UI thread, or through JourneyTests.Answering with handlers that
 * click through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Dratavex.IO;
using JalleNix;
using TalraTec;
using Xunit;
using Control = System.Windows.Forms.Control;

namespace Dratavex.Tests
{
    public class LogicEditorTests
    {
        /// <summary>
        /// Covers instance, static, public and private members, so one flag set reaches MainForm's
        /// private fields and the controls' protected handlers such as OnMouseDown.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        // Records the summaries of the errors a validator reports.
        class Errors : RealProxy
        {
            /// <summary>
            /// Filled in call order. Tests compare it against an exact array, so any extra error or
            /// any change in wording fails them.
            /// </summary>
            public readonly List<string> Summaries = new List<string>();
            /// <summary>
            /// Passing the interface type makes the transparent proxy implement IReport, so every
            /// call a validator makes on it is routed through Invoke.
            /// </summary>
            public Errors() : base(typeof(Dratavex.Error.IReport)) { }
            /// <summary>
            /// Hands the proxy to validators in place of a real report object.
            /// </summary>
            public Dratavex.Error.IReport Report { get { return (Dratavex.Error.IReport)GetTransparentProxy(); } }
            public override IMessage Invoke(IMessage msg)
            {
                // Every message a RealProxy receives for an interface call is a method call, so
                // the cast holds for calls made through Report.
                IMethodCallMessage call = (IMethodCallMessage)msg;
                // Only AddError is recorded, and only its first argument, the summary. All other
                // report calls are accepted and dropped.
                if (call.MethodName == "AddError") Summaries.Add((string)call.Args[0]);
                // Answers each call with a null return value and no out arguments, carrying back
                // the caller's call context.
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        // MainForm stands behind the licence check, so the logic is given the managers MainForm
        // would hand it without building the whole window.
        static LogicDatabase NewDatabase()
        {
            // Creates the form without running its constructor, so none of its fields or controls
            // exist until they are set below.
            MainForm mainForm = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            // The form was never constructed, so its finalizer is suppressed to keep it from
            // running clean-up on a half-built object.
            GC.SuppressFinalize(mainForm);
            NodeColourManager colours = new NodeColourManager();
            // The same colour manager is set on the form and later passed to the database, so
            // nodes and the form share one instance.
            typeof(MainForm).GetField("nodeColourManager", Any).SetValue(mainForm, colours);
            typeof(MainForm).GetField("interactionManager", Any).SetValue(mainForm, new InteractionManager());
            // A static field, so the target is null. Each call replaces the instance left by any
            // earlier test, and MainForm.TheMainForm returns it from then on.
            typeof(MainForm).GetField("theMainForm", Any).SetValue(null, mainForm);
            // Builds a root-level database from the interaction manager read back through the form
            // and the shared colour manager.
            return new LogicDatabase(mainForm.InteractionManager, colours, LogicData.Context.RootLogic);
        }

        /// <summary>
        /// Builds the node through its (LogicDatabase, Point, string) constructor at (x, 0) and
        /// adds it to the given database. A group's DataManager can be passed here to place the
        /// node inside that group. Activator throws if T lacks that constructor.
        /// </summary>
        static T Add<T>(LogicDatabase database, int x, string name) where T : LogicNode
        {
            T node = (T)Activator.CreateInstance(typeof(T), database, new Point(x, 0), name);
            database.AddNode(node);
            return node;
        }

        /// <summary>
        /// Makes a wire from the source's event name to the target's action name and joins it
        /// through each node's creation marker. The wire is returned so a test can remove it or
        /// save it later.
        /// </summary>
        static LogicWire Wire(LogicDatabase database, LogicNode source, string eventName, LogicNode target, string actionName)
        {
            LogicWire wire = new LogicWire(eventName, actionName);
            database.AddWire(wire, source.GetAnyCreationMarker(), target.GetAnyCreationMarker());
            return wire;
        }

        /// <summary>
        /// Searches depth-first in Controls order, checking each child before its own children, and
        /// returns the first control of type T. A null text matches any text. The result is null
        /// when nothing matches.
        /// </summary>
        static T Find<T>(Control parent, string text = null) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T && (text == null || control.Text == text)) return (T)control;
                T inner = Find<T>(control, text);
                if (inner != null) return inner;
            }
            return null;
        }

        // Job 1: the editor shows the scene's logic, paints it and finds a node by going into its group.
        [Fact]
        public void EditorShowsTheSceneGraphAndFindsANodeInsideAGroup()
        {
            LogicDatabase database = NewDatabase();
            LogicStartNode start = Add<LogicStartNode>(database, 0, "Start");
            LogicGroupNode group = Add<LogicGroupNode>(database, 300, "Group 1");
            Wire(database, start, "OnStart", group, "StartGroup");
            database.AddComment(new LogicComment(database, new Point(0, 200)));
            // The timer goes into the group's own database rather than the root, so finding it
            // means going down one level.
            TimerNode timer = Add<TimerNode>(group.DataManager, 0, "Timer 1");

            using (LogicEditorForm editor = new LogicEditorForm(database))
            {
                // Showing the form creates its controls and gives the logic control a size, which
                // the bitmap below needs.
                editor.Show();
                AuthoringToolLogicControl control = Find<AuthoringToolLogicControl>(editor);
                // At the root level the control's canvas is the scene database itself.
                Assert.Same(database, control.Canvas);
                // Nothing is checked on the pixels. Drawing only has to finish without throwing.
                using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
                    control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));

                // Finding the node moves the editor into the group: the canvas becomes the group's
                // database, the level becomes 1, and the timer alone is selected.
                Assert.True(editor.FindLogicNode(timer));
                Assert.Same(group.DataManager, control.Canvas);
                Assert.Equal(1, editor.CurrentLogicLevel);
                Assert.Equal(new Node[] { timer }, editor.SelectedNodes);

                editor.GotoRootLogic();
                Assert.Same(database, control.Canvas);
                // A node that was created but never added to any database is not found, and the
                // call returns false.
                Assert.False(editor.FindLogicNode(new PassThruNode(database, Point.Empty, "Elsewhere")));
            }
        }

        // Job 2: every node the new-node window offers can be created; wires survive a scene
        // save and load, and a removed wire stays removed.
        [Fact]
        public void NodesOfEveryFamilyAreCreatedAndWiresSurviveASceneRoundTrip()
        {
            LogicDatabase database = NewDatabase();
            using (LogicEditorForm editor = new LogicEditorForm(database))
            {
                // Scans every LogicNode subclass in the node assembly except deprecated ones, so
                // each non-deprecated node type the assembly defines is created once.
                foreach (Type type in typeof(LogicNode).Assembly.GetTypes())
                {
                    if (!type.IsSubclassOf(typeof(LogicNode)) || LogicNode.GetAvailability(type) == LogicNode.Availability.Deprecated)
                        continue;
                    // Each node is created through the same three-argument constructor that Add
                    // uses, and all of them are placed at the canvas origin.
                    editor.CreateNewNode(type.GetConstructor(new[] { typeof(LogicDatabase), typeof(Point), typeof(string) }), new CanvasPoint(0, 0));
                }
            }
            // The threshold confirms that the scan reached many node types, not just a few.
            Assert.True(database.NodeCount > 50);

            LogicStartNode start = Add<LogicStartNode>(database, 0, "Start");
            TimerNode timer = Add<TimerNode>(database, 200, "Timer");
            PassThruNode pass = Add<PassThruNode>(database, 400, "Pass");
            Wire(database, start, "OnStart", timer, "Start");
            // This wire is added, removed and then added again. The expected list below holds one
            // Timer-to-Pass wire, so removal must leave nothing behind.
            LogicWire removed = Wire(database, timer, "OnTimeout", pass, "Pass");
            database.RemoveWire(removed);
            Wire(database, timer, "OnTimeout", pass, "Pass");
            database.AddComment(new LogicComment(database, new Point(5, 6)));

            string dir = TestPaths.NewTempDirectory();
            SceneFile scene = new SceneFile(Guid.NewGuid(), Path.Combine(dir, "one.scene"), "room.environment", "hero.character");
            // Copies the database's nodes, wires and comments into the scene before it is saved.
            SceneFileUpdater.UpdateSceneFileLogic(scene, database);
            scene.Save(scene.PathName);
            SceneFile back = SceneFile.Load(scene.PathName, null, null, null, null, null, null, null, null, null);

            // The saved data is loaded into a fresh database, and NewDatabase again replaces the
            // static MainForm instance. Every node made by the scan above must come back too.
            Canvas canvas = LogicDatabase.CreateCanvasFromSaveData(NewDatabase(), back.NodeData, back.WireData, back.CommentData);
            Assert.Equal(database.NodeCount, canvas.NodeCount);
            Assert.Equal(1, canvas.CommentCount);
            List<string> wires = new List<string>();
            foreach (LogicWire wire in canvas.Wires)
                wires.Add(((LogicNode)wire.Source).Name + "." + wire.EventName + ">" + ((LogicNode)wire.Target).Name + "." + wire.ActionName);
            // Wires are compared as "Node.Event>Node.Action" strings in canvas order. The re-added
            // Timer wire comes after the Start wire.
            Assert.Equal(new[] { "Start.OnStart>Timer.Start", "Timer.OnTimeout>Pass.Pass" }, wires);
        }

        // Job 2: a wire end picked up and let go over the bin removes the wire.
        [Fact]
        public void WireDroppedOnTheBinIsRemoved()
        {
            LogicDatabase database = NewDatabase();
            TimerNode timer = Add<TimerNode>(database, 0, "Timer");
            PassThruNode pass = Add<PassThruNode>(database, 0, "Pass");
            // Moving the target 150 units below the timer gives the wire a length, so its target
            // end lies away from the timer.
            pass.Centre = new CanvasPoint(0, 150);
            LogicWire wire = Wire(database, timer, "OnTimeout", pass, "Pass");
            using (LogicEditorForm editor = new LogicEditorForm(database))
            {
                editor.Show();
                AuthoringToolLogicControl control = Find<AuthoringToolLogicControl>(editor);
                control.BinActive = true;
                // A point on the wire's end but off the node, where a press picks the end up.
                CanvasPoint c = wire.TargetContactMarker.ContactPoint, end = c;
                // Scans a 25 by 41 box around the contact point. Each point that hits a contact
                // marker but no node overwrites end, so the last one found in scan order is used.
                for (int dx = -12; dx <= 12; dx++)
                    for (int dy = -20; dy <= 20; dy++)
                    {
                        CanvasPoint p = new CanvasPoint(c.X + dx, c.Y + dy);
                        if (database.GetContactMarkerUnderPoint(p) != null && database.GetNodeUnderPoint(p) == null) end = p;
                    }
                foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                {
                    // The press is at the wire's end, turned into client coordinates, and the
                    // release is at the bin's point. A left-button click is sent each time.
                    Point at = name == "OnMouseDown" ? end.ToClient(control) : control.BinPoint;
                    // The protected mouse handlers are called directly through reflection instead
                    // of sending window messages.
                    typeof(AuthoringToolLogicControl).GetMethod(name, Any).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
                }
                Assert.Equal(0, database.WireCount);
            }
        }

        // Job 2: the validator flags a node whose variable was never chosen.
        [Fact]
        public void ValidatorFlagsANodeWithoutItsVariable()
        {
            LogicDatabase database = NewDatabase();
            VariableSetNode node = Add<VariableSetNode>(database, 0, "Set");
            Errors errors = new Errors();
            // A fresh set node has no variable chosen, so Validate returns false. The scene name
            // passed in appears in the single summary.
            Assert.False(node.Validate(JourneyExporter.Platform.Standalone, "Scene1", errors.Report));
            Assert.Equal(new[] { "Scene \"Scene1\" - variable property set to {None}" }, errors.Summaries);
        }

        // Job 3: a property edited through its form keeps the value only when OK is pressed.
        [Fact]
        public void FloatPropertyFormStoresTheValueOnOkOnly()
        {
            FloatProperty property = new FloatProperty("Duration", 1f, 0f, 10f);
            // First pass: the text is changed but OK is not pressed, and the value must stay at
            // its initial 1. Second pass: OK stores 2.5.
            foreach (bool ok in new[] { false, true })
            {
                using (FloatPropertyForm form = new FloatPropertyForm(property))
                {
                    form.Show();
                    // "2.50" parses to 2.5f, which matches the expected value exactly.
                    Find<Dratavex.Forms.DratavexNumericTextBox>(form).Text = "2.50";
                    if (ok) ((Button)form.AcceptButton).PerformClick();
                    Assert.Equal(ok ? 2.5f : 1f, property.Value);
                }
            }
        }

        // Job 2: each node family is drawn in its own hue.
        [Fact]
        public void NodeFamiliesGetDifferentColours()
        {
            NodeColourManager colours = new NodeColourManager();
            List<Color> seen = new List<Color>();
            // Checks each enum value against all earlier ones, so any two families sharing a
            // colour fail. Each family's colour is read twice, so the manager must return the same
            // colour on every call.
            foreach (NodeFamily.Type family in Enum.GetValues(typeof(NodeFamily.Type)))
            {
                Assert.DoesNotContain(colours.GetNodeFamilyColour(family), seen);
                seen.Add(colours.GetNodeFamilyColour(family));
            }
        }

        // Job 3: the key form lists the script keys and stores the one picked.
        [Fact]
        public void KeyPropertyFormStoresThePickedKey()
        {
            KeyProperty property = new KeyProperty("Key", Dratavex.IO.CScriptKeyboard.KeyboardKey.None);
            using (KeyPropertyForm form = new KeyPropertyForm(property))
            {
                form.Show();
                Dratavex.Theme.ComboBox keys = Find<Dratavex.Theme.ComboBox>(form);
                // Picks the first key listed. The stored key's text must then equal the combo
                // box's text for that entry.
                keys.SelectedIndex = 0;
                ((Button)form.AcceptButton).PerformClick();
                Assert.Equal(keys.Text, property.ToString());
            }
        }

        // Job 3: with no animation picked, the animation form cannot be confirmed.
        [Fact]
        public void AnimationFormCannotBeConfirmedWithoutAnAnimation()
        {
            string dir = TestPaths.NewTempDirectory();
            FieldInfo packages = typeof(MainForm).GetField("animationPackagePair", Any);
            // The form reads this static resource pair. Pointing it at index paths inside a new,
            // empty temporary directory gives it no animations to list.
            packages.SetValue(null, new Dratavex.Resource.ResourcePackagePair(Path.Combine(dir, "System.resindex"), Path.Combine(dir, "User.resindex")));
            try
            {
                using (AnimationResourcePropertyForm form = new AnimationResourcePropertyForm(new AnimationResourceProperty("Animation")))
                {
                    form.Show();
                    // The button is found by its text "OK", and it stays disabled while nothing is
                    // picked.
                    Assert.False(Find<Dratavex.Theme.Button>(form, "OK").Enabled);
                }
            }
            finally
            {
                // Clears the static pair so later tests do not see the temporary directory.
                packages.SetValue(null, null);
            }
        }

        // Job 5: the variable picked in the variable form is stored once the dialog has closed.
        [Fact]
        public void VariablePropertyKeepsTheVariablePickedInItsForm()
        {
            LogicDatabase database = NewDatabase();
            // The form set on MainForm by NewDatabase gets this database as its logic database, so
            // the variable form works on it.
            typeof(MainForm).GetField("logicDatabase", Any).SetValue(MainForm.TheMainForm, database);
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "j.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            SceneFile scene = new SceneFile(Guid.Empty, Path.Combine(dir, "one.scene"), "room.environment", "hero.character");
            // The only variable defined is a scene whole number, "lives", which the tree is
            // expected to show as the first child of its first top node.
            scene.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Scene, "lives", LogicVariableData.VariableType.WholeNumber));
            typeof(MainForm).GetField("currentJourneyFile", Any).SetValue(null, journey);
            typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, scene);
            // Edit below shows a modal dialog. This WinForms timer ticks on the UI thread inside
            // that dialog's message loop and checks the open forms every 50 milliseconds.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    TreeView tree = Find<TreeView>(form);
                    // Short-circuit order matters: forms that are not the variable form are
                    // skipped before their tree is touched. The tick waits until the tree has been
                    // filled.
                    if (!(form is VariablePropertyForm) || tree.Nodes.Count == 0) continue;
                    // Stopped before clicking, so a later tick cannot click a second time.
                    timer.Stop();
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    ((Button)form.AcceptButton).PerformClick();
                    return;
                }
            };
            try
            {
                VariableProperty property = new VariableProperty("Variable", VariableProperty.AllowedTypes.WholeNumbersOnly);
                timer.Start();
                // Edit returns only once the timer's click has closed the dialog, and OK must
                // leave the picked name on the property.
                Assert.Equal(DialogResult.OK, property.Edit());
                Assert.Equal("lives", property.VariableName);
            }
            finally
            {
                // Disposing the timer and clearing the static fields runs even if an assertion
                // fails. The logic database set on the main form is left in place.
                timer.Dispose();
                typeof(MainForm).GetField("currentJourneyFile", Any).SetValue(null, null);
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
            }
        }

        // Job 4: a template saved from nodes loads back with its wire and comment.
        [Fact]
        public void LogicTemplateRoundTripKeepsNodesWiresAndComments()
        {
            LogicDatabase database = NewDatabase();
            TimerNode timer = Add<TimerNode>(database, 0, "Timer");
            PassThruNode pass = Add<PassThruNode>(database, 100, "Pass");
            LogicWire wire = Wire(database, timer, "OnTimeout", pass, "Pass");

            LogicTemplateFile file = new LogicTemplateFile();
            file.Data.Name = "Delay";
            // Each node is saved together with the database's wires, and the wire is saved with
            // the nodes it joins. This mirrors how the template file stores them.
            foreach (LogicNode node in database.Nodes)
                file.Data.Nodes.Add(node.BuildSaveData(database.Wires));
            file.Data.Wires.Add(wire.BuildSaveData(database.Nodes));
            // The comment is never added to the database. Only its save data goes into the
            // template.
            file.Data.Comments.Add(new LogicComment(database, new Point(1, 2)).BuildSaveData());
            string path = Path.Combine(TestPaths.NewTempDirectory(), "Delay.logic");
            file.Save(path);

            LogicTemplateFile back = LogicTemplateFile.Load(path);
            // The template is loaded back into the same database. The returned canvas holds only
            // the template's two nodes, wire and comment.
            Canvas canvas = LogicDatabase.CreateCanvasFromSaveData(database, back.Data.Nodes, back.Data.Wires, back.Data.Comments, false);
            Assert.Equal("Delay", back.Data.Name);
            Assert.Equal(2, canvas.NodeCount);
            Assert.Equal(1, canvas.CommentCount);
            // The template's single wire is at index 0, and its source must be the timer again.
            LogicWire pasted = (LogicWire)canvas.WireAtIndex(0);
            Assert.Equal("Timer", ((LogicNode)pasted.Source).Name);
            Assert.Equal("OnTimeout", pasted.EventName);
        }

        // Job 5: a new variable needs a letter first, letters and digits only, and an unused name.
        [Fact]
        public void CreateVariableFormRefusesInvalidAndTakenNames()
        {
            List<LogicVariableData.VariableType> types = new List<LogicVariableData.VariableType> { LogicVariableData.VariableType.WholeNumber };
            using (CreateVariableForm form = new CreateVariableForm(new List<string> { "score" }, types))
            {
                form.Show();
                Dratavex.Theme.TextBox name = Find<Dratavex.Theme.TextBox>(form);
                Button ok = (Button)form.AcceptButton;
                // Tries an empty name, a leading digit, a space, and a name already in the taken
                // list; each must leave OK disabled. The bad name is passed as the assertion
                // message, so a failure shows which one.
                foreach (string bad in new[] { "", "1st", "my var", "score" })
                {
                    name.Text = bad;
                    Assert.False(ok.Enabled, bad);
                }
                // Starts with a letter and holds only letters and digits, so OK is enabled.
                name.Text = "lives2";
                Assert.True(ok.Enabled);
                // With no other choice made, the form offers scene scope.
                Assert.Equal(LogicVariableData.ContextType.Scene, form.NewVariableContext);
            }
        }

        // The export follows wires: the start event runs the pass-through, whose event runs the
        // print.
        [Fact]
        public void ExportResolvesWiredEventsIntoTheTargetScript()
        {
            LogicDatabase database = NewDatabase();
            LogicStartNode start = Add<LogicStartNode>(database, 0, "Start");
            PassThruNode pass = Add<PassThruNode>(database, 100, "Pass");
            DebugTextNode print = Add<DebugTextNode>(database, 200, "Print");
            Wire(database, start, "OnStart", pass, "Pass");
            Wire(database, pass, "OnThru", print, "Output");

            // Export starts at the start node's action. No variable collection is passed, because
            // no node here uses variables.
            ScriptItemCollection items = start.GetActionScriptItems(JourneyExporter.Platform.Standalone, "LogicStart", null, database);
            items.Resolve(JourneyExporter.Platform.Standalone, null, database);
            // The pass-through adds no line of its own. The print's text was never set, so the
            // output is one tab-indented Print of an empty string followed by two CRLF pairs.
            Assert.Equal("\tPrint( \"\" )\r\n\r\n", items.ToString());
        }

        // A camera mask's texture is picked from the program's Textures folder by its path below
        // it without the extension; the reference is dropped once the file is gone.
        [Fact]
        public void MaskTextureIsPickedBelowTheTexturesFolderAndDroppedWhenItsFileIsGone()
        {
            // The form lists files below the program's Textures folder. The Masks folder is
            // created if it is missing, and it stays after the test.
            string folder = Path.Combine(Application.StartupPath, "Textures", "Masks");
            Directory.CreateDirectory(folder);
            string dds = Path.Combine(folder, "Visor.dds");
            // The content is not a real texture. Only the file's name and whether it exists are
            // used here.
            File.WriteAllText(dds, "dds");
            TextureProperty texture = Add<CameraMaskNode>(NewDatabase(), 0, "Mask").TextureProperty;
            try
            {
                using (TexturePropertyForm form = new TexturePropertyForm(texture))
                {
                    form.Show();
                    // The file list is a private field of the base form, so it is read by
                    // reflection.
                    ListBox files = (ListBox)typeof(ResourceFilePropertyForm).GetField("listBoxFiles", Any).GetValue(form);
                    // The list shows each file's path below Textures without its extension, so
                    // Masks\Visor selects Visor.dds.
                    files.SelectedItem = Path.Combine("Masks", "Visor");
                    // Runs the private OK handler directly, with a null sender.
                    typeof(ResourceFilePropertyForm).GetMethod("buttonOK_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
                }
                Assert.Equal(Path.Combine("Masks", "Visor"), texture.Filepath);
                Assert.Equal("Visor", texture.ToString());
                // The file still exists, so the reference is kept.
                texture.RemoveDeadReferences();
                Assert.Equal("Visor", texture.ToString());
                File.Delete(dds);
                // Once the file is deleted, the reference is dropped and the property shows
                // {None}.
                texture.RemoveDeadReferences();
                Assert.Equal("{None}", texture.ToString());
            }
            finally
            {
                // File.Delete does not throw for a file that is already gone, so this clean-up is
                // harmless after the delete above.
                File.Delete(dds);
            }
        }

        // The main window with a scene made by the New Scene button and Scene Flow shown from the
        // View menu; the dialogs are left to the test.
        static void WithSceneFlow(Action<MainForm, LogicEditorForm> body)
        {
            // WithOpenScene supplies the main form with a scene already open. The scene editor and
            // the scene itself are not used here.
            SceneEditingTests.WithOpenScene((mainForm, world, scene) =>
            {
                // Clicking this View menu item shows Scene Flow, which the body receives through
                // mainForm.LogicEditorForm.
                SceneEditingTests.Field<ToolStripMenuItem>(mainForm, "menuViewLogicEditor").PerformClick();
                body(mainForm, mainForm.LogicEditorForm);
            }, open => true);
        }

        // Scene Flow's Templates shows the template manager, which disables the other windows; after
        // Done the main window and Scene Flow take input again.
        [Fact]
        public void EveryWindowTakesInputAgainAfterTheTemplateManagerIsDone()
        {
            WithSceneFlow((mainForm, editor) =>
            {
                // Answering clicks Templates and hands over the manager when it appears. The
                // handler checks that the main window is disabled, then queues the Done click
                // through BeginInvoke so it runs inside the manager's own modal loop after the
                // handler returns.
                JourneyTests.Answering(DialogResult.OK, () => SceneEditingTests.Field<ToolStripButton>(editor, "buttonTemplates").PerformClick(),
                    manager => { Assert.False(mainForm.Enabled); manager.BeginInvoke((Action)SceneEditingTests.Field<Button>(manager, "buttonDone").PerformClick); });
                // Both windows must be enabled again once the manager has closed.
                Assert.True(mainForm.Enabled);
                Assert.True(editor.Enabled);
            });
        }

        // A Change Entity Model node whose entity, edited as a double-click on that row does, is set
        // to the player, which gives it a model property.
        static LogicNode NewChangeEntityModelNodeOnThePlayer(LogicEditorForm editor)
        {
            // Creating the node through the editor selects it, so the new node can be read back
            // from the selection.
            editor.CreateNewNode(typeof(ChangeEntityModelNode).GetConstructor(new[] { typeof(LogicDatabase), typeof(Point), typeof(string) }), new CanvasPoint(0, 0));
            LogicNode node = (LogicNode)editor.SelectedNodes[0];
            // Property 0 is the node's entity. Its form is answered with OK after the Player row
            // is selected.
            JourneyTests.Answering(DialogResult.OK, () => node.Properties[0].Edit(), form =>
            {
                TreeView entities = Find<TreeView>(form);
                // TreeNodeCollection.Find matches node keys and, with true, searches every level.
                // Indexing [0] throws if no Player row exists.
                entities.SelectedNode = entities.Nodes.Find("Player", true)[0];
                // Queued through BeginInvoke so the click runs in the form's modal loop after this
                // handler returns.
                form.BeginInvoke((Action)((Button)form.AcceptButton).PerformClick);
            });
            return node;
        }

        // A Change Entity Model node left at {None} is saved with the scene, and the scene's Edit
        // opens it again.
        [Fact]
        public void SceneWithAChangeEntityModelNodeLeftAtNoneOpensWithEdit()
        {
            WithSceneFlow((mainForm, editor) =>
            {
                // Its model property is left at {None}.
                NewChangeEntityModelNodeOnThePlayer(editor);
                // Saves everything and opens the scene again with Edit. The node must come back
                // even though its model is still {None}.
                SceneEditingTests.SaveAllAndEditScene(mainForm);
                Assert.Contains(SceneEditingTests.Field<LogicDatabase>(mainForm, "logicDatabase").Nodes, node => node is ChangeEntityModelNode);
            });
        }

        // The player's Model, edited as a double-click on that row does, shows Edit Entity Model with
        // OK wholly inside its client area, and OK sets the model picked from its list.
        [Fact]
        public void ChangeEntityModelNodeTakesTheModelPickedInEditEntityModel()
        {
            WithSceneFlow((mainForm, editor) =>
            {
                // Once the entity is the player, property 1 is the model property.
                ModelProperty model = (ModelProperty)NewChangeEntityModelNodeOnThePlayer(editor).Properties[1];
                JourneyTests.Answering(DialogResult.OK, () => model.Edit(), form =>
                {
                    Button ok = SceneEditingTests.Field<Button>(form, "buttonOK");
                    // The message gives both rectangles, so a failure shows how far OK lies
                    // outside the client area.
                    Assert.True(form.ClientRectangle.Contains(ok.Bounds), "OK " + ok.Bounds + " lies outside the client area " + form.ClientRectangle);
                    ListBox models = Find<ListBox>(form);
                    // FindStringExact returns -1 when the name is missing. That clears the
                    // selection, and the assertions below then fail.
                    models.SelectedIndex = models.FindStringExact("Blank Player");
                    form.BeginInvoke((Action)ok.PerformClick);
                });
                Assert.Equal("Blank Player", model.AssetName);
                // Picking the model also sets its asset path, relative to the asset folders.
                Assert.Equal(Path.Combine("Characters", "BlankPlayer.compiledcharacter"), model.AssetFilePath);
            });
        }

        // The validator reports a loop of control nodes also when each node in it has another
        // wire, leading nowhere, ahead of the loop's.
        [Fact]
        public void ValidatorFlagsALoopBehindAnotherWire()
        {
            LogicDatabase database = NewDatabase();
            LogicStartNode start = Add<LogicStartNode>(database, 0, "Start");
            PassThruNode a = Add<PassThruNode>(database, 100, "A"), b = Add<PassThruNode>(database, 200, "B");
            Wire(database, start, "OnStart", a, "Pass");
            Wire(database, a, "OnThru", b, "Pass");
            // A and B now call each other, which forms the loop the validator must find.
            Wire(database, b, "OnThru", a, "Pass");
            // Each new wire is put first on its node, ahead of the loop's.
            Wire(database, a, "OnThru", Add<PassThruNode>(database, 300, "EndA"), "Pass");
            Wire(database, b, "OnThru", Add<PassThruNode>(database, 400, "EndB"), "Pass");
            // The connected-node list is built before validating, so the validator can walk the
            // wiring.
            database.BuildConnectedNodeList();
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "Trip.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            SceneFile scene = new SceneFile(Guid.NewGuid(), Path.Combine(dir, "Loop.scene"), "room.environment", "hero.character");
            Errors errors = new Errors();
            // Validation fails, and the only error names the scene as "Loop", taken from the scene
            // file name without its extension.
            Assert.False(SceneValidator.ValidateScene(JourneyExporter.Platform.Standalone, journey, scene, database, errors.Report));
            Assert.Equal(new[] { "Scene \"Loop\" contains a cyclic logic loop" }, errors.Summaries);
        }

        // Picking a decimal result variable again keeps the operator chosen for it, so the exported
        // statement still multiplies.
        [Fact]
        public void ArithmeticKeepsItsOperatorWhenItsDecimalResultIsPickedAgain()
        {
            LogicDatabase database = NewDatabase();
            SceneFile scene = new SceneFile(Guid.Empty, Path.Combine(TestPaths.NewTempDirectory(), "one.scene"), "room.environment", "hero.character");
            scene.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Scene, "speed", LogicVariableData.VariableType.DecimalNumber));
            typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, scene);
            try
            {
                VariableArithmeticNode node = Add<VariableArithmeticNode>(database, 0, "Scale");
                VariableProperty result = (VariableProperty)node.Properties.Find(property => property.Name == "Result");
                // Setting the result first, then choosing the operator, then setting the same
                // result again is the sequence under test. The second assignment must not reset
                // the operator.
                result.VariableName = "speed";
                ((SelectionProperty)node.Properties.Find(property => property.Name == "Operator")).SelectionIndex = 2;
                result.VariableName = "speed";
                VariableCollection variables = new VariableCollection();
                // The export looks up the result variable in this collection, so it is registered
                // with the same decimal type.
                variables.RegisterLogicVariable("speed", LogicVariableData.VariableType.DecimalNumber);
                ScriptItemCollection items = node.GetActionScriptItems(JourneyExporter.Platform.Standalone, "PerformOperation", variables, database);
                items.Resolve(JourneyExporter.Platform.Standalone, variables, database);
                Assert.Contains(" * ", items.ToString());
            }
            finally
            {
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
            }
        }

        // A journey variable renamed in the Variable Editor has its new name in the journey file
        // that Save All writes.
        [Fact]
        public void RenamedJourneyVariableIsSavedWithTheJourney()
        {
            WithSceneFlow((mainForm, editor) =>
            {
                // The journey opened by WithSceneFlow. Its score variable is saved first, so the
                // journey file holds the old name before the rename.
                LearningJourneyFile journey = MainForm.CurrentJourneyFile;
                journey.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Journey, "score", LogicVariableData.VariableType.WholeNumber));
                journey.Save(journey.PathName);
                // Answering runs the handlers in order: the first for the Variable Editor, the
                // second for the rename form it opens.
                JourneyTests.Answering(DialogResult.OK, () => SceneEditingTests.Field<ToolStripMenuItem>(mainForm, "menuViewVariableEditor").PerformClick(),
                    variables =>
                    {
                        ListView list = Find<ListView>(variables);
                        // Only the score row is selected, so Rename acts on it alone.
                        foreach (ListViewItem item in list.Items) item.Selected = item.Text == "score";
                        variables.BeginInvoke((Action)SceneEditingTests.Field<IButtonControl>(variables, "buttonRename").PerformClick);
                    },
                    rename =>
                    {
                        Find<Dratavex.Theme.TextBox>(rename).Text = "points";
                        rename.BeginInvoke((Action)rename.AcceptButton.PerformClick);
                    });
                SceneEditingTests.Field<ToolStripMenuItem>(mainForm, "menuFileSaveAll").PerformClick();
                // The journey is reloaded from disk, so the check covers what Save All wrote, not
                // the copy in memory.
                Assert.Contains(LearningJourneyFile.Load(journey.PathName, null, null, null, null, null, null).LogicVariables, variable => variable.Name == "points");
            });
        }

        // A text compare set to ignore case tests its equal and not-equal outcomes with the
        // case-insensitive compare, as its starts/ends/contains tests do; respecting case uses the
        // plain compare.
        [Fact]
        public void CompareTextIgnoresCaseOnlyWhenAskedTo()
        {
            LogicDatabase database = NewDatabase();
            StringCompareNode compare = Add<StringCompareNode>(database, 0, "Compare");
            Wire(database, compare, "EqualTo", Add<PassThruNode>(database, 100, "Same"), "Pass");
            Wire(database, compare, "NotEqualTo", Add<PassThruNode>(database, 200, "Other"), "Pass");
            ((TextOrVariableProperty)compare.Properties.Find(property => property.Name == "String 1")).Value = "Yes";
            ((TextOrVariableProperty)compare.Properties.Find(property => property.Name == "String 2")).Value = "yes";
            SelectionProperty caseProperty = (SelectionProperty)compare.Properties.Find(property => property.Name == "Case");
            // Index 0 sets the Case property to ignore case and should use ICompareString; index 1
            // respects case and should use CompareString. Both must appear in the equal test ("=
            // 0") and the not-equal test ("!= 0").
            foreach (int index in new[] { 0, 1 })
            {
                caseProperty.SelectionIndex = index;
                // A fresh script is built for each case setting, so the two outputs do not mix.
                ScriptItemCollection items = compare.GetActionScriptItems(JourneyExporter.Platform.Standalone, "Test", new VariableCollection(), database);
                items.Resolve(JourneyExporter.Platform.Standalone, new VariableCollection(), database);
                string compareName = index == 0 ? "ICompareString" : "CompareString";
                Assert.Contains("if " + compareName + "( \"Yes\", \"yes\" ) = 0", items.ToString());
                Assert.Contains("if " + compareName + "( \"Yes\", \"yes\" ) != 0", items.ToString());
            }
        }

        // The counter picker lists the whole number variables of the journey and the scene, not
        // the text or decimal ones.
        [Fact]
        public void CounterPickerListsOnlyWholeNumberVariables()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "j.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            SceneFile scene = new SceneFile(Guid.Empty, Path.Combine(dir, "one.scene"), "room.environment", "hero.character");
            journey.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Journey, "score", LogicVariableData.VariableType.WholeNumber));
            journey.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Journey, "playerName", LogicVariableData.VariableType.Text));
            scene.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Scene, "lives", LogicVariableData.VariableType.WholeNumber));
            scene.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Scene, "speed", LogicVariableData.VariableType.DecimalNumber));
            typeof(MainForm).GetField("currentJourneyFile", Any).SetValue(null, journey);
            typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, scene);
            List<string> listed = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            // Polls for the counter picker shown by EditValue below, copies its list and cancels
            // it.
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!(form is CounterNameRefForm)) continue;
                    timer.Stop();
                    foreach (ListViewItem item in Find<ListView>(form).Items) listed.Add(item.Text);
                    ((Button)form.CancelButton).PerformClick();
                    return;
                }
            };
            try
            {
                timer.Start();
                // After Cancel, EditValue returns the value it was given.
                Assert.Equal("none", new CounterNameRefEditor().EditValue(null, null, "none"));
                // Journey variables come first, then scene ones. The text and decimal variables
                // are left out.
                Assert.Equal(new[] { "score", "lives" }, listed);
            }
            finally
            {
                timer.Dispose();
                typeof(MainForm).GetField("currentJourneyFile", Any).SetValue(null, null);
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
            }
        }

        // A command line whose program path is quoted, typed into Shell execute's Command Line
        // form, stays whole inside the exported ShellExecute argument, its quotes escaped.
        [Fact]
        public void ShellExecuteKeepsAQuotedProgramPathInsideItsArgument()
        {
            LogicDatabase database = NewDatabase();
            ShellExecuteNode node = Add<ShellExecuteNode>(database, 0, "Run");
            JourneyTests.Answering(DialogResult.OK, () => node.Properties[0].Edit(), form =>
            {
                // The C# literal types "C:\Program Files\Viewer\viewer.exe" notes.txt, with the
                // path inside real quotes.
                Find<Dratavex.Theme.TextBox>(form).Text = "\"C:\\Program Files\\Viewer\\viewer.exe\" notes.txt";
                form.BeginInvoke((Action)((Button)form.AcceptButton).PerformClick);
            });
            ScriptItemCollection items = node.GetActionScriptItems(JourneyExporter.Platform.Standalone, "Execute", new VariableCollection(), database);
            items.Resolve(JourneyExporter.Platform.Standalone, new VariableCollection(), database);
            // The whole command becomes one string literal. Its inner quotes are escaped as \",
            // while the path's backslashes stay single.
            Assert.Contains("ShellExecute( \"\\\"C:\\Program Files\\Viewer\\viewer.exe\\\" notes.txt\" )", items.ToString());
        }

        // Text typed into Text build's Text form with a quote in it is appended whole: each piece
        // keeps its quotes, escaped, inside its AppendString literal.
        [Fact]
        public void TextBuildAppendsTextWithQuotesWhole()
        {
            LogicDatabase database = NewDatabase();
            TextBuildNode node = Add<TextBuildNode>(database, 0, "Build");
            JourneyTests.Answering(DialogResult.OK, () => node.Properties.Find(property => property.Name == "Text").Edit(), form =>
            {
                // Types Say "hi" to {} into the form. The {} marks where the variable's value
                // goes, so the literal piece before it is Say "hi" to.
                Find<Dratavex.Theme.TextBox>(form).Text = "Say \"hi\" to {}";
                form.BeginInvoke((Action)((Button)form.AcceptButton).PerformClick);
            });
            ((VariableProperty)node.Properties.Find(property => property.Name == "Result")).VariableName = "greeting";
            ((VariableProperty)node.Properties.Find(property => property.Name == "Variable 1")).VariableName = "visitor";
            VariableCollection variables = new VariableCollection();
            variables.RegisterLogicVariable("greeting", LogicVariableData.VariableType.Text);
            variables.RegisterLogicVariable("visitor", LogicVariableData.VariableType.Text);
            ScriptItemCollection items = node.GetActionScriptItems(JourneyExporter.Platform.Standalone, "BuildString", variables, database);
            items.Resolve(JourneyExporter.Platform.Standalone, variables, database);
            // The first AppendString adds the literal piece, with its quotes escaped, to the
            // result variable under the name the variable collection gives it.
            Assert.Contains("AppendString(" + variables.GetLogicVariable("greeting").Name + ", \"Say \\\"hi\\\" to \")", items.ToString());
        }
    }
}
