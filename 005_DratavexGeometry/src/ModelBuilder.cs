/*
 * Gathers per-mesh render command builders that all share one vertex format, then writes them out
 * as a binary model file, a material script and texture copies. Build lays out a fixed 128-byte
 * header, then every builder's vertex data in creation order, then one sequential index per
 * vertex, then one record per mesh. The header offsets are computed up front from vertex counts
 * and strides. Create every builder before calling Build, because Build reads their vertex counts
 * several times and expects them not to change.
 */
using System.Collections.Generic;
using System.IO;
using Dratavex.Utils;

namespace Dratavex.Geometry
{
    public class ModelBuilder
    {
        /// <summary>
        /// Number of uint values written after the header fields. 12 × 4 = 48 bytes, which brings
        /// the header up to headerLength.
        /// </summary>
        private const uint reserveLength = 12;
        /// <summary>
        /// 16 signature bytes (ASCII chars through the writer's default UTF-8 encoding) + 2 counts
        /// × 4 + 14 fields × 4 + 48 reserved bytes = 128, so vertex data starts at this offset.
        /// </summary>
        private const uint headerLength = 128;
        /// <summary>
        /// Largest vertex total that still uses 2-byte indices. With 65535 vertices the last index
        /// is 65534, which fits a ushort, while 65536 vertices switch to 4-byte indices.
        /// </summary>
        private const uint indexBoundry = 65535;

        private VertexFormat vertexFormat;
        private List<RenderCommandBuilder> renderCommandBuilders;

        public ModelBuilder(VertexFormat vertexFormat)
        {
            this.vertexFormat = vertexFormat;
            this.renderCommandBuilders = new List<RenderCommandBuilder>();
        }

        /// <summary>
        /// The order in which builders are created sets the order of meshes in the vertex, index
        /// and record sections.
        /// </summary>
        public RenderCommandBuilder CreateRenderCommandBuilder(string name, string texturePathName, Transparentcy transparentcy)
        {
            RenderCommandBuilder renderCommandBuilder = new RenderCommandBuilder(name, texturePathName, transparentcy, vertexFormat);
            renderCommandBuilders.Add(renderCommandBuilder);
            return renderCommandBuilder;
        }

