/*
 * Holds a journey's player configuration and round-trips it through .NET custom serialization. The
 * configuration covers display size, full screen and vsync flags, movement key bindings, frame
 * rate bounds, title and icons, touch and tilt input flags, a level-of-detail value, a start URL
 * and a scene list serial number. GetObjectData writes each field under a string name, together
 * with a file marker and the current format version. The private constructor reads the same names
 * back and rejects data whose marker differs. Values are looked up by name rather than by
 * position, so the names on both sides must match exactly.
 */
namespace Dratavex.IO
{
	using System;
	using System.Runtime.Serialization;


	[Serializable]
	public class ConfigSettings : ISerializable
	{
		#region Private Fields ----------------------------------------------------------------------

		/// <summary>
		/// Written as the first value and compared on load; a stream whose fileID differs makes the
		/// deserializing constructor throw ApplicationException before any other field is read.
		/// </summary>
		private static string	fileID = "ConfigSettings";
		/// <summary>
		/// Stamped into every save under "version", so data loaded at an older version is written
		/// back at this version; the value actually read in is kept separately in loadedVersion.
		/// </summary>
		private static uint		currentVersion = 4;

		/// <summary>
		/// Version read from the stream during deserialization; it is never written back, and an
		/// instance built by the public constructor leaves it at zero.
		/// </summary>
		private uint	loadedVersion;

		private uint	displayWidth;
		private uint	displayHeight;

		private CScriptKeyboard.KeyboardKey	playerForwardKey;
		private CScriptKeyboard.KeyboardKey	playerBackwardKey;
		private CScriptKeyboard.KeyboardKey	playerLeftKey;
		private CScriptKeyboard.KeyboardKey	playerRightKey;
		private CScriptKeyboard.KeyboardKey	playerStrafeLeftKey;
		private CScriptKeyboard.KeyboardKey	playerStrafeRightKey;
		private CScriptKeyboard.KeyboardKey playerRunKey;

		private bool	fullscreen;
		private bool	vsyncLock;
		private bool	cscriptDebug;

		private uint	framerateMin;
		private uint	framerateMax;

		private string	playerTitle;
		/// <summary>
		/// Both icon arrays are stored and handed out by reference without copying, so a caller
		/// that changes an array after setting or getting it changes what GetObjectData will save.
		/// </summary>
		private byte[]	bigIcon;
		private byte[]	smallIcon;

		private bool	virtualDPad;

		private int		lodAttenuation;

		private bool	accelerometer;

		private string	webStartURL;

		/// <summary>
		/// Changed to make the player rebuild its list of scenes.
		/// </summary>
		private uint	sceneListSerialNumber;

		#endregion

		#region Constructors & Destructors ----------------------------------------------------------

		/// <summary>
		/// Adds every field, plus fileID and currentVersion, to info under fixed names. The order
		/// of AddValue calls does not matter to the reader, but each name must appear here for the
		/// constructor's matching Get call to succeed. Enum keys are added as their enum type and
		/// read back with GetValue using that same type.
		/// </summary>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "fileID", fileID );
			info.AddValue( "version", currentVersion );
			info.AddValue( "displayWidth", displayWidth );
			info.AddValue( "displayHeight", displayHeight );
			info.AddValue( "playerForwardKey", playerForwardKey );
			info.AddValue( "playerBackwardKey", playerBackwardKey );
			info.AddValue( "playerLeftKey", playerLeftKey );
			info.AddValue( "playerRightKey", playerRightKey );
			info.AddValue( "playerStrafeLeftKey", playerStrafeLeftKey );
			info.AddValue( "playerStrafeRightKey", playerStrafeRightKey );
			info.AddValue( "playerRunKey", playerRunKey );
			info.AddValue( "fullscreen", fullscreen );
			info.AddValue( "vsyncLock", vsyncLock );
			info.AddValue( "cscriptDebug", cscriptDebug );
			info.AddValue( "framerateMin", framerateMin );
			info.AddValue( "framerateMax", framerateMax );
			info.AddValue( "playerTitle", playerTitle );
			info.AddValue( "bigIcon", bigIcon );
			info.AddValue( "smallIcon", smallIcon );
			info.AddValue( "virtualDPad", virtualDPad );
			info.AddValue( "lodAttenuation", lodAttenuation );
			info.AddValue( "accelerometer", accelerometer );
			info.AddValue( "webStartURL", webStartURL );
			info.AddValue( "sceneListSerialNumber", sceneListSerialNumber );
		}

