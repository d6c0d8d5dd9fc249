/*
 * Collects files from under one root directory and writes them into a single pack file. AddFile
 * normalizes separators and keeps only paths under the root that are not already listed, with an
 * optional alias. Build works out every entry header first, accumulating the data offsets. It then
 * writes the pack header and all entry headers, followed by each file's data in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dratavex.Progress;
using Dratavex.Text;
using Dratavex.Utils;

namespace Dratavex.IO
{
    public class PackFileBuilder
    {
        /// <summary>
        /// Only files under rootDirectory can be added; they are stored by their path relative to it.
        /// </summary>
        public PackFileBuilder(string rootDirectory)
        {
            // Backslashes become slashes and trailing slashes collapse to exactly one, so
            // "c:\data\" and "c:/data" both give "c:/data/". The trailing slash stops a sibling
            // such as "c:/database" from matching.
            this.rootDirectory = rootDirectory.Replace('\\', '/').TrimEnd('/') + "/";
            this.filePathNames = new List<string>();
            this.fileAliases = new Dictionary<string, string>();
        }

        public int FileCount
        {
            get { return filePathNames.Count; }
        }

        public IEnumerable<string> FilePathNames
        {
            get { return filePathNames; }
        }

        public bool AddFile(string pathName)
        {
            return AddFile(pathName, "");
        }

        public bool AddFile(string pathName, string alias)
        {
            pathName = pathName.Replace('\\', '/');
            alias = alias.Replace('\\', '/');
            string lcPath = pathName.ToLower();
            if (lcPath.StartsWith(rootDirectory))
            {
                // Duplicates are found by exact string match on the normalized path, so a second
                // add of the same file returns false and keeps the first alias.
                if (filePathNames.Contains(pathName))
                {
                    return false;
                }
                filePathNames.Add(pathName);
                // With an empty alias, Build stores the path relative to the root instead.
                if (alias.Length > 0)
                {
                    fileAliases.Add(pathName, alias);
                }
                return true;
            }
            return false;
        }

        public bool Build(IProgressReport progress, string buildPathName, bool isTrial)
        {
            uint offsetIntoFile = 0;
            uint numFiles = (uint)filePathNames.Count;
            uint fileSize = PackFileHeader.ExportedSize;
            uint flags = 2;
            if (isTrial)
            {
                flags |= 4;
            }
            List<PackFileEntryHeader> entries = new List<PackFileEntryHeader>();
            foreach (string file in filePathNames)
            {
                uint nameSize = 0;
                uint entrySize = 0;
                long modifiedTime = 0;
                string pathName = file;
                string path = null;
                if (fileAliases.ContainsKey(file))
                {
                    path = fileAliases[file];
                }
                else
                {
                    path = StringHelper.RemoveICaseSubStringFromStart(file, rootDirectory);
                }
                // The name size is the stored name's length plus one, aligned by BoundaryAlignment
                // to a boundary of 4.
                nameSize = BoundaryAlignment.AlignValueToNextBoundary(
                    (uint)(path.Length + 1), 4);
                FileInfo fileInfo = new FileInfo(file);
                entrySize = (uint)fileInfo.Length;
                modifiedTime = File.GetLastWriteTime(file).ToFileTime();
                PackFileEntryHeader entry = new PackFileEntryHeader(
                    nameSize,
                    entrySize,
                    modifiedTime,
                    offsetIntoFile,
                    pathName,
                    path);
                entries.Add(entry);
                // Offsets count only file data: with files of 10 and 20 bytes, the entries get
                // offsets 0 and 10.
                offsetIntoFile += entrySize;
                // fileSize adds header sizes only, the pack header plus each entry header, and no
                // data lengths.
                fileSize = fileSize + entry.ExportedSize;
            }
            PackFileHeader fileHeader = new PackFileHeader(
                numFiles, fileSize, flags);
            BinaryWriter writer = new BinaryWriter
                (File.Create(buildPathName));
            fileHeader.Write(writer);
            // All headers are written before any data, which is why the first loop has to build
            // every entry.
            foreach (PackFileEntryHeader entry in entries)
            {
                entry.WriteHeader(writer);
            }
            foreach (PackFileEntryHeader entry in entries)
            {
                entry.WriteFileData(writer);
                // Progress advances once per file, after that file's data is written.
                progress.Step();
            }
            writer.Close();
            // true is the only return value; errors from the file calls surface as exceptions.
            return true;
        }

        private string rootDirectory;
        private List<string> filePathNames;
        private Dictionary<string, string> fileAliases;
    }
}
