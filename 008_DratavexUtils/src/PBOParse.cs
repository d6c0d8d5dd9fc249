/*
 * Reads the entry table of a packed archive file and keeps the stream open so single entries can
 * later be checked or copied out. Parse must run first: it walks consecutive header records, reads
 * the optional key/value property block after the first empty-named record, and records where the
 * data region begins. CheckIfODOL and ExtractFile find an entry by exact name and seek to the data
 * region start plus that entry's running offset, reading through the shared FileStream and
 * BinaryReader. Close releases both, after which those two methods return false.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace Dratavex.Utils
{
    public class PBOParse
    {
        //Vars
        public List<PBOEntry> Entries = new List<PBOEntry>();
        /// <summary>
        /// Lower-cased value of the header property whose key is "prefix" in any case; stays null
        /// when the header block has no such key.
        /// </summary>
        public string Prefix;
        /// <summary>
        /// Stream position just past the final empty-named header record; every entry's DataOffset
        /// is counted from here.
        /// </summary>
        private uint DataStart;
        private FileStream fs;
        private BinaryReader br;
        /// <summary>
        /// Guards CheckIfODOL, ExtractFile and Close, because the reader and stream exist only
        /// after Parse opens the file.
        /// </summary>
        private bool Opened = false;
        public string PathName { get; private set; }

        //Parse Structures
        public struct PBOEntry
        {
            public string Name;
            public uint TimeStamp;
            public uint DataSize;
            public uint Size;
            public uint PackingMethod;
            /// <summary>
            /// Sum of DataSize over all earlier records, the header record included; for example,
            /// sizes 10 and 20 give offsets 0 and 10.
            /// </summary>
            public uint DataOffset;
        }

        /// <summary>
        /// Collects characters up to a NUL, decoded with the reader's encoding; if the stream ends
        /// before a NUL, the reader's end-of-stream exception passes up to the caller.
        /// </summary>
        private string ReadString(BinaryReader br)
        {
            StringBuilder sb = new StringBuilder(260);
            char cr = br.ReadChar();
            while (cr != 0x00)
            {
                sb.Append(cr);
                cr = br.ReadChar();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Exact, case-sensitive linear match; the empty-named header and terminator records are
        /// also in Entries, so an empty name matches after parsing.
        /// </summary>
        public bool Contains(string assetName) {
            foreach(PBOEntry thisEntry in Entries)
            if(thisEntry.Name == assetName) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when the file cannot be opened; the stream then stays open until
        /// Close.
        /// </summary>
        public bool Parse(string filePath)
        {
            PathName = filePath;
            try
            {
                fs = File.OpenRead(filePath);
            }
            catch
            {
                return false;
            }
            Opened = true;
            br = new BinaryReader(fs);

            uint fileTotals = 0;
            while (true)
            {
                PBOEntry entry = new PBOEntry();
                entry.Name = ReadString(br);
                entry.PackingMethod = br.ReadUInt32();
                // A value set here is replaced when the terminating record sets DataStart.
                if (entry.PackingMethod != 0)
                    DataStart = (uint)fs.Position;
                entry.Size = br.ReadUInt32();
                // This field is read only to advance the stream.
                br.ReadUInt32();
                entry.TimeStamp = br.ReadUInt32();
                entry.DataSize = br.ReadUInt32();
                entry.DataOffset = fileTotals;

                // A zero Size falls back to DataSize.
                if (entry.Size == 0)
                    entry.Size = entry.DataSize;

                fileTotals += entry.DataSize;

                Entries.Add(entry);

                // A named record is a file entry; an empty name marks either the header, when it
                // is the first record, or the end of the table.
                if (entry.Name != "")
                    continue;

                if (Entries.Count != 1)
                {
                    DataStart = (uint)fs.Position;
                    break;
                }

                // Reads key/value string pairs until an empty key, then goes back to reading
                // records.
                string fileName;
                do
                {
                    fileName = ReadString(br);
                    if (fileName == "")
                        break;
                    string propValue = ReadString(br);
                    if (fileName.ToLower() == "prefix")
                        Prefix = propValue.ToLower();
                } while (fileName != "");
            }

            return true;
        }

        public void Close()
        {
            if (Opened)
            {
                br.Close();
                fs.Close();
                Opened = false;
            }
        }

        public bool CheckIfODOL(string fileName)
        {
            if (Opened)
            {
                foreach (PBOEntry entry in Entries)
                {
                    if (entry.Name != fileName)
                        continue;

                    // Tries every entry with that name and returns true if any one's data starts
                    // with the bytes O, D, O, L.
                    fs.Seek(DataStart + entry.DataOffset, 0);

                    byte[] header = new byte[4];
                    header = br.ReadBytes(4);
                    if (header[0] == 'O' && header[1] == 'D')
                    {
                        if (header[2] == 'O')
                        {
                            if (header[3] == 'L')
                                return true;
                        }
                    }
                }
            }
            else
                return false;
            return false;
        }

        public bool ExtractFile(string fileName, string writePath)
        {
            if (Opened)
            {
                foreach (PBOEntry entry in Entries)
                {
                    if (entry.Name == fileName)
                    {
                        string subPath = "";
                        // Keeps only the part after the last slash or backslash, so
                        // "data\tex\a.paa" is written as "a.paa" directly under writePath.
                        int separator = fileName.LastIndexOfAny(new[] { '\\', '/' });
                        if (separator != -1)
                        {
                            subPath = fileName.Substring(separator, fileName.Length - separator);
                        }
                        else
                            subPath = fileName;
                        string leafName = subPath.TrimStart('\\', '/');
                        // A leaf of "." or "..", or one with a colon, returns false without
                        // writing anything.
                        if (leafName == "." || leafName == ".." || leafName.IndexOf(':') != -1)
                            return false;
                        string writeFile = Path.Combine(writePath, leafName);

                        // Only the first entry with the name is used; its DataSize bytes are
                        // copied unchanged, and FileMode.Create overwrites any existing file.
                        fs.Position = DataStart + entry.DataOffset;
                        byte[] fileData = new byte[entry.DataSize];
                        fileData = br.ReadBytes((int)entry.DataSize);

                        FileStream fsnew;
                        try
                        {
                            fsnew = new FileStream(writeFile, FileMode.Create, FileAccess.Write);
                        }
                        catch
                        {
                            return false;
                        }
                        BinaryWriter bw = new BinaryWriter(fsnew);
                        bw.Write(fileData);
                        bw.Close();
                        fsnew.Close();
                        return true;
                    }
                }
            }
            else
                return false;
            return false;
        }
    }
}
