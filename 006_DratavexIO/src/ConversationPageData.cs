/*
 * Holds one page of a conversation as a speaker number and the GUID of its localised text, and
 * writes and reads it through custom ISerializable members. GetObjectData stores a version tag
 * with the speaker and text GUID, and the private constructor restores just those two values. The
 * plain text field is set and read only through its property and is not among the serialized
 * entries.
 */
using System;
using Dratavex.Resource;
using System.Runtime.Serialization;
using Dratavex;

namespace Dratavex.IO
{
    [Serializable]
    public class ConversationPageData : ISerializable
    {
        /// <summary>
        /// Written under "version" on every save; the reading constructor does not consult it.
        /// </summary>
        private static int currentVersion = 3;

        private int speaker;
        private string text; // only here for deserializing of old forms.
        private Guid textGuid;

        public ConversationPageData(int speaker, Guid textGuid)
        {
            this.speaker = speaker;
            this.textGuid = textGuid;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("speaker", this.speaker);
            info.AddValue("textGuid", this.textGuid);
        }

        /// <summary>
        /// Called by the formatter when reading. A stream lacking either "speaker" or "textGuid"
        /// makes the SerializationInfo getters throw SerializationException.
        /// </summary>
        private ConversationPageData(SerializationInfo info, StreamingContext context)
        {
            this.speaker = info.GetInt32("speaker");
            this.textGuid = (Guid)info.GetValue("textGuid", typeof(Guid));
        }

        #region Properties

        public int Speaker
        {
            get { return (speaker); }
            set { speaker = (value); }
        }

        public string DeprecatedNonLocalisedText
        {
            get { return (text); }
            set { text = (value); }
        }

        public Guid TextGuid
        {
            get { return (textGuid); }
            set { textGuid = (value); }
        }

        #endregion
    }
}
