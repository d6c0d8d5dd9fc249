/*
 * Reads only the width and height of a BMP, DDS, PNG or TGA image from its header, choosing the
 * reader by file extension. Each reader opens the file, checks a signature where the format has
 * one, seeks to the size fields and returns them in a TextureInfo. No pixel data is read.
 * IsTextureSupported accepts the same four extensions that LoadTextureInfo dispatches on.
 */
using System.IO;


namespace Dratavex.Textures
{
	public static class TextureLoader
	{		
		/// <summary>
		/// Reverses the byte order, so 0x11223344 becomes 0x44332211.
		/// </summary>
		private static uint EndianSwapUInt32( uint value )
		{
			return ( ( value & 0xFF000000 ) >> 24 ) | ( ( value & 0x00FF0000 ) >> 8 ) | 
				( ( value & 0x0000FF00 ) << 8 ) | ( ( value & 0x000000FF ) << 24 );
		}

		#region Public API
		public static bool IsTextureSupported( string pathName )
		{
			// Path.GetExtension keeps the dot, and the comparison is case-sensitive, so
			// "photo.PNG" returns false here and makes LoadTextureInfo throw
			// UnknownFileTypeException.
			string extension = Path.GetExtension( pathName );
			
			switch( extension )
			{
				case ".bmp":
				case ".tga":
				case ".dds":
				case ".png":
					return true;
			}
			return false;
		}

		public static TextureInfo LoadTextureInfo( string pathName )
		{
			// Attempt to determine the filetype from the extension 
			string extension = Path.GetExtension( pathName );

			if( extension == ".dds" )
				return LoadDDSInfo( pathName );
			else if( extension == ".png" )
				return LoadPNGInfo( pathName );
			else if( extension == ".bmp" )
				return LoadBMPInfo( pathName );
			else if( extension == ".tga" )
				return LoadTGAInfo( pathName );
			
			throw new UnknownFileTypeException();
		}

		#endregion

		#region Functions
		private static TextureInfo LoadBMPInfo( string pathName )
		{
			using( BinaryReader br = new BinaryReader( File.OpenRead( pathName ) ) )
			{
				// Might as well do everything in this block!
				ushort id = br.ReadUInt16();
				
				if( id != 0x4D42 )
					throw new FileFormatException();

				// Skipping 16 bytes after the 2-byte identifier lands on offset 18, where the
				// 32-bit width and height follow.
				br.BaseStream.Seek( 16, SeekOrigin.Current ); // Set Point

				int width = br.ReadInt32();
				int height = br.ReadInt32();

				TextureInfo ret = new TextureInfo( width, height );

				return ret;
			}
		}

		private static TextureInfo LoadDDSInfo( string pathName )
		{
			using( BinaryReader br = new BinaryReader( File.OpenRead( pathName ) ) )
			{
				// Might as well do everything in this block!
				uint id = br.ReadUInt32();
				
				// ID Should always be equal to 0x20534444 at this point (FOURCC Code)
				if( id != 0x20534444 )
					throw new FileFormatException();

				// Skip ahead and read width and height
				br.BaseStream.Seek( 8, SeekOrigin.Current ); // Set Point

				// The seek leaves the reader at offset 12, where height comes before width, so the
				// two are read in that order.
				uint height = br.ReadUInt32();
				uint width = br.ReadUInt32();

				TextureInfo ret = new TextureInfo( (int)width, (int)height );

				return ret;
			}
		}

		private static TextureInfo LoadPNGInfo( string pathName )
		{
			using( BinaryReader br = new BinaryReader( File.OpenRead( pathName ) ) )
			{
				byte[] data = br.ReadBytes( 8 );
				if( data[0] != 0x89 || data[1] != 0x50 || data[2] != 0x4E ) 
					throw new FileFormatException();
				if( data[3] == 0x47 && data[4] == 0x0D && data[5] == 0x0A && data[6] == 0x1A )
				{
					if( data[7] == 0x0A )
					{
						br.ReadUInt32(); // length unimportant for this test
						uint chunkID = br.ReadUInt32();

						if( chunkID != 0x52444849 )
							// No IHDR chunk after PNG info!
							throw new FileFormatException();

						// PNG stores these values big-endian but BinaryReader reads little-endian.
						// Bytes 00 00 01 00 therefore read as 0x00010000 and swap back to 256.
						uint width = (uint)br.ReadInt32();
						uint height = (uint)br.ReadInt32();

						return new TextureInfo( (int)EndianSwapUInt32( width ), (int)EndianSwapUInt32( height ) );
					}
				}

				throw new FileFormatException();
			}
		}

		private static TextureInfo LoadTGAInfo( string pathName )
		{
			using( BinaryReader br = new BinaryReader( File.OpenRead( pathName ) ) )
			{
				// Skip useless stuff
				br.BaseStream.Seek( 12, SeekOrigin.Current );
				// Width and height sit at offsets 12 and 14 as little-endian 16-bit values. This
				// reader does no signature check.
				short width = br.ReadInt16();
				short height = br.ReadInt16();

				TextureInfo ret = new TextureInfo( width, height );
				return ret;
			}
		}

		#endregion
	}
}
