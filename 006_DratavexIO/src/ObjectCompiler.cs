/*
 * Compiles an object's model, material textures, optional geometry, thumbnails and animations into
 * a CompiledObjectFile and saves it to a target path, reporting each problem through an IReport
 * instead of stopping at the first one. The public Compile overloads differ only in where the
 * object's GUID comes from (an already loaded file, or Guid.Empty for a new object) and in whether
 * the thumbnail arrives as bytes or as a path to read. Each of them ends in the Guid overload,
 * which runs the stages in order: input validation, texture discovery from the .mtrl file beside
 * the model, texture existence checks, construction, then save. All members are static and share
 * no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Dratavex.Error;
using Dratavex.Maths;
using Dratavex.Utils;

namespace Dratavex.IO
{
	public class ObjectCompiler
	{
        /// <summary>
        /// Reuses the GUID of an already loaded compiled file. If that file's ObjectGuid is
        /// Guid.Empty, BuildTargetFile treats the call exactly like compiling a new object.
        /// </summary>
        public static bool Compile(IReport errorReport, CompiledObjectFile loaded, string targetPathName, string name, string modelFilePathName, string geometryPathName, string description, byte[] thumbnailData,
                                    string interactionThumbnailPathName, string videoMaterial, Dictionary<string, string> vertexAnimations)
        {
            bool result = true;

            if (!Compile(errorReport, loaded.ObjectGuid, targetPathName, name, modelFilePathName, geometryPathName, description, thumbnailData, interactionThumbnailPathName, videoMaterial, vertexAnimations))
                result = false;

            return result;
        }

        /// <summary>
        /// Path variant of the loaded-file overload. When the thumbnail check fails, the inner
        /// Compile never runs, so the report gets only the thumbnail error and no final "Object
        /// compilation failed" summary.
        /// </summary>
        public static bool Compile(IReport errorReport, CompiledObjectFile loaded, string targetPathName, string name, string modelFilePathName, string geometryPathName, string description, string thumbnailPathName,
                                    string interactionThumbnailPathName, string videoMaterial, Dictionary<string, string> vertexAnimations)
        {
            bool result = true;

            // The thumbnail path is checked before it is read, so an empty or missing path is
            // reported rather than passed to File.ReadAllBytes.
            if (!ValidateThumbnail(errorReport, thumbnailPathName))
                result = false;
            else if (!Compile(errorReport, loaded.ObjectGuid, targetPathName, name, modelFilePathName, geometryPathName, description, File.ReadAllBytes(thumbnailPathName), interactionThumbnailPathName, videoMaterial, vertexAnimations))
                result = false;

            return result;
        }

		/// <summary>
		/// Passes Guid.Empty, which makes BuildTargetFile use the CompiledObjectFile constructor
		/// that takes no GUID.
		/// </summary>
		public static bool Compile(IReport errorReport, string targetPathName, string name, string modelFilePathName, string geometryPathName, string description, byte[] thumbnailData,
                                    string interactionThumbnailPathName, string videoMaterial, Dictionary<string, string> vertexAnimations)
		{
			bool result = true;

            if (!Compile(errorReport, Guid.Empty, targetPathName, name, modelFilePathName, geometryPathName, description, thumbnailData, interactionThumbnailPathName, videoMaterial, vertexAnimations))
				result = false;

			return result;
		}

        /// <summary>
        /// As the overload above, a failed thumbnail check returns false before the pipeline runs,
        /// so no summary message is added.
        /// </summary>
        public static bool Compile(IReport errorReport, string targetPathName, string name, string modelFilePathName, string geometryPathName, string description, string thumbnailPathName,
                                    string interactionThumbnailPathName, string videoMaterial, Dictionary<string, string> vertexAnimations)
        {
            bool result = true;

            if (!ValidateThumbnail(errorReport, thumbnailPathName))
                result = false;
            else if (!Compile(errorReport, Guid.Empty, targetPathName, name, modelFilePathName, geometryPathName, description, File.ReadAllBytes(thumbnailPathName), interactionThumbnailPathName, videoMaterial, vertexAnimations))
                result = false;

            return result;
        }

        /// <summary>
        /// The &amp;&amp; chain skips every later stage once one returns false. For example, a
        /// missing model file stops texture parsing, the build and the save. Each stage that does
        /// run reports all of its own problems.
        /// </summary>
        public static bool Compile(IReport errorReport, Guid guid, string targetPathName, string name, string modelFilePathName, string geometryPathName, string description, byte[] thumbnailData,
                                    string interactionThumbnailPathName, string videoMaterial, Dictionary<string, string> vertexAnimations)
        {
            bool result = true;

            result = result && ValidateIncomingData(errorReport, name, modelFilePathName, geometryPathName, description, interactionThumbnailPathName);
            // Filled by GetTextureDependencies, then read by both ValidateTextureDependencies and
            // BuildTargetFile, so all three stages see the same resolved paths.
            List<string> texturePathNames = new List<string>();

            result = result && GetTextureDependencies(errorReport, modelFilePathName, texturePathNames);
            result = result && ValidateTextureDependencies(errorReport, texturePathNames);

            // Stays null unless BuildTargetFile succeeds. The && on the Save line ensures Save is
            // reached only when the build returned true and assigned a file.
            CompiledObjectFile compiledObjectFile = null;
            result = result && BuildTargetFile(errorReport, guid, name, modelFilePathName, texturePathNames, geometryPathName, description, thumbnailData, interactionThumbnailPathName, videoMaterial, vertexAnimations, out compiledObjectFile);

            result = result && compiledObjectFile.Save(errorReport, targetPathName);

            // Exactly one summary message is added per call of this overload, after any stage
            // errors.
            if (result)
            {
                string info = string.Format("The object was successfully compiled to {0}.", targetPathName);
                errorReport.AddInfo("Object compiled successfully", info);
            }
            else
            {
                string error = string.Format("The object compilation to {0} failed due to the preceeding error(s)", targetPathName);
                errorReport.AddError("Object compilation failed", error);
            }

            return result;
        }
        
        /// <summary>
        /// A null path is not equal to "", so it falls to File.Exists, which returns false for
        /// null, and is reported as a missing thumbnail.
        /// </summary>
        private static bool ValidateThumbnail(IReport errorReport, string thumbnailPathName)
        {
            bool result = true;

            // Only an empty string is treated as unspecified here. A path that is given must also
            // exist.
            if (thumbnailPathName == "")
            {
                errorReport.AddError("No thumbnail file specified", "A thumbnail file must be specified to compile an object.");
                result = false;
            }
            else if (!File.Exists(thumbnailPathName))
            {
                errorReport.AddError("Missing thumbnail file", string.Format("The thumbnail file {0} could not be found. This file is required to compile the object.", thumbnailPathName));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Runs both checks without short-circuiting, so errors for the thumbnail and for the other
        /// inputs all reach the report in one pass.
        /// </summary>
        private static bool ValidateIncomingData(IReport errorReport, string name, string modelFilePathName, string geometryPathName, string description, string thumbnailPathName, string interactionThumbnailPathName)
		{
			bool result = true;

            if (!ValidateThumbnail(errorReport, thumbnailPathName))
                result = false;

            if (!ValidateIncomingData(errorReport, name, modelFilePathName, geometryPathName, description, interactionThumbnailPathName))
                result = false;

			return result;
		}
        /// <summary>
        /// Every check runs even after an earlier one fails, so a single call lists all missing
        /// inputs.
        /// </summary>
        private static bool ValidateIncomingData(IReport errorReport, string name, string modelFilePathName, string geometryPathName, string description, string interactionThumbnailPathName)
		{
			bool result = true;

			if (name == "" || name.Length == 0)
			{
                errorReport.AddError("No name specified", "A valid name must be specified to compile an object.");
				result = false;
			}

			if (!File.Exists(modelFilePathName))
			{
                string error = string.Format("The model file {0} could not be found.  This file is required to compile the object", modelFilePathName);
				errorReport.AddError("Missing model file", error);
				result = false;
			}

			// The material file must sit beside the model with the same base name. For example,
			// C:\m\chair.mesh gives C:\m\chair.mtrl.
			string materialFilePathName = Path.ChangeExtension(modelFilePathName, "mtrl");
			if (!File.Exists(materialFilePathName))
			{
				string error = String.Format("The material file {0} could not be found.  This file is required to compile the object", materialFilePathName);
				errorReport.AddError("Missing material file", error);
				result = false;
			}

			// Geometry is optional. An empty path skips the check, but a path that is given must
			// exist.
			if (geometryPathName != "")
			{
                if (!File.Exists(geometryPathName))
                {
                    string error = string.Format("The geometry file {0} could not be found.  This file is required to compile the object", geometryPathName);
                    errorReport.AddError("Missing geometry file", error);
                    result = false;
                }
			}

            // Unlike geometry, the interaction thumbnail is required, so it is checked the same
            // two ways as the main thumbnail.
            if (interactionThumbnailPathName == "")
            {
                errorReport.AddError("No interaction thumbnail file specified", "A interaction thumbnail file must be specified to compile an object.");
                result = false;
            }
            else if (!File.Exists(interactionThumbnailPathName))
            {
                errorReport.AddError("Missing interaction thumbnail file", string.Format("The interaction thumbnail file {0} could not be found. This file is required to compile the object.", interactionThumbnailPathName));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Any exception from parsing the material script or building paths becomes one report
        /// error and a false result. texturePathNames may already hold some entries by then, but
        /// Compile skips the stages that would use them.
        /// </summary>
        private static bool GetTextureDependencies(IReport errorReport, string modelFilePathName, List<string> texturePathNames)
        {
            bool result = true;

            try
            {
                GetTextureDependenciesFromModelFile(modelFilePathName, texturePathNames);
            }
            catch
            {
                string error = string.Format("Unable to parse material file alongside model at {0}", modelFilePathName);
                errorReport.AddError("Error getting texture dependencies", error);
                result = false;
            }

            return result;
        }

		/// <summary>
		/// Texture names come from the material script without an extension. Each one is placed in
		/// the model's directory with .dds appended: model C:\m\chair.mesh and texture wood give
		/// C:\m\wood.dds.
		/// </summary>
		private static void GetTextureDependenciesFromModelFile(string modelPathName, List<string> texturePathNames)
		{
			List<string> textureFileNames = new List<string>();
			string materialFilePathName = Path.ChangeExtension(modelPathName, "mtrl");
			ScriptNode scriptNode = ScriptParser.ParseScript(materialFilePathName);

			GetTextureFileNamesFromScriptNode(scriptNode, textureFileNames);

			foreach (string textureFileName in textureFileNames)
			{
				string filePathName = Path.Combine(Path.GetDirectoryName(modelPathName), textureFileName + ".dds");
				texturePathNames.Add(filePathName);
			}
		}

		/// <summary>
		/// Walks the script tree depth-first, visiting a node's Child before its Next sibling. A
		/// node counts only when it has exactly two tokens, the keyword TextureMap followed by a
		/// string. Siblings are also reached by recursion, so a long sibling chain deepens the call
		/// stack.
		/// </summary>
		private static void GetTextureFileNamesFromScriptNode(ScriptNode scriptNode, List<string> textureFileNames)
		{
			if (scriptNode.Tokens.Count == 2 && scriptNode.Tokens[0].Type == Token.TokenType.KEYWORD && scriptNode.Tokens[0].Value == "TextureMap" && scriptNode.Tokens[1].Type == Token.TokenType.STRING)
			{
				string textureName = scriptNode.Tokens[1].Value;

				// Skips repeats, so each texture appears once, in order of its first appearance in
				// the script.
				if (!textureFileNames.Contains(textureName))
					textureFileNames.Add(scriptNode.Tokens[1].Value);
			}

			if (scriptNode.Child != null)
				GetTextureFileNamesFromScriptNode(scriptNode.Child, textureFileNames);

			if (scriptNode.Next != null)
				GetTextureFileNamesFromScriptNode(scriptNode.Next, textureFileNames);
		}

		/// <summary>
		/// Checks every path rather than stopping at the first missing one, so each missing texture
		/// gets its own report entry.
		/// </summary>
		private static bool ValidateTextureDependencies(IReport errorReport, List<string> texturePathNames)
		{
			bool result = true;

			foreach (string texturePathName in texturePathNames)
			{
				if (!File.Exists(texturePathName))
				{
					string error = string.Format("The texture file {0} could not be found.  This file is required to compile the environment", texturePathName);
					errorReport.AddError("Missing texture file", error);

					result = false;
				}
			}

			return result;
		}

        /// <summary>
        /// The GUID picks the constructor: Guid.Empty uses the one without a GUID, and any other
        /// value is passed through. Exceptions thrown while constructing become a report error,
        /// with the exception text appended to the message.
        /// </summary>
        private static bool BuildTargetFile(IReport errorReport, Guid guid, string name, string modelFilePathName, List<string> texturePathNames, string geometryPathName, string description, byte[] thumbnailData, 
                                            string interactionThumbnailPathName, string videoMaterial, Dictionary<string, string> vertexAnimations, out CompiledObjectFile compiledFile)
        {
            bool result = true;

            try
            {
                if (guid == Guid.Empty)
                    compiledFile = new CompiledObjectFile(name, modelFilePathName, texturePathNames, geometryPathName, description, thumbnailData, interactionThumbnailPathName, videoMaterial, vertexAnimations);
                else
                    compiledFile = new CompiledObjectFile(guid, name, modelFilePathName, texturePathNames, geometryPathName, description, thumbnailData, interactionThumbnailPathName, videoMaterial, vertexAnimations);
            }
            catch (Exception exception)
            {
                // The out parameter must be assigned on every path, so it is set to null here when
                // construction throws.
                compiledFile = null;
                errorReport.AddError("Unhandled exception during compilation", "An unhandled error occured during the compilation of this object file.  Please contact Dratavex Learning for further assistance." + exception);

                result = false;
            }

            return result;
        }
    }
}
