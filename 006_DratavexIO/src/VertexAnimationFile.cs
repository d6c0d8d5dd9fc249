/*
 * Reads a binary vertex animation file. The file has a fixed header (a 16-byte version string, key
 * frame count, vertex count, six per-attribute counts and an animation type) followed by that many
 * key frames. Load opens a file and returns null on any failure. The constructor parses from a
 * caller-supplied BinaryReader and hands each key frame's parsing to VertexAnimationKeyFrame.
 * Nothing is written back, and every property has only a getter.
 */
using System.Collections.Generic;
using System.IO;

using Dratavex.Text;

namespace Dratavex.IO
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	using Dratavex.Text;

	public class VertexAnimationFile
	{
		#region Private Fields ----------------------------------------------------------------------

		private string	version;

		private uint	numVerts;

		private uint	positionCount;
		private uint	normalCount;
		private uint	tangentCount;
		private uint	binormalCount;
		private uint	uvCount;
		private uint	colourCount;

		private AnimationType						animType;

		private List<VertexAnimationKeyFrame>		keyFrames;

		#endregion

		#region Constructors & Destructors ----------------------------------------------------------

		/// <summary>
		/// Every exception, including a missing file or data that ends early
		/// (EndOfStreamException), is caught and turned into null, so callers must check for null
		/// and cannot tell why loading failed.
		/// </summary>
		public static VertexAnimationFile Load( string pathName )
		{
			VertexAnimationFile returnValue;

			try
			{
				using ( Stream stream = File.OpenRead( pathName ) )
				{
					BinaryReader binaryReader = new BinaryReader( stream );
					try
					{
						returnValue = new VertexAnimationFile( binaryReader );
					}
					finally
					{
						if ( binaryReader != null )
						{
							// Disposing a BinaryReader built this way also closes the stream it
							// wraps.
							binaryReader.Dispose();
						}
					}
				}
			}
			catch
			{
				returnValue = null;
			}

			return returnValue;
		}

		public VertexAnimationFile( BinaryReader binaryReader )
		{
			keyFrames = new List<VertexAnimationKeyFrame>();

			// The header is 16 bytes followed by nine 4-byte little-endian integers: 16 + 9 × 4 =
			// 52, so key frame data starts at byte 52.
			version = StringHelper.BuildStringFromByteArray( binaryReader.ReadBytes( 16 ) );

			// Kept only as a local; after loading, the count is available as KeyFrames.Count.
			uint numKeyFrames = binaryReader.ReadUInt32();

			numVerts = binaryReader.ReadUInt32();
			positionCount = binaryReader.ReadUInt32();
			normalCount = binaryReader.ReadUInt32();
			tangentCount = binaryReader.ReadUInt32();
			binormalCount = binaryReader.ReadUInt32();
			uvCount = binaryReader.ReadUInt32();
			colourCount = binaryReader.ReadUInt32();
			// Read as a uint and cast, so a stored value outside 0 to 2 is kept as an undeclared
			// enum value without error.
			animType = (AnimationType)binaryReader.ReadUInt32();

			for ( int i = 0; i < numKeyFrames; i++ )
			{
				// Each key frame advances the shared reader in turn, so the frames are parsed in
				// file order. Of the header counts, only numVerts, uvCount and colourCount are
				// passed to each frame.
				keyFrames.Add( new VertexAnimationKeyFrame( binaryReader, numVerts, uvCount, colourCount ) );
			}
		}

		#endregion

		#region Public Properties -------------------------------------------------------------------

		public string Version
		{
			get
			{
				return version;
			}
		}

		public uint NumVerts
		{
			get
			{
				return numVerts;
			}
		}

		public uint PositionCount
		{
			get
			{
				return positionCount;
			}
		}

		public uint NormalCount
		{
			get
			{
				return normalCount;
			}
		}

		public uint TangentCount
		{
			get
			{
				return tangentCount;
			}
		}

		public uint BinormalCount
		{
			get
			{
				return binormalCount;
			}
		}

		public uint UVCount
		{
			get
			{
				return uvCount;
			}
		}

		public uint ColourCount
		{
			get
			{
				return colourCount;
			}
		}

		public AnimationType AnimType
		{
			get
			{
				return animType;
			}
		}

		public List<VertexAnimationKeyFrame> KeyFrames
		{
			get
			{
				return keyFrames;
			}
		}

		#endregion

		#region Public Types -----------------------------------------------------------------------

		public enum AnimationType : int
		{
			Normal,
			Loop,
			YoYo,
		}

		#endregion
	}
}
