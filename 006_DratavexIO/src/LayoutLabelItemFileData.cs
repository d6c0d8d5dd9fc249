using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;

using Dratavex.Utils;
using Dratavex.Maths;

namespace Dratavex.IO
{
    /// <summary>
    /// This uses the same ISerializable pattern as the other layout controls. Only the keys added
    /// in GetObjectData are written.
    /// </summary>
    [Serializable]
    public class LayoutLabelItemFileData : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// This is stored under "versionNumber". Bump it whenever the set of written keys changes,
        /// so readers can branch on older files.
        /// </summary>
        private static int currentVersionNumber = 1;
        private string imagePathName;
        private Guid[] validSlotUIDs;
        private string publishedSpriteName;
        private string publishedImageName;
        private string publishedDialogBoxName;

        #region serialisation and deserialisation functions.

        /// <summary>
        /// uid is added last here but first in the other layout types. That is harmless because
        /// keys are matched by name, not position.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("bounds", bounds);
            info.AddValue("imagePathName", imagePathName);
            // The array is stored as it is. A null array is written as null, so a reader must
            // allow for a label with no slot list.
            info.AddValue("validSlotUIDs", validSlotUIDs);
            info.AddValue("uid", uid);
            info.AddValue("versionNumber", currentVersionNumber);
        }

        public LayoutLabelItemFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, string imagePathName, Guid[] validSlotUIDs)
            : base(uid, name, mandatory, bounds)
        {
            this.imagePathName = imagePathName;
            this.validSlotUIDs = validSlotUIDs;
        }

        private LayoutLabelItemFileData(SerializationInfo info, StreamingContext context)
        {
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            imagePathName = info.GetString("imagePathName");
            validSlotUIDs = (Guid[])info.GetValue("validSlotUIDs", typeof(Guid[]));
            uid = (Guid)info.GetValue("uid", typeof(Guid));
        }
        
        #endregion

        #region properties

        public string ImagePathName
        {
            get
            {
                return imagePathName;
            }
        }
        /// <summary>
        /// This returns the stored array itself, so element changes made by a caller alter this
        /// label's data.
        /// </summary>
        public Guid[] ValidSlotUIDs
        {
            get
            {
                return validSlotUIDs;
            }
        }
        /// <summary>
        /// get an set the name of the sprite published for this label.
        /// </summary>
        /// The name is held here because it has to
        /// point to a certain sprite resource file and it's unique in the 
        /// context of its parent DratavexSpriteSet so can't be decued from file name
        /// in getter because if we are creating a sprite set from source
        /// we can't guarantee adherance to any naming convention.
        public string PublishedSpriteName
        {
            get
            {
                return publishedSpriteName;
            }
            set
            {
                publishedSpriteName = value;
            }
        }
        /// <summary>
        /// get an set the name of the image published for this label.
        /// </summary>
        /// The name is held here because it has to
        /// point to a certain Image resource file and it's unique in the 
        /// context of its parent DratavexImageSet so can't be decued from file name
        /// in getter because if we are creating a sprite set from source
        /// we can't guarantee adherance to any naming convention.
        public string PublishedImageName
        {
            get
            {
                return publishedImageName;
            }
            set
            {
                publishedImageName = value;
            }
        }
        /// <summary>
        /// The name of the dialog box class this label item's published size and image names
        /// can be found in.
        /// </summary>
        public string PublishedDialogBoxName
        {
            get
            {
                return publishedDialogBoxName;
            }
            set
            {
                publishedDialogBoxName = value;
            }
        }
        #endregion
    }
}
