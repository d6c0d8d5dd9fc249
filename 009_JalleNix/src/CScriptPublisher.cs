/*
 * Builds the variable collection for script publishing from a journey file, a scene file and the
 * connected nodes of a logic database. Sound, animation and flash paths are first gathered into
 * Guid-keyed dictionaries, and particle, video, sound, animation and flash assets feed the
 * dependency collection. Each connected node then registers its own variables, and camera-mask and
 * model-change nodes add texture dependencies or load models. Scene items are registered last,
 * with animations and sounds numbered in Guid order.
 */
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
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GenerateVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, DependencyCollection dependancyCollection, LearningJourneyFile journeyFile, SceneFile sceneFile, LogicDatabase logicDatabase)
		{
			// These are SortedDictionary instances, so the Animation and Sound numbering assigned
			// later follows Guid order rather than discovery order, giving the same names on every
			// run for the same content.
			SortedDictionary<Guid, string> audioPathNames = new SortedDictionary<Guid, string>();
			SortedDictionary<Guid, string> animationPathNames = new SortedDictionary<Guid, string>();
			SortedDictionary<Guid, string> flashPathNames = new SortedDictionary<Guid, string>();
			PopulateSoundData(audioPathNames, logicDatabase, dependancyCollection);
			PopulateAnimationData(animationPathNames, logicDatabase, dependancyCollection);
			PopulateParticleAnimationData(sceneFile, logicDatabase, dependancyCollection);
			PopulateVideoData(sceneFile, logicDatabase, dependancyCollection);
			PopulateFlashData(flashPathNames, logicDatabase, dependancyCollection);
			foreach (LogicVariableData journeyVariable in journeyFile.LogicVariables)
			{
				// Journey variables are registered with a third argument, the variable name plus
				// "LogicVariableValue"; scene variables later pass no such argument.
				variableCollection.RegisterLogicVariable(journeyVariable.Name, journeyVariable.Type, journeyVariable.Name + "LogicVariableValue");
			}
			// This is set if at least one connected node is a CameraMaskNode, so the shared
			// CameraMask entity and sprite variables are created once after the loop.
			bool hasCameraMask = false;
			IEnumerator<LogicNode> enumerator = logicDatabase.ConnectedNodes.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					LogicNode node = enumerator.Current;
					// Every connected node registers its variables before the type checks,
					// including nodes that are neither camera masks nor model changes.
					node.GetVariableData(platform, variableCollection, logicDatabase);
					if (node is CameraMaskNode)
					{
						hasCameraMask = true;
						CameraMaskNode cameraMaskNode = (CameraMaskNode)node;
						// The texture path is stored without an extension, so ".dds" is appended
						// before it is added as a dependency relative to the content root.
						dependancyCollection.AddDependantTextureFileRelative(cameraMaskNode.TextureProperty.Filepath + ".dds");
						continue;
					}
					if (!(node is ChangeEntityModelNode))
					{
						continue;
					}
					ChangeEntityModelNode changeEntityModelNode = (ChangeEntityModelNode)node;
					string modelPath = Path.Combine(Application.StartupPath, changeEntityModelNode.ModelProperty.AssetFilePath);
					// The extension match is an exact, case-sensitive string comparison, and
					// models with any other extension are not loaded here. The returned assets are
					// discarded, so only the load side effect matters.
					if (Path.GetExtension(modelPath) == ".compiledobject")
					{
						AssetManager.Instance.GetCompiledObject(modelPath);
					}
					else if (Path.GetExtension(modelPath) == ".compiledcharacter")
					{
						AssetManager.Instance.GetCompiledCharacter(modelPath);
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			if (hasCameraMask)
			{
				variableCollection.AddEntity2DIDVariable("CameraMask", VariableCollection.InitMode.Create, "SpriteEntity2D");
				variableCollection.AddSpriteIDVariable("CameraMaskSprite", VariableCollection.InitMode.Create);
			}
			List<string> lookAtCameras = new List<string>();
			GetLookAtCameras(lookAtCameras, logicDatabase);
			foreach (string cameraName in lookAtCameras)
			{
				variableCollection.RegisterCameraOverride(cameraName);
			}
			// The counter is post-incremented, so the first animation in Guid order is named
			// Animation1 and the second is Animation2.
			uint animationNumber = 1u;
			foreach (KeyValuePair<Guid, string> animation in animationPathNames)
			{
				variableCollection.RegisterAnimation(animation.Key, $"Animation{animationNumber++}", animation.Value);
			}
			foreach (KeyValuePair<string, ParticleAnimationData> particleAnimation in sceneFile.ParticleAnimationData)
			{
				variableCollection.RegisterParticleAnimation(particleAnimation.Key, particleAnimation.Value.ParticleAnimationName);
			}
			foreach (KeyValuePair<string, CameraData> camera in sceneFile.CameraData)
			{
				// Only cameras of type User are registered; the scene's other camera types are
				// skipped.
				if (camera.Value.Type == CameraData.CameraType.User)
				{
					variableCollection.RegisterCamera(camera.Key);
				}
			}
			foreach (LogicVariableData sceneVariable in sceneFile.LogicVariables)
			{
				variableCollection.RegisterLogicVariable(sceneVariable.Name, sceneVariable.Type);
			}
			foreach (KeyValuePair<string, MarkerData> marker in sceneFile.MarkerData)
			{
				variableCollection.RegisterMarker(marker.Key, marker.Value.Translation.Vector, marker.Value.RotationAngles, marker.Value.Scale);
			}
			foreach (KeyValuePair<string, TriggerVolumeData> triggerVolume in sceneFile.TriggerVolumeData)
			{
				variableCollection.RegisterTriggerVolume(triggerVolume.Key, triggerVolume.Value.Translation.Vector, triggerVolume.Value.Scale, triggerVolume.Value.Shape);
			}
			foreach (KeyValuePair<string, NPCData> npc in sceneFile.NPCData)
			{
				variableCollection.RegisterNPC(npc.Key);
			}
			// Selrovel characters use the same RegisterNPC path as ordinary NPCs, so the two
			// dictionaries share one name space.
			foreach (KeyValuePair<string, SelrovelCharacterData> selrovelCharacter in sceneFile.SelrovelCharacterData)
			{
				variableCollection.RegisterNPC(selrovelCharacter.Key);
			}
			foreach (KeyValuePair<string, ObjectData> sceneObject in sceneFile.ObjectData)
			{
				variableCollection.RegisterObject(sceneObject.Key);
			}
			foreach (KeyValuePair<string, BillboardData> billboard in sceneFile.BillboardData)
			{
				variableCollection.RegisterBillboard(billboard.Key);
			}
			// Sounds use their own counter starting at 1, which is independent of the animation
			// numbering.
			uint soundNumber = 1u;
			foreach (KeyValuePair<Guid, string> sound in audioPathNames)
			{
				variableCollection.RegisterSound(sound.Key, $"Sound{soundNumber++}", sound.Value);
			}
			foreach (KeyValuePair<string, VideoData> video in sceneFile.VideoData)
			{
				variableCollection.RegisterVideo(video.Key, video.Value.VideoFilePath);
			}
			foreach (KeyValuePair<string, SplineData> spline in sceneFile.SplineData)
			{
				variableCollection.RegisterSpline(spline.Key);
			}
		}
	}
}
