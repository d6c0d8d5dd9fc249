/*
 * Stores one message page as a Guid that refers to its text, and saves it through custom
 * serialization that records only a version number and that Guid.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Dratavex.Resource;

namespace Dratavex.IO
{
    /// <summary>
    /// Contains the data to represent one message/page.
    /// </summary>
    /// 
    [Serializable]
    public class CommunicationPageData : ISerializable
    {
        private string text;//Not used any more, but can't delete it for legacy reasons.
        private Guid textGuid;

        /// <summary>
        /// Written under "version" on save; the deserializing constructor does not read it back.
        /// </summary>
        private static int currentVersion = 3;

        public CommunicationPageData(Guid textGuid)
        {
            this.textGuid = textGuid;
        }

#region ISerializable Members

#region GetObjectData
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("textGuid", this.textGuid);
        }

        /// <summary>
        /// The formatter calls this on load. Only textGuid is restored, so the text field stays
        /// null and DeprecatedNonLocalisedText returns null for loaded pages.
        /// </summary>
        private CommunicationPageData(SerializationInfo info, StreamingContext context)
        {
            this.textGuid = (Guid)info.GetValue("textGuid", typeof(Guid));
        }

        #endregion
#endregion
        public string DeprecatedNonLocalisedText
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
            }
        }

        public Guid TextGuid
        {
            get
            {
                return this.textGuid;
            }
            set
            {
                this.textGuid = value;
            }
        }
    }
}
