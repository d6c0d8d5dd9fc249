using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Dratavex.Utils;

namespace Dratavex.IO
{
    /// <summary>
    /// Represents a single loading screen file. This class is a wrapper class around a LoadingScreenFileData class.
    /// </summary>
    public class LoadingScreenFile
    {
        private string name;
        private LoadingScreenFileData data = new LoadingScreenFileData();

        private static string FileID = "LoadingScreenFile";

        /// <summary>
        /// Loads a loading screen file from the specified file
        /// </summary>
        /// <param name="pathName">The pathName.</param>
        /// <returns>The loaded loading screen file</returns>
        public static LoadingScreenFile Load(string pathName)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SavedFileBinder();
            LoadingScreenFile loadingScreenFile = new LoadingScreenFile();
            using (Stream stream = File.OpenRead(pathName))
            {
                string identifier = (string)formatter.Deserialize(stream);
                if (identifier != LoadingScreenFile.FileID)
                {
                    throw (new System.ApplicationException("Invalid file ID"));
                }
                loadingScreenFile.Name = (string)formatter.Deserialize(stream);
                loadingScreenFile.data = (LoadingScreenFileData) formatter.Deserialize(stream);
            }

            return (loadingScreenFile);
        }

        /// <summary>
        /// Saves this loading screen file to the specified filename in the binary format
        /// </summary>
        /// <param name="pathName">The pathname to which to save the file data</param>
        public void Save(string pathName)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            Utils.FileName.MakeFileWritable(pathName);

            Stream stream = File.Create(pathName);
            formatter.Serialize(stream, LoadingScreenFile.FileID);
            formatter.Serialize(stream, this.name);
            formatter.Serialize(stream, this.data);
            stream.Close();
        }

        /// <summary>
        /// Gets the loading screen file data for this object
        /// </summary>
        /// <value>The data</value>
        public LoadingScreenFileData Data
        {
            get { return (this.data); }
        }

        /// <summary>
        /// Gets or sets the name of this loading file
        /// </summary>
        /// <value>The name</value>
        public string Name
        {
            get { return (this.name); }
            set { this.name = value; }
        }
    }
}
