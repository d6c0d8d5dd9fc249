using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;
using Dratavex.Error;
using Dratavex.Maths;
using Dratavex.Utils;

namespace Dratavex.IO
{
	/// <summary>
	/// The serialized file that contains all of the files that compose a character asset.
	/// </summary>
	public class CompiledCharacterFile
	{
		#region Construction

		public enum CharacterAnimation
		{
			Idle,
			Walk,
			Run,
			Pickup,
			Putdown,
		}

		/// <summary>
		/// Compiles a character asset from sourced model and texture files.
		/// </summary>
		/// <param name="name">The name of the character.</param>
		/// <param name="modelPathName">The location of the model to compress in the file.</param>
		/// <param name="texturePathNames">The locations of the texture files to compress in the file.</param>
		/// <param name="animationPathNames">The locations of the animation files to compress in the file.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CompiledCharacterFile(
			Guid guid,
			string name,
			string modelPathName,
			List<string> texturePathNames,
			string geometryPathName,
			string description,
			byte[] thumbnailData,
			string interactionThumbnailPathName,
			Dictionary<CharacterAnimation, string> animationPathNames,

			float accelerationLower,
			float accelerationUpper,
			float decelerationLower,
			float decelerationUpper,
			float angularAccelerationLower,
			float angularAccelerationUpper,
			float angularDecelerationLower,
			float angularDecelerationUpper,
			float walkSpeedLower,
			float walkSpeedUpper,
			float runSpeedLower,
			float runSpeedUpper,
			float walkBackwardSpeedLower,
			float walkBackwardSpeedUpper,
			float sideStepSpeedLower,
			float sideStepSpeedUpper,
			float turnSpeedLower,
			float turnSpeedUpper,
			float movementAnimationSpeedLower,
			float movementAnimationSpeedUpper)
		{
			// Set the guid.
			if (guid == Guid.Empty)
			{
				// Generate a new GUID for this character.
				characterGuid = Guid.NewGuid();
			}
			else
			{
				// Use the provided guid.
				characterGuid = guid;
			}

			this.name = name;
			this.description = description;

			// Add the model and fix up the material in there (it needs to know about new texture guid if there is one).
			modelGuid = AddModelFileHeaderData(modelPathName);

			// Now add the other model files for the character into the file...
			string materialPath = Path.ChangeExtension(modelPathName, "mtrl");
			dependentFileGuids.Add(AddModelFileHeaderData(materialPath));
			foreach (string texturePath in texturePathNames)
			{
				dependentFileGuids.Add(AddModelFileHeaderData(texturePath));
			}

			geometryGuid = AddModelFileHeaderData(geometryPathName);

			// The interaction thumbnail that goes with a character is still just a texture.
			interactionThumbnailGuid = AddTextureFileHeaderData(interactionThumbnailPathName);

			// Add the animations.
			Guid animationGuid;
			foreach (KeyValuePair<CharacterAnimation, string> animationPathName in animationPathNames)
			{
				animationGuid = AddAnimationFileHeaderData(animationPathName.Value);

				animationGuids.Add(animationPathName.Key, animationGuid);

				dependentFileGuids.Add(animationGuid);
			}

			// Add characterisitcs.
			this.accelerationUpper = accelerationUpper;
			this.accelerationLower = accelerationLower;
			this.decelerationUpper = decelerationUpper;
			this.decelerationLower = decelerationLower;
			this.angularAccelerationUpper = angularAccelerationUpper;
			this.angularAccelerationLower = angularAccelerationLower;
			this.angularDecelerationUpper = angularDecelerationUpper;
			this.angularDecelerationLower = angularDecelerationLower;
			this.walkSpeedUpper = walkSpeedUpper;
			this.walkSpeedLower = walkSpeedLower;
			this. runSpeedUpper = runSpeedUpper;
			this.runSpeedLower = runSpeedLower;
			this.walkBackwardSpeedUpper = walkBackwardSpeedUpper;
			this.walkBackwardSpeedLower = walkBackwardSpeedLower;
			this.sideStepSpeedUpper = sideStepSpeedUpper;
			this.sideStepSpeedLower = sideStepSpeedLower;
			this.turnSpeedUpper = turnSpeedUpper;
			this.turnSpeedLower = turnSpeedLower;
			this.movementAnimationSpeedUpper = movementAnimationSpeedUpper;
			this.movementAnimationSpeedLower = movementAnimationSpeedLower;

			// Save the thumbnail image (will be used in library).
			this.thumbnailData = thumbnailData;

			// Now compress all the files.
			foreach (KeyValuePair<Guid, CompressedFileHeader> keyValuePair in modelCompressedFileHeaderMap)
			{
				// Add the file to the compressed data map.
				AddFileToCompressedData(keyValuePair.Key, keyValuePair.Value);
			}

			foreach (KeyValuePair<Guid, CompressedFileHeader> keyValuePair in textureCompressedFileHeaderMap)
			{
				// Add the file to the compressed data map.
				AddFileToCompressedData(keyValuePair.Key, keyValuePair.Value);
			}

			foreach (KeyValuePair<Guid, CompressedFileHeader> keyValuePair in animationCompressedFileHeaderMap)
			{
				// Add the file to the compressed data map.
				AddFileToCompressedData(keyValuePair.Key, keyValuePair.Value);
			}
		}

