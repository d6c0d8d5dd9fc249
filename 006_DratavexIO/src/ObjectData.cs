/*
 * Describes a scene object placed from an object file: its path and whether it is compiled, GUIDs
 * of its localised name and descriptions, flags for collection, collision and visibility, a radar
 * setting, a video resource, a transform and an interaction. Setting the path, through the second
 * constructor or the ObjectFilePath property, goes through UpdateObjectFilePath. That method also
 * recomputes the compiled flag and the asset GUID from the file's extension and header.
 * GetObjectData and the private constructor move the same set of named entries.
 * FixLocalisedStringRefs turns the plain text fields into string-table GUIDs.
 */
using System;
using System.IO;
using Dratavex.Maths;
using System.Runtime.Serialization;
using Dratavex.Resource;
using Dratavex;

namespace Dratavex.IO
{
	[Serializable]
	public class ObjectData : ISerializable
	{
        private static int currentVersion = 6; 
        /// <summary>
        /// Because GetObjectData writes its own entries by name, these three fields are saved and
        /// restored even though they are marked NonSerialized.
        /// </summary>
        [NonSerialized] private string objectFilePath;
        [NonSerialized] private bool isCompiled;
        [NonSerialized] private Guid assetGuid;
        
        /// <summary>
        /// Plain texts that FixLocalisedStringRefs reads; they are not among the serialized
        /// entries.
        /// </summary>
        private string displayName;
        private string description;
        private string inventoryDescription;
        private Guid displayNameStringGuid;
        private Guid descriptionStringGuid;
        private Guid inventoryDescriptionStringGuid;
        private bool isCollectable;
        private bool isCollidable;
        private bool isVisible;
        private string radarDisplay;
        private Guid videoResourceGuid;

        // Deprecated
        private string videoFile;


        private Position translation;
		private Vector3 rotationAngles;
		private Vector3 scale;

        private string interaction;
        private float interactionDistance;

		/// <summary>
		/// Every name added here is read back in the private constructor, so adding a field means
		/// editing both. displayName, description, inventoryDescription and videoFile are not
		/// written.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("version",currentVersion);
			info.AddValue("objectFilePath", this.objectFilePath);
			info.AddValue("isCompiled", this.isCompiled);
			info.AddValue("assetGuid", this.assetGuid);
			info.AddValue("displayNameStringGuid", this.displayNameStringGuid);
			info.AddValue("descriptionStringGuid", this.descriptionStringGuid);
			info.AddValue("inventoryDescriptionStringGuid", this.inventoryDescriptionStringGuid);
			info.AddValue("isCollectable", this.isCollectable);
			info.AddValue("isCollidable", this.isCollidable);
			info.AddValue("isVisible", this.isVisible);
			info.AddValue("radarDisplay", this.radarDisplay);
			info.AddValue("translation", this.translation);
			info.AddValue("rotationAngles", this.rotationAngles);
			info.AddValue("scale", this.scale);
			info.AddValue("interaction", this.interaction);
			info.AddValue("videoResourceGuid", this.videoResourceGuid);
			info.AddValue("interactionDistance", this.interactionDistance);
		}

		/// <summary>
		/// Refers to an already loaded compiled object file at pathName.
		/// </summary>
		public ObjectData(string pathName, CompiledObjectFile compiledObjectFile)
		{
			// Skips UpdateObjectFilePath, so the path is not checked for null or empty and no
			// header is read. The GUID comes from the already loaded object's ObjectGuid.
			this.objectFilePath = pathName;
			this.isCompiled = true;
			this.assetGuid = compiledObjectFile.ObjectGuid;
			// interaction starts as an empty string rather than null in both public constructors.
			this.interaction = "";
		}

		public ObjectData(string objectFilePath, Guid displayNameStringGuid, Guid descriptionStringGuid, Guid inventoryDescriptionStringGuid, bool isCollectable, bool isCollidable, bool isVisible, string radarDisplay, Guid videoResourceGuid, float interactionDistance)
		{
			// Validates the path and sets isCompiled and assetGuid. A null or empty path throws
			// before any other field is set.
			UpdateObjectFilePath(objectFilePath);
			this.displayNameStringGuid = displayNameStringGuid;
			this.descriptionStringGuid = descriptionStringGuid;
			this.inventoryDescriptionStringGuid = inventoryDescriptionStringGuid;
			this.isCollectable = isCollectable;
			this.isCollidable = isCollidable;
			this.isVisible = isVisible;
			this.radarDisplay = radarDisplay;
			this.videoResourceGuid = videoResourceGuid;
			this.interactionDistance = interactionDistance;
			this.interaction = "";
		}

