/*
 * Defines a label-item layout control that draws an optional DDS image and carries ten slot GUIDs
 * that are saved with it. Setting ImagePathName either clears the image for a null or empty path,
 * or checks the path, can copy the file under the startup folder, loads it, resizes the control
 * and raises OnImageChanged. GetFileData saves the image path with the slot array; GetPropertyData
 * serves only non-mandatory items.
 */
namespace JalleNix
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Dratavex;

    class LayoutLabelItem : LayoutControl
    {
        public delegate void ImageChanged();
        public event ImageChanged OnImageChanged;

        Image image = null;
        string imagePathName = null;
        /// <summary>
        /// The ValidSlotUIDs getter returns this array itself, so callers writing into it change
        /// what GetFileData saves.
        /// </summary>
        Guid[] validSlotUIDs = null;

        public LayoutLabelItem(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
            // Ten empty slot references, one for each ValidSlot property.
            validSlotUIDs = new Guid[10];
        }

        public override void Dispose()
        {
            if (image != null)
                image.Dispose();
        }

        public override void Draw(System.Drawing.Graphics graphics)
        {
            if (Image != null)
                graphics.DrawImage(Image, X, Y, Width, Height);
            else
            {
                // Without an image the item shows as a white box with a black outline; with an
                // image no outline is drawn.
                graphics.FillRectangle(Brushes.White, X, Y, Width, Height);
                graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
            }
        }

        public override bool Pick(Point pos)
        {
            return Bounds.Contains(pos);
        }

        public override bool Pick(Rectangle rect)
        {
            // Partial overlap is enough for a rectangle pick.
            return Bounds.IntersectsWith(rect);
        }

        public override BaseControlPropertyData GetPropertyData()
        {
            // Mandatory label items have no property-data type, so asking for one throws.
            if (Mandatory)
                throw new ApplicationException("madatory property data not implemented for label item");
            else
                return new LayoutLabelItemPropertyData(this);
        }

        public override Dratavex.IO.LayoutControlFileData GetFileData()
        {
            return new Dratavex.IO.LayoutLabelItemFileData(UID, Name, Mandatory, Bounds, ImagePathName, ValidSlotUIDs);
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
                // Clearing drops the path and image without resizing the control or raising
                // OnImageChanged.
                if (string.IsNullOrEmpty(value))
                {
                    imagePathName = value;
                    image = null;
                    return;
                }

                // validate path
                if (!value.Contains(Application.StartupPath)) // copy file to root folder
                {
                    DialogResult dr = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?",
                        "Image path invalid",
                        MessageBoxButtons.YesNo);

                    // Yes copies the file into the Textures folder under the startup path, using
                    // the name GetFreeFilePath returns, and continues with that path; No leaves
                    // everything unchanged.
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

                Image tmp = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);
                // On a failed load the previous path and image are kept.
                if (tmp == null) // file not found
                {
                    MessageBox.Show("Failed to load image at " + value, "Invalid image file specified");
                    return;
                }
                imagePathName = value;
                image = tmp;
                // The control takes the image's pixel size, e.g. a 128x16 image gives a 128x16
                // control.
                Size = Image.Size;

                if (OnImageChanged != null)
                    OnImageChanged(); // if no registered listeners a NullReferenceException is thrown
            }
        }

        public Guid[] ValidSlotUIDs
        {
            get
            {
                return validSlotUIDs;
            }
            set
            {
                // Replaces the array wholesale; its length is not checked against ten.
                validSlotUIDs = value;
            }
        }
    }
}
