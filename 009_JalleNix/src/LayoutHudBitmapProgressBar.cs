/*
 * Layout control for a HUD progress bar made from a filled and an empty bitmap, each chosen by a
 * file path. Setting either path property loads the image, resizes the control to that image and
 * raises the matching change event. Paths outside the application's startup folder are first
 * offered for copying into its Textures folder. Draw paints only the filled image, or a white box
 * with a black outline when none is loaded, and GetFileData saves the two paths rather than the
 * bitmaps.
 */
using System;
using System.Drawing;
using Dratavex.Utils;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    class LayoutHudBitmapProgressBar : LayoutControl
    {
        /// <summary>
        /// Parameterless callback raised after a path setter loads a new image; clearing a path
        /// does not raise it.
        /// </summary>
        public delegate void ImageChanged();
        public event ImageChanged OnFilledImageChanged;
        public event ImageChanged OnEmptyImageChanged;

        public LayoutHudBitmapProgressBar(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
        }

        /// <summary>
        /// Releases whichever bitmaps are loaded; both path setters create them with
        /// Image.FromFile.
        /// </summary>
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
            if (Image != null)
            {
                graphics.DrawImage(Image, X, Y, Width, Height);
            }
            else
            {
                // Placeholder when no filled image is set, so the control stays visible and
                // pickable at its bounds.
                graphics.FillRectangle(Brushes.White, X, Y, Width, Height);
                graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
            }
        }
        /// <summary>
        /// Hit test against the rectangular bounds only, so transparent parts of the image still
        /// count as a hit.
        /// </summary>
        public override bool Pick(Point pos)
        {
            return Bounds.Contains(pos);
        }
        /// <summary>
        /// Returns true if the rectangle overlaps the bounds at all, not only if it contains them.
        /// </summary>
        public override bool Pick(Rectangle rect)
        {
            return Bounds.IntersectsWith(rect);
        }
        public override BaseControlPropertyData GetPropertyData()
        {
            if (Mandatory)
            {
                return new MandatoryLayoutHudBitmapProgressBarPropertyData(this);
            }
            return new LayoutHudBitmapProgressBarPropertyData(this);
        }
        public override LayoutControlFileData GetFileData()
        {
            // Stores the two image paths rather than the loaded bitmaps, along with the bounds and
            // the hide flag.
            return new LayoutHudBitmapProgressBarFileData(UID, Name, Mandatory, Bounds, FilledImagePathName, EmptyImagePathName, HideDuringInteraction);
        }
        #region Properties
        private System.Drawing.Image FilledImage;
        /// <summary>
        /// Public view of the filled bitmap; Draw uses it, and setting it here skips the path, the
        /// resize and the event.
        /// </summary>
        public Image Image
        {
            get { return FilledImage; }
            set { FilledImage = value; }
        }

        private string filledImagePathName;
        public string FilledImagePathName
        {
            get { return filledImagePathName; }
            set
            {
                // Null or empty clears both the path and the bitmap without changing Size or
                // raising the event.
                if (string.IsNullOrEmpty(value))
                {
                    filledImagePathName = value;
                    FilledImage = null;
                    return;
                }
                else if (!value.Contains(Application.StartupPath))
                {
                    // A substring test: the path is accepted as it is whenever it contains the
                    // startup path anywhere. Otherwise the user may copy the file into
                    // StartupPath\Textures under a name from FileName.GetFreeFilePath;
                    // D:\art\bar.png, for example, is copied to a path derived from
                    // StartupPath\Textures\bar.png. Answering No leaves the old path and image in
                    // place.
                    DialogResult result = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        string dest = FileName.GetFreeFilePath(System.IO.Path.Combine(Application.StartupPath, "Textures", System.IO.Path.GetFileName(value)));
                        System.IO.File.Copy(value, dest);
                        value = dest;
                    }
                    else
                    {
                        return;
                    }
                }
                System.Drawing.Image image = System.Drawing.Image.FromFile(value);
                if (image != null)
                {
                    filledImagePathName = value;
                    FilledImage = image;
                    // The control takes the image's pixel size, so setting a path overrides any
                    // earlier size.
                    Size = FilledImage.Size;
                    if (OnFilledImageChanged != null)
                    {
                        OnFilledImageChanged();
                    }
                }
                else 
                {
                    MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
                }
            }
        }

        private System.Drawing.Image EmptyImage;
        private string emptyImagePathName;
        public string EmptyImagePathName
        {
            get { return emptyImagePathName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    emptyImagePathName = value;
                    EmptyImage = null;
                    return;
                }
                else if (!value.Contains(Application.StartupPath))
                {
                    DialogResult result = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        string dest = FileName.GetFreeFilePath(System.IO.Path.Combine(Application.StartupPath, "Textures", System.IO.Path.GetFileName(value)));
                        System.IO.File.Copy(value, dest);
                        value = dest;
                    }
                    else
                    {
                        return;
                    }
                }
                System.Drawing.Image image = System.Drawing.Image.FromFile(value);
                if (image != null)
                {
                    emptyImagePathName = value;
                    EmptyImage = image;
                    // The empty image also resizes the control, so whichever path was set last
                    // decides Size.
                    Size = EmptyImage.Size;
                    if (OnEmptyImageChanged != null)
                    {
                        OnEmptyImageChanged();
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
                }
            }
        }

        /// <summary>
        /// Only stored and written to the file data; nothing in this class reads it.
        /// </summary>
        private bool hideDuringInteraction;
        public bool HideDuringInteraction
        {
            get { return hideDuringInteraction; }
            set { hideDuringInteraction = value; }
        }
        #endregion
    }
}
