/*
 * A mutable vector of three floats whose X, Y and Z properties read and write private fields
 * directly.
 */
using System.Runtime.CompilerServices;

namespace Dratavex.Utils.Selrovel
{
    public struct Vector3
    {
        private float x, y, z;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3(float x, float y, float z)
        {
            // Assigning a default value first zeroes every field; C# definite-assignment rules for
            // structs would otherwise reject the property setter calls below before all fields are
            // set.
            this = new Vector3();
            X = x;
            Y = y;
            Z = z;
        }

        public float X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return x; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { x = value; }
        }

        public float Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return y; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { y = value; }
        }

        public float Z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return z; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { z = value; }
        }
    }
}
