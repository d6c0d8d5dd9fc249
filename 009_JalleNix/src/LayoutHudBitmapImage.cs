/*
 * Represents a layout-editor HUD control that tiles one bitmap across its bounds. Assigning
 * ImagePathName loads the file, possibly after copying it into the application's Textures folder.
 * It then resizes the control to the image's pixel size and raises OnImageChanged. GetFileData
 * saves only the identity, bounds, path and hide flag.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.Resource;

namespace JalleNix
{
    class LayoutHudBitmapImage : LayoutControl
    {
        public delegate void ImageChanged();
        public event ImageChanged OnImageChanged;

        Image image;

        string imagePathName;
        bool hideDuringInteraction;

        public LayoutHudBitmapImage(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
            // An empty path is the "no image" state that saving, loading and cloning keep.
            imagePathName = "";
        }

        public override void Dispose()
        {
            if (image != null)
                image.Dispose();
        }

        public override void Draw(Graphics graphics)
        {
            // Repeats the loaded image to fill the bounds; without one, a white box with a black
            // outline marks the area.
            if (Image != null)
                GraphicsHelper.DrawImageTiled(graphics, Image, X, Y, Width, Height);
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
            // Mandatory controls get their own property-data class; the others use
            // LayoutHudBitmapImagePropertyData.
            if (Mandatory)
                return new MandatoryLayoutHudBitmapImagePropertyData(this);
            else
                return new LayoutHudBitmapImagePropertyData(this);
        }

        public override LayoutControlFileData GetFileData()
        {
            return new LayoutHudBitmapImageFileData(UID, Name, Mandatory, Bounds, imagePathName, hideDuringInteraction);
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        public string ImagePathName
        {
            get { return imagePathName; }
            set 
            {
                // An empty string clears the path and image without prompting, resizing or raising
                // OnImageChanged.
                if (value == "")
                {
                    imagePathName = value;
                    image = null;
                    return;
                }

                // A path not containing the startup folder prompts for a copy into its Textures
                // folder; declining returns with nothing changed.
                if (!value.Contains(System.Windows.Forms.Application.StartupPath))
                {
                    DialogResult res = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?",
                                                       "Image path invalid", MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        string newPath = FileName.GetFreeFilePath(Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", Path.GetFileName(value)));
                        // File.Copy throws if the source is unreadable or the chosen target
                        // exists, so the exception leaves this setter.
                        File.Copy(value, newPath);
                        value = newPath;
                    }
                    else
                        return;
                }

                Image newImage = Image.FromFile(value);
                if (newImage != null)
                {
                    imagePathName = value;
                    image = newImage;
                    // Resizes the control to the bitmap's pixel size, so a 64 by 32 image makes
                    // the control 64 by 32 whatever size it had before.
                    base.Size = image.Size;
                    if (OnImageChanged != null)
                        OnImageChanged();
                }
                else
                {
                    MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
                }
            }
        }

        /// <summary>
        /// Only stored here and written out by GetFileData.
        /// </summary>
        public bool HideDuringInteraction
        {
            get { return hideDuringInteraction; }
            set { hideDuringInteraction = value; }
        }


    }
}
