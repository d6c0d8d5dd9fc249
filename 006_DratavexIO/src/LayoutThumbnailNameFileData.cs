using System;
using System.Runtime.Serialization;
using System.Drawing;
using System.Security.Permissions;

namespace Dratavex.IO
{
    [Serializable]
    public class LayoutThumbnailNameFileData : LayoutControlFileData, ISerializable
    {
        // The following visibility attribute should NOT be changed. This will
        // result in backwards compatability issues with previously saved files.
        static int currentVersionNumber = 3;

        // changed visibility to private for use of properties
        bool shadow;
        DratavexFont font;
        Color color;
        Justification.Type justification;

        #region ISerializable Members

        /// <summary>
        /// Version key is "versionNumber", unlike "version" in the other save classes.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);

            // critical - this section must always be added in the following order (see
            // comment in LayoutControlFileData section), which must always be added first, and
            // since there are no outside dependenices, is added here rather than in the 
            // LayoutControlFileData base class
            for (int i = 0; i < 8; i++)
                switch (i)
                {
                    case 0:
                        info.AddValue("uid", uid);
                        break;
                    case 1:
                        info.AddValue("name", name);
                        break;
                    case 2:
                        info.AddValue("mandatory", mandatory);
                        break;
                    case 3:
                        info.AddValue("bounds", bounds);
                        break;
                    case 4:
                        info.AddValue("shadow", shadow);
                        break;
                    case 5:
                        info.AddValue("font", font);
                        break;
                    case 6:
                        info.AddValue("color", color);
                        break;
                    case 7:
                        info.AddValue("justification", justification);
                        break;
                }
        }

        public LayoutThumbnailNameFileData(Guid uid, string name, bool mandatory, Rectangle bounds, bool shadow, DratavexFont font, Color color, Justification.Type justification)
            : base(uid, name, mandatory, bounds)
        {
            this.shadow = shadow;
            this.font = font;
            this.color = color;
            this.justification = justification;
        }

        private LayoutThumbnailNameFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            shadow = info.GetBoolean("shadow");
            font = (DratavexFont)info.GetValue("font", typeof(DratavexFont));
            color = (Color)info.GetValue("color", typeof(Color));
            justification = (Justification.Type)info.GetValue("justification", typeof(Justification.Type));
        }

        #endregion
        public bool Shadow
        {
            get { return shadow; }
        }
        public DratavexFont Font
        {
            get { return font; }
        }

        public Color Color
        {
            get { return color; }
        }

        /// <summary>
        /// The only settable property. Shadow, Font and Color can only be set from within the
        /// class.
        /// </summary>
        public Justification.Type TextJustification
        {
            get { return justification; }
            set { justification = value; }
        }
    }
}
