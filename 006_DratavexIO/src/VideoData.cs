/*
 * Holds a video's file path and name and writes both, with a version tag, through custom
 * ISerializable members. The private reading constructor restores the path and the name.
 */
using System;
using Dratavex.Maths;
using Dratavex;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
	[Serializable]
	public class VideoData : ISerializable
	{
        private static int currentVersion = 1;
        /// <summary>
        /// GetObjectData adds videoFilePath by name, so this field is saved and restored despite
        /// the NonSerialized mark.
        /// </summary>
        [NonSerialized]
        private string videoFilePath;
        private string videoName;

        public VideoData() { }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("videoFilePath", this.videoFilePath);
            info.AddValue("videoName", this.videoName);
        }

        /// <summary>
        /// Reads without checking "version". A missing name throws SerializationException.
        /// </summary>
        private VideoData(SerializationInfo info, StreamingContext context)
        {
            this.videoFilePath = info.GetString("videoFilePath");
            this.videoName = info.GetString("videoName");
        }

        #region Properties

        public string VideoFilePath
        {
            get { return videoFilePath; }
            set { videoFilePath = value; }
        }

        public string VideoName
        {
            get { return videoName; }
            set { videoName = value; }
        }

        #endregion
    }
}
