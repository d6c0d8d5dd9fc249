/*
 * Holds the saved description of an advanced HUD image control and serializes it by name through
 * ISerializable. Besides the base control's id, name, mandatory flag and bounds, it stores normal
 * and highlight image paths, their texture coordinate arrays, width and height arrays, and two
 * flags. GetObjectData writes a format version and every field. The private constructor reads the
 * same names back and fills the inherited fields directly. The public constructor passes the base
 * values to LayoutControlFileData and stores the rest itself.
 */
namespace Dratavex.IO
{
	using System;
	using System.Runtime.Serialization;


	[Serializable]
	public class LayoutHudAdvancedImageFileData : LayoutControlFileData, ISerializable
	{
		#region Private Fields ----------------------------------------------------------------------

		/// <summary>
		/// Written under "versionNumber"; the reading constructor does not request it, so loading
		/// does not depend on its value.
		/// </summary>
		private static int	currentVersionNumber = 2;

		private bool		useTextureCoords;

		private string		imagePathName;
		private string		highlightImagePathName;

		private float[]		textureCoords;
		private float[]		highlightTextureCoords;

		private float[]		widths;
		private float[]		heights;

		private bool		hideDuringInteraction;

		#endregion

		#region Constructors & Destructors ----------------------------------------------------------

		/// <summary>
		/// Writes the inherited uid, name, mandatory and bounds as well, so the whole stored form
		/// is defined here. Adding a field means adding a matching Get call in the private
		/// constructor, or the two sides drift apart.
		/// </summary>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "versionNumber", currentVersionNumber );
			info.AddValue( "uid", uid );
			info.AddValue( "name", name );
			info.AddValue( "mandatory", mandatory );
			info.AddValue( "bounds", bounds );
			info.AddValue( "useTextureCoords", useTextureCoords );
			info.AddValue( "imagePathName", imagePathName );
			info.AddValue( "highlightImagePathName", highlightImagePathName );
			info.AddValue( "textureCoords", textureCoords );
			info.AddValue( "highlightTextureCoords", highlightTextureCoords );
			info.AddValue( "widths", widths );
			info.AddValue( "heights", heights );
			info.AddValue( "hideDuringInteraction", hideDuringInteraction );
		}

		/// <summary>
		/// Each array argument is stored by reference with no copy and may be null; later changes
		/// to the caller's arrays are seen by this object and by what it saves.
		/// </summary>
		public LayoutHudAdvancedImageFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, bool useTextureCoords, string imagePathName, string highlightImagePathName, float[] textureCoords, float[] highlightTextureCoords, float[] widths, float[] heights, bool hideDuringInteraction)
			: base(uid, name, mandatory, bounds)
		{
			this.useTextureCoords = useTextureCoords;
			this.imagePathName = imagePathName;
			this.highlightImagePathName = highlightImagePathName;
			this.textureCoords = textureCoords;
			this.highlightTextureCoords = highlightTextureCoords;
			this.widths = widths;
			this.heights = heights;
			this.hideDuringInteraction = hideDuringInteraction;
		}

		/// <summary>
		/// Does not pass values to the base constructor, so it assigns uid, name, mandatory and
		/// bounds itself from the stored names before reading this class's own fields.
		/// </summary>
		private LayoutHudAdvancedImageFileData(SerializationInfo info, StreamingContext context)
		{
			uid = (Guid)info.GetValue("uid", typeof(Guid));
			name = info.GetString("name");
			mandatory = info.GetBoolean("mandatory");
			// Rectangle is a value type, so GetValue returns it boxed and the cast unboxes it.
			bounds = (System.Drawing.Rectangle)info.GetValue("bounds", typeof(System.Drawing.Rectangle));
			useTextureCoords = info.GetBoolean("useTextureCoords");
			imagePathName = info.GetString("imagePathName");
			highlightImagePathName = info.GetString("highlightImagePathName");
			textureCoords = (float[])info.GetValue("textureCoords", typeof(float[]));
			highlightTextureCoords = (float[])info.GetValue("highlightTextureCoords", typeof(float[]));
			widths = (float[])info.GetValue("widths", typeof(float[]));
			heights = (float[])info.GetValue("heights", typeof(float[]));
			hideDuringInteraction = info.GetBoolean("hideDuringInteraction");
		}

		#endregion

		#region Public Properties -------------------------------------------------------------------

		/// <summary>
		/// Both image paths are fixed at construction; unlike the array and flag properties, they
		/// have no setter.
		/// </summary>
		public string ImagePathName
		{
			get
			{
				return imagePathName;
			}
		}

		public string HighlightImagePathName
		{
			get
			{
				return highlightImagePathName;
			}
		}

		/// <summary>
		/// The getter returns the stored array itself and the setter replaces the reference, so
		/// edits to the returned array change this object directly.
		/// </summary>
		public float[] TextureCoords
		{
			get
			{
				return textureCoords;
			}
			set
			{
				textureCoords = value;
			}
		}

		public float[] HighLightTextureCoords
		{
			get
			{
				return highlightTextureCoords;
			}
			set
			{
				highlightTextureCoords = value;
			}
		}

		public float[] Widths
		{
			get
			{
				return widths;
			}
			set
			{
				widths = value;
			}
		}

		public float[] Heights
		{
			get
			{
				return heights;
			}
			set
			{
				heights = value;
			}
		}

		public bool UseTextureCoords
		{
			get
			{
				return useTextureCoords;
			}
			set
			{
				useTextureCoords = value;
			}
		}

		public bool HideDuringInteraction
		{
			get
			{
				return hideDuringInteraction;
			}
			set
			{
				hideDuringInteraction = value;
			}
		}

		#endregion
	}
}
