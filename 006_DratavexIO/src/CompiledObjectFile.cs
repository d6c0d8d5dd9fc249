using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;

using Dratavex.Error;
using Dratavex.Utils;

namespace Dratavex.IO
{
	/// <summary>
	/// Stores a description for a compiled object file in memory.
	/// </summary>
	public partial class CompiledObjectFile
	{
		private CompiledObjectFile()
		{
		}

		/// <summary>
		/// Initialises a new instance of the CompiledObjectFile using the supplied data.
		/// The file data is compressed into a new asset guid.
		/// </summary>
		/// <param name="name">The name of the compiled object file.</param>
		/// <param name="description">The description of the compiled objct file.</param>
		/// <param name="modelPath"></param>
		/// <param name="texturePaths"></param>
		public CompiledObjectFile(
			string name,
			string modelPathName,
			List<string> texturePathNames,
			string geometryPathName,
			string description,
			byte[] thumbnailData,
			string interactionThumbnailPathName,
			string videoMaterial,
			Dictionary<string, string> vertexAnimations)
		{
			Initialise(Guid.NewGuid(), name, modelPathName, texturePathNames, geometryPathName, description, thumbnailData, interactionThumbnailPathName, videoMaterial, vertexAnimations);
		}

		/// <summary>
		/// Initialises a new instance of the CompiledObjectFile using the suppied data.
		/// The file data is compressed into a new asset guid provided.
		/// </summary>
		public CompiledObjectFile(
			Guid guid,
			string name,
			string modelPathName,
			List<string> texturePathNames,
			string geometryPathName,
			string description,
			byte[] thumbnailData,
			string interactionThumbnailPathName,
			string videoMaterial,
			Dictionary<string, string> vertexAnimations)
		{
			Initialise(guid, name, modelPathName, texturePathNames, geometryPathName, description, thumbnailData, interactionThumbnailPathName, videoMaterial, vertexAnimations);
		}

		/// <summary>
		/// Initialises a new instance of the CompiledObjectFile using the suppied data.
		/// The file data is compressed into a new asset guid provided.
		/// </summary>
		private void Initialise(
			Guid guid,
			string name,
			string modelPathName,
			List<string> texturePathNames,
			string geometryPathName,
			string description,
			byte[] thumbnailData,
			string interactionThumbnailPathName,
			string videoMaterial,
			Dictionary<string, string> vertexAnimations)
		{
			this.objectGuid = guid;
			this.name = name;
			this.description = description;
			this.modelGuid = this.AddModelFileHeaderData(modelPathName);
			this.interactionThumbnailGuid = this.AddTextureFileHeaderData(interactionThumbnailPathName);
			this.videoMaterial = videoMaterial;

			// Material is added as a depedency
			string materialPath = Path.ChangeExtension(modelPathName, "mtrl");
			this.dependentFileGuids.Add(this.AddModelFileHeaderData(materialPath));

			// .. and all textures
			foreach (string path in texturePathNames)
			{
				this.dependentFileGuids.Add(this.AddModelFileHeaderData(path));
			}

			// Add additional geometry file
			if (geometryPathName != "")
			{
				this.geometryGuid = this.AddModelFileHeaderData(geometryPathName);
			}

			this.thumbnailData = thumbnailData;

			// Add vertex animations to header data collections
			Guid vertexAnimationGuid;
			foreach (KeyValuePair<string, string> vertexAnimation in vertexAnimations)
			{
				vertexAnimationGuid = this.AddVertexAnimationFileHeaderData(vertexAnimation.Value);

				// Add them into the dependentFileGuids so we can do a quick update check
				this.dependentFileGuids.Add(vertexAnimationGuid);

				// Map the guid to the animation name
				this.vertexAnimationNames.Add(vertexAnimationGuid, vertexAnimation.Key);
			}

			// Actually compress the file data
			foreach (KeyValuePair<Guid, CompressedFileHeader> pair in this.modelCompressedFileHeaderMap)
			{
				this.AddFileToCompressedData(pair.Key, pair.Value);
			}
			foreach (KeyValuePair<Guid, CompressedFileHeader> pair in this.textureCompressedFileHeaderMap)
			{
				this.AddFileToCompressedData(pair.Key, pair.Value);
			}
			foreach (KeyValuePair<Guid, CompressedFileHeader> pair in this.vertexAnimationCompressedFileHeaderMap)
			{
				this.AddFileToCompressedData(pair.Key, pair.Value);
			}
		}

