using System;

namespace Dratavex.Maths
{
    /// <summary>
    /// A symmetric 3x3 matrix, keeping only the six distinct elements.
    /// </summary>
    [Serializable]
    public class Sym3x3
    {
        internal float XX, XY, XZ, YY, YZ, ZZ;
    }
}
