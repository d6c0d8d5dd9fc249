/*
 * Inspects model files on disk in three independent ways: a raw byte scan for one bone name, a
 * four-byte header test, and a parsed walk over the model's LODs that collects texture paths. The
 * two byte checks open the file themselves, while the texture lookup relies on P3DFile and P3DLOD.
 * The methods share no state, so they can be called in any order.
 */
using Dratavex.Utils.Selrovel;
using System;
using System.Collections.Generic;
using System.IO;

namespace Dratavex.Utils
{
    public static class P3DHelper
    {

        public static bool CheckForBoneData(string fileName)
        {
            if (File.Exists(fileName))
            {
                using (BinaryReader br = new BinaryReader(File.Open(fileName, System.IO.FileMode.Open, FileAccess.Read)))
                {
                    var f = new FileInfo(fileName);
                    Byte[] buffer = new Byte[f.Length];
                    buffer = br.ReadBytes((int)f.Length);

                    // The whole file is read into memory and searched for the null-terminated name
                    // spelled by the comparisons below. A file shorter than 14 bytes makes the
                    // bound negative, so the loop never runs and false is returned.
                    for (int i = 0; i < buffer.Length - 13; i++) // - 13 make sure we don't get any index out of bound exception
                    {
                        if (buffer[i] == 'l')
                        {
                            if (buffer[i + 1] == 'e' && buffer[i + 2] == 'f' && buffer[i + 3] == 't' && buffer[i + 4] == 'l' && buffer[i + 5] == 'e'
                                && buffer[i + 6] == 'g' && buffer[i + 7] == 'r' && buffer[i + 8] == 'o' && buffer[i + 9] == 'l')
                            {
                                if (buffer[i + 10] == 'l' && buffer[i + 11] == 0x00)
                                {
                                    return true;
                                }
                            }
                        }
                    }

                }
            }
            else
                return false;
            return false;
        }

        public static bool CheckIfMLOD(String fileName)
        {
            if (File.Exists(fileName))
            {
                var f = new FileInfo(fileName);
                Byte[] buffer = new Byte[4];
                using (BinaryReader br = new BinaryReader(File.Open(fileName, System.IO.FileMode.Open, FileAccess.Read)))
                {
                    buffer = br.ReadBytes(4);
                    // Matches only when the first four bytes are the ASCII letters M, L, O and D,
                    // in that order.
                    if (buffer[0] == 'M' && buffer[1] == 'L')
                    {
                        if (buffer[2] == 'O' && buffer[3] == 'D')
                            return true;
                    }
                }
            }
            return false;
        }

        public static String[] GetTextureReferences(string fileName)
        {
            var args = new List<string>();
            // Any exception from loading or walking the model is swallowed, so the caller gets
            // whatever names were gathered before it, possibly none.
            try
            {
                var p3d = new P3DFile(fileName);
                foreach (var l in p3d.LODs)
                {
                    // Values above 1000 are skipped. A visual LOD of resolution 1.0 is searched,
                    // while 1.1e3 (View Pilot) and 1.0e13 (Geometry) are not; 1000 itself still
                    // passes.
                    if (l.Type > 1000)
                        continue;
                    foreach (var s in l.TextureNames)
                    {
                        // Only names ending in .paa or .pac are kept, and names containing _ti_ or
                        // _ti. are dropped. Each name is added once, by exact match.
                        if (!(s.EndsWith(".paa") || (s.EndsWith(".pac"))) || s.Contains("_ti_")) continue;
                        if (s.Contains("_ti.") || (args.Contains(s))) continue;
                        args.Add(s);
                    }
                }
            }
            catch (Exception)
            {
            }

            return args.ToArray();
        }
    }
}
