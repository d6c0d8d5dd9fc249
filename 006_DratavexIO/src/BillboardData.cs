using System;
using System.Runtime.Serialization;
using Dratavex.Maths;
using System.IO;

namespace Dratavex.IO
{
	[Serializable]
	public class BillboardData : ISerializable
	{
		#region ISerializable Members
		/// <summary>
		/// Keys must match what the deserializing side reads. The display, description and
		/// inventory texts are stored only as string-table guids, not as text.
		/// </summary>
		public void  GetObjectData(SerializationInfo info, StreamingContext context)
		{ 
		    info.AddValue("billboardFilePath", billboardFilePath);
			info.AddValue("assetGuid", this.assetGuid);
			info.AddValue("displayNameStringGuid", displayNameStringGuid);
			info.AddValue("descriptionStringGuid", descriptionStringGuid);
			info.AddValue("inventoryDescriptionStringGuid", inventoryDescriptionStringGuid);
			info.AddValue("isCollidable", isCollidable);
			info.AddValue("isVisible", isVisible);
			info.AddValue("radarDisplay", radarDisplay);
			info.AddValue("videoResourceGuid", videoResourceGuid);
			info.AddValue("translation", translation);
			info.AddValue("rotationAngles", rotationAngles);
			info.AddValue("scale", scale);
			info.AddValue("interaction", interaction);
			info.AddValue("interactionDistance", interactionDistance);
			info.AddValue("version", currentVersion);
		}

		/// <summary>
		/// Refers to an already loaded compiled billboard file at pathName.
		/// </summary>
		public BillboardData(string pathName, CompiledBillboardFile compiledBillboardFile)
		{
			this.billboardFilePath = pathName;
			this.assetGuid = compiledBillboardFile.AssetGuid;
		}

		public BillboardData(string billboardFilePath, Guid displayNameStringGuid, Guid descriptionStringGuid, Guid inventoryDescriptionStringGuid, bool isCollidable, bool isVisible, string radarDisplay, Guid videoResourceGuid, float interactionDistance)
		{
			UpdateBillboardFilePath(billboardFilePath);
			this.displayNameStringGuid = displayNameStringGuid;
			this.descriptionStringGuid = descriptionStringGuid;
			this.inventoryDescriptionStringGuid = inventoryDescriptionStringGuid;
			this.isCollidable = isCollidable;
			this.isVisible = isVisible;
			this.radarDisplay = radarDisplay;
			this.videoResourceGuid = videoResourceGuid;
			this.interactionDistance = interactionDistance;
		}

		private BillboardData(SerializationInfo info, StreamingContext context)
		{
			billboardFilePath = info.GetString("billboardFilePath");
			this.assetGuid = (Guid)info.GetValue("assetGuid", typeof(Guid));
			displayNameStringGuid = (Guid)info.GetValue("displayNameStringGuid", typeof(Guid));
			descriptionStringGuid = (Guid)info.GetValue("descriptionStringGuid", typeof(Guid));
			inventoryDescriptionStringGuid = (Guid)info.GetValue("inventoryDescriptionStringGuid", typeof(Guid));
			isCollidable = info.GetBoolean("isCollidable");
			isVisible = info.GetBoolean("isVisible");
			radarDisplay = info.GetString("radarDisplay");
			videoResourceGuid = (Guid)info.GetValue("videoResourceGuid", typeof(Guid));
			translation = (Position)info.GetValue("translation", typeof(Position));
			rotationAngles = (Vector3)info.GetValue("rotationAngles", typeof(Vector3));
			scale = (Vector3)info.GetValue("scale", typeof(Vector3));
			interaction = info.GetString("interaction");
			interactionDistance = info.GetSingle("interactionDistance");
		}
		#endregion

		#region Public Methods

