using System;
using System.Text;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
    /// <summary>
    /// Store for locale info, such as label names, locale file names, etc.
    /// </summary>
    [Serializable()]
    public class LocaleInfo : ISerializable
    {
        /// <summary>
        /// Raise this when fields are added, and add a matching branch to the deserialising
        /// constructor so older data still loads.
        /// </summary>
        private static UInt32 currentVersion = 2;

        public LocaleInfo(String localeName, String collectText, String leaveText)
        {
            this.localeName = localeName;
            this.collectText = collectText;
            this.leaveText = leaveText;
        }

        /// <summary>
        /// Deserialising constructor
        /// </summary>
        public LocaleInfo(SerializationInfo info, StreamingContext context)
        {
            // The "currentVersion" key holds the version the data was written with, not this
            // class's current constant.
            UInt32 version = info.GetUInt32("currentVersion");
            // Only versions 1 to currentVersion load. A zero or newer version throws.
            if (version >= 1 && version <= currentVersion)
            {
                localeName = info.GetString("localeName");
                if (version < 2)
                {
                    // Version 1 data has no label texts, so the default "Collect" and "Leave"
                    // texts are used.
                    collectText = "Collect";
                    leaveText = "Leave";
                }
                else
                {
                    collectText = info.GetString("collectText");
                    leaveText = info.GetString("leaveText");
                }
            }
            else
            {
                throw new ApplicationException("encountered unsupported version when loading LocaleInfo");
            }
        }

        /// <summary>
        /// Store the locale info for serialisation
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("currentVersion", currentVersion);
            info.AddValue("localeName", localeName);
            info.AddValue("collectText", collectText);
            info.AddValue("leaveText", leaveText);
        }

        /// <summary>
        /// Public access for the locale name
        /// </summary>
        public String LocaleName
        {
            get { return localeName; }
            set { localeName = value; }
        }

        /// <summary>
        /// Public access for the Collect label text
        /// </summary>
        public String CollectText
        {
            get { return collectText; }
            set { collectText = value; }
        }

        /// <summary>
        /// Public access for the Leave label text
        /// </summary>
        public String LeaveText
        {
            get { return leaveText; }
            set { leaveText = value; }
        }

        // Data
        private String localeName;
        private String collectText;
        private String leaveText;
    }
}
