/*
 * Collects the triangles of one material, checks that each triangle's vertices match the builder's
 * vertex format, and then emits them in two ways: as packed binary vertex data and as an indented
 * material script block. Triangles are written in the order they were added, with no index buffer,
 * so the vertex count is the triangle count times three. NormalVertex provides the binary layout
 * used by the Basic format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dratavex.Utils;

namespace Dratavex.Geometry
{
	public enum VertexFormat
	{
		Basic,
		Coloured,
	}
	public enum PrimitiveType
	{
		TriList,
		TriStrip,
	}
	public enum Transparentcy
	{
		Transparent,
		Opaque,
	}
	public class NormalVertex : Vertex
	{
		protected float nx, ny, nz;				// Normal x, y & z

		/// <summary>
		/// Writes eight floats per vertex: position, then normal, then u and v. Any reader of
		/// Basic-format vertex data must expect this order.
		/// </summary>
		public override void Write(BinaryWriter binaryWriter)
		{
			binaryWriter.Write(x);
			binaryWriter.Write(y);
			binaryWriter.Write(z);
			binaryWriter.Write(nx);
			binaryWriter.Write(ny);
			binaryWriter.Write(nz);
			// Each vertex format order is different
			binaryWriter.Write(u);
			binaryWriter.Write(v);
		}
	}

	public class RenderCommandBuilder
	{
		string name;
		char[] materialName;
		string texturePathName;
		PrimitiveType primitiveType;
		Transparentcy transparentcy;
		VertexFormat vertexFormat;
		List<Triangle> triangles;

		/// <summary>
		/// The material name is kept as 32 characters, padded with NULs, as the model file stores it.
		/// </summary>
		public RenderCommandBuilder(string name, string texturePathName, Transparentcy transparentcy, VertexFormat vertexFormat)
		{
			this.name = name;
			this.materialName = new char[32];
			// Names longer than 32 characters are cut off, and shorter ones are padded. For
			// example, "Rock" becomes R, o, c, k followed by 28 NULs. A null name throws here when
			// name.Length is read.
			for (int index = 0; index < materialName.Length; index++)
			{
				if (index < name.Length)
				{
					materialName[index] = name[index];
				}
				else
				{
					materialName[index] = '\0';
				}
			}
			this.texturePathName = texturePathName;
			// The primitive type is always TriList, and nothing shown can change it.
			this.primitiveType = PrimitiveType.TriList;
			this.transparentcy = transparentcy;
			this.vertexFormat = vertexFormat;
			this.triangles = new List<Triangle>();
		}

		public void AddTriangle(Vertex vertex1, Vertex vertex2, Vertex vertex3)
		{
			// Verify vertex 
			bool verified = false;
			// All three vertices must match the format. An enum value outside these two cases
			// leaves verified false and throws.
			switch (vertexFormat)
			{
				case VertexFormat.Coloured:
					verified = (vertex1 is ColouredVertex) && (vertex2 is ColouredVertex) && (vertex3 is ColouredVertex);
					break;
				case VertexFormat.Basic:
					verified = (vertex1 is NormalVertex) && (vertex2 is NormalVertex) && (vertex3 is NormalVertex);
					break;
			}
			if (!verified)
				throw new FormatException("Vertices specified are not in specified vertex format");
			Triangle newTriangle = new Triangle(vertex1, vertex2, vertex3);
			triangles.Add(newTriangle);
		}

		public void BuildVertexData(BinaryWriter binaryWriter)
		{
			// Shared vertices are written again for each triangle that uses them.
			foreach (Triangle triangle in triangles)
			{
				triangle.Vertex1.Write(binaryWriter);
				triangle.Vertex2.Write(binaryWriter);
				triangle.Vertex3.Write(binaryWriter);
			}
		}

		public void BuildMaterialScript(ScriptBuilder scriptBuilder)
		{
			// Only the bare file name is emitted, so "textures/rock.png" becomes "rock".
			string texturePath = Path.GetFileNameWithoutExtension(texturePathName);
			scriptBuilder.Add(string.Format("Material \"{0}\"", name));
			scriptBuilder.IncreaseIndent();
			scriptBuilder.Add(string.Format("TextureMap \"{0}\"", texturePath));
			scriptBuilder.IncreaseIndent();
			if (transparentcy == Transparentcy.Transparent)
			{
				scriptBuilder.Add("MinFilter None");
				scriptBuilder.Add("MagFilter None");
				scriptBuilder.Add("MipFilter None");
			}
			// The two DecreaseIndent calls balance the two IncreaseIndent calls, which returns the
			// script builder to the indent it had on entry.
			scriptBuilder.DecreaseIndent();
			if (transparentcy == Transparentcy.Transparent)
			{
				scriptBuilder.Add("AlphaBlend srcAlpha invSrcAlpha");
				scriptBuilder.Add("AlphaFunc NotEqual");
				scriptBuilder.Add("AlphaTest 0");
				scriptBuilder.Add("ZWrites 1");
			}
			if (vertexFormat == VertexFormat.Coloured)
				scriptBuilder.Add("VertexColour");
			scriptBuilder.DecreaseIndent();
		}

		public uint GetNumberTriangles()
		{
			return (uint)triangles.Count;
		}

		public uint GetNumberVertices()
		{
			return GetNumberTriangles() * 3;
		}

		public char[] MaterialName => materialName;
		public PrimitiveType PrimitiveType => primitiveType;
		public string TexturePathName => texturePathName;
	}
}