		/// <summary>
		/// Loads a compiled object file (cof) from the disk and returns a new CompiledObjectFile instance.
		/// </summary>
		/// <param name="pathName">The absolute path name to the file to load.</param>
		/// <returns></returns>
		public static CompiledObjectFile LoadHeader(string pathName)
		{
			CompiledObjectFile coFile = default(CompiledObjectFile);

			BinaryFormatter binaryFormatter = default(BinaryFormatter);
			Stream stream = default(Stream);

			try
			{
				stream = File.OpenRead(pathName);
				binaryFormatter = new BinaryFormatter();
				binaryFormatter.Binder = new SavedFileBinder();

				// The first element is the version number, and must be checked before loading
				uint version = (uint)binaryFormatter.Deserialize(stream);
				if (version != currentVersion)
				{
					throw new ApplicationException("Invalid CompiledObjectFile version number");
				}

				// Create new CompiledObjectFile
				coFile = new CompiledObjectFile();

				coFile.objectGuid = (Guid)binaryFormatter.Deserialize(stream);
				coFile.name = (string)binaryFormatter.Deserialize(stream);
				coFile.description = (string)binaryFormatter.Deserialize(stream);
				coFile.modelGuid = (Guid)binaryFormatter.Deserialize(stream);
				coFile.geometryGuid = (Guid)binaryFormatter.Deserialize(stream);
				coFile.interactionThumbnailGuid = (Guid)binaryFormatter.Deserialize(stream);
				coFile.videoMaterial = (string)binaryFormatter.Deserialize(stream);
				coFile.thumbnailData = (byte[])binaryFormatter.Deserialize(stream);
				coFile.dependentFileGuids = (List<Guid>)binaryFormatter.Deserialize(stream);
				coFile.modelCompressedFileHeaderMap = (Dictionary<Guid, CompressedFileHeader>)binaryFormatter.Deserialize(stream);
				coFile.textureCompressedFileHeaderMap = (Dictionary<Guid, CompressedFileHeader>)binaryFormatter.Deserialize(stream);
				coFile.vertexAnimationCompressedFileHeaderMap = (Dictionary<Guid, CompressedFileHeader>)binaryFormatter.Deserialize(stream);
				coFile.vertexAnimationNames = (Dictionary<Guid, string>)binaryFormatter.Deserialize(stream);
				coFile.compressedFileDataMap = null;
				coFile.loadedPathName = pathName;
			}
			finally
			{
				if (stream != null) stream.Close();
			}

			return coFile;
		}

