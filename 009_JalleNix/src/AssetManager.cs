using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Materials;
using Dratavex.Utils;

namespace JalleNix
{
	/// <summary>
	/// Wrapper class for managing asset lists.
	/// </summary>
	public class AssetManager
	{
		/// <summary>
		/// A list of the player characters.
		/// </summary>
		List<CharacterFile> characterFiles;

		/// <summary>
		/// A list of named environment files.
		/// </summary>
		List<EnvironmentFile> environmentFiles;

		/// <summary>
		/// A list of object files.
		/// </summary>
		List<ObjectFile> objectFiles;

		/// <summary>
		/// A list of any video-containing object files.
		/// </summary>
		List<string> videoObjects;

		//a collection of asset paths
		Dictionary<Guid, string> compiledAssetPathNames;

		/// <summary>
		/// A list of compiled character files.
		/// </summary>
		List<CompiledCharacterFile> compiledCharacterFiles;

		/// <summary>
		/// A dictionary<String fileName, int index> to efficiently retrieve the cached
		/// compiled character files
		/// </summary>
		Dictionary<string, int> compiledCharacterIndices;

		/// <summary>
		/// A list of compiled environments
		/// </summary>
		List<CompiledEnvironmentFile> compiledEnvironmentFiles;

		/// <summary>
		/// A dictionary<String fileName, int index> to efficiently retrieve the cached
		/// compiled environment files
		/// </summary>
		Dictionary<string, int> compiledEnvironmentIndices;

		/// <summary>
		/// A list of compiled object files
		/// </summary>
		List<CompiledObjectFile> compiledObjectFiles;

		/// <summary>
		/// A dictionary<String fileName, int index> to efficiently retrieve the cached
		/// compiled object files.
		/// </summary>
		Dictionary<string, int> compiledObjectIndices;

		/// <summary>
		/// A list of compiled billboards
		/// </summary>
		List<CompiledBillboardFile> compiledBillboardFiles;

		/// <summary>
		/// A dictionary<String fileName, int index> to efficiently retrieve the cached
		/// billboards.
		/// </summary>
		Dictionary<string, int> compiledBillboardIndices;

		/// <summary>
		/// A singleton instance of the asset manager
		/// </summary>
		private static AssetManager instance;

		/// <summary>
		/// Creates the collections required to manage assets.
		/// </summary>
		public AssetManager()
		{
			// Every list is paired with its index dictionary, which maps a lowercased full path to
			// a position in that list. The two must always be cleared and added to together, or
			// the stored indices will point at the wrong entries.
			characterFiles = new List<CharacterFile>();
			environmentFiles = new List<EnvironmentFile>();
			objectFiles = new List<ObjectFile>();
			videoObjects = new List<string>();
			compiledAssetPathNames = new Dictionary<Guid, string>();
			compiledCharacterFiles = new List<CompiledCharacterFile>();
			compiledCharacterIndices = new Dictionary<string, int>();
			compiledEnvironmentFiles = new List<CompiledEnvironmentFile>();
			compiledObjectFiles = new List<CompiledObjectFile>();
			compiledObjectIndices = new Dictionary<string, int>();
			compiledBillboardFiles = new List<CompiledBillboardFile>();
			compiledBillboardIndices = new Dictionary<string, int>();
			// The most recently constructed manager becomes the shared Instance. Instance is null
			// until the first one is built.
			instance = this;

			// This must be created before any compiled environment load, because
			// LoadCompiledEnvironments clears it.
			compiledEnvironmentIndices = new Dictionary<string, int>();
		}

		/// <summary>
		/// Loads all of the asset files and reports the results to the provided report.
		/// </summary>
		/// <param name="report">The report to log the load results to.</param>
		/// <returns>True if all the assets loaded successfully, false if there were errors.</returns>
		public bool LoadAndReportErrors(IReport report)
		{
			//assume success until shown otherwise
			bool success = true;

			// Every compiled file's guid is recorded here, and a file whose guid is already
			// present is skipped. Without this clear, a second load would find every guid from the
			// previous run and skip every compiled asset.
			compiledAssetPathNames.Clear();

			// The environment, character, object and video lists are only added to by their
			// loaders, so they are emptied here too, or a second load would list every asset twice.
			environmentFiles.Clear();
			characterFiles.Clear();
			objectFiles.Clear();
			videoObjects.Clear();

			//create the videos directory if it doesn't already exist
			CreateVideosDirectory();

			//load all of the environments
			success = this.LoadEnvironments(report) && success;

			//and the character
			success = this.LoadCharacters(report) && success;

			//and the objects
			success = this.LoadObjects(report) && success;

			//and finally the billboards
			if (!this.LoadCompiledBillboards(report))
			{
				success = false;
			}

			//return if the load run successfully
			return success;
		}

		public void Refresh()
		{
			// Only the compiled assets are rebuilt. The character, environment, object and video
			// lists are left as they are, and no errors are reported to the user.
			LoadAndExtractCompiledAssets();
		}

