using System;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    /// <summary>
    /// Stores animability file header data.
    /// </summary>
    public class AnimFileHeader
    {
        private string version;
        /// <summary>
        /// This is a count of bones, unlike RootBone, which holds a single bone ID.
        /// </summary>
        private uint boneCount;
        private uint rootBone;
        /// <summary>
        /// A value of zero means the header describes no key frames.
        /// </summary>
        private uint keyFrameCount;
        /// <summary>
        /// This counts characters, not names. Three bones named "a", "bc" and "def" would give 6.
        /// </summary>
        private uint totalBoneNameLength;
        /// <summary>
        /// Bit 0 (mask 0x00000001) marks the animation as looping. Other bits are not read by
        /// anything here.
        /// </summary>
        private uint flags;

        /// <summary>
        /// Reads the header: a 16 character version tag, then boneCount, rootBone, keyFrameCount,
        /// totalBoneNameLength and flags as UInt32 values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnimFileHeader(System.IO.BinaryReader binaryReader)
        {
            version = new string(binaryReader.ReadChars(16)).TrimEnd('\0');
            boneCount = binaryReader.ReadUInt32();
            rootBone = binaryReader.ReadUInt32();
            keyFrameCount = binaryReader.ReadUInt32();
            totalBoneNameLength = binaryReader.ReadUInt32();
            flags = binaryReader.ReadUInt32();
        }

        /// <summary>
        /// For future expansion.
        /// </summary>
        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return version; }
        }

        /// <summary>
        /// Gets the number of bones this animation instance works on.
        /// </summary>
        public uint BoneCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return boneCount; }
        }

        /// <summary>
        /// Gets the ID of the root bone that this animation uses.
        /// </summary>
        public uint RootBone
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return rootBone; }
        }

        /// <summary>
        /// Gets the number of key frames this animation contains.
        /// </summary>
        public uint KeyFrameCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return keyFrameCount; }
        }

        /// <summary>
        /// Gets the total number of characters that make up all the bone names.
        /// </summary>
        public uint TotalBoneNameLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return totalBoneNameLength; }
        }

        /// <summary>
        /// Gets whether the looping flag is set.
        /// </summary>
        public bool IsLooping
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (flags & 0x00000001) == 0x00000001; }
        }
    }
}
