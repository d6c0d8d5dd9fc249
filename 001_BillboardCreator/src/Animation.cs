using Dratavex.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BillboardCreator
{
    internal partial class Animation : ICloneable
    {
        #region Constructors

        /// <summary>
        /// Constructs an empty animation with the given name.
        /// </summary>
        /// <param name="name">Name of the animation.</param>
        public Animation(string name)
        {
            Name = name;
            Frames = new List<AnimationFrame>();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Adds a frame to the animation with the specific Frame ID and at the specified end time. This frame plays past the
        /// end time of the previous frame.
        /// </summary>
        /// <param name="id">Frame ID in the FrameBank.</param>
        /// <param name="time">Time the frame lasts.</param>
        /// <returns>Index of the added Frame</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int AddFrame(Guid id, float time)
        {
            // Appends to the end, so the new index is always Count - 1 right after the add. Time
            // is stored as passed and is not added to the previous frame's time.
            Frames.Add(new AnimationFrame(id, time));
            return Frames.Count - 1;
        }

        /// <summary>
        /// Removes a Frame from this Animation.
        /// </summary>
        /// <param name="index">Index of the Frame to remove.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void RemoveFrame(int index)
        {
            // Later frames shift down by one. An out-of-range index throws from List.RemoveAt.
            Frames.RemoveAt(index);
        }

        /// <summary>
        /// Updates the end time of the specified Frame.
        /// </summary>
        /// <param name="index">Index of the Frame to update.</param>
        /// <param name="newLength">New end length.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateFrameLength(int index, float newLength)
        {
            // Changes only this frame's Length. Frame order and the other frames are untouched.
            Frames[index].Length = newLength;
        }

        /// <summary>
        /// Exchanges the position of two frames.
        /// </summary>
        /// <param name="frameIndex1">Index of a frame.</param>
        /// <param name="frameIndex2">Index of another frame.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SwapFrames(int frameIndex1, int frameIndex2)
        {
            // Both indexes are checked before any write, so a rejected call leaves the order
            // unchanged. Equal indexes leave the list as it was.
            if (frameIndex1 < 0 || frameIndex1 >= Frames.Count)
                throw new ArgumentException("frameIndex1 must be a valid frame index");
            if (frameIndex2 < 0 || frameIndex2 >= Frames.Count)
                throw new ArgumentException("frameIndex2 must be a valid frame index");
            AnimationFrame hold = Frames[frameIndex1];
            Frames[frameIndex1] = Frames[frameIndex2];
            Frames[frameIndex2] = hold;
        }

        /// <summary>
        /// Moves the specified frame to the front of the animation(end time does not change)
        /// </summary>
        /// <param name="index">Frame index to move.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void MoveToFront(int index)
        {
            if (index < 0 || index >= Frames.Count)
                throw new ArgumentException("index must be a valid frame index");
            // The insert comes first, which pushes the original entry to index + 1; that stale
            // copy is then removed. For [A,B,C] and index 2: [C,A,B,C], then [C,A,B].
            Frames.Insert(0, Frames[index]);
            Frames.RemoveAt(index + 1);
        }

        /// <summary>
        /// Moves the specified frame to the back of the animation(end time does not change).
        /// </summary>
        /// <param name="index">Frame index to move.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void MoveToBack(int index)
        {
            if (index < 0 || index >= Frames.Count)
                throw new ArgumentException("index must be a valid frame index");
            // Adding at the end does not shift earlier items, so the original is still at index
            // when it is removed. For [A,B,C] and index 0: [A,B,C,A], then [B,C,A].
            Frames.Add(Frames[index]);
            Frames.RemoveAt(index);
        }

        #endregion Methods

        #region ICloneable Members

        /// <summary>
        /// Clones this animation. The FrameBank IDs remain untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public object Clone()
        {
            // New AnimationFrame objects are built, so retiming the clone does not affect this
            // animation. Frame IDs are copied as values and still point at the same FrameBank
            // entries.
            Animation newAnim = new Animation(Name);
            foreach (var frame in Frames)
            {
                newAnim.AddFrame(frame.FrameID, frame.Length);
            }
            return newAnim;
        }

        #endregion ICloneable Members

        #region Properties

        /// <summary>
        /// Name of this animation.
        /// </summary>
        public string Name { [MethodImpl(MethodImplOptions.AggressiveInlining)]get { return _name; } [MethodImpl(MethodImplOptions.AggressiveInlining)]set { _name = value; } }

        /// <summary>
        /// Frames that comprise this animation.
        /// </summary>
        public List<AnimationFrame> Frames { [MethodImpl(MethodImplOptions.AggressiveInlining)]get { return _frames; } [MethodImpl(MethodImplOptions.AggressiveInlining)]private set { _frames = value; } }

        /// <summary>
        /// Gets a frame in the animation by index.
        /// </summary>
        /// <param name="index">Index of the frame</param>
        /// <returns>The frame at the specified index.</returns>
        public AnimationFrame this[int index]
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]get { return Frames[index]; }
        }

        #endregion Properties

        #region Internal Variables

        private string _name;
        private List<AnimationFrame> _frames;

        #endregion Internal Variables

        #region Internal Classes

        internal partial class AnimationFrame
        {
            /// <summary>
            /// Key into FrameBank; the image itself is not held here.
            /// </summary>
            public Guid FrameID;
            private float _length;

            /// <summary>
            /// Constructs a frame showing the given FrameBank frame for the given time.
            /// </summary>
            /// <param name="id">Frame ID in the FrameBank.</param>
            /// <param name="length">Time the frame lasts.</param>
            public AnimationFrame(Guid id, float length)
            {
                FrameID = id;
                Length = length;
            }

            /// <summary>
            /// Sets the initial field values: no frame and no length.
            /// </summary>
            private void SetDefaults()
            {
                FrameID = Guid.Empty;
                _length = 0f;
            }

            /// <summary>
            /// End time of this frame.
            /// </summary>
            public float Length { [MethodImpl(MethodImplOptions.AggressiveInlining)]get { return _length; } [MethodImpl(MethodImplOptions.AggressiveInlining)]set { _length = value; } }
        }

        #endregion Internal Classes
    }
}