		/// <summary>
		/// Load and extract all the compiled assets. 
		/// </summary>
		private void LoadAndExtractCompiledAssets()
		{
			// Cleared before the compiled loaders run so that guids from the previous load don't
			// cause every compiled file to be skipped.
			compiledAssetPathNames.Clear();

			// The order matters because all four loaders share one guid table: when two compiled
			// files carry the same AssetGuid, the first one loaded wins and the later one is
			// silently dropped. Environments therefore take precedence over characters, then
			// objects, then billboards. A null report means problems go only to the log file.
			LoadCompiledEnvironments(null);
			LoadCompiledCharacters(null);
			LoadCompiledObjects(null);
			LoadCompiledBillboards(null);
		}


		/// <summary>
		/// Create the videos directory if it doesn't already exist.  This is a working directory
		/// for the user to put video files in, then factories link against
		/// </summary>
		private void CreateVideosDirectory()
		{
			// The path is built by string concatenation, so StartupPath is assumed not to end with
			// a separator.
			string folder = Path.Combine(Application.StartupPath, "Videos");

			//this silently fails if the directory already exists
			Directory.CreateDirectory(folder);
		}


		/// <summary>
		/// Load all of the environments.
		/// </summary>
		/// <param name="report">The report to log the load results to.</param>
		/// <returns>True if all the environments loaded successfully, false if there were errors.</returns>
		private bool LoadEnvironments(IReport report)
		{
			//assume success until we discover otherwise
			bool success = true;

			//make sure the environments folder exists, create it if it doesn't
			string folder = Path.Combine(Application.StartupPath, "Environments");
			// Creating the folder first means GetFiles returns an empty array on a fresh install
			// instead of throwing.
			Directory.CreateDirectory(folder);

			//get a list of the files to load
			string[] files = Directory.GetFiles(folder, "*.environment", SearchOption.TopDirectoryOnly);

			//add a sorted dictionary.  We use this because the next step is to check for name
			//collisions, and microsoft's GetFiles func doesn't return a sorted list
			SortedDictionary<string, EnvironmentFile> envDictionary = new SortedDictionary<string, EnvironmentFile>();

			//loop through the files
			foreach (string file in files)
			{
				//the environment file we just loaded
				EnvironmentFile envFile = null;

				//try to load the file
				try
				{
					// Any exception from Load is caught so that one bad file doesn't stop the rest
					// from loading. envFile stays null, and the file is left out of the
					// collection.
					envFile = EnvironmentFile.Load(file);
				}
				catch
				{
					string msg = string.Format("Unable to load environment file \"{0}\"", Path.GetFileName(file));
					string desc = string.Format("The authoring tool was unable to load the environment file at \"{0}\"."
												+ "  The file may be corrupt or may have been incorrectly copied into "
												+ "the environments folder", file);

					report.AddError(msg, desc);
					success = false;
				}


				//make sure we loaded a file
				if (null != envFile)
				{
					//we were able to load the file, try to add it to the collection

					try
					{
						// SortedDictionary.Add throws on a duplicate Name. The first file with a
						// given name is kept, and the later one is reported. The final list comes
						// out ordered by Name, not by file path.
						envDictionary.Add(envFile.Name, envFile);
					}
					catch
					{
						string msg = string.Format("Unable to add environment with name \"{0}\"", envFile.Name);
						string desc = string.Format("The authoring tool was unable to add the environment file at \"{0}\"."
							+ "  Another file at \"{1}\" was already added with the same name", file, envDictionary[envFile.Name].FilePath);
						report.AddError(msg, desc);
					}
				}
			}

			//copy our new dictionary to our collection
			foreach (KeyValuePair<string, EnvironmentFile> pair in envDictionary)
			{
				// The list is appended to, not replaced.
				environmentFiles.Add(pair.Value);
			}

			//Also load up the compiled environment files
			LoadCompiledEnvironments(report);

			//return if we loaded successfully
			return success;
		}

		/// <summary>
		/// Load all the compiled environment files.
		/// </summary>
		/// <param name="report">The report to log results to.</param>
		private void LoadCompiledEnvironments(IReport report)
		{
			//Make sure the compiled environment folder exists, create it if it doesn't.
			string compiledFolder = Path.Combine(Application.StartupPath, "Environments");
			// The compiled files share the Environments folder with the source files. Only the
			// files they extract go under Models\Environments.
			Directory.CreateDirectory(compiledFolder);

			// Both collections are cleared together so that the indices stored below start from
			// zero again.
			compiledEnvironmentFiles.Clear();
			compiledEnvironmentIndices.Clear();

			//Get a list of the files to load
			string root = Application.StartupPath;
			string folder = Path.Combine(root, "Models", "Environments");
			string[] files = Directory.GetFiles(compiledFolder, "*.compiledenvironment", SearchOption.TopDirectoryOnly);
			//Loop through the files...
			foreach (string file in files)
			{
				//try to load the file
				try
				{
					CompiledEnvironmentFile compiledFile = CompiledEnvironmentFile.LoadHeader(file);

					// A duplicate guid is skipped without any error or log entry, so only the
					// first file with that guid is findable by path.
					if (!compiledAssetPathNames.ContainsKey(compiledFile.AssetGuid))
					{
						// Extract runs before anything is recorded. If it throws, the file is not
						// added to the list, its guid isn't claimed, and it gets no index.
						compiledFile.Extract(folder);

						//add this to our compiled environment collections
						compiledEnvironmentFiles.Add(compiledFile);
						compiledAssetPathNames.Add(compiledFile.AssetGuid, file);

						//also add the environment to the dictionary so we can efficiently retrieve later
						compiledEnvironmentIndices.Add(file.ToLower(), compiledEnvironmentFiles.Count - 1);
					}
				}
				catch (Exception e)
				{
					LogFile.Add("Failed to load environment \"{0}\"", new object[] { file });
					LogFile.Add(e.ToString());

					// Report is null on Refresh, in which case the failure goes only to the log.
					if (null != report)
					{
						string msg = string.Format("Unable to load compiled environment file \"{0}\"",
							Path.GetFileName(file));
						string desc = string.Format("The authoring tool was unable to load the environment file at \"{0}\"."
													+ "  The file may be corrupt.", file);

						report.AddError(msg, desc);
					}
				}
			}
		}


