using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using Dratavex.Theme;
using Dratavex.Resource;
using Dratavex.Utils;

namespace Dratavex.IO
{
	/// <summary>
	/// Represents a Dratavex learning journey file.
	/// </summary>
	[Serializable()]
	public class LearningJourneyFile : ISerializable
	{
		/// <summary>
		/// The file identifier.
		/// </summary>
		private static string fileID = "JourneyFile";

		/// <summary>
		/// The current version of the learning journey file format. Must be incremented when serializable fields change.
		/// </summary>
		private static uint currentVersion = 16;

		/// <summary>
		/// Gets the name of the default locale.
		/// </summary>
		private static string defaultLocaleName = "Default";

		/// <summary>
		/// Gets the default collect text.
		/// </summary>
		private static string defaultCollectText = "Collect";

		/// <summary>
		/// Gets the default leave text.
		/// </summary>
		private static string defaultLeaveText = "Leave";

		/// <summary>
		/// The GUID for the learning journey.
		/// </summary>
		private Guid journeyGuid;

		/// <summary>
		/// The scene file pathnames.
		/// </summary>
		private List<string> sceneFiles;

		/// <summary>
		/// The scene file info.
		/// </summary>
		private List<SceneInfo> sceneFileInfo;

		/// <summary>
		/// The indicator that says whether not data in the learning journey file has changed since the file was last saved.
		/// </summary>
		private bool isDirty;

		/// <summary>
		/// The list of counters in the journey.
		/// </summary>
		private List<CounterData> counterData;

		/// <summary>
		/// The list of logic variables in the journey.
		/// </summary>
		private List<LogicVariableData> logicVariableData;

		/// <summary>
		/// The latest directory to which the project has been exported.
		/// </summary>
		private string lastExportDirectory;

		/// <summary>
		/// The pathname for the journey file.
		/// </summary>
		private string pathName;

		/// <summary>
		/// The dictionary of locales defined in the journey.
		/// </summary>
		private Dictionary<Guid, LocaleInfo> locales;

		/// <summary>
		/// The GUID of the currently selected locale.
		/// </summary>
		private Guid currentLocaleGuid;

		/// <summary>
		/// The GUID of the locale used for the last build.
		/// </summary>
		private Guid lastExportedLocaleGuid;

		/// <summary>
		/// The platform used for the last build.
		/// </summary>
		private string lastExportedPlatform;

		/// <summary>
		/// The configuration settings resource.
		/// </summary>
		private ConfigSettings configSettings;

		/// <summary>
		/// The default scene settings.
		/// </summary>
		private DefaultSceneSettings defaultSceneSettings;

		/// <summary>
		/// The GUID of the last edited scene.
		/// </summary>
		private Guid lastEditedScene;

		/// <summary>
		/// The GUID of the collection layout.
		/// </summary>
		private Guid collectionLayoutGuid;

		/// <summary>
		/// The GUID of the communication layout.
		/// </summary>
		private Guid communicationLayoutGuid;

		/// <summary>
		/// The GUID of the conversation layout.
		/// </summary>
		private Guid conversationLayoutGuid;

		/// <summary>
		/// The GUID of the HUD.
		/// </summary>
		private Guid hudGuid;

		/// <summary>
		/// The GUID of the loading screen.
		/// </summary>
		private Guid loadingScreenGuid;

		/// <summary>
		/// The GUID of the inventory.
		/// </summary>
		private Guid inventoryGuid;
		
		/// <summary>
		/// Gets the embedded resources for the journey.
		/// </summary>
		private SortedDictionary<Guid, EmbeddedResource> embeddedResources;

		/// <summary>
		/// Gets the version of the file that was loaded. This may be an older version which has been updated to the current version when loaded.
		/// </summary>
		private uint loadedVersion;

		#region ISerializable Members

