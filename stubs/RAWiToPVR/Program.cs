// Stands in for RAWiToPVR.exe, an outside converter that cannot be had. 006's PNGToPVRJob starts it after
// PNGToRAWi.exe as: RAWiToPVR.exe "source.rawi" "target.pvr" numMipMaps quality
// It reads the RAWi file that PNGToRAWi writes ("RAWi", int width, int height, then R, G, B, A bytes per
// pixel, top row first) and writes it as a PVR texture: uncompressed RGBA8888, see PvrWriter.cs.
// quality is read but not used, as uncompressed pixels have no quality level. Returns 0 on success.
using System;
using System.IO;

namespace RAWiToPVR
{
    class Program
    {
        static int Main(string[] args)
        {
            int numMipMaps;
            uint quality;
            if (args.Length != 4 || !int.TryParse(args[2], out numMipMaps) || !uint.TryParse(args[3], out quality))
            {
                Console.WriteLine("Error!  Invalid arguments specified");
                Console.WriteLine("RAWiToPVR source_path_name target_path_name num_mip_maps quality");
                return -1;
            }

            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(args[0])))
                {
                    if (new string(reader.ReadChars(4)) != "RAWi")
                    {
                        Console.WriteLine("Error!  {0} is not a RAWi file", args[0]);
                        return -2;
                    }
                    int width = reader.ReadInt32();
                    int height = reader.ReadInt32();
                    byte[] rgba = reader.ReadBytes(width * height * 4);
                    if (rgba.Length != width * height * 4)
                        throw new EndOfStreamException();
                    PvrWriter.Write(args[1], width, height, rgba, numMipMaps);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error!  " + ex.Message);
                return -3;
            }
            return 0;
        }
    }
}