		/// <summary>
		/// Validate the dependencies of the given environment file.
		/// </summary>
		/// <param name="report">The report to log errors to.</param>
		/// <param name="envFile">The file to check</param>
		/// <returns>True if the dependencies are okay, false if there are errors.</returns>
		private bool ValidateEnvironmentFileDependencies(IReport report, EnvironmentFile envFile)
		{
			//a list for any error messages we get
			List<string> loadErrors;

			//the path of the model file we need to load
			string modelPath;

			string filePath;

			//the model file is stored relative to the models directory
			modelPath = Application.StartupPath + "\\models\\" + envFile.MainModelFileName;

			//make sure we have the relevent model file.  This doesn't load the file
			//or verify the data contained in them
			loadErrors = new List<string>();
			// This only checks that the files exist. Every missing file is collected, so one
			// report can list all of them.
			if (!File.Exists(modelPath))
			{
				//haven't found the model file, add an error to our collection
				loadErrors.Add(string.Format("Dependant file at \"{0}\" is missing", modelPath));
			}

			//make sure we have the relevant geometry file
			filePath = Application.StartupPath + "\\models\\" + envFile.GeometryFileName;
			if (!File.Exists(filePath))
			{
				//haven't found the file, add an error to our collection
				loadErrors.Add(string.Format("Dependant file at \"{0}\" is missing", filePath));
			}

			//loop through the additional model files
			foreach (string additionalModelRelPath in envFile.AdditionalModelFileNames)
			{
				//the full path to the model file
				string fullModelPath = Application.StartupPath + "\\models\\" + additionalModelRelPath;

				//make sure the model file exists
				if (!File.Exists(fullModelPath))
				{
					//didn't find the model file, add an errors to our collection
					loadErrors.Add(string.Format("Dependant file at \"{0}\" is missing", fullModelPath));
				}
			}


			//if we have any errors, print an error message for
			//the environment file
			if (loadErrors.Count > 0)
			{
				// All missing dependencies for the asset are grouped under a single error.
				this.ReportAssetLoadErrors(report, envFile.FilePath, loadErrors);
			}

			//return if we have the dependencies
			return loadErrors.Count == 0;
		}

		public CompiledEnvironmentFile GetCompiledEnvironment(string filePath)
		{
			try
			{
				CompiledEnvironmentFile compiledEnvironmentFile;
				// Relative paths are taken as relative to the startup folder, so that they match
				// the full-path keys built while loading.
				if (!Path.IsPathRooted(filePath))
				{
					filePath = Path.Combine(Application.StartupPath, filePath);
				}
				string exten = Path.GetExtension(filePath);
				// The extension comparison is case-sensitive. Any other extension returns null
				// without a lookup.
				if (exten == ".compiledenvironment")
				{
					// A path that was never loaded raises KeyNotFoundException, which is turned
					// into a null return below.
					int index = compiledEnvironmentIndices[filePath.ToLower()];
					compiledEnvironmentFile = compiledEnvironmentFiles[index];
				}
				else
				{
					return null;
				}
				return compiledEnvironmentFile;
			}
			catch (KeyNotFoundException)
			{
				CompiledEnvironmentFile nullEnv = null;
				return nullEnv;
			}
		}

		/// <summary>
		/// Loads all of the characters.
		/// </summary>
		/// <param name="report">The report to log the load results to.</param>
		/// <returns>True if all the characters loaded successfully, false if there were errors.</returns>
		private bool LoadCharacters(IReport report)
		{
			//assume success until we discover otherwise
			bool success = true;

			//make sure the character folder exists, create it if it doesn't
			string folder = Path.Combine(Application.StartupPath, "Characters");
			Directory.CreateDirectory(folder);

			//get a list of the files to load
			string[] files = Directory.GetFiles(folder, "*.character", SearchOption.TopDirectoryOnly);

			//add a sorted dictionary.  We use this because the next step is to check for name
			//collisions, and microsoft's GetFiles func doesn't return a sorted list
			SortedDictionary<string, CharacterFile> charDictionary = new SortedDictionary<string, CharacterFile>();

			//loop through the files
			foreach (string file in files)
			{
				//the characters file we're loading
				CharacterFile charFile = null;

				//try to load the file
				try
				{
					charFile = CharacterFile.Load(file);
				}
				catch
				{
					string msg = string.Format("Unable to load character file \"{0}\"", Path.GetFileName(file));
					string desc = string.Format("The authoring tool was unable to load the character file at \"{0}\"."
												+ "  The file may be corrupt or may have been incorrectly copied into "
												+ "the characters folder", file);

					report.AddError(msg, desc);
					success = false;
				}


				//make sure we loaded a file, and validate that we have any dependencies
				bool valid = (null != charFile) && this.ValidateCharacterFileDependencies(report, charFile);
				success = valid && success;
				if (valid)
				{
					//we were able to load the file, try to add it to the collection
					try
					{
						// A duplicate Name keeps the first character and reports the later file.
						// The list ends up ordered by Name.
						charDictionary.Add(charFile.Name, charFile);
					}
					catch
					{
						string msg = string.Format("Unable to add character with name \"{0}\"", charFile.Name);
						string desc = string.Format("The authoring tool was unable to add the character file at \"{0}\"."
							+ "  Another file at \"{1}\" was already added with the same name", file, charDictionary[charFile.Name].FilePath);
						report.AddError(msg, desc);
					}
				}
			}


			//copy our new dictionary to our collection
			foreach (KeyValuePair<string, CharacterFile> pair in charDictionary)
			{
				characterFiles.Add(pair.Value);
			}


			//also load the compiled character files
			LoadCompiledCharacters(report);


			//return if we loaded successfully
			return success;
		}

