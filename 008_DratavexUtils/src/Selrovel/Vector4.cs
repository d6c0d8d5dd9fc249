/*
 * Holds four settable float components in a value type.
 */
namespace Dratavex.Utils.Selrovel
{
    public struct Vector4
    {
        /// <summary>
        /// Calling this() zeroes the struct first so that its auto-properties can be assigned.
        /// </summary>
        public Vector4(float x, float y, float z, float w) : this()
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float W { get; set; }

    }
}
