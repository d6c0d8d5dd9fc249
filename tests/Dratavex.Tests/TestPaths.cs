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
    }
}
