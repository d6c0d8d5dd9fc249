/*
 * Writes material definitions as nested blocks of text through a HierarchicalTextWriter. The
 * static entry points either open an output file or take a caller's writer. They emit one Material
 * block per billboard material, then one AnimatedMaterial block per animation that lists each
 * frame's material and time. Each Material block gets a short-lived publisher instance wrapped
 * around the same writer, so the instance helpers write inside the block that is currently open.
 * Every AddCodeBrace call here is paired with a RemoveCodeBrace. Values are formatted by type:
 * enums as space-separated flag names, bools as 1 or 0, and colours as four numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Dratavex.Materials;
using Dratavex.Utils;

using System.Drawing;

namespace Dratavex.IO
{

    /// <summary>
    /// Builds material scripts stating the properties of a material.
    /// </summary>
    public class MaterialDefinitionPublisher
    {
        /// <summary>
        /// The writer shared by the instance helpers. It is set once in the constructor, and every
        /// line they write goes through it.
        /// </summary>
        private HierarchicalTextWriter scriptBuilder;

        /// <summary>
        /// Creates a new instance of MaterialDefinitionPublisher.
        /// </summary>
        public MaterialDefinitionPublisher(HierarchicalTextWriter scriptBuilder)
        {
            this.scriptBuilder = scriptBuilder;
        }   
		
        /// <summary>
        /// Builds a material script to define the materials that allow the billboard to be animated.
        /// </summary>
        public static bool BuildBillboardMaterialScript(CompiledBillboardFile billboard, string outputfile,bool prefixTextureDir)
        {
            // The using block disposes the stream even if writing throws. The StreamWriter path
            // constructor creates the file or overwrites an existing one.
            using (var streamWriter = new System.IO.StreamWriter(outputfile))
            {
                HierarchicalTextWriter writer = new HierarchicalTextWriter(streamWriter);

                BuildBillboardMaterialScript(billboard, writer, prefixTextureDir);

                // The hierarchical writer is closed before the stream it wraps, and then the
                // stream is closed explicitly before the using block disposes it.
                writer.Close();
                streamWriter.Close();
            }

            // Returns true whenever it is reached; failures surface only as exceptions from file
            // opening or writing.
            return true;
        }

        /// <summary>
        /// Writes into a writer owned by the caller and leaves it open, so closing it is the
        /// caller's job.
        /// </summary>
        public static bool BuildBillboardMaterialScript(CompiledBillboardFile billboard, HierarchicalTextWriter writer,bool prefixTextureDir)
        {
            //Write all fo the material definitions
            foreach (var material in billboard.Materials)
            {
                // Material headers are prefixed with the billboard name, so billboard "Tree" with
                // material "Bark" yields Material "Tree_Bark". A blank line follows each block.
                BuildMaterialScript(billboard.Name, material, writer, prefixTextureDir);
                writer.WriteLine("");
            }

            //Write the animated materials
            foreach (var anim in billboard.Animations)
            {
                // There is no separator between the billboard name and "Anim", so billboard "Tree"
                // with animation "Sway" gives AnimatedMaterial "TreeAnim_Sway".
                writer.WriteLine("AnimatedMaterial \"{0}Anim_{1}\"", billboard.Name, anim.Name);
                writer.AddCodeBrace();
                foreach (var frame in anim.Frames)
                {
                    // Each frame refers to its material as billboard name, underscore, material
                    // name, the same form the Material headers use. That reference is followed by
                    // the frame time, with tabs between the fields.
                    writer.WriteLine("MaterialFrame\t\t\"{0}_{1}\"\t{2}", 
                        billboard.Name, 
                        billboard.GetMaterial(frame).Name,
                        frame.Time);
                }
                writer.RemoveCodeBrace();
                writer.WriteLine("");
            }

            return true;
        }

        /// <summary>
        /// Builds a script of the materials as defined by Dratavex.Materials.Material.
        /// </summary>
        /// <param name="baseName">The base name of the material.</param>
        /// <param name="material">The material to write the definition of.</param>
        /// <param name="scriptBuilder">The writer to write the definition to.</param>
        public static bool BuildMaterialScript(string baseName, Material material, HierarchicalTextWriter scriptBuilder, bool prefixTextureDir)
        {
            // Only a null material name falls back to "Material", so baseName "Tree" gives
            // "Tree_Material"; an empty name is kept as it is and gives "Tree_".
            string line = string.Format("Material \"{0}_{1}\"", baseName, material.Name ?? "Material");
            if (!string.IsNullOrEmpty(material.Subclass))
            {
                // A subclass is appended after a colon with a plus sign inside the quotes, for
                // example Material "Tree_Bark" : "+Base".
                line += string.Format(" : \"+{0}\"", material.Subclass);
            }
            scriptBuilder.WriteLine(line);
            scriptBuilder.AddCodeBrace();

            // The temporary instance wraps the same writer, so its texture and variable lines land
            // inside the brace opened just above.
            MaterialDefinitionPublisher materialBuilder = new MaterialDefinitionPublisher(scriptBuilder);
            // The texture map and the normal map each produce their own TextureMap block, and they
            // use the same keyword.
            if (material.TextureMap.IsSet)
            {
                materialBuilder.WriteTexture(material.TextureMap.Value,prefixTextureDir);
            }
            if (material.NormalMap.IsSet)
            {
                materialBuilder.WriteTexture(material.NormalMap.Value, prefixTextureDir);
            }

            // Each call writes one "name value" line only when that variable is set. The order of
            // these calls fixes the order of the lines in the output.
            materialBuilder.WriteMaterialVariableIfSet(material.VertexColour);
            materialBuilder.WriteMaterialVariableIfSet(material.Lit);

            materialBuilder.WriteMaterialVariableIfSet(material.VertexShader);
            materialBuilder.WriteMaterialVariableIfSet(material.PixelShader);

            materialBuilder.WriteMaterialVariableIfSet(material.FillMode);

            materialBuilder.WriteMaterialVariableIfSet(material.AlphaBlend);
            materialBuilder.WriteMaterialVariableIfSet(material.AlphaFunc);
            materialBuilder.WriteMaterialVariableIfSet(material.AlphaTest);
            materialBuilder.WriteMaterialVariableIfSet(material.Zwrites);
            materialBuilder.WriteMaterialVariableIfSet(material.Zenable);
            materialBuilder.WriteMaterialVariableIfSet(material.CullMode);
            materialBuilder.WriteMaterialVariableIfSet(material.PointSize);
            materialBuilder.WriteMaterialVariableIfSet(material.DepthBias);

            materialBuilder.WriteMaterialVariableIfSet(material.Ambient);
            materialBuilder.WriteMaterialVariableIfSet(material.Diffuse);
            materialBuilder.WriteMaterialVariableIfSet(material.Specular);
            materialBuilder.WriteMaterialVariableIfSet(material.Emissive);
            materialBuilder.WriteMaterialVariableIfSet(material.SpecularPower);

            materialBuilder.WriteMaterialVariableIfSet(material.Transparency);
            materialBuilder.WriteMaterialVariableIfSet(material.Collision);

            materialBuilder.WriteMaterialVariableIfSet(material.Fog);
            materialBuilder.WriteMaterialVariableIfSet(material.FogColour);
            materialBuilder.WriteMaterialVariableIfSet(material.FogStartDistance);
            materialBuilder.WriteMaterialVariableIfSet(material.FogEndDistance);

            // Closes the block opened after the header; it must stay paired with that
            // AddCodeBrace.
            scriptBuilder.RemoveCodeBrace();

            return true;
        }

        public void WriteTexture(Texture tex,bool prefixTextureDir)
        {
            // Backslashes are turned into forward slashes first, so the "textures/" match below
            // works whichever separator the name used.
            string texName = tex.Name.Replace("\\", "/");

            if (!prefixTextureDir)
            {
                // Without the prefix, the whole path is lowercased and every "textures/" is
                // dropped. For example, "Textures\Tree\Bark.dds" becomes "tree/bark.dds"; with the
                // prefix it stays "Textures/Tree/Bark.dds".
                texName = texName.ToLower().Replace("textures/", "");
            }

            scriptBuilder.WriteLine(string.Format("TextureMap \"{0}\"", texName));
            scriptBuilder.AddCodeBrace();

            // Only sampler settings that hold a value produce a line, and those lines are written
            // inside the TextureMap block.
            WriteTextureVariableIfSet("MipMaps", tex.MipMaps);
            WriteTextureVariableIfSet("MagFilter", tex.MagFilter);
            WriteTextureVariableIfSet("MinFilter", tex.MinFilter);
            WriteTextureVariableIfSet("MipFilter", tex.MipFilter);

            WriteTextureVariableIfSet("AddressU", tex.AddressU);
            WriteTextureVariableIfSet("AddressV", tex.AddressV);
            WriteTextureVariableIfSet("AddressW", tex.AddressW);
            WriteTextureVariableIfSet("BorderColour", tex.BorderColour);

            scriptBuilder.RemoveCodeBrace();
        }

        /// <summary>
        /// Texture settings go through plain string.Format rather than the type-specific formatting
        /// in Write, so each value appears in its default string form.
        /// </summary>
        private void WriteTextureVariableIfSet<T>(string name, T? var) where T : struct
        {
            if (var.HasValue == true)
            {
                scriptBuilder.WriteLine(string.Format("{0} {1}", name, var.Value));
            }
        }

        /// <summary>
        /// Writes a variable to the script if it has been set, does nothing if it hasn't.
        /// </summary>
        /// <typeparam name="T">The type of the variable.</typeparam>
        /// <param name="var">The variable to write.</param>
        public void WriteMaterialVariableIfSet<T>(Material.MaterialVar<T> var) where T : IComparable
        {
            // An unset variable writes nothing at all, not even its name.
            if (!var.IsSet)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(var.Name);
            sb.Append(" ");
            // The line is the variable's name, one space, then the formatted value; for example, a
            // bool variable named Lit holding true gives "Lit 1".
            Write(sb, var.Value);
            scriptBuilder.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Checks the type and converts the type to the correct strings required in the material definitions.
        /// </summary>
        /// <typeparam name="T">The type of the variable.</typeparam>
        /// <param name="sb">The string builder to build the string in.</param>
        /// <param name="val">The value to write.</param>
        private void Write<T>(StringBuilder sb, T val)
        {
            // Format "f" writes a flags value as names joined by ", ". Removing the commas leaves
            // the names separated by spaces, so "Red, Blue" becomes "Red Blue".
            if (typeof(T).IsEnum)
            {
                string enumAsString = Enum.Format(typeof(T), val, "f");
                int index = enumAsString.IndexOf(',');
                // Each pass removes one comma and searches again, until no comma remains.
                while (index >= 0)
                {
                    enumAsString = enumAsString.Remove(index, 1);
                    index = enumAsString.IndexOf(',');
                }
                sb.Append(enumAsString);
                return;
            }
            else if (typeof(T) == typeof(bool))
            {
                // The value is already a bool here, so ChangeType only unboxes it from the generic
                // parameter.
                bool b = (bool)Convert.ChangeType(val, typeof(bool));
                sb.Append(b == true ? "1" : "0");
                return;
            }
            else if (typeof(T) == typeof(Color))
            {
                // Convert.ChangeType returns the value unchanged when it is already a Color. The
                // components are written in red, green, blue, alpha order, so an opaque orange
                // becomes "255 128 0 255".
                Color col = (Color)Convert.ChangeType(val, typeof(Color));
                sb.AppendFormat("{0} {1} {2} {3}", col.R, col.G, col.B, col.A);
                return;
            }
            else
            {
                // Any other type uses its default ToString, so floating-point values follow the
                // current culture's number formatting.
                sb.Append(val);
            }
        }
    }
}
