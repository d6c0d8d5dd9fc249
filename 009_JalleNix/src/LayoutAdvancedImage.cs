/*
 * Draws a layout element's bitmap inside its bounds, either through texture coordinates or by
 * splitting it with three widths and three heights, and draws a white box with a black border
 * while no image is loaded. Assigning ImagePathName loads the file, first offering to copy a path
 * outside the application folder into its Textures folder, and raises OnImageChanged on success.
 * ImageProperties reads or writes every setting as one AdvancedImageProperties value, and its
 * setter then recomputes MinimumSize. GetFileData and GetPropertyData hand the same settings to
 * the save and property-editing types.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Textures;


namespace JalleNix
{
    internal class LayoutAdvancedImage : LayoutControl
    {
        #region Variables
        /// <summary>
        /// Bitmap loaded from imagePathName; while it is null, Draw shows the placeholder box
        /// instead.
        /// </summary>
        private Image image;

        /// <summary>
        /// Picks the drawing path in Draw and, in the ImageProperties setter, forces the minimum
        /// size down to 10 by 10.
        /// </summary>
        private bool useTextureCoords;

        private string imagePathName;
        private string highlightImagePathName;
        /// <summary>
        /// Two values handed to GraphicsHelper.DrawImageTextureCoords when useTextureCoords is set.
        /// </summary>
        private float[] textureCoords;
        private float[] highlightTextureCoords;


        /// <summary>
        /// Entries 0 and 2 are multiplied by the image size to get the minimum size, and entry 1 is
        /// passed to the texture-coordinate drawing call.
        /// </summary>
        private float[] widths;
        private float[] heights;
        #endregion

        public LayoutAdvancedImage(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
            // The array setters copy into these arrays, so they are made here at their fixed
            // lengths.
            textureCoords = new float[2];
            highlightTextureCoords = new float[2];
            widths = new float[3];
            heights = new float[3];

            // Empty paths are the "no image" state that saving, loading and cloning keep.
            imagePathName = "";
            highlightImagePathName = "";
        }

        #region Public Functions
        /// <summary>
        /// Frees the loaded bitmap, but the field keeps its reference afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (image != null)
            {
                image.Dispose();
            }
        }   

        /// <param name="graphics"></param>
        public override void Draw(Graphics graphics)
        {
            if (Image != null)
            {
                if (useTextureCoords == true)
                {
                    // Only the middle width and height entries take part in the texture-coordinate
                    // path.
                    GraphicsHelper.DrawImageTextureCoords(graphics, image, X, Y, Width, Height, textureCoords, widths[1], heights[1]);
                }
                else
                {
                    GraphicsHelper.DrawImageWidthsHeights(graphics, image, X, Y, Width, Height, widths, heights);
                }
            }
            else
            {
                graphics.FillRectangle(System.Drawing.Brushes.White, X, Y, Width, Height);
                graphics.DrawRectangle(System.Drawing.Pens.Black, X, Y, Width, Height);
            }
        }

        /// <param name="pos"></param>
        /// <returns></returns>
        public override bool Pick(Point pos)
        {
            return Bounds.Contains(pos);
        }

        /// <param name="rect"></param>
        /// <returns></returns>
        public override bool Pick(Rectangle rect)
        {
            return Bounds.IntersectsWith(rect);
        }
      
        /// <returns></returns>
        public override JalleNix.BaseControlPropertyData GetPropertyData()
        {
            if (Mandatory)
            {
                return new LayoutAdvancedImagePropertyData(this);
            }
            else
            {
                return new LayoutAdvancedImagePropertyData(this);
            }
        }

        /// <returns></returns>
        public override LayoutControlFileData GetFileData()
        {
            // Bundles identity, bounds and every image setting so the control can be saved.
            return new LayoutAdvancedImageFileData(this.UID, this.Name, Mandatory, Bounds, this.UseTextureCoords, ImagePathName, highlightImagePathName, TextureCoords, highlightTextureCoords, widths, heights);
        }
        #endregion

        #region Events
        public delegate void ImageChanged();
        private ImageChanged onImageChanged;
        /// <summary>
        /// Raised only by the ImagePathName setter, after a file loads successfully.
        /// </summary>
        public event ImageChanged OnImageChanged
        {
            add
            {
                onImageChanged = (ImageChanged)Delegate.Combine(onImageChanged, value);
            }
            remove
            {
                onImageChanged -= value;
            }
        }

        #endregion

        #region Properties
        public Image Image
        {
            get { return image; }
            // Replaces the bitmap directly, leaving imagePathName alone and raising no event.
            set { image = value; }
        }
        
        public AdvancedImageProperties ImageProperties
        {
            get
            {
                // The arrays handed out are copies, so a value read here keeps these settings
                // after the control changes, as undo needs.
                AdvancedImageProperties d;
                d.UseTextureCoords = UseTextureCoords;
                d.ImagePathName = ImagePathName;
                d.HighlightImagePathName = HighlightImagePathName;
                d.TextureCoords = TextureCoords;
                d.HighlightTextureCoords = HighlightTextureCoords;
                d.Widths = Widths;
                d.Heights = Heights;

                return d.Clone();
            }
            set
            {
                UseTextureCoords = value.UseTextureCoords;
                // ImagePathName is set before Widths and Heights, so the minimum size below is
                // computed from the newly loaded image and the new arrays.
                ImagePathName = value.ImagePathName;
                HighlightImagePathName = value.HighlightImagePathName;
                TextureCoords = value.TextureCoords;
                HighlightTextureCoords = value.HighlightTextureCoords;
                Widths = value.Widths;
                Heights = value.Heights;

                Size min = MinimumSize;

                // With texture coordinates or no image the minimum size is 10 by 10. Otherwise it
                // is the two outer entries times the image size, never below 10: widths 0.25, 0.5,
                // 0.25 on a 64-pixel-wide image give (0.25 + 0.25) * 64 = 32.
                if (value.UseTextureCoords)
                {
                    min.Width = 10;
                    min.Height = 10;
                }
                else if (image != null)
                {
                    min.Width = (int)(Math.Max((int)((widths[0] + widths[2]) * image.Width), 10));
                    min.Height = (int)(Math.Max((int)((heights[0] + heights[2]) * image.Height), 10));
                }
                else
                {
                    min.Width = 10;
                    min.Height = 10;
                }

                MinimumSize = min;
            }
        }
        public string ImagePathName
        {
            get { return imagePathName; }
            set
            {
                // Clearing the path drops the bitmap without a prompt and without raising
                // OnImageChanged.
                if (value == "")
                {
                    imagePathName = value;
                    image = null;
                    return;
                }

                // The path only has to contain the startup folder somewhere in its text to count
                // as inside it.
                if (value.Contains(Application.StartupPath) == false)
                {
                    DialogResult r = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);
                    if (r == DialogResult.Yes)
                    {
                        // GetFreeFilePath picks the destination name, so File.Copy can target a
                        // name other than the source's file name.
                        string newPath = FileName.GetFreeFilePath(Path.Combine(Application.StartupPath, "Textures", Path.GetFileName(value)));
                        File.Copy(value, newPath);
                        value = newPath;
                    }
                    else
                    {
                        // Declining the copy keeps the previous path and image unchanged.
                        return;
                    }
                }

                // The file goes through the DDS converter. The stored path and image change only
                // when it returns a bitmap, so a failed load keeps the old ones, though a file
                // already copied above stays in Textures.
                Image load = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);

                if (load != null)
                {
                    imagePathName = value;
                    image = load;

                    if (onImageChanged != null)
                    {
                        onImageChanged();
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
                    return;
                }
            }
        }

        public string HighlightImagePathName
        {
            get { return highlightImagePathName; }
            // Stored as given, with no loading or folder check.
            set { highlightImagePathName = value; }
        }

        public float[] TextureCoords
        {
            get { return textureCoords; }
            // Copies the first two values into the array made in the constructor, so a shorter or
            // null source throws. The getter returns that same array, so writes through it change
            // the control.
            set { Array.Copy(value, textureCoords, 2); }
        }

        public float[] HighlightTextureCoords
        {
            get { return highlightTextureCoords; }
            set { Array.Copy(value, highlightTextureCoords, 2); }
        }

        public float[] Widths
        {
            get { return widths; }
            // Same copy-in rule as TextureCoords, but with three entries; Heights below works
            // alike.
            set { Array.Copy(value, widths, 3); }
        }
   
        public float[] Heights
        {
            get { return heights; }
            set { Array.Copy(value, heights, 3); }
        }

        public bool UseTextureCoords
        {
            get { return useTextureCoords; }
            set { useTextureCoords = value; }
        }
        #endregion
    }

    //Structure used to hold layout properties used by LayoutAdvancedImage Class
    public struct AdvancedImageProperties
    {
        public bool UseTextureCoords;
        public string ImagePathName;

        public string HighlightImagePathName;
        public float[] TextureCoords;
        public float[] HighlightTextureCoords;

        public float[] Widths;
        public float[] Heights;
		
        /// <summary>
        /// A function to clone this struct.
        /// </summary>
        /// <returns> A new AdvancedImageProperties with copies of the widths and heights. </returns>
        public AdvancedImageProperties Clone()
        {
            // Each array field must be non-null, since all four are cloned; the strings are
            // shared.
            AdvancedImageProperties ip;
            ip.UseTextureCoords = UseTextureCoords;
            ip.ImagePathName = ImagePathName;
            ip.HighlightImagePathName = HighlightImagePathName;
            ip.TextureCoords = (float[])TextureCoords.Clone();
            ip.HighlightTextureCoords = (float[])HighlightTextureCoords.Clone();
            // Widths, heights and both texture coordinate arrays get their own copies.
            ip.Widths = (float[])Widths.Clone();
            ip.Heights = (float[])Heights.Clone();

            return ip;
        }

		public override string ToString()
		{
			// The label is fixed and does not reflect any of the fields.
			return "[Edit Image]";
		}
    }
}
