/*
 * Defines a layout control that shows an image loaded from a file path, drawn stretched or tiled
 * across its bounds, or as a white outlined box when no image is loaded. Setting ImagePathName
 * drives loading: it requires the path to contain the application's startup folder, offering to
 * copy the file into Textures if not. It then converts the file, resizes the control to the image
 * and raises OnImageChanged.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
	class LayoutImage : LayoutControl
	{
		public delegate void ImageChanged();
		public event ImageChanged OnImageChanged;

		public LayoutImage(Guid uid, string name, bool mandatory)
			: base(uid, name, mandatory)
		{
			// An empty path is the "no image" state that saving, loading and cloning keep.
			imagePathName = "";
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
			if (Image == null)
			{
				//Draw the outline of this control
				graphics.FillRectangle(Brushes.White, X, Y, Width, Height);
				graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
			}
			else
			{
				if (stretchToFit == true)
				{
					// Stretching scales the image to fill Width by Height; loading sets Size to
					// the image's own size, so a freshly loaded image first appears unscaled.
					graphics.DrawImage(Image, X, Y, Width, Height);
				}
				else
				{
					Dratavex.Utils.GraphicsHelper.DrawImageTiled(graphics, Image, X, Y, Width, Height);
				}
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
			if (Mandatory == true)
			{
				return new MandatoryLayoutImagePropertyData(this);
			}
			else
			{
				return new LayoutImagePropertyData(this);
			}
		}

		public override LayoutControlFileData GetFileData()
		{
			return new LayoutImageFileData(UID, Name, Mandatory, Bounds, ImagePathName, StretchToFit);
		}

		private Image image;
		
		/// <summary>
		/// The Image that will be drawn onto the layout. Null if no image has been assigned.
		/// </summary>
		public Image Image
		{
			get
			{
				return image;
			}
			// Assigning here bypasses ImagePathName, so the path, Size and OnImageChanged are not
			// updated.
			set
			{
				image = value;
			}
		}

		private string imagePathName;
		/// <summary>
		/// The relative path name of the file.
		/// </summary>
		public string ImagePathName
		{
			get
			{
				return imagePathName;
			}
			set
			{
				// An empty path clears the image without raising OnImageChanged or changing Size.
				if (value == "")
				{
					imagePathName = value;
					image = null;
					return;
				}

				// This is a substring test, so the path passes if it contains StartupPath
				// anywhere; declining the copy leaves the previous path and image unchanged.
				if (!value.Contains(System.Windows.Forms.Application.StartupPath))
				{
					System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Image path must be below root folder. Would you like to copy it there?", "Image path invalid", System.Windows.Forms.MessageBoxButtons.YesNo);
					if (result != System.Windows.Forms.DialogResult.Yes)
					{
						return;
					}

					string fileName = Path.GetFileName(value);
					// The copy goes to a path that FileName.GetFreeFilePath derives from
					// StartupPath\Textures\fileName, and value is redirected to that copy before
					// loading.
					string freeFilePath = FileName.GetFreeFilePath(Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", fileName));
					File.Copy(value, freeFilePath);
					value = freeFilePath;
				}

				Image newImage = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);
				// On a failed load the previous path and image are kept, while a file copied above
				// stays in Textures.
				if (newImage == null)
				{
					System.Windows.Forms.MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
					return;
				}

				imagePathName = value;
				image = newImage;
				// The control takes the image's pixel size.
				Size = image.Size;

				if (OnImageChanged != null)
				{
					OnImageChanged();
				}
			}
		}

		private bool stretchToFit;
		public bool StretchToFit
		{
			get
			{
				return stretchToFit;
			}
			set
			{
				stretchToFit = value;
			}
		}
	}
}
