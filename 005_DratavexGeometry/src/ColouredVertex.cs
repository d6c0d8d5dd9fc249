/*
 * Extends the base vertex with an 8-bit RGBA colour. The constructor sets the colour once,
 * together with the position and the texture coordinates.
 */
using System.IO;

namespace Dratavex.Geometry
{
    public class ColouredVertex : Vertex
    {
        protected byte red;
        protected byte green;
        protected byte blue;
        protected byte alpha;

        public ColouredVertex(float x, float y, float z, float u, float v, byte red, byte green, byte blue, byte alpha)
        {
            SetPosition(x, y, z);
            this.u = u;
            this.v = v;
            this.red = red;
            this.green = green;
            this.blue = blue;
            this.alpha = alpha;
        }
        /// <summary>
        /// Writes every field itself instead of calling the base Write. That is five 4-byte floats
        /// and then four bytes, so each vertex takes 24 bytes, the stride Vertex.GetStride returns
        /// for VertexFormat.Coloured.
        /// </summary>
        public override void Write(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(x);
            binaryWriter.Write(y);
            binaryWriter.Write(z);
            binaryWriter.Write(u);
            binaryWriter.Write(v);
            binaryWriter.Write(red);
            binaryWriter.Write(green);
            binaryWriter.Write(blue);
            binaryWriter.Write(alpha);
        }
    }
}
