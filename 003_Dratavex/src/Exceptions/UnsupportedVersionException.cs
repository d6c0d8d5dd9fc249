/*
 * UnsupportedVersionException carries two version numbers, the one found and the one wanted,
 * beside its message. It keeps them through runtime serialization: GetObjectData writes them under
 * the keys "LoadedVersion" and "ExpectedVersion" and the protected constructor reads them back, so
 * both places must use the same key strings. ToString puts both numbers after the base text.
 */
using System;
using System.Xml.Serialization;

namespace Dratavex.Exceptions
{
    public class UnsupportedVersionException : Exception
    {
        uint loadedVersion;
        uint expectedVersion;

        public UnsupportedVersionException(uint loadedVersion, uint expectedVersion, string message)
            : base(message)
        {
            this.LoadedVersion = loadedVersion;
            this.ExpectedVersion = expectedVersion;
        }

        /// <summary>
        /// Used by the serialization runtime; GetUInt32 throws if either key is absent from info.
        /// </summary>
        protected UnsupportedVersionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            this.LoadedVersion = info.GetUInt32("LoadedVersion");
            this.ExpectedVersion = info.GetUInt32("ExpectedVersion");
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The base data goes in first so the message and stack trace travel with the version
            // numbers.
            base.GetObjectData(info, context);

            info.AddValue("LoadedVersion", LoadedVersion);
            info.AddValue("ExpectedVersion", ExpectedVersion);
        }

        public uint LoadedVersion
        {
            get
            {
                return loadedVersion;
            }
            private set
            {
                loadedVersion = value;
            }
        }

        public uint ExpectedVersion
        {
            get
            {
                return expectedVersion;
            }
            private set
            {
                expectedVersion = value;
            }
        }

        public override string ToString()
        {
            // For loaded 3 and expected 5 this ends with "Loaded Version:3" and "Expected
            // Version:5" on two new lines.
            return string.Format("{0}\r\nLoaded Version:{1}\r\nExpected Version:{2}", base.ToString(), LoadedVersion, ExpectedVersion);
        }
    }
}
