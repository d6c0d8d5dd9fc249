/*
 * Wraps a Vector3 as a displacement. X, Y and Z read and write the wrapped vector. Length is the
 * Euclidean norm, Normalise passes the vector to UnitDirection, and both operators return a new
 * Direction rather than changing their operand.
 */
using System;

namespace Dratavex.Maths
{
    /// <summary>
    /// A displacement (no position): matrices rotate and scale it but do not translate it.
    /// </summary>
    [Serializable]
    public class Direction : ICloneable
    {
        private Vector3 vector;

        public Direction(float x, float y, float z)
        {
            vector = new Vector3(x, y, z);
        }

        /// <summary>
        /// Copies the three components into a new Vector3 instead of keeping the argument.
        /// </summary>
        public Direction(Vector3 vector)
            : this(vector.X, vector.Y, vector.Z)
        {
        }

        public Vector3 Vector
        {
            get { return vector; }
        }

        public float X
        {
            get { return vector.X; }
            set { vector.X = value; }
        }

        public float Y
        {
            get { return vector.Y; }
            set { vector.Y = value; }
        }

        public float Z
        {
            get { return vector.Z; }
            set { vector.Z = value; }
        }

        public float Length
        {
            // The square root of the dot product with itself: for (3, 4, 0), the dot product is 9
            // + 16 = 25 and the length is 5.
            get { return (float)Math.Sqrt(Vector3.Dot(vector, vector)); }
        }

        /// <summary>
        /// Returns a new UnitDirection built from the vector and leaves this Direction unchanged.
        /// </summary>
        public UnitDirection Normalise()
        {
            return new UnitDirection(vector);
        }

        public static Direction operator *(Direction direction, float scale)
        {
            return new Direction(direction.vector * scale);
        }

        /// <summary>
        /// Row vector times matrix, with w = 0 so the translation row is ignored.
        /// </summary>
        public static Direction operator *(Direction direction, Matrix4 matrix)
        {
            // Each result component is the dot product of (x, y, z) with one of the matrix's first
            // three columns. For example, (1, 0, 0) yields (m[0,0], m[0,1], m[0,2]), the matrix's
            // first row, and row 4 is never read.
            float x = direction.X, y = direction.Y, z = direction.Z;
            return new Direction((x * matrix[0, 0]) + (y * matrix[1, 0]) + (z * matrix[2, 0]),
                                 (x * matrix[0, 1]) + (y * matrix[1, 1]) + (z * matrix[2, 1]),
                                 (x * matrix[0, 2]) + (y * matrix[1, 2]) + (z * matrix[2, 2]));
        }

        public virtual object Clone()
        {
            // Builds a new Direction from the components, so changing the clone does not move the
            // original.
            return new Direction(vector);
        }

        public override string ToString()
        {
            return vector.ToString();
        }
    }
}
