using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    /// <summary>
    /// A class to compile characters out of raw asset data and save them to a file.
    /// </summary>
    public class CharacterCompiler
    {
        #region Compilation methods

        /// <summary>
        /// Compiles character file using the given character data and saves it to the specified path.
        /// </summary>
        /// <param name="guid">The GUID to associate with the character file.</param>
        /// <param name="errorReport">The error report to save the result to.</param>
        /// <param name="targetPathName">The file name, including the path, of the character file to be compiled.</param>
        /// <returns>True if compilation was successful, false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Compile(Guid guid, Dratavex.Error.IReport errorReport, string targetPathName, string name,
                                   string modelFilePathName, string geometryPathName, string description, string thumbnailPathName,
                                   string interactionThumbnailPathName, Dictionary<CompiledCharacterFile.CharacterAnimation, string> animationPathNames,
                                   float accelerationLower, float accelerationUpper, float decelerationLower, float decelerationUpper,
                                   float angularAccelerationLower, float angularAccelerationUpper, float angularDecelerationLower,
                                   float angularDecelerationUpper, float walkSpeedLower, float walkSpeedUpper,
                                   float runSpeedLower, float runSpeedUpper, float walkBackwardSpeedLower, float walkBackwardSpeedUpper,
                                   float sideStepSpeedLower, float sideStepSpeedUpper, float turnSpeedLower, float turnSpeedUpper, float movementAnimationSpeedLower, float movementAnimationSpeedUpper)
        {
            // Overload that takes a thumbnail path. It checks the path, loads the bytes, and
            // passes them to the byte-array overload, which does the rest of the work.
            bool success = true;

            // Check that the thumbnail file can be found
            success = success && CharacterCompiler.ValidateThumbnail(errorReport, thumbnailPathName);

            // The thumbnail is read from disk only after ValidateThumbnail passes, so a missing or
            // unnamed file is reported as an error instead of File.ReadAllBytes throwing.
            if (success)
                success = success && CharacterCompiler.Compile(guid, errorReport, targetPathName, name, modelFilePathName, geometryPathName, description, File.ReadAllBytes(thumbnailPathName), interactionThumbnailPathName, animationPathNames, accelerationLower, accelerationUpper, decelerationLower, decelerationUpper, angularAccelerationLower, angularAccelerationUpper, angularDecelerationLower, angularDecelerationUpper, walkSpeedLower, walkSpeedUpper, runSpeedLower, runSpeedUpper, walkBackwardSpeedLower, walkBackwardSpeedUpper, sideStepSpeedLower, sideStepSpeedUpper, turnSpeedLower, turnSpeedUpper, movementAnimationSpeedLower, movementAnimationSpeedUpper);

            return success;
        }

        /// <summary>
        /// Compiles character file using the given character data and saves it to the specified path.
        /// </summary>
        /// <param name="guid">The GUID to associate with the character file.</param>
        /// <param name="errorReport">The error report to save the result to.</param>
        /// <param name="targetPathName">The file name, including the path, of the character file to be compiled.</param>
        /// <returns>True if compilation was successful, false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Compile(Guid guid, Dratavex.Error.IReport errorReport, string targetPathName, string name,
                                   string modelFilePathName, string geometryPathName, string description, byte[] thumbnailData,
                                   string interactionThumbnailPathName, Dictionary<CompiledCharacterFile.CharacterAnimation, string> animationPathNames,
                                   float accelerationLower, float accelerationUpper, float decelerationLower, float decelerationUpper,
                                   float angularAccelerationLower, float angularAccelerationUpper, float angularDecelerationLower,
                                   float angularDecelerationUpper, float walkSpeedLower, float walkSpeedUpper,
                                   float runSpeedLower, float runSpeedUpper, float walkBackwardSpeedLower, float walkBackwardSpeedUpper,
                                   float sideStepSpeedLower, float sideStepSpeedUpper, float turnSpeedLower, float turnSpeedUpper, float movementAnimationSpeedLower, float movementAnimationSpeedUpper)
        {
            // Each step is chained with &&, so once one step fails the later steps are skipped.
            // The final report still runs either way, so a failed compile always ends with a
            // summary error after the specific errors.
            bool success = true;

            // First, validate all the incoming data
            success = success && CharacterCompiler.ValidateIncomingData(errorReport, name, modelFilePathName, geometryPathName, description,
                                                                        interactionThumbnailPathName, animationPathNames,
                                                                        accelerationLower, accelerationUpper, decelerationLower, decelerationUpper, angularAccelerationLower, angularAccelerationUpper, angularDecelerationLower, angularDecelerationUpper,
                                                                        walkSpeedLower, walkSpeedUpper, runSpeedLower, runSpeedUpper, walkBackwardSpeedLower,
                                                                        walkBackwardSpeedUpper, sideStepSpeedLower, sideStepSpeedUpper, turnSpeedLower, turnSpeedUpper,
                                                                        movementAnimationSpeedLower, movementAnimationSpeedUpper);

            // Next, get a list of all textures referenced by the model and material file
            List<string> texturePathNames = new List<string>();
            // This is skipped when validation failed, so a missing model or material file does not
            // also produce a parse error for the same cause.
            success = success && CharacterCompiler.GetTextureDependencies(errorReport, modelFilePathName, texturePathNames);

            // Validate that all texture files exist
            success = success && CharacterCompiler.ValidateTextureDependencies(errorReport, texturePathNames);

            // Finally compile the character data
            CompiledCharacterFile compiledFile = null; 
            // compiledFile stays null unless BuildTargetFile succeeds.
            success = success && CharacterCompiler.BuildTargetFile(guid, errorReport, name, modelFilePathName, texturePathNames, geometryPathName, description, thumbnailData,
                                                                   interactionThumbnailPathName, animationPathNames,
                                                                   accelerationLower, accelerationUpper, decelerationLower, decelerationUpper, angularAccelerationLower, angularAccelerationUpper, angularDecelerationLower, angularDecelerationUpper,
                                                                   walkSpeedLower, walkSpeedUpper, runSpeedLower, runSpeedUpper, walkBackwardSpeedLower,
                                                                   walkBackwardSpeedUpper, sideStepSpeedLower, sideStepSpeedUpper, turnSpeedLower, turnSpeedUpper,
                                                                   movementAnimationSpeedLower, movementAnimationSpeedUpper, out compiledFile);

            // Save is reached only when success is still true, and that means BuildTargetFile
            // assigned a non-null compiledFile. Removing the && guard would dereference null after
            // any earlier failure.
            success = success && compiledFile.Save(errorReport, targetPathName);

            if (success)
            {
                string message = string.Format("The character was successfully compiled to {0}.", targetPathName);
                errorReport.AddInfo("Character compiled successfully", message);
            }
            else
            {
                // Report the failure to the user
                string message = string.Format("The character compilation to {0} failed due to the preceeding error(s)", targetPathName);
                // The specific causes were already added to the report by the steps above. This
                // entry only summarises them.
                errorReport.AddError("Character compilation failed", message);
            }

            return success;
        }

        #endregion

        #region Data validation methods

        /// <summary>
        /// Validates the thumbnail
        /// </summary>
        /// <param name="errorReport">The report to save errors to.</param>
        /// <param name="thumbnailPathName">The file path name for the thumbnail.</param>
        /// <returns><c>True</c> if validation passed, <c>false</c> otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ValidateThumbnail(Dratavex.Error.IReport errorReport, string thumbnailPathName)
        {
            // Both checks run so every problem is reported. An empty path fails the first check
            // and also the second, because File.Exists returns false for an empty string. It
            // therefore yields two errors.
            bool success = true;

            if (thumbnailPathName == "")
            {
                errorReport.AddError("No thumbnail file specified", "A thumbnail file must be specified to compile an character.");
                success = false;
            }

            if (!File.Exists(thumbnailPathName))
            {
                errorReport.AddError("Specified thumbnail file not found", "The specified thumbnail file could not be found, please specify a thumbnail to be used for the compiled character.");
                success = false;
            }

            return success;
        }
        
        /// <summary>
        /// Validates all the incoming data to try and detect as many errors as possible, rather than stopping on the first.
        /// </summary>
        /// <param name="errorReport">The report to save errors to.</param>
        /// <param name="name">The name of the character.</param>
        /// <param name="thumbnailPathName">The file path name for the thumbnail.</param>
        /// <param name="animationPathNames">The list of animation names that the character contains.</param>
        /// <returns><c>True</c> if validation passed, <c>false</c> otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ValidateIncomingData(Dratavex.Error.IReport errorReport, string name,
                                                 string modelFilePathName, string geometryPathName, string description, string thumbnailPathName,
                                                 string interactionThumbnailPathName, Dictionary<CompiledCharacterFile.CharacterAnimation, string> animationPathNames, 
                                                 float accelerationLower, float accelerationUpper, float decelerationLower, float decelerationUpper, float angularAccelerationLower, float angularAccelerationUpper, float angularDecelerationLower, float angularDecelerationUpper, float walkSpeedLower, float walkSpeedUpper, float runSpeedLower, float runSpeedUpper, float walkBackwardSpeedLower, float walkBackwardSpeedUpper, float sideStepSpeedLower, float sideStepSpeedUpper, float turnSpeedLower, float turnSpeedUpper, float movementAnimationSpeedLower, float movementAnimationSpeedUpper)
        {
            // The thumbnail check and the detail check are combined with success on the right-hand
            // side, so the detail validation always runs and its errors are reported even when the
            // thumbnail is bad.
            bool success = true;

            // Check that the thumbnail file can be found
            success = success && CharacterCompiler.ValidateThumbnail(errorReport, thumbnailPathName);

            // Now validate the actual interaction details
            success = CharacterCompiler.ValidateIncomingData(errorReport, name, modelFilePathName, geometryPathName, description,
                                                             interactionThumbnailPathName, animationPathNames,
                                                             accelerationLower, accelerationUpper, decelerationLower, decelerationUpper, angularAccelerationLower, angularAccelerationUpper, angularDecelerationLower, angularDecelerationUpper,
                                                             walkSpeedLower, walkSpeedUpper, runSpeedLower, runSpeedUpper, walkBackwardSpeedLower,
                                                             walkBackwardSpeedUpper, sideStepSpeedLower, sideStepSpeedUpper, turnSpeedLower, turnSpeedUpper,
                                                             movementAnimationSpeedLower, movementAnimationSpeedUpper) && success;

            return success;
        }

        /// <summary>
        /// Validates all the incoming data to try and detect as many errors as possible, rather than stopping on the first.
        /// </summary>
        /// <param name="errorReport">The report to save errors to.</param>
        /// <param name="name">The name of the character.</param>
        /// <param name="modelFilePathName">The model file path name for the models.</param>
        /// <param name="geometryPathName">The geometry file path name.</param>
        /// <param name="description">The description of the character.</param>
        /// <param name="interactionThumbnailPathName">The interaction thumbnail path name.</param>
        /// <param name="animationPathNames">The list of animation names to be used.</param>
        /// <param name="accelerationLower">The lower end of the range of acceleration speeds.</param>
        /// <param name="accelerationUpper">The upper end of the range of accleration speeds.</param>
        /// <param name="decelerationLower">The lower end of the range of deceleration speeds.</param>
        /// <param name="decelerationUpper">The upper end of the range of deceleration speeds.</param>
        /// <param name="angularAccelerationLower">The lower end of the range of angular acceleration speeds.</param>
        /// <param name="angularAccelerationUpper">The upper end of the range of angular accleration speeds.</param>
        /// <param name="angularDecelerationLower">The lower end of the range of angular deceleration speeds.</param>
        /// <param name="angularDecelerationUpper">The upper end of the range of angular deceleration speeds.</param>
        /// <param name="walkSpeedLower">The range's lower end of walk speeds</param>
        /// <param name="walkSpeedUpper">The range's upper end of walk speeds.</param>
        /// <param name="runSpeedLower">The range's lower end of run speeds.</param>
        /// <param name="runSpeedUpper">The range's upper end of run speeds.</param>
        /// <param name="walkBackwardSpeedLower">The range's lower end of walk backward speeds.</param>
        /// <param name="walkBackwardSpeedUpper">The range's upper end of walk backward speeds.</param>
        /// <param name="sideStepSpeedLower">The range's lower end of side step speeds.</param>
        /// <param name="sideStepSpeedUpper">The range's upper end of side step speeds.</param>
        /// <param name="turnSpeedLower">The range's lower end of turn speeds.</param>
        /// <param name="turnSpeedUpper">The range's upper end of turn speeds.</param>
        /// <returns><c>True</c> if validation passed, <c>false</c> otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ValidateIncomingData(Dratavex.Error.IReport errorReport, string name,
                                                 string modelFilePathName, string geometryPathName, string description,
                                                 string interactionThumbnailPathName, Dictionary<CompiledCharacterFile.CharacterAnimation, string> animationPathNames,
                                                 float accelerationLower, float accelerationUpper, float decelerationLower, float decelerationUpper, float angularAccelerationLower, float angularAccelerationUpper, float angularDecelerationLower, float angularDecelerationUpper, float walkSpeedLower, float walkSpeedUpper, float runSpeedLower, float runSpeedUpper, float walkBackwardSpeedLower, float walkBackwardSpeedUpper, float sideStepSpeedLower, float sideStepSpeedUpper, float turnSpeedLower, float turnSpeedUpper, float movementAnimationSpeedLower, float movementAnimationSpeedUpper)
        {
            // Every check below clears success but keeps going, so one call reports as many
            // problems as possible instead of stopping at the first.
            bool success = true;

            // name must be non-null; a null name throws here rather than being reported.
            if (name.Length == 0)
            {
                errorReport.AddError("No name specified", "A valid name must be specified to compile an character.");
                success = false;
            }

            // Validate the model file, checking it has bones
            ModelFile modelFile = null;
            if (!File.Exists(modelFilePathName))
            {
                string message = string.Format("The model file {0} could not be found.  This file is required to compile the character", modelFilePathName);
                errorReport.AddError("Missing model file", message);
                success = false;
            }
            else
            {
                // modelFile stays null when the file is missing. The bone cross-check below is
                // then skipped, so the missing-model error is not followed by bone errors for
                // every animation.
                modelFile = ModelFile.Load(modelFilePathName);
                if (modelFile.Header.BoneCount == 0)
                {
                    string message = string.Format("The model file {0} does not contain any bones.  A model used by a character must contain bones.", modelFilePathName);
                    errorReport.AddError("Invalid character file", message);
                    success = false;
                }
            }

            // Validate the material file
            string materialFilePathName = Path.ChangeExtension(modelFilePathName, "mtrl");
            // The material file must sit beside the model with the same base name and the
            // extension "mtrl". For example, C:\chars\bob.mdl needs C:\chars\bob.mtrl.
            // GetTextureDependenciesFromModelFile derives the same path.
            if (!File.Exists(materialFilePathName))
            {
                string message = string.Format("The material file {0} could not be found.  This file is required to compile the character", materialFilePathName);
                errorReport.AddError("Missing material file", message);
                success = false;
            }

            // Validate the geometry file
            if (geometryPathName != "")
            {
                // The geometry file is optional, so it is only checked when one is specified
                if (!File.Exists(geometryPathName))
                {
                    string message = string.Format("The geometry file {0} could not be found.  This file is required to compile the character", geometryPathName);
                    errorReport.AddError("Missing geometry file", message);
                    success = false;
                }
            }

            // As with the thumbnail, an empty path is reported here and again by the File.Exists
            // check that follows.
            if (interactionThumbnailPathName == "")
            {
                errorReport.AddError("No interaction thumbnail file specified", "A interaction thumbnail file must be specified to compile an character.");
                success = false;
            }

            if (!File.Exists(interactionThumbnailPathName))
            {
                errorReport.AddError("Missing interaction thumbnail file", string.Format("The interaction thumbnail file {0} could not be found. This file is required to compile the character.", interactionThumbnailPathName));
                success = false;
            }

            // Idle, Pickup, Putdown, Run and Walk are required. Any other animation keys are
            // optional but still validated in the loop below.
            if (!animationPathNames.ContainsKey(CompiledCharacterFile.CharacterAnimation.Idle))
            {
                errorReport.AddError("Idle animation not specified", "An Idle animation file is required to compile the character.");
                success = false;
            }

            if (!animationPathNames.ContainsKey(CompiledCharacterFile.CharacterAnimation.Pickup))
            {
                errorReport.AddError("Pick up animation not specified", "A Pick up animation file is required to compile the character.");
                success = false;
            }

            if (!animationPathNames.ContainsKey(CompiledCharacterFile.CharacterAnimation.Putdown))
            {
                errorReport.AddError("Put down animation not specified", "A Put down animation file is required to compile the character.");
                success = false;
            }

            if (!animationPathNames.ContainsKey(CompiledCharacterFile.CharacterAnimation.Run))
            {
                errorReport.AddError("Run animation not specified", "A Run animation file is required to compile the character.");
                success = false;
            }

            if (!animationPathNames.ContainsKey(CompiledCharacterFile.CharacterAnimation.Walk))
            {
                errorReport.AddError("Walk animation not specified", "A Walk animation file is required to compile the character.");
                success = false;
            }

            // Check that all animation files have the same skeleton as the model
            AnimationFile animationFile = null;
            string message2 = null;
            List<string> missingBones = new List<string>();
            StringBuilder missingBonesMessage = null;
            // Every supplied animation is checked, not just the required ones. A null result from
            // AnimationFile.Load is treated as missing or corrupt.
            foreach (KeyValuePair<CompiledCharacterFile.CharacterAnimation, string> pair in animationPathNames)
            {
                // First, check that the animation file can be loaded...
                animationFile = AnimationFile.Load(pair.Value);
                if (animationFile == null)
                {
                    message2 = string.Format("The animation file {0} could not be loaded.  It may be missing or corrupt.", pair.Value);
                    errorReport.AddError("Invalid animation file", message2);
                    success = false;
                }
                else if (modelFile != null)
                {
                    // Cross check the animation and model files bone names
                    missingBones.Clear();
                    foreach (string boneName in modelFile.BoneNames)
                    {
                        // The check is one-way. Every model bone must appear in the animation, but
                        // extra bones in the animation are allowed.
                        if (!animationFile.BoneNames.Contains(boneName))
                            missingBones.Add(boneName);
                    }

                    // Add an error if any bones are missing
                    if (missingBones.Count > 0)
                    {
                        // All missing bones for one animation go into a single error, so a
                        // skeleton mismatch gives one entry per animation file.
                        missingBonesMessage = new StringBuilder(string.Format("The specified model file cannot be used with the animation file at {0} because there are missing bones ({1})", pair.Value, Dratavex.Text.StringHelper.BuildCommaSeperatedStringList(missingBones)));
                        errorReport.AddError("Incompatible animation specified", missingBonesMessage.ToString());
                        success = false;
                    }
                }
            }

            return success;
        }

        #endregion

        #region Data retrieval methods

        /// <summary>
        /// Get a list of file paths and names relative to the specified model that it depends upon.
        /// </summary>
        /// <param name="errorReport">The error report to save errors to.</param>
        /// <param name="modelFilePathName">The model file under question.</param>
        /// <param name="texturePathNames">Contains on success the fully qualified file paths of all textures that the model depends upon.</param>
        /// <returns><c>True</c> if the dependencies were retrieved successfully, <c>false</c> otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool GetTextureDependencies(Dratavex.Error.IReport errorReport, string modelFilePathName, List<string> texturePathNames)
        {
            bool success = true;

            // Any exception from parsing is turned into a reported error, so a malformed material
            // script fails the compile instead of crashing it.
            try
            {
                GetTextureDependenciesFromModelFile(modelFilePathName, texturePathNames);
            }
            catch
            {
                string message = string.Format("Unable to parse material file alongside model at {0}", modelFilePathName);
                errorReport.AddError("Error getting texture dependencies", message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Gets a list of file path and names to textures depended upon by the specified model. Does not check for their existance.
        /// </summary>
        /// <param name="modelPathName">The model file path name.</param>
        /// <param name="texturePathNames">Contained on success the file paths of all textures depended upon by the model.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetTextureDependenciesFromModelFile(string modelPathName, List<string> texturePathNames)
        {
            // Load and parse the material script file
            List<string> textureFileNames = new List<string>();
            // The same sibling material path that ValidateIncomingData checks: the model path with
            // the extension changed to "mtrl".
            string materialScriptPathName = Path.ChangeExtension(modelPathName, "mtrl");
            Dratavex.Utils.ScriptNode scriptNode = Dratavex.Utils.ScriptParser.ParseScript(materialScriptPathName);

            // Get all of the "TextureMap" nodes available
            GetTextureFileNamesFromScriptNode(scriptNode, textureFileNames);

            // Now append the directory to the beginning of each name to build a full file path name
            string texturePathName;
            foreach (string fileName in textureFileNames)
            {
                // Script names carry no extension and are resolved next to the model. For example,
                // model C:\chars\bob.mdl with TextureMap "skin" gives C:\chars\skin.dds.
                texturePathName = string.Format("{0}\\{1}.dds", Path.GetDirectoryName(modelPathName), fileName);
                texturePathNames.Add(texturePathName);
            }
        }

        /// <summary>
        /// Gets a list of texture file names from a given script node and all children (i.e. all "TextureMap" nodes).
        /// </summary>
        /// <param name="scriptNode">The current script node to start processing children of</param>
        /// <param name="textureFileNames">The list of all texture file names found in the script node.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetTextureFileNamesFromScriptNode(Dratavex.Utils.ScriptNode scriptNode, List<string> textureFileNames)
        {
            // To this nodes tokens first
            if (scriptNode.Tokens.Count == 2 &&
                scriptNode.Tokens[0].Type == Dratavex.Utils.Token.TokenType.KEYWORD &&
                scriptNode.Tokens[0].Value == "TextureMap" &&
                scriptNode.Tokens[1].Type == Dratavex.Utils.Token.TokenType.STRING)
            {
                // Only a node with exactly two tokens, the identifier TextureMap followed by a
                // string literal, counts. NormalMap and other forms are not collected here.
                string textureName = scriptNode.Tokens[1].Value;
                // Duplicate names are skipped, so a texture used by several materials is listed
                // and embedded once.
                if (!textureFileNames.Contains(textureName))
                    textureFileNames.Add(scriptNode.Tokens[1].Value);
            }

            // Next for all the children of this node
            if (scriptNode.Child != null)
                CharacterCompiler.GetTextureFileNamesFromScriptNode(scriptNode.Child, textureFileNames);

            // Last, check to see if there are any siblings of this node also
            if (scriptNode.Next != null)
                CharacterCompiler.GetTextureFileNamesFromScriptNode(scriptNode.Next, textureFileNames);
        }

        /// <summary>
        /// Validates that the list of all texture files exist in the sppecified list.
        /// </summary>
        /// <param name="errorReport">The error report to save errors to.</param>
        /// <param name="texturePathNames">List of file path names and file names of textures to check.</param>
        /// <returns><c>True</c> if all files exist, false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ValidateTextureDependencies(Dratavex.Error.IReport errorReport, List<string> texturePathNames)
        {
            // Every path is checked, so all missing textures are reported together. An empty list
            // passes.
            bool success = true;

            // Loop through them all checking existance and adding errors if not found
            string errorMessage;
            foreach (string fileName in texturePathNames)
            {
                if (!File.Exists(fileName))
                {
                    errorMessage = string.Format("The texture file {0} could not be found.  This file is required to compile the environment", fileName);
                    errorReport.AddError("Missing texture file", errorMessage);
                    success = false;
                }
            }

            return success;
        }

        #endregion

        #region Target file construction methods

        /// <summary>
        /// Builds the target character file from the given input data.
        /// </summary>
        /// <param name="errorReport">The report to save any errors to.</param>
        /// <param name="name">The characters name.</param>
        /// <param name="modelFilePathName">The model file to load model and materials from.</param>
        /// <param name="texturePathNames">The list of all textures to embed into the character file.</param>
        /// <param name="geometryPathName">The geometry file path name to associate with the characters models.</param>
        /// <param name="description">The character description.</param>.
        /// <param name="thumbnailData">The data of the thumbnail to use.</param>
        /// <param name="interactionThumbnailPathName">The path name of the interaction thumbnail to use.</param>
        /// <param name="animationPathNames">The list of file path name/name pairs of all animations to use for this character.</param>
        /// <param name="accelerationLower">The lower end of the range of acceleration speeds.</param>
        /// <param name="accelerationUpper">The upper end of the range of accleration speeds.</param>
        /// <param name="decelerationLower">The lower end of the range of deceleration speeds.</param>
        /// <param name="decelerationUpper">The upper end of the range of deceleration speeds.</param>
        /// <param name="angularAccelerationLower">The lower end of the range of angular acceleration speeds.</param>
        /// <param name="angularAccelerationUpper">The upper end of the range of angular accleration speeds.</param>
        /// <param name="angularDecelerationLower">The lower end of the range of angular deceleration speeds.</param>
        /// <param name="angularDecelerationUpper">The upper end of the range of angular deceleration speeds.</param>
        /// <param name="walkSpeedLower">The range's lower end of walk speeds</param>
        /// <param name="walkSpeedUpper">The range's upper end of walk speeds.</param>
        /// <param name="runSpeedLower">The range's lower end of run speeds.</param>
        /// <param name="runSpeedUpper">The range's upper end of run speeds.</param>
        /// <param name="walkBackwardSpeedLower">The range's lower end of walk backward speeds.</param>
        /// <param name="walkBackwardSpeedUpper">The range's upper end of walk backward speeds.</param>
        /// <param name="sideStepSpeedLower">The range's lower end of side step speeds.</param>
        /// <param name="sideStepSpeedUpper">The range's upper end of side step speeds.</param>
        /// <param name="turnSpeedLower">The range's lower end of turn speeds.</param>
        /// <param name="turnSpeedUpper">The range's upper end of turn speeds.</param>
        /// <param name="compiledFile">Contains the reference to the character on successful call.</param>
        /// <returns><c>True</c> if call succeeded, <c>false</c> otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool BuildTargetFile(Guid guid, Dratavex.Error.IReport errorReport, string name, string modelFilePathName, List<string> texturePathNames,
                                            string geometryPathName, string description, byte[] thumbnailData, string interactionThumbnailPathName,
                                            Dictionary<CompiledCharacterFile.CharacterAnimation, string> animationPathNames,
                                            float accelerationLower, float accelerationUpper, float decelerationLower, float decelerationUpper, float angularAccelerationLower, float angularAccelerationUpper, float angularDecelerationLower, float angularDecelerationUpper, float walkSpeedLower, float walkSpeedUpper, float runSpeedLower, float runSpeedUpper, float walkBackwardSpeedLower, float walkBackwardSpeedUpper, float sideStepSpeedLower, float sideStepSpeedUpper, float turnSpeedLower, float turnSpeedUpper, float movementAnimationSpeedLower, float movementAnimationSpeedUpper, out CompiledCharacterFile compiledFile)
        {
            // Any exception from the CompiledCharacterFile constructor becomes a reported error.
            bool success = true;

            try
            {
                compiledFile = new CompiledCharacterFile(guid, name, modelFilePathName, texturePathNames, geometryPathName, description, thumbnailData, interactionThumbnailPathName, 
                                                         animationPathNames, accelerationLower, accelerationUpper, decelerationLower, decelerationUpper, angularAccelerationLower, angularAccelerationUpper, angularDecelerationLower, angularDecelerationUpper, walkSpeedLower, walkSpeedUpper, runSpeedLower, runSpeedUpper, walkBackwardSpeedLower, walkBackwardSpeedUpper, sideStepSpeedLower, sideStepSpeedUpper, turnSpeedLower, turnSpeedUpper, movementAnimationSpeedLower, movementAnimationSpeedUpper);
            }
            catch
            {
                // The out parameter must be assigned on every path. null tells Compile not to
                // save.
                compiledFile = null;
                errorReport.AddError("Unhandled exception during compilation", "An unhandled error occured during the compilation of this character file.  Please contact Dratavex Learning for further assistance.");
                success = false;
            }

            return success;
        }

        #endregion
    }
}