		/// <summary>
		/// A new journey's settings: the 1024 by 768 display the properties dialog uses for full screen,
		/// and movement keys the dialog can show (it has no entry for None).
		/// </summary>
		public ConfigSettings()
		{
			// Fields not set here keep their type defaults: the strafe keys hold the enum's zero
			// value, the flags are false, the frame rates and lodAttenuation are zero, and the
			// strings and icons are null.
			displayWidth = 1024;
			displayHeight = 768;
			playerForwardKey = CScriptKeyboard.KeyboardKey.W;
			playerBackwardKey = CScriptKeyboard.KeyboardKey.S;
			playerLeftKey = CScriptKeyboard.KeyboardKey.A;
			playerRightKey = CScriptKeyboard.KeyboardKey.D;
			playerRunKey = CScriptKeyboard.KeyboardKey.LeftShift;
		}

		/// <summary>
		/// Called by the formatter to rebuild an instance. SerializationInfo throws
		/// SerializationException for any requested name that is absent, so every name read below
		/// must exist in the stored data.
		/// </summary>
		private ConfigSettings(SerializationInfo info, StreamingContext context)
		{
			// The marker is checked first so that data of another kind fails with a clear message
			// rather than on some later missing name.
			string loadedFileID = info.GetString("fileID");
			if (loadedFileID != fileID)
			{
				throw new ApplicationException("invalid fileID when loading journey config settings");
			}

			// No read below depends on this version; every name is requested whatever version was
			// stored.
			loadedVersion = info.GetUInt32("version");
			displayWidth = info.GetUInt32("displayWidth");
			displayHeight = info.GetUInt32("displayHeight");
			playerForwardKey = (CScriptKeyboard.KeyboardKey)info.GetValue("playerForwardKey", typeof(CScriptKeyboard.KeyboardKey));
			playerBackwardKey = (CScriptKeyboard.KeyboardKey)info.GetValue("playerBackwardKey", typeof(CScriptKeyboard.KeyboardKey));
			playerLeftKey = (CScriptKeyboard.KeyboardKey)info.GetValue("playerLeftKey", typeof(CScriptKeyboard.KeyboardKey));
			playerRightKey = (CScriptKeyboard.KeyboardKey)info.GetValue("playerRightKey", typeof(CScriptKeyboard.KeyboardKey));
			playerStrafeLeftKey = (CScriptKeyboard.KeyboardKey)info.GetValue("playerStrafeLeftKey", typeof(CScriptKeyboard.KeyboardKey));
			playerStrafeRightKey = (CScriptKeyboard.KeyboardKey)info.GetValue("playerStrafeRightKey", typeof(CScriptKeyboard.KeyboardKey));
			playerRunKey = (CScriptKeyboard.KeyboardKey)info.GetValue("playerRunKey", typeof(CScriptKeyboard.KeyboardKey));
			fullscreen = info.GetBoolean("fullscreen");
			vsyncLock = info.GetBoolean("vsyncLock");
			cscriptDebug = info.GetBoolean("cscriptDebug");
			framerateMin = info.GetUInt32("framerateMin");
			framerateMax = info.GetUInt32("framerateMax");
			playerTitle = info.GetString("playerTitle");
			// An icon saved as null by GetObjectData comes back as null here, so users of BigIcon
			// and SmallIcon must allow for a missing image.
			bigIcon = (byte[])info.GetValue("bigIcon", typeof(byte[]));
			smallIcon = (byte[])info.GetValue("smallIcon", typeof(byte[]));
			virtualDPad = info.GetBoolean("virtualDPad");
			// lodAttenuation is the only signed integer among the settings, so it is read with
			// GetInt32 to match the int that GetObjectData stored.
			lodAttenuation = info.GetInt32("lodAttenuation");
			accelerometer = info.GetBoolean("accelerometer");
			webStartURL = info.GetString("webStartURL");
			// Read last, but only the matching name matters, not its position.
			sceneListSerialNumber = info.GetUInt32("sceneListSerialNumber");
		}

