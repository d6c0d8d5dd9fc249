/*
 * Packs one file into an in-memory zip archive with a single entry and later writes that entry
 * back out to disk. The zipped bytes are kept in one byte array, which is also the only payload
 * that serialization writes and reads, next to a version number. Compress runs the private
 * constructor, which copies the file into the zip in chunks. Extract unpacks the first entry to a
 * target path, creating its directory first. GetObjectData and the serialization constructor must
 * use the same keys.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Dratavex.Utils;

namespace Dratavex.IO
{
    //--------------------------------------------------------------------------------------
    [Serializable]
    public partial class CompressedFile : ISerializable
    {
        #region Construction and Destruction 


        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CompressedFile(SerializationInfo info, StreamingContext context)
        {
            // The key names "version" and "data" must match those written in GetObjectData.
            uint version = info.GetUInt32("version");

            // This warning is incorrect - throw new is perfectly valid code
            #pragma warning disable 162
            if (version < currentVersion)
            {
                // A stored version lower than currentVersion (1), such as 0, is rejected; equal or
                // higher values are accepted.
                throw new ApplicationException("unrecognised CompressedFile version");
            }
            #pragma warning restore 162

            // The bytes stay zipped here; they are only unpacked when Extract is called.
            data = (byte[])info.GetValue("data", typeof(byte[]));
        }

        /// <summary>
        /// Zips the file at sourcePathName into a single entry held in memory.
        /// </summary>
        private CompressedFile(string sourcePathName)
        {
            MemoryStream ms = new MemoryStream();
            using (ZipOutputStream outputStream = new ZipOutputStream(ms))
            using (FileStream inputStream = File.OpenRead(sourcePathName))
            {
                ZipEntry entry = new ZipEntry(compressedFileEntryName);
                // Extract sizes its read buffer from entry.Size, so the file length is recorded in
                // the entry up front.
                entry.Size = inputStream.Length;
                outputStream.PutNextEntry(entry);

                byte[] buffer = new byte[fileBufferSize];
                int count;
                // The copy runs in fileBufferSize chunks, so the source file is never read into
                // memory as a whole.
                while ((count = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    outputStream.Write(buffer, 0, count);
                }
            }
            // This runs after the using block so that disposing the zip stream has finished the
            // archive; MemoryStream.ToArray still works once the stream is closed.
            data = ms.ToArray();
        }

        #endregion

        #region ISerializable Methods
        //----------------------------------------------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("data", data);
        }

        #endregion

        #region Methods
        //----------------------------------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CompressedFile Compress(string sourcePathName)
        {
            return new CompressedFile(sourcePathName);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Extract(string targetPathName)
        {
            // Create the target directory
            string targetDirectory = Path.GetDirectoryName(targetPathName);
            if (!string.IsNullOrEmpty(targetDirectory))
            {
                // This is skipped for a bare file name such as "out.bin", which has no directory
                // part; CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(targetDirectory);
            }

            // Unzip the data
            MemoryStream ms = new MemoryStream(data.Length);
            ms.Write(data, 0, data.Length);
            // The stream is rewound after writing, otherwise ZipInputStream would start reading at
            // the end and find no entry.
            ms.Seek(0, System.IO.SeekOrigin.Begin);

            // Unzip
            using (ZipInputStream inputStream = new ZipInputStream(ms))
            {
                // Move to the single entry (we only store a single file)
                ZipEntry entry = inputStream.GetNextEntry();

                // Buffer
                byte[] buffer = new byte[entry.Size];
                // Read into the buffer
                StreamUtils.ReadFully(inputStream, buffer);

                // Store the contents of the buffer into the final
                // extracted file
                using (FileStream outputStream = File.Create(targetPathName))
                {
                    // The whole entry is held in memory before it is written, with its size
                    // narrowed to int.
                    outputStream.Write(buffer, 0, (int)entry.Size);
                }
            }
        }
        #endregion

        #region Accessors
        //-----------------------------------------------------------------------------------
        /// <summary>
        /// Data to be serialized
        /// </summary>
        public byte[] Data
        {
            // This returns the field itself, so changes made by a caller show up in later
            // serialization and extraction.
            get { return data; }
        }
        #endregion

        #region Attributes
        //***********************************************************************************
        private static uint currentVersion = 1;
        /// <summary>
        /// 1024 * 1024 = 1,048,576 bytes per read while compressing.
        /// </summary>
        private static uint fileBufferSize = 1024 * 1024;

        /// <summary>
        /// Extract takes the first entry regardless of its name.
        /// </summary>
        private static string compressedFileEntryName = "Data";

        private byte[] data;
        //***********************************************************************************
        #endregion
    }
}
