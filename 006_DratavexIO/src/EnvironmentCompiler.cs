/*
 * Checks the inputs for an environment and bundles them into a CompiledEnvironmentFile saved to a
 * target path. The inputs are a name, model files each with a .mtrl material file, a geometry
 * file, a description and a thumbnail. Each stage returns a bool and writes its problems to the
 * IReport, and Compile chains the stages with && so a later stage runs only when all earlier ones
 * succeeded. Texture dependencies are found by parsing each model's material script and mapping
 * every TextureMap entry to a .dds file beside the model. A closing info or error entry summarises
 * the outcome.
 */
using System;
using System.Collections.Generic;
using Dratavex.Error;
using System.IO;

namespace Dratavex.IO
{
	public class EnvironmentCompiler
	{
		/// <summary>
		/// Validates the thumbnail path and reads the whole file into memory, then passes the bytes
		/// to the other overload. A missing or empty thumbnail path stops here after one reported
		/// error.
		/// </summary>
		public static bool Compile(Guid guid, IReport errorReport, string targetPathName, string name, List<string> modelFilePathNames, string geometryPathName, string description, string thumbnailPathName)
		{
			bool success = true;

			success = success && ValidateThumbnail(errorReport, thumbnailPathName);
			if (success)
			{
				byte[] thumbnailData = File.ReadAllBytes(thumbnailPathName);

				success = success && Compile(guid, errorReport, targetPathName, name,
											modelFilePathNames, geometryPathName, description, thumbnailData);
			}

			return success;
		}

		/// <summary>
		/// The stages run in order: validate inputs, collect texture paths, check those textures
		/// exist, build the compiled file, then save it. Short-circuiting means a failed stage
		/// skips every later one, but one of the two summary messages below is always added.
		/// </summary>
		public static bool Compile(Guid guid, IReport errorReport, string targetPathName, string name, List<string> modelFilePathNames, string geometryPathName, string description, byte[] thumbnailData)
		{
			bool success = true;

			// Find texture data dependencies on the model files

			// Check the assets exist at the specified paths: models, geometry, thumbnail

			// Bake the inputs into an asset and save to the target path

			success = success && ValidateIncomingData(errorReport, name, modelFilePathNames, geometryPathName, description);

			List<string> texturePathNames = new List<string>();
			success = success && GetTextureDependencies(errorReport, modelFilePathNames, texturePathNames);

			success = success && ValidateTextureDependencies(errorReport, texturePathNames);

			CompiledEnvironmentFile compiledEnvironmentFile = null;
			success = success && BuildTargetFile(guid, errorReport, name, modelFilePathNames, texturePathNames,
												geometryPathName, description, thumbnailData,
												out compiledEnvironmentFile);

			// Reached only when BuildTargetFile succeeded, so compiledEnvironmentFile is not null
			// here.
			success = success && compiledEnvironmentFile.Save(errorReport, targetPathName);

			if (success)
			{
				string message = string.Format("The environment was successfully compiled to {0}.", targetPathName);
				errorReport.AddInfo("Environment compiled successfully", message);
			}
			else
			{
				string message = string.Format("The environment compilation to {0} failed due to the preceeding error(s)", targetPathName);
				errorReport.AddError("Environment compilation failed", message);
			}

			return success;
		}

		private static bool ValidateIncomingData(IReport errorReport, string name, List<string> modelFilePathNames, string geometryPathName, string description, string thumbnailPathName)
		{
			bool success = true;

			// success is placed after && so both validations run even when the first fails,
			// letting every problem be reported in one pass.
			success = ValidateIncomingData(errorReport, name, modelFilePathNames, geometryPathName, description) && success;
			success = ValidateThumbnail(errorReport, thumbnailPathName) && success;

			return success;
		}

		private static bool ValidateIncomingData(IReport errorReport, string name, List<string> modelFilePathNames, string geometryPathName, string description)
		{
			bool success = true;

			// name must not be null. An empty name is reported, and checking carries on so that
			// later problems are also listed.
			if (name.Length == 0)
			{
				errorReport.AddError("No name specified", "A valid name must be specified to compile an environment.");
				success = false;
			}

			if (modelFilePathNames.Count < 1)
			{
				errorReport.AddError("No model file specified", "At least one model file must be specified to compile an environment.");
				success = false;
			}

			foreach (string modelFilePathName in modelFilePathNames)
			{
				if (!File.Exists(modelFilePathName))
				{
					string message = string.Format("The model file {0} could not be found.  This file is required to compile the environment", modelFilePathName);
					errorReport.AddError("Missing model file", message);
					success = false;
				}

				// Each model needs a material file with the same path and a .mtrl extension; for
				// example, assets/room.mdl needs assets/room.mtrl.
				// GetTextureDependenciesFromModelFile parses this file later.
				string materialFilePathName = Path.ChangeExtension(modelFilePathName, "mtrl");
				if (!File.Exists(materialFilePathName))
				{
					string message = string.Format("The material file {0} could not be found.  This file is required to compile the environment", materialFilePathName);
					errorReport.AddError("Missing material file", message);
					success = false;
				}
			}

			// An empty path is reported as unspecified. Any other path, including null, goes to
			// File.Exists, which returns false for null, so a null path is reported as missing.
			if (geometryPathName == "")
			{
				errorReport.AddError("No geometry file specified", "A geometry file must be specified to compile an environment.");
				success = false;
			}
			else if (!File.Exists(geometryPathName))
			{
				string message = string.Format("The geometry file {0} could not be found.  This file is required to compile the environment", geometryPathName);
				errorReport.AddError("Missing geometry file", message);
				success = false;
			}

			return success;
		}

