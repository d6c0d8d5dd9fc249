using System;

namespace Dratavex.Maths
{
    /// <summary>
    /// A point in space. Moving it by a Direction gives another Position.
    /// </summary>
    [Serializable]
    public class Position : ICloneable
    {
        private Vector3 vector;

        public Position(float x, float y, float z)
        {
            vector = new Vector3(x, y, z);
        }

        /// <summary>
        /// Copies the components, so later changes to the argument do not move this position.
        /// </summary>
        public Position(Vector3 vector)
            : this(vector.X, vector.Y, vector.Z)
        {
        }

        public Position(Position position)
            : this(position.X, position.Y, position.Z)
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

        /// <summary>
        /// Clamps each component into the range [min, max].
        /// </summary>
        public void Constrain(float min, float max)
        {
            X = Math.Min(Math.Max(X, min), max);
            Y = Math.Min(Math.Max(Y, min), max);
            Z = Math.Min(Math.Max(Z, min), max);
        }

        public static Position operator +(Position position, Direction direction)
        {
            return new Position(position.vector + direction.Vector);
        }

        public static Position operator -(Position position, Direction direction)
        {
            return new Position(position.vector - direction.Vector);
        }

        /// <summary>
        /// The Direction that moves rhs onto lhs.
        /// </summary>
        public static Direction operator -(Position lhs, Position rhs)
        {
            return new Direction(lhs.vector - rhs.vector);
        }

        public object Clone()
        {
            return new Position(this);
        }

        public string ToCScriptConstructor()
        {
            return vector.ToCScriptConstructor();
        }

        public override string ToString()
        {
            return vector.ToString();
        }
    }
}
