/*
 * Base for model vertices. It stores position and texture coordinates, writes them as five floats
 * in x, y, z, u, v order, and maps a VertexFormat to its byte stride. ColouredVertex overrides
 * Write to add its colour bytes.
 */
using System;
using System.IO;

namespace Dratavex.Geometry
{
    public abstract class Vertex
    {
        protected float x;
        protected float y;
        protected float z;
        protected float u;
        protected float v;
        private const uint vertexFormatBasicStride = 32;
        private const uint vertexFormatColouredStride = 24;

        public virtual void Write(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(x);
            binaryWriter.Write(y);
            binaryWriter.Write(z);
            binaryWriter.Write(u);
            binaryWriter.Write(v);
        }
        /// <summary>
        /// Any format other than Basic or Coloured throws FormatException. ModelBuilder.Build calls
        /// this only after it has already created the output file.
        /// </summary>
        public static uint GetStride(VertexFormat vertexFormat)
        {
            switch(vertexFormat)
            {
                case VertexFormat.Basic:
                    return vertexFormatBasicStride;
                case VertexFormat.Coloured:
                    return vertexFormatColouredStride;
                default:
                    throw new FormatException("Format not supported");
            }
        }
        public void SetPosition(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        /// <summary>
        /// Each setter changes one axis through SetPosition and keeps the other two as they are.
        /// </summary>
        public float X { get { return x; } set { SetPosition(value, y, z); } }
        public float Y { get { return y; } set { SetPosition(x, value, z); } }
        public float Z { get { return z; } set { SetPosition(x, y, value); } }
    }
}
