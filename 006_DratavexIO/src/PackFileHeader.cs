using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dratavex.IO
{
	/// <summary>
	/// PackFileHeader
	/// Stores the information about the packfile
	/// </summary>
	public class PackFileHeader
	{
		//The amount of bytes the header takes up on the end of the packfile.
		public static uint ExportedSize = 28;

		public enum hdrFlags
		{
			Compressed	= 1,
			Obfuscated	= 2,
			Trial		= 4,
		};
	
		private string versionString = null;
		private uint fileCount;
		private uint dataOffset;
		private uint flags;

		//Accessors
		public string VersionString
		{
			get
			{
				return this.versionString;
			}
		}

		public uint FileCount
		{
			get
			{
				return this.fileCount;
			}
		}

		public uint DataOffset
		{
			get
			{
				return this.dataOffset;
			}
		}

		public uint Flags
		{
			get
			{
				return this.flags;
			}
		}

		public bool IsObfuscated
		{
			get
			{
				return ( flags & (uint)hdrFlags.Obfuscated ) == (uint)hdrFlags.Obfuscated;
			}
		}

		public bool IsTrial
		{
			get
			{
				// Flags are bit values and may combine, e.g. 5 is Compressed plus Trial.
				return ( flags & (uint)hdrFlags.Trial ) != 0;
			}
		}

		/// <summary>
		/// Constructor for a header to be written: the number of files, the offset at which the
		/// file data starts and the hdrFlags.
		/// </summary>
		public PackFileHeader( uint fileCount, uint dataOffset, uint flags )
		{
			// versionString stays null here, so Write emits 16 null chars.
			this.fileCount = fileCount;
			this.dataOffset = dataOffset;
			this.flags = flags;
		}

		/// <summary>
		/// Writes the header in the layout the reading constructor expects: the 16 char version
		/// string (padded with nulls), then fileCount, dataOffset and flags.
		/// </summary>
		public void Write( BinaryWriter binaryWriter )
		{
			// 16 chars plus three 4-byte uints give 28 bytes, matching ExportedSize, when the
			// writer's encoding stores each char in one byte. Longer version strings are cut to
			// 16.
			binaryWriter.Write( ( versionString ?? "" ).PadRight( 16, '\0' ).Substring( 0, 16 ).ToCharArray() );
			binaryWriter.Write( fileCount );
			binaryWriter.Write( dataOffset );
			binaryWriter.Write( flags );
		}

		/// <summary>
		/// Constructor for reading the file header off of a packfile's end.
		/// </summary>
		/// <param name="binaryReader">BinaryReader aimed at the header on the end of the packfile.  We assume the binaryreader is setup when we're called.</param>
		public PackFileHeader( BinaryReader binaryReader )
		{
			// Version string is always the first 16 bytes of the header.
			char[] chars = null;

			chars = new char[16];
			chars = binaryReader.ReadChars( 16 );
			// Null padding is kept as part of the string, not trimmed.
			versionString = new String( chars );

			fileCount = binaryReader.ReadUInt32();
			dataOffset = binaryReader.ReadUInt32();
			flags = binaryReader.ReadUInt32();		
		}
	}
}
