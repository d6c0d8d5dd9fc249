/*
 * Defines a layout control that draws a checkbox image loaded from a DDS file, or a gray box when
 * no image is loaded. Setting ImagePathName checks the path, can copy the file under the startup
 * folder, loads it, resizes the control to the image and raises OnImageChanged. The checked-image
 * path is only stored and passed on to saving, never loaded or drawn here.
 */
namespace JalleNix
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Dratavex;

    class LayoutCheckBox : LayoutControl
    {
        public delegate void ImageChanged();
        /// <summary>
        /// Raised by the ImagePathName setter once the new image is in place and Size already
        /// updated, so listeners read the new dimensions.
        /// </summary>
        public event ImageChanged OnImageChanged;

        /// <summary>
        /// Bitmap shown by Draw and released by Dispose.
        /// </summary>
        Image image = null;
        string imagePathName = null;
        string checkedImagePathName = null;

        public LayoutCheckBox(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {

        }

        public override void Dispose()
        {
            if (image != null)
                image.Dispose();
        }

        public override void Draw(System.Drawing.Graphics graphics)
        {
            if(Image!=null)
                graphics.DrawImage(Image, X, Y, Width, Height);
            else
                graphics.FillRectangle(Brushes.Gray, X, Y, Width, Height);

            // The black outline is drawn in both branches, so the control's bounds stay visible
            // with or without an image.
            graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
        }

        public override bool Pick(Point pos)
        {
            return Bounds.Contains(pos);
        }

        public override bool Pick(Rectangle rect)
        {
            // Any overlap counts, so a selection rectangle only has to touch the control.
            return Bounds.IntersectsWith(rect);
        }

        public override BaseControlPropertyData GetPropertyData()
        {
            if (Mandatory)
                return new MandatoryLayoutCheckBoxPropertyData(this);
            else
                return new LayoutCheckBoxPropertyData(this);
        }

        public override Dratavex.IO.LayoutControlFileData GetFileData()
        {
            return new Dratavex.IO.LayoutCheckBoxFileData(UID, Name, Mandatory, Bounds, ImagePathName, CheckedImagePathName);
        }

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

        public string ImagePathName
        {
            get
            {
                return imagePathName;
            }
            set
            {
                // validate path
                if (!value.Contains(Application.StartupPath)) // copy file to root folder
                {
                    DialogResult dr = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?",
                        "Image path invalid",
                        MessageBoxButtons.YesNo);

                    // Yes copies the file into the Textures folder under the startup path and
                    // carries on with the copy's path; No returns with path and image unchanged.
                    if (dr == DialogResult.Yes)
                    {
                        // create the final path
                        string newPath = Dratavex.Utils.FileName.GetFreeFilePath(Path.Combine(Application.StartupPath, "Textures", Path.GetFileName(value)));

                        // copy the file
                        File.Copy(value, newPath);

                        // assign final path
                        value = newPath;
                    }
                    else
                        return;
                }

                // ConvertDDSToBitmap returns null when loading fails; the assignments below are
                // then skipped, so the previous path and image stay in place.
                Image tmp = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);
                if (tmp == null) // file not found
                {
                    MessageBox.Show("Failed to load image at " + value, "Invalid image file specified");
                    return;
                }
                imagePathName = value;
                image = tmp;
                // The control takes the image's pixel size, e.g. a 32x32 DDS makes it 32x32,
                // replacing any earlier resize.
                Size = Image.Size;

                if (OnImageChanged != null)
                    OnImageChanged(); // if no registered listeners a NullReferenceException is thrown
            }
        }

        public string CheckedImagePathName
        {
            get
            {
                return checkedImagePathName;
            }
            set
            {
                // Stored as given, without the path check or loading that ImagePathName applies.
                checkedImagePathName = value;
            }
        }
    }
}
