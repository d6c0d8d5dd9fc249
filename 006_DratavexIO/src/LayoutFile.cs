/*
 * Writes a layout's name and data to a file with binary serialization and reads them back. Save
 * writes three objects in a fixed order (an ID string, the name, then the data), and Load must
 * read them in that same order. Load rejects any file whose first object does not match the ID.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Utils;

namespace Dratavex.IO
{
    public class LayoutFile
    {
        public LayoutFileData Data
        {
            get { return data; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public static LayoutFile Load(string pathName)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // Load sets a custom binder to resolve serialized types, while Save uses the default
            // formatter.
            formatter.Binder = new SavedFileBinder();
            LayoutFile obj = new LayoutFile();
            Stream stream = File.OpenRead(pathName);
            try
            {
                string fileID = (string)formatter.Deserialize(stream);
                // The ID is checked first, so a file of another kind fails before its name and
                // data are read.
                if (fileID != FileID)
                {
                    throw new System.ApplicationException("Invalid file ID");
                }
                obj.name = (string)formatter.Deserialize(stream);
                obj.data = (LayoutFileData)formatter.Deserialize(stream);
            }
            catch (System.Exception exc)
            {
                // The stream is closed on any failure, including an ID mismatch, before the
                // exception is rethrown.
                stream.Close();
                throw exc;
            }
            stream.Close();
            return obj;
        }

        public void Save(string pathName)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            Stream stream;
            FileName.MakeFileWritable(pathName);
            // File.Create replaces any existing file at the path.
            stream = File.Create(pathName);
            formatter.Serialize(stream, FileID);
            formatter.Serialize(stream, name);
            formatter.Serialize(stream, data);
            stream.Close();
        }

        private static string FileID = "LayoutFile";

        private string name;
        /// <summary>
        /// The data starts as a new instance, so a freshly built layout saves non-null data; Load
        /// replaces it.
        /// </summary>
        private LayoutFileData data = new LayoutFileData();
    }
}
