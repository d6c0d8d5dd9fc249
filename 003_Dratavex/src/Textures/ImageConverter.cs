/*
 * Converts images between GDI+ formats and DDS, using DDSFile for DDS and Bitmap for every other
 * format. The file-path overloads open or create files and pass streams down. Each conversion ends
 * in the stream-based ConvertImage, which decodes the source to a Bitmap and hands it to
 * SaveBitmap for encoding.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Dratavex.Textures
{
    public class ImageConverter
    {
        /// <summary>
        /// Shares its name with System.Drawing.Imaging.ImageFormat, which is why the GDI+ type is
        /// written fully qualified below.
        /// </summary>
        public enum ImageFormat { BMP, DDS, PNG, JPEG, GIF, TIF, ICON }

        public static void SaveBitmap(string filePath, ref Bitmap bitmap, ImageFormat format)
        {
            // FileMode.Create makes a new file or truncates an existing one.
            using (var fileStream = File.Open(filePath, FileMode.Create))
            {
                SaveBitmap(fileStream, ref bitmap, format);
                fileStream.Close();
            }
        }

        public static void SaveBitmap(Stream stream, ref Bitmap bitmap, ImageFormat format)
        {
            // DDS output bypasses GDI+ and returns early: the bitmap is converted into a DDSFile
            // and written by DDSFile.Save.
            if (format == ImageFormat.DDS)
            {
                DDSFile tempDDSFile = new DDSFile();
                tempDDSFile.GetBitmapAsDDS(ref bitmap);
                DDSFile.Save(stream, ref tempDDSFile);
                return;
            }

            System.Drawing.Imaging.ImageFormat tempBitmapImageFormat;

            switch (format)
            {
                case ImageFormat.GIF:
                    tempBitmapImageFormat = System.Drawing.Imaging.ImageFormat.Gif;
                    break;
                case ImageFormat.PNG:
                    tempBitmapImageFormat = System.Drawing.Imaging.ImageFormat.Png;
                    break;
                case ImageFormat.JPEG:
                    tempBitmapImageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                    break;
                case ImageFormat.TIF:
                    tempBitmapImageFormat = System.Drawing.Imaging.ImageFormat.Tiff;
                    break;
                case ImageFormat.ICON:
                    // GetHicon makes an icon handle from the bitmap, Icon.FromHandle wraps it, and
                    // the icon writes itself, returning before bitmap.Save.
                    System.Drawing.Icon temp = System.Drawing.Icon.FromHandle(bitmap.GetHicon()); temp.Save(stream); return;
                default:
                    // BMP and any value not matched above are saved as BMP.
                    tempBitmapImageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                    break;
            }

            bitmap.Save(stream, tempBitmapImageFormat);

        }

        public static Bitmap ConvertDDSToBitmap(string filePath)
        {
            var dDSFile = DDSFile.Load(filePath);
            return dDSFile.GetDDSAsBitmap();
        }

        public static DDSFile GetDDSFile(string imageFilePath)
        {
            Bitmap bitmap;
            // GDI+ decodes whatever image type the file holds, then GetBitmapAsDDS fills the new
            // DDSFile from it.
            bitmap = new Bitmap(imageFilePath);

            var tempDDSFile = new DDSFile();
            tempDDSFile.GetBitmapAsDDS(ref bitmap);
            return tempDDSFile;
        }

        public static DDSFile GetDDSFile(ref Stream sourceStream)
        {
            Bitmap bitmap;
            bitmap = new Bitmap(sourceStream);

            var tempDDSFile = new DDSFile();
            tempDDSFile.GetBitmapAsDDS(ref bitmap);
            return tempDDSFile;
        }

        public static void ConvertImage(string sourceFilePath, string destinFilePath, ImageFormat requiredFormat)
        {
            string directoryPath;
            directoryPath = Path.GetDirectoryName(destinFilePath);

            // GetDirectoryName gives an empty string for a bare name such as "out.png", so no
            // folder is created then.
            if (directoryPath != "" && !Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            // These using declarations keep both streams open until the method returns, and the
            // destination is truncated before the source is read.
            using var fileSource = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read);
            using var fileDestin = new FileStream(destinFilePath, FileMode.Create);
            // Only the extension picks the decoder: ".dds" in any case goes to DDSFile, while
            // anything else is labelled BMP, which downstream only means "decode with Bitmap", so
            // PNG or JPEG sources also work.
            var tempSourceExtension = Path.GetExtension(sourceFilePath);

            if (tempSourceExtension.ToLower() == ".dds")
            {
                ConvertImage(fileSource, fileDestin, ImageFormat.DDS, requiredFormat);
            }
            else
            {
                ConvertImage(fileSource, fileDestin, ImageFormat.BMP, requiredFormat);
            }
        }

        public static void ConvertImage(Stream sourceStream, ImageFormat sourceFormat, string destinFilePath, ImageFormat requiredFormat)
        {
            using (var fileDestin = new FileStream(destinFilePath, FileMode.Create))
            {
                ConvertImage(sourceStream, fileDestin, sourceFormat, requiredFormat);
                fileDestin.Close();
            }
        }

        public static void ConvertImage(Stream sourceStream, Stream destinStream, ImageFormat sourceFormat, ImageFormat requiredFormat)
        {
            Bitmap output;
            // sourceFormat matters only as DDS or not; every other value lets Bitmap detect the
            // format from the stream.
            if (sourceFormat != ImageFormat.DDS)
            {
                output = new Bitmap(sourceStream);
            }
            else
            {
                DDSFile file = DDSFile.Load(sourceStream);
                output = file.GetDDSAsBitmap();
            }

            SaveBitmap(destinStream, ref output, requiredFormat);
        }
    }
}