		/// <summary>
		/// Load all of the compiled character files.
		/// </summary>
		/// <param name="report">The report to log results to.</param>
		private void LoadCompiledCharacters(IReport report)
		{
			//make sure the compiled character folder exists, create it if it doesn't
			string compiledFolder = Path.Combine(Application.StartupPath,
								  "Characters");
			Directory.CreateDirectory(compiledFolder);

			compiledCharacterFiles.Clear();
			compiledCharacterIndices.Clear();

			//get a list of the files to load
			string root = Application.StartupPath;
			string folder = Path.Combine(root, "Models", "Characters");
			string thumbnails24Folder = Path.Combine(root,
									  "Textures", "Thumbnails", "Characters");
			string animationFolder = Path.Combine(Application.StartupPath, "Animations");
			string[] files = Directory.GetFiles(compiledFolder, "*.compiledcharacter", SearchOption.TopDirectoryOnly);

			//loop through the files...
			foreach (string file in files)
			{
				//try to load the file
				try
				{
					CompiledCharacterFile compiledFile = CompiledCharacterFile.LoadHeader(file);

					// A guid that has already been claimed, possibly by a compiled environment,
					// causes this character to be skipped without any report.
					if (!compiledAssetPathNames.ContainsKey(compiledFile.AssetGuid))
					{
						// Model files, thumbnails and animations are each extracted to their own
						// folder. A throw here leaves the file out of every collection.
						compiledFile.Extract(folder, thumbnails24Folder, animationFolder);

						//add this to our compiled character collections
						compiledCharacterFiles.Add(compiledFile);
						compiledAssetPathNames.Add(compiledFile.AssetGuid, file);

						//also add the character to the dictionary so we can efficiently retrieve later
						compiledCharacterIndices.Add(file.ToLower(), compiledCharacterFiles.Count - 1);
					}
				}
				catch (Exception e)
				{
					LogFile.Add("Failed to load character \"{0}\"", new object[] { file });
					LogFile.Add(e.ToString());

					if (null != report)
					{
						string msg = string.Format("Unable to load compiled character file \"{0}\"",
							Path.GetFileName(file));
						string desc = string.Format("The authoring tool was unable to load the character file at \"{0}\"."
													+ "  The file may be corrupt.", file);

						report.AddError(msg, desc);
					}
				}
			}
		}

		/// <summary>
		/// Validate the dependencies of the given characters.
		/// </summary>
		/// <param name="report">The report to log errors to.</param>
		/// <param name="file">The file to check</param>
		/// <returns>True if the dependencies are okay, false if there are errors.</returns>
		private bool ValidateCharacterFileDependencies(IReport report, CharacterFile file)
		{
			//a list for any error messages we get
			List<string> loadErrors;

			//the path of the model file we need to load
			string modelPath;

			//the model file is stored relative to the models directory
			modelPath = Application.StartupPath + "\\models\\" + file.MainModelFileName;

			//make sure we have the relevent model file.  This doesn't load the file
			//or verify the data contained in them
			loadErrors = new List<string>();
			if (!File.Exists(modelPath))
			{
				//haven't found the model file, add an error to our collection
				loadErrors.Add(string.Format("Dependant file at \"{0}\" is missing", modelPath));
			}

			//make sure we have the relevant geometry file
			string geoPath = Application.StartupPath + "\\models\\" + file.GeometryFileName;
			if (!File.Exists(geoPath))
			{
				//haven't found the file, add an error to our collection
				loadErrors.Add(string.Format("Dependant file at \"{0}\" is missing", geoPath));
			}


			//make sure we have the 2nd thumbnail file
			string thumbPath = Application.StartupPath + "\\textures\\" + file.Thumbnail2Filename;	
			if (!File.Exists(thumbPath))
			{
				//haven't found the file, add an error to our collection
				loadErrors.Add(string.Format("Dependant file at \"{0}\" is missing", thumbPath));
			}



			//if we have any errors, print an error message for
			//the character file
			if (loadErrors.Count > 0)
			{
				this.ReportAssetLoadErrors(report, file.FilePath, loadErrors);
			}

			//return if we have the dependencies
			return loadErrors.Count == 0;
		}

