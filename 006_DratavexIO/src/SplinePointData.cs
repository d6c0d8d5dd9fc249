/*
 * Stores one spline point as a position and a line-or-curve kind, and serializes both through
 * ISerializable under named entries alongside a version number; the private constructor rebuilds
 * the point from those same entries.
 */
using System;
using System.Runtime.Serialization;
using Dratavex.Maths;

namespace Dratavex.IO
{
    /// <summary>
    ///     A point on a <see cref="NodeTrajectorySpline"/>.
    /// </summary>
    [Serializable]
    public class SplinePointData : ISerializable
    {
        public Position Translation
        {
            get { return translation; }
            set { translation = value; }
        }
        
        public SplinePointType Type
        {
            get { return type; }
            set { type = value; }
        }

        public enum SplinePointType
        {
            Line,
            Curve
        };

        private static int currentVersion = 1;

        private Position translation;
        private SplinePointType type;

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The version entry goes in ahead of the fields, currently with the value 1.
            info.AddValue("version", currentVersion);

            // These key names must match the ones the deserializing constructor reads, or GetValue
            // throws a SerializationException.
            info.AddValue("translation", translation);
            info.AddValue("type", type);
        }

        public SplinePointData(SplinePointType type)
        {
            // Translation keeps its default value until it is set through the property.
            this.type = type;
        }

        /// <summary>
        /// Copies the type of another point; the caller gives the copy its own translation.
        /// </summary>
        public SplinePointData(SplinePointData other)
        {
            this.type = other.type;
        }

        /// <summary>
        /// The formatter calls this during deserialization; it reads only the two field entries.
        /// </summary>
        private SplinePointData(SerializationInfo info, StreamingContext context)
        {
            translation = (Position)info.GetValue("translation", typeof(Position));
            type = (SplinePointType)info.GetValue("type", typeof(SplinePointType));
        }
    }
}