		/// <summary>
		/// Gets object data for serialization.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("fileID", fileID);
			info.AddValue("journeyGuid", journeyGuid);
			info.AddValue("productName", ThemeManager.ProductName);
            info.AddValue("lastEditedScene", LastEditedScene);
			info.AddValue("version", currentVersion);
			info.AddValue("sceneFileInfo", sceneFileInfo);
			info.AddValue("counterData", counterData);
			info.AddValue("logicVariableData", logicVariableData);
			info.AddValue("lastExportDirectory", lastExportDirectory);
			info.AddValue("locales", locales);
			info.AddValue("currentLocaleGuid", currentLocaleGuid);
			info.AddValue("lastExportedLocaleGuid", lastExportedLocaleGuid);
			info.AddValue("lastExportedPlatform", lastExportedPlatform);
			info.AddValue("collectionLayoutGuid", collectionLayoutGuid);
			info.AddValue("conversationLayoutGuid", conversationLayoutGuid);
			info.AddValue("communicationLayoutGuid", communicationLayoutGuid);
			info.AddValue("hudGuid", hudGuid);
			info.AddValue("loadingScreenGuid", loadingScreenGuid);
			info.AddValue("inventoryGuid", inventoryGuid);
			info.AddValue("embeddedResources", embeddedResources);
			info.AddValue("configSettings", configSettings);
			info.AddValue("defaultSceneSettings", defaultSceneSettings);
		}

		/// <summary>
		/// A new journey at pathName using the given theme layouts, with one default locale.
		/// </summary>
		public LearningJourneyFile(string pathName, Guid collectionLayoutGuid, Guid communicationLayoutGuid, Guid conversationLayoutGuid, Guid inventoryGuid, Guid hudGuid, Guid loadingScreenGuid)
		{
			this.pathName = pathName;
			this.journeyGuid = Guid.NewGuid();
			this.loadedVersion = currentVersion;
			this.isDirty = true;
			this.sceneFileInfo = new List<SceneInfo>();
			this.counterData = new List<CounterData>();
			this.logicVariableData = new List<LogicVariableData>();
			this.lastExportedPlatform = "Standalone";
			this.lastExportDirectory = "";
			this.locales = new Dictionary<Guid, LocaleInfo>();
			this.currentLocaleGuid = Guid.NewGuid();
			this.locales.Add(currentLocaleGuid, new LocaleInfo(defaultLocaleName, defaultCollectText, defaultLeaveText));
			this.lastExportedLocaleGuid = currentLocaleGuid;
			this.collectionLayoutGuid = collectionLayoutGuid;
			this.communicationLayoutGuid = communicationLayoutGuid;
			this.conversationLayoutGuid = conversationLayoutGuid;
			this.inventoryGuid = inventoryGuid;
			this.hudGuid = hudGuid;
			this.loadingScreenGuid = loadingScreenGuid;
			this.embeddedResources = new SortedDictionary<Guid, EmbeddedResource>();
			this.configSettings = new ConfigSettings();
			this.defaultSceneSettings = new DefaultSceneSettings();
		}

		private LearningJourneyFile(SerializationInfo info, StreamingContext context)
		{
			string loadedFileID = info.GetString("fileID");
			if (loadedFileID != fileID)
			{
				throw new ApplicationException("invalid fileID when loading journey file");
			}

			loadedVersion = info.GetUInt32("version");
			ProductName = info.GetString("productName");
			journeyGuid = (Guid)info.GetValue("journeyGuid", typeof(Guid));
			lastEditedScene = (Guid)info.GetValue("lastEditedScene", typeof(Guid));
			sceneFileInfo = (List<SceneInfo>)info.GetValue("sceneFileInfo", typeof(List<SceneInfo>));
			counterData = (List<CounterData>)info.GetValue("counterData", typeof(List<CounterData>));
			logicVariableData = (List<LogicVariableData>)info.GetValue("logicVariableData", typeof(List<LogicVariableData>));
			lastExportDirectory = info.GetString("lastExportDirectory");
			locales = (Dictionary<Guid, LocaleInfo>)info.GetValue("locales", typeof(Dictionary<Guid, LocaleInfo>));
			currentLocaleGuid = (Guid)info.GetValue("currentLocaleGuid", typeof(Guid));
			lastExportedLocaleGuid = (Guid)info.GetValue("lastExportedLocaleGuid", typeof(Guid));
			lastExportedPlatform = info.GetString("lastExportedPlatform");
			collectionLayoutGuid = (Guid)info.GetValue("collectionLayoutGuid", typeof(Guid));
			conversationLayoutGuid = (Guid)info.GetValue("conversationLayoutGuid", typeof(Guid));
			communicationLayoutGuid = (Guid)info.GetValue("communicationLayoutGuid", typeof(Guid));
			hudGuid = (Guid)info.GetValue("hudGuid", typeof(Guid));
			loadingScreenGuid = (Guid)info.GetValue("loadingScreenGuid", typeof(Guid));
			inventoryGuid = (Guid)info.GetValue("inventoryGuid", typeof(Guid));
			embeddedResources = (SortedDictionary<Guid, EmbeddedResource>)info.GetValue("embeddedResources", typeof(SortedDictionary<Guid, EmbeddedResource>));
			configSettings = (ConfigSettings)info.GetValue("configSettings", typeof(ConfigSettings));
			defaultSceneSettings = (DefaultSceneSettings)info.GetValue("defaultSceneSettings", typeof(DefaultSceneSettings));
		}

