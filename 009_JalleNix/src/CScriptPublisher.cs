using Dratavex.IO;
using Dratavex.Maths;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalleNix
{
	internal partial class CScriptPublisher
	{
		/// <summary>
		/// Collects every variable, dependency and asset the published scene script needs; the
		/// Populate steps must run before registration because they fill the dictionaries and scene
		/// data read below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GenerateVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, DependencyCollection dependancyCollection, LearningJourneyFile journeyFile, SceneFile sceneFile, LogicDatabase logicDatabase)
		{
			// Keyed by Guid so the sorted order, and with it the numbered names given to sounds,
			// stays the same between publishes.
			SortedDictionary<Guid, string> sortedDictionary = new SortedDictionary<Guid, string>();
			// Animations gathered here are numbered in Guid order below, for example the two
			// lowest Guids become Animation1 and Animation2.
			SortedDictionary<Guid, string> sortedDictionary2 = new SortedDictionary<Guid, string>();
			SortedDictionary<Guid, string> sortedDictionary3 = new SortedDictionary<Guid, string>();
			PopulateSoundData(sortedDictionary, logicDatabase, dependancyCollection);
			PopulateAnimationData(sortedDictionary2, logicDatabase, dependancyCollection);
			PopulateParticleAnimationData(sceneFile, logicDatabase, dependancyCollection);
			PopulateVideoData(sceneFile, logicDatabase, dependancyCollection);
			PopulateFlashData(sortedDictionary3, logicDatabase, dependancyCollection);
			foreach (LogicVariableData item in journeyFile.LogicVariables)
			{
				variableCollection.RegisterLogicVariable(item.Name, item.Type, item.Name + "LogicVariableValue");
			}
			bool flag = false;
			// Manual enumeration with a finally block so the enumerator is disposed even if a node
			// throws while writing its variable data.
			IEnumerator<LogicNode> enumerator = logicDatabase.ConnectedNodes.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					LogicNode current = enumerator.Current;
					current.GetVariableData(platform, variableCollection, logicDatabase);
					if (current is CameraMaskNode)
					{
						// Remembered so the shared camera mask entity and sprite override are
						// registered only once, however many mask nodes exist.
						flag = true;
						CameraMaskNode cameraMaskNode = (CameraMaskNode)current;
						// The texture path is stored without an extension, so ".dds" is appended
						// to name the file the published scene depends on.
						dependancyCollection.AddDependantTextureFileRelative(cameraMaskNode.TextureProperty.Filepath + ".dds");
						continue;
					}
					if (!(current is ChangeEntityModelNode))
					{
						continue;
					}
					ChangeEntityModelNode changeEntityModelNode = (ChangeEntityModelNode)current;
					// Model paths are relative to the tool's install folder; only the two compiled
					// extensions below are loaded, any other extension is skipped.
					string text = Path.Combine(Application.StartupPath, changeEntityModelNode.ModelProperty.AssetFilePath);
					if (Path.GetExtension(text) == ".compiledobject")
					{
						// Called for its side effect of loading the model into the asset manager;
						// the return value is not used.
						AssetManager.Instance.GetCompiledObject(text);
					}
					else if (Path.GetExtension(text) == ".compiledcharacter")
					{
						AssetManager.Instance.GetCompiledCharacter(text);
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			if (flag)
			{
				variableCollection.AddEntity2DIDVariable("CameraMask", VariableCollection.InitMode.Create, "SpriteEntity2D");
				variableCollection.AddSpriteIDVariable("CameraMaskSprite", VariableCollection.InitMode.Create);
			}
			List<string> list = new List<string>();
			GetLookAtCameras(list, logicDatabase);
			foreach (string item7 in list)
			{
				variableCollection.RegisterCameraOverride(item7);
			}
			uint num = 1u;
			foreach (KeyValuePair<Guid, string> item3 in sortedDictionary2)
			{
				variableCollection.RegisterAnimation(item3.Key, $"Animation{num++}", item3.Value);
			}
			foreach (KeyValuePair<string, ParticleAnimationData> item4 in sceneFile.ParticleAnimationData)
			{
				variableCollection.RegisterParticleAnimation(item4.Key, item4.Value.ParticleAnimationName);
			}
			foreach (KeyValuePair<string, CameraData> cameraDatum in sceneFile.CameraData)
			{
				if (cameraDatum.Value.Type == CameraData.CameraType.User)
				{
					variableCollection.RegisterCamera(cameraDatum.Key);
				}
			}
			foreach (LogicVariableData logicVariableDatum in sceneFile.LogicVariables)
			{
				variableCollection.RegisterLogicVariable(logicVariableDatum.Name, logicVariableDatum.Type);
			}
			foreach (KeyValuePair<string, MarkerData> item5 in sceneFile.MarkerData)
			{
				variableCollection.RegisterMarker(item5.Key, item5.Value.Translation.Vector, item5.Value.RotationAngles, item5.Value.Scale);
			}
			foreach (KeyValuePair<string, TriggerVolumeData> triggerVolumeDatum in sceneFile.TriggerVolumeData)
			{
				variableCollection.RegisterTriggerVolume(triggerVolumeDatum.Key, triggerVolumeDatum.Value.Translation.Vector, triggerVolumeDatum.Value.Scale, triggerVolumeDatum.Value.Shape);
			}
			foreach (KeyValuePair<string, NPCData> item6 in sceneFile.NPCData)
			{
				variableCollection.RegisterNPC(item6.Key);
			}
			// These characters register as NPCs too, so a key present in both NPC collections is
			// registered twice.
			foreach (KeyValuePair<string, SelrovelCharacterData> item8 in sceneFile.SelrovelCharacterData)
			{
				variableCollection.RegisterNPC(item8.Key);
			}
			foreach (KeyValuePair<string, ObjectData> item9 in sceneFile.ObjectData)
			{
				variableCollection.RegisterObject(item9.Key);
			}
			foreach (KeyValuePair<string, BillboardData> billboardDatum in sceneFile.BillboardData)
			{
				variableCollection.RegisterBillboard(billboardDatum.Key);
			}
			// Sound numbering starts at 1, separate from the animation counter, giving Sound1,
			// Sound2 in Guid order.
			uint num2 = 1u;
			foreach (KeyValuePair<Guid, string> item10 in sortedDictionary)
			{
				variableCollection.RegisterSound(item10.Key, $"Sound{num2++}", item10.Value);
			}
			foreach (KeyValuePair<string, VideoData> videoDatum in sceneFile.VideoData)
			{
				variableCollection.RegisterVideo(videoDatum.Key, videoDatum.Value.VideoFilePath);
			}
			foreach (KeyValuePair<string, SplineData> item11 in sceneFile.SplineData)
			{
				variableCollection.RegisterSpline(item11.Key);
			}
		}
	}
}
