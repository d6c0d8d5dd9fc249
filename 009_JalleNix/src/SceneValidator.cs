/*
 * Checks one scene's logic graph for a target platform, writes each problem to the report, and
 * returns false when a check that clears the flag fails. A first pass over connected nodes runs
 * each node's own validation and collects HUD-control nodes, platform-restricted node kinds, and
 * the video objects driven by play, stop and pause nodes. HUD names are then deduplicated and
 * their image files checked, followed by platform, start-node and control-cycle checks. Finally,
 * the interactions referenced by connected nodes are validated against the combined journey and
 * scene variable names.
 */
using System;
using System.Collections.Generic;

using Dratavex.Error;
using Dratavex.IO;

using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

using TalraTec;

using System.Runtime.CompilerServices;

namespace JalleNix
{
	static class SceneValidator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ValidateScene(JourneyExporter.Platform platform, LearningJourneyFile journeyFile, SceneFile sceneFile, LogicDatabase logicDatabase, IReport report)
		{
			// Collects failures across all checks, so a failing check does not stop later checks
			// from running and reporting.
			bool success = true;
            int startNodeCount = 0;
            // Maps each video resource GUID to the first object name seen controlling it, so two
            // different objects sharing one video can be detected.
            Dictionary<Guid, string> objectsPlayingVideo = new Dictionary<Guid, string>();
            bool foundShellExecuteNodes = false;
            bool foundOpenWebsiteNodes = false;

			List<CustomHUDControlNode> customHudNodes = new List<CustomHUDControlNode>();
			foreach(LogicNode node in logicDatabase.ConnectedNodes)
			{
				// Validate sits on the left of && so it is still called for every node after an
				// earlier failure.
				success = node.Validate(platform, sceneFile.Name, report) && success;
				if (node is LogicStartNode)
				{
                    // Start nodes are counted later from NodesOfType rather than in this loop.
                    continue;
                }
				else if (node is CustomHUDControlNode)
				{
					customHudNodes.Add((CustomHUDControlNode)node);
				}
				else if (node is ShellExecuteNode)
				{
					foundShellExecuteNodes = true;
				}
				else if (node is OpenWebsiteNode)
				{
					foundOpenWebsiteNodes = true;
				}
                else if (node is StopVideoNode || node is PlayVideoNode || node is PauseVideoNode)
                {
                    // Set from whichever of the three video node types matched; each one carries
                    // its target object in EntityProperty.EntityName.
                    string associatedObject = "";

                    if (node is PlayVideoNode)
                    {
                        PlayVideoNode playVideoNode = (PlayVideoNode)node;
                        associatedObject = (string)playVideoNode.EntityProperty.EntityName;
                    }
                    else if (node is StopVideoNode)
                    {
                        StopVideoNode stopVideoNode = (StopVideoNode)node;
                        associatedObject = (string)stopVideoNode.EntityProperty.EntityName;
                    }
                    else if (node is PauseVideoNode)
                    {
                        PauseVideoNode pauseVideoNode = (PauseVideoNode)node;
                        associatedObject = (string)pauseVideoNode.EntityProperty.EntityName;
                    }

                    // Objects missing from the scene's object data are skipped without an error.
                    if (sceneFile.ObjectData.ContainsKey(associatedObject))
                    {
                        ObjectData objectData = sceneFile.ObjectData[associatedObject];

                        // The same object reached through several nodes is accepted; only a
                        // different object name for an already-seen GUID is reported.
                        if (objectsPlayingVideo.ContainsKey(objectData.VideoResourceGuid))
                        {
                            if (objectsPlayingVideo[objectData.VideoResourceGuid] != associatedObject)
                            {
                                string message = String.Format("Scene \"{0}\" contains multiple objects using \"{1}\" video.", sceneFile.Name, objectData.VideoResourceGuid);
                                string description = String.Format("The video \"{0}\" is used by multiple objects in the scene \"{1}\" (\"{2}\" and \"{3}\"). Each video may only be played by a single object in any given scene.", objectData.VideoResourceGuid, sceneFile.Name, associatedObject, objectsPlayingVideo[objectData.VideoResourceGuid]);
                                report.AddError(message, description);
                            }
                        }
                        else
                        {
                            objectsPlayingVideo.Add(objectData.VideoResourceGuid, associatedObject);
                        }
                    }
                }
			}

