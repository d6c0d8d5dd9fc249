/*
 * Holds a scene's default camera choice and saves or loads it through .NET ISerializable, tagging
 * each save with a file identifier and a version number. GetObjectData writes the identifier, the
 * current version and the camera. The private serialization constructor checks the identifier and
 * the version range before it reads the camera. A freshly built instance starts with the
 * third-person camera.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    [Serializable]
    public partial class DefaultSceneSettings : ISerializable
    {
        public enum Camera
        {
            FirstPerson,
            ThirdPerson
        }

        /// <summary>
        /// Version read from the stream during loading; stays 0 for instances made with the public
        /// constructor.
        /// </summary>
        private uint loadedVersion;
        /// <summary>
        /// Written into every save and compared on load, so a stream with any other identifier is
        /// rejected.
        /// </summary>
        private static string fileID = "DefaultSceneSettings";
        /// <summary>
        /// Version that is written and the highest one accepted on load; raising it needs a
        /// matching branch in the serialization constructor.
        /// </summary>
        private static uint currentVersion = 1;

        private Camera defaultCamera;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultSceneSettings()
        {
            defaultCamera = Camera.ThirdPerson;
        }

        /// <summary>
        /// Hook run before saved settings are read; no part implements it.
        /// </summary>
        partial void OnDeserializing(DefaultSceneSettings defaultSceneSettings);

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DefaultSceneSettings(SerializationInfo info, StreamingContext context)
        {
            // The hook runs before any value is read, so it sees the instance with fields still at
            // their defaults.
            OnDeserializing(this);

            string loadedFileID = info.GetString("fileID");
            if (loadedFileID != fileID)
            {
                throw new ApplicationException("invalid fileID when loading journey config settings");
            }

            loadedVersion = info.GetUInt32("version");
            // With currentVersion at 1, a stored 0 or 2 throws here, so only version 1 reaches the
            // read below.
            if (loadedVersion < 1 || loadedVersion > currentVersion)
            {
                throw new ApplicationException("encountered unsupported version when loading journey config settings");
            }

            if (loadedVersion <= 1)
            {
                defaultCamera = (Camera)info.GetValue("defaultCamera", typeof(Camera));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("fileID", fileID);

            // Always the current version, so loading an older stream and saving it again stores it
            // under the new number.
            info.AddValue("version", currentVersion);

            // up to version 1
            info.AddValue("defaultCamera", defaultCamera);
        }

        public Camera DefaultCamera
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return defaultCamera; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { defaultCamera = value; }
        }
    }
}
