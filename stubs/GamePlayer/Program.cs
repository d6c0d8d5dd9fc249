// Plain stand-in for the game player a host installs, which plays a published journey: the player that
// JalleNix's Run Player starts by name from the program's folder, and that JourneyExporter copies from
// AuthoringToolData/Binaries/ beside a standalone export's pack (both under the file name the project
// file gives it, the one their code uses). It renders nothing: it reads the
// config.cfg beside it, whose world line each publish rewrites (world "<journey>/<world name>"), checks
// that the world file it names (Worlds/<journey>/<world name>.txt) is there, says so and exits:
// 0 when the world is there, 1 when it or the config is not. (A copy in an export finds no config beside
// it: the export packs config.cfg into pakfiles/export.pak.)
using System;
using System.IO;
using System.Linq;

namespace GamePlayer
{
    class Program
    {
        static int Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string config = Path.Combine(folder, "config.cfg");
            string line = File.Exists(config) ? File.ReadAllLines(config).Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("world ")) : null;
            if (line == null)
            {
                Console.WriteLine("Player stand-in: no world named in {0}", config);
                return 1;
            }

            string world = line.Substring("world ".Length).Trim().Trim('"');
            bool found = File.Exists(Path.Combine(folder, "Worlds", world + ".txt"));
            Console.WriteLine("Player stand-in: world {0} {1}; nothing is rendered", world, found ? "found" : "not found");
            return found ? 0 : 1;
        }
    }
}