		/// <summary>
		/// Return the compiled character at the given file path.
		/// </summary>
		/// <param name="filePath">The path of the character to retrieve.</param>
		/// <returns>The compiled character file, may be null.</returns>
		public CompiledCharacterFile GetCompiledCharacter(string filePath)
		{
			try
			{
				CompiledCharacterFile compiledCharacter;

				// The path is rooted and lowercased the same way as the keys built in
				// LoadCompiledCharacters. Otherwise the lookup misses and null is returned.
				if (!Path.IsPathRooted(filePath))
				{
					filePath = Path.Combine(Application.StartupPath, filePath);
				}

				string exten = Path.GetExtension(filePath);
				if (exten == ".compiledcharacter")
				{
					int index = compiledCharacterIndices[filePath.ToLower()];
					compiledCharacter = compiledCharacterFiles[index];
				}
				else
				{
					return null;
				}
				return compiledCharacter;
			}
			catch (KeyNotFoundException)
			{
				CompiledCharacterFile nullCharFile = null;
				return nullCharFile;
			}
		}


		/// <summary>
		/// Loads all of the objects.
		/// </summary>
		/// <param name="report">The report to log the load results to.</param>
		/// <returns>True if all the object loaded successfully, false if there were errors.</returns>
		private bool LoadObjects(IReport report)
		{
			//assume success until we discover otherwise
			bool success = true;

			//make sure the object folder exists, create it if it doesn't
			string folder = Path.Combine(Application.StartupPath, "Objects");
			Directory.CreateDirectory(folder);

			//get a list of the files to load
			string[] files = Directory.GetFiles(folder, "*.object", SearchOption.TopDirectoryOnly);

			//add a sorted dictionary.  We use this because the next step is to check for name
			//collisions, and microsoft's GetFiles func doesn't return a sorted list
			SortedDictionary<string, ObjectFile> objectDictionary = new SortedDictionary<string, ObjectFile>();

			//loop through the files
			foreach (string file in files)
			{
				//the object file we're loading
				ObjectFile objFile = null;

				//try to load the file
				try
				{
					objFile = ObjectFile.Load(file);
				}
				catch
				{
					string msg = string.Format("Unable to load object file \"{0}\"", Path.GetFileName(file));
					string desc = string.Format("The authoring tool was unable to load the object file at \"{0}\"."
												+ "  The file may be corrupt or may have been incorrectly copied into "
												+ "the objects folder", file);

					report.AddError(msg, desc);
					success = false;
				}


				//make sure we loaded a file, and validate that we have any dependencies
				bool valid = (null != objFile) && this.ValidateObjectFileDependencies(report, objFile);
				success = valid && success;
				if (valid)
				{
					//we were able to load the file, try to add it to the collection
					try
					{
						// The first object with a given Name is kept, and later duplicates are
						// reported.
						objectDictionary.Add(objFile.Name, objFile);
					}
					catch
					{
						string msg = string.Format("Unable to add object with name \"{0}\"", objFile.Name);
						string desc = string.Format("The authoring tool was unable to add the object file at \"{0}\"."
							+ "  Another file at \"{1}\" was already added with the same name", file, objectDictionary[objFile.Name].FilePath);
						report.AddError(msg, desc);
					}

					// This still runs when the name was a duplicate and the object was rejected,
					// so the rejected file's path is recorded as a video object too.
					if (objFile.VideoMaterial != "")
					{
						//this is a video object, construct the path name from the starup path
						//and the filepath, and strip off the redundant startupPath info
						string videoObjectName;
						// This turns "C:\App\Objects\Tv.object" into "objects\tv.object".
						// IsVideoObject compares only the file name part of this entry.
						videoObjectName = file.Replace(Application.StartupPath + "\\", "");

						//the file paths names are stored as lowercase, so make this one lowercase
						videoObjectName = videoObjectName.ToLower();


						//add this to our list of objects
						this.videoObjects.Add(videoObjectName);
					}
				}
			}


			//copy our new dictionary to our collection
			foreach (KeyValuePair<string, ObjectFile> pair in objectDictionary)
			{
				objectFiles.Add(pair.Value);
			}


			//also load the compiled object files
			LoadCompiledObjects(report);

			//return if we loaded successfully
			return success;
		}


