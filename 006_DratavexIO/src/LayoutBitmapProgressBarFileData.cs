using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Maths;
using System.Collections.Generic;

namespace Dratavex.IO
{
    [Serializable()]
    //Represent a progress bar that draws using bitmaps
    public class LayoutBitmapProgressBarFileData : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// Written with every object, but the deserializing constructor never reads it back.
        /// </summary>
        private static int currentVersionNumber = 2;

        /// <summary>
        /// Keys written here must match the names read in the private constructor. PublishedName is
        /// not written, so it is null after a round trip.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);
            info.AddValue("uid", uid);
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("bounds", bounds);
            info.AddValue("imagePathName", imagePathName);
            info.AddValue("emptyPathName", emptyPathName);
        }

        public LayoutBitmapProgressBarFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, string imagePathName, string emptyPathName)
            : base(uid, name, mandatory, bounds)
        {
            this.imagePathName = imagePathName;
            this.emptyPathName = emptyPathName;
        }

        /// <summary>
        /// Called by the formatter through ISerializable. A missing key throws
        /// SerializationException.
        /// </summary>
        private LayoutBitmapProgressBarFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (System.Drawing.Rectangle)info.GetValue("bounds", typeof(System.Drawing.Rectangle));
            imagePathName = info.GetString("imagePathName");
            emptyPathName = info.GetString("emptyPathName");
        }

        /// <summary>
        /// Adds no errors, so this control always passes validation.
        /// </summary>
        public override void Validate(List<string> variableNames, List<string> errors)
        {
        }


        private string publishedName;
        /// <summary>
        /// Get the name the publisher uses to refer to this control
        /// </summary>
        public string PublishedName {
            get { return publishedName; }
            set { publishedName = value; }
        }

        private string imagePathName;
        public string ImagePathName {
            get { return imagePathName; }
        }
        /// <summary>
        /// Pathname to an image used for representing the empty state of the progress bar
        /// </summary>
        private string emptyPathName;
        public string EmptyPathName {
            get { return emptyPathName; }
        }
    }


    /// <summary>
    /// Represents an environment file stored on the hard drive
    /// </summary>
    public class EnvironmentFile : DataFile
    {
        public EnvironmentFile(string filePath)
            : base(filePath)
        {
        }

        public EnvironmentFile(string filePath, string name, string mainModelFileName, string geometryFileName, List<string> additionalModelFileNames, string description, byte[] thumbnailData)
            : base(filePath)
        {
            this.name = name;
            this.mainModelFileName = mainModelFileName;
            this.geometryFileName = geometryFileName;
            this.additionalModelFileNames = additionalModelFileNames;
            this.description = description;
            this.thumbnailData = thumbnailData;
        }

        /// <summary>
        /// The name that identifies this environment.
        /// </summary>
        private string name;

        public string Name {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Id of the resource used to draw this environment in 3D.
        /// </summary>
        private string mainModelFileName;

        public string MainModelFileName {
            get { return mainModelFileName; }
            set { mainModelFileName = value; }
        }

        /// <summary>
        /// Id of the optional resource used to hold collision geometry for this environment.
        /// </summary>
        private string geometryFileName;

        public string GeometryFileName {
            get { return geometryFileName; }
            set { geometryFileName = value; }
        }

        /// <summary>
        /// Ids of the resources used to draw optional 3D backdrops.
        /// </summary>
        private List<string> additionalModelFileNames;

        public List<string> AdditionalModelFileNames {
            get { return additionalModelFileNames; }
            set { additionalModelFileNames = value; }
        }


        /// <summary>
        /// The text that describes this environment.
        /// </summary>
        private string description;

        public string Description {
            get { return description; }
            set { description = value; }
        }


        /// <summary>
        /// Bitmap data of a thumbnail image drawn for this environment.
        /// </summary>
        private byte[] thumbnailData;

        public byte[] ThumbnailData {
            get { return thumbnailData; }
            set { thumbnailData = value; }
        }

        /// <summary>
        /// A string that will be written at the start of the serialized file; used for running sanity checks on the input
        /// </summary>
        private static string FileID = "EnvironmentFile";

        /// <summary>
        /// Load reads every version from this value upward as EnvironmentDataV1. A new data layout
        /// needs its own branch there.
        /// </summary>
        private static uint CurrentVersion = 1;

        /// <summary>
        /// Restricts the types that may be read back from an environment file.
        /// </summary>
        private sealed class EnvironmentBinder : SerializationBinder
        {
            /// <summary>
            /// Only the listed types are returned. Anything else, including a type name that does
            /// not resolve to a Type, throws before an instance is created.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == typeof(EnvironmentDataV1) || type == typeof(List<string>) || type == typeof(string) || type == typeof(uint) || type == typeof(byte[]))
                    return type;
                throw new SerializationException("Unexpected type in environment file");
            }
        }

        /// <summary>
        /// Load an EnvironmentFile from a file on disk.
        /// </summary>
        /// <param name="pathName">The full pathname to the file</param>
        public static EnvironmentFile Load(String pathName)
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new EnvironmentBinder();
            EnvironmentFile ef;
            Stream stream;

            // Created first so that FilePath is set. Its data fields are filled only after the ID
            // and version checks pass.
            ef = new EnvironmentFile(pathName);

            stream = File.OpenRead(pathName);
            try
            {
                //First read the ID; if it doesn't match then give up
                String fileID = (string)bf.Deserialize(stream);
                if (fileID != FileID)
                {
                    throw new ApplicationException("Invalid file ID");
                }

                //Then read the version number; if it doesn't match then give up
                uint version = 0;
                version = (uint)bf.Deserialize(stream);
                // Any version of 1 or more is read with the V1 layout, so a file marked 2 still
                // loads as V1. Only 0 is rejected.
                if (version >= EnvironmentFile.CurrentVersion)
                {
                    EnvironmentDataV1 data;

                    data = (EnvironmentDataV1)bf.Deserialize(stream);
                    ef.Name = data.Name;
                    ef.MainModelFileName = data.MainModelFileName;
                    ef.GeometryFileName = data.GeometryFileName;
                    ef.AdditionalModelFileNames = data.AdditionalModelFileNames;
                    ef.Description = data.Description;
                    ef.ThumbnailData = data.ThumbnailData;
                }
                else
                {
                    throw new ApplicationException("Invalid version number");
                }
            }
            finally
            {
                // Closes the file even when a check throws. The exception still propagates, so no
                // partly filled object is returned.
                stream.Close();
            }
            return ef;
        }


        /// <summary>
        /// Save an EnvironmentFile to a file on disk.
        /// </summary>
        public void Save()
        {
            BinaryFormatter bf = new BinaryFormatter();
            Stream stream;

            // File.Create truncates an existing file. The Serialize calls below must stay in the
            // same order that Load reads them.
            stream = File.Create(FilePath);
            //Write an ID so we can run sanity checks on the file when reading it back in
            bf.Serialize(stream, FileID);
            //Write a version number so we can maintain backwards compatibility
            bf.Serialize(stream, CurrentVersion);
            //Write the data for the current version
            EnvironmentDataV1 data = new EnvironmentDataV1(name, mainModelFileName, geometryFileName, additionalModelFileNames, description, thumbnailData);
            bf.Serialize(stream, data);
            stream.Close();
            // Cleared only after every object has been written.
            IsDirty = false;
        }
    }
}
