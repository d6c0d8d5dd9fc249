/*
 * Writes the world description files that list the string banks, layouts, interactions,
 * definitions, scene graphs, scripts and animations for a scene, and registers each file written
 * with a dependency collection. CreateMainWorldFile copies a fixed template into the journey's
 * Worlds folder, passing the journey and scene names to the templator. CreateWorldFile builds the
 * per-scene file line by line, adds hand-written entries only when the feature set allows custom
 * script, then appends one VertexAnimation line per distinct animation referenced by connected
 * StartVertexAnimation logic nodes. Both output paths lie under the application's startup folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Resource;
using Dratavex.Maths;
using Dratavex.Engine;

namespace JalleNix
{
	internal static class WorldFilePublisher
	{
		/// <summary>
		/// Template source and destination share the same file name and differ only in folder, the
		/// destination being Worlds/&lt;journey&gt; under the startup folder; the written file is
		/// then recorded as a dependency.
		/// </summary>
		public static void CreateMainWorldFile(string learningJourneyName, SceneFile sceneFile, DependencyCollection dependancyCollection)
		{
			string worldTemplateFileName;
			string destWorldFileName;

			worldTemplateFileName = Path.Combine(Application.StartupPath, "AuthoringToolData", "Worlds", "E9129F437EA040568BAE1CE6BFC6344F.txt");

			destWorldFileName = Path.Combine(Application.StartupPath, "Worlds", learningJourneyName, "E9129F437EA040568BAE1CE6BFC6344F.txt");
			GameMediaFileTemplator.CreateFileFromTemplate(worldTemplateFileName, destWorldFileName, learningJourneyName, sceneFile.Name);
			dependancyCollection.AddDependantFile(destWorldFileName);
		}

		public static void CreateWorldFile(string learningJourneyName, SceneFile sceneFile, DependencyCollection dependancyCollection, LogicDatabase logicDatabase)
		{
			// For journey Maths and scene Intro the output is Worlds/Maths/Intro.txt under the
			// startup folder.
			string destWorldFileName = Path.Combine(Application.StartupPath, "Worlds", learningJourneyName, sceneFile.Name + ".txt");

			HierarchicalStringBuilder hsb = new HierarchicalStringBuilder();
		
			// Journey-specific entries take the form <journey>/<scene><suffix>, so with journey
			// Maths and scene Intro this line reads StringBank "Maths/IntroStringBank".
			hsb.AddLine("StringBank \"{0}/{1}StringBank\"", learningJourneyName, sceneFile.Name);
			hsb.AddLine("Layout \"{0}/{1}Layouts\"", learningJourneyName, sceneFile.Name);
			hsb.AddLine("Layout \"{0}/{1}AuthoredLayouts\"", learningJourneyName, sceneFile.Name);
                
			// Each hand-written entry sits directly after its authored counterpart of the same
			// kind; the feature flag is read again at every check.
			if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
			{
				// show only in custom script
				hsb.AddLine("Layout \"{0}/{1}HandWrittenLayouts\"", learningJourneyName, sceneFile.Name);
			}

			hsb.AddLine("Interaction \"{0}/{1}Interactions\"", learningJourneyName, sceneFile.Name);

			if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
			{
				// show only in custom script
				hsb.AddLine("Interaction \"{0}/{1}HandWrittenInteractions\"", learningJourneyName, sceneFile.Name);
			}

			hsb.AddLine("Definition \"{0}/{1}Definitions\"", learningJourneyName, sceneFile.Name);

			if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
			{
				// show only in custom script
				hsb.AddLine("Definition \"{0}/{1}HandWrittenDefinitions\"", learningJourneyName, sceneFile.Name);
			}

			hsb.AddLine("SceneGraph \"{0}/{1}Entities\"", learningJourneyName, sceneFile.Name);

			// show only in custom script
			if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
			{
				hsb.AddLine("SceneGraph \"{0}/{1}HandWrittenScenegraph\"", learningJourneyName, sceneFile.Name);
			}

			hsb.AddLine("SceneGraph \"Common/Billboards\"");

			hsb.AddLine("SceneGraph2D \"{0}/{1}2DDefinitions\"", learningJourneyName, sceneFile.Name);
			hsb.AddLine("SceneGraph2D \"{0}/{1}Authored2DDefinitions\"", learningJourneyName, sceneFile.Name);

			if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
			{
				// show only in custom script
				hsb.AddLine("SceneGraph2D \"{0}/{1}HandWritten2DDefinitions\"", learningJourneyName, sceneFile.Name);
			}

			hsb.AddLine("SceneGraph2D \"{0}/{1}AuthoredSceneGraph2D\"", learningJourneyName, sceneFile.Name);

			if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
			{
				// show only in custom script
				hsb.AddLine("SceneGraph2D \"{0}/{1}HandWrittenSceneGraph2D\"", learningJourneyName, sceneFile.Name);
			}

			hsb.AddLine("CScript \"{0}/{1}ForwardDecl\"", learningJourneyName, sceneFile.Name);
			hsb.AddLine("CScript \"Common/CameraShake\"");
			hsb.AddLine("CScript \"Common/GameTimer\"");
			hsb.AddLine("CScript \"Common/GameScore\"");
			hsb.AddLine("CScript \"Common/PlayerLives\"");
			hsb.AddLine("CScript \"Common/Radar\"");

			hsb.AddLine("CScript \"Common/VirtualDPad\"");

			hsb.AddLine("CScript \"{0}/{1}\"", learningJourneyName, sceneFile.Name);

			if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
			{
				// show only in custom script
				hsb.AddLine("Cscript \"{0}/{1}HandCoded\"", learningJourneyName, sceneFile.Name);
			}

			hsb.AddLine("CScript \"Common/Billboards\"");

			hsb.AddLine("CScript \"Common/Particles\"");
			hsb.AddLine("ParticleAnimation  \"Common/ParticleAnimations\"");
			hsb.AddLine("ParticleAnimation  \"{0}/{1}ParticleAnimations\"", learningJourneyName, sceneFile.Name);

			// MainLoop is named as the entry function and ends the fixed part of the file.
			hsb.AddLine("MainFunction \"MainLoop\"");
                
			// ensure directory exists
			Directory.CreateDirectory(Path.GetDirectoryName(destWorldFileName));
                
			// The destination may remain from an earlier publish, so it is made writable before
			// the writer opens it.
			FileName.MakeFileWritable(destWorldFileName);

			using (StreamWriter streamWriter = WinLatinFile.CreateText(destWorldFileName))
			{
				streamWriter.Write(hsb.String);
			}

			// Declarations are gathered in a list so that an animation started by several nodes is
			// declared only once.
			List<string> animLines = new List<string>();

			foreach (LogicNode node in logicDatabase.ConnectedNodes)
			{
				if (node is StartVertexAnimationNode)
				{
					StartVertexAnimationNode logicNode = node as StartVertexAnimationNode;

					// The entity's object data comes from the scene open in the main form, not
					// from the sceneFile argument.
					ObjectData objectData = MainForm.CurrentSceneFile.ObjectData[logicNode.EntityName];

					CompiledObjectFile cof = (CompiledObjectFile)AssetManager.Instance.GetCompiledObject(objectData.ObjectFilePath);
					// The asset name joins the compiled object's GUID with the animation file name
					// minus its extension, so Walk.vertanim gives Models/Objects/<guid>/Walk.
					string assetName = string.Format("Models/Objects/{0}/{1}", cof.ObjectGuid, Path.GetFileNameWithoutExtension(logicNode.VertexAnimationFileName));
					string animDecl = string.Format("VertexAnimation \"{0}\"", assetName);

					if (!animLines.Contains(animDecl))
					{
						animLines.Add(animDecl);
					}

					// The source file is the asset name plus .vertanim under the startup folder,
					// and it is added as a dependency for every matching node, even when its
					// declaration was already recorded.
					string srcPath = Path.Combine(Application.StartupPath, assetName + ".vertanim");
						
					// Asset names use forward slashes, so they are converted to the platform's
					// separator for the dependency path.
					dependancyCollection.AddDependantFile(srcPath.Replace('/', Path.DirectorySeparatorChar));
				}
			}

			// The file is reopened for appending only when at least one animation was found, so
			// scenes without vertex animations keep exactly the content written above.
			if (animLines.Count > 0)
			{
				using (StreamWriter streamWriter = File.AppendText(destWorldFileName))
				{
					foreach (string line in animLines)
					{
						streamWriter.WriteLine(line);
					}
				}
			}

			// The world file is registered last, once all its content, animation lines included,
			// is on disk.
			dependancyCollection.AddDependantFile(destWorldFileName);
		}
	}
}