		/// <summary>
		/// Load all of the compiled object files.
		/// </summary>
		/// <param name="report">The report to log results to.</param>
		private void LoadCompiledObjects(IReport report)
		{
			//make sure the compiled object folder exists, create it if it doesn't
			string compiledFolder = Path.Combine(Application.StartupPath, "Objects");
			Directory.CreateDirectory(compiledFolder);

			compiledObjectFiles.Clear();
			compiledObjectIndices.Clear();

			//get a list of the files to load
			string root = Application.StartupPath;
			string folder = Path.Combine(root, "Models", "Objects");
			string thumnbnailsFolder = Path.Combine(root, "Textures", "Thumbnails", "Objects");
			string[] files = Directory.GetFiles(compiledFolder, "*.compiledobject", SearchOption.TopDirectoryOnly);

			//loop through the files...
			foreach (string file in files)
			{
				//try to load the file
				try
				{
					CompiledObjectFile compiledFile = CompiledObjectFile.LoadHeader(file);

					// Guids already claimed by environments or characters take precedence, and the
					// object is skipped silently.
					if (!compiledAssetPathNames.ContainsKey(compiledFile.AssetGuid))
					{
						compiledFile.Extract(folder, thumnbnailsFolder);

						//add this to our compiled object collections
						compiledObjectFiles.Add(compiledFile);
						compiledAssetPathNames.Add(compiledFile.AssetGuid, file);

						//also add the object to the dictionary so we can efficiently retrieve later
						compiledObjectIndices.Add(file.ToLower(), compiledObjectFiles.Count - 1);
					}
				}
				catch (Exception e)
				{
					LogFile.Add("Failed to load object \"{0}\"", new object[] { file });
					LogFile.Add(e.ToString());

					if (null != report)
					{
						string msg = string.Format("Unable to load compiled object file \"{0}\"",
							Path.GetFileName(file));
						string desc = string.Format("The authoring tool was unable to load the object file at \"{0}\"."
													+ "  The file may be corrupt.", file);

						report.AddError(msg, desc);
					}
				}
			}
		}

		/// <summary>
		/// Validate the dependencies of the given object.
		/// </summary>
		/// <param name="report">The report to log errors to.</param>
		/// <param name="file">The file to check</param>
		/// <returns>True if the dependencies are okay, false if there are errors.</returns>
		private bool ValidateObjectFileDependencies(IReport report, ObjectFile file)
		{
			//a list for any error messages we get
			List<string> loadErrors;

			//the path of the model file we need to load
			string geoPath = Application.StartupPath + "\\models\\" + file.MainModelFileName;

			//make sure we have the relevent model file.  This doesn't load the file
			//or verify the data contained in them
			loadErrors = new List<string>();
			if (!File.Exists(geoPath))
			{
				//haven't found the model file, add an error to our collection
				loadErrors.Add(string.Format("Dependant file at \"{0}\" is missing", geoPath));
			}

			//make sure we have the relevant geometry file
			if (file.GeometryFileName.Length > 0)
			{
				geoPath = Application.StartupPath + "\\models\\" + file.GeometryFileName;

				//.p3d models are stored relative to the startup path
				if (Path.GetExtension(file.GeometryFileName).ToLower() == ".p3d")
				{
					// A .p3d geometry path is resolved from the startup folder itself, for example
					// "Models\Props\box.p3d" becomes "<startup>\Models\Props\box.p3d", not from
					// the models folder.
					geoPath = Application.StartupPath + "\\" + file.GeometryFileName;
				}

				if (!File.Exists(geoPath))
				{
					//haven't found the file, add an error to our collection
					loadErrors.Add(string.Format("Dependant file at \"{0}\" is missing", geoPath));
				}
			}


			//make sure we have the interaction thumbnail file
			geoPath = Application.StartupPath + "\\textures\\" + file.InteractionThumbnailFilename;
			if (!File.Exists(geoPath))
			{
				//haven't found the file, add an error to our collection
				loadErrors.Add(string.Format("Dependant file at \"{0}\" is missing", geoPath));
			}



			//if we have any errors, print an error message for
			//the object file
			if (loadErrors.Count > 0)
			{
				this.ReportAssetLoadErrors(report, file.FilePath, loadErrors);
			}

			//return if we have the dependencies
			return loadErrors.Count == 0;
		}

		/// <summary>
		/// Return the compiled object at the given file path.
		/// </summary>
		/// <param name="filePath">The path of the object to retrieve.</param>
		/// <returns>The compiled object file, may be null.</returns>
		public CompiledObjectFile GetCompiledObject(string filePath)
		{
			try
			{
				CompiledObjectFile file;

				// This uses the same normalisation as the loader keys: the path is rooted at the
				// startup folder, then lowercased, and the extension must match exactly.
				if (!Path.IsPathRooted(filePath))
				{
					filePath = Path.Combine(Application.StartupPath, filePath);
				}

				string exten = Path.GetExtension(filePath);
				if (exten == ".compiledobject")
				{
					int index = compiledObjectIndices[filePath.ToLower()];
					file = compiledObjectFiles[index];
				}
				else
				{
					return null;
				}
				return file;
			}
			catch (KeyNotFoundException)
			{
				CompiledObjectFile nullObjFile = null;
				return nullObjFile;
			}
		}

		/// <summary>
		/// Return the compiled billboard at the given file path.
		/// </summary>
		/// <param name="filePath">The path of the billboard to retrieve.</param>
		/// <returns>The compiled billboard file, may be null.</returns>
		public CompiledBillboardFile GetCompiledBillboard(string filePath)
		{
			try
			{
				CompiledBillboardFile file;
				// Relative billboard paths resolve against the startup folder, in the same way as
				// the other compiled lookups.
				if (!Path.IsPathRooted(filePath))
				{
					filePath = Path.Combine(Application.StartupPath, filePath);
				}
				string exten = Path.GetExtension(filePath);
				if (exten == ".compiledbillboard")
				{
					int index = compiledBillboardIndices[filePath.ToLower()];
					file = compiledBillboardFiles[index];
				}
				else
				{
					return null;
				}
				return file;
			}
			catch (KeyNotFoundException)
			{
				CompiledBillboardFile nullObjFile = null;
				return nullObjFile;
			}
		}

