/*
 * Holds one image placed on a layout: the shared control fields (uid, name, mandatory, bounds)
 * plus an image path and two display flags. GetObjectData writes every field under a named key and
 * the private constructor reads them back by the same keys, so the two must stay in step. The
 * image fields have only getters, so they are fixed once the object is built.
 */
using System;

using Dratavex.Maths;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
    #region LayoutImageCache

    /// <summary>
    /// Class for images on the layout frame (eg the Collect/Leave images)
    /// </summary>
    [Serializable()]
    public class LayoutHudImageFileData : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// Written first by GetObjectData under "versionNumber" so each saved record carries the
        /// format it was written in.
        /// </summary>
        private static Int32 currentVersionNumber = 1;
        private String imagePathName;
        private Boolean stretchImage;
        private Boolean hideDuringInteraction;

        /// <summary>
        /// Store the image data for serialisation
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each key here must match the key read in the private constructor; renaming one side
            // alone makes GetValue or GetString fail on load because the key is not found.
            info.AddValue("versionNumber", currentVersionNumber);
            info.AddValue("uid", uid);
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("bounds", bounds);
            info.AddValue("imagePathName", imagePathName);
            info.AddValue("stretchImage", stretchImage);
            info.AddValue("hideDuringInteraction", hideDuringInteraction);
        }

        /// <summary>
        /// Passes the shared control fields to the base constructor and keeps the image path and
        /// flags here.
        /// </summary>
        public LayoutHudImageFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, String imagePathName, Boolean stretchImage, Boolean hideDuringInteraction)
            : base(uid, name, mandatory, bounds)
        {
            this.imagePathName = imagePathName;
            this.stretchImage = stretchImage;
            this.hideDuringInteraction = hideDuringInteraction;
        }

        /// <summary>
        /// Called by the formatter on load; it sets the inherited fields directly because the base
        /// constructor is not used on this path.
        /// </summary>
        private LayoutHudImageFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (System.Drawing.Rectangle)info.GetValue("bounds", typeof(System.Drawing.Rectangle));
            imagePathName = info.GetString("imagePathName");
            stretchImage = (Boolean)info.GetValue("stretchImage", typeof(Boolean));
            hideDuringInteraction = (Boolean)info.GetValue("hideDuringInteraction", typeof(Boolean));
        }

        /// <summary>
        /// Public access for the image path name
        /// </summary>
        public String ImagePathName
        {
            get { return imagePathName; }
        }

        /// <summary>
        /// Public access for the stretch to fit flag
        /// </summary>
        public Boolean StretchImage
        {
            get { return stretchImage; }
        }

        /// <summary>
        /// Public access for the hide during interation flag
        /// </summary>
        public Boolean HideDuringInteraction
        {
            get { return hideDuringInteraction; }
        }
    }
    #endregion
}
