/*
 * Drives the main form's File > New Learning Journey menu while a timer fills in and confirms each
 * modal dialog it opens, then checks what the New Scene wizard offered and what scene was created.
 * The timer handler records the wizard's selected environment, player and thumbnail sizes into a
 * list. The test then asserts on the current scene path, the world's scene graph and the scene
 * file reloaded from disk.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.IO;
using JalleNix;
using Xunit;
using static Dratavex.Tests.SceneEditingTests;

namespace Dratavex.Tests
{
    // What a fresh install of JalleNix offers a new user: the shipped blank environment and player.
    [Collection("WinForms")]
    public class ShippedDataTests
    {
        // File > New Learning Journey with a first scene: the New Scene wizard offers the shipped
        // environment and player with their thumbnails, and the scene made on them is saved and
        // opened for editing with the environment in its world.
        [Fact]
        public void NewJourneysFirstSceneIsMadeOnTheShippedEnvironmentAndPlayer()
        {
            string dir = SceneEditingTests.InstallEnvironmentAndPlayer();
            JalleNix.Properties.Settings settings = JalleNix.Properties.Settings.Default;
            // The shared Default settings are changed here, so the old value is kept and put back
            // in the finally block.
            bool wizard = settings.ShowGettingStartedWizard;
            settings.ShowGettingStartedWizard = false;
            List<string> offered = new List<string>();
            using (MainForm mainForm = new MainForm())
            using (Timer answer = new Timer { Interval = 100 })
            {
                // PerformClick below does not return while the dialogs are modal; their message
                // loops still raise this WinForms timer's ticks, so every 100 ms each open dialog
                // gets answered.
                answer.Tick += delegate
                {
                    // OpenForms is copied first because clicking OK closes forms and would change
                    // the collection while it is being enumerated.
                    foreach (Form open in new ArrayList(Application.OpenForms))
                    {
                        if (open is NewFileForm)
                        {
                            Field<TextBox>(open, "textBoxLocation").Text = dir;
                            Field<TextBox>(open, "textBoxName").Text = "Trip";
                            Field<RadioButton>(open, "radioCreateNewScene").Checked = true;
                            // Mono draws the caret of a focused text box after its window is gone.
                            Field<Button>(open, "buttonOK").Focus();
                            Field<Button>(open, "buttonOK").PerformClick();
                        }
                        else if (open is NewSceneWizardForm)
                        {
                            SceneEditingTests.FinishNewSceneWizard(open);
                            offered.Add(Field<ListBox>(open, "listBoxEnvironments").SelectedItem + ", " + Field<ListBox>(open, "listBoxCharacters").SelectedItem);
                            offered.Add(Field<PictureBox>(open, "pictureBoxThumbnail").Image.Size + " " + Field<PictureBox>(open, "pictureBoxCharacterThumbnail").Image.Size);
                        }
                    }
                };
                mainForm.Show();
                try
                {
                    answer.Start();
                    Field<ToolStripMenuItem>(mainForm, "menuFileNewLJ").PerformClick();
                    // Stopped before asserting so no further tick touches forms during the checks
                    // or cleanup.
                    answer.Stop();
                    // Exactly two entries means the wizard was answered in a single tick; a second
                    // pass over it would add two more.
                    Assert.Equal(new[] { "Blank Environment, Blank Player", "{Width=64, Height=64} {Width=64, Height=64}" }, offered);
                    Assert.Equal(Path.Combine(dir, "Trip", "NewScene1.scene"), MainForm.CurrentSceneFile.PathName);
                    Assert.NotNull(Field<World>(mainForm, "theWorld").SceneGraph.FindChildByName("Environment"));
                    // Reloaded from disk so the asserts check what was saved, not the in-memory
                    // scene.
                    SceneFile saved = SceneFile.Load(MainForm.CurrentSceneFile.PathName, null, null, null, null, null, null, null, null, null);
                    Assert.Equal(Path.Combine("Environments", "BlankEnvironment.compiledenvironment"), saved.EnvironmentData.EnvironmentFilePath);
                    Assert.Equal(Path.Combine("Characters", "BlankPlayer.compiledcharacter"), saved.PlayerCharacterData.CharacterFilePath);
                }
                finally
                {
                    settings.ShowGettingStartedWizard = wizard;
                    SceneEditingTests.CloseMainForm(mainForm);
                }
            }
        }
    }
}
