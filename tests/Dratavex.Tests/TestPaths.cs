using System;
using System.IO;
using System.Windows.Forms;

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

        // Installs beside the program (the test runner's folder) what the build puts beside
        // JalleNix.exe: the shipped data, the game player's stand-in and the empty folders it makes.
        public static void InstallProgram()
        {
            string root = Application.StartupPath, shipped = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            foreach (string folder in new[] { "Resources", "AuthoringToolData", "Textures", "Models", "Environments", "Characters", "ExampleJourneys" })
                CopyTree(Path.Combine(shipped, folder), Path.Combine(root, folder));
            foreach (string file in new[] { "config.cfg", "ThinkingWorldsPlayer.exe" })
                File.Copy(Path.Combine(shipped, file), Path.Combine(root, file), true);
            foreach (string folder in new[] { "Fonts", "CScripts/Common", "SceneGraphs/Common", "Particles/Common", "Shaders/DX", "Shaders/GL" })
                Directory.CreateDirectory(Path.Combine(root, folder));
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
