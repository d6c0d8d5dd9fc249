/*
 * Represents an editable HUD image in the layout editor that draws one source picture either from
 * a pair of texture coordinates or from three-part width and height fractions. Setting
 * ImagePathName checks and loads the picture, possibly copying it into the application's Textures
 * folder, and raises OnImageChanged so views refresh. ImageProperties bundles every setting into
 * one struct for editing and recomputes the minimum size when assigned. While no image is loaded,
 * Draw shows a white box with a black outline.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Utils;

namespace JalleNix
{
    class LayoutHudAdvancedImage : LayoutControl
    {
        public delegate void ImageChanged();
        public event ImageChanged OnImageChanged;

        Image image;

        bool useTextureCoords;
        string imagePathName;
        string highlightImagePathName;

        /// <summary>
        /// Fixed two-element buffers; the TextureCoords and HighlightTextureCoords setters copy
        /// into them rather than replacing them, so references handed out by the getters keep
        /// pointing at live data.
        /// </summary>
        float[] textureCoords;
        float[] highlightTextureCoords;

        /// <summary>
        /// Three entries each; texture-coordinate drawing uses only index 1, while the minimum-size
        /// calculation adds indices 0 and 2.
        /// </summary>
        float[] widths;
        float[] heights;
       
        bool hideDuringInteraction;

        public LayoutHudAdvancedImage(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
            textureCoords = new float[2];
            highlightTextureCoords = new float[2];
            widths = new float[3];
            heights = new float[3];

            // Empty paths are the "no image" state that saving, loading and cloning keep.
            imagePathName = "";
            highlightImagePathName = "";
        }


        public override void Dispose()
        {
            if (image != null)
                image.Dispose();
        }

        public override void Draw(Graphics graphics)
        {
            if (Image != null)
            {
                // Texture-coordinate mode passes the two coordinates plus the middle width and
                // height entries; the other mode hands all three widths and heights to
                // GraphicsHelper.
                if (useTextureCoords)
                {
                    //image used for all textures
                    GraphicsHelper.DrawImageTextureCoords(graphics, image, X, Y, Width, Height, this.textureCoords, widths[1], heights[1]);
                }
                else
                    //use image widths/heights
                    GraphicsHelper.DrawImageWidthsHeights(graphics, image, X, Y, Width, Height, widths, heights);
            }
            else
            {
                graphics.FillRectangle(Brushes.White, X, Y, Width, Height);
                graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
            }
        }

        public override bool Pick(Point pos)
        {
            return this.Bounds.Contains(pos);
        }
        public override bool Pick(Rectangle rect)
        {
            return this.Bounds.IntersectsWith(rect);
        }

        public override BaseControlPropertyData GetPropertyData()
        {
            if (Mandatory)
                return new LayoutHudAdvancedImagePropertyData(this);
            else
                return new LayoutHudAdvancedImagePropertyData(this);
        }

        public override LayoutControlFileData GetFileData()
        {
            // Hands over the bounds, both paths, the mode flag, the hide flag and the four
            // coordinate arrays as they are, without copying them here.
            return new LayoutHudAdvancedImageFileData(UID, Name, Mandatory, Bounds, useTextureCoords, imagePathName, highlightImagePathName, TextureCoords, highlightTextureCoords, widths, heights, hideDuringInteraction);
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// The struct built by the getter references this control's own arrays, so editing those
        /// arrays in place changes the control at once.
        /// </summary>
        public HudAdvancedImageProperties ImageProperties
        {
            get
            {
                HudAdvancedImageProperties properties = new HudAdvancedImageProperties();
                properties.UseTextureCoords = UseTextureCoords;
                properties.ImagePathName = ImagePathName;
                properties.HighlightImagePathName = HighlightImagePathName;
                properties.TextureCoords = TextureCoords;
                properties.HighlightTextureCoords = HighlightTextureCoords;
                properties.Widths = Widths;
                properties.Heights = Heights;
                properties.HideDuringInteraction = HideDuringInteraction;
                return properties;
            }
            set
            {
                // Order matters: ImagePathName may load a new image, and Widths and Heights are
                // copied in before the size code below reads image, widths and heights.
                UseTextureCoords = value.UseTextureCoords;
                ImagePathName = value.ImagePathName;
                HighlightImagePathName = value.HighlightImagePathName;
                TextureCoords = value.TextureCoords;
                HighlightTextureCoords = value.HighlightTextureCoords;
                Widths = value.Widths;
                Heights = value.Heights;
                HideDuringInteraction = value.HideDuringInteraction;

                // Texture-coordinate mode always gets a 10 by 10 minimum size.
                if (value.UseTextureCoords)
                {
                    //default size
                    Size size = new Size();
                    size.Width = 10;
                    size.Height = 10;
                    MinimumSize = size;
                }
                else 
                {
                    Size imageSize = MinimumSize;
                    if (image != null)
                    {
                        //scaled size depends on images source
                        imageSize.Width = Math.Max((int)((widths[0] + widths[2]) * image.Width), 10);
                        imageSize.Height = Math.Max((int)((heights[0] + heights[2]) * image.Height), 10);
                    }
                    else
                    {
                        imageSize.Width = 10;
                        imageSize.Height = 10;
                    }
                    MinimumSize = imageSize;
                }
            }
        }

        public string ImagePathName
        {
            get { return imagePathName; }
            set 
            {
                // An empty string clears the path and drops the image without prompting or raising
                // OnImageChanged.
                if (value == "")
                {
                    imagePathName = value;
                    image = null;
                    return;
                }

                // A path not containing the startup folder triggers a Yes/No prompt; Yes copies
                // the file into the Textures folder under the startup path and continues with the
                // copy, No leaves the control unchanged.
                if (!value.Contains(Application.StartupPath))
                {
                    DialogResult res = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?",
                                                       "Image path invalid", MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        string newPath = FileName.GetFreeFilePath(Path.Combine(Application.StartupPath, "Textures", Path.GetFileName(value)));
                        // File.Copy throws if the source cannot be read or the target already
                        // exists, and the exception leaves this setter.
                        File.Copy(value, newPath);
                        value = newPath;
                    }
                    else
                        return;
                }

                // The path and image change only when the converter returns an image; otherwise
                // the old ones stay and a message names the path.
                Image newImage = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);
                if (newImage != null)
                {
                    imagePathName = value;
                    image = newImage;
                   
                    //so image changes in real-time
                    if (OnImageChanged != null)
                        OnImageChanged();
                }
                else
                {
                    MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
                }
            }
        }
        
        public string HighlightImagePathName
        {
            get { return highlightImagePathName; }
            set { highlightImagePathName = value; }
        }

        public float[] TextureCoords
        {
            get { return textureCoords; }
            // Array.Copy throws when value is null or holds fewer than two elements.
            set {Array.Copy(value, textureCoords, 2);}
        }

        public float[] HighlightTextureCoords
        {
            get { return highlightTextureCoords; }
            set {Array.Copy(value, highlightTextureCoords, 2);}
        }

        public float[] Widths
        {
            get { return widths; }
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

        public bool HideDuringInteraction
        {
            get { return hideDuringInteraction; }
            set { hideDuringInteraction = value; }
        }


    }

    /// <summary>
    /// Copying this struct copies the array references, not their contents; ToString supplies the
    /// fixed label "[Edit Image]" wherever it is shown as text.
    /// </summary>
    public struct HudAdvancedImageProperties
    {
        public bool UseTextureCoords;
        public string ImagePathName;
        public string HighlightImagePathName;
        public float[] TextureCoords;
        public float[] HighlightTextureCoords;
        public float[] Widths;
        public float[] Heights;
        public bool HideDuringInteraction;

        public override string ToString()
        {
            return "[Edit Image]";
        }
    }
}
