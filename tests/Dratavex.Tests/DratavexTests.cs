/*
 * Tests for the engine library, each checking a round trip or a computed value: DDS textures
 * through DXT compression and back, particle animation scripts saved and reloaded (also under a
 * comma-decimal culture), token replacement, vector and matrix maths, UCS-2 encodings, string
 * helpers, binary serialisation of materials, the report form, and byte-exact DDS reloads. Tests
 * share no state; each writes its files to its own directory from TestPaths.NewTempDirectory. The
 * class joins the "WinForms" collection, so its tests run one at a time with the other GUI tests.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Error;
using Dratavex.Maths;
using Dratavex.Materials;
using Dratavex.Particles;
using Dratavex.Text;
using Dratavex.Textures;
using Xunit;

namespace Dratavex.Tests
{
    // Mono's libgdiplus text layout is not thread-safe: GUI tests share one collection so they do not run in parallel.
    [Collection("WinForms")]
    public class DratavexTests
    {
        /// <summary>
        /// Compares floats within an absolute tolerance, since rotations, normalisation and
        /// inverses add rounding error; the default 1e-4 suits values near unit size.
        /// </summary>
        static void Near(float expected, float actual, float tolerance = 1e-4f)
        {
            // Both values go into the failure message so a miss shows how far off the result was.
            Assert.True(Math.Abs(expected - actual) <= tolerance, $"expected {expected}, got {actual}");
        }

        [Fact]
        public void DdsSaveAndLoadKeepsColoursWithinDxt5Error()
        {
            // 32x16: 8x4 blocks, each with its own alpha/red/green and two blues (so the principal axis matters).
            var bitmap = new Bitmap(32, 16);
            // Worked example: pixel (5, 9) has x/4 = 1 and y/4 = 2, giving A 239, R 30, G 120, and
            // B 30 because 5 % 4 = 1 is below 2.
            for (int y = 0; y < 16; y++)
                for (int x = 0; x < 32; x++)
                    bitmap.SetPixel(x, y, Color.FromArgb(255 - 16 * (x / 4), 30 * (x / 4), 60 * (y / 4), x % 4 < 2 ? 30 : 220));

            var dds = new DDSFile();
            // Compresses the bitmap into the DDS object before it is written out.
            dds.GetBitmapAsDDS(ref bitmap);
            string path = Path.Combine(TestPaths.NewTempDirectory(), "t.dds");
            DDSFile.Save(path, ref dds);

            // Width and height are read from the saved file's header without decoding the whole
            // image.
            TextureInfo info = TextureLoader.LoadTextureInfo(path);
            Assert.Equal(32, info.Width);
            Assert.Equal(16, info.Height);
            // An unrecognised extension must raise UnknownFileTypeException rather than any other
            // error.
            Assert.Throws<UnknownFileTypeException>(() => TextureLoader.LoadTextureInfo("t.xyz"));

            // Reloads the file from disk, so the check covers the saved bytes and not just the
            // object in memory.
            Bitmap back = DDSFile.Load(path).GetDDSAsBitmap();
            for (int y = 0; y < 16; y++)
                for (int x = 0; x < 32; x++)
                {
                    Color a = bitmap.GetPixel(x, y), b = back.GetPixel(x, y);
                    // Each channel may drift by at most 10 levels from the source; the message
                    // names the pixel and both colours.
                    Assert.True(Math.Abs(a.A - b.A) <= 10 && Math.Abs(a.R - b.R) <= 10 && Math.Abs(a.G - b.G) <= 10 && Math.Abs(a.B - b.B) <= 10,
                                $"({x},{y}) {a} -> {b}");
                }
        }

        [Fact]
        public void ParticleAnimationSavesAndLoadsBack()
        {
            string dir = TestPaths.NewTempDirectory();
            string source = Path.Combine(dir, "a.txt"), saved = Path.Combine(dir, "b.txt"), again = Path.Combine(dir, "c.txt");
            // The source has two timelines; the first holds ranged arguments (low and high) and a
            // Billboard name, the second holds a Velocity and a ResetTranslation.
            File.WriteAllLines(source, new[] {
                "ParticleAnimation \"Sparks\"", "{", "Timeline \"x\"", "{",
                "Wait 1 2", "Rotate 90 180 0.5 1", "Rotation 45", "Colour 0.1 0.2 0.3 0.4 1",
                "Translation 1 2 3", "Billboard \"spark\"", "End", "}",
                "Timeline \"y\"", "{", "Velocity 10 20 30", "ResetTranslation", "}", "}" });

            Builder builder = Particles.IO.LoadBuilder(source).Single();
            Particles.IO.SaveBuilder(builder, saved);
            Builder loaded = Particles.IO.LoadBuilder(saved).Single();
            // Saving the reloaded builder again checks the saved form is stable: b.txt and c.txt
            // must match exactly, while the hand-written source may be formatted differently.
            Particles.IO.SaveBuilder(loaded, again);

            Assert.Equal("Sparks", loaded.Name);
            Assert.Equal(File.ReadAllText(saved), File.ReadAllText(again));
            var timelines = loaded.Timelines.Select(t => t.Events.ToList()).ToList();
            // Events must come back in file order with their names intact.
            Assert.Equal(new[] { "Wait", "Rotate", "Rotation", "Colour", "Translation", "Billboard", "End" }, timelines[0].Select(e => e.Name));
            Assert.Equal(new[] { "Velocity", "ResetTranslation" }, timelines[1].Select(e => e.Name));

            var rotate = (Event_Rotate)timelines[0][1];
            // Rotate's 90 and 180 are degrees in the file and radians once loaded, π/2 and π,
            // compared within 1e-3.
            Near((float)Math.PI / 2, rotate.Angle.Low, 1e-3f);
            Near((float)Math.PI, rotate.Angle.High, 1e-3f);
            // The fourth Rotate argument, 1, is the high end of the duration range.
            Near(1f, rotate.Duration.High);
            Assert.Equal(3f, ((Event_Translation)timelines[0][4]).Z.Low);
            Assert.Equal("spark", ((Event_Billboard)timelines[0][5]).BillboardName);
            Assert.Equal(30f, ((Event_Velocity)timelines[1][0]).Speed.High);

            // An edited range reaches the builder's change event.
            int changes = 0;
            // The handler counts how many notifications one edit produces.
            loaded.EventChanged += () => changes++;
            ((Event_Translation)timelines[0][4]).X.Set(5f);
            // One Set on a range must raise exactly one change event on the builder that owns it.
            Assert.Equal(1, changes);

            // The rewritten source has a Wait with three numbers and its braces are never closed;
            // loading it must throw IOException.
            File.WriteAllLines(source, new[] { "ParticleAnimation \"a\"", "{", "Timeline \"x\"", "{", "Wait 1 2 3" });
            Assert.Throws<IOException>(() => Particles.IO.LoadBuilder(source));
        }

        [Fact]
        public void ParticleAnimationSavesAndLoadsBackUnderACommaDecimalCulture()
        {
            // The current culture is saved so the finally block can put it back.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so formatting with the current culture would
            // turn 1.5 into "1,5" in the file.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                string dir = TestPaths.NewTempDirectory();
                string source = Path.Combine(dir, "a.txt"), saved = Path.Combine(dir, "b.txt");
                File.WriteAllLines(source, new[] { "ParticleAnimation \"a\"", "{", "Timeline \"x\"", "{", "Scale 1.5 2.5", "}", "}" });
                Particles.IO.SaveBuilder(Particles.IO.LoadBuilder(source).Single(), saved);

                var scale = (Event_Scale)Particles.IO.LoadBuilder(saved).Single().Timelines.Single().Events.Single();
                // Both ends of the range must survive save and load unchanged under the German
                // culture.
                Assert.Equal(1.5f, scale.Scale.Low);
                Assert.Equal(2.5f, scale.Scale.High);
            }
            finally
            {
                // Restoring in finally keeps a failed assert from leaking the culture into later
                // tests on this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ReplacingATagWithItsOwnNameFinishes()
        {
            // The replacement still contains the token, so a search that rescanned replaced text
            // would match it again; running on a task lets the 5 second wait fail the test instead
            // of hanging it.
            var replace = System.Threading.Tasks.Task.Run(() => StringHelper.ReplaceAllInstancesOfToken("Score: {score}", "score", "score", '{', '}'));
            Assert.True(replace.Wait(5000));
            Assert.Equal("Score: {score}", replace.Result);
        }

        [Fact]
        public void MathsOperationsTheCallersUse()
        {
            // 1·4 + 2·5 + 3·6 = 32.
            Assert.Equal(32f, Vector3.Dot(new Vector3(1, 2, 3), new Vector3(4, 5, 6)));
            // (3, 0, 4) has length 5, so it normalises to (0.6, 0, 0.8).
            var unit = new UnitDirection(3, 0, 4);
            Near(0.6f, unit.X);
            Near(0.8f, unit.Z);
            Near(1f, new Direction(0, 0, -7).Normalise().Length);

            // (1, 2, 3) + 5·(0.6, 0, 0.8) = (4, 2, 7); Constrain(0, 5) clamps Z to 5, and ToString
            // separates the components with single spaces.
            Position p = new Position(1, 2, 3) + unit * 5;
            p.Constrain(0, 5);
            Assert.Equal("4 2 5", p.ToString());

            // Pitching by 90 degrees turns the forward axis (Row3) straight down.
            Matrix4 down = Matrix4.BuildZXYRotation(new Vector3((float)Math.PI / 2, 0, 0));
            Near(-1f, down.Row3.Y);

            Matrix4 m = Matrix4.BuildZXYRotation(new Vector3(0.3f, -1.1f, 0.7f));
            // The first row is doubled and (10, 20, 30) sits in the last row, so the inverse must
            // undo a non-uniform scale as well as a rotation.
            Matrix4 scaled = new Matrix4(m.Row1.X * 2, m.Row1.Y * 2, m.Row1.Z * 2, 0, m.Row2.X, m.Row2.Y, m.Row2.Z, 0,
                                         m.Row3.X, m.Row3.Y, m.Row3.Z, 0, 10, 20, 30, 1);
            Direction d = new Direction(1, -2, 0.5f);
            // Transforming and then applying BuildInverse43 must return the original components
            // within 1e-4.
            Direction back = (d * scaled) * Matrix4.BuildInverse43(scaled);
            Near(d.X, back.X);
            Near(d.Y, back.Y);
            Near(d.Z, back.Z);

            Assert.False(MathsHelper.IsPowerOfTwo(300));
            // GetHighestPowTwo rounds up to the next power of two (300 gives 512), and a power of
            // two is returned as it is.
            Assert.Equal(512u, MathsHelper.GetHighestPowTwo(300));
            Assert.Equal(256u, MathsHelper.GetHighestPowTwo(256));

            // Five equally weighted points on the line through the origin along (1, 2, 3).
            var points = Enumerable.Range(0, 5).Select(i => new Vector3(i, 2 * i, 3 * i)).ToList();
            Sym3x3 covariance = PrincipleComponentAxis.ComputeWeightedCovariance(points, points.Select(v => 1f).ToList());
            Vector3 axis = PrincipleComponentAxis.ComputePrincipleComponent(ref covariance);
            // The principal axis is parallel to (1, 2, 3) whatever its sign or length, so Y = 2X
            // and Z = 3X.
            Near(2 * axis.X, axis.Y);
            Near(3 * axis.X, axis.Z);
        }

        [Fact]
        public void Ucs2EncodingsUseTwoBytesPerChar()
        {
            // Three characters, each one 16-bit code unit.
            string text = "A\u00e9\u4e2d";
            // Little-endian puts the low byte first: U+4E2D becomes 0x2D then 0x4E.
            Assert.Equal(new byte[] { 0x41, 0, 0xE9, 0, 0x2D, 0x4E }, Encoding.UCS2.GetBytes(text));
            Assert.Equal(new byte[] { 0, 0x41, 0, 0xE9, 0x4E, 0x2D }, Encoding.BigEndianUCS2.GetBytes(text));
            Assert.Equal(text, Encoding.UCS2.GetString(Encoding.UCS2.GetBytes(text)));
            Assert.Equal(text, Encoding.BigEndianUCS2.GetString(Encoding.BigEndianUCS2.GetBytes(text)));
            // The preamble is the little-endian byte order mark.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, Encoding.UCS2.GetPreamble());
            // A lone high surrogate cannot round trip and comes back as "?".
            Assert.Equal("?", Encoding.UCS2.GetString(Encoding.UCS2.GetBytes("\ud83d")));
        }

        [Fact]
        public void StringHelperEncryptsAndConvertsHexAndFiveBitText()
        {
            string stored = StringHelper.EncryptString("1234", "PIN_ENCRYPTION_KEY", 74);
            Assert.NotEqual(StringHelper.ConvertToHexString(StringHelper.ObfuscateString("1234", 74)), stored);
            Assert.Equal("1234", StringHelper.DecryptString(stored, "PIN_ENCRYPTION_KEY", 74));
            // Decrypting with a different key must not give back the original text.
            Assert.NotEqual("1234", StringHelper.DecryptString(stored, "OTHER", 74));

            // Each character becomes two hex digits of its code: 'A' is 0x41.
            Assert.Equal("4142", StringHelper.ConvertToHexString("AB"));
            Assert.Equal("AB", StringHelper.ConvertFromHexString("4142"));

            // 32 bits: 7 five-bit symbols with padding, back to 8 nibbles.
            string five = StringHelper.ConvertHexStringToFiveBitString("DEADBEEF", true);
            Assert.Equal(7, five.Length);
            Assert.Equal("DEADBEEF", StringHelper.ConvertFiveBitStringToHexString(five, false));
            // "AW" cannot be converted: the result is empty and the out flag reports failure.
            Assert.Equal("", StringHelper.ConvertFiveBitStringToHexString("AW", false, out bool ok));
            Assert.False(ok);

            string key = StringHelper.ConvertFourBitKeyToFiveBitKey("0123456789");
            // The five-bit key avoids '0' and 'O', which look alike.
            Assert.DoesNotContain("0", key);
            Assert.DoesNotContain("O", key);
            Assert.Equal("0123456789", StringHelper.ConvertFiveBitKeyToFourBitKey(key));
        }

        [Fact]
        public void MaterialVariablesLoadBackAfterSerialization()
        {
            // Only PointSize is given a value; Lit is created but left unset.
            var material = new Material { Name = "m", PointSize = new Material.MaterialVar<float>("PointSize"), Lit = new Material.MaterialVar<bool>("Lit") };
            material.PointSize.Value = 2.5f;
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, material);
            // The stream is rewound before deserialising so reading starts at the first byte
            // written.
            stream.Position = 0;
            var loaded = (Material)new BinaryFormatter().Deserialize(stream);
            Assert.Equal(2.5f, loaded.PointSize.Value);
            // IsSet survives serialisation for a set variable and for an unset one.
            Assert.True(loaded.PointSize.IsSet);
            Assert.False(loaded.Lit.IsSet);
            // CompareTo returns 0 when the reloaded material equals the one it came from.
            Assert.Equal(0, material.CompareTo(loaded));
        }

        [Fact]
        public void ReportFormKeepsMessagesUntilCleared()
        {
            IReport report = ReportFactory.CreateReportForm();
            report.AddInfo("info");
            report.AddWarning("summary", "detail");
            // Infos and warnings do not count as errors; only AddError does.
            Assert.False(report.HasErrors());
            report.AddError("bad");
            Assert.True(report.HasErrors());
            // The report now holds messages, so it is shown; DoEvents pumps the message queue so
            // the form is actually handled before Clear.
            report.ShowIfNotEmpty();
            System.Windows.Forms.Application.DoEvents();
            // Clear drops every message, including the error.
            report.Clear();
            Assert.False(report.HasErrors());
            ((IDisposable)report).Dispose();
        }

        [Fact]
        public void DdsLoadedAsDxt1OrDxt3SavesBackUnchanged()
        {
            string dir = TestPaths.NewTempDirectory();
            // 8x4: two blocks; a DXT3 block leads with 8 bytes of 4 bit alphas, a DXT1 block has none.
            foreach (var (fourCC, alpha) in new[] { ("DXT1", new byte[0]), ("DXT3", new byte[] { 0x10, 0x32, 0x54, 0x76, 0x98, 0xBA, 0xDC, 0xFE }) })
            {
                string path = Path.Combine(dir, fourCC + ".dds"), saved = Path.Combine(dir, fourCC + "-saved.dds");
                using (var w = new BinaryWriter(File.Create(path)))
                {
                    w.Write(System.Text.Encoding.ASCII.GetBytes("DDS "));
                    // The linear size is two blocks of 8 colour bytes plus any alpha bytes: 16 for
                    // DXT1, 32 for DXT3.
                    w.Write(124u); w.Write(0x81007u); w.Write(4u); w.Write(8u); w.Write((uint)(2 * (8 + alpha.Length))); w.Write(new byte[52]);
                    w.Write(32u); w.Write(4u); w.Write(System.Text.Encoding.ASCII.GetBytes(fourCC)); w.Write(new byte[20]); w.Write(0x1000u); w.Write(new byte[16]);
                    // Two blocks, each with its own index word.
                    foreach (uint indices in new[] { 0xE41BE41Bu, 0x1BE41BE4u })
                    {
                        // Each block holds its alpha bytes (none for DXT1), two 16-bit colour
                        // endpoints, then a 32-bit word of indices.
                        w.Write(alpha); w.Write((ushort)0xF800); w.Write((ushort)0x001F); w.Write(indices);
                    }
                }

                DDSFile dds = DDSFile.Load(path);
                DDSFile.Save(saved, ref dds);
                // Loading and saving must leave the file byte-for-byte identical, header and
                // blocks alike.
                Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(saved));
            }
        }
    }
}
