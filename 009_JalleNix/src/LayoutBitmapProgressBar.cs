/*
 * A layout control that draws a progress bar from a filled image and also holds an empty image.
 * Each image is set through its path property. That property requires the file to lie below the
 * application's startup folder and offers to copy it there otherwise, then loads it, resizes the
 * control to the image and raises the matching change event. Saving writes only the two paths.
 * Drawing uses only the filled image and falls back to an outlined white box when it is missing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Dratavex.IO;

namespace JalleNix
{
    class LayoutBitmapProgressBar : LayoutControl
    {
        public delegate void ImageChanged();
        public event ImageChanged OnFilledImageChanged;
        public event ImageChanged OnEmptyImageChanged;
        /// <summary>
        /// The image fields are freed in Dispose; the path fields hold the last paths the setters
        /// accepted.
        /// </summary>
        private Image FilledImage;
        private string filledImagePathName;
        private Image EmptyImage;
        private string emptyImagePathName;

        public LayoutBitmapProgressBar(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
        }

        public override void Dispose()
        {
            if (FilledImage != null)
            {
                FilledImage.Dispose();
            }
            if (EmptyImage != null)
            {
                EmptyImage.Dispose();
            }
        }

        public override void Draw(Graphics graphics)
        {
            if (this.Image == null)
            {
                // Placeholder drawn when no filled image is loaded, so the control stays visible
                // on the canvas.
                graphics.FillRectangle(Brushes.White, X, Y, Width, Height);
                graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
                return;
            }
            graphics.DrawImage(this.Image, X, Y, Width, Height);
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
            // The Mandatory flag picks which of the two property-data types is returned.
            if (this.Mandatory)
            {
                return new MandatoryLayoutBitmapProgressBarPropertyData(this);
            }
            else
            {
                return new LayoutBitmapProgressBarPropertyData(this);
            }
        }
        public override LayoutControlFileData GetFileData()
        {
            // The file data holds the image paths, not the image contents.
            return new LayoutBitmapProgressBarFileData(this.UID,
            this.Name, this.Mandatory, this.Bounds,
            this.FilledImagePathName,
            this.EmptyImagePathName);
        }

        ///<summary> Gets or sets the filled image </summary>
        public Image Image
        {
            // Setting Image replaces the filled image without touching filledImagePathName, so
            // GetFileData still writes the old path.
            get
            {
                return FilledImage;
            }
            set
            {
                FilledImage = value;
            }
        }

        public string FilledImagePathName
        {
            get
            {
                return filledImagePathName;
            }
            set
            {
                Image image;
                // A null or empty path clears both the path and the image and returns at once,
                // with no resize and no change event.
                if (string.IsNullOrEmpty(value))
                {
                    filledImagePathName = value;
                    FilledImage = null;
                    return;
                }
                // This is a substring check: with startup folder C:\App, the path
                // C:\App\Textures\bar.png passes, while D:\bar.png brings up the prompt.
                if (!value.Contains(Application.StartupPath))
                {
                    DialogResult result = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // The copy keeps the file name, goes to the Textures folder under the
                        // startup folder at the path GetFreeFilePath returns, and value then
                        // points at the copy.
                        string newPath = Dratavex.Utils.FileName.GetFreeFilePath(System.IO.Path.Combine(Application.StartupPath, "Textures", System.IO.Path.GetFileName(value)));
                        System.IO.File.Copy(value, newPath);
                        value = newPath;
                    }
                    else
                    {
                        // Declining keeps the previous path and image unchanged.
                        return;
                    }
                }
                try
                {
                    image = Image.FromFile(value);
                }
                catch (OutOfMemoryException)
                {
                    image = null;
                }
                catch (System.IO.FileNotFoundException)
                {
                    image = null;
                }
                if (image == null)
                {
                    MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
                    return;
                }

                filledImagePathName = value;
                FilledImage = image;
                // The control takes the image's pixel size; EmptyImagePathName does the same, so
                // whichever path is set last decides the size.
                this.Size = FilledImage.Size;

                if (OnFilledImageChanged != null)
                {
                    OnFilledImageChanged();
                }
            }
        }

        public string EmptyImagePathName
        {
            get
            {
                return emptyImagePathName;
            }
            set
            {
                DialogResult result;
                Image image;

                // Follows the same steps as FilledImagePathName, applied to the empty image and
                // OnEmptyImageChanged.
                if (string.IsNullOrEmpty(value))
                {
                    emptyImagePathName = value;
                    EmptyImage = null;
                    return;
                }
                if (!value.Contains(Application.StartupPath))
                {
                    result = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        string newPath = Dratavex.Utils.FileName.GetFreeFilePath(System.IO.Path.Combine(Application.StartupPath, "Textures", System.IO.Path.GetFileName(value)));
                        System.IO.File.Copy(value, newPath);
                        value = newPath;
                    }
                    else
                    {
                        return;
                    }
                }
                try
                {
                    image = Image.FromFile(value);
                }
                catch (OutOfMemoryException)
                {
                    image = null;
                }
                catch (System.IO.FileNotFoundException)
                {
                    image = null;
                }
                if (image == null)
                {
                    MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
                    return;
                }

                emptyImagePathName = value;
                EmptyImage = image;
                this.Size = EmptyImage.Size;

                if (OnEmptyImageChanged != null)
                {
                    OnEmptyImageChanged();
                }
            }
        }
    }
}
