/*
 * Holds a layout-editor progress bar made of an image path plus orientation, a Minimum/Maximum
 * range and a bound variable name. Setting ImagePathName is the main path: it checks where the
 * file lives, may copy it into a Textures folder under the startup path, loads it, resizes the
 * control to it and raises OnImageChanged. Draw, the two Pick overloads and Dispose use the loaded
 * image and the inherited Bounds. GetFileData captures path and settings, and GetPropertyData
 * exposes non-mandatory bars for editing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
    class LayoutProgressBar : LayoutControl
    {
        public delegate void ImageChanged();
        /// <summary>
        /// Fires only when ImagePathName loads an image; an empty path or a direct Image assignment
        /// does not fire it.
        /// </summary>
        public event ImageChanged OnImageChanged;

        public LayoutProgressBar(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
            // An empty path is the "no image" state that saving, loading and cloning keep.
            imagePathName = "";
        }

        private Image image;
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
            }
        }
        private string imagePathName;
        public string ImagePathName
        {
            get
            {
                return imagePathName;
            }
            set
            {
                // An empty string clears the image but leaves Size as it was and fires no event.
                if (value == "")
                {
                    image = null;
                    imagePathName = value;
                    return;
                }

                // Any path whose text contains the startup folder counts as inside it. For others,
                // answering No returns with the old path and image unchanged.
                if (value.Contains(Application.StartupPath) == false)
                {
                    string dlgMsg = "Image path must be below root folder. Would you like to copy it there?";
                    DialogResult result = MessageBox.Show(dlgMsg, "Image path invalid", MessageBoxButtons.YesNo);
                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    // The copy keeps the original file name as the starting point passed to
                    // FileName.GetFreeFilePath in the Textures folder.
                    string copyToPath = FileName.GetFreeFilePath(Path.Combine(Application.StartupPath, "Textures", Path.GetFileName(value)));
                    File.Copy(value, copyToPath);
                    value = copyToPath;
                }

                // Loading into a local first means a null result leaves the previous path and
                // image in place.
                Image tempImage = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);

                if (tempImage == null)
                {
                    string msg = string.Format("Failed to load image at {0}", value);
                    MessageBox.Show(msg, "Invalid image file specified");
                    return;
                }

                imagePathName = value;
                image = tempImage;
                // The control adopts the image's own size, so a 128x16 image gives a 128x16 bar;
                // Draw stretches it if the bar is resized later.
                Size = image.Size;

                if (OnImageChanged != null)
                {
                    OnImageChanged();
                }
            }
        }

        System.Windows.Forms.Orientation orientation;
        public System.Windows.Forms.Orientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                orientation = value;
            }
        }

        /// <summary>
        /// Stored as given; nothing here orders Minimum against Maximum.
        /// </summary>
        int minimum;
        public int Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                minimum = value;
            }
        }

        int maximum;
        public int Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                maximum = value;
            }
        }

        string variableName;
        public string VariableName
        {
            get
            {
                return variableName;
            }
            set
            {
                variableName = value;
            }
        }

        public override void Dispose()
        {
            if (image != null)
            {
                image.Dispose();
            }
        }

        public override void Draw(Graphics graphics)
        {
            if (Image != null)
            {
                graphics.DrawImage(Image, X, Y, Width, Height);
            }
            else
            {
                // Placeholder drawn when no image is loaded, so the bar's area stays visible.
                graphics.FillRectangle(Brushes.White, X, Y, Width, Height);
                graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
            }
        }

        /// <summary>
        /// The right and bottom edges count as outside: with Bounds (0,0,50,10), the point (50,5)
        /// misses.
        /// </summary>
        public override bool Pick(Point pos)
        {
            return Bounds.Contains(pos);
        }

        public override bool Pick(Rectangle rect)
        {
            return Bounds.IntersectsWith(rect);
        }

        public override BaseControlPropertyData GetPropertyData()
        {
            // Mandatory bars have no property data and throw here.
            if (Mandatory)
            {
                throw new ApplicationException("mandatory property data not implemented for progress bar");
            }

            return new LayoutProgressBarPropertyData(this);
        }

        public override LayoutControlFileData GetFileData()
        {
            // Writes the path rather than the image itself, along with Bounds and the bar
            // settings.
            return new LayoutProgressBarFileData(UID, Name, Mandatory, Bounds, ImagePathName, Orientation, Minimum, Maximum, VariableName);
        }
    }
}
