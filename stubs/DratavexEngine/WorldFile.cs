// Stand-in for the native engine's world loading: a world is built from the world file the
// publisher writes (Worlds/<name>.txt under the program folder), which lists the scene graph and
// definition files of the scene. The top-level entities of each scene graph (renderable,
// interaction, NPC and billboard entities) are created in the world's scene graph with their
// transforms, frozen flag, and the model they or their definition name; meshes are not read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dratavex.Utils;

namespace Dratavex.Engine
{
    internal static unsafe class WorldFile
    {
        // A block of a scene file: `Kind "Name"` followed by `{ Key value ... }`.
        private class Block
        {
            internal string Kind;
            internal string Name;
            internal Dictionary<string, string> Values = new Dictionary<string, string>();
        }

        internal static void Load(dratavex.SceneGraph* sceneGraph, string worldName)
        {
            string root = System.Windows.Forms.Application.StartupPath;
            string worldFile = Path.Combine(root, "Worlds", worldName + ".txt");
            if (!File.Exists(worldFile))
            {
                return;
            }
            Dictionary<string, string> definitionModels = new Dictionary<string, string>();
            List<Block> entities = new List<Block>();
            for (ScriptNode line = ScriptParser.ParseScript(worldFile); line != null; line = line.Next)
            {
                if (line.Count < 2)
                {
                    continue;
                }
                string file = line[1].Value;
                if (line[0].Value == "Definition")
                {
                    foreach (Block definition in ReadBlocks(Path.Combine(root, "Definitions", file + ".txt"), 0))
                    {
                        if (definition.Values.ContainsKey("Model"))
                        {
                            definitionModels[definition.Name] = definition.Values["Model"];
                        }
                    }
                }
                else if (line[0].Value == "SceneGraph")
                {
                    entities.AddRange(ReadBlocks(Path.Combine(root, "SceneGraphs", file + ".txt"), 1));
                }
            }
            dratavex.EntityContainer* container = NativeHelpers.GetEntityContainer();
            foreach (Block block in entities)
            {
                dratavex.Entity* entity;
                switch (block.Kind)
                {
                    case "RenderableEntity": entity = (dratavex.Entity*)NativeMethods.EntityContainer_CreateRenderableEntity(container, block.Name); break;
                    case "InteractionEntity": entity = (dratavex.Entity*)NativeMethods.EntityContainer_CreateInteractionEntity(container, block.Name); break;
                    case "NPC": entity = (dratavex.Entity*)NativeMethods.EntityContainer_CreateNPC(container, block.Name); break;
                    case "BillboardEntity": entity = (dratavex.Entity*)NativeMethods.EntityContainer_CreateBillboardEntity(container, block.Name); break;
                    default: continue;
                }
                if (entity == null)
                {
                    continue;
                }
                float[] vector;
                if ((vector = Floats(block, "Translation")) != null)
                {
                    NativeHelpers.SetEntityPosition(entity, vector[0], vector[1], vector[2]);
                }
                if ((vector = Floats(block, "EulerRotation")) != null)
                {
                    NativeHelpers.SetEntityOrientation(entity, NativeHelpers.DegreesToRadians(vector[0]), NativeHelpers.DegreesToRadians(vector[1]), NativeHelpers.DegreesToRadians(vector[2]));
                }
                if ((vector = Floats(block, "Scale")) != null)
                {
                    NativeHelpers.SetEntityOffset(entity, vector[0], vector[1], vector[2]);
                }
                string model;
                if (!block.Values.TryGetValue("Model", out model) && block.Values.ContainsKey("Definition"))
                {
                    definitionModels.TryGetValue(block.Values["Definition"], out model);
                }
                if (!string.IsNullOrEmpty(model))
                {
                    dratavex.Model* rawModel = NativeMethods.ModelContainer_GetModel((dratavex.NativeModelCache*)NativeHelpers.GetModelContainer(), model);
                    NativeHelpers.SetRenderableModel((dratavex.RenderableEntity*)entity, rawModel);
                    NativeMethods.ModelContainer_Release((dratavex.NativeModelCache*)NativeHelpers.GetModelContainer(), rawModel);
                }
                if (block.Values.ContainsKey("Frozen"))
                {
                    NativeHelpers.SetRenderableFrozen((dratavex.RenderableEntity*)entity, true);
                }
                NativeMethods.SceneGraph_AddChild(sceneGraph, entity);
            }
        }

        private static float[] Floats(Block block, string key)
        {
            string text;
            if (!block.Values.TryGetValue(key, out text))
            {
                return null;
            }
            string[] parts = text.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3)
            {
                return null;
            }
            float[] vector = new float[3];
            for (int index = 0; index < 3; ++index)
            {
                vector[index] = float.Parse(parts[index], System.Globalization.CultureInfo.InvariantCulture);
            }
            return vector;
        }

        // The blocks whose header is at the given nesting depth, with the values written one level
        // inside them.
        private static List<Block> ReadBlocks(string path, int depth)
        {
            List<Block> blocks = new List<Block>();
            if (File.Exists(path))
            {
                AddBlocks(ScriptParser.ParseScript(path), depth, blocks);
            }
            return blocks;
        }

        private static void AddBlocks(ScriptNode first, int depth, List<Block> blocks)
        {
            for (ScriptNode node = first; node != null; node = node.Next)
            {
                if (depth > 0)
                {
                    AddBlocks(node.Child, depth - 1, blocks);
                }
                else if (node.HasOpeningBrace)
                {
                    Block block = new Block { Kind = node[0].Value, Name = node.Count > 1 ? node[1].Value : "" };
                    for (ScriptNode value = node.Child; value != null; value = value.Next)
                    {
                        block.Values[value[0].Value] = string.Join(" ", value.Tokens.Skip(1).Select(token => token.Value));
                    }
                    blocks.Add(block);
                }
            }
        }
    }
}
