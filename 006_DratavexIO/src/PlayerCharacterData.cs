/*
 * Holds the player character's model file path, start position, facing angle and name, and saves
 * and loads them through ISerializable. Setting CharacterFilePath goes through
 * UpdateCharacterFilePath, which also works out the compiled flag from the file name and, when the
 * file exists, the asset guid from its header. Those two values have no public setters. Loading
 * assigns every field straight from the stored keys, so no file is touched on load.
 */
using System;
using System.Runtime.Serialization;
using System.IO;

namespace Dratavex.IO
{
	[Serializable]
	public class PlayerCharacterData : ISerializable
	{
		#region ISerializable Members
		public void  GetObjectData(SerializationInfo info, StreamingContext context)
		{ 
		    info.AddValue( "characterFilePath", characterFilePath);
			info.AddValue( "playerStartX", this.PlayerStartX);
			info.AddValue( "playerStartY", this.PlayerStartY);
			info.AddValue( "playerStartZ", this.PlayerStartZ);
			info.AddValue( "playerAngle", this.PlayerAngle);
			info.AddValue( "playerName", this.PlayerName);
			info.AddValue( "playerNameStringGuid", this.PlayerNameStringGuid);
			info.AddValue( "isCompiled", isCompiled);
			info.AddValue( "assetGuid", assetGuid);
			info.AddValue("version", currentVersion);
		}

		/// <summary>
		/// Leaves the path null, the coordinates zero, the name empty and the asset guid Guid.Empty
		/// until the properties are set.
		/// </summary>
		public PlayerCharacterData()
		{
		}

		private PlayerCharacterData(SerializationInfo info, StreamingContext context)
		{
			// Bypasses UpdateCharacterFilePath, so isCompiled and assetGuid keep their saved
			// values even if the file has since moved or changed.
			characterFilePath = info.GetString("characterFilePath");
			playerStartX = info.GetSingle("playerStartX");
			playerStartY = info.GetSingle("playerStartY");
			playerStartZ = info.GetSingle("playerStartZ");
			playerAngle = info.GetSingle("playerAngle");
			playerName = info.GetString("playerName");
			playerNameStringGuid = (Guid)info.GetValue("playerNameStringGuid", typeof(Guid));
			isCompiled = info.GetBoolean("isCompiled");
			assetGuid = (Guid)info.GetValue("assetGuid", typeof(Guid));
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// The full path to the character model file.
		/// </summary>
		public string CharacterFilePath
		{
		    get{ return characterFilePath; }
		    set{ UpdateCharacterFilePath( value ); }
		}
		
		public float PlayerStartX
		{
		    get{ return playerStartX; }
		    set
			{ 
				playerStartX = value;
			}
		}

		public float PlayerStartY
		{
		    get{ return playerStartY; }
		    set
			{ 
				playerStartY = value;
			}
		}

		public float PlayerStartZ
		{
		    get{ return playerStartZ; }
		    set
			{ 
				playerStartZ = value;
			}
		}

		public float PlayerAngle
		{
		    get{ return playerAngle; }
		    set
			{ 
				playerAngle = value;
			}
		}
		public string PlayerName
		{
			get { return playerName; }
			set
			{
				playerName = value;
			}
		}

		public Guid PlayerNameStringGuid
		{
			get { return playerNameStringGuid; }
			set
			{
				playerNameStringGuid = value;
			}
		}
			
		/// <summary>
		/// True if the file has been compiled.
		/// </summary>
		public bool IsCompiled
		{
			get{ return isCompiled; }
		}
		
		/// <summary>
		/// If this character has been compiled then this returns the guid of its asset.
		/// </summary>
		public Guid AssetGuid
		{
			get{ return assetGuid; }
		}
				
		#endregion
		
		#region Methods
		/// <summary>
		/// Throws on null. Otherwise it resets the compiled flag and guid first, so a path change
		/// never keeps the old asset's guid. For example, "hero.compiledcharacter" that is missing
		/// on disk gives IsCompiled true but AssetGuid Guid.Empty, and "hero.mesh" gives false and
		/// Guid.Empty.
		/// </summary>
		private void  UpdateCharacterFilePath( string newFilePath)
		{
			// Attempt to retrieve the guid and name of the asset for the given file.
			if (newFilePath != null)
			{
				characterFilePath = newFilePath;
				isCompiled = false;
				assetGuid = Guid.Empty;
				
				// The extension test uses ==, so it is case-sensitive: ".CompiledCharacter" is
				// treated as uncompiled.
				if( Path.GetExtension(newFilePath) == ".compiledcharacter" )
				{
					isCompiled = true;
				
					if( File.Exists( newFilePath ) )
					{
						CompiledCharacterFile header = CompiledCharacterFile.LoadHeader(newFilePath);

						assetGuid = header.AssetGuid;
					}
				}
			}
			else
				throw new ArgumentNullException("newFilePath can not be null");
		}
		#endregion
		
		#region Members
		static int currentVersion = 1;
		
        private string characterFilePath;
		private float playerStartX;
		private float playerStartY;
		private float playerStartZ;
		private float playerAngle;
		private string playerName = "";
		private Guid playerNameStringGuid;
		private bool isCompiled;
		private Guid assetGuid;
		#endregion
		
	}
}
