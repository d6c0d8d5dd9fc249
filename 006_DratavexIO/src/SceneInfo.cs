/*
 * Holds the relative path, name and GUID that identify a scene, and handles its own binary
 * serialization through ISerializable. GetObjectData writes a version number and the three fields
 * under fixed string keys, and the private serialization constructor reads the three fields back
 * by the same keys, so the keys in both must stay identical.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dratavex.IO
{
	/// <summary>
	/// This contains the minimum information to identify a scene from any user space.
	/// </summary>
	[Serializable()]
	public class SceneInfo : ISerializable
	{
		/// <summary>
		/// Static, so it is shared by every instance and written with each serialized object.
		/// </summary>
		static uint currentVersion = 1;
		string relativePathName;
		string sceneName;
		Guid sceneGuid;

		#region ISerializable Implementation
		/// <summary>
		/// ISerializable: Custom handling of serialization.
		/// </summary>
		/// <param name="info">Info to add</param>
		/// <param name="context">Unused</param>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The reading constructor does not read this version value back.
			info.AddValue( "currentVersion", currentVersion );
			info.AddValue( "relativePathName", this.relativePathName );
			info.AddValue( "sceneName", this.sceneName );
			info.AddValue( "sceneGuid", this.sceneGuid );
		}

		public SceneInfo( string relativePathName, string sceneName, Guid sceneGuid )
		{
			this.relativePathName = relativePathName;
			this.sceneName = sceneName;
			this.sceneGuid = sceneGuid;
		}

		/// <summary>
		/// The formatter calls this when deserializing; GetString and GetValue throw if a key was
		/// not written.
		/// </summary>
		private SceneInfo(SerializationInfo info, StreamingContext context)
		{
			this.relativePathName = info.GetString("relativePathName");
			this.sceneName = info.GetString("sceneName");
			this.sceneGuid = (Guid)info.GetValue("sceneGuid", typeof(Guid));
		}
		#endregion
		
		#region Accessors
		public string RelativePathName
		{
			get
			{
				return relativePathName;
			}
			set
			{
				relativePathName = value;
			}
		}

		public string SceneName
		{
			get
			{
				return sceneName;
			}
			set
			{
				sceneName = value;
			}
		}

		public Guid SceneGuid
		{
			get
			{
				return sceneGuid;
			}
			set
			{
				sceneGuid = value;
			}
		}
		#endregion
	}
}
