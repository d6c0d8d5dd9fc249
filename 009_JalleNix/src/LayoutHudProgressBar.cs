/*
 * Holds a layout-editor progress bar for the HUD, made of an image path and bar settings:
 * orientation, range, bound variable and a hide-during-interaction flag. Assigning ImagePathName
 * checks the path, can copy the file under the startup folder, loads it, sizes the control to it
 * and raises OnImageChanged. Draw, both Pick overloads and Dispose work from the loaded image and
 * the inherited Bounds. GetFileData captures the path and settings, and GetPropertyData wraps the
 * control for editing unless it is mandatory.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
    class LayoutHudProgressBar : LayoutControl
    {
        public delegate void ImageChanged();
        /// <summary>
        /// Raised only after ImagePathName loads a new image; clearing the path or setting Image
        /// directly does not raise it.
        /// </summary>
        public event ImageChanged OnImageChanged;

        public LayoutHudProgressBar(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
            // An empty path is the "no image" state that saving, loading and cloning keep.
            imagePathName = "";
        }

        private Image image;
        /// <summary>
        /// Setting Image directly swaps the drawn picture only; the path, Size and OnImageChanged
        /// are untouched.
        /// </summary>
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
                // Clearing drops the image reference but keeps the current Size and raises no
                // event.
                if (value == "")
                {
                    image = null;
                    imagePathName = value;
                    return;
                }

                // This is a substring test, so any path whose text includes the startup folder is
                // kept as given. Declining the copy leaves the previous path and image in place.
                if (value.Contains(Application.StartupPath) == false)
                {
                    string dlgMsg = "Image path must be below root folder. Would you like to copy it there?";
                    DialogResult result = MessageBox.Show(dlgMsg, "Image path invalid", MessageBoxButtons.YesNo);
                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    string copyToPath = FileName.GetFreeFilePath(Path.Combine(Application.StartupPath, "Textures", Path.GetFileName(value)));
                    File.Copy(value, copyToPath);
                    value = copyToPath;
                }

                // The result stays in a local until it is known to be non-null, so a failed load
                // keeps the previous path and image.
                Image tempImage = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);

                if (tempImage == null)
                {
                    string msg = string.Format("Failed to load image at {0}", value);
                    MessageBox.Show(msg, "Invalid image file specified");
                    return;
                }

                imagePathName = value;
                image = tempImage;
                // The control takes the image's pixel size, so a 200x24 image makes the bar
                // 200x24; a later resize makes Draw stretch the image.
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
        /// Minimum and Maximum are stored unchecked, so nothing here keeps Minimum below Maximum.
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

        bool hideDuringInteraction;
        public bool HideDuringInteraction
        {
            get
            {
                return hideDuringInteraction;
            }
            set
            {
                hideDuringInteraction = value;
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
                // Without an image, a white box with a black outline keeps the bar's area visible.
                graphics.FillRectangle(Brushes.White, X, Y, Width, Height);
                graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
            }
        }

        /// <summary>
        /// Rectangle.Contains treats the right and bottom edges as outside. With Bounds
        /// (10,10,100,20), the point (110,15) is not picked.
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
            // Only non-mandatory bars get property data; a mandatory one throws.
            if (Mandatory)
            {
                throw new ApplicationException("mandatory property data not implemented for progress bar");
            }

            return new LayoutHudProgressBarPropertyData(this);
        }

        public override LayoutControlFileData GetFileData()
        {
            // Only the image path is passed, not the pixels, together with Bounds and every
            // setting including HideDuringInteraction.
            return new LayoutHudProgressBarFileData(UID, Name, Mandatory, Bounds, ImagePathName, Orientation, Minimum, Maximum, VariableName, HideDuringInteraction);
        }
    }
}
