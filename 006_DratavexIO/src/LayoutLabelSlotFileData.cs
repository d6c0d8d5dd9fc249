/*
 * Holds the saved data of a label slot: the shared control values plus an image path and two names
 * that only matter when publishing. Custom serialization writes a version number and five values,
 * and the private constructor reads those values back by the same keys; the publish-time names are
 * not stored.
 */
using System;
using System.Runtime.Serialization;

namespace Dratavex.IO {
	# region LayoutLabelSlotFileData

	/// <summary>
	/// This class defines a label slot.
	/// </summary>
	[Serializable]
	public class LayoutLabelSlotFileData : LayoutControlFileData, ISerializable {
		#region Constructor
		public LayoutLabelSlotFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, string imagePathName)
			: base(uid, name, mandatory, bounds) {
			this.imagePathName = imagePathName;
		}
		#endregion

		#region ISerializable implementation

		/// <summary>
		/// The publish-time names are not written, so after a round trip both read as null.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("versionNumber", LayoutLabelSlotFileData.currentVersionNumber);
			info.AddValue("uid", uid);
			info.AddValue("name", name);
			info.AddValue("mandatory", mandatory);
			info.AddValue("bounds", bounds);
			info.AddValue("imagePathName", imagePathName);
		}

		/// <summary>
		/// The serializer calls this; each key must match GetObjectData or reading throws, and the
		/// stored version number is ignored.
		/// </summary>
		private LayoutLabelSlotFileData(SerializationInfo info, StreamingContext context)
		{
			uid = (Guid)info.GetValue("uid", typeof(Guid));
			name = info.GetString("name");
			mandatory = info.GetBoolean("mandatory");
			bounds = (System.Drawing.Rectangle)info.GetValue("bounds", typeof(System.Drawing.Rectangle));
			imagePathName = info.GetString("imagePathName");
		}

		#endregion

		#region Public properties

		public string PublishedDialogBoxName { set { publishedDialogBoxName = value; } get { return publishedDialogBoxName; } }
		/// <summary>
		/// Read-only: the image path is fixed by either constructor.
		/// </summary>
		public string ImagePathName { get { return imagePathName; } }
		public string PublishedImageName { set { publishedImageName = value; } get { return publishedImageName; } }

		#endregion Public Properties

		#region Private fields

		/// <summary>
		/// Written as "versionNumber" into every serialized instance.
		/// </summary>
		private static int currentVersionNumber = 2;

		// The following strings are of the form 
		// Resources/abc.png

		string publishedDialogBoxName;  // publish time information only

		string imagePathName;

		// This is used at publish time only.
		string publishedImageName;

		#endregion

	}

	# endregion LayoutLabelSlotFileData
}
