/*
 * Describes a bitmap image control in a layout: the base control fields plus an image path,
 * written and read back under matching keys with a version number.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Dratavex.IO
{
    /// <summary>
    /// Summary description for LayoutBitmapImageFileData.
    /// </summary>
    [Serializable]
    public class LayoutBitmapImageFileData
        : LayoutControlFileData, ISerializable
    {
        private String imagePathName;

        private static int currentVersionNumber = 1;

        public LayoutBitmapImageFileData(Guid uid, String name,
                                         bool mandatory, Rectangle bounds,
                                         String imagePathName)
            : base(uid, name, mandatory, bounds)
        {
            // Removes every occurrence of the startup folder from the path, so a path inside it
            // becomes relative: with StartupPath C:\App, C:\App\img\a.png becomes \img\a.png. A
            // null path throws here.
            this.imagePathName = imagePathName.Replace(Application.StartupPath, "");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);

            info.AddValue("uid", uid);
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);

            info.AddValue("bounds", bounds);
            info.AddValue("imagePathName", imagePathName);
        }

        /// <summary>
        /// Rebuilds the base fields and the path directly from the stored values, so the path is
        /// not trimmed again.
        /// </summary>
        private LayoutBitmapImageFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            imagePathName = info.GetString("imagePathName");
        }

        public String ImagePathName
        {
            get { return imagePathName; }
        }
    }
}
