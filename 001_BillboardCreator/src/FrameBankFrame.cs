using System;
using System.Drawing;
using System.Linq;

namespace BillboardCreator
{
    internal class FrameBankFrame : FramesViewControl.IFrameItem, IDisposable
    {
        private Image image;
        private Pen highlightPen;

        #region Constructors

        /// <summary>
        /// Constructs a FrameBank frame from a given ID and file path.
        /// </summary>
        /// <param name="id">ID of the added frame.</param>
        /// <param name="imagePath">File path to the image file.</param>
        /// <param name="image">Image to use if not loading from a file.</param>
        public FrameBankFrame(Guid id, string imagePath, Image image)
        {
            ID = id;
            ImagePath = imagePath;
            this.image = image;
            // Each frame owns its own 3-pixel blue pen for the highlight.
            highlightPen = new Pen(Color.Blue, 3.0f);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Draws the given frame image in a specified Graphics object.
        /// </summary>
        /// <param name="gfx">Graphics to draw to.</param>
        /// <param name="x">X coordinate to draw image.</param>
        /// <param name="y">Y coordinate to draw image.</param>
        /// <param name="width">Width of box to draw the image.</param>
        /// <param name="height">Height of box to draw the image.</param>
        /// <param name="selected">If true, the image is drawn highlighted.</param>
        public void Draw(Graphics gfx, int x, int y, int width, int height, bool selected)
        {
            // The image is stretched to fill the box, so the aspect ratio is not kept.
            gfx.DrawImage(image, x, y, width, height);
            gfx.DrawRectangle(Pens.Black, x, y, width, height);
            // The highlight is drawn after the black border, so it covers that border.
            if (selected)
            {
                gfx.DrawRectangle(highlightPen, x, y, width, height);
            }
        }

        /// <summary>
        /// Disposes the image used for this Frame Bank frame.
        /// </summary>
        public void Dispose()
        {
            // The image can be null because the constructor takes it as passed.
            if (image != null)
            {
                image.Dispose();
            }
        }

        #endregion Methods

        #region Properties

        public Guid ID { get; private set; }

        public string ImagePath { get; private set; }

        #endregion Properties
    }
}