		// When save as occurs, we need to negotiate the local strings from the new file
		public void FixLocalisedStringRefs(LearningJourneyFile journeyFile, SceneFile sceneFile)
		{
			displayNameStringGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, this.displayName);
			inventoryDescriptionStringGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, this.inventoryDescription);
			descriptionStringGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, this.description);
		}

		#endregion
		
	    #region Properties
		/// <summary>
		/// The full path to the billboard asset.
		/// </summary>
		public string BillboardFilePath
		{
		    get{ return billboardFilePath; }
		    // Assigning a path resets AssetGuid and may read the compiled file's header from disk.
		    set{ UpdateBillboardFilePath( value ); }
		}

		/// <summary>
		/// The string guid for "display/name".
		/// </summary>
		public Guid DisplayNameStringGuid
		{
			get{ return displayNameStringGuid; }
			set{ displayNameStringGuid = value; }
		}

		/// <summary>
		/// The string guid for "description".
		/// </summary>
		public Guid DescriptionStringGuid
		{
			get{ return descriptionStringGuid; }
			set{ descriptionStringGuid = value; }
		}

		/// <summary>
		/// The string guid for "inventory/display".
		/// </summary>
		public Guid InventoryDescriptionStringGuid
		{
			get{ return inventoryDescriptionStringGuid; }
			set{ inventoryDescriptionStringGuid = value; }
		}

		/// <summary>
		/// True if the object is collidable.
		/// </summary>
		public bool IsCollidable
		{
			get{ return isCollidable; }
			set{ isCollidable = value; }
		}

		/// <summary>
		/// True if the object is visible.
		/// </summary>
		public bool IsVisible
		{
			get{ return isVisible; }
			set{ isVisible = value; }
		}

		/// <summary>
		/// The translation of the object (in world space).
		/// </summary>
		public Position Translation
		{
			get{ return translation; }
			set{ translation = value; }
		}

		/// <summary>
		/// The rotation angles of the billboard.
		/// </summary>
		public Vector3 RotationAngles
		{
			get{ return rotationAngles; }
			set{ rotationAngles = value; }
		}

		/// <summary>
		/// The scale of the billboard.
		/// </summary>
		public Vector3 Scale
		{
			get{ return scale; }
			set{ scale = value; }
		}

		/// <summary>
		/// The interaction for the object.
		/// </summary>
		public string Interaction
		{
			get{ return interaction; }
			set{ interaction = value; }
		}

		/// <summary>
		/// The radar display for the object.
		/// </summary>
		public string RadarDisplay
		{
			get{ return radarDisplay; }
			set{ radarDisplay = value; }
		}

		/// <summary>
		/// The video file.
		/// </summary>
		public string DeprecatedVideoFile
		{
			get{ return videoFile; }
			set{ videoFile = value; }
		}

		/// <summary>
		/// The video file.
		/// </summary>
		public Guid VideoResourceGuid
		{
			get{ return videoResourceGuid; }
			set{ videoResourceGuid = value; }
		}


		/// <summary>
		/// The interaction distance.
		/// </summary>
		public float InteractionDistance
		{
			get{ return interactionDistance; }
			set{ interactionDistance = value; }
		}

		/// <summary>
		/// The guid of this billboard's asset.
		/// </summary>
		public Guid AssetGuid
		{
			get{ return assetGuid; }
		}
		#endregion
		
	    #region Members
		/// <summary>
		/// This is written as "version" with every record. Bump it whenever the serialized keys or
		/// their meaning change.
		/// </summary>
		static int currentVersion = 1;
		
        private string billboardFilePath;
		private Guid assetGuid;

		private string displayName;
		private string description;
		private string inventoryDescription;

		private Guid displayNameStringGuid;
		private Guid descriptionStringGuid;
		private Guid inventoryDescriptionStringGuid;

		private bool isCollidable;
		private bool isVisible;

		private string radarDisplay;
		private Guid videoResourceGuid;
		private string videoFile;

		private Position translation;
		private Vector3 rotationAngles;
		private Vector3 scale;
		private string interaction;
		private float interactionDistance;
		#endregion
		
		#region Methods
		/// <summary>
		/// Null throws ArgumentNullException and "" throws ArgumentException. Any other string is
		/// stored even if no such file exists.
		/// </summary>
		private void  UpdateBillboardFilePath( string newFilePath)
		{
			// Attempt to retrieve the guid and name of the asset for the given file.
			if (newFilePath != null)
			{
				if( newFilePath.Length == 0 )
					throw new ArgumentException("newFilePath must be a valid path");
				
				billboardFilePath = newFilePath;
				// The guid is cleared first so that switching from a compiled asset to a plain
				// file never keeps the old asset's guid.
				assetGuid = Guid.Empty;
				
				// Only an existing ".compiledbillboard" file (case-sensitive extension) yields a
				// non-empty AssetGuid. Every other path leaves it as Guid.Empty.
				if( Path.GetExtension(newFilePath) == ".compiledbillboard" )
				{
					if( File.Exists( newFilePath ) )
					{
						CompiledBillboardFile header = CompiledBillboardFile.LoadHeader(newFilePath);

						assetGuid = header.AssetGuid;
					}
				}
			}
			else
				throw new ArgumentNullException("newFilePath can not be null");
		}
		#endregion
		
	}
}
