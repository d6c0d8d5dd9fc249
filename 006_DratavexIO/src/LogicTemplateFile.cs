using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dratavex.IO
{
    /// <summary>
    /// Holds a logic template file, which can be loaded or saved to a file.
    /// </summary>
    public class LogicTemplateFile
    {
        /// <summary>
        /// Construct a LogicTemplateFile object with no data.
        /// </summary>
        public LogicTemplateFile()
        {
        }

        /// <summary>
        /// Load a LogicTemplateFile.
        /// </summary>
        /// <param name="pathName">Path of the file containing the serialized object.</param>
        public static LogicTemplateFile Load(string pathName)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new Dratavex.Utils.SavedFileBinder();
            LogicTemplateFile templateFile = null;

            using (Stream s = File.OpenRead(pathName))
            {
                String fileId = (String) binaryFormatter.Deserialize( s );
                if (fileId != FileID)
                {
                    throw new ApplicationException("Invalid file ID");
                }

                LogicTemplateFileData data = (LogicTemplateFileData) binaryFormatter.Deserialize(s);
                data.UpdateToLatestVersion();

                s.Close();
                templateFile = new LogicTemplateFile();
                templateFile.data = data;
            }

            return templateFile;
        }

        /// <summary>
        /// Save a LogicTemplateFile.
        /// </summary>
        /// <param name="pathName">Path of the file containing the serialized object.</param>
        public void Save(String pathName)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();

            //
            // Always force the logic template file to be writable, so the
            // file can be overwritten.
            //
            Dratavex.Utils.FileName.MakeFileWritable(pathName);
            using (Stream s = File.Create(pathName))
            {
                binaryFormatter.Serialize(s, FileID);
                binaryFormatter.Serialize(s, data);
                s.Close();
            }
        }

        /// <summary>
        /// Gets the logic template file data object which can be manipulated.
        /// </summary>
        public LogicTemplateFileData Data
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// The logic template file format.
        /// </summary>
        private LogicTemplateFileData data = new LogicTemplateFileData();

        /// <summary>
        /// Serialized file ID, to ensure only node file types can be parsed.
        /// </summary>
        private static string FileID = "NodeTemplateFile";
    }
}