        public void Build(string modelPathName)
        {
            string modelName = Path.GetFileName(modelPathName);
            // Strips the file name and keeps the directory with its trailing separator, e.g.
            // "out/car.mdl" gives "out/". The script and the textures are written there.
            string texturePath = modelPathName.Remove(modelPathName.Length - modelName.Length);
            string modelNameWithoutExtension = Path.GetFileNameWithoutExtension(modelPathName);

            // FileMode.Create replaces any existing file at this path.
            FileStream fileStream = File.Open(modelPathName, FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);

            uint vertexStride = Vertex.GetStride(vertexFormat);
            uint indexStride = 2;

            uint totalVertices = 0;
            foreach (RenderCommandBuilder renderCommandBuilder in renderCommandBuilders)
            {
                totalVertices += renderCommandBuilder.GetNumberVertices();
            }

            if (totalVertices > indexBoundry)
            {
                indexStride = 4;
            }
            // One index per vertex, because meshes are stored unindexed and the indices just count
            // upward.
            uint totalIndices = totalVertices;

            // Write out header
            uint reserved = 0;
            uint numberMeshes = (uint)renderCommandBuilders.Count;
            uint hasRenderCommand = 1;
            uint hasVertexDataFlags = 0;
            if (vertexFormat == VertexFormat.Basic) hasVertexDataFlags += 1;
            uint hasVertexDataTangentBasis = 0;
            uint hasVertexDataBlendData = 0;
            uint hasVertexDataReserved1 = 1;
            uint hasVertexDataColour = 0;
            if (vertexFormat == VertexFormat.Coloured) hasVertexDataColour = 1;
            uint dataOffset = 0;
            uint vertexOffset = headerLength;
            // Example: 3 Coloured vertices give indexOffset 128 + 3 × 24 = 200. With 2-byte
            // indices, textureHeadersOffset is then 200 + 3 × 2 = 206, where the mesh records
            // begin as long as each vertex writes exactly vertexStride bytes.
            uint indexOffset = headerLength + totalVertices * vertexStride;
            uint reservedOffset1 = 0;
            uint reservedOffset2 = 0;
            uint textureHeadersOffset = indexOffset + totalIndices * indexStride;

            string firstLine = "MODEL1.01" ;
            // Pads the signature with '\0' to a fixed 16 characters.
            char[] firstLineArray = new char[16];
            int index = 0;
            for (; index < firstLineArray.Length; index++)
            {
                if (index < firstLine.Length)
                {
                    firstLineArray[index] = firstLine[index];
                }
                else
                {
                    firstLineArray[index] = '\0';
                }
            }
            binaryWriter.Write(firstLineArray);
            binaryWriter.Write(totalVertices);
            binaryWriter.Write(totalIndices);

            binaryWriter.Write(reserved);
            binaryWriter.Write(numberMeshes);
            binaryWriter.Write(hasRenderCommand);
            binaryWriter.Write(hasVertexDataFlags);
            binaryWriter.Write(hasVertexDataTangentBasis);
            binaryWriter.Write(hasVertexDataBlendData);
            binaryWriter.Write(hasVertexDataReserved1);
            binaryWriter.Write(hasVertexDataColour);
            binaryWriter.Write(dataOffset);
            binaryWriter.Write(vertexOffset);
            binaryWriter.Write(indexOffset);
            binaryWriter.Write(reservedOffset1);
            binaryWriter.Write(reservedOffset2);
            binaryWriter.Write(textureHeadersOffset);

            // Reserved space.
            for (uint i = 0; i < reserveLength; i++)
                binaryWriter.Write(i);

            foreach (RenderCommandBuilder renderCommandBuilder in renderCommandBuilders)
            {
                renderCommandBuilder.BuildVertexData(binaryWriter);
            }

            // indexValue is not reset between meshes, so each mesh's indices carry on from the
            // previous mesh and equal the vertex positions in the file.
            uint indexValue = 0;
            foreach (RenderCommandBuilder renderCommandBuilder in renderCommandBuilders)
            {
                // Picks the same index width as indexStride, so the bytes written match the
                // offsets already in the header.
                if (totalVertices > indexBoundry)
                {
                    for (int i = 0; i < renderCommandBuilder.GetNumberVertices(); i++)
                    {
                        binaryWriter.Write(indexValue);
                        indexValue++;
                    }
                }
                else
                {
                    for (int i = 0; i < renderCommandBuilder.GetNumberVertices(); i++)
                    {
                        binaryWriter.Write((ushort)indexValue);
                        indexValue++;
                    }
                }
            }

            // One record per mesh: material name (its 32 chars, no length prefix), primitive type (1 for a
            // triangle strip, otherwise 0), first vertex, vertex count, first index, triangle
            // count. Each start value is written before it is advanced, so the first mesh starts
            // at 0.
            uint numberVerticesSeen1 = 0;
            uint numberVerticesSeen2 = 0;
            foreach (RenderCommandBuilder renderCommandBuilder in renderCommandBuilders)
            {
                binaryWriter.Write(renderCommandBuilder.MaterialName);

                uint primitiveType = 0;
                if (renderCommandBuilder.PrimitiveType == PrimitiveType.TriStrip)
                {
                    primitiveType = 1;

                }
                binaryWriter.Write(primitiveType);

                binaryWriter.Write(numberVerticesSeen1);
                numberVerticesSeen1 += renderCommandBuilder.GetNumberVertices();
                binaryWriter.Write(renderCommandBuilder.GetNumberVertices());
                // Because indices equal vertex positions, this first index always equals the
                // mesh's first vertex.
                binaryWriter.Write(numberVerticesSeen2);
                numberVerticesSeen2 += renderCommandBuilder.GetNumberVertices();
                binaryWriter.Write(renderCommandBuilder.GetNumberTriangles());
            }

            // Closing the writer also closes the file stream, and the script and texture steps
            // only run after that.
            binaryWriter.Close();

            // For example, "out/car.mdl" gives "out/car.mtrl".
            string scriptModelName = texturePath + modelNameWithoutExtension + ".mtrl";
            ScriptBuilder scriptBuilder = new ScriptBuilder();
            foreach (RenderCommandBuilder renderCommandBuilder in renderCommandBuilders)
            {
                renderCommandBuilder.BuildMaterialScript(scriptBuilder);
            }
            // Every builder adds its material to one shared script tree, and the tree is written
            // out once.
            ScriptParser.WriteScript(scriptModelName, scriptBuilder.Root);

            foreach (RenderCommandBuilder renderCommandBuilder in renderCommandBuilders)
            {
                string dest = texturePath + Path.GetFileName(renderCommandBuilder.TexturePathName);
                // Overwrite set to true lets builders whose textures share a file name copy again
                // without an exception, and the last copy wins.
                File.Copy(renderCommandBuilder.TexturePathName, dest, true);
            }
        }
    }
}
