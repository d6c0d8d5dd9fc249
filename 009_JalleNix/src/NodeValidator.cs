/*
 * Checks the property values of logic nodes in a scene. Each public method returns true or false
 * and sends each failure to an IReport through AddErrorReport. Most checks compare a value against
 * the "{None}" placeholder, an empty Guid or a placeholder text. Others look the value up in the
 * dictionaries of ScenePublisher.CurrentSceneFile, in MainForm's journey and package data, or
 * check that a file exists under Application.StartupPath. That shared static state is read on
 * every call, so results follow whatever scene, journey and asset data are current at that moment,
 * whatever sceneName is passed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.Error;
using Dratavex.Resource;
using System.Globalization;
using Dratavex.IO;
using System.Runtime.CompilerServices;
using Dratavex.Asset;
using Dratavex.Engine;

namespace JalleNix
{
    /// <summary>
    /// Holds no state apart from the player-name constant. Most public methods take the scene name,
    /// the property to check, the node that owns it and a report; they add zero or more errors and
    /// return whether the property passed.
    /// </summary>
    public static class NodeValidator
    {
		/// <summary>
		/// Sends one error to the report and attaches the node only when sceneName is the scene
		/// open for editing. For example, while "Intro" is being edited, an error found in "Cave"
		/// uses the two-argument AddError with no node. The detail text is the same either way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void AddErrorReport(IReport report, string sceneName, LogicNode logicNode, string summary, string detail)
		{
			// The null test must come first so that SceneName is never read when no scene is being
			// edited.
			if (MainForm.EditingSceneInfo != null && MainForm.EditingSceneInfo.SceneName == sceneName)
			{
				report.AddError(summary, detail, logicNode);
			}
			else
			{
				report.AddError(summary, detail);
			}
		}
		/// <summary>
		/// Passes any counter name except the "{None}" placeholder. The method does not check
		/// whether the named counter exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCounterNameValid(string sceneName, CounterProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;
			if (property.CounterName == "{None}")
			{
				// Doubled braces escape in string.Format, so the summary ends with the literal
				// text {None}.
				summary = string.Format("Scene \"{0}\" - counter property set to {{None}}", sceneName);
				// The arguments are placed out of order on purpose: {1} is the node name and {0}
				// its type, giving text such as Node "Door1" (OpenDoor).
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid counter reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}

			return valid;
		}

		/// <summary>
		/// Same rule as the counter check, applied to a variable name. Only the "{None}"
		/// placeholder fails; the variable is not looked up.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsVariableNameValid(string sceneName, VariableProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;
			if (property.VariableName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - variable property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid variable reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Fails only in Counter mode with the "{None}" placeholder. In integer mode the property
		/// always passes, whatever CounterName holds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsIntCounterHybridValid(string sceneName, IntCounterHybridProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;
			if ((property.ValueMode == IntCounterHybridProperty.Mode.Counter) && (property.CounterName == "{None}"))
			{
				summary = string.Format("Scene \"{0}\" - int/counter hybrid property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid counter reference or absolute integer value to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Fails only in Variable mode with the "{None}" placeholder. In integer mode the stored
		/// variable name is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsIntOrVariablePropertyValid(string sceneName, IntOrVariableProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;
			if (property.ValueMode == IntOrVariableProperty.Mode.Variable && property.VariableName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - int/variable property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid variable reference or absolute integer value to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Same rule as the int/variable check: in float mode the property passes without a check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsFloatOrVariablePropertyValid(string sceneName, FloatOrVariableProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;
			if (property.ValueMode == FloatOrVariableProperty.Mode.Variable && property.VariableName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - float/variable property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid variable reference or absolute float value to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Same rule as the other hybrids: only Variable mode with the "{None}" placeholder fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsTextOrVariablePropertyValid(string sceneName, TextOrVariableProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;
			if (property.ValueMode == TextOrVariableProperty.Mode.Variable && property.VariableName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - text/variable property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid variable reference or text value to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Uses two checks joined by else-if. The interaction manager is asked only when the name
		/// is not the placeholder, so at most one error is reported per call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsInteractionNameValid(string sceneName, InteractionManager interactionManager, InteractionProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;
			if (property.InteractionName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - interaction property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid interaction reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else if (!interactionManager.InteractionExists(property.InteractionName))
			{
				summary = string.Format("Scene \"{0}\" - interaction property is invalid", sceneName);
				// With four values to insert, the arguments are packed into an object array for
				// string.Format's params overload.
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid interaction reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.InteractionName });
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Accepts three reserved names, or a name found as a key in any of seven entity
		/// dictionaries of the current scene file. Only the "{None}" placeholder, or a name found
		/// nowhere, is reported.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEntityNameValid(string sceneName, EntityProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			SceneFile data;
			string summary = null, detail = null;

			if (property.EntityName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - entity property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid entity reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				// The scene file comes from ScenePublisher, not from sceneName, so names are
				// resolved against whichever file is current.
				data = ScenePublisher.CurrentSceneFile;
				// The first test covers the reserved names and the object and billboard tables.
				// Only when all of them miss does the second test try the NPC, Selrovel character,
				// marker, camera and trigger-volume tables.
				if (property.EntityName != PLAYER_CHARACTER_NAME &&
					property.EntityName != "1st Person Player Camera" &&
					property.EntityName != "3rd Person Player Camera" &&
				    !data.ObjectData.ContainsKey(property.EntityName) &&
				    !data.BillboardData.ContainsKey(property.EntityName))
				{
					// Example: "Guard" in NPCData passes the outer test because it is in no object
					// or billboard table, then matches here and stays valid.
					if (data.NPCData.ContainsKey(property.EntityName) ||
					    data.SelrovelCharacterData.ContainsKey(property.EntityName) ||
					    data.MarkerData.ContainsKey(property.EntityName) ||
					    data.CameraData.ContainsKey(property.EntityName) ||
					    data.TriggerVolumeData.ContainsKey(property.EntityName))
                    {
                        // valid is already true; this branch only keeps the name from being
                        // reported.
                        valid = true;
                    }
					else
					{
						summary = string.Format("Scene \"{0}\" - entity property is invalid", sceneName);
						detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid entity reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.EntityName });
						AddErrorReport(report, sceneName, logicNode, summary, detail);
						valid = false;
					}
				}
			}
			return valid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEntityBillboardAnimationRefValid(string sceneName, SelectionProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;
			if (property.SelectionName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - billboard animation property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid billboard animation to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// A stricter form of IsEntityNameValid: only keys of ObjectData pass. valid starts false
		/// and is set on every branch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsObjectNameValid(string sceneName, EntityProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary, detail;

			if (property.EntityName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - entity property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid entity reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				if (ScenePublisher.CurrentSceneFile.ObjectData.ContainsKey(property.EntityName))
				{
					valid = true;
				}
				else
				{
					summary = string.Format("Scene \"{0}\" - entity property is invalid", sceneName);
					detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid object entity reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.EntityName });
					AddErrorReport(report, sceneName, logicNode, summary, detail);
					valid = false;
				}
			}
			return valid;
		}

		/// <summary>
		/// Accepts only names found in the BillboardData of the current scene file. The reserved
		/// player and camera names are reported here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsBillboardNameValid(string sceneName, EntityProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary = null, detail = null;

			if (property.EntityName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - entity property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid entity reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				SceneFile data = ScenePublisher.CurrentSceneFile;
				if (data.BillboardData.ContainsKey(property.EntityName))
				{
					valid = true;
				}
				else
				{
					summary = string.Format("Scene \"{0}\" - entity property is invalid", sceneName);
					detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid billboard entity reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.EntityName });
					AddErrorReport(report, sceneName, logicNode, summary, detail);
					valid = false;
				}
			}
			return valid;
		}

		/// <summary>
		/// Accepts only names found in SplineData. The error text names a spline so it is not
		/// confused with the general entity error.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSplineNameValid(string sceneName, EntityProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary, detail;

			if (property.EntityName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - entity property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid entity reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				if (ScenePublisher.CurrentSceneFile.SplineData.ContainsKey(property.EntityName))
				{
					valid = true;
				}
				else
				{
					summary = string.Format("Scene \"{0}\" - entity property is invalid", sceneName);
					detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid spline entity reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.EntityName });
					AddErrorReport(report, sceneName, logicNode, summary, detail);
					valid = false;
				}
			}
			return valid;
		}

		/// <summary>
		/// Resolves the name against MainForm.CurrentJourneyFile.SceneNames, the scenes of the
		/// journey, not against the current scene file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSceneRefValid(string sceneName, SceneProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary, detail;
			if (property.SceneName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - scene ref property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid scene reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				if (MainForm.CurrentJourneyFile.SceneNames.Contains(property.SceneName))
				{
					valid = true;
				}
				else
				{
					summary = string.Format("Scene \"{0}\" - scene ref property is invalid", sceneName);
					detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid scene reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.SceneName });
					AddErrorReport(report, sceneName, logicNode, summary, detail);
					valid = false;
				}
			}
			return valid;
		}

		/// <summary>
		/// Runs two independent tests: the file must exist, and the name must contain no '.'.
		/// Example: "door.open" looks for Sounds/door.open.ogg and is also reported for the dot, so
		/// one property can give two errors. There is no "{None}" test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSoundRefValid(string sceneName, SoundProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary = null, detail = null;

				// The result starts as true so that either later test can set it to false without
				// undoing the other.
				valid = true;
				// The ".ogg" extension is always appended, so Filepath is stored without an
				// extension, relative to the Sounds folder.
				string file = Path.Combine(Application.StartupPath, "Sounds", property.Filepath + ".ogg");
				if (!File.Exists(file))
				{
					summary = string.Format("Scene \"{0}\" - sound property is invalid", sceneName);
					detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid sound reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.Filepath });
					AddErrorReport(report, sceneName, logicNode, summary, detail);
					valid = false;
				}

				// NOTE: File extensions on sounds are added as part of the build process, but an extension should never exist in a sound's name since the build process also checks that to skip adding the extension.
			    if (property.Filepath.Contains("."))
			    {
			        summary = string.Format("Scene \"{0}\" - sound property is invalid", sceneName);
			        detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Filenames must not contain the '.' character. Rename the file to fix.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.Filepath });
			        AddErrorReport(report, sceneName, logicNode, summary, detail);
			        valid = false;
			    }
			return valid;
		}

		/// <summary>
		/// Only checks that a sound Guid has been chosen. Whether a resource with that Guid exists
		/// is not checked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSoundResourceValid(string sceneName, SoundResourceProperty property, LogicNode logicNode, IReport report)
		{
			// check if the guid is empty
			bool valid = false;
			string summary = null, detail = null;
			if (property.SelectedSoundGuid == Guid.Empty)
			{
				summary = string.Format("Scene \"{0}\" - sound resource property is invalid", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) doesn't have property \"{2}\" set.  Set a valid sound resource to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Uses the same two-test pattern as IsSoundRefValid, with the Textures folder and a ".dds"
		/// extension.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsTextureRefValid(string sceneName, TextureProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary = null, detail = null;

				valid = true;
				string file = Path.Combine(Application.StartupPath, "Textures", property.Filepath + ".dds");
				if (!File.Exists(file))
				{
					summary = string.Format("Scene \"{0}\" - texture property is invalid", sceneName);
					// This message shows the full combined path, where the dot message below shows
					// the raw Filepath.
					detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid texture reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, file });
					AddErrorReport(report, sceneName, logicNode, summary, detail);
					valid = false;
				}

				// NOTE: File extensions on textures are added as part of the build process, but an extension should never exist in a texture's name since the build process also checks that to skip adding the extension.
			    if (property.Filepath.Contains("."))
			    {
			        summary = string.Format("Scene \"{0}\" - texture property is invalid", sceneName);
			        detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Filenames must not contain the '.' character. Rename the file to fix.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.Filepath });
			        AddErrorReport(report, sceneName, logicNode, summary, detail);
			        valid = false;
			    }
			return valid;
		}

		/// <summary>
		/// Checks only entities found in ObjectData; any other name returns true with no error. For
		/// an object, three checks must pass in order: a video Guid is set, the video package holds
		/// that Guid, and the asset manager reports the object file as a video object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEntityVideoRefValid(string sceneName, EntityProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;

			if (ScenePublisher.CurrentSceneFile.ObjectData.ContainsKey(property.EntityName))
			{
				Dratavex.IO.ObjectData obj = ScenePublisher.CurrentSceneFile.ObjectData[property.EntityName];
				if (obj.VideoResourceGuid != Guid.Empty)
				{
					// This check is made only when the Guid is set. An empty Guid takes the outer
					// else and gets its own message.
					if (MainForm.VideoPackagePair.ResourceExists(obj.VideoResourceGuid))
					{
						valid = true;
						if (!AssetManager.Instance.IsVideoObject(obj.ObjectFilePath))
						{
							valid = false;
							summary = string.Format("Scene \"{0}\" - object not video object", sceneName);
							detail = string.Format("Object \"{0}\" is not a video object. Videos can only be played on valid video objects.", property.EntityName);
							AddErrorReport(report, sceneName, logicNode, summary, detail);
						}
					}
					else
					{
						summary = string.Format("Scene \"{0}\" - video file not found", sceneName);
						detail = string.Format("Could not find video for Entity \"{0}\".", property.EntityName);
						AddErrorReport(report, sceneName, logicNode, summary, detail);
						valid = false;
					}
				}
				else
				{
					summary = string.Format("Scene \"{0}\" - entity property does not have a valid video", sceneName);
					detail = string.Format("Entity \"{0}\" for node \"{1}\" ({2}) does not have a video property set. Set a valid video property to fix this error.", property.EntityName, logicNode.Name, logicNode.NodeTypeName);
					AddErrorReport(report, sceneName, logicNode, summary, detail);
					valid = false;
				}
			}

			return valid;
		}

		/// <summary>
		/// Checks "{None}" first. After that, only entities found in ObjectData are looked at
		/// further: a ".object" file always fails, and a ".compiledobject" file passes only if its
		/// animation list contains the selected name. Other extensions, and entities that are not
		/// objects, pass.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEntityVertexAnimationRefValid(string sceneName, EntityProperty entityProperty, SelectionProperty vertexAnimationProperty,  LogicNode logicNode, IReport report)
		{
			bool valid = true;
			string summary = null, detail = null;
			
			if (vertexAnimationProperty.SelectionName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - vertex anim property set to {{None}}", sceneName);
				detail = string.Format("Node \"{0}\" ({1}) has property \"{2}\" set to {{None}}.  Set a valid vertex animation reference to fix this error.", logicNode.Name, logicNode.NodeTypeName, vertexAnimationProperty.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				if (ScenePublisher.CurrentSceneFile.ObjectData.ContainsKey(entityProperty.EntityName))
				{
					ObjectData obj = ScenePublisher.CurrentSceneFile.ObjectData[entityProperty.EntityName];
					
					// GetExtension keeps the leading dot, and == compares case-sensitively, so a
					// path ending in ".Object" matches neither branch and passes.
					string t = System.IO.Path.GetExtension(obj.ObjectFilePath);
					if (t == ".object")
					{
						valid = false;
						summary = string.Format("Scene \"{0}\" - object not a vertex animated object", sceneName);
						detail = string.Format("Object \"{0}\" is not a vertex animated object. Vertex animations can only be played on the object is was created for.", entityProperty.EntityName);
						AddErrorReport(report, sceneName, logicNode, summary, detail);
					}
					else if (t == ".compiledobject")
					{
						// Loads the compiled object through the asset manager on every call to
						// read its vertex animation list.
						CompiledObjectFile compiledObj = AssetManager.Instance.GetCompiledObject(obj.ObjectFilePath);
						// An empty list gets the "not vertex animated" message rather than the
						// "animation not found" message.
						if (compiledObj.VertexAniamtionFiles.Count > 0)
						{						
							if (compiledObj.VertexAniamtionFiles.Contains(vertexAnimationProperty.SelectionName))
								valid = true;
							else
							{
								summary = string.Format("Scene \"{0}\" - specified vertex animation not found for object", sceneName);
								detail = string.Format("Vertex animation \"{0}\" is not available for object \"{1}\" . Vertex animations can only be played on the object is was created for.", vertexAnimationProperty.SelectionName, entityProperty.EntityName);
								AddErrorReport(report, sceneName, logicNode, summary, detail);
								valid = false;
							}
						}
						else
						{
							summary = string.Format("Scene \"{0}\" - object not a vertex animated object", sceneName);
							detail = string.Format("Object \"{0}\" is not a vertex animated object. Vertex animations can only be played on the object is was created for.", entityProperty.EntityName);
							AddErrorReport(report, sceneName, logicNode, summary, detail);
							valid = false;
						}
					}
				}
			}
			return valid;
		}


		/// <summary>
		/// Looks for Animations/&lt;Filepath&gt;.anim first and then falls back to a ".rtm" file of
		/// the same name. Only when both are missing is the reference reported. The dot test runs
		/// on its own, as in the sound check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static bool IsAnimationRefValid(string sceneName, AnimationProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary = null, detail = null;

			valid = true;
			string file = Path.Combine(Application.StartupPath, "Animations", property.Filepath + ".anim");
			if (!File.Exists(file))
			{
				// we want to check for rtm files if we can't find the anim
				string rtmFile = Path.Combine(Application.StartupPath, "Animations", property.Filepath + ".rtm");
				if (!File.Exists(rtmFile))
				{
					summary = string.Format("Scene \"{0}\" - animation property is invalid", sceneName);
					// The reported path is the ".anim" candidate even though the ".rtm" file was
					// also tried.
					detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid animation reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, file });
					AddErrorReport(report, sceneName, logicNode, summary, detail);
					valid = false;
				}
			}

			// NOTE: File extensions on animations are added as part of the build process, but an extension should never exist in a animations's name since the build process also checks that to skip adding the extension.
		    if (property.Filepath.Contains("."))
		    {
		        summary = string.Format("Scene \"{0}\" - animation property is invalid", sceneName);
		        detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Filenames must not contain the '.' character. Rename the file to fix.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.Filepath });
		        AddErrorReport(report, sceneName, logicNode, summary, detail);
		        valid = false;
		    }
		    
		    return valid;
		}

		/// <summary>
		/// Like IsSoundResourceValid, only checks that an animation Guid has been chosen.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsAnimationResourceValid(string sceneName, AnimationResourceProperty property, LogicNode logicNode, IReport report)
		{
			// check if the guid is empty
			bool valid = false;
			string summary = null, detail = null;
			if (property.SelectedResourceGuid == Guid.Empty)
			{
				summary = string.Format("Scene \"{0}\" - animation resource property is invalid", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) doesn't have property \"{2}\" set.  Set a valid animation resource to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// Fails only when the text equals the editor placeholder exactly. Any other text,
		/// including an empty string, passes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCustomLogicNameValid(string sceneName, TextProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary = null, detail = null;

			if (property.Text == "[Enter name here]")
			{
				summary = string.Format("Scene \"{0}\" - custom logic property is invalid", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid texture reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.Text });
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				valid = true;
			}
			return valid;
		}

		/// <summary>
		/// First checks that the file exists under Particles, using Filepath as given with no
		/// extension appended. Then it parses a script with ScriptParser and walks the chain of
		/// nodes through Next. It passes on the first node with exactly two entries whose second
		/// value equals ParticleAnimation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsParticleAnimationValid(string sceneName, ParticleAnimationProperty property, LogicNode logicNode, IReport report)
		{
			bool valid;

			string file = Path.Combine(Application.StartupPath, "Particles", property.Filepath);
			if (!File.Exists(file))
			{
				string summary = string.Format("Scene \"{0}\" - Particle Animation could not be found", sceneName);
				string detail = string.Format("Particle animation file \"{1}\" could not be found while looking for particle animation \"{0}\", with regard to node \"{2}\" in scene \"{3}\". Please ensure particle animation exists.", property.ParticleAnimation, property.Filepath, logicNode.Name, sceneName);
				AddErrorReport(report, sceneName, logicNode, summary, detail);

				valid = false;
			}
			else
			{
				// check contents for particle animation
				valid = false;
				// The combined path is passed to ParseScript again; the existence check above has
				// already confirmed the file is there.
				string contents = Path.Combine(Application.StartupPath, "Particles", property.Filepath);
				Dratavex.Utils.ScriptNode script = Dratavex.Utils.ScriptParser.ParseScript(contents);

				// The loop ends at the end of the chain or on the first match. If nothing matches,
				// valid stays false and one error is reported below.
				while (script != null)
				{
					// The Count test runs first, so script[1] is read only when that entry exists.
					if (script.Count == 2 && script[1].Value == property.ParticleAnimation)
					{
						valid = true;
						break;
					}
					script = script.Next;
				}

				if (!valid)
				{
					string summary = string.Format("Scene \"{0}\" - Particle Animation could not be found", sceneName);
					string detail = string.Format("The particle animation \"{0}\" in file \"{1}\" could not be found with regard to node \"{2}\" in scene \"{3}\". Please ensure particle animation exists.", property.ParticleAnimation, property.Filepath, logicNode.Name, sceneName);
					AddErrorReport(report, sceneName, logicNode, summary, detail);
				}
			}

			return valid;
		}

		/// <summary>
		/// Passes when the key is present in CScriptKeyboard.ScriptKeyNames; keys missing from that
		/// table are reported.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsKeyConstantValid(string sceneName, KeyProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary = null, detail = null;
			if (!CScriptKeyboard.ScriptKeyNames.ContainsKey(property.Key))
			{
				summary = string.Format("Scene \"{0}\" - Key property is invalid", sceneName);
				// The fourth value is the property object itself, so the message shows its string
				// form.
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid key to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property });
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
				valid = true;
			return valid;
		}

		/// <summary>
		/// Returns early on the "{None}" control name. Otherwise it finds the HUD resource Guid,
		/// extracts that resource to Resources/&lt;guid&gt;.hud and loads it. It then searches the
		/// HUD's layout controls for an exact name match.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsHUDLayoutControlValid(string sceneName, string hud, ControlProperty property, LogicNode logicNode, IReport report)
		{
			bool valid = false;
			string summary = null, detail = null;

            if (property.ControlName == "{None}")
            {
                summary = string.Format("Scene \"{0}\" - control property set to {{None}}", sceneName);
                detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid control reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
                AddErrorReport(report, sceneName, logicNode, summary, detail);
                return false;
            }

			// Find HUD data
			string hudDir = Path.Combine(Application.StartupPath, "Resources") + Path.DirectorySeparatorChar;
			Guid resourceGuid;
			string fullHudPath = null;
			HUDFile hudFile = null;

			// Find HUD resource guid.
			if (hud == "DefaultHUD")
			{
				resourceGuid = MainForm.HUDPackagePair.LookupSystemResourceGuid("DefaultHUD.hud");
			}
			else if (hud == null)
			{
				// This branch reads MainForm.CurrentSceneFile, not ScenePublisher.CurrentSceneFile
				// as the entity checks do.
				SceneFile sFile = MainForm.CurrentSceneFile;
				resourceGuid = ThemeGuidController.GetSafeHUDGuid(MainForm.CurrentJourneyFile, sFile);
			}
			else
			{
				resourceGuid = MainForm.HUDPackagePair.LookupUserResourceGuid(hud + ".hud");
			}

			// Get hud from resource guid
			fullHudPath = string.Format("{0}{1}.hud", hudDir, resourceGuid);
			// The resource is extracted on every call before HUDFile.Load reads it, so the load
			// always works from the resolved Guid's file.
			MainForm.HUDPackagePair.ExtractResource(resourceGuid, fullHudPath, true);
			hudFile = HUDFile.Load(fullHudPath);
		


			// Control names are compared with == and so are case-sensitive. The loop stops at the
			// first match.
			foreach (LayoutControlFileData ctrl in hudFile.Data.LayoutControls)
			{
				if (ctrl.Name == property.ControlName)
				{
					valid = true;
					break;
				}
			}


            if (!valid)
            {
				summary = string.Format("Scene \"{0}\" - control property is invalid", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\".  Set a valid control reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.ControlName });
				AddErrorReport(report, sceneName, logicNode, summary, detail);
                valid = false;
            }

			return valid;
		}

		/// <summary>
		/// Like the other resource checks, this only tests whether a flash Guid has been chosen.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsFlashResourceValid(string sceneName, FlashResourceProperty property, LogicNode logicNode, IReport report)
		{
			// check if the guid is empty
			bool valid = false;
			string summary = null, detail = null;
			if (property.SelectedFlashGuid == Guid.Empty)
			{
				summary = string.Format("Scene \"{0}\" - flash resource property is invalid", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) doesn't have property \"{2}\" set.  Set a valid flash resource to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		/// <summary>
		/// An empty path is reported in the same "{None}" wording as the other references. The
		/// suffix tests are case-insensitive and their order matters. "compiledobject" also ends
		/// with "object" and "compiledcharacter" with "character", so the compiled forms are tested
		/// first and checked on disk; only plain object and character files are looked up in the
		/// asset manager. Any other suffix passes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsModelValid(string sceneName, ModelProperty property, LogicNode logicNode, IReport report)
		{
			bool isModelValid = false;
			string path = null;
			string summary = null, detail = null;

			if (property.AssetFilePath == "")
			{

				summary = string.Format("Scene \"{0}\" - model property set to {{None}}", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to {{None}}.  Set a valid model reference to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				return false;
			}

			// The combined path serves both checks: the File.Exists tests, and the exact string
			// match against the FilePath of loaded assets.
			path = Path.Combine(Application.StartupPath, property.AssetFilePath);

			// Example: "Models/Box.CompiledObject" misses this test, matches the next, and passes
			// only if StartupPath/Models/Box.CompiledObject exists on disk.
			if (property.AssetFilePath.EndsWith("compiledcharacter", true, CultureInfo.CurrentCulture))
			{
				isModelValid = File.Exists(path);
			}
			else if (property.AssetFilePath.EndsWith("compiledobject", true, CultureInfo.CurrentCulture))
			{
				isModelValid = File.Exists(path);
			}
			else if (property.AssetFilePath.EndsWith("object", true, CultureInfo.CurrentCulture))
			{
				// Only files already known to AssetManager count here; a file that exists on disk
				// but is not in its list is reported.
				foreach (ObjectFile objFile in AssetManager.Instance.ObjectFiles)
				{
					if (objFile.FilePath == path)
					{
						isModelValid = true;
						break;
					}
				}
			}
			else if (property.AssetFilePath.EndsWith("character", true, CultureInfo.CurrentCulture))
			{
				foreach (CharacterFile charFile in AssetManager.Instance.CharacterFiles)
				{
					if (charFile.FilePath == path)
					{
						isModelValid = true;
						break;
					}
				}
			}
			else
			{
				isModelValid = true;
			}

            if (!isModelValid)
			{
				summary = string.Format("Scene \"{0}\" - model property is invalid", sceneName);
				// The message shows AssetName, not the file path that failed the check.
				detail = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to \"{3}\". This model could not be found, set a valid model reference to fix this error.", new object[] { logicNode.NodeTypeName, logicNode.Name, property.Name, property.AssetName });
                AddErrorReport(report, sceneName, logicNode, summary, detail);
			}
			return isModelValid;
		}
		/// <summary>
		/// Only checks that an animation has been selected: "{None}" fails and any other name
		/// passes without a lookup.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsRtmAnimationRefValid(string sceneName, SelectionProperty property, LogicNode logicNode, IReport report)
		{
			// check if the guid is empty
			bool valid = false;
			string summary = null, detail = null;

			if (property.SelectionName == "{None}")
			{
				summary = string.Format("Scene \"{0}\" - animation property is invalid", sceneName);
				detail = string.Format("Node \"{1}\" ({0}) doesn't have property \"{2}\" set.  Set a valid animation to fix this error.", logicNode.NodeTypeName, logicNode.Name, property.Name);
				AddErrorReport(report, sceneName, logicNode, summary, detail);
				valid = false;
			}
			else
			{
				valid = true;
			}

			return valid;
		}

		#region Private Constants
        /// <summary>
        /// Reserved entity name that IsEntityNameValid accepts without finding it in any scene
        /// table.
        /// </summary>
        private const string PLAYER_CHARACTER_NAME = "Player";
		#endregion
	}
}