		#endregion

		#region Theme Methods

		/// <summary>
		/// Sets a new collection layout GUID.
		/// </summary>
		/// <param name="newGuid">The GUID of the new collection layout.</param>
		/// <param name="packagePair">The resource package pair.</param>
		public void SetCollectionLayoutGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref collectionLayoutGuid, newGuid, packagePair);
		}

		/// <summary>
		/// Sets a new communication layout GUID.
		/// </summary>
		/// <param name="newGuid">The GUID of the new communication layout.</param>
		/// <param name="packagePair">The resource package pair.</param>
		public void SetCommunicationLayoutGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref communicationLayoutGuid, newGuid, packagePair);
		}

		/// <summary>
		/// Sets a new conversation layout GUID.
		/// </summary>
		/// <param name="newGuid">The GUID of the new conversation layout.</param>
		/// <param name="packagePair">The resource package pair.</param>
		public void SetConversationLayoutGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref conversationLayoutGuid, newGuid, packagePair);
		}

		/// <summary>
		/// Sets a new HUD GUID.
		/// </summary>
		/// <param name="newGuid">The GUID of the new HUD.</param>
		/// <param name="packagePair">The resource package pair.</param>
		public void SetHUDGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref hudGuid, newGuid, packagePair);
		}

		/// <summary>
		/// Sets a new loading screen GUID.
		/// </summary>
		/// <param name="newGuid">The GUID of the new loading screen.</param>
		/// <param name="packagePair">The resource package pair.</param>
		public void SetLoadingScreenGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref loadingScreenGuid, newGuid, packagePair);
		}

		/// <summary>
		/// Sets a new inventory GUID.
		/// </summary>
		/// <param name="newGuid">The GUID of the new inventory.</param>
		/// <param name="packagePair">The resource package pair.</param>
		public void SetInventoryGuid(Guid newGuid, ResourcePackagePair packagePair)
		{
			SetThemeGuid(ref inventoryGuid, newGuid, packagePair);
		}

		/// <summary>
		/// Sets a new theme resource GUID and updates the embedded resources.
		/// </summary>
		/// <param name="guid">The theme GUID field to set.</param>
		/// <param name="newGuid">The GUID of the new theme resource.</param>
		/// <param name="packagePair">The resource package pair.</param>
		private void SetThemeGuid(ref Guid guid, Guid newGuid, ResourcePackagePair packagePair)
		{
			if (embeddedResources.ContainsKey(guid))
			{
				if (guid == newGuid)
				{
					string pathName = packagePair.GetUserResourcePathName(guid);
					FileInfo fileInfo = new FileInfo(pathName);                       // file info for resource

					// If embedded resource is newer than user resource, keep it (i.e., embedded resource was imported from another product version).
					if (embeddedResources[guid].FileTime > fileInfo.LastWriteTime.ToFileTime())
					{
						return;
					}
				}

				// Otherwise, remove embedded resource.
				embeddedResources.Remove(guid);
			}

			if (!packagePair.SystemResourceExists(newGuid))
			{
				embeddedResources.Add(newGuid, new EmbeddedResource(newGuid, packagePair));
			}

			guid = newGuid;
			isDirty = true;
		}

		#endregion

		#region Scene File Members

		/// <summary>
		/// Sets the last edited scene GUID.
		/// </summary>
		/// <param name="guid">The GUID of the last edited scene.</param>
		private void SetLastEditedScene(Guid guid)
		{
			if (guid != Guid.Empty)
			{
				if (!ContainsScene(guid))
				{
					guid = Guid.Empty;
				}
			}

			lastEditedScene = guid;
			isDirty = true;
		}

		/// <summary>
		/// Gets the scene info for a specified GUID.
		/// </summary>
		/// <param name="guid">GUID of the specified scene.</param>
		/// <returns>The scene info. Returns null if GUID is not found or is equal to Guid.Empty. </returns>
		public SceneInfo GetScene(Guid guid)
		{
			foreach (SceneInfo scene in sceneFileInfo)
			{
				if (scene.SceneGuid == guid)
				{
					return scene;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the scene info for the last edited scene.
		/// </summary>
		/// <returns>The scene info.</returns>
		public SceneInfo GetLastEditedSceneInfo()
		{
			return GetScene(LastEditedScene);
		}

		/// <summary>
		/// Determines whether the journey file file contains a specified scene GUID.
		/// </summary>
		/// <param name="guid">GUID of the specified scene.</param>
		/// <returns>True if the scene is in the journey file.</returns>
		public bool ContainsScene(Guid guid)
		{
			return (GetScene(guid) != null);
		}

		#endregion

		#region File Methods

		/// <summary>
		/// Extracts embedded theme resources if they are newer than the corresponding user resources.
		/// </summary>
		/// <param name="collectionLayoutPackagePair">The resource package pair for the collection layout.</param>
		/// <param name="communicationLayoutPackagePair">The resource package pair for the communication layout.</param>
		/// <param name="conversationLayoutPackagePair">The resource package pair for the conversation layout.</param>
		/// <param name="hudPackagePair">The resource package pair for the HUD.</param>
		/// <param name="loadingScreenPackagePair">The resource package pair for the loading screen.</param>
		/// <param name="inventoryPackagePair">The resource package pair for the inventory.</param>
		private void ExtractThemeResources(ResourcePackagePair collectionLayoutPackagePair, ResourcePackagePair communicationLayoutPackagePair, ResourcePackagePair conversationLayoutPackagePair, ResourcePackagePair hudPackagePair, ResourcePackagePair loadingScreenPackagePair, ResourcePackagePair inventoryPackagePair)
		{
			if (embeddedResources.ContainsKey(collectionLayoutGuid))
			{
				collectionLayoutPackagePair.AddEmbeddedResourceIfNewer(collectionLayoutGuid, embeddedResources[collectionLayoutGuid]);
			}

			if (embeddedResources.ContainsKey(communicationLayoutGuid))
			{
				communicationLayoutPackagePair.AddEmbeddedResourceIfNewer(communicationLayoutGuid, embeddedResources[communicationLayoutGuid]);
			}

			if (embeddedResources.ContainsKey(conversationLayoutGuid))
			{
				conversationLayoutPackagePair.AddEmbeddedResourceIfNewer(conversationLayoutGuid, embeddedResources[conversationLayoutGuid]);
			}

			if (embeddedResources.ContainsKey(hudGuid))
			{
				hudPackagePair.AddEmbeddedResourceIfNewer(hudGuid, embeddedResources[hudGuid]);
			}

			if (embeddedResources.ContainsKey(loadingScreenGuid))
			{
				loadingScreenPackagePair.AddEmbeddedResourceIfNewer(loadingScreenGuid, embeddedResources[loadingScreenGuid]);
			}

			if (embeddedResources.ContainsKey(inventoryGuid) && inventoryPackagePair != null)
			{
				inventoryPackagePair.AddEmbeddedResourceIfNewer(inventoryGuid, embeddedResources[inventoryGuid]);
			}
		}

		#endregion

		#region Serialization Methods

		/// <summary>
		/// Updates from an older version to the current version.
		/// </summary>
		/// <param name="loadedVersion">The earlier version to update from.</param>
		private void UpdateFromVersion(uint loadedVersion)
		{
			if (loadedVersion < 3)
			{
				isDirty = true;
				lastExportedPlatform = "Standalone";

				logicVariableData = new List<LogicVariableData>();
				foreach (CounterData counter in counterData)
				{
					logicVariableData.Add(new LogicVariableData(LogicVariableData.ContextType.Journey, counter.Name, LogicVariableData.VariableType.WholeNumber));
				}
			}

			if (loadedVersion < 4)
			{
				locales = new Dictionary<Guid, LocaleInfo>();
				currentLocaleGuid = Guid.NewGuid();
				locales.Add(currentLocaleGuid, new LocaleInfo(defaultLocaleName, defaultCollectText, defaultLeaveText));
			}

			if (loadedVersion < 5)
			{
				lastExportedLocaleGuid = currentLocaleGuid;
			}
		}

		/// <summary>
		/// Saves the learning journey.
		/// </summary>
		/// <param name="pathName">The pathname for the learning journey file.</param>
		public void Save(string pathName)
		{
			BinaryFormatter f = new BinaryFormatter();
			Stream s = File.Create(pathName);
			f.Serialize(s, this);
			s.Close();
			isDirty = false;
		}

		/// <summary>
		/// Loads an existing learning journey file.
		/// </summary>
		/// <param name="pathName">The path name.</param>
		/// <param name="collectionLayoutPackagePair">The resource package pair for the collection layout.</param>
		/// <param name="communicationLayoutPackagePair">The resource package pair for the communication layout.</param>
		/// <param name="conversationLayoutPackagePair">The resource package pair for the conversation layout.</param>
		/// <param name="hudPackagePair">The resource package pair for the HUD.</param>
		/// <param name="loadingScreenPackagePair">The resource package pair for the loading screen.</param>
		/// <param name="inventoryPackagePair">The resource package pair for the inventory.</param>
		/// <returns>The learning journey file.</returns>
		public static LearningJourneyFile Load(string pathName, ResourcePackagePair collectionLayoutPackagePair, ResourcePackagePair communicationLayoutPackagePair, ResourcePackagePair conversationLayoutPackagePair, ResourcePackagePair hudPackagePair, ResourcePackagePair loadingScreenPackagePair, ResourcePackagePair inventoryPackagePair)
		{
			LearningJourneyFile file;
			using (Stream s = File.OpenRead(pathName))
			{
				BinaryFormatter f = new BinaryFormatter();
				f.Binder = new SavedFileBinder();
				file = (LearningJourneyFile)f.Deserialize(s);
			}

			// Update file if necessary.
			if (file.loadedVersion < currentVersion)
			{
				file.UpdateFromVersion(file.loadedVersion);
			}

			// Set pathname.
			file.PathName = pathName;

			// Extract theme resources.
			if (file.LoadedVersion >= 13)
			{
				file.ExtractThemeResources(collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, loadingScreenPackagePair, inventoryPackagePair);
			}

			else if (file.LoadedVersion >= 8)
			{
				file.ExtractThemeResources(collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, loadingScreenPackagePair, null);
			}

			return file;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the pathname for the learning journey file.
		/// </summary>
		public string PathName
		{
			get { return pathName; }
			set { pathName = value; }
		}

		/// <summary>
		/// Gets the name of the file (without the file extension).
		/// </summary>
		public string Name
		{
			get { return Path.GetFileNameWithoutExtension(pathName); }
		}

		/// <summary>
		/// Gets or sets the GUID for the learning journey.
		/// </summary>
		public Guid JourneyGuid
		{
			get { return journeyGuid; }
			set { journeyGuid = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not things in the loading journey file have changed since the file was last saved.
		/// </summary>
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}

		/// <summary>
		/// Gets the scene file info.
		/// </summary>
		public List<SceneInfo> SceneFileInfo
		{
			get { return sceneFileInfo; }
		}

		/// <summary>
		/// Gets the scene names.
		/// </summary>
		public List<string> SceneNames
		{
			get
			{
				List<string> names = new List<string>();
				foreach (SceneInfo file in sceneFileInfo)
				{
					names.Add(file.SceneName);
				}

				return names;
			}
		}

		/// <summary>
		/// Gets the scene file pathnames.
		/// </summary>
		public List<string> DeprecatedSceneFilePathNames
		{
			get { return sceneFiles; }
		}

		/// <summary>
		/// Gets or sets the list of counters in the journey.
		/// </summary>
		public List<CounterData> CounterData
		{
			get { return counterData; }
			set { counterData = value; }
		}

		/// <summary>
		/// Gets or sets the list of logic variables in the journey.
		/// </summary>
		public List<LogicVariableData> LogicVariables
		{
			get { return logicVariableData; }
			set { logicVariableData = value; }
		}

		/// <summary>
		/// Gets or sets the latest directory to which the project has been exported.
		/// </summary>
		public string LastExportDirectory
		{
			get { return lastExportDirectory; }
			set { lastExportDirectory = value; }
		}

		/// <summary>
		/// Gets the version of the file that was loaded. This may be an older version which has been updated to the current version when loaded.
		/// </summary>
		public uint LoadedVersion
		{
			get { return loadedVersion; }
		}

		/// <summary>
		/// Gets or sets the dictionary of locales defined in the journey.
		/// </summary>
		public Dictionary<Guid, LocaleInfo> Locales
		{
			get { return locales; }
			set { locales = value; }
		}

		/// <summary>
		/// Gets or sets the GUID of the currently selected locale.
		/// </summary>
		public Guid CurrentLocaleGuid
		{
			get { return currentLocaleGuid; }
			set { currentLocaleGuid = value; }
		}

		/// <summary>
		/// Gets or sets the GUID of the locale used for the last build.
		/// </summary>
		public Guid LastExportedLocaleGuid
		{
			get { return lastExportedLocaleGuid; }
			set { lastExportedLocaleGuid = value; }
		}

		/// <summary>
		/// Gets or sets the name of the platform used for the last build.
		/// </summary>
		public string LastExportedPlatform
		{
			get { return lastExportedPlatform; }
			set { lastExportedPlatform = value; }
		}

		/// <summary>
		/// Gets the currently selected locale information.
		/// </summary>
		public LocaleInfo CurrentLocale
		{
			get { return locales[currentLocaleGuid]; }
		}

		/// <summary>
		/// Gets the configuration settings resource.
		/// </summary>
		public ConfigSettings ConfigSettings
		{
			get { return configSettings; }
		}

		/// <summary>
		/// Gets the default scene settings.
		/// </summary>
		public DefaultSceneSettings DefaultSceneSettings
		{
			get { return defaultSceneSettings; }
		}

		/// <summary>
		/// Gets the GUID of the collection layout resource.
		/// </summary>
		public Guid CollectionLayoutGuid
		{
			get { return collectionLayoutGuid; }
		}

		/// <summary>
		/// Gets the GUID of the communication layout resource.
		/// </summary>
		public Guid CommunicationLayoutGuid
		{
			get { return communicationLayoutGuid; }
		}

		/// <summary>
		/// Gets the GUID of the conversation layout resource.
		/// </summary>
		public Guid ConversationLayoutGuid
		{
			get { return conversationLayoutGuid; }
		}

		/// <summary>
		/// Gets the GUID of the HUD resource.
		/// </summary>
		public Guid HUDGuid
		{
			get { return hudGuid; }
		}

		/// <summary>
		/// Gets the GUID of the loading screen resource.
		/// </summary>
		public Guid LoadingScreenGuid
		{
			get { return loadingScreenGuid; }
		}

		/// <summary>
		/// Gets the GUID of the inventory resource.
		/// </summary>
		public Guid InventoryGuid
		{
			get { return inventoryGuid; }
		}

		/// <summary>
		/// Gets the embedded resources for the journey.
		/// </summary>
		public IEnumerable<KeyValuePair<Guid, EmbeddedResource>> EmbeddedResources
		{
			get { return embeddedResources; }
		}
	
		/// <summary>
		/// Gets the product name read from the file. This field is set during deserialization.
		/// </summary>
		public string ProductName
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the GUID of the last edited scene.
		/// </summary>
		public Guid LastEditedScene
		{
			get { return lastEditedScene; }
			set { SetLastEditedScene(value); }
		}
	
		#endregion
	}
}