			// Holds each distinct HUD name once, in first-seen order, so each HUD file is
			// extracted and checked only once.
			List<string> hudsLoaded = new List<string>();
			foreach (CustomHUDControlNode node in customHudNodes)
			{
				foreach(NodeProperty nodeProperty in node.Properties)
				{
					if(nodeProperty is HudProperty)
					{
						HudProperty hudProperty = (HudProperty)nodeProperty;

						if (hudsLoaded.Contains(hudProperty.HudName))
						{
                            continue;
						}
						else
						{
							hudsLoaded.Add(hudProperty.HudName);
						}
					}
				}
			}

			// ValidateHUDs is called before the && so it always runs, and its failures are folded
			// into the overall flag.
			success = ValidateHUDs(sceneFile.Name, report, hudsLoaded) && success;

			// ShellExecute and Open Website nodes are rejected only for the iPhone platform; other
			// platforms pass these two checks.
			if (foundShellExecuteNodes && platform == JourneyExporter.Platform.iPhone)
			{
				string message = String.Format("Scene \"{0}\" contains one or more ShellExecute nodes", sceneFile.Name);
				string description = String.Format("There are ShellExecute nodes in scene \"{0}\"."
				+ "  These can not be played in iPad / iPhone exports.", sceneFile.Name);
				report.AddError(message, description);
				success = false;
			}

            if (foundOpenWebsiteNodes && platform == JourneyExporter.Platform.iPhone)
            {
                string message = String.Format("Scene \"{0}\" contains one or more Open Website nodes", sceneFile.Name);
                string description = String.Format("There are Open Website nodes in scene \"{0}\"."
                + "  These can not be played in iPad / iPhone exports.", sceneFile.Name);
                report.AddError(message, description);
                success = false;
            }

			foreach (LogicStartNode logicStartNode in logicDatabase.NodesOfType<LogicStartNode>())
			{
				++startNodeCount;
			}

			// Only a count above one is reported; a scene with zero start nodes passes here.
			if (startNodeCount > 1)
			{
				string message = String.Format("Scene \"{0}\" contains multiple Logic Start nodes", sceneFile.Name);
				string description = String.Format("There are {0} Logic Start nodes in scene \"{1}\"."
				+ "  There should be exactly 1.", startNodeCount, sceneFile.Name);
				report.AddError(message, description);
				success = false;
			}

			// The cycle search runs only if every earlier check succeeded.
			if (success)
			{
				List<LogicNode> unconnectedVariableSetNodes = new List<LogicNode>();
				foreach (LogicNode node in logicDatabase.ConnectedNodes)
				{
					// Only nodes whose type has the Control action type are searched for cycles.
					if (LogicNode.GetNodeActionType(node.GetType()) == LogicNode.ActionType.Control)
					{
						foreach (LogicWire wire in node.OutgoingWires)
						{
							// A fresh visited list for each wire keeps every search independent,
							// so a node with two wires leading back to it is added twice.
							List<LogicNode> visitedNodes = new List<LogicNode>();
							// Asks whether following the wire's target through control nodes leads
							// back to this node.
							if (((LogicNode)wire.Target).ConnectsToViaControlNodes(node, visitedNodes))
							{
								unconnectedVariableSetNodes.Add(node);
							}
						}

					}
				}

				if (unconnectedVariableSetNodes.Count > 0)
				{
					string message = String.Format("Scene \"{0}\" contains a cyclic logic loop", sceneFile.Name);
                    string description = "The following nodes are involved in a cyclic logic loop: ";
					// Joins the entries as Type::Name separated by commas; for example, two nodes
					// give "A::x, B::y".
					for (int i = 0; i < unconnectedVariableSetNodes.Count; i++)
					{
						description += String.Format("{0}::{1}", unconnectedVariableSetNodes[i].NodeTypeName, unconnectedVariableSetNodes[i].Name);
						if (i < unconnectedVariableSetNodes.Count - 1)
						{
							description += ", ";
						}
					}

					description += ". To correct this problem, ensure that there are no cyclic loops involving control nodes.";

					report.AddError(message, description);
					// Returns at once, so the variable and interaction checks are skipped when a
					// cycle exists.
					return false;
				}
			}