		/// <summary>
		/// Extracts only out of date objects from the COF file
		/// </summary>
		public void Extract(string modelPathName, string texturePathName)
		{
			List<Guid> outofDateTextures = null;

			if (modelPathName[modelPathName.Length - 1] != Path.DirectorySeparatorChar)
			{
				modelPathName += Path.DirectorySeparatorChar;
			}

			if (texturePathName[texturePathName.Length - 1] != Path.DirectorySeparatorChar)
			{
				texturePathName += Path.DirectorySeparatorChar;
			}

			// Check the models from the model header map
			foreach (KeyValuePair<Guid, CompressedFileHeader> pair in this.modelCompressedFileHeaderMap)
			{
				string fullPath = Path.Combine(modelPathName, this.objectGuid.ToString(), pair.Value.FileName);
				if (!this.IsFileUpToDate(fullPath, pair.Value))
				{
					if (outofDateTextures == null)
					{
						outofDateTextures = new List<Guid>();
					}
					outofDateTextures.Add(pair.Key);
				}
			}

			// Check the textures from the texture header map
			foreach (KeyValuePair<Guid, CompressedFileHeader> pair in this.textureCompressedFileHeaderMap)
			{
				string fileName = Path.Combine(texturePathName, this.objectGuid.ToString(), pair.Value.FileName);
				if (!this.IsFileUpToDate(fileName, pair.Value))
				{
					if (outofDateTextures == null)
					{
						outofDateTextures = new List<Guid>();
					}
					outofDateTextures.Add(pair.Key);
				}
			}

			foreach (KeyValuePair<Guid, CompressedFileHeader> pair in this.vertexAnimationCompressedFileHeaderMap)
			{
				string fileName = Path.Combine(modelPathName, this.objectGuid.ToString(), pair.Value.FileName);
				if (!this.IsFileUpToDate(fileName, pair.Value))
				{
					if (outofDateTextures == null)
					{
						outofDateTextures = new List<Guid>();
					}
					outofDateTextures.Add(pair.Key);
				}
			}

			// Get out of there if nothing is out of date!
			if (outofDateTextures == null || outofDateTextures.Count == 0)
			{
				return;
			}

			// Read the compressed file data from the file the header was loaded from, unless already in memory
			if (this.compressedFileDataMap == null)
			{
				LoadCompressedFileDataMap();
			}

			// If the guids are out of date, extract the files to the disk
			foreach (Guid fileGuid in outofDateTextures)
			{
				string pathName = "";
				CompressedFileHeader fileHeader = null;

				if (this.textureCompressedFileHeaderMap.ContainsKey(fileGuid))
				{
					fileHeader = this.textureCompressedFileHeaderMap[fileGuid];
					pathName = Path.Combine(texturePathName, this.objectGuid.ToString(), fileHeader.FileName);
				}
				else if (this.modelCompressedFileHeaderMap.ContainsKey(fileGuid))
				{
					fileHeader = this.modelCompressedFileHeaderMap[fileGuid];
					pathName = Path.Combine(modelPathName, this.objectGuid.ToString(), fileHeader.FileName);

				}
				else if (this.vertexAnimationCompressedFileHeaderMap.ContainsKey(fileGuid))
				{
					fileHeader = this.vertexAnimationCompressedFileHeaderMap[fileGuid];
					pathName = Path.Combine(modelPathName, this.objectGuid.ToString(), fileHeader.FileName);
				}
				else
				{
					// Invalid!
					continue;
				}

				this.compressedFileDataMap[fileGuid].Extract(pathName);

				File.SetLastWriteTime(pathName, DateTime.FromFileTime(fileHeader.LastWriteFileTime));
			}
		}

		/// <summary>
		/// Reads the compressed file data map from the file the header was loaded from.
		/// </summary>
		private void LoadCompressedFileDataMap()
		{
			BinaryFormatter iformatter = new BinaryFormatter();
			iformatter.Binder = new SavedFileBinder();
			Stream istream = File.OpenRead(this.loadedPathName);

			try
			{
				// Read up to the compressed file data section
				iformatter.Deserialize(istream); // 0
				iformatter.Deserialize(istream); // 1 
				iformatter.Deserialize(istream); // 2
				iformatter.Deserialize(istream); // 3
				iformatter.Deserialize(istream); // 4
				iformatter.Deserialize(istream); // 5
				iformatter.Deserialize(istream); // 6
				iformatter.Deserialize(istream); // 7
				iformatter.Deserialize(istream); // 8
				iformatter.Deserialize(istream); // 9
				iformatter.Deserialize(istream); // 10
				iformatter.Deserialize(istream); // 11
				iformatter.Deserialize(istream); // 12
				iformatter.Deserialize(istream); // 13

				// Read in the file data
				this.compressedFileDataMap = (Dictionary<Guid, CompressedFile>)iformatter.Deserialize(istream);

				this.loadedPathName = "";
			}
			finally
			{
				istream.Close();
			}
		}

