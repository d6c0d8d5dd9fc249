using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime;
using System.IO;
using System.Xml.Serialization;

using Dratavex.Progress;

namespace Dratavex.IO
{
    /// <summary>
    /// Represents a Dratavex Pack File, responsible for bundling up a mappackage's files.
    /// 
    /// DO NOT change any of this code unless absolutely necessary - this code provides
    /// backwards-compatability with existing map packages, meaning that any changes here
    /// can permenantly break the ability to extract from older pack files!
    /// 
    /// </summary>
    public class PackFile
    {
        private PackFileHeader header;
        private List<PackFileEntryHeader> packFileEntryHeaders;


        /// <summary>
        /// Unpack the path name to the given directory. Note: entries whose names would resolve
        /// outside the given directory are not written.
        /// </summary>
        /// <param name="pathName"></param>
        /// <param name="exportDirectory"></param>
        /// <returns></returns>
        public static bool Unpack(string pathName, string exportDirectory)
        {
            IProgressReport progress = null;

            try
            {
                PackFile pf = Load (pathName);

                // Two progress steps per entry: one before reading it and one after writing it.
                progress = ProgressTask.Start("Unpacking files", pf.PackFileEntryHeaders.Count * 2);

                using (Stream stream = File.OpenRead(pathName)) {
                    BinaryReader binReader = new BinaryReader(stream);
                    foreach (PackFileEntryHeader entryHeader in pf.PackFileEntryHeaders)
                    {
                        String ExportFile = exportDirectory + entryHeader.RelativePathName;                        
                        progress.Step(string.Format("Unpacking file {0}", entryHeader.RelativePathName));
                        
                        // Entry offsets are relative to the data block that starts at the header's
                        // DataOffset.
                        stream.Position = pf.Header.DataOffset + entryHeader.Offset;
                        byte[] fileContents = binReader.ReadBytes((int)entryHeader.Size);

                        // Null characters are stripped before the containment check, so the path
                        // that is checked is the same one that gets written.
                        ExportFile = ExportFile.Replace("\0", ""); // remove NULL characters from filename

                        // Rejects any entry that resolves outside exportDirectory. This throws,
                        // aborting the whole unpack, rather than skipping the entry.
                        if (!IsWithinDirectory(exportDirectory, ExportFile))
                            throw new InvalidDataException(string.Format("Pack file entry {0} lies outside the export directory", entryHeader.RelativePathName));

                        // ensure directory is created for the file
                        Directory.CreateDirectory(Path.GetDirectoryName(ExportFile));

                        // unobfuscate the contents
                        if (pf.Header.IsObfuscated)
                        {
                            for (int i = 0; i < fileContents.Length; i++)
                            {
                                // XOR with a byte that depends only on the position within the
                                // file. Applying the same XOR again restores the input, so packing
                                // and unpacking must use this exact formula.
                                fileContents[i] ^= (byte)((i + 99) & 127);

                            }
                        }

                        File.WriteAllBytes(ExportFile, fileContents);
                        progress.Step();
                    }
                }
            }
            catch (UnauthorizedAccessException x) { throw x; }
            catch (PathTooLongException x) { throw x; }
            finally
            {
                if (progress != null)
                    progress.End();
            }
            return true;
        }

        /// <summary>
        /// Loads a pack file from disk 
        /// </summary>
        /// <param name="pathName"></param>
        /// <returns></returns>
        public static PackFile Load(string pathName)
        {
            PackFileHeader header;
            List<PackFileEntryHeader> packFileEntryHeaders;
            
            packFileEntryHeaders = new List<PackFileEntryHeader>();

            //read contents
            Stream stream = File.OpenRead(pathName);
            BinaryReader binReader = new BinaryReader(stream);

            // read in header
            header = new PackFileHeader(binReader);

            // read in entry headers, each followed by its relative file pathname
            for (int i = 0; i < header.FileCount; i++)
            {
                PackFileEntryHeader packFileEntryHeader = new PackFileEntryHeader(binReader);
                packFileEntryHeaders.Add(packFileEntryHeader);

                uint dataSize;
                
                // calculate size in bytes, and round up to 4
                dataSize = packFileEntryHeader.NameLength + 1;
                if (dataSize % 4 != 0)
                    dataSize += (4 - dataSize % 4);

                byte[] nameData = new byte[dataSize];

                // Skips four bytes between the entry header and its name. The file layout requires
                // this skip.
                binReader.BaseStream.Seek(4, SeekOrigin.Current);
                // ReadBytes can return fewer bytes at end of stream, so a truncated file yields a
                // short name rather than an exception.
                nameData = binReader.ReadBytes((int)packFileEntryHeader.NameLength);

                if (header.IsObfuscated)
                {
                    for (int j = 0; j < nameData.Length; j++)
                        nameData[j] ^= (byte)((j + 17) & 127);
                }

                // ASCII decoding turns any byte above 127 into '?'.
                packFileEntryHeader.RelativePathName = System.Text.Encoding.ASCII.GetString(nameData);
            }

            // close and return
            stream.Close();
            return new PackFile(header, packFileEntryHeaders);
        }

        private static bool IsWithinDirectory(string directory, string filePath)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            // An empty directory is treated as the root of the current drive.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(directory) ? separator : directory);
            // The trailing separator stops a sibling such as "out2" from passing a check against
            // "out".
            if (!basePath.EndsWith(separator))
                basePath += separator;
            // The comparison ignores case, matching Windows path semantics.
            return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

      private PackFile(PackFileHeader header, List<PackFileEntryHeader> packFileEntryHeaders)
        {
            this.header = header;
            this.packFileEntryHeaders = packFileEntryHeaders;
        }

        public PackFileHeader Header
        {
            get
            {
                return header;
            }
        }

        public List<PackFileEntryHeader> PackFileEntryHeaders
        {
            get
            {
                return packFileEntryHeaders;
            }
        }
    }
}
