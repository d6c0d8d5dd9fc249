namespace JalleNix
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Dratavex.IO;

    /// <summary>
    /// Slot of a label interaction that label items can be dropped on; drawn from its background
    /// texture, or as a white box when it has none.
    /// </summary>
    class LayoutLabelSlot : LayoutControl
    {
        public delegate void ImageChanged();
        public event ImageChanged OnImageChanged;

        Image image = null;
        string imagePathName = "";

        public LayoutLabelSlot(Guid uid, string name, bool mandatory)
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
            if (image != null)
                graphics.DrawImage(image, X, Y, Width, Height);
            else
            {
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
            return Bounds.IntersectsWith(rect);
        }

        public override BaseControlPropertyData GetPropertyData()
        {
            return new LayoutLabelSlotPropertyData(this);
        }

        public override LayoutControlFileData GetFileData()
        {
            return new LayoutLabelSlotFileData(UID, Name, Mandatory, Bounds, ImagePathName);
        }

        /// <summary>
        /// Same rules as the label item's image: an empty path clears the image, a path outside
        /// the root folder is copied into Textures first, and a successful load sizes the slot to
        /// the image.
        /// </summary>
        public string ImagePathName
        {
            get
            {
                return imagePathName;
            }
            set
            {
                if (value == "")
                {
                    imagePathName = value;
                    image = null;
                    return;
                }

                if (!value.Contains(Application.StartupPath))
                {
                    DialogResult dr = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?",
                        "Image path invalid",
                        MessageBoxButtons.YesNo);

                    if (dr != DialogResult.Yes)
                        return;

                    string newPath = Dratavex.Utils.FileName.GetFreeFilePath(Path.Combine(Application.StartupPath, "Textures", Path.GetFileName(value)));
                    File.Copy(value, newPath);
                    value = newPath;
                }

                Image tmp = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);
                if (tmp == null)
                {
                    MessageBox.Show("Failed to load image at " + value, "Invalid image file specified");
                    return;
                }
                imagePathName = value;
                image = tmp;
                Size = image.Size;

                if (OnImageChanged != null)
                    OnImageChanged();
            }
        }
    }
}
