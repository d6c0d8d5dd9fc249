using System;
using System.Globalization;
using System.IO;

namespace Dratavex.Maths
{
    /// <summary>
    /// A mutable three component vector; the text form is "x y z".
    /// </summary>
    [Serializable]
    public class Vector3 : ICloneable
    {
        private float x;
        private float y;
        private float z;

        public Vector3()
        {
        }

        public Vector3(float value)
            : this(value, value, value)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Reads three floats in X, Y, Z order.
        /// </summary>
        public Vector3(BinaryReader reader)
            : this(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle())
        {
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

        public float Z
        {
            get { return z; }
            set { z = value; }
        }

        public static float Dot(Vector3 lhs, Vector3 rhs)
        {
            return (lhs.x * rhs.x) + (lhs.y * rhs.y) + (lhs.z * rhs.z);
        }

        public static Vector3 operator +(Vector3 lhs, Vector3 rhs)
        {
            return new Vector3(lhs.x + rhs.x, lhs.y + rhs.y, lhs.z + rhs.z);
        }

        public static Vector3 operator -(Vector3 lhs, Vector3 rhs)
        {
            return new Vector3(lhs.x - rhs.x, lhs.y - rhs.y, lhs.z - rhs.z);
        }

        public static Vector3 operator *(Vector3 lhs, float scale)
        {
            return new Vector3(lhs.x * scale, lhs.y * scale, lhs.z * scale);
        }

        /// <summary>
        /// Rotates this vector in place about the X axis by an angle in radians (Y towards Z), as
        /// Matrix4.BuildZXYRotation's X rotation does.
        /// </summary>
        public void RotateX(float angle)
        {
            float s = (float)Math.Sin(angle), c = (float)Math.Cos(angle);
            float newY = (y * c) - (z * s);
            z = (y * s) + (z * c);
            y = newY;
        }

        /// <summary>
        /// Rotates this vector in place about the Y axis by an angle in radians (Z towards X).
        /// </summary>
        public void RotateY(float angle)
        {
            float s = (float)Math.Sin(angle), c = (float)Math.Cos(angle);
            float newX = (x * c) + (z * s);
            z = (z * c) - (x * s);
            x = newX;
        }

        /// <summary>
        /// Rotates this vector in place about the Z axis by an angle in radians (X towards Y).
        /// </summary>
        public void RotateZ(float angle)
        {
            float s = (float)Math.Sin(angle), c = (float)Math.Cos(angle);
            float newX = (x * c) - (y * s);
            y = (x * s) + (y * c);
            x = newX;
        }

        public object Clone()
        {
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// The vector as a script constructor call, e.g. "Vector3(1, 2, 3)".
        /// </summary>
        public string ToCScriptConstructor()
        {
            return String.Format(CultureInfo.InvariantCulture, "Vector3({0}, {1}, {2})", x, y, z);
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", x, y, z);
        }
    }
}