		/// <summary>
		/// Load all of the compiled billboard files.
		/// </summary>
		/// <param name="report">The report to log results to.</param>
		/// <returns>True if all the billboards loaded successfully, false if there were errors.</returns>
		private bool LoadCompiledBillboards(IReport report)
		{
			// Unlike the other compiled loaders, this one reports a result. The result becomes
			// false if any billboard file throws. Files skipped for a duplicate guid do not count
			// as errors.
			bool errors = false;
			//Make sure the compiled billboard folder exists, create it if it doesn't.
			string compiledFolder = Path.Combine(Application.StartupPath, "Billboards");
			Directory.CreateDirectory(compiledFolder);

			compiledBillboardFiles.Clear();
			compiledBillboardIndices.Clear();

			//Get a list of the files to load
			string textureFolder = Path.Combine(Application.StartupPath, "Textures", "Billboards");
			string folder = Path.Combine(Application.StartupPath, "Models", "Billboards");
			string[] files = Directory.GetFiles(compiledFolder, "*.compiledbillboard", SearchOption.TopDirectoryOnly);
			string file;
			//Loop through the files...
			foreach (string asset in files)
			{
				file = asset;
				//try to load the file
				try
				{
					CompiledBillboardFile compiledFile = CompiledBillboardFile.LoadHeader(file);

					if (!compiledAssetPathNames.ContainsKey(compiledFile.AssetGuid))
					{
						// The texture folder is passed first and the model folder second, which is
						// the reverse of the order the other Extract calls use.
						compiledFile.Extract(textureFolder, folder);

						//add this to our compiled billboard collections
						compiledBillboardFiles.Add(compiledFile);
						compiledAssetPathNames.Add(compiledFile.AssetGuid, file);
						// The key is the lowercased full path, and the value is the index of the
						// entry just added.
						compiledBillboardIndices.Add(file.ToLower(), compiledBillboardFiles.Count - 1);
					}
				}
				catch (Exception e)
				{
					LogFile.Add("Failed to load billboard \"{0}\"", new object[] { file });
					LogFile.Add(e.ToString());

					if (null != report)
					{
						string msg = string.Format("Unable to load compiled billboard file \"{0}\"",
							Path.GetFileName(file));
						string desc = string.Format("The authoring tool was unable to load the billboard file at \"{0}\"."
													+ "  The file may be corrupt.", file);

						report.AddError(msg, desc);
					}
					errors = true;
				}
			}

			return !errors;
		}

		/// <summary>
		/// This method exists only as a place to put temporary, hardcoded, test data.
		/// </summary>
		private void CreateHardcodedTempBillboard()
		{
			// One material object is shared by both frames below.
			Material frame1Mat = new Material();
			Texture overrideTex = new Texture();
			overrideTex.Name = "MyTex";
			frame1Mat.TextureMap.Value = overrideTex;
			frame1Mat.VertexColour.Value = true;

			CompiledBillboardFile compiledFile = new CompiledBillboardFile("Test", "Hard-coded billboard");
			CompiledBillboardFile.BillboardAnimation anim = compiledFile.CreateAnimation("Anim1");
			// The final argument of AddFrame is a float that differs for each frame.
			anim.AddFrame("Frame1", frame1Mat, 0.1f);
			anim.AddFrame("Frame2", frame1Mat, 0.2f);

			string myFakeFilePath = "z:\\sample.compiledbillboard";
			compiledBillboardFiles.Add(compiledFile);
			// A fixed path is registered for this in-memory billboard, so it can be found through
			// GetCompiledBillboard and GetCompiledAssetFilePath even though no file exists.
			compiledAssetPathNames.Add(compiledFile.AssetGuid, myFakeFilePath);
			compiledBillboardIndices.Add(myFakeFilePath.ToLower(), compiledBillboardFiles.Count - 1);
		}

		/// <summary>
		/// Export the given collection of assets to the given report.
		/// </summary>
		/// <param name="report">The report to log errors to.</param>
		/// <param name="pathName">The file that contained the errors</param>
		/// <param name="errors">The errors.</param>
		private void ReportAssetLoadErrors(IReport report, string pathName, List<string> errors)
		{
			// The title uses only the file name. The full paths appear in the description.
			string title = string.Format("Unable to load asset file \"{0}\"", Path.GetFileName(pathName));
			string desc = "";
			foreach (string error in errors)
			{
				// Each error goes on its own line, and the last one also ends in "\r\n". For two
				// errors this gives "a\r\nb\r\n".
				desc = desc + error + "\r\n";
			}

			report.AddError(title, desc);
		}

		/// <summary>
		/// Returns the full file path to the given compiled asset file.
		/// </summary>
		/// <param name="guid">The guid of the file to get.</param>
		/// <returns>The full file path, or an empty string if the given guid
		/// doesn't exist.</returns>
		public string GetCompiledAssetFilePath(Guid guid)
		{
			// An unknown guid returns an empty string, not null.
			string pathName = "";

			if (compiledAssetPathNames.ContainsKey(guid))
			{
				pathName = compiledAssetPathNames[guid];
			}

			return pathName;
		}

