/*
 * Decodes one mesh vertex from a binary stream: a position, a normal, up to two texture-coordinate
 * sets and an RGBA colour stored as four bytes. The two constructors differ only in whether the
 * optional parts are always read or read according to per-file counts.
 */
using Dratavex.Maths;
using System.IO;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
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

            ColR = reader.ReadByte();
            ColG = reader.ReadByte();
            ColB = reader.ReadByte();
            ColA = reader.ReadByte();
        }

        /// <summary>
        /// Reads position and normal, then only the UV sets and colour the file holds for each
        /// vertex (uvCount and colourCount); absent parts are left unset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModelVertex(BinaryReader reader, uint uvCount, uint colourCount)
        {
            Position = new Vector3(reader);
            Normal = new Vector3(reader);
            // Example: with uvCount 1 and colourCount 0, only position, normal and UV0 are read,
            // and UV1 and the four colour bytes keep their default values.
            if (uvCount > 0)
                UV0 = new Vector2(reader);
            if (uvCount > 1)
                UV1 = new Vector2(reader);

            if (colourCount > 0)
            {
                ColR = reader.ReadByte();
                ColG = reader.ReadByte();
                ColB = reader.ReadByte();
                ColA = reader.ReadByte();
            }
        }
    }
}
