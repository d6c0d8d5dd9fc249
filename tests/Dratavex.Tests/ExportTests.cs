using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dratavex.IO;
using JalleNix;
using Xunit;

namespace Dratavex.Tests
{
    [Collection("WinForms")]
    public class ExportTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);

        // A fresh install (what the build ships beside the program, the game player's stand-in too)
        // with the journey "Out" of one scene, opened in the main window the program shows after login.
        static void WithJourney(Action<MainForm> body)
        {
            string root = Application.StartupPath, shipped = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'), dir = TestPaths.NewTempDirectory();
            foreach (string folder in new[] { "Resources", "AuthoringToolData", "Textures", "Models" }) TestPaths.CopyTree(Path.Combine(shipped, folder), Path.Combine(root, folder));
            foreach (string file in new[] { "config.cfg", "ThinkingWorldsPlayer.exe" }) File.Copy(Path.Combine(shipped, file), Path.Combine(root, file), true);
            foreach (string folder in new[] { "CScripts/Common", "SceneGraphs/Common", "Particles/Common", "Fonts", "Shaders/DX", "Shaders/GL", "Environments", "Characters", "ExampleJourneys", "Out" })
                Directory.CreateDirectory(Path.Combine(folder == "Out" ? dir : root, folder));
            string model = Path.Combine(dir, "m.model");
            foreach (string name in new[] { "m.model", "m.mtrl" }) File.WriteAllText(Path.Combine(dir, name), name);
            new CompiledEnvironmentFile(Guid.Empty, "OutE", new List<string> { model }, new List<string>(), model, "", new byte[0]).Save(null, Path.Combine(root, "Environments", "OutE.compiledenvironment"));
            new CompiledCharacterFile(Guid.Empty, "OutP", model, new List<string>(), model, "", new byte[0], Path.Combine(dir, "m.mtrl"), new Dictionary<CompiledCharacterFile.CharacterAnimation, string>(),
                1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1).Save(null, Path.Combine(root, "Characters", "OutP.compiledcharacter"));
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "Out.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
            SceneFile scene = new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, "Out", "Hall.scene"), "Environments/OutE.compiledenvironment", "Characters/OutP.compiledcharacter");
            scene.Save(scene.PathName);
            journey.SceneFileInfo.Add(new SceneInfo(Path.Combine("Out", "Hall.scene"), "Hall", scene.SceneGuid));
            journey.Save(journey.PathName);

            JalleNix.Properties.Settings.Default.ShowGettingStartedWizard = false;
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            try
            {
                using (MainForm mainForm = new MainForm())
                {
                    mainForm.Show();
                    Application.DoEvents();
                    try
                    {
                        mainForm.GetType().GetMethod("LoadJourney", Any).Invoke(mainForm, new object[] { journey.PathName });
                        body(mainForm);
                    }
                    finally { ((IDisposable)typeof(MainForm).GetField("theEngine", Any).GetValue(mainForm)).Dispose(); }
                }
            }
            finally
            {
                typeof(MainForm).GetField("currentJourneyFile", Any).SetValue(null, null);
                typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, null);
                JalleNix.Properties.Settings.Default.Reload();
            }
        }

        // Clicks item while a timer answers the export dialog with answer and closes, and collects,
        // every message box.
        static List<string> Clicking(ToolStripItem item, Action<ExportJourneyForm> answer = null)
        {
            List<string> boxes = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form open in new ArrayList(Application.OpenForms))
                    {
                        if (open is ExportJourneyForm && open.Visible)
                            answer((ExportJourneyForm)open);
                        else if (open.GetType().Name == "MessageBoxForm")
                        {
                            boxes.Add((string)open.GetType().GetField("msgbox_text", Any).GetValue(open));
                            open.Close();
                        }
                    }
                };
                timer.Start();
                item.PerformClick();
            }
            return boxes;
        }

        // Job: File > Export Journey, once for each platform the dialog offers, writes that
        // platform's files (the player, pack, page and web player stand-ins the build ships).
        [Fact]
        public void ExportJourneyWritesEachOfferedPlatform()
        {
            WithJourney(delegate(MainForm mainForm)
            {
                string[][] written = {
                    new[] { "ThinkingWorldsPlayer.exe", "pakfiles/export.pak" },
                    new[] { "Out.pak" },
                    new[] { "generic.dcr", "generic.htm", "images/background.jpg", "images/progbar_empty.jpg", "images/progbar_filled.jpg", "metadata.txt", "packfiles/generic.zip", "packfiles/packfilemap.pfm" },
                    new[] { "TWJar.jar", "TW_Applet.html", "TW_DLL.dll.jar", "images/background.jpg", "images/progbar_empty.jpg", "images/progbar_filled.jpg", "metadata.txt", "packfiles/generic.zip", "packfiles/packfilemap.pfm" } };
                List<string> offered = new List<string>();
                for (int platform = 0; platform < written.Length; platform++)
                {
                    string target = Path.Combine(TestPaths.NewTempDirectory(), "Out") + "/";
                    Assert.Empty(Clicking(Field<ToolStripMenuItem>(mainForm, "menuFileExportLJ"), delegate(ExportJourneyForm dialog)
                    {
                        ComboBox platforms = Field<ComboBox>(dialog, "comboBoxPlatform");
                        offered = platforms.Items.Cast<object>().Select(name => name.ToString()).ToList();
                        platforms.SelectedIndex = platform;
                        Field<TextBox>(dialog, "textBoxLocation").Text = target;
                        Field<Button>(dialog, "buttonOK").PerformClick();
                    }));

                    Assert.False(MainForm.ErrorReport.HasErrors());
                    Assert.Equal(written[platform], Directory.GetFiles(target, "*", SearchOption.AllDirectories).Select(file => file.Substring(target.Length)).OrderBy(file => file, StringComparer.Ordinal));
                }
                Assert.Equal(new[] { "Standalone", "iPad / iPhone", "Internet (Shockwave)", "Internet (Java Applet)" }, offered);
            });
        }

        // Job: after File > Publish Journey, the toolbar's Run Player starts the player (the build's
        // stand-in) from the program's folder, and it finds the world the publish named.
        [Fact]
        public void RunPlayerStartsThePlayerOnThePublishedWorld()
        {
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Application.StartupPath;
            try
            {
                WithJourney(delegate(MainForm mainForm)
                {
                    Assert.Empty(Clicking(Field<ToolStripMenuItem>(mainForm, "menuFilePublishLJ")));
                    Assert.Empty(Clicking(Field<ToolStripButton>(mainForm, "toolStripButtonRunPlayer")));

                    Process player = Field<Process>(mainForm, "WorldPlayerProcess");
                    Assert.True(player.WaitForExit(60000));
                    Assert.Equal(0, player.ExitCode);
                });
            }
            finally { Environment.CurrentDirectory = cwd; }
        }
    }
}