		/// <summary>
		/// Returns true if this object file is a video object, false if not.  For .object files
		/// this checks whether the file name was found in the "video objects" list, for
		/// .compiledobject files whether the compiled object has a video material.
		/// </summary>
		/// <param name="filePath">The path of the object file to check.</param>
		/// <returns>True if the object is a video object, false if not.</returns>
		public bool IsVideoObject(string filePath)
		{
			if (!Path.IsPathRooted(filePath))
			{
				filePath = Path.Combine(Application.StartupPath, filePath);
			}
			string exten = Path.GetExtension(filePath);
			// The extension comparison is case-sensitive. For a .object file, only the file name
			// is compared, so objects with the same file name in different folders are treated
			// alike.
			if (exten == ".object")
			{
				FileNameMatcher matcher = new FileNameMatcher();

				//grab the filename
				matcher.filename = Path.GetFileName(filePath).ToLower();
					

				//search for it
				List<string> founds = videoObjects.FindAll(matcher.Matches);
					
				// Any entry with a matching file name counts, including one recorded more than
				// once.
				return founds.Count != 0;
			}
			else if (exten == ".compiledobject")
			{
				try
				{
					// Compiled objects are looked up by the lowercased full path. An unknown path
					// means the object is not a video object.
					int index = compiledObjectIndices[filePath.ToLower()];
					CompiledObjectFile file = compiledObjectFiles[index];
					// An empty VideoMaterial means there is no video.
					return file.VideoMaterial != "";					
				}
				catch (KeyNotFoundException)
				{
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true if this compiled object file is a vertex animated object.
		/// Any other kind of file returns false.
		/// </summary>
		/// <param name="filePath">The path of the object file to check.</param>
		/// <returns>True if the object has vertex animation files, false if not.</returns>
		public bool IsVertexAnimatedObject(string filePath)
		{
			string exten;

			//if we don't have a root path, add the startup path
			if (!Path.IsPathRooted(filePath))
			{
				filePath = Path.Combine(Application.StartupPath, filePath);
			}
			exten = Path.GetExtension(filePath);
			// Only compiled objects can be vertex animated. Every other extension, and any unknown
			// path, returns false.
			if (exten == ".compiledobject")
			{
				try
				{
					int index = compiledObjectIndices[filePath.ToLower()];
					CompiledObjectFile file = compiledObjectFiles[index];
					// Any vertex animation entry, even a single one, makes the object count as
					// vertex animated.
					return file.VertexAniamtionFiles.Count > 0;						
						
				}
				catch (KeyNotFoundException)
				{
					return false;
				}
			}
			return false;
		}

		#region Properties

		/// <summary>
		/// The shared instance of the AssetManager
		/// </summary>
		public static AssetManager Instance
		{
			get
			{
				return instance;
			}
			// The setter is private, so only this class can replace the shared instance.
			private set
			{
				instance = value;
			}
		}

		/// <summary>
		/// A list of the player character files.
		/// </summary>
		public List<CharacterFile> CharacterFiles
		{
			get
			{
				// The live list is returned, not a copy, so callers' changes affect the manager
				// directly.
				return this.characterFiles;
			}
		}

		/// <summary>
		/// A list of named environment files.
		/// </summary>
		public List<EnvironmentFile> EnvironmentFiles
		{
			get
			{
				return this.environmentFiles;
			}
		}

		/// <summary>
		/// A list of object files.
		/// </summary>
		public List<ObjectFile> ObjectFiles
		{
			get
			{
				return this.objectFiles;
			}
		}

		/// <summary>
		/// A list of the video-containing object files.
		/// </summary>
		public List<string> VideoObjects
		{
			get
			{
				return this.videoObjects;
			}
		}

		/// <summary>
		/// A list of compiled character .compiledCharacter files.
		/// </summary>
		public List<CompiledCharacterFile> CompiledCharacterFiles
		{
			get
			{
				return this.compiledCharacterFiles;
			}
		}

		/// <summary>
		/// A list of compiled environment .compiledEnvironment files.
		/// </summary>
		public List<CompiledEnvironmentFile> CompiledEnvironmentFiles
		{
			get
			{
				return this.compiledEnvironmentFiles;
			}
		}

		/// <summary>
		/// A list of compiled object .compiledObject files.
		/// </summary>
		public List<CompiledObjectFile> CompiledObjectFiles
		{
			get
			{
				return this.compiledObjectFiles;
			}
		}

		/// <summary>
		/// A collection of asset paths for the compiled asset files.
		/// </summary>
		public Dictionary<Guid, string> CompiledAssetPathNames
		{
			get
			{
				// This is the live dictionary shared by all compiled asset types. Adding to it
				// from outside changes which compiled files the next load skips.
				return this.compiledAssetPathNames;
			}
		}

		/// <summary>
		/// The list of billboard animations.
		/// </summary>
		public List<CompiledBillboardFile> CompiledBillboardFiles
		{
			get
			{
				return compiledBillboardFiles;
			}
		}
		#endregion

		/// <summary>
		/// Helper class to support the Find operation in IsVideoObject.
		/// </summary>
		private sealed class FileNameMatcher
		{
			public string filename;

			public bool Matches(string path)
			{
				// Both sides of the comparison are lowercased, so the match ignores case and
				// compares file names only, for example "objects\tv.object" matches "TV.object".
				return Path.GetFileName(path).ToLower() == this.filename;
			}
		}
	}
}
