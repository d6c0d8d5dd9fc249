/*
 * Checks that the files a loaded scene refers to exist on disk: the player character, the
 * environment, each NPC, object and billboard, and each model named by a "Model" property on
 * ChangeEntityModelNode logic nodes. Paths are resolved against Application.StartupPath, and
 * character, object and environment files go through helper checks that also load source-format
 * files and test their model and geometry files. When a check fails and the entry carries a
 * non-empty asset GUID, AssetManager is asked for a compiled file. If it returns one, the entry's
 * path is rewritten and the scene is marked dirty; otherwise the failing path is added to the
 * broken list. One checkedPaths list is shared across all categories, so a missing path is
 * reported only once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Dratavex.Text;

using Dratavex.IO;

namespace JalleNix
{
	class SceneDependencyChecker
	{
		/// <summary>
		/// Checks if all dependencies of the character file exist
		/// </summary>
		/// <param name="filePath">File path of the character file</param>
		/// <returns>True if all good, false otherwise</returns>
		static bool CheckCharacter(string filePath)
		{
			bool ret = true;
			string ext = null;

			// The loop body runs at most once, because every branch returns, breaks or throws. It
			// only gives the checks a block that can be left early. Extension matching is
			// case-sensitive, so ".Character" reaches the throw.
			while (true)
			{
				if (!File.Exists(filePath))
				{
					return false;
				}
				ext = Path.GetExtension(filePath);

				// A compiled character passes on its own existence; its contents are not
				// inspected.
				if (ext == ".compiledcharacter")
				{
					break;
				}
				else if (ext == ".character")
				{
					try
					{
						CharacterFile sceneFile = CharacterFile.Load(filePath);
						String modelPath = null;
						String geoPath = null;

						modelPath = sceneFile.MainModelFileName;
						geoPath = sceneFile.GeometryFileName;

						// A relative path is looked up under the Models folder beside the
						// executable. For example, "hero.mdl" becomes StartupPath\Models\hero.mdl.
						// Both the model file and the geometry file must exist.
						if (!Path.IsPathRooted(modelPath))
						{
							modelPath = Path.Combine(Application.StartupPath, "Models\\" + modelPath);
						}

						if (!File.Exists(modelPath))
							ret = false;

						if (!Path.IsPathRooted(geoPath))
						{
							geoPath = Path.Combine(Application.StartupPath, "Models\\" + geoPath);
						}

						if (!File.Exists(geoPath))
							ret = false;
					}
					catch
					{
						// Any exception from loading the file or building the paths, such as a
						// null file name reaching Path.IsPathRooted, counts as a failed check
						// rather than escaping.
						ret = false;
					}
					break;
				}
				else
				{
					// This throw sits outside the try. CheckDependencies does not catch it, so an
					// unknown extension on any scene entry aborts the whole check.
					throw new ApplicationException(String.Format("Unsupported character file extension '{0}'", ext));
				}
			}

			return ret;
		}

		/// <summary>
		/// Checks if all dependencies of the object file exist
		/// </summary>
		/// <param name="filePath">File path of the object file</param>
		/// <returns>True if all good, false otherwise</returns>
		static bool CheckObject(string filePath)
		{
			bool ret = true;
			string ext = null;

			while (true)
			{
				if (!File.Exists(filePath))
				{
					return false;
				}
				ext = Path.GetExtension(filePath);
				if (ext == ".compiledobject")
				{
					break;
				}
				else if (ext == ".object")
				{
					try
					{
						ObjectFile sceneFile = ObjectFile.Load(filePath);
						String modelPath = null;
						String geoPath = null;

						modelPath = sceneFile.MainModelFileName;
						geoPath = sceneFile.GeometryFileName;

						if (!Path.IsPathRooted(modelPath))
						{
							modelPath = Path.Combine(Application.StartupPath, "Models\\" + modelPath);
						}

						if (!File.Exists(modelPath))
						{
							ret = false;
						}

						// Unlike characters and environments, an object's geometry file may be
						// absent: a null or empty name skips that check, and only the model file
						// is required.
						if (!String.IsNullOrEmpty(geoPath))
						{
							if (!Path.IsPathRooted(geoPath))
							{
								geoPath = Path.Combine(Application.StartupPath, "Models\\" + geoPath);
							}

							if (!File.Exists(geoPath))
								ret = false;
						}
					}
					catch
					{
						ret = false;
					}
					break;
				}
				else
				{
					throw new ApplicationException(String.Format("Unsupported object file extension '{0}'", ext));
				}
			}

			return ret;
		}

		/// <summary>
		/// Checks if all dependencies of the environment file exist
		/// </summary>
		/// <param name="filePath">File path of the environment file</param>
		/// <returns>True if all good, false otherwise</returns>
		static bool CheckEnvironment(string filePath)
		{
			bool ret = true;
			string ext = null;

			while (true)
			{
				if (!File.Exists(filePath))
				{
					return false;
				}
				ext = Path.GetExtension(filePath);

				// Same checks as CheckCharacter, with the source format tested before the compiled
				// one.
				if (ext == ".environment")
				{
					try
					{
						EnvironmentFile sceneFile = EnvironmentFile.Load(filePath);
						String modelPath = null;
						String geoPath = null;

						modelPath = sceneFile.MainModelFileName;
						geoPath = sceneFile.GeometryFileName;

						if (!Path.IsPathRooted(modelPath))
						{
							modelPath = Path.Combine(Application.StartupPath, "Models\\" + modelPath);
						}

						if (!File.Exists(modelPath))
							ret = false;

						if (!Path.IsPathRooted(geoPath))
						{
							geoPath = Path.Combine(Application.StartupPath, "Models\\" + geoPath);
						}

						if (!File.Exists(geoPath))
							ret = false;
					}
					catch
					{
						ret = false;
					}
					break;
				}
				else if (ext == ".compiledenvironment")
				{
					break;
				}
				else
				{
					throw new ApplicationException(String.Format("Unsupported environment file extension '{0}'", ext));
				}
			}

			return ret;
		}

		/// <summary>
		/// Checks the dependencies of the scene file
		/// </summary>
		/// <param name="sceneFile">Scene file object which loaded from disk</param>
		/// <returns>True if all dependency check is passed, false otherwise</returns>
		public static bool CheckDependencies(SceneFile sceneFile, out List<BrokenSceneDependency> brokenDependencies)
		{
			// checkedPaths only guards against duplicate reports; every entry is still checked
			// even if its path was already seen.
			brokenDependencies = new List<BrokenSceneDependency>();
			List<string> checkedPaths = new List<string>();
			string tempPath = null;
			bool characterPass = false;
			string compiledPath = null;
			bool environmentPass = false;

			//Check player character
			tempPath = sceneFile.PlayerCharacterData.CharacterFilePath;

			// Path.Combine already returns its second argument when that argument is rooted, so
			// the other categories, which combine without this test, resolve paths the same way.
			if (!Path.IsPathRooted(tempPath))
				tempPath = Path.Combine(Application.StartupPath, tempPath);

			if (!CheckCharacter(tempPath))
			{
				// Recovery is tried only for entries marked compiled with a GUID; a source-format
				// entry with a missing file is always reported.
				if (sceneFile.PlayerCharacterData.IsCompiled && sceneFile.PlayerCharacterData.AssetGuid != Guid.Empty)
				{
					//Attempt to update the character file path if the asset doesn't exist.
					compiledPath = AssetManager.Instance.GetCompiledAssetFilePath(sceneFile.PlayerCharacterData.AssetGuid);

					if (!String.IsNullOrEmpty(compiledPath))
					{
						// The compiled path is not checked again after the rewrite. IsDirty tells
						// the caller the scene object changed and may need saving.
						sceneFile.PlayerCharacterData.CharacterFilePath = StringHelper.RemoveICaseSubStringFromStart(compiledPath, String.Format("{0}{1}", Application.StartupPath, Path.DirectorySeparatorChar));
						sceneFile.IsDirty = true;
						characterPass = true;
					}
				}

				// characterPass stays false when no GUID was available or AssetManager returned
				// nothing. In that case the original resolved path, not the compiled one, goes
				// into the report.
				if (!characterPass && !checkedPaths.Contains(tempPath))
				{
					checkedPaths.Add(tempPath);

					BrokenSceneDependency bsd = new BrokenSceneDependency(tempPath);
					bsd.Data = sceneFile.PlayerCharacterData;
					brokenDependencies.Add(bsd);
				}
			}

			//Check environment
			tempPath = Path.Combine(Application.StartupPath, sceneFile.EnvironmentData.EnvironmentFilePath);
			// Same recovery and reporting rules as for the player character. The environment path
			// is resolved without the rooted test, with the effect described above.
			if (!CheckEnvironment(tempPath))
			{
				if (sceneFile.EnvironmentData.IsCompiled && sceneFile.EnvironmentData.AssetGuid != Guid.Empty)
				{
					compiledPath = AssetManager.Instance.GetCompiledAssetFilePath(sceneFile.EnvironmentData.AssetGuid);

					if (!String.IsNullOrEmpty(compiledPath))
					{
						sceneFile.EnvironmentData.EnvironmentFilePath = StringHelper.RemoveICaseSubStringFromStart(compiledPath, String.Format("{0}{1}", Application.StartupPath, Path.DirectorySeparatorChar));
						sceneFile.IsDirty = true;
						environmentPass = true;
					}
				}

				if (!environmentPass)
				{
					if (!checkedPaths.Contains(tempPath))
					{
						checkedPaths.Add(tempPath);
						BrokenSceneDependency bsd = new BrokenSceneDependency(tempPath);
						bsd.Data = sceneFile.EnvironmentData;
						brokenDependencies.Add(bsd);
					}
				}
			}

			//Check NPCs
			foreach (KeyValuePair<string, NPCData> kvp in sceneFile.NPCData)
			{
				// Here a successful recovery uses continue, where the player and environment
				// checks use a flag, so no broken entry is added for that NPC.
				tempPath = Path.Combine(Application.StartupPath, kvp.Value.CharacterFilePath);
				if (!CheckCharacter(tempPath))
				{
					string npcPath = null;
					if (kvp.Value.IsCompiled && kvp.Value.AssetGuid != Guid.Empty)
					{
						//Attempt to update the character file path if the asset doesn't exist.
						npcPath = AssetManager.Instance.GetCompiledAssetFilePath(kvp.Value.AssetGuid);

						if (!String.IsNullOrEmpty(npcPath))
						{
							kvp.Value.CharacterFilePath = StringHelper.RemoveICaseSubStringFromStart(npcPath, String.Format("{0}{1}", Application.StartupPath, Path.DirectorySeparatorChar));
							sceneFile.IsDirty = true;
							continue;
						}
					}

					if (!checkedPaths.Contains(tempPath))
					{
						checkedPaths.Add(tempPath);
						BrokenSceneDependency bsd = new BrokenSceneDependency(tempPath);
						bsd.Data = kvp.Value;
						brokenDependencies.Add(bsd);
					}
				}
			}

			//Check objects
			foreach (KeyValuePair<string, ObjectData> kvp in sceneFile.ObjectData)
			{
				// Objects use CheckObject, so a missing geometry name is tolerated, but otherwise
				// follow the NPC rules.
				tempPath = Path.Combine(Application.StartupPath, kvp.Value.ObjectFilePath);

				if (!CheckObject(tempPath))
				{
					string compiledObjectPath = null;

					if (kvp.Value.IsCompiled && kvp.Value.AssetGuid != Guid.Empty)
					{
						//Attempt to update the object file path if the asset doesn't exist.
						compiledObjectPath = AssetManager.Instance.GetCompiledAssetFilePath(kvp.Value.AssetGuid);

						if (!String.IsNullOrEmpty(compiledObjectPath))
						{
							kvp.Value.ObjectFilePath = StringHelper.RemoveICaseSubStringFromStart(compiledObjectPath, String.Format("{0}{1}", Application.StartupPath, Path.DirectorySeparatorChar));
							sceneFile.IsDirty = true;
							continue;
						}
					}

					if (!checkedPaths.Contains(tempPath))
					{
						checkedPaths.Add(tempPath);
						BrokenSceneDependency bsd = new BrokenSceneDependency(tempPath);
						bsd.Data = kvp.Value;
						brokenDependencies.Add(bsd);
					}
				}
			}

			foreach (KeyValuePair<string, BillboardData> kvp in sceneFile.BillboardData)
			{
				tempPath = Path.Combine(Application.StartupPath, kvp.Value.BillboardFilePath);

				// Billboards are only tested for existence; no billboard file is loaded or
				// inspected.
				if (File.Exists(tempPath))
					continue;

				// Recovery for billboards does not require IsCompiled; a non-empty GUID is enough.
				if (kvp.Value.AssetGuid != Guid.Empty)
				{
					//Attempt to update the billboard file path if the asset doesn't exist.
					string compiledBillboardPath = AssetManager.Instance.GetCompiledAssetFilePath(kvp.Value.AssetGuid);

					if (!String.IsNullOrEmpty(compiledBillboardPath))
					{
						kvp.Value.BillboardFilePath = StringHelper.RemoveICaseSubStringFromStart(compiledBillboardPath, String.Format("{0}{1}", Application.StartupPath, Path.DirectorySeparatorChar));
						sceneFile.IsDirty = true;
						continue;
					}
				}

				if (checkedPaths.Contains(tempPath))
					continue;

				checkedPaths.Add(tempPath);

				BrokenSceneDependency bsd = new BrokenSceneDependency(tempPath);
				bsd.Data = kvp.Value;
				brokenDependencies.Add(bsd);
			}

			//Check for logic node dependencies
			IEnumerable<LogicNodeSaveData> t = LogicNodeHelper.GetNodeSaveDataOfTypeRecursive(sceneFile, typeof(ChangeEntityModelNode));
			// Nodes of this type are collected recursively from the scene's logic. Only properties
			// named "Model" are looked at, and each one is assumed to be a ModelProperty for the
			// cast.
			foreach (LogicNodeSaveData node in t)
			{
				foreach (NodeProperty prop in node.Properties)
				{
					if (prop.Name == "Model")
					{
						ModelProperty model = (ModelProperty)prop;

						// A model left at {None} has no file to check.
						if (model.AssetFilePath == "")
							continue;

						tempPath = Path.Combine(Application.StartupPath, model.AssetFilePath);

						// Character models go through CheckCharacter and skip the object branch
						// via the trailing continue. Model types other than Character and Object
						// are not checked at all.
						if (model.TypeModel == ModelProperty.ModelType.Character)
						{
							//if the compiled character dependency is broken
							if (!CheckCharacter(tempPath))
							{
								if (model.AssetGuid != Guid.Empty)
								{
									compiledPath = AssetManager.Instance.GetCompiledAssetFilePath(model.AssetGuid);

									if (!String.IsNullOrEmpty(compiledPath))
									{
										string relativeCompiledFilePath = StringHelper.RemoveICaseSubStringFromStart(compiledPath, String.Format("{0}{1}", Application.StartupPath, Path.DirectorySeparatorChar));
										// UpdateAsset keeps the model's name and GUID and replaces
										// only its file path.
										model.UpdateAsset(model.AssetName, relativeCompiledFilePath, model.AssetGuid);
										sceneFile.IsDirty = true;
										continue;
									}
								}

								if (checkedPaths.Contains(tempPath))
									continue;

								checkedPaths.Add(tempPath);

								BrokenSceneDependency bsd = new BrokenSceneDependency(tempPath);
								bsd.Data = model;
								brokenDependencies.Add(bsd);
							}

							continue;
						}

						if (model.TypeModel != ModelProperty.ModelType.Object)
							continue;

						if (!CheckObject(tempPath))
						{
							//if the compiled object dependency is broken
							if (checkedPaths.Contains(tempPath))
								continue;

							if (model.AssetGuid != Guid.Empty)
							{
								compiledPath = AssetManager.Instance.GetCompiledAssetFilePath(model.AssetGuid);
								if (!String.IsNullOrEmpty(compiledPath))
								{
									string relativeCompiledFilePath = StringHelper.RemoveICaseSubStringFromStart(compiledPath, String.Format("{0}{1}", Application.StartupPath, Path.DirectorySeparatorChar));
									model.UpdateAsset(model.AssetName, relativeCompiledFilePath, model.AssetGuid);
									sceneFile.IsDirty = true;
									continue;
								}
							}

							checkedPaths.Add(tempPath);
							BrokenSceneDependency bsd = new BrokenSceneDependency(tempPath);
							bsd.Data = model;
							brokenDependencies.Add(bsd);
						}
					}
				}
			}

			// The result is true only when nothing was reported. Recovered entries don't count as
			// broken, but they leave sceneFile.IsDirty set.
			return brokenDependencies.Count == 0;
		}
	}
}
