namespace Dratavex.IO
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    ///    Data holder for environment file and path.
    /// </summary>
    [Serializable]
    public class EnvironmentData : ISerializable
    {
        #region Construction And Destruction

        ///<summary>
        ///    Serialiser
        ///</summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // We need to provide version handling in case e.g. bounds should be changed from Rectangle to RectangleF
            info.AddValue("version", currentVersion);
            // Each key written here is the name a deserialising reader must look up, so renaming a
            // key breaks files already saved under the old name.
            info.AddValue("environmentFilePath", this.environmentFilePath);
            info.AddValue("isCompiled", this.isCompiled);
            info.AddValue("assetGuid", this.assetGuid);
        }

        /// <summary>
        /// Refers to an already loaded compiled environment file at pathName.
        /// </summary>
        public EnvironmentData(string pathName, CompiledEnvironmentFile compiledEnvironmentFile)
        {
            this.environmentFilePath = pathName;
            this.isCompiled = true;
            this.assetGuid = compiledEnvironmentFile.AssetGuid;
        }

        public EnvironmentData()
        {
        }

        private EnvironmentData(SerializationInfo info, StreamingContext context)
        {
            this.environmentFilePath = info.GetString("environmentFilePath");
            this.isCompiled = info.GetBoolean("isCompiled");
            this.assetGuid = (Guid)info.GetValue("assetGuid", typeof(Guid));
        }


        #endregion

        #region Methods

        /// <summary>
        ///    Handles updating internal data related to the environment file.
        /// </summary>
        /// <param name="newFilePath">Path of new environment file.</param>
        private void UpdateEnvironmentFilePath(string newFilePath)
        {
            // Null and empty paths are rejected before any field changes, so a failed set leaves
            // the previous path, flag and asset id intact.
            if (newFilePath == null)
            {
                throw new ArgumentNullException("newFilePath can not be null");
            }

            if (newFilePath.Length == 0)
            {
                throw new System.ArgumentException("newFilePath must be a valid path");
            }

            this.environmentFilePath = newFilePath;

            // The extension match is an exact, case-sensitive string comparison, so a path ending
            // in ".CompiledEnvironment" is treated as not compiled.
            if (Path.GetExtension(newFilePath) == ".compiledenvironment")
            {
                this.isCompiled = true;
                // Cleared first so that a compiled path whose file does not exist yet ends up with
                // an empty asset id rather than the previous file's id.
                this.assetGuid = Guid.Empty;

                // Only the header is read, and only when the file exists; the path is stored even
                // when it does not.
                if (File.Exists(newFilePath))
                {
                    CompiledEnvironmentFile environmentFile = CompiledEnvironmentFile.LoadHeader(newFilePath);

                    this.assetGuid = environmentFile.AssetGuid;
                }
            }
            else
            {
                // Any other extension resets both values, so switching away from a compiled file
                // never leaves a stale asset id behind.
                this.isCompiled = false;
                this.assetGuid = Guid.Empty;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///    The path of the environment file.
        /// </summary>
        /// <value>string</value>
        public string EnvironmentFilePath
        {
            get { return this.environmentFilePath; }
            // Setting the path also recomputes IsCompiled and AssetGuid, which have no setters of
            // their own.
            set { UpdateEnvironmentFilePath(value); }
        }

        /// <summary>
        ///    True if environment is a compiled file otherwise false.
        /// </summary>
        /// <value>bool</value>
        public bool IsCompiled
        {
            get { return this.isCompiled; }
        }

        /// <summary>
        ///    Asset GUID of environment.
        /// </summary>
        /// <value>Guid</value>
        public Guid AssetGuid
        {
            get { return assetGuid; }
        }


        #endregion

        #region Fields

        private string environmentFilePath;
        private bool isCompiled;
        private Guid assetGuid;

        // Used for handling serialization for object versionings
        static int currentVersion = 1;

        #endregion
    }
}