		/// <summary>
		/// Saves the current COF data to the specified pathname.
		/// </summary>
		/// <param name="targetPathName">The pathname to save the COF file to.</param>
		/// <returns></returns>
		public bool Save(IReport errorReport, string targetPathName)
		{
			bool success = true;

			try
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				// A header-only load still has to write the compressed data, so read it in first
				if (this.compressedFileDataMap == null)
				{
					LoadCompressedFileDataMap();
				}
				using (Stream fileStream = File.Create(targetPathName))
				{
					binaryFormatter.Serialize(fileStream, CompiledObjectFile.currentVersion); // 0
					binaryFormatter.Serialize(fileStream, this.objectGuid); // 1
					binaryFormatter.Serialize(fileStream, this.name); // 2
					binaryFormatter.Serialize(fileStream, this.description); // 3
					binaryFormatter.Serialize(fileStream, this.modelGuid); // 4
					binaryFormatter.Serialize(fileStream, this.geometryGuid); // 5
					binaryFormatter.Serialize(fileStream, this.interactionThumbnailGuid); // 6
					binaryFormatter.Serialize(fileStream, this.videoMaterial); // 7
					binaryFormatter.Serialize(fileStream, this.thumbnailData); // 8
					binaryFormatter.Serialize(fileStream, this.dependentFileGuids); // 9
					binaryFormatter.Serialize(fileStream, this.modelCompressedFileHeaderMap); // 10
					binaryFormatter.Serialize(fileStream, this.textureCompressedFileHeaderMap); // 11
					binaryFormatter.Serialize(fileStream, this.vertexAnimationCompressedFileHeaderMap); // 12
					binaryFormatter.Serialize(fileStream, this.vertexAnimationNames); // 13
					binaryFormatter.Serialize(fileStream, this.compressedFileDataMap); // 14
				}
			}
			catch
			{
				errorReport.AddError("Unhandled exception during file save", "An unhandled error occured during the writing of the compiled object file.  Please contact Dratavex Learning for further assistance.");

				success = false;
			}

			return success;
		}

		/// <summary>
		/// Checks if the last write time of the specified path matches the last write
		/// time in the compressed file header.  If the file does not exist, it will
		/// always return false.
		/// </summary>
		private bool IsFileUpToDate(string targetPathName, CompressedFileHeader fileHeader)
		{
			if (File.Exists(targetPathName) == true) // Has the file already been extracted?
			{
				// Compare the file header last write time with the time on file
				DateTime fileLastWriteTime = File.GetLastWriteTime(targetPathName);
				long fileLastWriteFileTime = fileLastWriteTime.ToFileTime();

				if (fileLastWriteFileTime == fileHeader.LastWriteFileTime)
				{
					return true; // File is same as one in COF archive!  
				}

				// Make the out of date file writable so it can be replaced
				FileName.MakeFileWritable(targetPathName);
			}

			return false;
		}

