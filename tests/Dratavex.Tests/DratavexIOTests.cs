/*
 * Checks that Dratavex.IO data types survive binary serialization, that journey and scene files
 * saved to disk load back, and that the environment, object and pack-file builders produce output
 * whose headers and contents read back as given. RoundTrip clones values through a BinaryFormatter
 * in memory, and Write creates small text files in per-test temp folders. ErrorTitles stands in
 * for the IReport or IProgressReport a builder takes, keeping only what is passed to AddError.
 * Further tests cover locale swapping, relative path conversion, failure when a save or converter
 * cannot complete, and rejection of files that carry a type their format never stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Progress;
using Xunit;

namespace Dratavex.Tests
{
    public class DratavexIOTests
    {
        // Records the titles of errors a compiler reports; every other call (report or progress) is ignored.
        class ErrorTitles : RealProxy
        {
            public readonly List<string> Errors = new List<string>();
            /// <summary>
            /// Proxies IReport by default; passing another interface type, as the pack test does
            /// with IProgressReport, lets the same recorder answer that interface instead.
            /// </summary>
            public ErrorTitles(Type type = null) : base(type ?? typeof(IReport)) { }
            /// <summary>
            /// Every call made through the transparent proxy is routed to Invoke.
            /// </summary>
            public IReport Report { get { return (IReport)GetTransparentProxy(); } }
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                // Calls are matched by method name only, and the first argument of AddError is
                // kept as the title.
                if (call.MethodName == "AddError") Errors.Add((string)call.Args[0]);
                // Each call completes with a null return value and no out arguments, so the caller
                // goes on as if the call had done nothing.
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// A test sees only what the type's serialization keeps, because the value comes back as a
        /// fresh object rebuilt from bytes.
        /// </summary>
        static T RoundTrip<T>(T value)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                // Without rewinding, Deserialize would start reading at the end of the written
                // data.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Writes the text to a file in the given folder and returns its full path.
        /// </summary>
        static string Write(string dir, string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void CompressedFileSavedAndExtractedGivesTheSameBytes()
        {
            string dir = TestPaths.NewTempDirectory();
            byte[] content = new byte[5000];
            // A fixed seed of 7 makes the 5000 bytes identical on every run.
            new Random(7).NextBytes(content);
            File.WriteAllBytes(Path.Combine(dir, "in.bin"), content);

            // The compressed file itself goes through serialization before extraction, so its
            // compressed bytes must be part of what it serializes.
            CompressedFile loaded = RoundTrip(CompressedFile.Compress(Path.Combine(dir, "in.bin")));
            // The out folder is never created by the test, so Extract must create the target's
            // folder itself.
            string target = Path.Combine(Path.Combine(dir, "out"), "copy.bin");
            loaded.Extract(target);

            Assert.Equal(content, File.ReadAllBytes(target));
        }

        [Fact]
        public void JourneyPartsLoadBackWhatTheySaved()
        {
            Guid locale = Guid.NewGuid();
            LocalisedStringTable table = new LocalisedStringTable();
            // The locale GUID is chosen by the test, while the text's GUID is returned by the
            // table.
            Guid text = table.AddLocaleString(locale, "Hello");
            CommunicationInteractionData communication = new CommunicationInteractionData();
            // The page stores only the text GUID, which must still match the table's entry after
            // both are reloaded.
            communication.Pages.Add(new CommunicationPageData(text));
            object[] saved = {
                table, communication, new SceneInfo(@"Scenes\a.scene", "a", Guid.NewGuid()),
                new LogicVariableData(LogicVariableData.ContextType.Scene, "score", LogicVariableData.VariableType.WholeNumber),
                new LocaleInfo("French", "Prendre", "Partir") };

            object[] loaded = RoundTrip(saved);

            Assert.Equal("Hello", ((LocalisedStringTable)loaded[0]).GetLocaleString(text, locale));
            Assert.Equal(text, ((CommunicationInteractionData)loaded[1]).Pages[0].TextGuid);
            SceneInfo scene = (SceneInfo)loaded[2];
            Assert.Equal(new object[] { @"Scenes\a.scene", "a", ((SceneInfo)saved[2]).SceneGuid }, new object[] { scene.RelativePathName, scene.SceneName, scene.SceneGuid });
            LogicVariableData variable = (LogicVariableData)loaded[3];
            Assert.Equal("score", variable.Name);
            Assert.Equal(LogicVariableData.ContextType.Scene, variable.Context);
            Assert.Equal("Partir", ((LocaleInfo)loaded[4]).LeaveText);
        }

        [Fact]
        public void SwappingALocaleOntoOneThatHasTextKeepsTheSwappedText()
        {
            Guid imported = Guid.NewGuid(), current = Guid.NewGuid();
            LocalisedStringTable table = new LocalisedStringTable();
            Guid text = table.AddLocaleString(imported, "Bonjour");
            // The same text now holds Bonjour under the imported locale and Hello under the
            // current one, so the swap has to overwrite existing text, not just fill a gap.
            table.SetLocaleString(text, current, "Hello");

            table.SwapLocales(imported, current);

            Assert.Equal("Bonjour", table.GetLocaleString(text, current));
        }

        [Fact]
        public void EnvironmentCompilerPacksModelMaterialAndTexturesAndRefusesMissingTextures()
        {
            string dir = TestPaths.NewTempDirectory();
            string model = Write(dir, "room.p3d", "model");
            // The material names its texture only as wood, and the compiler has to find wood.dds
            // beside it to pack it.
            Write(dir, "room.mtrl", "Material\n{\n\tTextureMap \"wood\"\n}\n");
            Write(dir, "wood.dds", "texture");
            string geometry = Write(dir, "room.geo", "geometry");
            string target = Path.Combine(dir, "room.compiledenvironment");
            ErrorTitles report = new ErrorTitles();

            Assert.True(EnvironmentCompiler.Compile(Guid.Empty, report.Report, target, "Room", new List<string> { model }, geometry, "A room", new byte[] { 1 }));

            CompiledEnvironmentFile compiled = CompiledEnvironmentFile.LoadHeader(target);
            Assert.Equal("Room", compiled.Name);
            Assert.EndsWith("room.p3d", compiled.MainModelPathName);
            string extracted = Path.Combine(dir, "extract");
            // Extraction writes into a subfolder named after the asset GUID inside the given
            // folder.
            compiled.Extract(extracted);
            Assert.Equal("texture", File.ReadAllText(Path.Combine(Path.Combine(extracted, compiled.AssetGuid.ToString()), "wood.dds")));

            // With the texture gone, the same compile must fail and report an error; the recorder
            // is reused, so errors from both runs accumulate in one list.
            File.Delete(Path.Combine(dir, "wood.dds"));
            Assert.False(EnvironmentCompiler.Compile(Guid.Empty, report.Report, target, "Room", new List<string> { model }, geometry, "A room", new byte[] { 1 }));
            Assert.NotEmpty(report.Errors);
        }

        [Fact]
        public void ObjectCompilerWritesACompiledObjectWhoseHeaderLoadsBack()
        {
            string dir = TestPaths.NewTempDirectory();
            string model = Write(dir, "chair.p3d", "model");
            Write(dir, "chair.mtrl", "Material\n{\n\tTextureMap \"wood\"\n}\n");
            Write(dir, "wood.dds", "texture");
            string thumbnail = Write(dir, "thumb.dds", "thumbnail");
            string target = Path.Combine(dir, "chair.compiledobject");
            ErrorTitles report = new ErrorTitles();

            Assert.True(ObjectCompiler.Compile(report.Report, target, "Chair", model, "", "A chair", new byte[] { 1 }, thumbnail, "", new Dictionary<string, string>()));

            CompiledObjectFile loaded = CompiledObjectFile.LoadHeader(target);
            Assert.Equal(new object[] { "Chair", "A chair" }, new object[] { loaded.Name, loaded.Description });
            // No object GUID is passed in, so the compiler must assign a non-empty one of its own.
            Assert.NotEqual(Guid.Empty, loaded.ObjectGuid);
            Assert.Empty(report.Errors);
        }

        [Fact]
        public void HudSavedIntoAMissingFolderFailsInsteadOfHanging()
        {
            // The missing subfolder is never created, so the save cannot create its file.
            string path = Path.Combine(Path.Combine(TestPaths.NewTempDirectory(), "missing"), "a.hud");
            // Saving runs on a worker task: Wait throws AggregateException when the task faults,
            // but if the save never ends, Wait only returns false after 10 s, which fails the
            // assertion.
            System.Threading.Tasks.Task save = System.Threading.Tasks.Task.Run(() => new HUDFile().Save(path));

            Assert.Throws<AggregateException>(() => save.Wait(10000));
        }

        [Fact]
        public void PngToPvrJobFailsWhenItsConvertersCannotRunOrFail()
        {
            string dir = TestPaths.NewTempDirectory();
            PNGToPVRJob job = new PNGToPVRJob(Path.Combine(dir, "missing.png"), Path.Combine(dir, "a.pvr"), 1, 0);

            // PNGToRAWi.exe missing: Process.Start throws (debug build); present: it fails on the missing input.
            try { job.Run(); } catch (Win32Exception) { }

            // Whether the converter could not start or failed on the absent input, the job must
            // not report success or leave an output file.
            Assert.NotEqual(BatchProcessor.JobStatus.Success, job.Status);
            Assert.False(File.Exists(Path.Combine(dir, "a.pvr")));
        }
    
        [Fact]
        public void SceneEntitiesLayoutAndLogicLoadBack()
        {
            SplineData spline = new SplineData("path");
            SplinePointData point = new SplinePointData(SplinePointData.SplinePointType.Curve);
            point.Translation = new Position(1, 2, 3);
            spline.Points.Add(point);
            TriggerVolumeData volume = new TriggerVolumeData("zone");
            volume.Translation = new Position(4, 5, 6);
            LayoutFileData layout = new LayoutFileData();
            layout.LayoutControls.Add(new LayoutButtonFileData(Guid.NewGuid(), "Button1", true, new Rectangle(1, 2, 3, 4), "a.dds", "b.dds"));
            layout.LayoutControls.Add(new LayoutTextBoxFileData(Guid.NewGuid(), "Text", true, new Rectangle(5, 6, 7, 8), "Hi", true,
                new DratavexFont(DratavexFont.Type.Arial12), Color.White, Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Left));
            Dictionary<LogicNodeBorder.Border, List<int>> connections = new Dictionary<LogicNodeBorder.Border, List<int>>();
            // Each border maps to a list holding its own enum value as an int, so a mix-up between
            // borders would change the data.
            foreach (LogicNodeBorder.Border border in new[] { LogicNodeBorder.Border.Top, LogicNodeBorder.Border.Left, LogicNodeBorder.Border.Right, LogicNodeBorder.Border.Bottom })
                connections[border] = new List<int> { (int)border };
            // Spline, trigger volume, camera, layout and logic data go through one round trip as a
            // single array.
            object[] saved = { spline, volume, new CameraData(CameraData.CameraType.User), layout,
                new LogicNodeSaveData("start", "Start", typeof(string), new List<string> { "Go" }, new List<string>(), new List<NodeProperty>(), 3, new Point(7, 8), Color.Red, connections),
                new LogicCommentSaveData("note", new Point(1, 1), new Size(20, 10)), new LogicWireSaveData(0, 2, "Done", "Start") };

            object[] loaded = RoundTrip(saved);

            SplineData splineBack = (SplineData)loaded[0];
            Assert.Equal("path", splineBack.Name);
            Assert.Equal(SplinePointData.SplinePointType.Curve, splineBack.Points[0].Type);
            Assert.Equal(3f, splineBack.Points[0].Translation.Z);
            Assert.Equal(5f, ((TriggerVolumeData)loaded[1]).Translation.Y);
            Assert.Equal(CameraData.CameraType.User, ((CameraData)loaded[2]).Type);
            List<LayoutControlFileData> controls = ((LayoutFileData)loaded[3]).LayoutControls;
            Assert.Equal("b.dds", ((LayoutButtonFileData)controls[0]).HighlightImagePathName);
            Assert.Equal(new Rectangle(1, 2, 3, 4), controls[0].Bounds);
            LayoutTextBoxFileData text = (LayoutTextBoxFileData)controls[1];
            // The font is compared through the system font its type converts to, so the reloaded
            // font must convert to the same one.
            Assert.Equal(new object[] { "Hi", true, Alignment.Type.Top, DratavexFont.DratavexFontToSystemFont(DratavexFont.Type.Arial12) }, new object[] { text.DisplayName, text.Shadow, text.YAlignment, text.Font.Font });
            LogicNodeSaveData node = (LogicNodeSaveData)loaded[4];
            Assert.Equal(new object[] { "Start", typeof(string), "Go", new Point(7, 8) }, new object[] { node.NodeName, node.NodeType, node.Events[0], node.Pos });
            Assert.Equal("note", ((LogicCommentSaveData)loaded[5]).Text);
            LogicWireSaveData wire = (LogicWireSaveData)loaded[6];
            Assert.Equal(new object[] { 0, 2, "Done", "Start" }, new object[] { wire.StartNodeIndex, wire.TargetNodeIndex, wire.EventName, wire.ActionName });
        }

        [Fact]
        public void PackFileBuiltFromFilesUnderItsRootIsReadBack()
        {
            string root = TestPaths.NewTempDirectory();
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            string first = Write(root, "a.txt", "alpha"), second = Write(Path.Combine(root, "sub"), "b.txt", "bravo!");
            // The root is given in lower case while the files keep the original case, so matching
            // a file against its root must not depend on case.
            PackFileBuilder builder = new PackFileBuilder(root.ToLower());
            // A file can be stored under a name of its own, adding the same file again is refused,
            // and a path outside the root is refused.
            Assert.True(builder.AddFile(first));
            Assert.True(builder.AddFile(second, "renamed.txt"));
            Assert.False(builder.AddFile(first));
            Assert.False(builder.AddFile("/elsewhere/c.txt"));
            string pack = Path.Combine(TestPaths.NewTempDirectory(), "out.pak");

            // The recorder stands in for the progress report; with the final argument true, the
            // loaded header reports both flags checked below as set.
            Assert.True(builder.Build((IProgressReport)new ErrorTitles(typeof(IProgressReport)).GetTransparentProxy(), pack, true));

            PackFile loaded = PackFile.Load(pack);
            Assert.True(loaded.Header.IsObfuscated && loaded.Header.IsTrial);
            // Stored names are padded with null characters, which are trimmed before comparing;
            // entries keep the order they were added in.
            Assert.Equal(new[] { "a.txt", "renamed.txt" }, loaded.PackFileEntryHeaders.ConvertAll(e => e.RelativePathName.TrimEnd('\0')));
            // The sizes are the byte counts of alpha (5) and bravo! (6).
            Assert.Equal(new uint[] { 5, 6 }, loaded.PackFileEntryHeaders.ConvertAll(e => e.Size));
        }

        [Fact]
        public void JourneyAndSceneSavedToDiskLoadBack()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "j.journey"), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            journey.SceneFileInfo.Add(new SceneInfo("one.scene", "one", Guid.NewGuid()));
            journey.SceneFileInfo.Add(new SceneInfo("two.scene", "two", Guid.NewGuid()));
            journey.Locales.Add(Guid.NewGuid(), new LocaleInfo("French", "Prendre", "Partir"));
            journey.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Journey, "score", LogicVariableData.VariableType.WholeNumber));
            journey.Save(journey.PathName);

            // Load is given null for its other six arguments, which is enough to read back the
            // plain data checked here.
            LearningJourneyFile journeyBack = LearningJourneyFile.Load(journey.PathName, null, null, null, null, null, null);
            Assert.Equal(new[] { "one", "two" }, journeyBack.SceneFileInfo.ConvertAll(s => s.SceneName));
            Assert.Equal(2, journeyBack.Locales.Count);
            Assert.Equal("score", journeyBack.LogicVariables[0].Name);
            Assert.Equal(journey.JourneyGuid, journeyBack.JourneyGuid);

            // The scene takes the journey's current locale GUID and names its environment and
            // player character files.
            SceneFile scene = new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, "one.scene"), "room.environment", "hero.character");
            scene.MarkerData.Add("m", new MarkerData("m"));
            scene.CameraData.Add("c", new CameraData(CameraData.CameraType.User));
            scene.InteractionData.Add("talk", new CommunicationInteractionData());
            scene.Save(scene.PathName);

            SceneFile sceneBack = SceneFile.Load(scene.PathName, null, null, null, null, null, null, null, null, null);
            Assert.Equal(scene.SceneGuid, sceneBack.SceneGuid);
            Assert.Equal("room.environment", sceneBack.EnvironmentData.EnvironmentFilePath);
            Assert.Equal("hero.character", sceneBack.PlayerCharacterData.CharacterFilePath);
            Assert.True(sceneBack.MarkerData.ContainsKey("m") && sceneBack.CameraData.ContainsKey("c"));
            Assert.IsType<CommunicationInteractionData>(sceneBack.InteractionData["talk"]);
        }

        [Fact]
        public void SceneFolderRelativeToTheJourneyResolvesBackKeepingItsCase()
        {
            string journeyDir = Path.Combine(Path.GetTempPath(), "Journeys", "Intro");
            // The base folder is passed in upper case with true as the last argument, yet the
            // result keeps the target's own case and ends with a separator.
            string relative = RelativePath.DetermineRelativePath(Path.Combine(journeyDir, "Scenes", "Hall"), journeyDir.ToUpper(), true);
            Assert.Equal(Path.Combine("Scenes", "Hall") + Path.DirectorySeparatorChar, relative);
            // Converting back against the original journey folder gives the absolute path, again
            // ending with a separator.
            Assert.Equal(Path.Combine(journeyDir, "Scenes", "Hall") + Path.DirectorySeparatorChar, RelativePath.RelativePathToAbsolutePath(relative, journeyDir));
            // Two unrelated relative paths cannot be expressed one relative to the other and
            // throw.
            Assert.Throws<ArgumentException>(() => RelativePath.DetermineRelativePath("a/b", "c/d"));
        }

        [Fact]
        public void LayoutAndSceneFilesHoldingATypeTheyNeverSaveAreRejectedBeforeItIsBuilt()
        {
            string dir = TestPaths.NewTempDirectory();
            BinaryFormatter formatter = new BinaryFormatter();
            string layoutPath = Path.Combine(dir, "odd.layout");
            using (Stream stream = File.Create(layoutPath))
            {
                // The layout stream starts with the strings LayoutFile and a name, then holds a
                // Version, a type a layout file never stores.
                formatter.Serialize(stream, "LayoutFile");
                formatter.Serialize(stream, "odd");
                formatter.Serialize(stream, new Version(1, 2));
            }
            string scenePath = Path.Combine(dir, "odd.scene");
            using (Stream stream = File.Create(scenePath))
            {
                // The scene stream holds nothing but a Version.
                formatter.Serialize(stream, new Version(1, 2));
            }

            // Expecting SerializationException rather than InvalidCastException shows the type is
            // refused while the stream is read, not after the object already exists.
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => LayoutFile.Load(layoutPath));
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => SceneFile.Load(scenePath, null, null, null, null, null, null, null, null, null));
        }
    }
}
