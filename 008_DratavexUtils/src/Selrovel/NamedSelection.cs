/*
 * Holds a selection's name and face count, fixed at construction because both setters are private.
 */
namespace Dratavex.Utils.Selrovel
{
    public class NamedSelection
    {
        public NamedSelection(string name, uint faceCount)
        {
            Name = name;
            FaceCount = faceCount;
        }

        public string Name { get; private set; }
        public uint FaceCount { get; private set; }
    }
}
