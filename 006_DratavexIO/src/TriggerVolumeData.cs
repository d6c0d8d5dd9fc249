using System;
using System.Runtime.Serialization;
using Dratavex.Maths;

namespace Dratavex.IO
{
	[Serializable]
	public class TriggerVolumeData : ISerializable
	{
        #region ISerializable

        /// <summary>
        /// The current serialization format version.
        /// </summary>
        private static int currentVersion = 1;

        /// <summary>
        /// Serialize the object.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialize context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The version is stored with the data but is not read back by the deserializing
            // constructor.
            info.AddValue("version", currentVersion);

            info.AddValue("name", name);
            info.AddValue("translation", translation);
            info.AddValue("scale", scale);

            info.AddValue("triggerVolumeShape", triggerVolumeShape);
        }

        /// <summary>
        /// Only the name is set here. Shape starts as Cube because that is the enum's zero value.
        /// </summary>
        public TriggerVolumeData(String name)
        {
            this.name = name;
        }

        /// <summary>
        /// Called by the formatter when the object is deserialized. The key strings must match
        /// those in GetObjectData, or older files fail to load.
        /// </summary>
        private TriggerVolumeData(SerializationInfo info, StreamingContext context)
        {
            name = info.GetString("name");
            translation = (Position)info.GetValue("translation", typeof(Position));
            scale = (Vector3)info.GetValue("scale", typeof(Vector3));
            // The shape is stored as the enum itself, not its string form, so renaming or
            // reordering members affects saved files.
            triggerVolumeShape = (TriggerVolumeShape)info.GetValue("triggerVolumeShape", typeof(TriggerVolumeShape));
        }

        #region Private types

        // Note: Bare in mind there is no "type converter" that can serialise the enum correctly, converting a string <=> enum
        public enum TriggerVolumeShape
        {
            /// <summary>
            /// Cube must stay first: it is the default for new objects and for unrecognised
            /// strings.
            /// </summary>
            Cube,
            Cylinder
        }

        #endregion

        #region Static functions to convert between logic enum <=> string for serialization

        public static string GetShapeString(TriggerVolumeShape shape)
        {
            // Yields the member name, such as "Cylinder", which GetShapeFromString maps back.
            // Renaming a member breaks that round trip.
            return shape.ToString();
        }

        public static TriggerVolumeShape GetShapeFromString(string shapeString)
        {
            // The comparison is case-sensitive, so "cube" is not matched here and falls through to
            // the default.
            if (string.Compare("Cube", shapeString) == 0)
            {
                return TriggerVolumeShape.Cube;
            }
            else if (string.Compare("Cylinder", shapeString) == 0)
            {
                return TriggerVolumeShape.Cylinder;
            }
            // Returns cube by default
            return TriggerVolumeShape.Cube;
        }

        #endregion

        #endregion

        #region Public functions & properties

        /// <summary>
        /// The name of the trigger volume.
        /// </summary>
        public string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }

        /// <summary>
        /// The translation of the trigger volume.
        /// </summary>
        public Position Translation
        {
            set
            {
                translation = value;
            }
            get
            {
                return translation;
            }
        }

        /// <summary>
        /// The scale of the trigger volume.
        /// </summary>
        public Vector3 Scale
        {
            set
            {
                scale = value;
            }
            get
            {
                return scale;
            }
        }

        /// <summary>
        /// The volume surface shape.
        /// </summary>
        public TriggerVolumeShape Shape
        {
            set
            {
                triggerVolumeShape = value;
            }
            get
            {
                return triggerVolumeShape;
            }
        }

        #endregion

		#region Private variables
            
        /// <summary>
        /// Trigger volume name.
        /// </summary>
        private String name;

        /// <summary>
        /// Trigger point volume translation.
        /// </summary>
        private Position translation;

        /// <summary>
        /// Trigger volume scale
        /// </summary>
        private Vector3 scale;

        /// <summary>
        /// Shape of the trigger volume.
        /// </summary>
        private TriggerVolumeShape triggerVolumeShape;
			
		#endregion
	}
}
