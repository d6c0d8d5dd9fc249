/*
 * Holds the descriptive metadata of one packaged asset (its path relative to an application root,
 * name, description, thumbnail bytes and kind) and lets it round-trip through .NET runtime
 * serialization. The public constructor sets the fields once, and the read-only properties expose
 * them. GetObjectData writes the fields under string keys, together with a version number. The
 * SerializationInfo constructor checks that version and reads the same keys back.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Dratavex.Asset
{
    [Serializable()]
    public partial class AssetHeader : ISerializable
    {
        #region "Types"
        
        public enum AssetType
        {
            Character,
            Environment,
            Object,
            Billboard
        }

        #endregion

        #region "Constructors/Destructors"

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AssetHeader(string originalRelativePathName, string name, string description, byte[] thumbnail, AssetType assetType)
        {
            originalRelativePathName_ = originalRelativePathName;
            name_ = name;
            description_ = description;
            thumbnail_ = thumbnail;
            assetType_ = assetType;
        }

        /// <summary>
        /// The runtime calls this deserialization constructor with the entries that GetObjectData
        /// wrote, so every key string here must match the one used there exactly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AssetHeader(SerializationInfo info, StreamingContext context)
        {
            // GetUInt32 matches the uint currentVersion stored by GetObjectData. A stored version
            // below currentVersion (currently 1), such as 0, throws before any field is read,
            // while 1 goes on to read every field.
            var ver = info.GetUInt32("version");

            if (ver < currentVersion)
            {
                throw new ApplicationException("unrecognised AssetHeader version");
            }

            originalRelativePathName_ = info.GetString("originalRelativePathName_");
            name_ = info.GetString("name_");
            description_ = info.GetString("description_");
            // GetValue returns object, so the thumbnail array and the enum need explicit casts
            // back to their types.
            thumbnail_ = (byte[])info.GetValue("thumbnail_", typeof(byte[]));
            assetType_ = (AssetType)info.GetValue("assetType_", typeof(AssetType));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The version goes in under its own key so that the reading constructor can check it
            // before it touches the field values.
            info.AddValue("version", currentVersion);

            info.AddValue("originalRelativePathName_", originalRelativePathName_);
            info.AddValue("name_", name_);
            info.AddValue("description_", description_);
            info.AddValue("thumbnail_", thumbnail_);
            info.AddValue("assetType_", assetType_);
        }

        #endregion

        #region "Properties"

        private string originalRelativePathName_;

        public string OriginalRelativePathName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return originalRelativePathName_;
            }
        }

        private string name_;

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return name_;
            }
        }

        private string description_;

        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return description_;
            }
        }

        private byte[] thumbnail_;

        public byte[] Thumbnail
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return thumbnail_;
            }
        }

        private AssetType assetType_;

        public AssetType Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return assetType_;
            }
        }

        #endregion

        #region "Members"

        /// <summary>
        /// Format version stamped into every serialized header and compared on read. Raising it
        /// makes the reader reject headers saved with a lower number.
        /// </summary>
        static uint currentVersion = 1;

        #endregion
    }
}
