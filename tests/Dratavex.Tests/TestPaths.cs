using System;
using System.IO;

namespace Dratavex.Tests
{
    static class TestPaths
    {
        public static string NewTempDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dratavex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Copies a folder the build ships (beside the tests) into the program's folder.
        public static void CopyTree(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }
    }
}
