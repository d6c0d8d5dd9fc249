/*
 * Builds the 2D definition and scene graph text files for one scene of a learning journey publish,
 * and registers each file it writes with the dependency collection. The Build and watermark
 * methods add entries to shared definition and scene graph dictionaries, and
 * CreateAuthored2DSceneGraphFile then writes those dictionaries out. Entries added after that call
 * are not written. Hand-written files get a header only when they do not exist yet, so later
 * publishes keep their content. The hard-wired definitions file is made from a template, then gets
 * one Sprite2D block appended for each sprite bank entry.
 */
using System;
using System.Collections.Generic;
using Dratavex.IO;
using System.IO;
using Dratavex.Utils;
using System.Runtime.CompilerServices;
using Dratavex.Theme;
using System.Drawing;
using System.Windows.Forms;

namespace JalleNix
{
    internal class SceneGraph2DPublisher
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateWatermark2DSceneGraphFile(LearningJourneyFile learningJourneyFile, Dictionary<string, SceneGraph2DData> sceneGraph2DEntityData, JourneyExporter.Platform platform, FontHandler fontHandler, DependencyCollection dependancyCollection)
        {
            bool outputWaterMark = true;
            // iPhone is governed by its own watermark switch, while every other platform shows the
            // watermark unless advanced features are enabled.
            if (platform == JourneyExporter.Platform.iPhone)
            {
                outputWaterMark = !FeatureSetManager.TheFeatureSetManager.IsIOSWatermarkDisabled;
            }
            else
            {
                outputWaterMark = !FeatureSetManager.TheFeatureSetManager.AreAdvancedFeaturesEnabled;
            }

            if (outputWaterMark == true)
            {
                string topWatermarkText = String.Format("{0}: Rapid Sims & Games Creation", ThemeManager.ProductName);
                const string bottomWatermarkText = "Non-commercial use only";

                // The font and both exact strings it will render are registered with the font
                // handler before the entities that use them are built.
                DratavexFont font = new DratavexFont(new Font("Arial", 16f));
                fontHandler.AddFont(font);
                fontHandler.AddUsedString(font, topWatermarkText);
                fontHandler.AddUsedString(font, bottomWatermarkText);

                int height = (int)learningJourneyFile.ConfigSettings.DisplayWidth / 2;
                int textWidth = (int)learningJourneyFile.ConfigSettings.DisplayWidth / 3;

                // Both text entities sit under one scene graph keyed "Watermark". Dictionary.Add
                // throws if that key is already present, so this runs at most once per dictionary.
                SceneGraph2DData sceneGraphData = new SceneGraph2DData("Watermark");
                TextEntity2DData watermarkTop = new TextEntity2DData("WaterText1", new Point(512, 0), new Size(340, 50), true, 1.0f,
                    Entity2DData.Alignment.Centre, Entity2DData.Alignment.Top, topWatermarkText, font, Color.White, true);
                sceneGraphData.Children.Add(watermarkTop);
                TextEntity2DData watermarkBottom = new TextEntity2DData("WaterText2", new Point(512, 718), new Size(340, 350),
                    true, 1.0f, Entity2DData.Alignment.Centre, Entity2DData.Alignment.Bottom, bottomWatermarkText, font, Color.White, true);
                sceneGraphData.Children.Add(watermarkBottom);
                sceneGraph2DEntityData.Add("Watermark", sceneGraphData);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateHardWired2DSceneGraphFile(string learningJourneyName, SceneFile sceneFile, StringTable spriteBank, DependencyCollection dependancyCollection)
        {
            // The template is shared under AuthoringToolData, while the output is per journey and
            // scene. For example, scene "Intro" writes
            // SceneGraphs/<journey>/Intro2DDefinitions.txt under the startup path.
            string handWritten2DScenegraphDeclarationsFile = Path.Combine(Application.StartupPath, "AuthoringToolData", "SceneGraphs", "2DDefinitions.txt");
            string outputFilename = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + "2DDefinitions.txt");

            // The template output has to exist first, because the sprite blocks below are appended
            // after its content rather than replacing it.
            GameMediaFileTemplator.CreateFileFromTemplate(handWritten2DScenegraphDeclarationsFile, outputFilename, learningJourneyName, sceneFile.Name);

            // File.AppendText opens the file for appending and creates it if it is missing.
            HierarchicalTextWriter writer = new HierarchicalTextWriter(File.AppendText(outputFilename));

            // Each sprite bank key becomes a sprite name and its value becomes the texture path.
            // Backslashes are turned into forward slashes, so Art\Logo.png is written as
            // Art/Logo.png.
            foreach (KeyValuePair<string, string> data in spriteBank.StringMap)
            {
                writer.WriteLine("Sprite2D \"{0}\"", data.Key);
                writer.WriteLine("{");
                // Raising NestedLevel indents the Texture line inside the braces, and it is
                // lowered again before the closing brace so the next block starts at the outer
                // level.
                writer.NestedLevel++;
                writer.WriteLine("Texture \"{0}\"", data.Value.Replace('\\', '/'));
                writer.NestedLevel--;
                writer.WriteLine("}");
                writer.WriteLine("");
            }

            // Closing flushes the appended text to disk before the file is registered as a
            // dependency.
            writer.Close();

            dependancyCollection.AddDependantFile(outputFilename);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateHandWritten2DScenegraphFile(string learningJourneyName, SceneFile sceneFile, DependencyCollection dependancyCollection)
        {
            string targetPathName = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + "HandWrittenSceneGraph2D.txt");

            // An existing file is left as it is, but it is still registered below, so the publish
            // always depends on it.
            if (File.Exists(targetPathName) == false)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(targetPathName));
                // If the file doesn't exist then generate a blank one
                string fileBuffer = "";
                fileBuffer += "// Hand written 2D Scenegraphs\r\n";
                fileBuffer += "//--------------------------------------------------------------------------\r\n";
                FileName.MakeFileWritable(targetPathName);

                // The finally block disposes the writer even if Write throws, so the file handle
                // is not left open.
                StreamWriter writer = WinLatinFile.CreateText(targetPathName);
                try
                {
                    writer.Write(fileBuffer);
                }
                finally
                {
                    writer.Dispose();
                    writer = null;
                }
            }
            dependancyCollection.AddDependantFile(targetPathName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateHandWritten2DDefinitionsFile(string learningJourneyName, SceneFile sceneFile, DependencyCollection dependancyCollection)
        {
            string targetPathName = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + "HandWritten2DDefinitions.txt");
            string fileBuffer = "";
            // If the file already exists it is registered and returned early, so its content is
            // never overwritten.
            if (File.Exists(targetPathName))
            {
                dependancyCollection.AddDependantFile(targetPathName);
                return;
            }

            fileBuffer = "";
            fileBuffer += "// Hand written 2D Definitions\r\n";
            fileBuffer += "//--------------------------------------------------------------------------\r\n";

            Directory.CreateDirectory(Path.GetDirectoryName(targetPathName));
            FileName.MakeFileWritable(targetPathName);
            StreamWriter writer = WinLatinFile.CreateText(targetPathName);
            try
            {
                writer.Write(fileBuffer);
            }
            finally
            {
                writer.Dispose();
            }
            dependancyCollection.AddDependantFile(targetPathName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateAuthored2DSceneGraphFile(string learningJourneyName, SceneFile sceneFile, Dictionary<string, Definition2DData> definition2DData, Dictionary<string, SceneGraph2DData> sceneGraph2DEntityData, DependencyCollection dependancyCollection)
        {
            // Both authored files sit next to the other per-scene files, with the scene name as
            // prefix.
            string outputDefinitionsFilename = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + "Authored2DDefinitions.txt");
            string outputSceneGraphFilename = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + "AuthoredSceneGraph2D.txt");
            // Definitions are recreated on each publish, while the scene graph data is appended to
            // the file the HUD step has just recreated. An edit publish has no HUD step, so its old
            // file is removed first.
            Write2DDefinitionsData(definition2DData, outputDefinitionsFilename);
            if (learningJourneyName == MainForm.TempLearningJourneyName)
                File.Delete(outputSceneGraphFilename);
            // The delete runs before this append, so an edit publish starts from an empty scene
            // graph file.
            Write2DSceneGraphData(sceneGraph2DEntityData, outputSceneGraphFilename);
            dependancyCollection.AddDependantFile(outputDefinitionsFilename);
            dependancyCollection.AddDependantFile(outputSceneGraphFilename);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Write2DDefinitionsData(Dictionary<string, Definition2DData> definition2DData, string targetPathName)
        {
            // CreateText replaces any previous definitions file. Each definition writes its own
            // text, in the dictionary's enumeration order.
            HierarchicalTextWriter writer = new HierarchicalTextWriter(WinLatinFile.CreateText(targetPathName));
            foreach (KeyValuePair<string, Definition2DData> data in definition2DData)
            {
                data.Value.WriteData(writer);
            }

            writer.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Write2DSceneGraphData(Dictionary<string, SceneGraph2DData> sceneGraph2DEntityData, string targetPathName)
        {
            // AppendText adds to an existing file rather than replacing it, so the HUD scene graph
            // written before it is kept.
            HierarchicalTextWriter writer = new HierarchicalTextWriter(WinLatinFile.AppendText(targetPathName));

            if (sceneGraph2DEntityData.Count == 0)
            {
                // Write a blank line so the file is never left empty.
                writer.WriteLine("");
            }
            else
            {
                foreach (KeyValuePair<string, SceneGraph2DData> data in sceneGraph2DEntityData)
                {
                    // Each scene graph entry, such as the watermark, writes itself through the
                    // shared writer so indentation stays consistent.
                    data.Value.WriteData(writer);
                }
            }

            writer.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BuildNodeSpecificSceneGraph2DData(Dictionary<string, SceneGraph2DData> sceneGraph2DEntityData, Dictionary<string, Definition2DData> definition2DData, InteractionManager interactionManager, LogicDatabase logicDatabase)
        {
            // A sprite definition is added for every connected camera mask node.
            foreach (CameraMaskNode node in logicDatabase.ConnectedNodesOfType<CameraMaskNode>())
            {
                BuildCameraMaskSceneGraph2DData(node, sceneGraph2DEntityData, definition2DData);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BuildInteractionSpecificSceneGraph2DData(Dictionary<string, SceneGraph2DData> sceneGraph2DEntityData, Dictionary<string, Definition2DData> definition2DData, InteractionManager interactionManager, LogicDatabase logicDatabase)
        {
            foreach(TalraTec.Node node in logicDatabase.ConnectedNodes)
            {
                if (node is SetInteractionNode)
                {
                    SetInteractionNode setInteractionNode = (SetInteractionNode)(object)node;
                    string unPublishedInteractionName = setInteractionNode.InteractionName;
                    string publishedInteractionName = setInteractionNode.PublishedInteractionName;
                }
                else if (node is StartInteractionNode)
                {
                    StartInteractionNode startInteractionNode = (StartInteractionNode)(object)node;
                    string unPublishedInteractionName = startInteractionNode.InteractionName;
                    string publishedInteractionName = startInteractionNode.PublishedInteractionName;
                }
                else if (node is InteractionControlNode)
                {
                    InteractionControlNode interactionControlNode = (InteractionControlNode)(object)node;
                    string unPublishedInteractionName = interactionControlNode.InteractionName;
                    string publishedInteractionName = interactionControlNode.PublishedInteractionName;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildCameraMaskSceneGraph2DData(CameraMaskNode node, Dictionary<string, SceneGraph2DData> sceneGraph2DEntityData, Dictionary<string, Definition2DData> definition2DData)
        {
            string spriteName = "";
            int index = 0;
            spriteName = "CameraMask";
            // A numeric suffix starting at 1 is appended until the name is unused. For example, if
            // CameraMask and CameraMask1 exist, the loop yields CameraMask2.
            while (definition2DData.ContainsKey(spriteName) == true)
                spriteName = "CameraMask" + (++index);
            // The chosen name is stored back on the node, so the node and its sprite definition
            // share the same key.
            spriteName = node.SpriteName = spriteName;
            string pictureFilePath = node.TextureProperty.Filepath;
            SpriteDefinitionData spriteData = new SpriteDefinitionData(spriteName, pictureFilePath);
            // The loop above guarantees the key is absent, so Add does not throw here.
            definition2DData.Add(spriteName, spriteData);
        }
    }
}
