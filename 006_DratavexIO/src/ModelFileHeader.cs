/*
 * Plain data structs: a model file header holding a version string, element counts and section
 * offsets, and a per-draw record naming a material, primitive type and vertex and triangle counts;
 * neither struct validates its values.
 */
using System;

namespace Dratavex.IO {
    public struct ModelFileHeader
    {
        public string Version;
        public uint VertexCount;
        public uint IndexCount;
        public uint BoneCount;
        public uint RenderCommandCount;
        public uint PositionCount;
        public uint NormalCount;
        public uint TangentCount;
        public uint BitangentCount;
        public uint TexCoordCount;
        public uint ColourCount;
        public uint BoneWeightCount;
        public uint VerticesOffset;
        public uint IndicesOffset;
        public uint BonesOffset;
        public uint BoneHierachyOffset;
        public uint RenderCommandsOffset;
    }

    public struct RenderCommandData
    {
        /// <summary>
        /// TriangleList is the only defined value, so PrimType can hold no other named primitive.
        /// </summary>
        public enum PrimitiveType { TriangleList };
        public string MaterialName;
        public PrimitiveType PrimType;
        public uint NumVertices;
        public uint NumTriangles;
    }
}
