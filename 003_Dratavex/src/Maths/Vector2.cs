using System;
using System.IO;

namespace Dratavex.Maths
{
    /// <summary>
    /// A two component vector, as read from model files.
    /// </summary>
    [Serializable]
    public class Vector2
    {
        private float x;
        private float y;

        /// <summary>
        /// Reads two floats in X, Y order.
        /// </summary>
        public Vector2(BinaryReader reader)
        {
            x = reader.ReadSingle();
            y = reader.ReadSingle();
        }

        public float X
        {
            get { return x; }
            set { x = value; }
        }

        public float Y
        {
            get { return y; }
            set { y = value; }
        }
    }
}