		/// <summary>
		/// Loads the character header from a compiled character file.
		/// </summary>
		/// <param name="pathName">The path of the file to read the character header from.</param>
		/// <remarks>The compressed data for the character is NOT loaded.  Use the methods Extract, etc.</remarks>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CompiledCharacterFile LoadHeader(string pathName)
		{
			CompiledCharacterFile characterFile = new CompiledCharacterFile();

			// Create a formatter that will be used to read the character file.
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = new SavedFileBinder();

			// Open the file.
			using (Stream stream = File.OpenRead(pathName))
			{
				// Read and check the current version:
				uint version = (uint)formatter.Deserialize(stream);
				if (version != CompiledCharacterFile.currentVersion)
				{
					// The version numbers did not match, we can't load this file.
					throw new ApplicationException("Invalid CompiledCharacterFile version number");
				}

				characterFile.characterGuid = (Guid)formatter.Deserialize(stream);
				characterFile.name = (string)formatter.Deserialize(stream);
				characterFile.description = (string)formatter.Deserialize(stream);
				characterFile.modelGuid = (Guid)formatter.Deserialize(stream);
				characterFile.geometryGuid = (Guid)formatter.Deserialize(stream);
				characterFile.interactionThumbnailGuid = (Guid)formatter.Deserialize(stream);
				characterFile.thumbnailData = (byte[])formatter.Deserialize(stream);

				characterFile.accelerationLower = (float)formatter.Deserialize(stream);
				characterFile.accelerationUpper = (float)formatter.Deserialize(stream);
				characterFile.decelerationLower = (float)formatter.Deserialize(stream);
				characterFile.decelerationUpper = (float)formatter.Deserialize(stream);
				characterFile.angularAccelerationLower = (float)formatter.Deserialize(stream);
				characterFile.angularAccelerationUpper = (float)formatter.Deserialize(stream);
				characterFile.angularDecelerationLower = (float)formatter.Deserialize(stream);
				characterFile.angularDecelerationUpper = (float)formatter.Deserialize(stream);
				characterFile.walkSpeedLower = (float)formatter.Deserialize(stream);
				characterFile.walkSpeedUpper = (float)formatter.Deserialize(stream);
				characterFile.runSpeedLower = (float)formatter.Deserialize(stream);
				characterFile.runSpeedUpper = (float)formatter.Deserialize(stream);
				characterFile.walkBackwardSpeedLower = (float)formatter.Deserialize(stream);
				characterFile.walkBackwardSpeedUpper = (float)formatter.Deserialize(stream);
				characterFile.sideStepSpeedLower = (float)formatter.Deserialize(stream);
				characterFile.sideStepSpeedUpper = (float)formatter.Deserialize(stream);
				characterFile.turnSpeedLower = (float)formatter.Deserialize(stream);
				characterFile.turnSpeedUpper = (float)formatter.Deserialize(stream);
				characterFile.movementAnimationSpeedLower = (float)formatter.Deserialize(stream);
				characterFile.movementAnimationSpeedUpper = (float)formatter.Deserialize(stream);

				characterFile.animationGuids = (Dictionary<CharacterAnimation, Guid>)formatter.Deserialize(stream);
				characterFile.dependentFileGuids = (List<Guid>)formatter.Deserialize(stream);
				characterFile.modelCompressedFileHeaderMap = (Dictionary<Guid, CompressedFileHeader>)formatter.Deserialize(stream);
				characterFile.textureCompressedFileHeaderMap = (Dictionary<Guid, CompressedFileHeader>)formatter.Deserialize(stream);
				characterFile.animationCompressedFileHeaderMap = (Dictionary<Guid, CompressedFileHeader>)formatter.Deserialize(stream);

				// Set the loaded path name in the character file:
				characterFile.compressedFileDataMap = null;
				characterFile.loadedPathName = pathName;
			}

			return characterFile;
		}

