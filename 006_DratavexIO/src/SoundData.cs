namespace Dratavex.IO
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    ///   DataClass used to hold various sound resouce settings.
    /// </summary>
    [Serializable]
    public class SoundData : ISerializable
    {
        /// <summary>
        ///   Empty default constructor
        /// </summary>
        public SoundData()
        {
        }

        #region ISerializable Members

        /// <summary>
        /// For Serializable interface.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>. SerializationInfo contains all the information needed 
        ///  to serialize or deserialize an object. Any formatter can use this information as it sees fit. Also, 
        ///  because the information is stored generally, any object can use an instance of this type to exchange information with another instance.</param>
        /// <param name="context">The <see cref="StreamingContext"/>. StreamingContext describes the source and destination of a serialized stream 
        /// and provides an additional caller-defined context information.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // We need to provide version handling in case e.g. bounds should be changed from Rectangle to RectangleF
            info.AddValue("version", currentVersion);
            // The key names must match what the reader expects; a rename orphans data already
            // saved.
            info.AddValue("soundFilePath", this.soundFilePath);
            info.AddValue("soundName", soundName);
            // MaxPolyphony is stored without any range check, so zero or negative values are
            // written as given.
            info.AddValue("maxPolyphony", this.maxPolyphony);
        }

        private SoundData(SerializationInfo info, StreamingContext context)
        {
            this.soundFilePath = (System.String)info.GetValue("soundFilePath", typeof(System.String));
            soundName = (System.String)info.GetValue("soundName", typeof(System.String));
            this.maxPolyphony = (System.Int32)info.GetValue("maxPolyphony", typeof(System.Int32));
        }

        #endregion

        /// <summary>
        ///   File path of the sound file in resources.
        /// </summary>
        /// <value>string</value>
        public System.String SoundFilePath
        {
            get { return soundFilePath; }
            set { this.soundFilePath = value; }
        }
        /// <summary>
        ///   User defined name of the sound resource.
        /// </summary>
        /// <value>string</value>
        public System.String SoundName
        {
            get { return soundName; }
            set { this.soundName = value; }
        }

        /// <summary>
        ///   The maximum number of times that this sound can be played concurrently.
        /// </summary>
        /// <value>int</value>
        public System.Int32 MaxPolyphony
        {
            get { return this.maxPolyphony; }
            // Any int is accepted here; nothing in this class limits the number of concurrent
            // plays.
            set { this.maxPolyphony = value; }
        }

        private System.String soundFilePath;
        private System.String soundName;

        private System.Int32 maxPolyphony;

        // Used for handling serialization for object versionings
        static int currentVersion = 1;
    }
}
