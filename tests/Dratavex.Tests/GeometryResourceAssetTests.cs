using System;
using System.IO;
using System.Linq;
using Dratavex.Resource;
using Xunit;

namespace Dratavex.Tests
{
    public class GeometryResourceAssetTests
    {
        [Fact]
        public void ResourcePackageWritesTwoFilesAndReadsThemBack()
        {
            string dir = TestPaths.NewTempDirectory();
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.bin");
            File.WriteAllText(a, "hello resource");
            File.WriteAllBytes(b, Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray());
            string sys = Path.Combine(dir, "System.resindex"), user = Path.Combine(dir, "User.resindex");

            ResourcePackagePair pair = new ResourcePackagePair(sys, user);
            Guid ga = pair.AddResource(a), gb = pair.AddResource(b);

            ResourcePackagePair loaded = new ResourcePackagePair(sys, user);
            Assert.Equal(new[] { ga, gb }.OrderBy(g => g), loaded.ResourceGuids);
            Assert.Equal(gb, loaded.LookupUserResourceGuid(Path.Combine("elsewhere", "b.bin")));
            foreach (var (guid, path) in new[] { (ga, a), (gb, b) })
            {
                ResourcePackageEntry entry = loaded.GetResourceEntry(guid);
                Assert.Equal(Path.GetFileName(path), entry.Name);
                Assert.Equal(new FileInfo(path).Length, entry.FileSize);
                string extracted = Path.Combine(dir, "out", entry.Name);
                loaded.ExtractResource(guid, extracted, false);
                Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(extracted));
                Assert.Equal(entry.FileTime, File.GetLastWriteTime(extracted).ToFileTime());
            }
        }

        [Fact]
        public void PairLooksInSystemIndexBeforeUserIndex()
        {
            string dir = TestPaths.NewTempDirectory();
            string sys = Path.Combine(dir, "System.resindex"), user = Path.Combine(dir, "User.resindex");
            string s = Path.Combine(dir, "s.txt"), u = Path.Combine(dir, "u.txt");
            File.WriteAllText(s, "system");
            File.WriteAllText(u, "user");
            Guid gs = ResourcePackageFile.Create(sys, ResourcePackageFile.Context.System).AddResource(s);

            ResourcePackagePair pair = new ResourcePackagePair(sys, user);
            Guid gu = pair.AddResource(u);
            Assert.Equal(new[] { gs, gu }, pair.ResourceGuids);
            Assert.Equal(ResourcePackagePair.Context.System, pair.GetResourceContext(gs));
            Assert.Equal(ResourcePackagePair.Context.User, pair.GetResourceContext(gu));
            Assert.False(pair.UserResourceExists(gs));
            Assert.Throws<ApplicationException>(() => pair.GetResourceContext(Guid.NewGuid()));

            // the user's file stored under the system guid too: the system one still wins
            EmbeddedResource embedded = new EmbeddedResource(gu, pair);
            Assert.Equal("u.txt", embedded.Name);
            pair.AddEmbeddedResourceIfNewer(gs, embedded);
            Assert.True(pair.UserResourceExists(gs));
            Assert.Equal("s.txt", pair.GetResourceEntry(gs).Name);
            string extracted = Path.Combine(dir, "x.txt");
            pair.ExtractResource(gs, extracted, true);
            Assert.Equal("system", File.ReadAllText(extracted));
        }
    }
}
