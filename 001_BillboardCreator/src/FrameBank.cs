using System;
using System.Collections.Generic;
using System.Linq;

namespace BillboardCreator
{
    internal class FrameBank : ICloneable, IDisposable
    {
        private Dictionary<Guid, FrameBankFrame> frames;

        /// <summary>
        /// Constructs an empty FrameBank.
        /// </summary>
        public FrameBank()
        {
            frames = new Dictionary<Guid, FrameBankFrame>();
        }

        /// <summary>
        /// Adds a frame to the frame bank. Note that this ignores the padding needed and assumes all frames are the same size.
        /// </summary>
        /// <param name="imagePath">File path to the image file.</param>
        public FrameBankFrame AddFrame(string imagePath)
        {
            // A fresh ID is made on every call, so adding the same path twice gives two separate
            // entries.
            Guid newID = Guid.NewGuid();
            System.Drawing.Image bitmap = null;
            // The path is lowercased before the extension check, so ".DDS" also takes the DDS
            // converter.
            if(System.IO.Path.GetExtension(imagePath.ToLower()) == ".dds")
            {
                bitmap = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(imagePath);
            }
            else
                bitmap = System.Drawing.Image.FromFile(imagePath);
            FrameBankFrame fbf = new FrameBankFrame(newID, imagePath, bitmap);
            AddFrame(fbf);
            return fbf;
        }

        /// <summary>
        /// Adds a given frame to the frame bank.
        /// </summary>
        private void AddFrame(FrameBankFrame frame)
        {
            // Dictionary.Add throws on a duplicate ID.
            frames.Add(frame.ID, frame);
        }

        /// <summary>
        /// Removes a frame from the frame bank.
        /// </summary>
        /// <param name="id">ID of the frame to remove.</param>
        public void RemoveFrame(Guid id)
        {
            // An unknown ID is ignored. The removed frame's image is not disposed here.
            frames.Remove(id);
        }

        /// <summary>
        /// Removes any and all frames from the frame bank.
        /// </summary>
        public void Clear()
        {
            // Images are disposed before the references are dropped; after this, the bank is empty
            // but still usable.
            Dispose();
            frames.Clear();
        }

        #region ICloneable Members

        public object Clone()
        {
            FrameBank newBank = new FrameBank();
            foreach (var frame in frames)
            {
                // The same FrameBankFrame instances go into the new bank, so both banks share the
                // images, and disposing either bank disposes them for both.
                newBank.AddFrame(frame.Value);
            }
            return newBank;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            foreach (var frame in frames)
            {
                frame.Value.Dispose();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The raw frames comprising this frame bank.
        /// </summary>
        public Dictionary<Guid, FrameBankFrame> Frames { get { return frames; } }

        public FrameBankFrame this[Guid id]
        {
            // Throws KeyNotFoundException for an ID that is not in the bank.
            get { return frames[id]; }
        }

        #endregion
    }
}
