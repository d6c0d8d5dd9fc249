using System;
using System.Collections.Generic;

namespace Dratavex.Maths
{
    /// <summary>
    /// Finds the axis along which a set of points spreads the most.
    /// </summary>
    public static class PrincipleComponentAxis
    {
        private const int PowerIterationCount = 8;

        /// <summary>
        /// Covariance of the points about their weighted centroid.
        /// </summary>
        public static Sym3x3 ComputeWeightedCovariance(List<Vector3> points, List<float> weights)
        {
            float total = 0f;
            Vector3 centroid = new Vector3(0f);
            for (int i = 0; i < points.Count; i++)
            {
                total += weights[i];
                centroid = centroid + (points[i] * weights[i]);
            }
            centroid = centroid * (1f / total);

            Sym3x3 covariance = new Sym3x3();
            for (int i = 0; i < points.Count; i++)
            {
                Vector3 a = points[i] - centroid;
                Vector3 b = a * weights[i];

                covariance.XX += a.X * b.X;
                covariance.XY += a.X * b.Y;
                covariance.XZ += a.X * b.Z;
                covariance.YY += a.Y * b.Y;
                covariance.YZ += a.Y * b.Z;
                covariance.ZZ += a.Z * b.Z;
            }
            return covariance;
        }

        /// <summary>
        /// The eigenvector of the largest eigenvalue, by power iteration from (1, 1, 1); each step
        /// is scaled so that its largest component has magnitude 1.
        /// </summary>
        public static Vector3 ComputePrincipleComponent(ref Sym3x3 matrix)
        {
            Vector3 v = new Vector3(1f);
            for (int i = 0; i < PowerIterationCount; i++)
            {
                Vector3 w = new Vector3((matrix.XX * v.X) + (matrix.XY * v.Y) + (matrix.XZ * v.Z),
                                        (matrix.XY * v.X) + (matrix.YY * v.Y) + (matrix.YZ * v.Z),
                                        (matrix.XZ * v.X) + (matrix.YZ * v.Y) + (matrix.ZZ * v.Z));
                float a = Math.Max(Math.Abs(w.X), Math.Max(Math.Abs(w.Y), Math.Abs(w.Z)));
                v = w * (1f / a);
            }
            return v;
        }
    }
}
