using System;

namespace Dratavex.Maths
{
    /// <summary>
    /// A 4x4 matrix stored by rows, used with row vectors (v * M): rows 1 to 3 are the
    /// transformed X, Y and Z axes and row 4 is the translation.
    /// </summary>
    [Serializable]
    public class Matrix4
    {
        private float[,] m = new float[4, 4];

        public Matrix4(float m11, float m12, float m13, float m14,
                       float m21, float m22, float m23, float m24,
                       float m31, float m32, float m33, float m34,
                       float m41, float m42, float m43, float m44)
        {
            m[0, 0] = m11; m[0, 1] = m12; m[0, 2] = m13; m[0, 3] = m14;
            m[1, 0] = m21; m[1, 1] = m22; m[1, 2] = m23; m[1, 3] = m24;
            m[2, 0] = m31; m[2, 1] = m32; m[2, 2] = m33; m[2, 3] = m34;
            m[3, 0] = m41; m[3, 1] = m42; m[3, 2] = m43; m[3, 3] = m44;
        }

        internal float this[int row, int column]
        {
            get { return m[row, column]; }
        }

        public float M11
        {
            get { return m[0, 0]; }
        }

        public float M22
        {
            get { return m[1, 1]; }
        }

        public Vector3 Row1
        {
            get { return GetRow(0); }
        }

        public Vector3 Row2
        {
            get { return GetRow(1); }
        }

        public Vector3 Row3
        {
            get { return GetRow(2); }
        }

        private Vector3 GetRow(int row)
        {
            return new Vector3(m[row, 0], m[row, 1], m[row, 2]);
        }

        /// <summary>
        /// Rotation about Z, then X, then Y (roll, pitch, yaw) by the given angles in radians.
        /// </summary>
        public static Matrix4 BuildZXYRotation(Vector3 angles)
        {
            float sx = (float)Math.Sin(angles.X), cx = (float)Math.Cos(angles.X);
            float sy = (float)Math.Sin(angles.Y), cy = (float)Math.Cos(angles.Y);
            float sz = (float)Math.Sin(angles.Z), cz = (float)Math.Cos(angles.Z);

            // Rz * Rx * Ry with Rx = [1 0 0; 0 cx sx; 0 -sx cx], Ry = [cy 0 -sy; 0 1 0; sy 0 cy],
            // Rz = [cz sz 0; -sz cz 0; 0 0 1].
            return new Matrix4((cz * cy) + (sz * sx * sy), sz * cx, (-cz * sy) + (sz * sx * cy), 0f,
                               (-sz * cy) + (cz * sx * sy), cz * cx, (sz * sy) + (cz * sx * cy), 0f,
                               cx * sy, -sx, cx * cy, 0f,
                               0f, 0f, 0f, 1f);
        }

        /// <summary>
        /// Inverse of an affine matrix whose fourth column is (0, 0, 0, 1): the upper 3x3 part is
        /// inverted and the translation row becomes -t times that inverse.
        /// </summary>
        public static Matrix4 BuildInverse43(Matrix4 matrix)
        {
            float[,] a = matrix.m;
            float c00 = (a[1, 1] * a[2, 2]) - (a[1, 2] * a[2, 1]);
            float c01 = (a[0, 2] * a[2, 1]) - (a[0, 1] * a[2, 2]);
            float c02 = (a[0, 1] * a[1, 2]) - (a[0, 2] * a[1, 1]);
            float c10 = (a[1, 2] * a[2, 0]) - (a[1, 0] * a[2, 2]);
            float c11 = (a[0, 0] * a[2, 2]) - (a[0, 2] * a[2, 0]);
            float c12 = (a[0, 2] * a[1, 0]) - (a[0, 0] * a[1, 2]);
            float c20 = (a[1, 0] * a[2, 1]) - (a[1, 1] * a[2, 0]);
            float c21 = (a[0, 1] * a[2, 0]) - (a[0, 0] * a[2, 1]);
            float c22 = (a[0, 0] * a[1, 1]) - (a[0, 1] * a[1, 0]);
            float invDet = 1f / ((a[0, 0] * c00) + (a[0, 1] * c10) + (a[0, 2] * c20));

            float i00 = c00 * invDet, i01 = c01 * invDet, i02 = c02 * invDet;
            float i10 = c10 * invDet, i11 = c11 * invDet, i12 = c12 * invDet;
            float i20 = c20 * invDet, i21 = c21 * invDet, i22 = c22 * invDet;
            float tx = a[3, 0], ty = a[3, 1], tz = a[3, 2];

            return new Matrix4(i00, i01, i02, 0f,
                               i10, i11, i12, 0f,
                               i20, i21, i22, 0f,
                               -((tx * i00) + (ty * i10) + (tz * i20)),
                               -((tx * i01) + (ty * i11) + (tz * i21)),
                               -((tx * i02) + (ty * i12) + (tz * i22)), 1f);
        }
    }
}
