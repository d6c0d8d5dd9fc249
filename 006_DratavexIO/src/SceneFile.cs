/*
 * Holds one editor scene (environment, player, cameras, characters, objects, interactions, logic
 * graph and string table) plus embedded copies of the resource files it uses, and converts it to
 * and from one binary stream. Save hands the object to BinaryFormatter, which calls GetObjectData.
 * Load reads it back through the private deserialising constructor, which checks the signature and
 * keeps the stored version. Load then copies the embedded resources out to the given package pairs
 * or the application folder, one group at a time, as far as that version allows. The Add, Update,
 * Remove and Set methods keep the resource dictionaries matched to what the scene refers to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using TalraTec;
using Dratavex.Theme;
using Dratavex.Utils;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Dratavex.IO
{
	/// <summary>
	/// Serialised through ISerializable rather than field by field, so the keys and value types
	/// passed to SerializationInfo define the file format, not the field list.
	/// </summary>
	[Serializable()]
	public class SceneFile : ISerializable
	{
		//non-public members
		private static string	fileID = "SceneFile";
		/// <summary>
		/// Written into every saved file. Load tests the stored value, not this one, against
		/// thresholds from 7 to 13 to decide which resource groups the file carries.
		/// </summary>
		private static uint	currentVersion = 21;
		/// <summary>
		/// The version read from the stream, or currentVersion for a scene made by the public
		/// constructor.
		/// </summary>
		private uint		loadedVersion;
		/// <summary>
		/// True from creation until Save succeeds, and set again by SetThemeGuid and
		/// FixLocalisedStringRefs. The property setters and the Add, Update and Remove methods
		/// leave it unchanged.
		/// </summary>
		private bool		isDirty;
		/// <summary>
		/// Not part of the stream; Load sets it from the path it opened.
		/// </summary>
		private string		pathName;
		/// <summary>
		/// Filled only from the stream. GetObjectData writes ThemeManager.ProductName instead of
		/// this field, so a loaded scene shows the product name that was current when it was last
		/// saved.
		/// </summary>
		private string		productName = null;
		private bool		useHackedFontRendering = false;
		private PlayerCharacterData	playerCharacterData = null;
		private EnvironmentData	environmentData = null;
		/// <summary>
		/// Name of a camera; the new-scene constructor sets it to the key of the camera it adds.
		/// </summary>
		private string		currentCamera;
		private Dictionary<string, CameraData> cameraData = new Dictionary<string,CameraData>();
		private Dictionary<string, NPCData> npcData = new Dictionary<string, NPCData>();
		/// <summary>
		/// Guards the selrovelCharacterData key in the stream: that key is written and read only
		/// when this is true, and Save turns it on once the dictionary has entries.
		/// </summary>
		private bool		containsSelrovelData = false;
		private Dictionary<string, SelrovelCharacterData> selrovelCharacterData = new Dictionary<string, SelrovelCharacterData>();
		private Dictionary<string, ObjectData> objectData = new Dictionary<string, ObjectData>();
		private Dictionary<string, MarkerData> markerData = new Dictionary<string, MarkerData>();
		private Dictionary<string, SplineData> splineData = new Dictionary<string, SplineData>();
		private Dictionary<string, TriggerVolumeData> triggerVolumeData = new Dictionary<string, TriggerVolumeData>();
		private Dictionary<string, InteractionData> interactionData = new Dictionary<string, InteractionData>();
		private Dictionary<string, VideoData> videoData = new Dictionary<string, VideoData>();
		private Dictionary<string, AnimationData> animationData = new Dictionary<string, AnimationData>();
		private Dictionary<string, ParticleAnimationData> particleAnimationData = new Dictionary<string, ParticleAnimationData>();
		private Dictionary<string, BillboardData> billboardData = new Dictionary<string, BillboardData>();
		private string		deprecatedDefaultHudName = null;
		private string		deprecatedSelectedHudName = null;
		private string		deprecatedDefaultCommsLayoutName = null;
		private string		deprecatedDefaultConversationLayoutName = null;
		private string		deprecatedDefaultCollectionLayoutName = null;
		private List<CounterData> counterData = new List<CounterData>();
		private List<LogicVariableData> logicVariables = new List<LogicVariableData>();
		private LogicData.Context logicContext;
		private CanvasPoint canvasCentre;
		private int zoomLevel;
		private List<LogicWireSaveData> wireData = new List<LogicWireSaveData>();
		private List<LogicNodeSaveData> nodeData = new List<LogicNodeSaveData>();
		private List<LogicCommentSaveData> commentData = new List<LogicCommentSaveData>();
		/// <summary>
		/// Ordered by GuidComparer, so the Guid enumerators below yield keys in that comparer's
		/// order rather than insertion order.
		/// </summary>
		private SortedDictionary<Guid, EmbeddedResource> audioResources = new SortedDictionary<Guid,EmbeddedResource>(new GuidComparer());
		private SortedDictionary<Guid, EmbeddedResource> animationResources = new SortedDictionary<Guid,EmbeddedResource>(new GuidComparer());
		private LocalisedStringTable localisedStringTable = null;
		/// <summary>
		/// Empty until the public constructor assigns a fresh Guid or the stream supplies one.
		/// </summary>
		private Guid sceneGuid = Guid.Empty;
		/// <summary>
		/// The five layout slots are changed only through the SetXGuid methods, which keep
		/// themeResources in step with them.
		/// </summary>
		private Guid collectionLayoutGuid = Guid.Empty;
		private Guid communicationLayoutGuid = Guid.Empty;
		private Guid conversationLayoutGuid = Guid.Empty;
		private Guid hudGuid = Guid.Empty;
		private Guid inventoryGuid = Guid.Empty;
		private bool showCommunicationBackButton = false;
		/// <summary>
		/// Holds embedded copies only for layout slots whose resource is not a system resource,
		/// keyed by the slot's Guid.
		/// </summary>
		private SortedDictionary<Guid, EmbeddedResource> themeResources = new SortedDictionary<Guid,EmbeddedResource>(new GuidComparer());
		private SortedDictionary<Guid, EmbeddedResource> hudResources = new SortedDictionary<Guid,EmbeddedResource>(new GuidComparer());
		private SortedDictionary<Guid, EmbeddedResource> videoResources = new SortedDictionary<Guid,EmbeddedResource>(new GuidComparer());
		/// <summary>
		/// Keyed by the path relative to the application folder, which is also the place Load
		/// writes the files back to.
		/// </summary>
		private SortedDictionary<string, EmbeddedFile> imageResources = new SortedDictionary<string,EmbeddedFile>();
		/// <summary>
		/// Keys are relative to the Particles folder under the application folder, not to the
		/// application folder itself.
		/// </summary>
		private SortedDictionary<string, EmbeddedFile> particleResources = new SortedDictionary<string,EmbeddedFile>();
		private SortedDictionary<Guid, EmbeddedResource> flashResources = new SortedDictionary<Guid,EmbeddedResource>(new GuidComparer());
		private SortedDictionary<string, EmbeddedFile> userDefinedResources = new SortedDictionary<string,EmbeddedFile>();
		private SortedDictionary<string, EmbeddedFile> handCodedFiles = new SortedDictionary<string, EmbeddedFile>();

		//
		// Serialised data.
		//

		#region ISerializable Members
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Every key written here must be read back by the deserialising constructor under the
			// same name and a compatible type. SerializationInfo looks values up by name, so the
			// order of these calls does not matter.
			info.AddValue("fileID", fileID);												//data signature (cannot be read from file if incorrect)
			// The constant is stored, not loadedVersion, so saving a scene that was loaded from an
			// older file gives the new file the current version.
			info.AddValue("version", currentVersion);											//scene file version
			info.AddValue("sceneGuid", this.SceneGuid);
			info.AddValue("environmentData", this.EnvironmentData);
			info.AddValue("playerCharacterData", this.PlayerCharacterData);
			info.AddValue("currentCamera", this.CurrentCamera);
			info.AddValue("cameraData", this.CameraData);
			info.AddValue("npcData", this.NPCData);
			info.AddValue("containsSelrovelData", this.ContainsSelrovelData);
			// Skipped when the flag is false, so the matching read in the constructor must test
			// the same flag before asking for this key.
			if (this.ContainsSelrovelData) info.AddValue("selrovelCharacterData", this.SelrovelCharacterData);
			info.AddValue("objectData", this.ObjectData);
			info.AddValue("markerData", this.MarkerData);
			info.AddValue("splineData", this.SplineData);
			info.AddValue("triggerVolumeData", this.TriggerVolumeData);
			info.AddValue("interactionData", this.InteractionData);
			info.AddValue("videoData", this.VideoData);
			info.AddValue("counterData", this.CounterData);
			info.AddValue("logicVariableData", this.LogicVariables);
			info.AddValue("logicContext", this.LogicContext);
			info.AddValue("canvasCentre", this.CanvasCentre);
			info.AddValue("zoomLevel", this.ZoomLevel);
			info.AddValue("wireData", this.WireData);
			info.AddValue("nodeData", this.NodeData);
			info.AddValue("localisedStringTable", this.LocalisedStringTable);
			info.AddValue("audioResources", this.audioResources);
			info.AddValue("collectionLayoutGuid", this.collectionLayoutGuid);
			info.AddValue("communicationLayoutGuid", this.communicationLayoutGuid);
			info.AddValue("conversationLayoutGuid", this.conversationLayoutGuid);
			info.AddValue("hudGuid", this.hudGuid);
			info.AddValue("inventoryGuid", this.inventoryGuid);
			info.AddValue("showCommunicationBackButton", this.ShowCommunicationBackButton);
			info.AddValue("animationResources", this.animationResources);
			info.AddValue("themeResources", this.themeResources);
			info.AddValue("hudResources", this.hudResources);
			info.AddValue("videoResources", this.videoResources);
			info.AddValue("imageResources", this.imageResources);
			info.AddValue("particleResources", this.particleResources);
			info.AddValue("flashResources", this.flashResources);
			info.AddValue("commentData", this.CommentData);
			info.AddValue("userDefinedResources", this.userDefinedResources);
			info.AddValue("handCodedFiles", this.handCodedFiles);
			// Taken from ThemeManager at save time, not from the productName field.
			info.AddValue("productName", ThemeManager.ProductName);
			info.AddValue("useHackedFontRendering", this.UseHackedFontRendering);
			info.AddValue("billboardData", this.BillboardData);
		}

		/// <summary>
		/// A new scene at pathName on the given environment and player character; the player's name
		/// string is added to the scene's string table in the given locale.
		/// </summary>
		public SceneFile(Guid localeGuid, string pathName, string environmentPathName, string characterPathName)
		{
			this.pathName = pathName;
			// Each new scene gets a fresh identity; loaded scenes keep the one found in the
			// stream.
			this.sceneGuid = Guid.NewGuid();
			// A scene built in memory is already in the current format, so LoadedVersion reports
			// currentVersion.
			this.loadedVersion = currentVersion;
			// Nothing has been written to disk yet, so the scene starts out unsaved.
			this.isDirty = true;
			this.environmentData = new EnvironmentData();
			this.environmentData.EnvironmentFilePath = environmentPathName;
			this.playerCharacterData = new PlayerCharacterData();
			this.playerCharacterData.CharacterFilePath = characterPathName;
			// The table must exist before the next line adds the player's name to it and keeps the
			// returned Guid on the player data.
			this.localisedStringTable = new LocalisedStringTable();
			this.playerCharacterData.PlayerNameStringGuid = this.localisedStringTable.AddLocaleString(localeGuid, this.playerCharacterData.PlayerName);
			// The editor's own view is kept as the camera "User", which editing the scene reads.
			this.cameraData.Add("User", new Dratavex.IO.CameraData(Dratavex.IO.CameraData.CameraType.User));
			this.currentCamera = "User";
			// The logic canvas opens at its first zoom step.
			this.zoomLevel = 1;
		}

		/// <summary>
		/// BinaryFormatter reaches this constructor through reflection during Load; being private,
		/// it cannot be called directly from outside the class.
		/// </summary>
		private SceneFile(SerializationInfo info, StreamingContext context)
		{
			// A stream whose signature differs is refused before any other key is read, and the
			// ApplicationException reaches Load's caller.
			string loadedFileID = info.GetString("fileID");
			if (loadedFileID != fileID)
			{
				throw new ApplicationException("invalid fileID when loading scene file");
			}

			// Kept so Load can choose which resource groups to extract. For example, a stored 12
			// runs extraction for audio through particles but skips the groups added at version
			// 13.
			loadedVersion = info.GetUInt32("version");
			// Each GetValue or typed getter throws SerializationException if its key is missing,
			// so every key read here must have been written by GetObjectData.
			sceneGuid = (Guid)info.GetValue("sceneGuid", typeof(Guid));
			environmentData = (EnvironmentData)info.GetValue("environmentData", typeof(EnvironmentData));
			playerCharacterData = (PlayerCharacterData)info.GetValue("playerCharacterData", typeof(PlayerCharacterData));
			currentCamera = info.GetString("currentCamera");
			cameraData = (Dictionary<string, CameraData>)info.GetValue("cameraData", typeof(Dictionary<string, CameraData>));
			npcData = (Dictionary<string, NPCData>)info.GetValue("npcData", typeof(Dictionary<string, NPCData>));
			containsSelrovelData = info.GetBoolean("containsSelrovelData");
			// Read only when the writer's flag was true; otherwise the field keeps the empty
			// dictionary from its initialiser, since field initialisers run in this constructor
			// too.
			if (containsSelrovelData) selrovelCharacterData = (Dictionary<string, SelrovelCharacterData>)info.GetValue("selrovelCharacterData", typeof(Dictionary<string, SelrovelCharacterData>));
			objectData = (Dictionary<string, ObjectData>)info.GetValue("objectData", typeof(Dictionary<string, ObjectData>));
			markerData = (Dictionary<string, MarkerData>)info.GetValue("markerData", typeof(Dictionary<string, MarkerData>));
			splineData = (Dictionary<string, SplineData>)info.GetValue("splineData", typeof(Dictionary<string, SplineData>));
			triggerVolumeData = (Dictionary<string, TriggerVolumeData>)info.GetValue("triggerVolumeData", typeof(Dictionary<string, TriggerVolumeData>));
			interactionData = (Dictionary<string, InteractionData>)info.GetValue("interactionData", typeof(Dictionary<string, InteractionData>));
			videoData = (Dictionary<string, VideoData>)info.GetValue("videoData", typeof(Dictionary<string, VideoData>));
			counterData = (List<CounterData>)info.GetValue("counterData", typeof(List<CounterData>));
			logicVariables = (List<LogicVariableData>)info.GetValue("logicVariableData", typeof(List<LogicVariableData>));
			logicContext = (LogicData.Context)info.GetValue("logicContext", typeof(LogicData.Context));
			canvasCentre = (CanvasPoint)info.GetValue("canvasCentre", typeof(CanvasPoint));
			zoomLevel = info.GetInt32("zoomLevel");
			wireData = (List<LogicWireSaveData>)info.GetValue("wireData", typeof(List<LogicWireSaveData>));
			nodeData = (List<LogicNodeSaveData>)info.GetValue("nodeData", typeof(List<LogicNodeSaveData>));
			localisedStringTable = (LocalisedStringTable)info.GetValue("localisedStringTable", typeof(LocalisedStringTable));
			this.audioResources = (SortedDictionary<Guid, EmbeddedResource>)info.GetValue("audioResources", typeof(SortedDictionary<Guid, EmbeddedResource>));
			this.collectionLayoutGuid = (Guid)info.GetValue("collectionLayoutGuid", typeof(Guid));
			this.communicationLayoutGuid = (Guid)info.GetValue("communicationLayoutGuid", typeof(Guid));
			this.conversationLayoutGuid = (Guid)info.GetValue("conversationLayoutGuid", typeof(Guid));
			this.hudGuid = (Guid)info.GetValue("hudGuid", typeof(Guid));
			this.inventoryGuid = (Guid)info.GetValue("inventoryGuid", typeof(Guid));
			showCommunicationBackButton = info.GetBoolean("showCommunicationBackButton");
			this.animationResources = (SortedDictionary<Guid, EmbeddedResource>)info.GetValue("animationResources", typeof(SortedDictionary<Guid, EmbeddedResource>));
			this.themeResources = (SortedDictionary<Guid, EmbeddedResource>)info.GetValue("themeResources", typeof(SortedDictionary<Guid, EmbeddedResource>));
			this.hudResources = (SortedDictionary<Guid, EmbeddedResource>)info.GetValue("hudResources", typeof(SortedDictionary<Guid, EmbeddedResource>));
			this.videoResources = (SortedDictionary<Guid, EmbeddedResource>)info.GetValue("videoResources", typeof(SortedDictionary<Guid, EmbeddedResource>));
			this.imageResources = (SortedDictionary<string, EmbeddedFile>)info.GetValue("imageResources", typeof(SortedDictionary<string, EmbeddedFile>));
			this.particleResources = (SortedDictionary<string, EmbeddedFile>)info.GetValue("particleResources", typeof(SortedDictionary<string, EmbeddedFile>));
			this.flashResources = (SortedDictionary<Guid, EmbeddedResource>)info.GetValue("flashResources", typeof(SortedDictionary<Guid, EmbeddedResource>));
			commentData = (List<LogicCommentSaveData>)info.GetValue("commentData", typeof(List<LogicCommentSaveData>));
			this.userDefinedResources = (SortedDictionary<string, EmbeddedFile>)info.GetValue("userDefinedResources", typeof(SortedDictionary<string, EmbeddedFile>));
			this.handCodedFiles = (SortedDictionary<string, EmbeddedFile>)info.GetValue("handCodedFiles", typeof(SortedDictionary<string, EmbeddedFile>));
			productName = info.GetString("productName");
			useHackedFontRendering = info.GetBoolean("useHackedFontRendering");
			billboardData = (Dictionary<string, BillboardData>)info.GetValue("billboardData", typeof(Dictionary<string, BillboardData>));
		}
		#endregion

		/// <summary>
		/// The version this code writes; comparing it with LoadedVersion shows whether a loaded
		/// scene's file was written at an earlier version.
		/// </summary>
		public static uint CurrentVersion { get { return currentVersion; } }

		public uint LoadedVersion { get { return this.loadedVersion; } }

		/// <summary>
		/// Callers may set or clear it directly; Save clears it only after writing has finished.
		/// </summary>
		public bool IsDirty
		{
			get { return this.isDirty; }
			set { this.isDirty = value; }
		}

		/// <summary>
		/// Changing it does not move, rename or write any file.
		/// </summary>
		public string PathName
		{
			get { return this.pathName; }
			set { this.pathName = value; }
		}

		/// <summary>
		/// The file name without folder or extension: for C:\Scenes\Intro.scn this gives Intro, and
		/// a null path gives null.
		/// </summary>
		public string Name { get { return Path.GetFileNameWithoutExtension(this.PathName); } }

		public PlayerCharacterData PlayerCharacterData
		{
			get { return this.playerCharacterData; }
			set { this.playerCharacterData = value; }
		}

		public EnvironmentData EnvironmentData
		{
			get { return this.environmentData; }
			set { this.environmentData = value; }
		}

		public string CurrentCamera
		{
			get { return this.currentCamera; }
			set { this.currentCamera = value; }
		}

		/// <summary>
		/// The collection setters replace the whole dictionary or list, while the getters hand out
		/// the live object, so changes made through them go straight into the next Save.
		/// </summary>
		public Dictionary<string, CameraData> CameraData
		{
			get { return this.cameraData; }
			set { this.cameraData = value; }
		}

		public Dictionary<string, NPCData> NPCData
		{
			get { return this.npcData; }
			set { this.npcData = value; }
		}

		/// <summary>
		/// Setting this to false while selrovel entries exist does not last through Save, which
		/// turns it back on whenever the dictionary is non-empty.
		/// </summary>
		public bool ContainsSelrovelData
		{
			get { return this.containsSelrovelData; }
			set { this.containsSelrovelData = value; }
		}

		public Dictionary<string, SelrovelCharacterData> SelrovelCharacterData
		{
			get { return this.selrovelCharacterData; }
			set { this.selrovelCharacterData = value; }
		}

		public Dictionary<string, ObjectData> ObjectData
		{
			get { return this.objectData; }
			set { this.objectData = value; }
		}

		public Dictionary<string, MarkerData> MarkerData
		{
			get { return this.markerData; }
			set { this.markerData = value; }
		}

		public Dictionary<string, SplineData> SplineData
		{
			get { return this.splineData; }
			set { this.splineData = value; }
		}

		public Dictionary<string, TriggerVolumeData> TriggerVolumeData
		{
			get { return this.triggerVolumeData; }
			set { this.triggerVolumeData = value; }
		}

		public Dictionary<string, InteractionData> InteractionData
		{
			get { return this.interactionData; }
			set { this.interactionData = value; }
		}

		public Dictionary<string, VideoData> VideoData
		{
			get { return this.videoData; }
			set { this.videoData = value; }
		}

		public Dictionary<string, AnimationData> AnimationData
		{
			get { return this.animationData; }
			set { this.animationData = value; }
		}

		public Dictionary<string, ParticleAnimationData> ParticleAnimationData
		{
			get { return this.particleAnimationData; }
			set { this.particleAnimationData = value; }
		}

		public Dictionary<string, BillboardData> BillboardData
		{
			get { return this.billboardData; }
			set { this.billboardData = value; }
		}

		public string DeprecatedDefaultHudName
		{
			get { return this.deprecatedDefaultHudName; }
			set { this.deprecatedDefaultHudName = value; }
		}

		public string DeprecatedSelectedHudName
		{
			get { return this.deprecatedSelectedHudName; }
			set { this.deprecatedSelectedHudName = value; }
		}

		public string DeprecatedDefaultCommsLayoutName
		{
			get { return this.deprecatedDefaultCommsLayoutName; }
			set { this.deprecatedDefaultCommsLayoutName = value; }
		}

		public string DeprecatedDefaultConversationLayoutName
		{
			get { return this.deprecatedDefaultConversationLayoutName; }
			set { this.deprecatedDefaultConversationLayoutName = value; }
		}

		public string DeprecatedDefaultCollectionLayoutName
		{
			get { return this.deprecatedDefaultCollectionLayoutName; }
			set { this.deprecatedDefaultCollectionLayoutName = value; }
		}

		public List<CounterData> CounterData
		{
			get { return this.counterData; }
			set { this.counterData = value; }
		}

		public List<LogicVariableData> LogicVariables
		{
			get { return this.logicVariables; }
			set { this.logicVariables = value; }
		}

		public LogicData.Context LogicContext
		{
			get { return this.logicContext; }
			set { this.logicContext = value; }
		}

		public CanvasPoint CanvasCentre
		{
			get { return this.canvasCentre; }
			set { this.canvasCentre = value; }
		}

		public int ZoomLevel
		{
			get { return this.zoomLevel; }
			set { this.zoomLevel = value; }
		}

		public List<LogicWireSaveData> WireData
		{
			get { return this.wireData; }
			set { this.wireData = value; }
		}

		public List<LogicNodeSaveData> NodeData
		{
			get { return this.nodeData; }
			set { this.nodeData = value; }
		}

		public List<LogicCommentSaveData> CommentData
		{
			get { return this.commentData; }
			set { this.commentData = value; }
		}

		public LocalisedStringTable LocalisedStringTable
		{
			get { return this.localisedStringTable; }
			set { this.localisedStringTable = value; }
		}

		public Guid SceneGuid
		{
			get { return this.sceneGuid; }
			set { this.sceneGuid = value; }
		}

		/// <summary>
		/// Read-only here; change a layout slot through its SetXGuid method so the embedded theme
		/// copy follows it.
		/// </summary>
		public Guid CollectionLayoutGuid { get { return this.collectionLayoutGuid; } }

		public Guid CommunicationLayoutGuid { get { return this.communicationLayoutGuid; } }

		public Guid ConversationLayoutGuid { get { return this.conversationLayoutGuid; } }

		public Guid HUDGuid { get { return this.hudGuid; } }

		public Guid InventoryGuid { get { return this.inventoryGuid; } }

		public bool ShowCommunicationBackButton
		{
			get { return this.showCommunicationBackButton; }
			set { this.showCommunicationBackButton = value; }
		}

		/// <summary>
		/// Set only by deserialisation, so a scene made in memory reports null.
		/// </summary>
		public string ProductName
		{
			get { return this.productName; }
			private set { this.productName = value; }
		}

		/// <summary>
		/// Set only from the stream; a scene made in memory reports false.
		/// </summary>
		public bool UseHackedFontRendering
		{
			get { return this.useHackedFontRendering; }
			private set { this.useHackedFontRendering = value; }
		}

		/// <summary>
		/// Reads a scene from pathName, then copies its embedded resources out, so that each
		/// package pair and the application folder hold what the scene needs. Each pair receives
		/// only its own group, except hudPackagePair, which serves both the hud layout slot and the
		/// hud resource group. An exception from opening or deserialising the file reaches the
		/// caller before anything is extracted.
		/// </summary>
		public static SceneFile Load(string pathName, ResourcePackagePair audioPackagePair, ResourcePackagePair animationPackagePair, ResourcePackagePair collectionLayoutPackagePair, ResourcePackagePair communicationLayoutPackagePair, ResourcePackagePair conversationLayoutPackagePair, ResourcePackagePair hudPackagePair, ResourcePackagePair inventoryPackagePair, ResourcePackagePair videoPackagePair, ResourcePackagePair flashPackagePair)
		{
			SceneFile sceneFile;
			BinaryFormatter b;																//deserialiser

			//open file stream
			using (System.IO.Stream s = System.IO.File.OpenRead(pathName))
			{
				b = new BinaryFormatter();
				// The binder chooses the runtime type for each type name found in the stream
				// before any object is built.
				b.Binder = new SavedFileBinder();
				sceneFile = (SceneFile)b.Deserialize(s);														//deserialise
				// The path is not stored in the stream, so it is set from the file that was just
				// opened.
				sceneFile.PathName = pathName;														//restore filename
				s.Close();
			}//end using

			// A group is extracted only if the file's version is at least the one that introduced
			// it. A file stored at version 9 extracts audio, animation, theme and video, but skips
			// image, particle and the version-13 groups.
			if (sceneFile.LoadedVersion >= 7)
			{
				sceneFile.ExtractAudioResources(audioPackagePair);
				sceneFile.ExtractAnimationResources(animationPackagePair);
			}
			if (sceneFile.LoadedVersion >= 8) sceneFile.ExtractThemeResources(collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, inventoryPackagePair);
			if (sceneFile.LoadedVersion >= 9) sceneFile.ExtractVideoResources(videoPackagePair);
			if (sceneFile.LoadedVersion >= 10) sceneFile.ExtractImageResources();
			if (sceneFile.LoadedVersion >= 12) sceneFile.ExtractParticleResources();
			// Version 13 added four groups at once, extracted in this order; the hud pair is
			// reused here after the theme step has already written the hud layout slot into it.
			if (sceneFile.LoadedVersion >= 13)
			{
				sceneFile.ExtractFlashResources(flashPackagePair);
				sceneFile.ExtractUserDefinedResources();
				sceneFile.ExtractHandCodedFiles();
				sceneFile.ExtractHudResources(hudPackagePair);
			}
			// Deserialisation leaves isDirty at its default, so a freshly loaded scene reports it
			// as false.
			return sceneFile;
		}

		/// <summary>
		/// Rewrites a layout's plain text boxes as localised ones. Each LayoutTextBoxFileData is
		/// replaced in place by a LayoutLocalisedTextBoxFileData that keeps the other settings and
		/// points at a new string-table entry holding DisplayName in the journey's current locale.
		/// Controls of any other type are left as they are.
		/// </summary>
		private void FixLayoutLocalisedStringRefs(LearningJourneyFile journeyFile, LayoutFileData layoutFileData)
		{
			// An index loop is used because the list element itself is replaced, which a foreach
			// could not do.
			for (int controlIndex = 0; controlIndex < layoutFileData.LayoutControls.Count; ++controlIndex)
			{
				if (layoutFileData.LayoutControls[controlIndex] is LayoutTextBoxFileData)
				{
					LayoutTextBoxFileData d = (LayoutTextBoxFileData)layoutFileData.LayoutControls[controlIndex];
					Guid textGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, d.DisplayName);
					LayoutLocalisedTextBoxFileData newData = new LayoutLocalisedTextBoxFileData(d.UID, d.Name, d.Mandatory, d.Bounds, textGuid, d.Shadow, d.Font, d.Color, d.XAlignment, d.YAlignment, d.TextJustification);
					layoutFileData.LayoutControls[controlIndex] = newData;
				}
			}
		}

		/// <summary>
		/// Moves older plain-text fields into the string table under journeyFile.CurrentLocaleGuid
		/// and stores the returned Guids on the owning objects. Objects, billboards, NPCs and
		/// selrovel characters convert themselves when given this scene, while interactions are
		/// handled below by type. Nothing records that the method has run, so each call passes
		/// every text to AddLocaleString again.
		/// </summary>
		public void FixLocalisedStringRefs(LearningJourneyFile journeyFile,  bool fixPlayerName)
		{
			if (fixPlayerName)
				this.PlayerCharacterData.PlayerNameStringGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, this.PlayerCharacterData.PlayerName);

			foreach (KeyValuePair<string, ObjectData> d in this.ObjectData)
				d.Value.FixLocalisedStringRefs(journeyFile, this);
			foreach (KeyValuePair<string, BillboardData> d in this.BillboardData)
				d.Value.FixLocalisedStringRefs(journeyFile, this);
			foreach (KeyValuePair<string, NPCData> d in this.NPCData)
				d.Value.FixLocalisedStringRefs(journeyFile, this);
			foreach (KeyValuePair<string, SelrovelCharacterData> d in this.SelrovelCharacterData)
				d.Value.FixLocalisedStringRefs(journeyFile, this);
			// For each interaction only the first matching type test applies; interactions of any
			// type not listed are left unchanged.
			foreach (KeyValuePair<string, InteractionData> d in this.InteractionData)
				if (d.Value is BranchInteractionData)
				{
					BranchInteractionData branchInteractionData = (BranchInteractionData)d.Value;
					foreach (BranchInteractionItemData itemData in branchInteractionData.ItemData)
						itemData.TextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, itemData.DeprecatedNonLocalisedText);
				}
				else if (d.Value is CheckListInteractionData)
				{
					CheckListInteractionData checkListData = (CheckListInteractionData)d.Value;
					checkListData.TitleTextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, checkListData.DeprecatedNonLocalisedTitle);
					checkListData.DescriptionTextGuid =  this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, checkListData.DeprecatedNonLocalisedDescription);
					checkListData.HeadingTextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, checkListData.DeprecatedNonLocalisedHeading);
					foreach (CheckListItemData itemData in checkListData.ItemData)
						itemData.TextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, itemData.DeprecatedNonLocalisedText);
				}
				else if (d.Value is CommunicationInteractionData)
				{
					CommunicationInteractionData communicationInteractionData = (CommunicationInteractionData)d.Value;
					foreach (CommunicationPageData pageData in communicationInteractionData.Pages)
						pageData.TextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, pageData.DeprecatedNonLocalisedText);
				}
				else if (d.Value is ConversationInteractionData)
				{
					ConversationInteractionData conversationInteractionData = (ConversationInteractionData)d.Value;
					foreach (ConversationPageData pageData in conversationInteractionData.Pages)
						pageData.TextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, pageData.DeprecatedNonLocalisedText);
				}
				else if (d.Value is CustomInteractionData)
				{
					CustomInteractionData customInteractionData = (CustomInteractionData)d.Value;
					this.FixLayoutLocalisedStringRefs(journeyFile, customInteractionData.LayoutData);
				}
				else if (d.Value is FreeformBranchInteractionData)
				{
					FreeformBranchInteractionData freeformBranchData = (FreeformBranchInteractionData)d.Value;
					this.FixLayoutLocalisedStringRefs(journeyFile, freeformBranchData.LayoutData);
				}
				else if (d.Value is LabelInteractionData)
				{
					LabelInteractionData textInteractionData = (LabelInteractionData)d.Value;
					this.FixLayoutLocalisedStringRefs(journeyFile, textInteractionData.LayoutData);
				}
				else if (d.Value is MCQInteractionData)
				{
					MCQInteractionData mcqInteractionData = (MCQInteractionData)d.Value;
					foreach (MCQQuestionPageData pageData in mcqInteractionData.Questions)
					{
						pageData.QuestionTextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, pageData.DeprecatedNonLocalisedQuestion);
						// Only the first AnswersShown answers are converted, each appended to
						// AnswerTextGuids. With AnswersShown at 3 and five stored answers, three
						// Guids are added and the last two texts are not converted.
						for (int answerIndex = 0; answerIndex < pageData.AnswersShown; ++answerIndex)
							pageData.AnswerTextGuids.Add(this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, pageData.DeprecatedNonLocalisedAnswers[answerIndex]));
					}
				}
				else if (d.Value is OptionListInteractionData)
				{
					OptionListInteractionData optionListInteractionData = (OptionListInteractionData)d.Value;
					optionListInteractionData.TitleTextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, optionListInteractionData.DeprecatedNonLocalisedTitle);
					optionListInteractionData.DescriptionTextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, optionListInteractionData.DeprecatedNonLocalisedDescription);
					// Heading Guids are appended in stored order, so heading n's Guid sits at
					// index n only if the list started empty.
					foreach (string columnHeading in optionListInteractionData.DeprecatedNonLocalisedColumnHeadings)
						optionListInteractionData.ColumnHeadingTextGuids.Add(this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, columnHeading));
					foreach (OptionListSetData optionListSetData in optionListInteractionData.Sets)
						optionListSetData.OptionTextGuid = this.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, optionListSetData.DeprecatedNonLocalisedOptionText);
				}

			// Set after all conversions have run; if an exception is thrown part-way, the
			// conversions already made stay in place and the flag is left as it was.
			IsDirty = true;
		}

		/// <summary>
		/// Writes the whole scene to pathName through GetObjectData, replacing any file already
		/// there. PathName is not changed, so after saving to a new path the scene still reports
		/// its old path until the caller sets it.
		/// </summary>
		public void Save(string pathName)
		{
			BinaryFormatter b;																//serialiser

			// Makes sure the selrovel entries are written. The flag is never cleared here, so if
			// it was already on, an empty dictionary is still written.
			if (this.SelrovelCharacterData.Count > 0) this.ContainsSelrovelData = true;
			b = new BinaryFormatter();															//new serialiser
			using (Stream s = File.Create(pathName))												//open stream
			{
				b.Serialize(s, this);															//serialise
			}
			// Reached only after Serialize returns; if writing throws, the scene stays dirty.
			this.IsDirty = false;
		}



		# region RESOURCES

		/// <summary>
		/// A lazy iterator over the live dictionary, so adding or removing audio resources while it
		/// is being enumerated throws InvalidOperationException.
		/// </summary>
		public IEnumerable<Guid> AudioResourceGuids
		{
			get
			{
				foreach (KeyValuePair<Guid, EmbeddedResource> d in this.audioResources)
					yield return d.Key;
			}
		} 

		/// <summary>
		/// Throws ArgumentException if the Guid is already embedded; UpdateAudioResource is the
		/// call that replaces an existing entry.
		/// </summary>
		public void AddAudioResource(Guid resourceGuid, ResourcePackagePair audioPackagePair)
		{
			this.audioResources.Add(resourceGuid, new EmbeddedResource(resourceGuid, audioPackagePair));
		}
		/// <summary>
		/// Does nothing if the Guid is not embedded.
		/// </summary>
		public void RemoveAudioResource(Guid resourceGuid)
		{
			this.audioResources.Remove(resourceGuid);
		}
		/// <summary>
		/// Throws KeyNotFoundException if the Guid is not embedded. The entry is built from the
		/// embedded copy's name, file time and size.
		/// </summary>
		public ResourcePackageEntry GetAudioResourceEntry(Guid guid)
		{
			return new ResourcePackageEntry(audioResources[guid].Name, audioResources[guid].FileTime, audioResources[guid].FileSize);
		}
		/// <summary>
		/// Adds the entry if it is absent and replaces it otherwise, building a new
		/// EmbeddedResource from the pair.
		/// </summary>
		public void UpdateAudioResource(Guid guid, ResourcePackagePair audioPackagePair)
		{
			this.audioResources[guid] = new EmbeddedResource(guid, audioPackagePair);
		}
		/// <summary>
		/// Called by Load for files at version 7 or later; each entry is passed with its Guid to
		/// the pair's AddEmbeddedResourceIfNewer.
		/// </summary>
		private void ExtractAudioResources(ResourcePackagePair audioPackagePair)
		{
			foreach (KeyValuePair<Guid, EmbeddedResource> d in this.audioResources)
				audioPackagePair.AddEmbeddedResourceIfNewer(d.Key, d.Value);
		}

		/// <summary>
		/// Same pattern as the audio group: a lazy view over animationResources that must not be
		/// enumerated while that dictionary changes.
		/// </summary>
		public IEnumerable<Guid> AnimationResourceGuids
		{
			get
			{
				foreach (KeyValuePair<Guid, EmbeddedResource> d in this.animationResources)
					yield return d.Key;
			}
		} 

		/// <summary>
		/// Throws ArgumentException on a duplicate Guid, like AddAudioResource.
		/// </summary>
		public void AddAnimationResource(Guid resourceGuid, ResourcePackagePair packagePair)
		{
			this.animationResources.Add(resourceGuid, new EmbeddedResource(resourceGuid, packagePair));
		}
		public void RemoveAnimationResource(Guid resourceGuid)
		{
			this.animationResources.Remove(resourceGuid);
		}
		public ResourcePackageEntry GetAnimationResourceEntry(Guid guid)
		{
			return new ResourcePackageEntry(animationResources[guid].Name, animationResources[guid].FileTime, animationResources[guid].FileSize);
		}
		public void UpdateAnimationResource(Guid guid, ResourcePackagePair packagePair)
		{
			this.animationResources[guid] = new EmbeddedResource(guid, packagePair);
		}
		/// <summary>
		/// Called by Load in the same version-7 step as the audio group.
		/// </summary>
		private void ExtractAnimationResources(ResourcePackagePair packagePair)
		{
			foreach (KeyValuePair<Guid, EmbeddedResource> d in this.animationResources)
				packagePair.AddEmbeddedResourceIfNewer(d.Key, d.Value);
		}

		/// <summary>
		/// The five Set methods differ only in which layout slot they pass by reference to
		/// SetThemeGuid.
		/// </summary>
		public void SetCollectionLayoutGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref this.collectionLayoutGuid, newGuid, packagePair);
		}

		public void SetCommunicationLayoutGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref this.communicationLayoutGuid, newGuid, packagePair);
		}

		public void SetConversationLayoutGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref this.conversationLayoutGuid, newGuid, packagePair);
		}

		public void SetHUDGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref this.hudGuid, newGuid, packagePair);
		}

		public void SetInventoryGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref this.inventoryGuid, newGuid, packagePair);
		}

		/// <summary>
		/// Changes one layout slot and its embedded copy together, and does nothing when the Guid
		/// is unchanged. Otherwise the copy under the old Guid is dropped, and a copy for the new
		/// Guid is embedded unless it is Empty or a system resource. The slot then takes the new
		/// Guid and the scene is marked dirty. Example: moving the hud slot from a user resource to
		/// Guid.Empty removes its copy, embeds nothing and leaves hudGuid Empty.
		/// </summary>
		private void SetThemeGuid(ref Guid guid, Guid newGuid, ResourcePackagePair packagePair)
		{
			//remove old theme resource
			if (guid != newGuid)
			{
				// The ContainsKey test lets an old Guid with no embedded copy, such as Empty or a
				// system resource, pass without error.
				if (themeResources.ContainsKey(guid)) themeResources.Remove(guid);

				//add new theme resource
				if (newGuid != Guid.Empty && !packagePair.SystemResourceExists(newGuid))
					themeResources.Add(newGuid, new EmbeddedResource(newGuid, packagePair));

				//set internal guid
				guid = newGuid;
				this.IsDirty = true;
			}//end if
		}//end SetThemeGuid

		/// <summary>
		/// Called by Load for version 8 or later. Each slot's copy goes only to that slot's own
		/// package pair, and slots with no embedded copy, such as system resources or Empty, are
		/// skipped.
		/// </summary>
		private void ExtractThemeResources(ResourcePackagePair collectionLayoutPackagePair, ResourcePackagePair communicationLayoutPackagePair, ResourcePackagePair conversationLayoutPackagePair, ResourcePackagePair hudPackagePair, ResourcePackagePair inventoryPackagePair)
		{
			if (themeResources.ContainsKey(collectionLayoutGuid))
				collectionLayoutPackagePair.AddEmbeddedResourceIfNewer(collectionLayoutGuid, themeResources[collectionLayoutGuid]);
			if (themeResources.ContainsKey(communicationLayoutGuid))
				communicationLayoutPackagePair.AddEmbeddedResourceIfNewer(communicationLayoutGuid, themeResources[communicationLayoutGuid]);
			if (themeResources.ContainsKey(conversationLayoutGuid))
				conversationLayoutPackagePair.AddEmbeddedResourceIfNewer(conversationLayoutGuid, themeResources[conversationLayoutGuid]);
			if (themeResources.ContainsKey(hudGuid))
				hudPackagePair.AddEmbeddedResourceIfNewer(hudGuid, themeResources[hudGuid]);
			if (themeResources.ContainsKey(inventoryGuid))
				inventoryPackagePair.AddEmbeddedResourceIfNewer(inventoryGuid, themeResources[inventoryGuid]);
		}

		/// <summary>
		/// Same pattern as the audio group; Load extracts this group for files at version 9 or
		/// later.
		/// </summary>
		public IEnumerable<Guid> VideoResourceGuids
		{
			get
			{
				foreach (KeyValuePair<Guid, EmbeddedResource> d in this.videoResources)
					yield return d.Key;
			}
		} 

		public void AddVideoResource(Guid resourceGuid, ResourcePackagePair videoPackagePair)
		{
			this.videoResources.Add(resourceGuid, new EmbeddedResource(resourceGuid, videoPackagePair));
		}
		public void RemoveVideoResource(Guid resourceGuid)
		{
			this.videoResources.Remove(resourceGuid);
		}
		public ResourcePackageEntry GetVideoResourceEntry(Guid guid)
		{
			return new ResourcePackageEntry(videoResources[guid].Name, videoResources[guid].FileTime, videoResources[guid].FileSize);
		}
		public void UpdateVideoResource(Guid guid, ResourcePackagePair videoPackagePair)
		{
			this.videoResources[guid] = new EmbeddedResource(guid, videoPackagePair);
		}
		private void ExtractVideoResources(ResourcePackagePair videoPackagePair)
		{
			foreach (KeyValuePair<Guid, EmbeddedResource> d in this.videoResources)
				videoPackagePair.AddEmbeddedResourceIfNewer(d.Key, d.Value);
		}
		/// <summary>
		/// Writes each embedded image back under the application folder at its relative key,
		/// skipping entries whose combined path resolves outside that folder. With the folder
		/// C:\App, Images\a.png is written to C:\App\Images\a.png, while ..\b.png resolves to
		/// C:\b.png and is skipped.
		/// </summary>
		private void ExtractImageResources()
		{
			foreach (KeyValuePair<string, EmbeddedFile> d in this.imageResources)
			{
				// Path.Combine returns the key unchanged when the key is rooted, so an absolute
				// key is caught by the folder check on the next line.
				string relativePathName = Path.Combine(Application.StartupPath, d.Key);
				if (!IsInsideFolder(Application.StartupPath, relativePathName)) continue;
				d.Value.Extract(relativePathName);
			}
		} 
		/// <summary>
		/// Tests whether pathName, after . and .. segments are resolved, lies below baseFolder. The
		/// base gets exactly one trailing separator, so C:\App matches C:\App\x but not
		/// C:\AppData\x, and C:\App itself returns false. The comparison ignores case.
		/// </summary>
		public static bool IsInsideFolder(string baseFolder, string pathName)
		{
			string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(pathName);
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}
		public void ClearImageResources()
		{
			this.imageResources.Clear();
		}
		/// <summary>
		/// Stores the relative path as the key and builds the EmbeddedFile from the full path under
		/// the application folder; a duplicate key throws ArgumentException.
		/// </summary>
		public void AddImageResource(string relativePathName)
		{
			string pathName = Path.Combine(Application.StartupPath, relativePathName);
			this.imageResources.Add(relativePathName, new EmbeddedFile(pathName));
		}

		/// <summary>
		/// Unlike the image and hand-coded adders, this one ignores a path that is already present
		/// instead of throwing.
		/// </summary>
		public void AddUserDefinedResource(string relativePathName)
		{
			if (!this.userDefinedResources.ContainsKey(relativePathName))
			{
				string pathName = Path.Combine(Application.StartupPath, relativePathName);
				this.userDefinedResources.Add(relativePathName, new EmbeddedFile(pathName));
			}
		}
		/// <summary>
		/// Called by Load for version 13 or later, with the same folder check as the image group.
		/// </summary>
		private void ExtractUserDefinedResources()
		{
			foreach (KeyValuePair<string, EmbeddedFile> d in this.userDefinedResources)
			{
				string relativePathName = Path.Combine(Application.StartupPath, d.Key);
				if (!IsInsideFolder(Application.StartupPath, relativePathName)) continue;
				d.Value.Extract(relativePathName);
			}
		}
		/// <summary>
		/// Returns the dictionary's live key collection, so it reflects later Add and Clear calls
		/// rather than a snapshot.
		/// </summary>
		public IEnumerable GetUserDefinedResourceFilePaths()
		{
			return this.userDefinedResources.Keys;
		}
		public void ClearUserDefinedResources()
		{
			this.userDefinedResources.Clear();
		}
		public void ClearHandCodedFiles()
		{
			this.handCodedFiles.Clear();
		}
		/// <summary>
		/// A duplicate key throws ArgumentException.
		/// </summary>
		public void AddHandCodedFile(string relativePathName)
		{
			string pathName = Path.Combine(Application.StartupPath, relativePathName);
			this.handCodedFiles.Add(relativePathName, new EmbeddedFile(pathName));
		}
		/// <summary>
		/// Public, unlike the other extractors, but it applies the same folder check under the
		/// application folder.
		/// </summary>
		public void ExtractHandCodedFiles()
		{
			foreach (KeyValuePair<string, EmbeddedFile> d in this.handCodedFiles)
			{
				string relativePathName = Path.Combine(Application.StartupPath, d.Key);
				if (!IsInsideFolder(Application.StartupPath, relativePathName)) continue;
				d.Value.Extract(relativePathName);
			}
		}
		/// <summary>
		/// Keys are relative to StartupPath\Particles, and containment is checked against that
		/// folder, so a key resolving anywhere else is skipped, even inside the application folder.
		/// Load calls this for version 12 or later.
		/// </summary>
		private void ExtractParticleResources()
		{
			foreach (KeyValuePair<string, EmbeddedFile> d in this.particleResources)
			{
				string relativePathName = Path.Combine(Application.StartupPath, "Particles", d.Key);
				if (!IsInsideFolder(Path.Combine(Application.StartupPath, "Particles"), relativePathName)) continue;
				d.Value.Extract(relativePathName);
			}
		}
		public void ClearParticleResources()
		{
			this.particleResources.Clear();
		}
		/// <summary>
		/// Builds the source path under the Particles folder; a duplicate key throws
		/// ArgumentException.
		/// </summary>
		public void AddParticleResource(string relativePathName)
		{
			string pathName = Path.Combine(Application.StartupPath, "Particles", relativePathName);
			this.particleResources.Add(relativePathName, new EmbeddedFile(pathName));
		}
		/// <summary>
		/// Refreshes the embedded copy only when the pair holds the Guid as a user resource, adding
		/// or replacing it; otherwise nothing changes. It does not check whether any layout slot
		/// uses the Guid.
		/// </summary>
		public void UpdateThemeResource(Guid guid, ResourcePackagePair packagePair)
		{
			if (packagePair.UserResourceExists(guid)) this.themeResources[guid] = new EmbeddedResource(guid, packagePair);		//update user resources only
		}

		/// <summary>
		/// Same pattern as the audio group; Load extracts this group for files at version 13 or
		/// later.
		/// </summary>
		public IEnumerable<Guid> FlashResourceGuids
		{
			get
			{
				foreach (KeyValuePair<Guid, EmbeddedResource> d in this.flashResources)
					yield return d.Key;
			}
		} 

		public void AddFlashResource(Guid resourceGuid, ResourcePackagePair flashPackagePair)
		{
			this.flashResources.Add(resourceGuid, new EmbeddedResource(resourceGuid, flashPackagePair));
		}
		public void RemoveFlashResource(Guid resourceGuid)
		{
			this.flashResources.Remove(resourceGuid);
		}
		public ResourcePackageEntry GetFlashResourceEntry(Guid guid)
		{
			return new ResourcePackageEntry(flashResources[guid].Name, flashResources[guid].FileTime, flashResources[guid].FileSize);
		}
		public void UpdateFlashResource(Guid guid, ResourcePackagePair flashPackagePair)
		{
			this.flashResources[guid] = new EmbeddedResource(guid, flashPackagePair);
		}
		private void ExtractFlashResources(ResourcePackagePair flashPackagePair)
		{
			foreach (KeyValuePair<Guid, EmbeddedResource> d in this.flashResources)
				flashPackagePair.AddEmbeddedResourceIfNewer(d.Key, d.Value);
		}

		/// <summary>
		/// Kept separately from the hud layout slot in themeResources, although Load extracts both
		/// into the same hud package pair.
		/// </summary>
		public IEnumerable<Guid> HudResourceGuids
		{
			get
			{
				foreach (KeyValuePair<Guid, EmbeddedResource> d in this.hudResources)
					yield return d.Key;
			}
		} 

		public void AddHudResource(Guid resourceGuid, ResourcePackagePair hudPackagePair)
		{
			this.hudResources.Add(resourceGuid, new EmbeddedResource(resourceGuid, hudPackagePair));
		}
		public void RemoveHudResource(Guid resourceGuid)
		{
			this.hudResources.Remove(resourceGuid);
		}
		public ResourcePackageEntry GetHudResourceEntry(Guid guid)
		{
			return new ResourcePackageEntry(hudResources[guid].Name, hudResources[guid].FileTime, hudResources[guid].FileSize);
		}
		public void UpdateHudResource(Guid guid, ResourcePackagePair hudPackagePair)
		{
			this.hudResources[guid] = new EmbeddedResource(guid, hudPackagePair);
		}
		/// <summary>
		/// Called last in Load's version-13 step.
		/// </summary>
		private void ExtractHudResources(ResourcePackagePair hudPackagePair)
		{
			foreach (KeyValuePair<Guid, EmbeddedResource> d in this.hudResources)
				hudPackagePair.AddEmbeddedResourceIfNewer(d.Key, d.Value);
		}
		#endregion
	} //end SceneFile
} //end namespace