		public Guid AssetGuid
		{
			get
			{
				return this.objectGuid;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public string Description
		{
			get
			{
				return this.description;
			}
		}

		public string VideoMaterial
		{
			get
			{
				return this.videoMaterial;
			}
		}

		public Image ThumbnailImage
		{
			get
			{
				// The stream stays open for the image's lifetime, as Image.FromStream requires.
				return Image.FromStream(new MemoryStream(this.thumbnailData));
			}
		}

		public byte[] ThumbnailData
		{
			get
			{
				return this.thumbnailData;
			}
		}

		public string ModelPathName
		{
			get
			{
				CompressedFileHeader modelHeader = this.modelCompressedFileHeaderMap[this.modelGuid];
				string pathName = Path.Combine("Objects", this.objectGuid.ToString(), modelHeader.FileName);

				return pathName;
			}
		}

		public string ModelName
		{
			get
			{
				CompressedFileHeader modelHeader = this.modelCompressedFileHeaderMap[this.modelGuid];
				return modelHeader.FileName;
			}
		}

		public string GeometryPathName
		{
			get
			{
				string pathName;

				if (this.geometryGuid != Guid.Empty)
				{
					CompressedFileHeader geometryHeader = this.modelCompressedFileHeaderMap[this.geometryGuid];
					pathName = Path.Combine("Objects", this.objectGuid.ToString(), geometryHeader.FileName);
				}
				else
				{
					return "";
				}

				return pathName;
			}
		}

		public string GeometryName
		{
			get
			{
				if (this.geometryGuid != Guid.Empty)
				{
					CompressedFileHeader geometryHeader = this.modelCompressedFileHeaderMap[this.geometryGuid];

					return geometryHeader.FileName;
				}
				else
				{
					return "";
				}
			}
		}

		public string InteractionThumbnailPathName
		{
			get
			{
				CompressedFileHeader interactionHeader = this.textureCompressedFileHeaderMap[this.interactionThumbnailGuid];
				string pathName = Path.Combine("Thumbnails", "Objects", this.objectGuid.ToString(), interactionHeader.FileName);
				return pathName;
			}
		}

		public List<string> VertexAniamtionFiles
		{
			get
			{
				List<string> files = new List<string>();
				foreach (KeyValuePair<Guid, CompressedFileHeader> pair in this.vertexAnimationCompressedFileHeaderMap)
				{
					files.Add(pair.Value.FileName);
				}
				return files;
			}
		}

		/// <summary>
		/// Adds a model file to the binary reader and adds additional header data.
		/// If the pathName already exists in another file map set, it will still be 
		/// added but a new guid will be returned.
		/// </summary>
		/// <param name="modelPath"></param>
		/// <returns></returns>
		private Guid AddModelFileHeaderData(string pathName)
		{
			Guid fileGuid = Guid.NewGuid();
			this.modelCompressedFileHeaderMap.Add(fileGuid, new CompressedFileHeader(pathName));
			return fileGuid;
		}

		private Guid AddTextureFileHeaderData(string pathName)
		{
			Guid fileGuid = Guid.NewGuid();
			this.textureCompressedFileHeaderMap.Add(fileGuid, new CompressedFileHeader(pathName));
			return fileGuid;
		}

		private Guid AddVertexAnimationFileHeaderData(string pathName)
		{
			Guid fileGuid = Guid.NewGuid();
			this.vertexAnimationCompressedFileHeaderMap.Add(fileGuid, new CompressedFileHeader(pathName));
			return fileGuid;
		}

		/// <summary>
		/// Adds a model file to the binary reader and adds additional header data.
		/// If the guid already exists in the header set, it will update the pathName
		/// with the new one.  This does not delete the previous file if it existed.
		/// </summary>
		/// <param name="modelPath"></param>
		/// <returns></returns>
		private Guid AddModelFileHeaderData(Guid guid, string pathName)
		{
			if (this.modelCompressedFileHeaderMap.ContainsKey(guid) == true)
			{
				this.modelCompressedFileHeaderMap[guid] = new CompressedFileHeader(pathName);
			}
			else
			{
				this.modelCompressedFileHeaderMap.Add(guid, new CompressedFileHeader(pathName));
			}

			return guid;
		}

		/// <summary>
		/// Adds a model file to the binary reader and adds additional header data.
		/// If the guid already exists in the header set, it will update the pathName
		/// with the new one.  This does not delete the previous file if it existed.
		/// </summary>
		/// <param name="modelPath"></param>
		/// <returns></returns>
		private Guid AddTextureFileHeaderData(Guid guid, string pathName)
		{
			if (this.textureCompressedFileHeaderMap.ContainsKey(guid) == true)
			{
				this.textureCompressedFileHeaderMap[guid] = new CompressedFileHeader(pathName);
			}
			else
			{
				this.textureCompressedFileHeaderMap.Add(guid, new CompressedFileHeader(pathName));
			}

			return guid;
		}

		private void AddFileToCompressedData(Guid guid, CompressedFileHeader header)
		{
			this.compressedFileDataMap.Add(guid, CompressedFile.Compress(header.OriginalPathName));
		}

		public Guid ObjectGuid
		{
			get
			{
				return this.objectGuid;
			}
		}

		// File Header
		private Guid objectGuid = Guid.Empty;
		private string name = "";
		private string description = "";
		private Guid modelGuid = Guid.Empty;
		private Guid geometryGuid = Guid.Empty;
		private Guid interactionThumbnailGuid = Guid.Empty;

		private string videoMaterial = "";

		/// <summary>
		/// Holds a series of file guids that the compiled object is composed of.
		/// </summary>
		private List<Guid> dependentFileGuids = new List<Guid>();

		// Models need to be restated for the header checking during the extraction phase
		private Dictionary<Guid, CompressedFileHeader> modelCompressedFileHeaderMap = new Dictionary<Guid, CompressedFileHeader>();
		private Dictionary<Guid, CompressedFileHeader> textureCompressedFileHeaderMap = new Dictionary<Guid, CompressedFileHeader>();

		private Dictionary<Guid, CompressedFileHeader> vertexAnimationCompressedFileHeaderMap = new Dictionary<Guid, CompressedFileHeader>();
		private Dictionary<Guid, string> vertexAnimationNames = new Dictionary<Guid, string>();

		// File Data
		private Dictionary<Guid, CompressedFile> compressedFileDataMap = new Dictionary<Guid, CompressedFile>();
		private byte[] thumbnailData;

		// File path that the header was loaded from (used to read the file data on extraction)
		private string loadedPathName = "";

		private static uint currentVersion = 0x00000001;
	}
}
