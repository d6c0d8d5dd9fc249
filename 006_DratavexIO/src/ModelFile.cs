/*
 * Reads the header, the render command list and the bone names from a binary MODEL1.01 model file,
 * skipping vertex and index data. Load reads the header at the start of the file, then seeks to
 * the offset the header gives for each later section, so sections may lie anywhere in the file. A
 * version mismatch makes Load return null and LoadHeader return false. A loaded ModelFile only
 * holds the three results.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Dratavex.IO
{
	public class ModelFile
	{
		public static ModelFile Load(string pathName)
		{
			using (FileStream fileStream = File.OpenRead(pathName))
			{
				BinaryReader binaryReader = new BinaryReader(fileStream);

				ModelFileHeader header = new ModelFileHeader();
				if (!LoadHeader(binaryReader, ref header))
					return null;

				List<RenderCommandData> renderCommands;

				// Header offsets are absolute positions from the start of the file.
				fileStream.Seek(header.RenderCommandsOffset, SeekOrigin.Begin);
				renderCommands = new List<RenderCommandData>();
				if (!LoadRenderCommands(binaryReader, header.RenderCommandCount, renderCommands))
					return null;

				List<string> boneNames = new List<string>();
				// The bone section is read only when the header counts bones; otherwise BoneNames
				// is an empty list.
				if (header.BoneCount > 0)
				{
					fileStream.Seek(header.BonesOffset, SeekOrigin.Begin);
					if (!LoadBoneNames(binaryReader, header.BoneCount, boneNames))
						return null;
				}

				return new ModelFile(header, renderCommands, boneNames);
			}
		}

		public static bool LoadHeader(string pathName, out ModelFileHeader header)
		{
			using (FileStream fileStream = File.OpenRead(pathName))
			{
				BinaryReader binaryReader = new BinaryReader(fileStream);

				header = new ModelFileHeader();
				if (!LoadHeader(binaryReader, ref header))
					return false;

				return true;
			}
		}

		private static bool LoadHeader(BinaryReader binaryReader, ref ModelFileHeader header)
		{
			char[] buffer = new char[16];
			// The header opens with 16 characters, of which only the first 9 form the version tag.
			// With the reader's default UTF-8 decoding, these take 16 bytes when the tag is ASCII.
			buffer = binaryReader.ReadChars(16);
			header.Version = new String(buffer, 0, 9);
			if (header.Version != "MODEL1.01")
				return false;

			// Sixteen unsigned 32-bit values follow in a fixed order: four counts, seven
			// per-attribute counts, then five section offsets. Reordering these reads would shift
			// every later field.
			header.VertexCount = binaryReader.ReadUInt32();
			header.IndexCount = binaryReader.ReadUInt32();
			header.BoneCount = binaryReader.ReadUInt32();
			header.RenderCommandCount = binaryReader.ReadUInt32();

			header.PositionCount = binaryReader.ReadUInt32();
			header.NormalCount = binaryReader.ReadUInt32();
			header.TangentCount = binaryReader.ReadUInt32();

			header.BitangentCount = binaryReader.ReadUInt32();
			header.TexCoordCount = binaryReader.ReadUInt32();
			header.ColourCount = binaryReader.ReadUInt32();
			header.BoneWeightCount = binaryReader.ReadUInt32();

			header.VerticesOffset = binaryReader.ReadUInt32();
			header.IndicesOffset = binaryReader.ReadUInt32();
			header.BonesOffset = binaryReader.ReadUInt32();
			header.BoneHierachyOffset = binaryReader.ReadUInt32();
			header.RenderCommandsOffset = binaryReader.ReadUInt32();

			return true;
		}

		private static bool LoadRenderCommands(BinaryReader binaryReader, UInt32 numCommands, List<RenderCommandData> renderCommands)
		{
			// Each record is a 32-character material name, a primitive type, a skipped 32-bit
			// value, the vertex count, another skipped 32-bit value and the triangle count. With
			// an ASCII name that makes 52 bytes.
			for (UInt32 loop = 0; loop < numCommands; loop++)
			{
				RenderCommandData renderCommand = new RenderCommandData();
				char[] charBuffer = new Char[32];
				charBuffer = binaryReader.ReadChars(32);
				// The name keeps all 32 characters, including any padding after the text, whereas
				// bone names are built with StringHelper.
				renderCommand.MaterialName = new string(charBuffer);
				renderCommand.PrimType = (RenderCommandData.PrimitiveType) binaryReader.ReadInt32();
				binaryReader.ReadUInt32();
				renderCommand.NumVertices = binaryReader.ReadUInt32();
				binaryReader.ReadUInt32();
				renderCommand.NumTriangles = binaryReader.ReadUInt32();
				renderCommands.Add(renderCommand);
			}

			// Returns true in every case. A truncated file instead makes the reader throw
			// EndOfStreamException on a numeric read.
			return true;
		}

		private static bool LoadBoneNames(BinaryReader binaryReader, UInt32 numBones, List<string> boneNames)
		{
			for (UInt32 loop = 0; loop < numBones; loop++)
			{
				char[] charBuffer = new Char[32];
				charBuffer = binaryReader.ReadChars(32);
				string boneName = Dratavex.Text.StringHelper.BuildStringFromCharArray(charBuffer);

				// Each bone record is the 32-character name followed by 48 bytes that are skipped,
				// 80 bytes per bone with an ASCII name. Skipping them keeps the next name aligned.
				binaryReader.ReadBytes(48);

				boneNames.Add(boneName);
			}

			return true;
		}

		public ModelFile(ModelFileHeader header, List<RenderCommandData> renderCommands, List<string> boneNames)
		{
			this.header = header;
			this.renderCommands = renderCommands;
			this.boneNames = boneNames;
		}

		public ModelFileHeader Header
		{	
			get { return header; }
		}

		public List<RenderCommandData> RenderCommands
		{	
			get { return this.renderCommands; } 
		}

		public List<String> BoneNames
		{
			get { return this.boneNames; }
		}

		ModelFileHeader header;
		List<RenderCommandData> renderCommands;
		List<string> boneNames;
	}
}
