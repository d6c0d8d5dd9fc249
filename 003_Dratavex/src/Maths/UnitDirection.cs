using System;

namespace Dratavex.Maths
{
    /// <summary>
    /// A direction scaled to length 1 when it is made.
    /// </summary>
    [Serializable]
    public class UnitDirection : Direction
    {
        public UnitDirection(float x, float y, float z)
            : this(new Vector3(x, y, z))
        {
        }

        public UnitDirection(Vector3 vector)
            : base(vector * (1f / (float)Math.Sqrt(Vector3.Dot(vector, vector))))
        {
        }

        public override object Clone()
        {
            return new UnitDirection(Vector);
        }
    }
}