		/// <summary>
		/// Reads no version. Each name must be present, or the SerializationInfo getters throw
		/// SerializationException.
		/// </summary>
		private ObjectData(SerializationInfo info, StreamingContext context)
		{
			this.objectFilePath = info.GetString("objectFilePath");
			this.isCompiled = info.GetBoolean("isCompiled");
			this.assetGuid = (Guid)info.GetValue("assetGuid", typeof(Guid));
			this.displayNameStringGuid = (Guid)info.GetValue("displayNameStringGuid", typeof(Guid));
			this.descriptionStringGuid = (Guid)info.GetValue("descriptionStringGuid", typeof(Guid));
			this.inventoryDescriptionStringGuid = (Guid)info.GetValue("inventoryDescriptionStringGuid", typeof(Guid));
			this.isCollectable = info.GetBoolean("isCollectable");
			this.isCollidable = info.GetBoolean("isCollidable");
			this.isVisible = info.GetBoolean("isVisible");
			this.radarDisplay = info.GetString("radarDisplay");
			this.translation = (Position)info.GetValue("translation", typeof(Position));
			this.rotationAngles = (Vector3)info.GetValue("rotationAngles", typeof(Vector3));
			this.scale = (Vector3)info.GetValue("scale", typeof(Vector3));
			this.interaction = info.GetString("interaction");
			this.videoResourceGuid = (Guid)info.GetValue("videoResourceGuid", typeof(Guid));
			this.interactionDistance = info.GetSingle("interactionDistance");
		}

		// Adds the object's texts to the scene's string table for the journey's current locale.
		public void FixLocalisedStringRefs(LearningJourneyFile journeyFile, SceneFile sceneFile)
		{
			// Each call adds the text for the current locale and keeps the GUID that
			// AddLocaleString returns, replacing the GUID held before.
			displayNameStringGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, displayName);
			this.descriptionStringGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, this.description);
			inventoryDescriptionStringGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, inventoryDescription);
		}
        #region Properties

        public string ObjectFilePath
        {
            get { return objectFilePath; }
            // Setting the path resets and recomputes isCompiled and assetGuid, so the two
            // read-only properties below follow it.
            set { UpdateObjectFilePath(value); }
        }

		public Guid DisplayNameStringGuid
		{
			get{return displayNameStringGuid;}
			set{displayNameStringGuid=value;}
		}

		public Guid DescriptionStringGuid
		{
			get{return descriptionStringGuid;}
			set{descriptionStringGuid=value;}
		}

		public Guid InventoryDescriptionStringGuid
		{
			get{return inventoryDescriptionStringGuid;}
			set{inventoryDescriptionStringGuid=value;}
		}

		public bool IsCollectable
		{
			get{return isCollectable;}
			set{isCollectable=value;}
		}

		public bool IsCollidable
		{
			get{return isCollidable;}
			set{isCollidable=value;}
		}

		public bool IsVisible
		{
			get{return isVisible;}
			set{isVisible=value;}
		}

		public Position Translation
		{
			get{return translation;}
			set{translation=value;}
		}

		public Vector3 RotationAngles
		{
			get{return rotationAngles;}
			set{rotationAngles=value;}
		}

		public Vector3 Scale
		{
			get{return scale;}
			set{scale=value;}
		}

		public string Interaction
		{
			get{return interaction;}
			set{interaction=value;}
		}

		public string RadarDisplay
		{
			get{return radarDisplay;}
			set{radarDisplay=value;}
		}

		public string DeprecatedVideoFile
		{
			get{return videoFile;}
			set{videoFile=value;}
		}

		public Guid VideoResourceGuid
		{
			get { return videoResourceGuid;  }
			set { videoResourceGuid = value; }
		}

		public float InteractionDistance
		{
			get{return interactionDistance;}
			set{interactionDistance=value;}
		}

		public bool IsCompiled
        { 
            get { return isCompiled;  }
        }

        public Guid AssetGuid
        {
            get { return assetGuid;  }
        }

        #endregion

        #region Internal methods

        private void UpdateObjectFilePath(string newFilePath)
        {
            // Both checks run before any field changes, so a rejected path leaves the object as it
            // was.
            if (newFilePath == null)
                throw new System.ArgumentNullException("newFilePath can not be null");
            
            if (newFilePath.Length == 0)
                throw new System.ArgumentException("newFilePath must be a valid path");

            // Resetting before the extension check clears a compiled flag and asset GUID left from
            // an earlier path.
            this.objectFilePath = newFilePath;
            this.isCompiled = false;
            this.assetGuid = Guid.Empty;

            //check to see if the object is a compiled object
            string extension = Path.GetExtension(newFilePath);
            // Path.GetExtension keeps the dot, and the comparison is case-sensitive.
            // "props/chair.compiledobject" matches, while "props/chair.CompiledObject" and
            // "props/chair.obj" do not.
            if (extension == ".compiledobject")
            {
                this.isCompiled = true;

                // A compiled path whose file is absent still sets isCompiled but leaves assetGuid
                // at Guid.Empty.
                if (File.Exists(newFilePath))
                {
                    // read the asset guid from the compiled file's header
                    CompiledObjectFile compiledObjectFile = CompiledObjectFile.LoadHeader(newFilePath);
                    this.assetGuid = compiledObjectFile.AssetGuid;
                }
            }
        }

        #endregion

    }
}
