/*
 * Property-grid editor that picks an image file for a texture property. After the user asks, a
 * non-DDS image is converted into a DDS copy under the startup folder. The result is kept only if
 * both texture sides are powers of two. A refusal, a bad size or any exception leaves the previous
 * file name in place.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.Textures;
using Dratavex.Maths;


namespace JalleNix
{
    class DDSFileNameEditor : UITypeEditor
    {
        /// <summary>
        /// Lists common image types, since any of them can be converted to DDS.
        /// </summary>
        static string customFilter = "Image files (*.bmp;*.jpg;*.png;*.dds;*.gif;*.tif;)|*.bmp;*.jpg;*.png;*.dds;*.gif;*.tif;";

        public DDSFileNameEditor()
        {

        }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = customFilter;
                // The incoming value is cast to string, so the edited property must hold a file
                // name string.
                string previousName = (string)value;
                openFileDialog.FileName = previousName;
                // With no previous file name, browsing starts in the Textures folder under the
                // startup path.
                if (openFileDialog.FileName.Length == 0)
                {
                    openFileDialog.InitialDirectory = System.IO.Path.Combine(Application.StartupPath, "Textures");
                }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        bool isOk = true;

                        string extension = System.IO.Path.GetExtension(openFileDialog.FileName);
                        string newFile = openFileDialog.FileName;
                        // The comparison is case-sensitive, so a ".DDS" extension also goes
                        // through the conversion prompt.
                        if (extension != ".dds")
                        {
                            string meesage = string.Format("{0} requires the images to be dds format, Would you like to convert the specified image?", MainForm.TheMainForm.ProductName);
                            DialogResult result = MessageBox.Show(meesage, "Convert Image?", MessageBoxButtons.YesNo);

                            // Declining leaves isOk false, so value stays as it was passed in.
                            if (result != DialogResult.Yes)
                            {
                                isOk = false;
                            }
                            else
                            {
                                // For example, "logo.png" becomes
                                // Textures\ConvertedTextures\logo.dds under the startup path; a
                                // converted file with the same base name shares that path.
                                newFile = System.IO.Path.Combine(Application.StartupPath, "Textures", "ConvertedTextures", System.IO.Path.GetFileNameWithoutExtension(openFileDialog.FileName) + ".dds");
                                Dratavex.Textures.ImageConverter.ConvertImage(openFileDialog.FileName, newFile, Dratavex.Textures.ImageConverter.ImageFormat.DDS);
                            }
                        }

                        if (isOk == true)
                        {
                            TextureInfo dimensions = TextureLoader.LoadTextureInfo(newFile);

                            // For example, 512x256 is accepted, while 100x64 is rejected because
                            // 100 is not a power of two.
                            if (MathsHelper.IsPowerOfTwo(dimensions.Width) && MathsHelper.IsPowerOfTwo(dimensions.Height))
                            {
                                value = newFile;
                            }
                            else
                            {
                                // The message names the file the user picked, not the converted
                                // copy.
                                string message = String.Format("Texture at '{0}' has invalid dimensions of {1}x{2}.  Texture dimensions must be 2^n, for example 32x32, 128x128, 512x256, etc.", openFileDialog.FileName, dimensions.Width, dimensions.Height);
                                MessageBox.Show(message, "Invalid texture dimensions");
                                value = previousName;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in conversion or texture loading is logged and the previous
                        // name is restored.
                        LogFile.Add(ex.ToString());
                        value = previousName;
                    }
                }

                // The file dialog can change the process working directory, so it is reset so that
                // later relative paths resolve against the startup folder.
                System.IO.Directory.SetCurrentDirectory(Application.StartupPath);
            }

            return value;
        }
    }
}
