/*
 * Runs the PNGToRAWi program's Main in-process and checks what it writes. The output is a 12-byte
 * header, "RAWi" then width and height as 32-bit integers, followed by four bytes per pixel in R,
 * G, B, A order. With a single argument, Main returns -1 and creates no file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Xunit;

namespace Dratavex.Tests
{
    public class PNGToRAWiTests
    {
        static int RunMain(params string[] args)
        {
            // Main is looked up whether public or not, and invoked with the argument array as its
            // one parameter.
            MethodInfo main = Assembly.Load("PNGToRAWi").GetType("PNGToRAWi.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return (int)main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void ConvertsPngToRawiPixels()
        {
            string dir = TestPaths.NewTempDirectory();
            string png = Path.Combine(dir, "in.png"), raw = Path.Combine(dir, "out.raw");
            // The half-transparent colour checks that alpha is written as its own byte, apart from
            // the colour channels.
            Color[] colours = { Color.Red, Color.Lime, Color.Blue, Color.FromArgb(128, 10, 20, 30), Color.White, Color.Black };
            using (Bitmap bitmap = new Bitmap(3, 2))
            {
                for (int i = 0; i < 6; i++)
                    bitmap.SetPixel(i % 3, i / 3, colours[i]);
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            }

            Assert.Equal(0, RunMain(png, raw));

            byte[] data = File.ReadAllBytes(raw);
            // 3 × 2 pixels at 4 bytes each after the header: 12 + 24 = 36 bytes.
            Assert.Equal(12 + 4 * 3 * 2, data.Length);
            Assert.Equal("RAWi", System.Text.Encoding.ASCII.GetString(data, 0, 4));
            Assert.Equal(3, BitConverter.ToInt32(data, 4));
            Assert.Equal(2, BitConverter.ToInt32(data, 8));
            for (int i = 0; i < 6; i++)
                Assert.Equal(new byte[] { colours[i].R, colours[i].G, colours[i].B, colours[i].A }, new[] { data[12 + i * 4], data[13 + i * 4], data[14 + i * 4], data[15 + i * 4] });
        }

        [Fact]
        public void WrongArgumentCountReturnsMinusOneAndWritesNothing()
        {
            string dir = TestPaths.NewTempDirectory();
            Assert.Equal(-1, RunMain(Path.Combine(dir, "only.png")));
            Assert.Empty(Directory.GetFiles(dir));
        }
    }
}
