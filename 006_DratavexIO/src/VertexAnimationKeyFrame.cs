using System;
using System.Collections.Generic;
using System.IO;

namespace Dratavex.IO
{
	public class VertexAnimationKeyFrame
	{
		float timestamp;
		List<ModelVertex> vertices;

		/// <summary>
		/// Read in a binary data from the reader, and construct a new keyframe from it.
		/// </summary>
		/// <param name="binaryReader">Binary file to read from</param>
		/// <param name="numVerts">Number of vertices expected in this keyframe.</param>
		/// <param name="uvCount">Number of UVs to read for each vertex</param>
		/// <param name="colourCount">Number of colours to read for each vertex</param>
		public VertexAnimationKeyFrame( BinaryReader binaryReader, UInt32 numVerts, UInt32 uvCount, UInt32 colourCount )
		{
			// Layout is one float timestamp, then numVerts vertices. The counts must match the
			// writer, or every later read is misaligned.
			this.timestamp = binaryReader.ReadSingle();

			// Fill in the vertex buffer
			this.vertices = new List<ModelVertex>();
			// A numVerts of 0 gives an empty vertex list after reading only the timestamp.
			for ( UInt32 i = 0; i < numVerts; i++ ) {
				this.vertices.Add( new ModelVertex( binaryReader, uvCount, colourCount ) );
			}
		}

		#region Accessors
		public float Timestamp
		{
			get
			{
				return this.timestamp;
			}
		}

		public List<ModelVertex> Vertices
		{
			get
			{
				return this.vertices;
			}
		}
		#endregion
	}
}
