/*
 * Drives the BillboardCreator assembly's forms and model classes entirely through reflection,
 * reaching constructors, fields, properties and event handlers of any visibility by their string
 * names. Banks builds an animation bank, a frame bank and a "Walk" animation with one second per
 * frame from tiny solid-colour PNGs, and Editor shows an AnimationEditor over them so tests can
 * set control values and press buttons directly. Confirmations and value prompts open as modal
 * dialogs that block the click, so each such test first arms OnDialog, whose polling timer answers
 * the dialog from inside its message loop. Two tests write to the static Settings object, which
 * the rest of the test run then sees.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dratavex.IO;
using Xunit;

namespace Dratavex.Tests
{
    public class BillboardCreatorTests
    {
        /// <summary>
        /// Covers instance and static members of any visibility, so private controls and handlers
        /// can be reached as easily as public ones.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Loaded once by assembly name; every type lookup below prefixes "BillboardCreator." to
        /// the short name it is given.
        /// </summary>
        static readonly Assembly Bc = Assembly.Load("BillboardCreator");

        /// <summary>
        /// Picks whichever constructor matches the argument types, non-public ones included; a
        /// misspelt type name makes GetType return null, and CreateInstance then throws.
        /// </summary>
        static object New(string type, params object[] args) => Activator.CreateInstance(Bc.GetType("BillboardCreator." + type), All, null, args, null);
        /// <summary>
        /// Also used with get_Item to reach an indexer, because to reflection the indexer's getter
        /// is an ordinary method.
        /// </summary>
        static object Call(object o, string name, params object[] args) => o.GetType().InvokeMember(name, BindingFlags.InvokeMethod | All, null, o, args);
        /// <summary>
        /// Reads a field when one of that name exists and otherwise a property, so control fields
        /// and public properties go through the same helper.
        /// </summary>
        static object Get(object o, string name) => o.GetType().InvokeMember(name, (o.GetType().GetField(name, All) != null ? BindingFlags.GetField : BindingFlags.GetProperty) | All, null, o, null);
        static T Ctl<T>(object form, string name) => (T)Get(form, name);
        /// <summary>
        /// Presses either a Button or a menu or tool strip item; anything else fails the cast to
        /// ToolStripItem.
        /// </summary>
        static void Click(object form, string name)
        {
            object item = Get(form, name);
            if (item is Button button)
                button.PerformClick();
            else
                ((ToolStripItem)item).PerformClick();
        }
        /// <summary>
        /// Settings.Default is a static singleton, so values set through it persist for the rest of
        /// the test run.
        /// </summary>
        static object Settings => Bc.GetType("BillboardCreator.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>
        /// Writes an 8 by 8 PNG filled with one colour and returns its path, so each frame gets
        /// pixels of its own.
        /// </summary>
        static string Png(string dir, string name, Color colour)
        {
            string path = Path.Combine(dir, name + ".png");
            using (var bitmap = new Bitmap(8, 8))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.Clear(colour);
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        /// <summary>A frame bank of PNG frames made here, and an animation "Walk" of all of them (1 s each).</summary>
        static (object bank, object frames, object walk) Banks(string dir, params Color[] colours)
        {
            object bank = New("AnimationsBank"), frames = New("FrameBank"), walk = New("Animation", "Walk");
            // FrameBank.AddFrame returns the added frame, and the animation stores that frame's
            // ID; each frame starts 1 s long, so three colours give a Walk lasting 3 s.
            for (int i = 0; i < colours.Length; i++)
                Call(walk, "AddFrame", Get(Call(frames, "AddFrame", Png(dir, "frame" + i, colours[i])), "ID"), 1f);
            // Registering Walk in the bank makes its name count as taken, as the name-rule test
            // relies on.
            Call(bank, "AddAnimation", walk);
            return (bank, frames, walk);
        }

        /// <summary>
        /// Frames, Lengths and Ids read the animation's frame list afresh on each call, so
        /// assertions see reorders and removals made by the editor.
        /// </summary>
        static object[] Frames(object animation) => ((IEnumerable)Get(animation, "Frames")).Cast<object>().ToArray();
        static float[] Lengths(object animation) => Frames(animation).Select(f => (float)Get(f, "Length")).ToArray();
        static object[] Ids(object animation) => Frames(animation).Select(f => Get(f, "FrameID")).ToArray();

        /// <summary>Acts on the next modal dialog once it is shown (from within its message loop).</summary>
        static Timer pendingDialogTimer;

        static void OnDialog(Action<Form> act)
        {
            // Disposing the previous timer leaves only the most recently armed action able to
            // answer a dialog, even if an earlier one never fired.
            pendingDialogTimer?.Dispose();
            // A WinForms timer ticks on the UI thread's message loop, which ShowDialog keeps
            // pumping while it blocks, so the handler runs while the clicked button is still
            // waiting.
            var timer = pendingDialogTimer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The first open modal form is taken as the dialog; until one appears, each tick
                // simply returns and polling continues every 50 ms.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                // The timer is disposed before acting so it cannot fire again; setting
                // DialogResult on the modal form closes it and lets the blocked click return.
                timer.Dispose();
                act(dialog);
            };
            timer.Start();
        }

        static Form Editor(object bank, object frames, object animation)
        {
            // The editor edits the objects passed in, so tests read changes back from the same
            // animation; Show creates its controls so that text changes and clicks raise their
            // events.
            var editor = (Form)New("AnimationEditor", bank, frames, animation);
            editor.Show();
            return editor;
        }

        /// <summary>
        /// Checks the state that the New menu item resets the main form to.
        /// </summary>
        [Fact]
        public void NewBillboardHasDefaultsAndTheDefaultThumbnail()
        {
            using (var form = new BillboardCreator.MainForm())
            {
                // Mono's PictureBox refuses a second asynchronous load before the first one ends.
                bool loaded = false;
                Ctl<PictureBox>(form, "pictureBoxPreview").LoadCompleted += (s, e) => loaded = true;
                form.Show();
                // Pumps messages for at most 200 rounds of 10 ms, about 2 s, so the startup load's
                // completion event can be raised; if it never arrives, the test goes on anyway.
                for (int i = 0; i < 200 && !loaded; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                Click(form, "newToolStripMenuItem");

                Assert.Equal("NewBillboard", Ctl<TextBox>(form, "textBoxName").Text);
                Assert.Equal(Path.Combine(Application.StartupPath, "data", "AssetCompilation", "DefaultBillboardThumbnail.png"), Ctl<PictureBox>(form, "pictureBoxPreview").ImageLocation);
                Assert.Equal("0 Animations, 0 Frames", Ctl<Label>(form, "labelAnimationCount").Text);
                Assert.Equal("Add animations", Ctl<Button>(form, "buttonAnimations").Text);
                // Compile stays disabled while the billboard has no animations.
                Assert.False(Ctl<ToolStripMenuItem>(form, "compileToolStripMenuItem").Enabled);
            }
        }

        [Fact]
        public void AnimationEditorSetsLengthsReordersAndSpreadsTotal()
        {
            var (bank, frames, walk) = Banks(TestPaths.NewTempDirectory(), Color.Red, Color.Lime, Color.Blue);
            using (var editor = Editor(bank, frames, walk))
            {
                var control = Get(editor, "framesControl");
                var ids = Ids(walk);

                // Selecting index 0 targets the first frame; typing a length applies it at once,
                // without OK, giving 0.5 + 1 + 1 = 2.5 s.
                control.GetType().GetProperty("SelectedIndex").SetValue(control, 0);
                Ctl<TextBox>(editor, "textBoxFrameLength").Text = "0.5";
                Assert.Equal(new[] { 0.5f, 1f, 1f }, Lengths(walk));
                Assert.Equal("Total Length: 2.5 seconds", Ctl<Label>(editor, "labelTotalLength").Text);

                // Move to back sends the selected frame to the end, and the selection follows it,
                // because Move Left then shifts that same frame from index 2 to index 1.
                Click(editor, "buttonMoveToBack");
                Assert.Equal(new[] { ids[1], ids[2], ids[0] }, Ids(walk));
                Click(editor, "buttonMoveLeft");
                Assert.Equal(new[] { ids[1], ids[0], ids[2] }, Ids(walk));

                // Armed before the click, which blocks until the prompt closes; the 6 s total is
                // split equally, 2 s per frame, not in proportion to the old 0.5, 1 and 1.
                OnDialog(d => { Ctl<NumericUpDown>(d, "numericUpDownValue").Value = 6; d.DialogResult = DialogResult.OK; });
                Click(editor, "buttonSetTotalLength");
                Assert.Equal(new[] { 2f, 2f, 2f }, Lengths(walk));

                // Yes answers the removal confirmation, and one of the three frames goes.
                OnDialog(d => d.DialogResult = DialogResult.Yes);
                Click(editor, "buttonRemove");
                Assert.Equal(2, Lengths(walk).Length);
            }
        }

        [Fact]
        public void AnimationNameRulesShowTheirWarning()
        {
            var (bank, frames, walk) = Banks(TestPaths.NewTempDirectory(), Color.Red);
            // A second animation in the bank named Run makes that name taken.
            Call(bank, "AddAnimation", New("Animation", "Run"));
            using (var editor = Editor(bank, frames, walk))
            {
                var name = Ctl<TextBox>(editor, "textBoxName");
                // Each invalid name shows its own warning, disables OK and leaves the animation
                // named Walk, so a name is applied only when valid.
                foreach (var (text, warning) in new[] { ("walk cycle", "Name must contain only letters and digits"), ("Run", "Animation with specified name already exists"), ("", "Name cannot be an empty string") })
                {
                    name.Text = text;
                    Assert.Equal(warning, Ctl<Label>(editor, "labelWarning").Text);
                    Assert.False(Ctl<Button>(editor, "buttonOK").Enabled);
                    Assert.Equal("Walk", Get(walk, "Name"));
                }
                // A valid name is written to the animation at once, before OK is pressed.
                name.Text = "Jump";
                Assert.True(Ctl<Button>(editor, "buttonOK").Enabled);
                Assert.Equal("Jump", Get(walk, "Name"));
                // Its own name, which the bank holds it under, is taken back.
                name.Text = "Walk";
                Assert.True(Ctl<Button>(editor, "buttonOK").Enabled);
            }
        }

        [Fact]
        public void TotalLengthOfAnEmptyAnimationStaysZero()
        {
            // With no frames, a requested total of 4 s has nothing to spread over, so the total
            // shown stays 0.
            object bank = New("AnimationsBank"), walk = New("Animation", "Walk");
            using (var editor = Editor(bank, New("FrameBank"), walk))
            {
                OnDialog(d => { Ctl<NumericUpDown>(d, "numericUpDownValue").Value = 4; d.DialogResult = DialogResult.OK; });
                Click(editor, "buttonSetTotalLength");
                Assert.Equal("Total Length: 0 seconds", Ctl<Label>(editor, "labelTotalLength").Text);
                Assert.Equal("Frame Count: 0", Ctl<Label>(editor, "labelFrameCount").Text);
            }
        }

        [Fact]
        public void PlayStepsTheSelectionByFrameLengths()
        {
            var (bank, frames, walk) = Banks(TestPaths.NewTempDirectory(), Color.Red, Color.Blue);
            // Frame 0 lasts 0.2 s and frame 1 lasts 0.1 s, so the two frames advance at different
            // rates.
            Call(walk, "UpdateFrameLength", 0, 0.2f);
            Call(walk, "UpdateFrameLength", 1, 0.1f);
            using (var editor = Editor(bank, frames, walk))
            {
                var control = Get(editor, "framesControl");
                Func<int> selected = () => (int)Get(control, "SelectedIndex");
                // The handler is called directly with a null sender instead of waiting on the real
                // timer, so each call is one deterministic step of playback.
                Action tick = () => Call(editor, "updateTimer_Tick", null, EventArgs.Empty);

                Click(editor, "buttonPlay");
                Assert.Equal("Pause", Ctl<Button>(editor, "buttonPlay").Text);
                tick();
                Assert.Equal(-1, selected());
                tick();
                Assert.Equal(1, selected());
                // After the last frame, selection wraps back to index 0, so playback loops.
                tick();
                Assert.Equal(0, selected());

                // A second press pauses playback; later ticks leave the selection where it was.
                Click(editor, "buttonPlay");
                tick(); tick(); tick();
                Assert.Equal(0, selected());
            }
        }

        [Fact]
        public void CompileWritesBillboardThatOpensBack()
        {
            // The current directory and the ATRoot setting both point at the temp folder, so the
            // output folder and the extraction to "out" land inside it; only the directory is
            // restored in finally.
            string dir = TestPaths.NewTempDirectory(), oldDir = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            Settings.GetType().GetProperty("ATRoot").SetValue(Settings, dir);
            var (bank, frames, walk) = Banks(dir, Color.Red, Color.Lime, Color.Blue);
            // Idle reuses Walk's third frame and adds a fourth, yellow frame, so the frame bank
            // holds four frames in all.
            object idle = New("Animation", "Idle");
            Call(idle, "AddFrame", Ids(walk)[2], 0.5f);
            // A frame whose image, from another folder, has the name of frame0's image.
            Call(idle, "AddFrame", Get(Call(frames, "AddFrame", Png(Directory.CreateDirectory(Path.Combine(dir, "idle")).FullName, "frame0", Color.Yellow)), "ID"), 0.5f);
            Call(bank, "AddAnimation", idle);
            try
            {
                string path = Path.Combine(dir, "Billboards", "Tree.compiledbillboard");
                using (var form = new BillboardCreator.MainForm())
                {
                    form.Show();
                    // The prepared banks replace the form's own by writing its fields directly.
                    form.GetType().GetField("animationsBank", All).SetValue(form, bank);
                    form.GetType().GetField("frameBank", All).SetValue(form, frames);
                    Ctl<TextBox>(form, "textBoxName").Text = "Tree";
                    Ctl<TextBox>(form, "textBoxDescription").Text = "A tree.";
                    Ctl<PictureBox>(form, "pictureBoxPreview").ImageLocation = Png(dir, "thumb", Color.Green);
                    // ValidateForm is run explicitly so that the compile item reflects the
                    // injected banks before it is clicked.
                    Call(form, "ValidateForm");
                    Click(form, "compileToolStripMenuItem");

                    // The error report is itself a form, so it is disposed after being checked.
                    var report = (Dratavex.Error.IReport)Get(form, "errorReport");
                    Assert.False(report.HasErrors());
                    Assert.True(File.Exists(path));
                    ((Form)report).Dispose();
                }

                var file = CompiledBillboardFile.LoadHeader(path);
                // "out" is relative and so resolves against the temp folder set as current
                // directory; files land in a subfolder named after the asset's GUID.
                file.Extract("out", "out");
                string folder = Path.Combine(dir, "out", file.AssetGuid.ToString());
                string script = File.ReadAllText(Path.Combine(folder, "BillboardsMaterial.mtrl"));
                Assert.Contains("AnimatedMaterial \"TreeAnim_Walk\"", script);
                Assert.Contains("MaterialFrame\t\t\"Tree_Material3\"\t0.5", script);
                // Each frame keeps a texture of its own.
                string[] textures = Directory.GetFiles(folder, "*.dds");
                // Four textures for four frames, even though two source images share the name
                // frame0.png.
                Assert.Equal(4, textures.Length);
                // Bytes 84 to 87 of a DDS file hold the pixel format's FourCC code, checked here
                // to be DXT5.
                Assert.Equal("DXT5", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(textures[0]), 84, 4));

                using (var form = new BillboardCreator.MainForm())
                {
                    form.Show();
                    Call(form, "LoadBillboard", path);
                    Assert.Equal("Tree", Ctl<TextBox>(form, "textBoxName").Text);
                    Assert.Equal("A tree.", Ctl<TextBox>(form, "textBoxDescription").Text);
                    Assert.NotNull(Ctl<PictureBox>(form, "pictureBoxPreview").Image);
                    // Four frames, not five, because Walk's third frame is shared with Idle and
                    // counted once.
                    Assert.Equal("2 Animations, 4 Frames", Ctl<Label>(form, "labelAnimationCount").Text);
                    object loaded = Get(form, "animationsBank");
                    // get_Item is the bank's indexer, looked up by animation name.
                    Assert.Equal(new[] { 1f, 1f, 1f }, Lengths(Call(loaded, "get_Item", "Walk")));
                    Assert.Equal(new[] { 0.5f, 0.5f }, Lengths(Call(loaded, "get_Item", "Idle")));
                }
            }
            finally
            {
                Environment.CurrentDirectory = oldDir;
            }
        }

        [Fact]
        public void SettingsFormWritesTheSettingsOnOk()
        {
            // Pressing OK writes both text boxes into Settings.Default, and the values stay set
            // for any later test.
            using (var form = (Form)New("SettingsForm"))
            {
                form.Show();
                Ctl<TextBox>(form, "textBoxATRoot").Text = "/tmp/atroot";
                Ctl<TextBox>(form, "textBoxLastTextureDir").Text = "/tmp/textures";
                Click(form, "buttonOK");
            }
            Assert.Equal("/tmp/atroot", Settings.GetType().GetProperty("ATRoot").GetValue(Settings));
            Assert.Equal("/tmp/textures", Settings.GetType().GetProperty("LastTextureDir").GetValue(Settings));
        }

        [Fact]
        public void ExitAsksFirstWhenThereAreUnsavedChanges()
        {
            using (var form = new BillboardCreator.MainForm())
            {
                form.Show();
                string asked = null;
                // The confirmation's caption is recorded, and answering No must leave the main
                // form open.
                OnDialog(d => { asked = d.Text; d.DialogResult = DialogResult.No; });
                Click(form, "exitToolStripMenuItem");
                Assert.Equal("Lose unsaved changes?", asked);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void RemovingThePlayingLastFrameKeepsPlaying()
        {
            var (bank, frames, walk) = Banks(TestPaths.NewTempDirectory(), Color.Red, Color.Blue);
            using (var editor = Editor(bank, frames, walk))
            {
                var control = Get(editor, "framesControl");
                Action tick = () => Call(editor, "updateTimer_Tick", null, EventArgs.Empty);

                // Playback starts on the last frame, which is then removed while playing.
                control.GetType().GetProperty("SelectedIndex").SetValue(control, 1);
                Click(editor, "buttonPlay");
                tick();
                OnDialog(d => d.DialogResult = DialogResult.Yes);
                Click(editor, "buttonRemove");
                Assert.Single(Lengths(walk));

                // Twelve ticks give playback many chances to step; the selection must end on the
                // one remaining frame, index 0, and never on an index past the end.
                for (int i = 0; i < 12; i++)
                    tick();
                Assert.Equal(0, (int)Get(control, "SelectedIndex"));
            }
        }

        [Fact]
        public void RemovingTheSelectedLastFrameLeavesNothingSelected()
        {
            var (bank, frames, walk) = Banks(TestPaths.NewTempDirectory(), Color.Red, Color.Blue);
            using (var editor = Editor(bank, frames, walk))
            {
                var control = Get(editor, "framesControl");
                control.GetType().GetProperty("SelectedIndex").SetValue(control, 1);
                OnDialog(d => d.DialogResult = DialogResult.Yes);
                Click(editor, "buttonRemove");

                // With the selected last frame gone, nothing is selected and the length box is
                // disabled, so typing 2 and playing for one tick leaves the remaining frame at 1
                // s.
                Assert.Equal(-1, (int)Get(control, "SelectedIndex"));
                Assert.False(Ctl<TextBox>(editor, "textBoxFrameLength").Enabled);
                Ctl<TextBox>(editor, "textBoxFrameLength").Text = "2";
                Click(editor, "buttonPlay");
                Call(editor, "updateTimer_Tick", null, EventArgs.Empty);
                Assert.Equal(new[] { 1f }, Lengths(walk));
            }
        }
    }
}
