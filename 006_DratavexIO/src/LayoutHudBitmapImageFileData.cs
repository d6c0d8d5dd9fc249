/*
 * Holds the settings of a layout bitmap image: the base control's uid, name, mandatory flag and
 * bounds, plus an image path and a flag for hiding the image during interaction. The public
 * constructor passes the shared fields to the base and sets the two extra fields. GetObjectData
 * writes a version number and then each value under a fixed key. The private constructor reads
 * those same keys back, so a key renamed on one side must be renamed on the other.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Maths;

namespace Dratavex.IO
{
    /// <summary>
    /// Represents a layout bitmap image loaded from a file
    /// </summary>
    [Serializable()]
    public class LayoutHudBitmapImageFileData : LayoutControlFileData, ISerializable
    {
        private bool hideDuringInteraction;
        private string imagePathName;

        /// <summary>
        /// Written with each saved object, but the deserializing constructor does not read it back.
        /// </summary>
        private static int currentVersionNumber = 1;

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);
            info.AddValue("uid", uid);
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("bounds", bounds);
            info.AddValue("imagePathName", imagePathName);
            info.AddValue("hideDuringInteraction", hideDuringInteraction);
        }

        public LayoutHudBitmapImageFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, string imagePathName, bool hideDuringInteraction)
            : base(uid, name, mandatory, bounds)
        {
            this.imagePathName = imagePathName;
            this.hideDuringInteraction = hideDuringInteraction;
        }

        /// <summary>
        /// The formatter calls this constructor when loading. A key absent from the stored data
        /// makes the GetValue, GetString or GetBoolean call throw a SerializationException.
        /// </summary>
        private LayoutHudBitmapImageFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (System.Drawing.Rectangle)info.GetValue("bounds", typeof(System.Drawing.Rectangle));
            imagePathName = info.GetString("imagePathName");
            hideDuringInteraction = info.GetBoolean("hideDuringInteraction");
        }

        /// <summary>
        /// Pathname to the backdrop image file
        /// </summary>
        public string ImagePathName {
            get { return imagePathName; }
        }

        public bool HideDuringInteraction {
            get { return hideDuringInteraction; }
        }
    }
}