			// Journey-level names come first, then scene-level names; duplicates are kept.
			List<string> variableNames = new List<string>();
			foreach (LogicVariableData logicVariableData in journeyFile.LogicVariables)
			{
				variableNames.Add(logicVariableData.Name);
			}

			foreach (LogicVariableData logicVariableData in sceneFile.LogicVariables)
			{
				variableNames.Add(logicVariableData.Name);
			}

			Dictionary<string, InteractionData> interactions = new Dictionary<string, InteractionData>();
			foreach (IInteractionReferee interactionReferee in logicDatabase.ConnectedNodesOfType<IInteractionReferee>())
			{
				string interactionName = interactionReferee.GetInteractionName();

				// Each interaction name is validated once, even if several nodes refer to it, and
				// names absent from the scene's interaction data are ignored.
				if (sceneFile.InteractionData.ContainsKey(interactionName) && !interactions.ContainsKey(interactionName))
				{
					interactions[interactionName] = sceneFile.InteractionData[interactionName];
				}
			}

			foreach (KeyValuePair<string, InteractionData> interaction in interactions)
			{
				if (!interaction.Value.Validate(sceneFile.Name, interaction.Key, variableNames, report))
				{
					success = false;
				}
			}

			// Called last; nothing it returns is used, so it does not change the returned flag.
			logicDatabase.ValidateAllVariablePropertyReferences();

			return success;
		}

		/// <summary>
		/// Extracts each non-default HUD from the HUD package into the Resources folder under its
		/// GUID, loads it, and reports optional image controls whose files are missing under the
		/// startup path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ValidateHUDs(string sceneFileName, IReport report, IEnumerable<string> hudNames)
		{
			bool success = true;

			foreach (string hudName in hudNames)
			{
				// DefaultHUD is never extracted or checked.
				if (hudName != "DefaultHUD")
				{
					string hudFilePath = Path.Combine(Application.StartupPath, "Resources") + Path.DirectorySeparatorChar;

					// The HUD name plus .hud is mapped to a resource GUID, which names the
					// extracted file, for example StartupPath/Resources/guid.hud.
					Guid hudGuid = MainForm.HUDPackagePair.LookupUserResourceGuid(hudName + ".hud");
					string hudGuidPath = String.Format("{0}{1}.hud", hudFilePath, hudGuid);

					MainForm.HUDPackagePair.ExtractResource(hudGuid, hudGuidPath, true);

					HUDFile hudFile = HUDFile.Load(hudGuidPath);
					foreach (LayoutControlFileData controlData in hudFile.Data.LayoutControls)
					{
						// Mandatory controls are skipped; only optional image controls have their
						// files checked.
						if (!controlData.Mandatory)
						{
							if (controlData is LayoutHudImageFileData)
							{
								LayoutHudImageFileData imageData = (LayoutHudImageFileData)controlData;
								// Image paths are treated as relative to the startup path and
								// joined with a backslash.
								string imageFilePath = String.Format("{0}\\{1}", Application.StartupPath, imageData.ImagePathName);

								if (!File.Exists(imageFilePath))
								{
									string message = String.Format("Scene \"{0}\" references missing HUD texture", sceneFileName);
									string description = String.Format("The HUD \"{0}\" references a missing texture at \"{1}\"", hudName, imageFilePath);
									report.AddError(message, description);
									success = false;
								}
							}
						}
					}
				}
			}

		
			// True only when every checked image file exists.
			return success;
		}
	}
}
