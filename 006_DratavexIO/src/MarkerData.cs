/*
 * Stores a named marker's translation, rotation angles and scale, and saves and loads them with a
 * version number under fixed keys.
 */
using System;
using System.Runtime.Serialization;
using Dratavex.Maths;

namespace Dratavex.IO
{
    /// <summary>
    /// Summary description for MarkerData.
    /// </summary>
    [Serializable]
    public class MarkerData : ISerializable
    {
        private Position translation;
        private Vector3 rotationAngles;
        private Vector3 scale;
        private String name;

        /// <summary>
        /// Only the name is set; translation, rotation angles and scale keep their default values
        /// until assigned.
        /// </summary>
        public MarkerData(String name)
        {
            Name = name;
        }

        private static int currentVersion = 1;

        /// <summary>
        /// Every key written here must match one read by the private constructor, which restores
        /// all four fields.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);

            info.AddValue("translation", translation);
            info.AddValue("rotationAngles", rotationAngles);
            info.AddValue("scale", scale);
            info.AddValue("name", name);
        }

        /// <summary>
        /// Called by the formatter on load instead of the public constructor, so the name field is
        /// set straight from the stored string.
        /// </summary>
        private MarkerData(SerializationInfo info, StreamingContext context)
        {
            translation = (Position)info.GetValue("translation", typeof(Position));
            rotationAngles = (Vector3)info.GetValue("rotationAngles", typeof(Vector3));
            scale = (Vector3)info.GetValue("scale", typeof(Vector3));
            name = info.GetString("name");
        }

        public Position Translation
        {
            get { return translation; }
            set { translation = value; }
        }

        public Vector3 RotationAngles
        {
            get { return rotationAngles; }
            set { rotationAngles = value; }
        }

        public Vector3 Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }


    }
}
