/*
 * Holds a dialog box definition and writes it as a nested text block. The block has a texture and
 * an optional highlight texture, three-part U widths and V heights, and UV coordinates for
 * single-piece boxes. The shorter constructors chain into the full one, filling in a default scale
 * or null coordinates.
 */
using System;
using Dratavex.Text;
using Dratavex.Utils;

namespace JalleNix
{
    public class DialogBoxDefinitionData : Definition2DData
    {
        private String texturePath;
        private String highlightTexturePath;
        private float[] textureCoords;
        private float[] highlightTextureCoords;
        private float[] widths;
        private float[] heights;


        /// <summary>
        /// Chains with a scale of 1.0, so widths and heights become {0, 1, 0}.
        /// </summary>
        public DialogBoxDefinitionData(String name, String texturePath, String highlightTexturePath)
            : this(name, texturePath, highlightTexturePath, 1.0f, 1.0f)
        {
        }

        /// <summary>
        /// A single-piece box: the middle part is the whole texture, drawn at the given scale.
        /// </summary>
        public DialogBoxDefinitionData(String name, String texturePath, String highlightTexturePath, float widthScale, float heightScale)
            : this(name, texturePath, highlightTexturePath, new float[] { 0.0f, widthScale, 0.0f }, new float[] { 0.0f, heightScale, 0.0f })
        {
        }

        /// <summary>
        /// Passes null coordinates, so WriteData emits no UV lines for boxes built this way.
        /// </summary>
        public DialogBoxDefinitionData(String name, String texturePath, String highlightTexturePath, float[] widths, float[] heights)
            : this(name, texturePath, highlightTexturePath, null, null, widths, heights)
        {
        }

        public DialogBoxDefinitionData(String name, String texturePath, String highlightTexturePath, float[] textureCoords, float[] highlightTextureCoords, float[] widths, float[] heights)
            : base(name)
        {
            this.texturePath = texturePath;
            this.highlightTexturePath = highlightTexturePath;
            this.textureCoords = textureCoords;
            this.highlightTextureCoords = highlightTextureCoords;
            this.widths = widths;
            this.heights = heights;
        }


        /// <summary>
        /// Expects widths and heights to have at least three entries and highlightTexturePath to be
        /// non-null, since its Length is read. Nesting is raised once for the body and lowered
        /// before the closing brace.
        /// </summary>
        public override void WriteData(HierarchicalTextWriter writer)
        {
            // Prefix passed to StringHelper.RemoveICaseSubStringFromStart for both texture paths.
            String path = @"\textures\";
            writer.WriteLine("DialogBoxDefinition \"{0}\"", Name);
            writer.WriteLine("{");
            writer.NestedLevel = writer.NestedLevel + 1;
            {
                String textureName = StringHelper.RemoveICaseSubStringFromStart(TexturePath, path);
                // Backslashes become forward slashes, so "ui\box.png" is written as "ui/box.png".
                writer.WriteLine("Texture \"{0}\"", textureName.Replace('\\', '/'));
                // An empty highlight path leaves the HighlightTexture line out entirely.
                if (highlightTexturePath.Length > 0)
                {
                    String highlightTextureName = StringHelper.RemoveICaseSubStringFromStart(highlightTexturePath, path);
                    writer.WriteLine("HighlightTexture \"{0}\"", highlightTextureName.Replace('\\', '/'));
                }
            }
            // UV lines are written only when all outer widths and heights are zero, as for a
            // single-piece box. For example, the scale constructor with 2.0 gives {0, 2, 0} and
            // passes this test. Only the first two entries of each coordinate array are written.
            if (widths[0] == 0.0f && widths[2] == 0.0f && heights[0] == 0.0f && heights[2] == 0.0f)
            {
                if (textureCoords != null)
                {
                    writer.WriteLine("TextureUVCoords {0} {1}", textureCoords[0], textureCoords[1]);
                }
                if (highlightTextureCoords != null)
                {
                    writer.WriteLine("HighlightTextureUVCoords {0} {1}", highlightTextureCoords[0], highlightTextureCoords[1]);
                }
            }
            // With the default constructor, these lines read "UWidths 0 1 0" and "VHeights 0 1 0".
            writer.WriteLine("UWidths {0} {1} {2}", widths[0], widths[1], widths[2]);
            writer.WriteLine("VHeights {0} {1} {2}", heights[0], heights[1], heights[2]);
            // Restores the nesting raised above, so the closing brace lines up with the header.
            writer.NestedLevel -= 1;
            writer.WriteLine("}");
            // A blank line separates this block from the next one written.
            writer.WriteLine("");
        }

        public String TexturePath { get { return texturePath; } set { texturePath = value; } }
        public String HighlightTexturePath { get { return highlightTexturePath; } set { highlightTexturePath = value; } }
        public float[] Widths { get { return widths; } set { widths = value; } }
        public float[] Heights { get { return heights; } set { heights = value; } }
        public float[] TextureCoords { get { return textureCoords; } set { textureCoords = value; } }
        public float[] HighlightTextureCoords { get { return highlightTextureCoords; } set { highlightTextureCoords = value; } }
    }
}