		#endregion

		#region Public Properties -------------------------------------------------------------------

		public uint DisplayWidth
		{
			get
			{
				return displayWidth;
			}
			set
			{
				displayWidth = value;
			}
		}

		public uint DisplayHeight
		{
			get
			{
				return displayHeight;
			}
			set
			{
				displayHeight = value;
			}
		}

		public CScriptKeyboard.KeyboardKey PlayerForwardKey
		{
			get
			{
				return playerForwardKey;
			}
			set
			{
				playerForwardKey = value;
			}
		}

		public CScriptKeyboard.KeyboardKey PlayerBackwardKey
		{
			get
			{
				return playerBackwardKey;
			}
			set
			{
				playerBackwardKey = value;
			}
		}

		public CScriptKeyboard.KeyboardKey PlayerLeftKey
		{
			get
			{
				return playerLeftKey;
			}
			set
			{
				playerLeftKey = value;
			}
		}

		public CScriptKeyboard.KeyboardKey PlayerRightKey
		{
			get
			{
				return playerRightKey;
			}
			set
			{
				playerRightKey = value;
			}
		}

		public CScriptKeyboard.KeyboardKey PlayerStrafeLeftKey
		{
			get
			{
				return playerStrafeLeftKey;
			}
			set
			{
				playerStrafeLeftKey = value;
			}
		}

		public CScriptKeyboard.KeyboardKey PlayerStrafeRightKey
		{
			get
			{
				return playerStrafeRightKey;
			}
			set
			{
				playerStrafeRightKey = value;
			}
		}

		public CScriptKeyboard.KeyboardKey PlayerRunKey
		{
			get
			{
				return playerRunKey;
			}
			set
			{
				playerRunKey = value;
			}
		}

		public bool Fullscreen
		{
			get
			{
				return fullscreen;
			}
			set
			{
				fullscreen = value;
			}
		}

		public bool VSyncLock
		{
			get
			{
				return vsyncLock;
			}
			set
			{
				vsyncLock = value;
			}
		}

		public bool CScriptDebug
		{
			get
			{
				return cscriptDebug;
			}
			set
			{
				cscriptDebug = value;
			}
		}

		public bool VirtualDPad
		{
			get
			{
				return virtualDPad;
			}
			set
			{
				virtualDPad = value;
			}
		}

		/// <summary>
		/// The setter accepts any int, negative values included; no range is enforced here.
		/// </summary>
		public int LodAttenuation
		{
			get
			{
				return lodAttenuation;
			}
			set
			{
				lodAttenuation = value;
			}
		}

		/// <summary>
		/// No check ties this value to FramerateMax; the two can be set in either order to any
		/// values.
		/// </summary>
		public uint FramerateMin
		{
			get
			{
				return framerateMin;
			}
			set
			{
				framerateMin = value;
			}
		}

		public uint FramerateMax
		{
			get
			{
				return framerateMax;
			}
			set
			{
				framerateMax = value;
			}
		}

		public string PlayerTitle
		{
			get
			{
				return playerTitle;
			}
			set
			{
				playerTitle = value;
			}
		}

		public byte[] BigIcon
		{
			get
			{
				return bigIcon;
			}
			set
			{
				bigIcon = value;
			}
		}

		public byte[] SmallIcon
		{
			get
			{
				return smallIcon;
			}
			set
			{
				smallIcon = value;
			}
		}

		public bool Accelerometer
		{
			get
			{
				return accelerometer;
			}
			set
			{
				accelerometer = value;
			}
		}

		public string WebStartURL
		{
			get
			{
				return webStartURL;
			}
			set
			{
				webStartURL = value;
			}
		}

		#endregion

		#region Public Methods ----------------------------------------------------------------------

		/// <summary>
		/// Sets the scene list serial number saved with the settings.
		/// </summary>
		public void SceneListSerialNumber( uint serialNumber )
		{
			// There is no getter; the value only leaves this object through GetObjectData under
			// "sceneListSerialNumber".
			sceneListSerialNumber = serialNumber;
		}

		#endregion
	}
}
