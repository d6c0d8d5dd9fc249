using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Error;
using Dratavex.IO;
using Xunit;

namespace Dratavex.Tests
{
    public class DratavexIOTests
    {
        // Records the titles of errors a compiler reports; every other report call is ignored.
        class ErrorTitles : RealProxy
        {
            public readonly List<string> Errors = new List<string>();
            public ErrorTitles() : base(typeof(IReport)) { }
            public IReport Report { get { return (IReport)GetTransparentProxy(); } }
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                if (call.MethodName == "AddError") Errors.Add((string)call.Args[0]);
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        static T RoundTrip<T>(T value)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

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
            new Random(7).NextBytes(content);
            File.WriteAllBytes(Path.Combine(dir, "in.bin"), content);

            CompressedFile loaded = RoundTrip(CompressedFile.Compress(Path.Combine(dir, "in.bin")));
            string target = Path.Combine(Path.Combine(dir, "out"), "copy.bin");
            loaded.Extract(target);

            Assert.Equal(content, File.ReadAllBytes(target));
        }

        [Fact]
        public void JourneyPartsLoadBackWhatTheySaved()
        {
            Guid locale = Guid.NewGuid();
            LocalisedStringTable table = new LocalisedStringTable();
            Guid text = table.AddLocaleString(locale, "Hello");
            CommunicationInteractionData communication = new CommunicationInteractionData();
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
        public void EnvironmentCompilerPacksModelMaterialAndTexturesAndRefusesMissingTextures()
        {
            string dir = TestPaths.NewTempDirectory();
            string model = Write(dir, "room.p3d", "model");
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
            compiled.Extract(extracted);
            Assert.Equal("texture", File.ReadAllText(Path.Combine(Path.Combine(extracted, compiled.AssetGuid.ToString()), "wood.dds")));

            File.Delete(Path.Combine(dir, "wood.dds"));
            Assert.False(EnvironmentCompiler.Compile(Guid.Empty, report.Report, target, "Room", new List<string> { model }, geometry, "A room", new byte[] { 1 }));
            Assert.NotEmpty(report.Errors);
        }

        [Fact]
        public void CompiledObjectSavedHeaderLoadsBack()
        {
            string dir = TestPaths.NewTempDirectory();
            string model = Write(dir, "chair.p3d", "model");
            Write(dir, "chair.mtrl", "material");
            string texture = Write(dir, "chair.dds", "texture");
            string target = Path.Combine(dir, "chair.compiledobject");
            CompiledObjectFile file = new CompiledObjectFile("Chair", model, new List<string> { texture }, "", "A chair", new byte[] { 1 }, texture, "", new Dictionary<string, string>());

            Assert.True(file.Save(new ErrorTitles().Report, target));

            CompiledObjectFile loaded = CompiledObjectFile.LoadHeader(target);
            Assert.Equal(file.ObjectGuid, loaded.ObjectGuid);
            Assert.Equal("Chair", loaded.Name);
            Assert.Equal("A chair", loaded.Description);
        }

        [Fact]
        public void PngToPvrJobFailsWhenItsConvertersCannotRunOrFail()
        {
            string dir = TestPaths.NewTempDirectory();
            PNGToPVRJob job = new PNGToPVRJob(Path.Combine(dir, "missing.png"), Path.Combine(dir, "a.pvr"), 1, 0);

            // PNGToRAWi.exe missing: Process.Start throws (debug build); present: it fails on the missing input.
            try { job.Run(); } catch (Win32Exception) { }

            Assert.NotEqual(BatchProcessor.JobStatus.Success, job.Status);
            Assert.False(File.Exists(Path.Combine(dir, "a.pvr")));
        }
    }
}