		#endregion

		#region Extraction/File Generation

		/// <summary>
		/// Extracts all the files in this Compiled Character File from the character file.
		/// </summary>
		/// <param name="modelPathName">Path into which the model and material files should be extracted.</param>
		/// <param name="texturePathName">Path into which the texture files should be extracted.</param>
		/// <param name="animationPathName">Path into which the animation files should be extracted.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Extract(
			string modelPathName,
			string texturePathName,
			string animationPathName)
		{
			// Make sure that every target path ends with a directory separator.
			if (modelPathName[modelPathName.Length - 1] != Path.DirectorySeparatorChar)
			{
				modelPathName = modelPathName + Path.DirectorySeparatorChar;
			}

			if (texturePathName[texturePathName.Length - 1] != Path.DirectorySeparatorChar)
			{
				texturePathName = texturePathName + Path.DirectorySeparatorChar;
			}

			if (animationPathName[animationPathName.Length - 1] != Path.DirectorySeparatorChar)
			{
				animationPathName = animationPathName + Path.DirectorySeparatorChar;
			}

			// Generate a list of file's that need to be extracted.
			List<Guid> extractGuidList = new List<Guid>();

			// Put any model files that don't already exist (or are out of date) in the extract list.
			foreach (KeyValuePair<Guid, CompressedFileHeader> keyValuePair in modelCompressedFileHeaderMap)
			{
				// Generate the full path name of the desired file:
				string targetPathName = Path.Combine(
					modelPathName,
					characterGuid.ToString(),
					keyValuePair.Value.FileName);

				// Check if this is already up to date.
				if (IsFileUpToDate(targetPathName, keyValuePair.Value) == false)
				{
					// File needs to be updated, so extract it.
					extractGuidList.Add(keyValuePair.Key);
				}
			}

			// Put any texture files that don't already exist (or are out of date) in the extract list.
			foreach (KeyValuePair<Guid, CompressedFileHeader> keyValuePair in textureCompressedFileHeaderMap)
			{
				// Generate the full path name of the desired file:
				string targetPathName = Path.Combine(
					texturePathName,
					characterGuid.ToString(),
					keyValuePair.Value.FileName);

				// Check if this is already up to date.
				if (IsFileUpToDate(targetPathName, keyValuePair.Value) == false)
				{
					// File needs to be updated, so extract it.
					extractGuidList.Add(keyValuePair.Key);
				}
			}

			// Put any animation files that don't already exist (or are out of date) in the extract list.
			foreach (KeyValuePair<Guid, CompressedFileHeader> keyValuePair in animationCompressedFileHeaderMap)
			{
				// Generate the full path name of the desired file:
				string targetPathName = Path.Combine(
					animationPathName,
					characterGuid.ToString(),
					keyValuePair.Value.FileName);

				// Check if this is already up to date.
				if (IsFileUpToDate(targetPathName, keyValuePair.Value) == false)
				{
					// File needs to be updated, so extract it.
					extractGuidList.Add(keyValuePair.Key);
				}
			}

			// Only extract from the created character file if there is a file to extract.
			if (extractGuidList.Count > 0)
			{
				// Only read the compressed data if it is not already in memory.
				if (loadedPathName != "")
				{
					LoadCompressedFileDataMap();
				}

				// Extract each file in the list from the character file:
				foreach (Guid extractGuid in extractGuidList)
				{
					CompressedFileHeader compressedFileHeader = null;

					// Build the target path name.
					string activePathName = "";

					// Figure out the target path name:
					if (textureCompressedFileHeaderMap.ContainsKey(extractGuid))
					{
						compressedFileHeader = textureCompressedFileHeaderMap[extractGuid];
						activePathName = Path.Combine(
							texturePathName,
							characterGuid.ToString(),
							compressedFileHeader.FileName);
					}
					else if (animationCompressedFileHeaderMap.ContainsKey(extractGuid))
					{
						compressedFileHeader = animationCompressedFileHeaderMap[extractGuid];
						activePathName = Path.Combine(
							animationPathName,
							characterGuid.ToString(),
							compressedFileHeader.FileName);
					}
					else if (modelCompressedFileHeaderMap.ContainsKey(extractGuid))
					{
						compressedFileHeader = modelCompressedFileHeaderMap[extractGuid];
						activePathName = Path.Combine(
							modelPathName,
							characterGuid.ToString(),
							compressedFileHeader.FileName);
					}

					// Only extract it if the header was found.
					if (compressedFileHeader != null)
					{
						// Extract the file!
						compressedFileDataMap[extractGuid].Extract(
							activePathName);

						// Set the last write time of the file.
						File.SetLastWriteTime(activePathName, DateTime.FromFileTime(compressedFileHeader.LastWriteFileTime));
					}
				}
			}
		}

		/// <summary>
		/// Saves the current character file out to the provided path name.
		/// </summary>
		/// <param name="errorReport">Error report to file any problems with the save.</param>
		/// <param name="targetPathName">Pathname into which the character file should be saved.</param>
		/// <returns>True if the save succeeded without error, and false if there was an issue.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Save(IReport errorReport, string targetPathName)
		{
			// Assume success until we prove otherwise.
			bool success = true;

			try
			{
				// This type of serializer will serialize anything under itself (i.e. the full object tree).
				BinaryFormatter serializer = new BinaryFormatter();

				// Bring the compressed data into memory if only the header was loaded.
				if (compressedFileDataMap == null && loadedPathName != "")
				{
					LoadCompressedFileDataMap();
				}

				// Create the asset's binary file that will be used as the Asset definition.
				using (Stream stream = File.Create(targetPathName))
				{
					// Write the current file version number.
					serializer.Serialize(stream, currentVersion);

					serializer.Serialize(stream, characterGuid);
					serializer.Serialize(stream, name);
					serializer.Serialize(stream, description);
					serializer.Serialize(stream, modelGuid);
					serializer.Serialize(stream, geometryGuid);
					serializer.Serialize(stream, interactionThumbnailGuid);
					serializer.Serialize(stream, thumbnailData);

					serializer.Serialize(stream, accelerationLower);
					serializer.Serialize(stream, accelerationUpper);
					serializer.Serialize(stream, decelerationLower);
					serializer.Serialize(stream, decelerationUpper);
					serializer.Serialize(stream, angularAccelerationLower);
					serializer.Serialize(stream, angularAccelerationUpper);
					serializer.Serialize(stream, angularDecelerationLower);
					serializer.Serialize(stream, angularDecelerationUpper);
					serializer.Serialize(stream, walkSpeedLower);
					serializer.Serialize(stream, walkSpeedUpper);
					serializer.Serialize(stream, runSpeedLower);
					serializer.Serialize(stream, runSpeedUpper);
					serializer.Serialize(stream, walkBackwardSpeedLower);
					serializer.Serialize(stream, walkBackwardSpeedUpper);
					serializer.Serialize(stream, sideStepSpeedLower);
					serializer.Serialize(stream, sideStepSpeedUpper);
					serializer.Serialize(stream, turnSpeedLower);
					serializer.Serialize(stream, turnSpeedUpper);
					serializer.Serialize(stream, movementAnimationSpeedLower);
					serializer.Serialize(stream, movementAnimationSpeedUpper);

					serializer.Serialize(stream, animationGuids);
					serializer.Serialize(stream, dependentFileGuids);
					serializer.Serialize(stream, modelCompressedFileHeaderMap);
					serializer.Serialize(stream, textureCompressedFileHeaderMap);
					serializer.Serialize(stream, animationCompressedFileHeaderMap);

					serializer.Serialize(stream, compressedFileDataMap);
				}
			}
			catch
			{
				// Problem occured while writing to file!
				errorReport.AddError("Unhandled exception during file save",
					"An unhandled error occured during the writing of the compiled character file.  " +
					"Please contact Dratavex Learning for further assistance.");
				success = false;
			}

			return success;
		}

		/// <summary>
		/// Reads the compressed file data map from the loaded character file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadCompressedFileDataMap()
		{
			// Create a formatter that will be used to read the character file.
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = new SavedFileBinder();
			// Open the file that will be used as the source of extraction.
			using (Stream stream = File.OpenRead(loadedPathName))
			{
				// Skip the version, the header fields and the thumbnail.
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);

				// Skip the character metrics.
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);

				// Read in the actually compiled file to get the compressed file data map out.
				animationGuids = (Dictionary<CharacterAnimation, Guid>)formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				formatter.Deserialize(stream);
				compressedFileDataMap = (Dictionary<Guid, CompressedFile>)formatter.Deserialize(stream);
				loadedPathName = "";
			}
		}

		/// <summary>
		/// Checks if the target path name file is up to date.
		/// </summary>
		/// <param name="targetPathName">Target path name.</param>
		/// <param name="fileHeader">File header that contains the last write time that will be used for comparison.</param>
		/// <returns>True if the target file is up to date, false if not.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsFileUpToDate(string targetPathName, CompressedFileHeader fileHeader)
		{
			long fileLastWriteTime = 0;
			DateTime targetFileLastWriteTime = DateTime.Now;

			// Check if the file exists in the destination path name.
			if (File.Exists(targetPathName))
			{
				// The file does exist, check if it is up to date.
				targetFileLastWriteTime = File.GetLastWriteTime(targetPathName);
				fileLastWriteTime = targetFileLastWriteTime.ToFileTime();

				// Check the last write time and return the result!
				if (fileLastWriteTime == fileHeader.LastWriteFileTime)
				{
					// File is up-to-date!
					return true;
				}
				else
				{
					// In some case files are copied or unzipped and the last write time doesn't remain..
					// i.e. compiled character file is checked into source control (which doesn't update the
					// last write time).  In that case files can get overwritten in the source directory..
					// need to make the file writable so it can be.
					FileName.MakeFileWritable(targetPathName);

					// File is out of date.
					return false;
				}
			}
			else
			{
				// File does not exist.
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Gets the animation pathname.
		/// </summary>
		/// <param name="animation">The animation to obtain the path of.</param>
		/// <returns>The path name for the animation within the character file.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetAnimationPathName(CharacterAnimation animation)
		{
			Guid animationGuid;
			CompressedFileHeader compressedFileHeader;

			if (animationGuids.ContainsKey(animation))
			{
				animationGuid = animationGuids[animation];
				compressedFileHeader = animationCompressedFileHeaderMap[animationGuid];

				// Generate the pathname that will locate the animation in the library:
				string animationPath = String.Format(
					@"{0}\{1}",
					characterGuid.ToString(),
					compressedFileHeader.FileName);

				// Return it!
				return animationPath;
			}

			// No animation file found..   Return an empty string.
			return "";
		}

		#region Properties

		public Guid AssetGuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return characterGuid;
			}
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return name;
			}
		}

		public string Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return description;
			}
		}

		/// <summary>
		/// The thumbnail for the character.
		/// </summary>
		public System.Drawing.Image ThumbnailImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Create a memory stream for loading the image from memory (kept open for the image's lifetime).
				MemoryStream stream = new MemoryStream(thumbnailData);

				// Use classes built into.NET to load the image from memory.
				return System.Drawing.Image.FromStream(stream);
			}
		}

		/// <summary>
		/// The data of the thumbnail image for serialization.
		/// </summary>
		public byte [] ThumbnailData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return thumbnailData;
			}
		}

		/// <summary>
		/// The pathname for the model.
		/// </summary>
		public string ModelPathName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Get the compressed header for the model and character guids:
				CompressedFileHeader modelHeader = modelCompressedFileHeaderMap[modelGuid];

				// Add the library and character path name to the beginning of the model name.
				string modelPathName = Path.Combine(
					"Characters",
					characterGuid.ToString(),
					modelHeader.FileName);

				// Return the model path name.
				return modelPathName;
			}
		}

		/// <summary>
		/// The path for the geometry file.
		/// </summary>
		public string GeometryPathName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Get the compressed header for the geometry and character guids:
				CompressedFileHeader geometryHeader = modelCompressedFileHeaderMap[geometryGuid];

				// Add the library and character path name to the beginning of the geometry name.
				string geometryPathName = Path.Combine(
					"Characters",
					characterGuid.ToString(),
					geometryHeader.FileName);

				// Return the geometry path name.
				return geometryPathName;
			}
		}

		/// <summary>
		/// Metric: Maximum acceleration of character in m / s^2.
		/// </summary>
		public float AccelerationLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return accelerationLower;
			}
		}

		/// <summary>
		/// Metric: Maximum acceleration of character in m / s^2.
		/// </summary>
		public float AccelerationUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return accelerationUpper;
			}
		}

		/// <summary>
		/// Metric: Maximum deceleration of character in m / s^2.
		/// Less than attribute value = too slow.
		/// </summary>
		public float DeceleractionLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return decelerationLower;
			}
		}

		/// <summary>
		/// Metric: Maximum deceleration of character in m / s^2.
		/// Greater than attribute value = too fast.
		/// </summary>
		public float DecelerationUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return decelerationUpper;
			}
		}

		/// <summary>
		/// Metric: Maximum angular acceleration of character in rad / s^2.
		/// </summary>
		public float AngularAccelerationLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return angularAccelerationLower;
			}
		}

		/// <summary>
		/// Metric: Maximum angular acceleration of character in rad / s^2.
		/// </summary>
		public float AngularAccelerationUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return angularAccelerationUpper;
			}
		}

		/// <summary>
		/// Metric: Maximum angular deceleration of character in rad / s^2.
		/// Less than attribute value = too slow.
		/// </summary>
		public float AngularDecelerationLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return angularDecelerationLower;
			}
		}

		/// <summary>
		/// Metric: Maximum angular deceleration of character in rad / s^2.
		/// Greater than attribute value = too fast.
		/// </summary>
		public float AngularDecelerationUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return angularDecelerationUpper;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable walk speed of character in m / s.
		/// </summary>
		public float WalkSpeedLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return walkSpeedLower;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable walk speed of character in m / s.
		/// </summary>
		public float WalkSpeedUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return walkSpeedUpper;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable run speed of character in m / s.
		/// </summary>
		public float RunSpeedLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return runSpeedLower;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable run speed of character in m / s.
		/// </summary>
		public float RunSpeedUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return runSpeedUpper;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable walk backward speed of character in m / s.
		/// </summary>
		public float WalkBackwardSpeedLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return walkBackwardSpeedLower;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable walk backward speed of character in m / s.
		/// </summary>
		public float WalkBackwardSpeedUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return walkBackwardSpeedUpper;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable side step speed of character in m / s.
		/// </summary>
		public float SideStepSpeedLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sideStepSpeedLower;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable side step speed of character in m / s.
		/// </summary>
		public float SideStepSpeedUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sideStepSpeedUpper;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable turn speed of character in rad / s.
		/// </summary>
		public float TurnSpeedLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return turnSpeedLower;
			}
		}

		/// <summary>
		/// Metric: Maximum attainable turn speed of character in rad / s.
		/// </summary>
		public float TurnSpeedUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return turnSpeedUpper;
			}
		}

		public float MovementAnimationSpeedLower
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return movementAnimationSpeedLower;
			}
		}

		public float MovementAnimationSpeedUpper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return movementAnimationSpeedUpper;
			}
		}

		/// <summary>
		/// Maps each animation to the guid of its file.
		/// </summary>
		public Dictionary<CharacterAnimation, Guid> AnimationGuids
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Return the animation guid dictionary.
				return animationGuids;
			}
		}

		/// <summary>
		/// The pathname for the interaction thumbnail file.
		/// </summary>
		public string InteractionThumbnailPathName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Get the compressed header for the interaction thumbnail and character guids:
				CompressedFileHeader thumbnailHeader = textureCompressedFileHeaderMap[interactionThumbnailGuid];

				// Add the library and character path name to the beginning of the thumbnail name.
				string thumbPathName = Path.Combine(
					"Thumbnails", "Characters",
					characterGuid.ToString(),
					thumbnailHeader.FileName);

				// Return the thumbnail path name.
				return thumbPathName;
			}
		}

		#endregion

		#region File Adding Methods

		/// <summary>
		/// Adds a model file path name to the model file handling system.
		/// </summary>
		/// <param name="pathName">The path to the model file.</param>
		/// <returns>Guid that is assigned to this file.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Guid AddModelFileHeaderData(string pathName)
		{
			// Create the GUID for this file.
			Guid fileGuid = Guid.NewGuid();

			// Add the file to the model compressed file header map.
			modelCompressedFileHeaderMap.Add(fileGuid, new CompressedFileHeader(pathName));

			// Return the newly created GUID.
			return fileGuid;
		}

		/// <summary>
		/// Adds a texture file path name to the texture file handling system.
		/// </summary>
		/// <param name="pathName">The path to the texture file.</param>
		/// <returns>Guid that is assigned to this file.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Guid AddTextureFileHeaderData(string pathName)
		{
			// Create the GUID for this file.
			Guid fileGuid = Guid.NewGuid();

			// Add the file to the texture compressed file header map.
			textureCompressedFileHeaderMap.Add(fileGuid, new CompressedFileHeader(pathName));

			// Return the newly created GUID.
			return fileGuid;
		}

		/// <summary>
		/// Adds an animation file path name to the animation file handling system.
		/// </summary>
		/// <param name="pathName">The path to the animation file.</param>
		/// <returns>Guid that is assigned to this file.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Guid AddAnimationFileHeaderData(string pathName)
		{
			// Create the GUID for this file.
			Guid fileGuid = Guid.NewGuid();

			// Add the file to the animation compressed file header map.
			animationCompressedFileHeaderMap.Add(fileGuid, new CompressedFileHeader(pathName));

			// Return the newly created GUID.
			return fileGuid;
		}

		/// <summary>
		/// Adds a file into the compressed data map, with the pathName of the file and guid
		/// stored in a key value pair.
		/// </summary>
		/// <param name="guid">Guid of the file.</param>
		/// <param name="header">The file header of the file to add compressed data for.</param>
		/// <remarks>The key-value pair MUST already exist.</remarks>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddFileToCompressedData(Guid guid, CompressedFileHeader header)
		{
			// Create the file and add it to the map.
			compressedFileDataMap.Add(guid, CompressedFile.Compress(
				header.OriginalPathName));
		}

		#endregion

		/// <summary>
		/// Private constructor, used within this class's cs file.
		/// </summary>
		private CompiledCharacterFile()
		{
		}

		/// <summary>
		/// The GUID of the character.
		/// </summary>
		private Guid characterGuid = Guid.Empty;

		/// <summary>
		/// The name of the character.
		/// </summary>
		private string name = "";

		/// <summary>
		/// Description of the character.
		/// </summary>
		private string description = "";

		/// <summary>
		/// The thumbnail for the character converted to a byte array for serialization.
		/// </summary>
		private byte [] thumbnailData = null;

		/// <summary>
		/// The guid of the model.
		/// </summary>
		private Guid modelGuid = Guid.Empty;

		/// <summary>
		/// The guid of the geometry.
		/// </summary>
		private Guid geometryGuid = Guid.Empty;

		#region Model Metrics (serialized in the character file header)
		private float accelerationLower;
		private float accelerationUpper;
		private float decelerationLower;
		private float decelerationUpper;
		private float angularAccelerationLower;
		private float angularAccelerationUpper;
		private float angularDecelerationLower;
		private float angularDecelerationUpper;
		private float walkSpeedLower;
		private float walkSpeedUpper;
		private float runSpeedLower;
		private float runSpeedUpper;
		private float walkBackwardSpeedLower;
		private float walkBackwardSpeedUpper;
		private float sideStepSpeedLower;
		private float sideStepSpeedUpper;
		private float turnSpeedLower;
		private float turnSpeedUpper;
		private float movementAnimationSpeedLower;
		private float movementAnimationSpeedUpper;
		#endregion

		/// <summary>
		/// The guid of the interaction thumbnail used for this character.
		/// </summary>
		private Guid interactionThumbnailGuid = Guid.Empty;

		/// <summary>
		/// Maps the type of animation into a GUID that can be used to lookup the compressed file header.
		/// </summary>
		private Dictionary<CharacterAnimation, Guid> animationGuids = new Dictionary<CharacterAnimation,Guid>();

		private List<Guid> dependentFileGuids = new List<Guid>(); // Any file which is not the (model, geometry and thumbnail)

		private Dictionary<Guid, CompressedFileHeader> modelCompressedFileHeaderMap = new Dictionary<Guid, CompressedFileHeader>();
		private Dictionary<Guid, CompressedFileHeader> textureCompressedFileHeaderMap = new Dictionary<Guid, CompressedFileHeader>();
		private Dictionary<Guid, CompressedFileHeader> animationCompressedFileHeaderMap = new Dictionary<Guid, CompressedFileHeader>();

		private Dictionary<Guid, CompressedFile> compressedFileDataMap = new Dictionary<Guid, CompressedFile>();

		/// <summary>
		/// Path name to the actual compiled character file (used for re-extraction).
		/// </summary>
		private string loadedPathName = "";

		/// <summary>
		/// Current version of the character file - needs to increase each
		/// time a change to the format is made.
		/// 
		/// ***********************************************
		/// *** You need to increase this version number if you
		/// *** change the structure of what's serialized in 
		/// *** this class.
		/// **********************************************
		/// </summary>
		private static uint currentVersion = 1;
	}
}
