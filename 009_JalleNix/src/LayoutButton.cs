/*
 * Layout-editor control that draws button art inside its bounds and converts itself to file data
 * and property-grid data. A new button uses the default dialog-box art if that file exists.
 * Setting ImagePathName requires the image to sit under the application folder and offers to copy
 * outside files there. It then loads the DDS, resizes the control to the image and raises
 * OnImageChanged. Pick tests points and rectangles against Bounds.
 */
using System;
using System.Drawing;
using System.IO;
using Dratavex.Utils;
using Dratavex.IO;
using System.Windows.Forms;

namespace JalleNix
{
    class LayoutButton : LayoutControl
    {
        public delegate void ImageChanged();
        /// <summary>
        /// Raised only after ImagePathName has loaded a new image and resized the control.
        /// </summary>
        public event ImageChanged OnImageChanged;

        Image image;
        string imagePathName;
        string highlightedImagePathName;
        bool stretchToFit;

        public LayoutButton(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
            // A new button shows the common dialog-box button art, which every publish ships,
            // until an image is chosen for it.
            imagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "DialogBoxes", "ButtonBackground2.dds");
            highlightedImagePathName = Path.Combine(Application.StartupPath, "Textures", "Common", "DialogBoxes", "ButtonHighlightBackground2.dds");
            // If the default file is missing, image stays null and Draw renders only the outline.
            if (File.Exists(imagePathName))
                image = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(imagePathName);
        }

        public override void Dispose()
        {
        }

        public override void Draw(Graphics graphics)
        {
			if (this.Image != null)
			{
				// Unless StretchToFit is set, drawing goes through the tiled helper; otherwise a
				// single copy is scaled to the full bounds.
				if (false == this.stretchToFit)
					Dratavex.Utils.GraphicsHelper.DrawImageTiled(graphics, this.Image, this.X, this.Y, this.Width, this.Height);
				else
					graphics.DrawImage(this.Image, this.X, this.Y, this.Width, this.Height);
			}

			// The black outline is drawn whether or not an image loaded.
			graphics.DrawRectangle(Pens.Black, this.X, this.Y, this.Width, this.Height);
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
            // Mandatory buttons get a separate property-data type for the property grid.
            if (Mandatory == false)
            {
                return new LayoutButtonPropertyData(this);
            }
            return new MandatoryLayoutButtonPropertyData(this);
        }

        #region Accessors

        public override LayoutControlFileData GetFileData()
        {
            return new LayoutButtonFileData(
                UID, Name, Mandatory, Bounds, ImagePathName, HighlightedImagePathName, StretchToFit
                );
        }

        public Image Image
        {
            get { return image; }
            set { this.image = value; }
        }

        public string ImagePathName
        {
            get { return imagePathName; }
            set
            {
                // Test to see if the path is below the root folder
				string path = Application.StartupPath; 

                // The check is a substring test, so any value that contains the startup path text
                // passes.
                if (!value.Contains(path))
                {
                    DialogResult result = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);

                    // Declining returns early and leaves the path, image and size unchanged.
                    if (result == DialogResult.Yes)
                    {
                        // The copy goes into the Textures folder under the file's own name, passed
                        // through GetFreeFilePath. The copied path then replaces value for
                        // loading.
                        string newPathname = FileName.GetFreeFilePath(Path.Combine(Application.StartupPath, "Textures", Path.GetFileName(value)));
                        File.Copy(value, newPathname);
                        value = newPathname;
                    }
                    else
                        return;
                }

                Image i = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);
                // A null result from the converter counts as a failed load: the old path and image
                // are kept and an error box is shown.
                if (i != null)
                {
                    imagePathName = value;
                    image = i;

                    // Update the controls size to match the image
                    this.Size = this.image.Size;
                    if (OnImageChanged != null)
                        OnImageChanged();
                }
                else
                    MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
            }
        }

        public string HighlightedImagePathName
        {
            get { return highlightedImagePathName; }
            set { highlightedImagePathName = value; }
        }

        public bool StretchToFit
        {
            get { return stretchToFit; }
            set { stretchToFit=value; }
        }

        #endregion
    }
}
