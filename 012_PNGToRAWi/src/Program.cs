/*
 * Converts an image file into a flat binary file: an ASCII "RAWi" signature, width and height,
 * then four bytes per pixel. Main needs exactly two paths, source then target, and returns -1 for
 * a wrong argument count, -3 if loading or writing throws, and 0 on success.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace PNGToRAWi
{
    class Program
    {
        static int Main(string[] args)
        {
            bool flg = false;
            string src = "";
            string trgt = "";

            if(args.Length == 2)
            {
                src = args[0];
                trgt = args[1];
                flg = true;
            }

            if(!flg)
            {
                Console.WriteLine("Error!  Invalid arguments specified");
                Console.WriteLine("pngtobmp source_path_name target_path_name");
                Console.WriteLine();
                return -1;
            }

            try
            {
                using (Image img = Image.FromFile(src))
                {
                    // If the loaded image is not a bitmap, this cast throws and Main returns -3.
                    Bitmap bitmap = (Bitmap)img;
                    using (BinaryWriter sw = new BinaryWriter(File.Create(trgt)))
                    {
                        string sig = "RAWi";

                        byte[] b = System.Text.Encoding.ASCII.GetBytes(sig);
                        sw.Write(b);

                        // BinaryWriter writes each int as four little-endian bytes, so the header
                        // is 12 bytes; a 2x3 image gives 12 + 6*4 = 36 bytes.
                        sw.Write(bitmap.Width);
                        sw.Write(bitmap.Height);

                        for (int y = 0; y < bitmap.Height; y++)
                        {
                            for (int x = 0; x < bitmap.Width; x++)
                            {
                                Color pixel = bitmap.GetPixel(x, y);

                                // Each component is a byte and takes one byte, with pixels in rows
                                // top to bottom, left to right.
                                sw.Write(pixel.R);
                                sw.Write(pixel.G);
                                sw.Write(pixel.B);
                                sw.Write(pixel.A);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error!  Unexpected error");
                return -3;
            }
         
            return 0;
        }
    }
}
