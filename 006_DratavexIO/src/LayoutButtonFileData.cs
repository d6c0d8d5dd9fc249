/*
 * Describes a layout button for saving and loading: its base identity and bounds, the normal and
 * highlight image paths, and a stretch flag. The constructors store each image path with the
 * application's startup folder cut out. GetObjectData writes the paths, the base fields and a
 * version number under named keys, and the private constructor reads them back by the same names.
 * The published button name is held in memory only and is not among the saved keys.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;

using Dratavex.Utils;
using Dratavex.Maths;

namespace Dratavex.IO
{
	[Serializable]
	public class LayoutButtonFileData : LayoutControlFileData, ISerializable
	{
		private static int currentVersionNumber = 2;
		private string publishedButtonName;
		private string imagePathName;
		private string highlightImagePathName;
		private bool stretchToFit;

		#region serialisation and deserialisation functions.

		/// <summary>
		/// Key order does not matter, because the load constructor looks up every value by name.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("uid", uid);
			info.AddValue("name", name);
			info.AddValue("mandatory", mandatory);
			info.AddValue("bounds", bounds);
			info.AddValue("imagePathName", imagePathName);
			info.AddValue("highlightImagePathName", highlightImagePathName);

			info.AddValue("stretchToFit", stretchToFit);
			info.AddValue("versionNumber", currentVersionNumber);
		}

		/// <summary>
		/// Chains to the full constructor with stretchToFit set to false.
		/// </summary>
		public LayoutButtonFileData(Guid uid, string name, bool mandatory, Rectangle bounds, string imagePathName, string highlightImagePathName)
			: this(uid, name, mandatory, bounds, imagePathName, highlightImagePathName, false)
		{
		}

		public LayoutButtonFileData(Guid uid, string name, bool mandatory, Rectangle bounds, string imagePathName, string highlightImagePathName, bool stretchToFit)
			: base(uid, name, mandatory, bounds)
		{
			// Replace removes every occurrence of the startup path. With startup C:\App,
			// C:\App\Images\ok.png becomes \Images\ok.png, while a path outside that folder is
			// left unchanged. A null path stays null through the ?. operator.
			this.imagePathName = imagePathName?.Replace(System.Windows.Forms.Application.StartupPath, "");
			this.highlightImagePathName = highlightImagePathName?.Replace(System.Windows.Forms.Application.StartupPath, "");
			this.stretchToFit = stretchToFit;
		}

		/// <summary>
		/// The formatter runs this on load. The implicit base() call needs LayoutControlFileData to
		/// have an accessible parameterless constructor, and each key must match one written by
		/// GetObjectData or the read throws.
		/// </summary>
		private LayoutButtonFileData(SerializationInfo info, StreamingContext context)
		{
			uid = (Guid)info.GetValue("uid", typeof(Guid));
			name = info.GetString("name");
			mandatory = info.GetBoolean("mandatory");
			bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
			imagePathName = info.GetString("imagePathName");
			highlightImagePathName = info.GetString("highlightImagePathName");
			stretchToFit = info.GetBoolean("stretchToFit");
		}

		#endregion

		#region properties
		/// <summary>
		/// Get the Image path name for drawing this button in a layout editor.
		/// </summary>
		public string ImagePathName
		{
			get
			{
				return imagePathName;
			}
		}
		/// <summary>
		/// Get the Image path name for drawing this button in a layout editor when highlighted.
		/// </summary>
		public string HighlightImagePathName
		{
			get
			{
				return highlightImagePathName;
			}
		}
		/// <summary>
		/// get and set the name of this button when published out in to the ButtonSet class file.
		/// </summary>
		public string PublishedButtonName
		{
			get
			{
				return publishedButtonName;
			}
			set
			{
				publishedButtonName = value;
			}
		}
		public bool StretchToFit
		{
			get
			{
				return stretchToFit;
			}
		}
		#endregion
	}
}
