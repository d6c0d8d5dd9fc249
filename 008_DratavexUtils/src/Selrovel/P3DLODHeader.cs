namespace Dratavex.Utils.Selrovel
{
    /// <summary>
    /// One LOD section of a model file; all values are read-only from outside and set only inside
    /// this class.
    /// </summary>
    public class P3DLODHeader
    {
        public P3DLODHeader(float type, uint startOffset, uint endOffset)
        {
            Type = type;
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public P3DLODHeader(float type, uint startOffset, uint endOffset, uint numFaces, uint colour, uint special, uint orHints, bool hasSubskeleton)
            : this(type, startOffset, endOffset)
        {
            Detail = new P3DLODHeaderDetail(numFaces, colour, special, orHints, hasSubskeleton);
        }

        public float Type { get; private set; } //Type
        public uint StartOffset { get; private set; } //offset that this lod starts at
        public uint EndOffset { get; private set; } //offset (minus zero constant) that this lod ends at
        public bool Skip { get; private set; } //skippable lod
        public P3DLODHeaderDetail Detail { get; private set; } //LOD info

        /// <summary>
        /// Name is derived each time from the Type float, so it tracks Type exactly.
        /// </summary>
        public string LODName { get { return P3DLOD.GetNameFromFloat(Type); } }
    }
}
