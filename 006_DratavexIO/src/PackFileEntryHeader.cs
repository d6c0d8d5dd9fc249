using System.IO;
using static Dratavex.Utils.WinLatinFile;
using Dratavex.Utils;

namespace Dratavex.IO
{
    /// <summary>
    /// Represents the header of an entry within a pack file
    /// </summary>
    public class PackFileEntryHeader
    {
        /// <summary>
        /// WriteHeader pads the name out to this many bytes, so it must be at least the WinLatin
        /// byte count of relativePathName.
        /// </summary>
        private uint nameLength; //!< The length of the file name, including terminator
        /// <summary>
        /// A uint caps an entry at 4,294,967,295 bytes.
        /// </summary>
        private uint size; // The size of the file at this entry
        private ulong timestamp; //!< The modification timestamp on the file at this entry
        /// <summary>
        /// A uint offset limits entry data to positions below 4,294,967,296 in the pack file.
        /// </summary>
        private uint offset; //!< The offset of this file's data within the pack file

        private string pathName; //!< The full file name, including path
        private string relativePathName; //!< The relative path name of the file

        /// <summary>
        /// Creates the header of a file to be packed.
        /// </summary>
        public PackFileEntryHeader(uint nameLength, uint size, long timestamp, uint offset, string pathName, string relativePathName)
        {
            this.nameLength = nameLength;
            this.size = size;
            // The cast keeps the long's bit pattern, so a negative timestamp becomes a large
            // unsigned value.
            this.timestamp = (ulong)timestamp;
            this.offset = offset;
            this.pathName = pathName;
            this.relativePathName = relativePathName;
        }

        /// <summary>
        /// Reads the fixed part of an entry header written by WriteHeader; the caller reads the
        /// marker and the name that follow.
        /// </summary>
        public PackFileEntryHeader(BinaryReader reader)
        {
            // Reads the four fixed fields in the order WriteHeader writes them, 20 bytes in all.
            this.nameLength = reader.ReadUInt32();
            this.size = reader.ReadUInt32();
            this.timestamp = reader.ReadUInt64();
            this.offset = reader.ReadUInt32();
        }

        /// <summary>
        /// Gets the exported size of this header in bytes. This is the number of bytes required
        /// to encode the header.
        /// </summary>
        /// <value>The exported size in bytes</value>
        public uint ExportedSize
        {
            // 24 = 4 (nameLength) + 4 (size) + 8 (timestamp) + 4 (offset) + 4 marker characters,
            // which UTF-8 writes as one byte each. Example: a 12-byte name gives 36.
            get { return (this.nameLength + 24); }
        }

        /// <summary>
        /// Gets the length of the file name.  This includes path and terminator
        /// </summary>
        /// <value>The length of the file name in bytes.</value>
        public uint NameLength
        {
            get { return (this.nameLength); }
        }

        /// <summary>
        /// Gets the size of the file within the PAK
        /// </summary>
        /// <value>The size of the file within the PAK in bytes</value>
        public uint Size
        {
            get { return (this.size); }
        }

        /// <summary>
        /// Gets the time of last modification or, if never created on a NTFS
        /// file system, the time of creation of the file.
        /// </summary>
        /// <value>The timestamp in filetime format.</value>
        public ulong Timestamp
        {
            get { return (this.timestamp); }
        }

        /// <summary>
        /// Gets the offset to the data for the file within the pack file
        /// </summary>
        /// <value>The offset within the pack file to the file data</value>
        public uint Offset
        {
            get { return (this.offset); }
        }

        /// <summary>
        /// Gets the path name of the file associated with this entry
        /// </summary>
        /// <value>The absolute file path name on the local file system.</value>
        public string PathName
        {
            get { return (this.pathName); }
        }

        /// <summary>
        /// Gets or sets the relative path name of the file associated with this
        /// entry. This is the path name which is written to the pack file.
        /// </summary>
        /// <value>The path name of the file relative to the archive root</value>
        public string RelativePathName
        {
            get { return (this.relativePathName); }
            set { this.relativePathName = value; }    
        }

        /// <summary>
        /// Writes this entry header in BINARY format to the specified
        /// BinaryWriter, which must already be at the correct location
        /// in the file. The file will be left at the position immediately
        /// at the end of the header.
        /// </summary>
        /// <param name="writer">The BinaryWriter instance to write encoded data to; it
        /// must currently be at the correct write location in the file into which
        /// the binary data is to be written.</param>
        public void WriteHeader(BinaryWriter writer)
        {
            writer.Write(nameLength);
            writer.Write(size);
            writer.Write(timestamp);
            writer.Write(offset);
            // These four marker characters follow the fixed fields. The reading constructor stops
            // before them and leaves them to the caller.
            writer.Write((char)'D');
            writer.Write((char)'y');
            writer.Write((char)'k');
            writer.Write((char)'a');

            byte[] path = WinLatinEncoding.GetBytes(relativePathName);

            for (int i = 0; i < path.Length; i++)
            {
                // Each name byte is XORed with (i + 17) & 0x7f. Byte 0 uses 17 and byte 10 uses
                // 27. Byte 111 uses 0, so it is written unchanged.
                path[i] = (byte)(path[i] ^ ((i + 17) & 0x7f));
            }

            writer.Write(path);

            // Pads the name to nameLength bytes. Each pad byte equals the key for its position, so
            // the same XOR turns it back into zero, which gives the terminator.
            uint additional = nameLength - ((uint)path.Length);
            for (uint i = 0; i < additional; i++)
            {
                writer.Write((byte)((path.Length + 17 + i) & 0x7f));
            }
        }

        /// <summary>
        /// Writes the file data in BINARY format associated with this file entry
        /// to the specified BinaryWriter, which must already be at the correct location
        /// in the file. The file will be left at the position immediately
        /// following the end of the data.
        /// </summary>
        /// <param name="writer">The BinaryWriter instance to write data to; it
        /// must currently be at the correct write location in the file into which
        /// the binary data is to be written.</param>
        public void WriteFileData(BinaryWriter writer)
        {
            // Reads the whole file into memory as a fresh array, so the XOR below never touches
            // the source file.
            byte[] data = File.ReadAllBytes(this.pathName);

            for (int i = 0; i < data.Length; i++)
            {
                // The key is (i + 99) & 0x7f. Byte 0 uses 99, and byte 29 uses 0 and passes
                // through unchanged; the pattern repeats every 128 bytes.
                data[i] = (byte)(data[i] ^ ((i + 99) & 0x7f));
            }
            
            writer.Write(data);
        }
    }
}
