using System;
using System.IO;

namespace Dratavex.Utils.Selrovel
{
	public static class SelrovelFileReader
	{
		public static string ReadChunkID(BinaryReader reader)
		{
			var result = "";

			// Chunk IDs are four single-byte characters, each byte mapped straight to a char.
			for (var i = 0; i < 4; i++)
			{
				result += (char)reader.ReadByte();
			}

			return result;
		}

		/// <summary>
		/// Reads bytes up to a zero terminator, which is consumed but not returned; each byte
		/// becomes one char. A stream that ends before the zero throws.
		/// </summary>
		public static string ReadString(BinaryReader reader)
		{
			string result = "";

			bool isString = true;
			var testByte = reader.ReadByte();

			while (isString)
			{
				if (testByte == '\0')
				{
					return result;
				}
				else
				{
					result += (char)testByte;
					testByte = reader.ReadByte();
				}
			}

			return result;
		}

		public static Vector3 ReadVector3(BinaryReader reader)
		{
			float x, y, z;
			x = y = z = 0.0f;

			x = reader.ReadSingle();
			y = reader.ReadSingle();
			z = reader.ReadSingle();

			return new Vector3(x, y, z);
		}

		public static Vector4 ReadVector4(BinaryReader reader)
		{
			float x, y, z, w;
			x = y = z = w = 0.0f;

			x = reader.ReadSingle();
			y = reader.ReadSingle();
			z = reader.ReadSingle();
			w = reader.ReadSingle();

			return new Vector4(x, y, z, w);
		}
		/// <summary>
		/// LZ like decompression algorithm.
		/// Data under 1024 bytes is stored uncompressed.
		/// Otherwise the data is made up of an info byte followed by eight parts,
		/// one for each bit of the info byte, lowest bit first.
		/// A set bit is a single uncompressed byte.
		/// A clear bit is a reference made up of two bytes:
		/// &lt;offset&gt; = &lt;first byte&gt; + ((&lt;second byte&gt; &amp; 0xF0) &lt;&lt; 4);
		/// &lt;size&gt; = (&lt;second byte&gt; &amp; 0x0F) + 3;
		/// Offsets beyond the data written so far are filled with spaces.
		/// The data is terminated by a 32 bit checksum of all the uncompressed bytes.
		/// </summary>
		public static Stream ReadEncodedData(BinaryReader reader, int dataSize)
		{
			// dataSize is the uncompressed length, not the number of bytes read from the reader.
			System.IO.MemoryStream result = new MemoryStream(dataSize);

			ulong checkSum = 0;

			int size = 0;
			byte info = 0;
			int offset = 0;

			byte setOffset = 0;
			int setBits = 0;

			long workingOffset = 0;
			long bytesToCopy = 0;

			//if data size is under 1024 bytes the data is not compressed
			if (dataSize < 1024)
			{
				result.Write(reader.ReadBytes(dataSize), 0, dataSize);
				result.Seek(0, SeekOrigin.Begin);
				return result;
			}
			else
			{
				while (size < dataSize)
				{
					info = reader.ReadByte();

					while (setBits < 8)
					{
						//if it is not an index reference
						if ((info & 1) == 1)
						{
							byte oneByte = reader.ReadByte();
							checkSum += oneByte;
							result.WriteByte(oneByte);
							size++;
						}
						else
						{
							offset = reader.ReadByte();
							setOffset = reader.ReadByte();

							// The high nibble of the second byte adds bits 8 to 11, e.g. 0x10 and
							// 0x23 give 0x210 = 528; the low nibble 3 gives 6 bytes.
							workingOffset = offset + ((setOffset & 0xF0) << 4);
							bytesToCopy = 3 + (setOffset & 0x0F);

							// Bytes that reach back before the start of the output are written as
							// spaces and still count in the checksum.
							while (bytesToCopy > 0 && workingOffset > result.Length && size < dataSize)
							{
								checkSum += 32;
								result.WriteByte(32);
								size++;
								bytesToCopy--;
							}

							// The offset counts back from the current end; copying one byte at a
							// time lets a copy overlap the bytes it writes.
							workingOffset = result.Length - workingOffset;

							while (bytesToCopy > 0 && size < dataSize)
							{
								bytesToCopy--;
								result.Seek(workingOffset++, SeekOrigin.Begin);
								byte copiedByte = (byte)result.ReadByte();
								checkSum += copiedByte;

								// Seek back to the end so the copied byte is appended rather than
								// written over data.
								result.Seek(0, SeekOrigin.End);
								result.WriteByte(copiedByte);
								size++;
							}
						}

						// Stops in the middle of an info byte once dataSize is reached, so unused
						// flag bits are not read.
						if (size == dataSize)
						{
							break;
						}

						info >>= 1;
						setBits++;
					}
					setBits = 0;
				}

				if ((info & 0xFE) == 0xFE)
				{
					throw (new InvalidOperationException());
				}

				// Compares the low 32 bits of the sum as a signed int, so the cast only matches
				// while the sum fits in the int range.
				int terminatingSize = reader.ReadInt32();
				if (terminatingSize == (long)checkSum)
				{
					result.Seek(0, SeekOrigin.Begin);
					return result;
				}
				else
				{
					throw (new InvalidOperationException());
				}
			}
		}
	}
}
