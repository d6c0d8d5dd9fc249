/*
 * Round-trip tests for model, resource package and asset package files. Each test writes its
 * inputs into a new temporary folder, runs the writer classes and reads the result back with the
 * matching loader or as raw bytes. The model test pins the byte layout of a two-triangle coloured
 * quad. The resource tests open a second ResourcePackagePair on the same two index paths to show
 * that additions persist and that a system entry shadows a user entry with the same guid. The
 * asset test packs a saved compiled object and checks the reported errors, loading of headers
 * only, and the stored bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dratavex.Asset;
using Dratavex.Error;
using Dratavex.Geometry;
using Dratavex.IO;
using Dratavex.Resource;
using Xunit;

namespace Dratavex.Tests
{
    [Collection("WinForms")] // forms, report and progress windows: not in parallel with the other GUI tests
    public class GeometryResourceAssetTests
    {
        [Fact]
        public void ModelBuiltFromTwoTrianglesReadsBackWithModelFile()
        {
            string dir = TestPaths.NewTempDirectory(), texture = Path.Combine(dir, "tex", "wall.dds");
            Directory.CreateDirectory(Path.GetDirectoryName(texture));
            File.WriteAllBytes(texture, new byte[] { 1, 2, 3 });
            string model = Path.Combine(dir, "out", "quad.model");
            Directory.CreateDirectory(Path.GetDirectoryName(model));

            // The builder is fixed to the coloured vertex format, which is why the NormalVertex
            // added below is refused with a FormatException.
            ModelBuilder builder = new ModelBuilder(VertexFormat.Coloured);
            RenderCommandBuilder commands = builder.CreateRenderCommandBuilder("QuadMaterial", texture, Transparentcy.Opaque);
            ColouredVertex a = new ColouredVertex(-1, 1, 0, 0, 0, 255, 0, 0, 255), b = new ColouredVertex(1, 1, 0, 1, 0, 0, 255, 0, 255);
            ColouredVertex c = new ColouredVertex(1, -1, 0, 1, 1, 0, 0, 255, 255), d = new ColouredVertex(-1, -1, 0, 0, 1, 9, 9, 9, 9);
            // The two triangles share a and c, yet the header read back counts six vertices and
            // six indices, so shared corners are written once per triangle rather than merged.
            commands.AddTriangle(a, b, c);
            commands.AddTriangle(a, c, d);
            Assert.Throws<FormatException>(() => commands.AddTriangle(a, b, new NormalVertex()));
            builder.Build(model);

            ModelFile file = ModelFile.Load(model);
            Assert.Equal(6u, file.Header.VertexCount);
            Assert.Equal(6u, file.Header.IndexCount);
            Assert.Equal(1u, file.Header.ColourCount);
            // Vertices start at byte 128 and take 24 bytes each, so six of them end at 128 + 144 =
            // 272, where the indices begin; six 2-byte indices then put the render commands at
            // 284.
            Assert.Equal(128u, file.Header.VerticesOffset);
            Assert.Equal(128u + 6 * 24, file.Header.IndicesOffset);
            Assert.Equal(128u + 6 * 24 + 6 * 2, file.Header.RenderCommandsOffset);
            RenderCommandData command = Assert.Single(file.RenderCommands);
            // Material names are stored in a fixed 32-character field padded with NUL characters,
            // and the name read back keeps that padding.
            Assert.Equal("QuadMaterial".PadRight(32, '\0'), command.MaterialName);
            Assert.Equal(6u, command.NumVertices);
            Assert.Equal(2u, command.NumTriangles);

            byte[] bytes = File.ReadAllBytes(model);
            Assert.Equal(1f, BitConverter.ToSingle(bytes, 128 + 24 * 4)); // the second triangle's second vertex is c
            // Vertex 5 is d: the four bytes at offset 20 of its 24 are the 9, 9, 9, 9 given last
            // to its constructor.
            Assert.Equal(new byte[] { 9, 9, 9, 9 }, bytes.Skip(128 + 24 * 5 + 20).Take(4));
            // The sixth index lies 10 bytes into the index block and holds 5, so the indices run 0
            // to 5 in vertex order.
            Assert.Equal(5, BitConverter.ToUInt16(bytes, 128 + 6 * 24 + 10));
            // Building also writes a material file beside the model and copies the texture from
            // its own folder into the model's folder under the same file name.
            Assert.Contains("Material \"QuadMaterial\"", File.ReadAllText(Path.Combine(dir, "out", "quad.mtrl")));
            Assert.True(File.Exists(Path.Combine(dir, "out", "wall.dds")));
        }

        [Fact]
        public void ResourcePackageWritesTwoFilesAndReadsThemBack()
        {
            string dir = TestPaths.NewTempDirectory();
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.bin");
            File.WriteAllText(a, "hello resource");
            // b holds 3000 bytes of i * 7 truncated to a byte, a non-text pattern that is compared
            // byte for byte after extraction.
            File.WriteAllBytes(b, Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray());
            string sys = Path.Combine(dir, "System.resindex"), user = Path.Combine(dir, "User.resindex");

            ResourcePackagePair pair = new ResourcePackagePair(sys, user);
            Guid ga = pair.AddResource(a), gb = pair.AddResource(b);

            // A second pair on the same index paths reads what the first one wrote, so the asserts
            // below check persisted data, not in-memory state.
            ResourcePackagePair loaded = new ResourcePackagePair(sys, user);
            // The reloaded pair lists the two guids in sorted order, not in the order they were
            // added.
            Assert.Equal(new[] { ga, gb }.OrderBy(g => g), loaded.ResourceGuids);
            // The lookup matches on file name alone: a path in another folder still finds the guid
            // of b.bin.
            Assert.Equal(gb, loaded.LookupUserResourceGuid(Path.Combine("elsewhere", "b.bin")));
            foreach (var (guid, path) in new[] { (ga, a), (gb, b) })
            {
                ResourcePackageEntry entry = loaded.GetResourceEntry(guid);
                Assert.Equal(Path.GetFileName(path), entry.Name);
                Assert.Equal(new FileInfo(path).Length, entry.FileSize);
                string extracted = Path.Combine(dir, "out", entry.Name);
                // The out folder is not created by the test before this call. The extracted file's
                // last write time is expected to equal the file time stored in the entry.
                loaded.ExtractResource(guid, extracted, false);
                Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(extracted));
                Assert.Equal(entry.FileTime, File.GetLastWriteTime(extracted).ToFileTime());
            }
        }

        [Fact]
        public void EmbeddedResourceAddedToThePairIsThereAfterReload()
        {
            string dir = TestPaths.NewTempDirectory();
            string sys = Path.Combine(dir, "System.resindex"), user = Path.Combine(dir, "User.resindex"), a = Path.Combine(dir, "a.txt");
            File.WriteAllText(a, "embedded");
            ResourcePackagePair pair = new ResourcePackagePair(sys, user);
            EmbeddedResource embedded = new EmbeddedResource(pair.AddResource(a), pair);
            Guid guid = Guid.NewGuid();
            // The embedded resource wraps the entry just added and is stored again under a fresh
            // guid that no index knew. After reload, that guid is a user resource whose extraction
            // gives the original text.
            pair.AddEmbeddedResourceIfNewer(guid, embedded);

            ResourcePackagePair loaded = new ResourcePackagePair(sys, user);
            Assert.True(loaded.UserResourceExists(guid));
            string extracted = Path.Combine(dir, "out", "a.txt");
            loaded.ExtractResource(guid, extracted, true);
            Assert.Equal("embedded", File.ReadAllText(extracted));
        }

        [Fact]
        public void PairLooksInSystemIndexBeforeUserIndex()
        {
            string dir = TestPaths.NewTempDirectory();
            string sys = Path.Combine(dir, "System.resindex"), user = Path.Combine(dir, "User.resindex");
            string s = Path.Combine(dir, "s.txt"), u = Path.Combine(dir, "u.txt");
            File.WriteAllText(s, "system");
            File.WriteAllText(u, "user");
            // The system index is written directly through ResourcePackageFile with the System
            // context, because the pair's AddResource puts files into the user index, as the
            // context check on gu shows.
            Guid gs = ResourcePackageFile.Create(sys, ResourcePackageFile.Context.System).AddResource(s);

            ResourcePackagePair pair = new ResourcePackagePair(sys, user);
            Guid gu = pair.AddResource(u);
            // Guids from the system index are listed before those from the user index.
            Assert.Equal(new[] { gs, gu }, pair.ResourceGuids);
            Assert.Equal(ResourcePackagePair.Context.System, pair.GetResourceContext(gs));
            Assert.Equal(ResourcePackagePair.Context.User, pair.GetResourceContext(gu));
            // A guid that only the system index holds is not a user resource, and a guid in
            // neither index makes GetResourceContext throw.
            Assert.False(pair.UserResourceExists(gs));
            Assert.Throws<ApplicationException>(() => pair.GetResourceContext(Guid.NewGuid()));

            // the user's file stored under the system guid too: the system one still wins
            EmbeddedResource embedded = new EmbeddedResource(gu, pair);
            Assert.Equal("u.txt", embedded.Name);
            pair.AddEmbeddedResourceIfNewer(gs, embedded);
            // Both indexes now hold gs, yet the entry and the extracted contents still come from
            // the system index, so it is searched first.
            Assert.True(pair.UserResourceExists(gs));
            Assert.Equal("s.txt", pair.GetResourceEntry(gs).Name);
            string extracted = Path.Combine(dir, "x.txt");
            pair.ExtractResource(gs, extracted, true);
            Assert.Equal("system", File.ReadAllText(extracted));
        }
    
        [Fact]
        public void AssetPackageBuiltFromObjectReadsBack()
        {
            string root = TestPaths.NewTempDirectory() + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path.Combine(root, "Objects"));
            // Each file's content is just its own name: only their existence and the object file's
            // bytes matter to the asserts.
            foreach (string name in new[] { "crate.model", "crate.mtrl", "crate.dds", "thumb.dds", "notes.txt" })
                File.WriteAllText(Path.Combine(root, name), name);
            string objectPath = Path.Combine(root, "Objects", "Crate.compiledobject");
            IReport report = ReportFactory.CreateReportForm();
            CompiledObjectFile objectFile = new CompiledObjectFile("Crate", Path.Combine(root, "crate.model"), new List<string> { Path.Combine(root, "crate.dds") },
                "", "A crate", new byte[] { 7, 8 }, Path.Combine(root, "thumb.dds"), "", new Dictionary<string, string>());
            Assert.True(objectFile.Save(report, objectPath));
            string packagePath = Path.Combine(root, "crate.assetpackage");

            AssetPackageBuilder.Build(report, root, new[] { objectPath, objectPath, Path.Combine(root, "notes.txt") }, packagePath);
            Assert.True(report.HasErrors()); // the duplicate and the unknown extension are reported, the object still goes in

            AssetPackageFile package = AssetPackageFile.LoadHeaders(packagePath);
            // Assert.Single confirms that the object passed twice became one entry, keyed by the
            // guid the compiled object file carries.
            KeyValuePair<Guid, AssetHeader> entry = Assert.Single(package.AssetHeaders);
            Assert.Equal(objectFile.AssetGuid, entry.Key);
            Assert.Equal(("Crate", "A crate", AssetHeader.AssetType.Object), (entry.Value.Name, entry.Value.Description, entry.Value.Type));
            // The stored original path is relative to the root folder given to Build.
            Assert.Equal(Path.Combine("Objects", "Crate.compiledobject"), entry.Value.OriginalRelativePathName);
            Assert.Equal(new byte[] { 7, 8 }, entry.Value.Thumbnail);
            // LoadHeaders reads only the headers, so asking for asset data throws until Load is
            // called; after Load the data equals the saved object file byte for byte.
            Assert.Throws<ApplicationException>(() => package.GetAssetData(entry.Key));
            package.Load();
            Assert.Equal(File.ReadAllBytes(objectPath), package.GetAssetData(entry.Key));
        }
    }
}
