using System.Collections.Generic;

namespace Dratavex.Utils.Selrovel
{
    public class P3DLOD
    {
        public P3DLOD(float type, uint numFaces, uint numMaterials, IEnumerable<string> textureNames, IEnumerable<NamedSelection> namedSelections) {
            Type = type;
            NumFaces = numFaces;
            NumMaterials = numMaterials;
            TextureNames = textureNames;
            NamedSelections = namedSelections;
        }

        public float Type { get; private set; }
        public uint NumFaces { get; private set; }
        public uint NumMaterials { get; private set; }
        public IEnumerable<string> TextureNames { get; private set; }
        public IEnumerable<NamedSelection> NamedSelections { get; private set; }
    }
}
