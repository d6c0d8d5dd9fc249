/*
 * Holds the values read for one LOD of a model file and turns a LOD's resolution value into a
 * readable name. The constructor stores its arguments as given, and every property has a private
 * setter, so a P3DLOD keeps its values after creation.
 */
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

        /// <summary>
        /// Special LODs are told apart by their resolution value; any other value is a visual LOD
        /// and is named by the resolution itself.
        /// </summary>
        public static string GetNameFromFloat(float type) {
            // The cases compare floats exactly, so only the precise constants match. For example,
            // 1.0e15f gives Memory, while 0.5f falls to the default and becomes "0.5", written
            // with a dot in every culture.
            switch (type) {
                case 1.0e3f: return "View Gunner";
                case 1.1e3f: return "View Pilot";
                case 1.2e3f: return "View Cargo";
                case 1.0e13f: return "Geometry";
                case 1.0e15f: return "Memory";
                case 2.0e15f: return "LandContact";
                case 3.0e15f: return "Roadway";
                case 4.0e15f: return "Paths";
                case 5.0e15f: return "HitPoints";
                case 6.0e15f: return "ViewGeometry";
                case 7.0e15f: return "FireGeometry";
                default: return type.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