		private static bool ValidateThumbnail(IReport errorReport, string thumbnailPathName)
		{
			bool success = true;

			if (thumbnailPathName == "")
			{
				errorReport.AddError("No thumbnail file specified", "A thumbnail file must be specified to compile an environment.");
				success = false;
			}
			else if (!File.Exists(thumbnailPathName))
			{
				string message = string.Format("The thumbnail file {0} could not be found.  This file is required to compile the environment", thumbnailPathName);
				errorReport.AddError("Missing thumbnail file", message);
				success = false;
			}

			return success;
		}

		private static bool GetTextureDependencies(IReport errorReport, List<string> modelFilePathNames, List<string> texturePathNames)
		{
			bool success = true;

			foreach (string modelFilePathName in modelFilePathNames)
			{
				try
				{
					// Any exception while handling one model's material file is caught and
					// reported. The loop then moves on, so failures in other models are reported
					// as well.
					GetTextureDependenciesFromModelFile(modelFilePathName, texturePathNames);
				}
				catch
				{
					string message = string.Format("Unable to parse material file alongside model at {0}", modelFilePathName);
					errorReport.AddError("Error getting texture dependencies", message);
					success = false;
				}
			}

			return success;
		}

		private static void GetTextureDependenciesFromModelFile(string modelPathName, List<String> texturePathNames)
		{
			// Duplicates are removed only within one model's material file, so a texture named by
			// two models is added twice to texturePathNames.
			List<string> textureFileNames = new List<string>();

			string materialPathName = Path.ChangeExtension(modelPathName, "mtrl");
			Dratavex.Utils.ScriptNode scriptNode = Dratavex.Utils.ScriptParser.ParseScript(materialPathName);
			GetTextureFileNamesFromScriptNode(scriptNode, textureFileNames);

			foreach (string textureFileName in textureFileNames)
			{
				// Texture names carry no directory or extension: a TextureMap value "wall" for
				// model assets/room.mdl becomes assets/wall.dds.
				string texturePathName = Path.Combine(Path.GetDirectoryName(modelPathName), textureFileName + ".dds");
				texturePathNames.Add(texturePathName);
			}
		}

		private static void GetTextureFileNamesFromScriptNode(Dratavex.Utils.ScriptNode scriptNode, List<string> textureFileNames)
		{
			// Matches a node with exactly two tokens, the keyword TextureMap followed by a string,
			// and takes the string as the texture name.
			if ((scriptNode.Tokens.Count == 2) &&
				(scriptNode.Tokens[0].Type == Dratavex.Utils.Token.TokenType.KEYWORD) &&
				(scriptNode.Tokens[0].Value == "TextureMap") &&
				(scriptNode.Tokens[1].Type == Dratavex.Utils.Token.TokenType.STRING))
			{
				string textureName = scriptNode.Tokens[1].Value;

				if (!textureFileNames.Contains(textureName))
				{
					textureFileNames.Add(scriptNode.Tokens[1].Value);
				}
			}

			// Walks the whole tree, visiting a node's children before its next sibling.
			if (scriptNode.Child != null)
			{
				GetTextureFileNamesFromScriptNode(scriptNode.Child, textureFileNames);
			}

			if (scriptNode.Next != null)
			{
				GetTextureFileNamesFromScriptNode(scriptNode.Next, textureFileNames);
			}
		}

		private static bool ValidateTextureDependencies(IReport errorReport, List<string> texturePathNames)
		{
			bool success = true;


			// Every path is checked, so all missing textures are reported, not only the first.
			foreach (string texturePathName in texturePathNames)
			{
				if (!File.Exists(texturePathName))
				{
					string message = string.Format("The texture file {0} could not be found.  This file is required to compile the environment", texturePathName);
					errorReport.AddError("Missing texture file", message);
					success = false;
				}
			}

			return success;
		}

		private static bool BuildTargetFile(Guid guid, IReport errorReport, string name, List<string> modelFilePathNames, List<string> texturePathNames, string geometryPathName, string description, byte[] thumbnailData, out CompiledEnvironmentFile compiledFile)
		{
			bool success = true;

			// Any exception from the CompiledEnvironmentFile constructor is caught and turned into
			// one generic reported error, with compiledFile set to null. The exception's details
			// are not kept.
			try
			{
				compiledFile = new CompiledEnvironmentFile(guid, name, modelFilePathNames, texturePathNames, geometryPathName, description, thumbnailData);
			}
			catch
			{
				compiledFile = null;
				errorReport.AddError("Unhandled exception during compilation", "An unhandled error occured during the compilation of this environment file.  Please contact Dratavex Learning for further assistance.");
				success = false;
			}

			return success;
		}
	}
}
