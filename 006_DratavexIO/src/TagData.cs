/*
 * Holds two data classes that control their own serialization through ISerializable. Each class
 * writes a version number and its fields under string keys in GetObjectData. A private constructor
 * reads the fields back by the same keys when the formatter recreates the object, so any key that
 * is renamed or added has to change on both sides.
 */
using System;
using System.Collections.Generic;

using Dratavex.Utils;
using Dratavex.Maths;

using System.Runtime.Serialization;

namespace Dratavex.IO
{
    /// <summary>
    /// A runtime formatter needs Serializable together with ISerializable before it will call
    /// GetObjectData and the private deserialization constructor.
    /// </summary>
    [Serializable()]
    public class BranchInteractionItemData : ISerializable
    {
        string identifier;
        /// <summary>
        /// Stored under the key "textGuid" and restored in the deserialization constructor.
        /// </summary>
        Guid textGuid;

        string text;

        public string Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        public Guid TextGuid
        {
            get { return textGuid; }
            set { textGuid = value; }
        }

        public string DeprecatedNonLocalisedText
        {
            get { return text; }
        }

        /// <summary>
        /// Written as "version" with every serialized item.
        /// </summary>
        static int currentVersion = 2;

        public BranchInteractionItemData(string identifier, Guid textGuid)
        {
            this.identifier = identifier;
            this.textGuid = textGuid;
        }

        /// <summary>
        /// The explicit interface implementation keeps GetObjectData off the class's public
        /// surface. Its keys must match the ones read in the private constructor.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("identifier", identifier);
            info.AddValue("textGuid", textGuid);
        }

        /// <summary>
        /// The formatter calls this constructor during deserialization. It reads the identifier as
        /// a string and casts the boxed Guid back.
        /// </summary>
        private BranchInteractionItemData(SerializationInfo info, StreamingContext context)
        {
            identifier = info.GetString("identifier");
            textGuid = (Guid)info.GetValue("textGuid", typeof(Guid));
        }
    }

    [Serializable()]
    public class SplineData : ISerializable
    {
        string name;
        /// <summary>
        /// Translation, rotation, scale and points are stored as whole objects, so their types must
        /// themselves be serializable for the formatter.
        /// </summary>
        Position translation;
        Vector3 rotationAngles;
        Vector3 scale;
        List<SplinePointData> points;

        /// <summary>
        /// Written as "version" with every serialized spline.
        /// </summary>
        static int currentVersion = 1;

        /// <summary>
        /// Unlike BranchInteractionItemData, GetObjectData is public here.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("name", name);
            info.AddValue("translation", translation);
            info.AddValue("rotationAngles", rotationAngles);
            info.AddValue("scale", scale);
            // The point list is stored as a single object, and the constructor casts it back to
            // List<SplinePointData>.
            info.AddValue("points", points);
        }

        public SplineData(string name)
        {
            this.name = name;
            // A new spline starts with an empty point list, while translation, rotation and scale
            // keep their default values.
            this.points = new List<SplinePointData>();
        }

        private SplineData(SerializationInfo info, StreamingContext context)
        {
            name = info.GetString("name");
            translation = (Position)info.GetValue("translation", typeof(Position));
            rotationAngles = (Vector3)info.GetValue("rotationAngles", typeof(Vector3));
            scale = (Vector3)info.GetValue("scale", typeof(Vector3));
            points = (List<SplinePointData>)info.GetValue("points", typeof(List<SplinePointData>));
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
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

        /// <summary>
        /// There is no setter, so callers change points through the returned list rather than
        /// replacing it.
        /// </summary>
        public List<SplinePointData> Points
        {
            get { return points; }
        }
    }
}
