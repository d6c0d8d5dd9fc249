using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using Dratavex.Maths;

namespace Dratavex.IO
{
    /// <summary>
    /// Class for storing data about an object (Adventurer, etc).
    /// </summary>
    public class ObjectFile : DataFile
    {
        private static String FileID = "ObjectFile";
        private static UInt32 CurrentVersion = 2;

        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectFile(String filePath) : base(filePath) { }
        /// <summary>
        /// The name of the object
        /// </summary>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The name of the Dratavex file for the mesh of the object
        /// </summary>
        public String MainModelFileName
        {
            get { return mainModelFileName; }
            set { mainModelFileName = value; }
        }

        /// <summary>
        /// The name of the geometry HeightField file
        /// </summary>
        public String GeometryFileName
        {
            get { return geometryFileName; }
            set { geometryFileName = value; }
        }

        /// <summary>
        /// A description of the object
        /// </summary>
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// The data of the object thumbnail
        /// </summary>
        public Byte[] ThumbnailData
        {
            get { return thumbnailData; }
            set { thumbnailData = value; }
        }

        /// <summary>
        /// The name of the file for the image to appear on the interaction bar
        /// </summary>
        public String InteractionThumbnailFilename
        {
            get { return interactionThumbnailFilename; }
            set { interactionThumbnailFilename = value; }
        }

        /// <summary>
        /// The video to be loaded on
        /// </summary>
        public String VideoMaterial
        {
            get { return videoMaterial; }
            set { videoMaterial = value; }
        }

        /// <summary>
        /// Load an object file
        /// </summary>
        public static ObjectFile Load(String pathName)
        {
            ObjectFile objectFile;

            // First check the file is valid
            using (Stream stream = File.OpenRead(pathName))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new Dratavex.Utils.SavedFileBinder();
                objectFile = new ObjectFile(pathName);
                String fileID = (String)binaryFormatter.Deserialize(stream);
                if (fileID != FileID)
                {
                    throw new ApplicationException("Invalid file ID");
                }
                UInt32 version = (UInt32)binaryFormatter.Deserialize(stream);
                if (version == 0 || version > CurrentVersion)
                {
                    throw new ApplicationException("Invalid version number");
                }

                if (version == 1)
                {
                    ObjectDataV1 objectDataV1 = (ObjectDataV1)binaryFormatter.Deserialize(stream);
                    objectFile.Name = objectDataV1.Name;
                    objectFile.MainModelFileName = objectDataV1.MainModelFileName;
                    objectFile.GeometryFileName = objectDataV1.GeometryFileName;
                    objectFile.Description = objectDataV1.Description;
                    objectFile.ThumbnailData = objectDataV1.ThumbnailData;
                    objectFile.InteractionThumbnailFilename = objectDataV1.InteractionThumbnailFilename;
                    objectFile.videoMaterial = "";
                }
                else
                {
                    ObjectDataV2 objectDataV2 = (ObjectDataV2)binaryFormatter.Deserialize(stream);
                    objectFile.Name = objectDataV2.Name;
                    objectFile.MainModelFileName = objectDataV2.MainModelFileName;
                    objectFile.GeometryFileName = objectDataV2.GeometryFileName;
                    objectFile.Description = objectDataV2.Description;
                    objectFile.ThumbnailData = objectDataV2.ThumbnailData;
                    objectFile.InteractionThumbnailFilename = objectDataV2.InteractionThumbnailFilename;
                    objectFile.VideoMaterial = objectDataV2.VideoMaterial;
                }
                stream.Close();
            }

            return objectFile;
        }

        /// <summary>
        /// Save the object to file
        /// </summary>
        public void Save()
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            Stream stream = File.Create(FilePath);

            binaryFormatter.Serialize(stream, FileID);
            binaryFormatter.Serialize(stream, CurrentVersion);

            binaryFormatter.Serialize(stream, new ObjectDataV2(
                name,
                mainModelFileName,
                geometryFileName,
                videoMaterial,
                description,
                thumbnailData,
                interactionThumbnailFilename));

            stream.Close();

            IsDirty = false;
        }

        // Data
        private String name;
        private String mainModelFileName;
        private String geometryFileName;
        private String description;
        private Byte[] thumbnailData;
        private String interactionThumbnailFilename;
        private String videoMaterial;
    }

    /// <summary>
    /// Version 2 of the object data.  
    /// </summary>
    [Serializable()]
    class ObjectDataV2
    {
        /// <summary>
        /// Class constroctor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="mainModelFileName">Main 3D model file</param>
        /// <param name="npcModelFileName">HeightField file</param>
        /// <param name="description">Description</param>
        /// <param name="thumbnailData">Data for a thumbnail image in DDS format</param>
        public ObjectDataV2(
            String name,
            String mainModelFileName,
            String npcModelFileName,
            String videoMaterial,
            String description,
            Byte[] thumbnailData,
            String interactionThumbnailFilename)
        {
            this.name = name;
            this.mainModelFileName = mainModelFileName;
            this.geometryFileName = npcModelFileName;
            this.description = description;
            this.thumbnailData = thumbnailData;
            this.interactionThumbnailFilename = interactionThumbnailFilename;
            this.videoMaterial = videoMaterial;
        }

        /// <summary>
        /// Name
        /// </summary>
        public String Name
        {
            get { return name; }
        }

        /// <summary>
        /// Main model file
        /// </summary>
        public String MainModelFileName
        {
            get { return mainModelFileName; }
        }

        /// <summary>
        /// Geometry file
        /// </summary>
        public String GeometryFileName
        {
            get { return geometryFileName; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public String Description
        {
            get { return description; }
        }

        /// <summary>
        /// Thumbnaild data
        /// </summary>
        public Byte[] ThumbnailData
        {
            get { return thumbnailData; }
        }

        /// <summary>
        /// The filename for the file for the image to appear on the interaction bar
        /// </summary>
        public String InteractionThumbnailFilename
        {
            get { return interactionThumbnailFilename; }
        }

        /// <summary>
        /// The video to appear on
        /// </summary>
        public String VideoMaterial
        {
            get { return videoMaterial; }
        }

        // Data
        private String name;
        private String mainModelFileName;
        private String geometryFileName;
        private String description;
        private Byte[] thumbnailData;
        private String interactionThumbnailFilename;
        private String videoMaterial;
    };
}
