/*
 * Holds one camera's type, point of interest, rotation about that point, distance, translation and
 * absolute rotation, and saves them through .NET custom serialization. GetObjectData writes each
 * field under a string key along with a version number, and the private constructor reads the
 * fields back by the same keys.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Maths;

namespace Dratavex.IO
{
    /// <summary>
    /// Because the class implements ISerializable, a formatter calls GetObjectData and the private
    /// serialization constructor instead of copying fields itself.
    /// </summary>
    [Serializable]
    public class CameraData : ISerializable
    {
        public CameraData.CameraType Type
        {
            get { return type; }
            set { type = value; }
        }

        public Position PointOfInterest
        {
            get { return pointOfInterest; }
            set { pointOfInterest = value; }
        }

        public Vector3 RotationAboutInterest
        {
            get { return rotationAboutInterest; }
            set { rotationAboutInterest = value; }
        }

        public float Distance
        {
            get { return distance; }
            set { distance = value; }
        }

        public Position Translation
        {
            get { return translation; }
            set { translation = value; }
        }

        public Vector3 AbsoluteRotation
        {
            get { return absoluteRotation; }
            set { absoluteRotation = value; }
        }

        /// <summary>
        /// Implemented explicitly, so it can only be called through an ISerializable reference.
        /// Values are looked up by key, so the order of AddValue calls does not matter, but every
        /// key here must match the one the reading constructor asks for.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("type", type);

            info.AddValue("pointOfInterest", pointOfInterest);
            info.AddValue("version", currentVersion);
            info.AddValue("rotationAboutInterest", rotationAboutInterest);
            info.AddValue("distance", distance);
            info.AddValue("translation", translation);
            info.AddValue("absoluteRotation", absoluteRotation);
        }

        /// <summary>
        /// distance is not assigned here, so it keeps its default of 0f.
        /// </summary>
        public CameraData(CameraType type)
        {
            this.type = type;
            // A new camera starts at the origin, unturned, until it is placed.
            this.pointOfInterest = new Position(0f, 0f, 0f);
            this.rotationAboutInterest = new Vector3(0f, 0f, 0f);
            this.translation = new Position(0f, 0f, 0f);
            this.absoluteRotation = new Vector3(0f, 0f, 0f);
        }

        /// <summary>
        /// The formatter calls this when reading an object back; the Get calls throw
        /// SerializationException if a key is absent.
        /// </summary>
        private CameraData(SerializationInfo info, StreamingContext context)
        {
            type = (CameraType)info.GetValue("type", typeof(CameraType));
            pointOfInterest = (Position)info.GetValue("pointOfInterest", typeof(Position));
            rotationAboutInterest = (Vector3)info.GetValue("rotationAboutInterest", typeof(Vector3));
            distance = info.GetSingle("distance");
            translation = (Position)info.GetValue("translation", typeof(Position));
            absoluteRotation = (Vector3)info.GetValue("absoluteRotation", typeof(Vector3));
        }

        public enum CameraType
        {
            Tool, User
        }

        /// <summary>
        /// This value is written under "version" on every save.
        /// </summary>
        private const uint currentVersion = 1;

        private CameraType type;
        private Position pointOfInterest;
        private Vector3 rotationAboutInterest;
        private float distance;
        private Position translation;
        private Vector3 absoluteRotation;
    }
}
