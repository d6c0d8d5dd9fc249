using Dratavex.Maths;
using System.IO;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    /// <summary>
    /// One vertex read in a fixed order: position, normal, two UV sets, then four colour bytes. The
    /// order must match the file layout exactly.
    /// </summary>
    public class ModelVertex
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 UV0;
        public Vector2 UV1;
        public byte ColR;
        public byte ColG;
        public byte ColB;
        public byte ColA;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModelVertex(BinaryReader reader)
        {
            Position = new Vector3(reader);
            Normal = new Vector3(reader);
            UV0 = new Vector2(reader);
            UV1 = new Vector2(reader);

            // The colour is stored as one byte per channel in R, G, B, A order, each 0 to 255.
            ColR = reader.ReadByte();
            ColG = reader.ReadByte();
            ColB = reader.ReadByte();
            ColA = reader.ReadByte();
        }
    }
}
