/*
 * Holds one checklist answer for serialization: a text Guid and whether that answer is correct.
 * GetObjectData writes the Guid, the flag and a version number under fixed keys. The private
 * constructor reads the Guid and the flag back by those same keys when the formatter rebuilds the
 * object.
 */
using System;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
    [Serializable]
    public class CheckListItemData : ISerializable
    {
        private string text;
     
        /// <summary>
        /// current version number - start from 1.
        /// </summary>
        private static int currentVersion = 2;

        /// <summary>
        /// Get and set the text guid.  
        /// </summary>
        /// pass in a copy of unitXMLData2.Words[i].UID when 
        /// constructing a CheckListItem<T> rather than the object itself.
        private Guid textGuid;
        
        private bool correct;
        
        public CheckListItemData(Guid textGuid, bool correct)
        {
            this.textGuid = textGuid;
            this.correct = correct;
        }

        #region ISerializable Members

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an ISerializable
        /// reference, which is how the formatter calls it.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("textGuid", textGuid);
            info.AddValue("correct", correct);
            info.AddValue("version", currentVersion);
        }

        /// <summary>
        /// The formatter calls this on load instead of the public constructor. Each key read here
        /// must match one written in GetObjectData, or GetValue throws SerializationException.
        /// </summary>
        private CheckListItemData(SerializationInfo info, StreamingContext context)
        {
            textGuid = (Guid)info.GetValue("textGuid", typeof(Guid));
            correct = info.GetBoolean("correct");
        }

        #endregion

        #region Properties

        public string DeprecatedNonLocalisedText
        {
            get
            {
                return text;
            }
            
        }

        /// <summary>
        /// Guid is a value type, so both the constructor and this setter store their own copy of
        /// the value passed in.
        /// </summary>
        public Guid TextGuid
        {
            get
            {
                return textGuid;
            }
            set
            {
                textGuid = value;
            }
        }

        public bool Correct
        {
            get
            {
                return correct;
            }
        }
        #endregion

    }
}
