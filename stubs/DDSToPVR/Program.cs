// Stands in for DDSToPVR.exe, an outside converter that cannot be had. 006's DDSToPVRJob starts it as
// DDSToPVR.exe "source.dds" "target.pvr" numMipMaps quality 1, and 009's BatchTextureConverter without the last 1.
// It decodes the DDS with Pfim and writes its full-size image as a PVR texture: uncompressed RGBA8888, see
// PvrWriter.cs (mip levels are made anew, numMipMaps at most). quality and the trailing 1 are read but not used.
// Returns 0 on success.
using System;

namespace DDSToPVR
{
    class Program
    {
        static int Main(string[] args)
        {
            int numMipMaps;
            uint quality;
            if ((args.Length != 4 && args.Length != 5) || !int.TryParse(args[2], out numMipMaps) || !uint.TryParse(args[3], out quality))
            {
                Console.WriteLine("Error!  Invalid arguments specified");
                Console.WriteLine("DDSToPVR source_path_name target_path_name num_mip_maps quality [1]");
                return -1;
            }

            try
            {
                using (Pfim.IImage image = Pfim.Pfim.FromFile(args[0]))
                {
                    if (image.Format != Pfim.ImageFormat.Rgba32 && image.Format != Pfim.ImageFormat.Rgb24 && image.Format != Pfim.ImageFormat.Rgb8)
                    {
                        Console.WriteLine("Error!  Unsupported DDS pixel format {0}", image.Format);
                        return -2;
                    }
                    // Pfim gives blue, green, red (, alpha) bytes per pixel, or one grey byte.
                    int bytes = image.BitsPerPixel / 8;
                    byte[] rgba = new byte[image.Width * image.Height * 4];
                    for (int y = 0; y < image.Height; y++)
                        for (int x = 0; x < image.Width; x++)
                        {
                            int source = y * image.Stride + x * bytes, target = (y * image.Width + x) * 4;
                            rgba[target] = image.Data[source + (bytes == 1 ? 0 : 2)];
                            rgba[target + 1] = image.Data[source + (bytes == 1 ? 0 : 1)];
                            rgba[target + 2] = image.Data[source];
                            rgba[target + 3] = bytes == 4 ? image.Data[source + 3] : (byte)255;
                        }
                    PvrWriter.Write(args[1], image.Width, image.Height, rgba, numMipMaps);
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
