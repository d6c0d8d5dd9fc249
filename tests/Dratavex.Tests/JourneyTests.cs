using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dratavex.IO;
using JalleNix;
using Xunit;

namespace Dratavex.Tests
{
    [Collection("WinForms")]
    public class JourneyTests
    {
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        static LearningJourneyFile NewJourney(string pathName)
        {
            return new LearningJourneyFile(pathName, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
        }

        // File > New: the dialog offers the first free journey name and refuses one already on disk.
        [Fact]
        public void NewJourneyDialogOffersAFreeNameAndRefusesAnExistingFile()
        {
            string dir = TestPaths.NewTempDirectory();
            File.WriteAllText(Path.Combine(dir, "LearningJourney1.journey"), "");

            using (NewFileForm form = new NewFileForm(dir, "New Learning Journey", "LearningJourney", "journey", false))
            {
                form.Show();
                Assert.Equal("LearningJourney2", form.NewFileName);
                Assert.Equal(Path.Combine(dir, "LearningJourney2.journey"), form.NewFilePath);
                Assert.True(Field<Button>(form, "buttonOK").Enabled);

                Field<TextBox>(form, "textBoxName").Text = "LearningJourney1";
                Assert.False(Field<Button>(form, "buttonOK").Enabled);
                Assert.Equal("File exists at specified location", Field<Label>(form, "labelWarning").Text);

                Field<TextBox>(form, "textBoxName").Text = "Learning Journey";
                Assert.False(Field<Button>(form, "buttonOK").Enabled);
            }
        }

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
            scene.LocalisedStringTable.SetLocaleString(playerName, journey.CurrentLocaleGuid, "Player");
            string csv = Path.Combine(dir, "texts.csv");

            using (JourneyPropertiesForm form = new JourneyPropertiesForm(journey, null))
            {
                form.GetType().GetField("locales", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, journey.Locales);
                List<Dratavex.Utils.CSVParser.CSVRow> rows = new List<Dratavex.Utils.CSVParser.CSVRow>();
                Call(form, "AddJourneyRows", rows);
                Call(form, "AddSceneRows", rows, scene);
                Dratavex.Utils.CSVParser.ExportCSV(csv, rows);

                File.WriteAllText(csv, File.ReadAllText(csv).Replace(",Player\r\n", ",Alex\r\n"));
                rows = Dratavex.Utils.CSVParser.ImportCSV(csv);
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
            SceneFile scene = new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, "S.scene"), "Environments\\Gone.compiledenvironment", "Characters\\Gone.compiledcharacter");
            scene.NPCData.Add("Guard1", new NPCData("Characters\\Gone.compiledcharacter", Guid.NewGuid(), true, true, "None", 100f));
            scene.NPCData.Add("Guard2", new NPCData("Characters\\Gone.compiledcharacter", Guid.NewGuid(), true, true, "None", 100f));

            List<BrokenSceneDependency> broken;
            Assert.False(SceneDependencyChecker.CheckDependencies(scene, out broken));

            Assert.Equal(2, broken.Count);
            Assert.Same(scene.PlayerCharacterData, broken[0].Data);
            Assert.Same(scene.EnvironmentData, broken[1].Data);
        }

        // Tool options: OK stores the ticked options in the settings; Cancel leaves them.
        [Fact]
        public void ToolOptionsAreStoredOnOkOnly()
        {
            bool before = JalleNix.Properties.Settings.Default.EditSceneOnJourneyLoad;
            try
            {
                using (ToolOptionsForm form = new ToolOptionsForm())
                {
                    form.Show();
                    Field<CheckBox>(form, "checkBoxEditSceneOnJourneyLoad").Checked = !before;
                    Field<Button>(form, "buttonCancel").PerformClick();
                    Assert.Equal(before, JalleNix.Properties.Settings.Default.EditSceneOnJourneyLoad);
                }
                using (ToolOptionsForm form = new ToolOptionsForm())
                {
                    form.Show();
                    Field<CheckBox>(form, "checkBoxEditSceneOnJourneyLoad").Checked = !before;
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
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal(current.CurrentLocaleGuid, form.LocalePairing[imported.CurrentLocaleGuid]);
                Assert.Single(form.LocalePairing);
            }
        }
    }
}
