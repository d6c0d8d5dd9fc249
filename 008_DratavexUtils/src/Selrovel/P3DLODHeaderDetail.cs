/*
 * Holds five values passed to the constructor: a face count, three unsigned values named colour,
 * special and orHints, and a subskeleton flag. Every setter is private and only the constructor
 * calls them, so an instance does not change after construction.
 */
namespace Dratavex.Utils.Selrovel
{
    using System.Runtime.CompilerServices;

    public class P3DLODHeaderDetail
    {
        private uint numFaces;
        private uint colour;
        private uint special;
        private uint orHints;
        private bool hasSubskeleton;

        /// <summary>
        /// Each argument is stored through its private property setter with no validation or range
        /// check, so any uint is accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public P3DLODHeaderDetail(uint numFaces, uint colour, uint special, uint orHints, bool hasSubskeleton)
        {
            this.NumFaces = numFaces;
            this.Colour = colour;
            this.Special = special;
            this.OrHints = orHints;
            this.HasSubskeleton = hasSubskeleton;
        }

        public uint NumFaces
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return numFaces; }

            // Private, so NumFaces and the other four properties are read-only to callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { numFaces = value; }
        }

        public uint Colour
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return colour; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { colour = value; }
        }

        public uint Special
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return special; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { special = value; }
        }

        public uint OrHints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return orHints; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { orHints = value; }
        }

        public bool HasSubskeleton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return hasSubskeleton; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { hasSubskeleton = value; }
        }
    }
}
