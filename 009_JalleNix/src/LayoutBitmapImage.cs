using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
	/// <summary>
	/// Layout control that shows a bitmap image
	/// </summary>
	internal class LayoutBitmapImage : LayoutControl
	{
		/// <summary>
		/// Create a LayoutItem
		/// </summary>
		/// <param name="uid">The unique ID</param>
		/// <param name="name">The name</param>
		/// <param name="mandatory">Is mandatory</param>
        public LayoutBitmapImage(Guid uid, string name, bool mandatory) : base(uid, name, mandatory)
		{
		}

		/// <summary>
		/// Dispose function
		/// </summary>
		public override void Dispose()
		{
			// Image can be null when no path is set or loading failed.
			if (image != null)
			{
				image.Dispose();
			}
		}

		/// <summary>
		/// Draw the item
		/// </summary>
		/// <param name="graphics">The Graphics object to draw on</param>
		public override void Draw(Graphics graphics)
		{
            if (Image != null)
            {
				// The image is tiled across the control's bounds, so a control larger than the
				// image repeats it.
				GraphicsHelper.DrawImageTiled(graphics, Image, X, Y, Width, Height);
            }
            else
            {
                // Placeholder box drawn when no image is loaded, so the control stays visible and
                // pickable.
                graphics.FillRectangle(Brushes.White, X, Y, Width, Height);
                graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
            }
		}

		/// <summary>
		/// Check if the item was picked (by a point)
		/// </summary>
		/// <param name="pos">Location that was picked</param>
		/// <returns>True if the item was picked</returns>
		public override bool Pick(Point pos)
		{
			// Picks point by bounds
			return Bounds.Contains(pos);
		}

		/// <summary>
		/// Check if the item was picked (by a rectangle)
		/// </summary>
		/// <param name="rect">Location that was picked</param>
		/// <returns>True if the item was picked</returns>
		public override bool Pick(Rectangle rect)
		{
			// Picks a rectangle by bounds
			return Bounds.IntersectsWith(rect);
		}

		/// <summary>
		/// Gets the property data for this item
		/// </summary>
		/// <returns>The property data</returns>
		public override BaseControlPropertyData GetPropertyData()
		{
			if (Mandatory)
			{
				return new MandatoryLayoutBitmapImagePropertyData(this);
			}
			else
			{
				return new LayoutBitmapImagePropertyData(this);
			}
		}

		/// <summary>
		/// Gets the file data for this item
		/// </summary>
		/// <returns>The file data</returns>
		public override LayoutControlFileData GetFileData()
		{
			// Only the path is saved, not the image; the image is reloaded from the path.
			return new LayoutBitmapImageFileData(UID, Name, Mandatory, Bounds, ImagePathName);
		}

		/// <summary>
		/// Invoked when the image changes
		/// </summary>
		public event ImageChanged OnImageChanged;

		/// <summary>
		/// A delegate that represents a function indicating the image has changed
		/// </summary>
		public delegate void ImageChanged();

		/// <summary>
		/// The image to examine
		/// </summary>
		public Image Image
		{
			get
			{
				return image;
			}
			set
			{
				// Setting Image directly does not update ImagePathName, resize the control or
				// raise OnImageChanged.
				image = value;
			}
		}

		/// <summary>
		/// The path for the image
		/// </summary>
		public string ImagePathName
		{
			get
			{
				return imagePathName;
			}
			set
			{
				if (value != "")
				{
					// A substring test, so any path containing the startup folder text is accepted
					// as it is.
					if (value.Contains(Application.StartupPath))
					{
						// Already below the root folder, use as is
					}
					else
					{
						DialogResult result = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);
						if (result == DialogResult.Yes)
						{
							// The copy goes into the Textures folder under the startup folder,
							// with GetFreeFilePath choosing a name that does not clash with an
							// existing file.
							string destinationFile = FileName.GetFreeFilePath(System.IO.Path.Combine(Application.StartupPath, "Textures", System.IO.Path.GetFileName(value)));
							System.IO.File.Copy(value, destinationFile);
							value = destinationFile;
						}
						else
						{
							// No copy, doesn't load
							return;
						}
					}
				}
				else
				{
					// An empty path clears the image
					imagePathName = value;
					// The old image is dropped without being disposed, and OnImageChanged is not
					// raised.
					image = null;
					return;
				}

				// The path and image change only once the load succeeds; a failed load keeps the
				// previous image and path.
				Image tentativeImage = null;
				try
				{
					// Image.FromFile reports an unsupported file format as OutOfMemoryException.
					tentativeImage = Image.FromFile(value);
				}
				catch (OutOfMemoryException)
				{
					// Not a valid image, reported below
				}
				catch (System.IO.IOException)
				{
					// Missing or unreadable file, reported below
				}
				if (tentativeImage != null)
				{
					// Path and image are set together so the saved path always matches what is
					// shown.
					imagePathName = value;
					image = tentativeImage;

					// We adjust our size along with the new image.
					Size = image.Size;

					// Invoke the callback
					if (OnImageChanged != null)
					{
						// Raised only after the size has changed, so handlers see the new bounds.
						OnImageChanged();
					}
				}
				else
				{
					// On failure the copied file, if any, stays in Textures.
					MessageBox.Show(String.Format("Failed to load image at {0}", value), "Invalid image file specified");
				}
			}
		}


		/// <summary>
		/// The image path name
		/// </summary>
		private string imagePathName = "";

		/// <summary>
		/// The image of this item
		/// </summary>
		private Image image;
	}
}
