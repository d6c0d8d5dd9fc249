/*
 * Packs a billboard asset into one binary file: its name, description, thumbnail, frame
 * animations, texel rectangle, materials, and compressed copies of its textures and material
 * script. Save writes fifteen BinaryFormatter records in a fixed order, the last being the
 * compressed file blobs. LoadHeader reads the first fourteen records and skips the blobs. Extract
 * reopens the loaded file only when a target on disk is missing or has a different timestamp, and
 * reads the blobs then. Frames refer to materials by index into the shared Materials list, which
 * AddMaterial keeps free of duplicates.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Dratavex.Utils;
using Dratavex.Maths;
using Dratavex.Materials;
using Dratavex.Error;

namespace Dratavex.IO
{
	public partial class CompiledBillboardFile
	{
		/// <summary>
		/// One step of an animation. It holds a material by index into the owning file's Materials
		/// list rather than the material itself; GetMaterial resolves that index.
		/// </summary>
		[Serializable]
		public class BillboardFrame
		{
			private string name;
			private int materialIndex;
			private float time;

			internal BillboardFrame()
			{
			}
			public string Name { get { return this.name; } internal set { this.name = value; } }
			public int MaterialIndex { get { return this.materialIndex; } internal set { this.materialIndex = value; } }
			public float Time { get { return this.time; } internal set { this.time = value; } }
		}
		[Serializable]
		public partial class BillboardAnimation
		{
			private string name;
			private List<BillboardFrame> frames;
			/// <summary>
			/// Not serialized, so it is null right after deserialization until OnDeserialized
			/// restores it.
			/// </summary>
			[NonSerialized]
			private CompiledBillboardFile billboardFile;

			/// <summary>
			/// Restores the back-reference from the StreamingContext that LoadHeader sets to the
			/// file being loaded. Without that context, as in Extract's throw-away reads, it stays
			/// null, and AddFrame on such an animation would fail.
			/// </summary>
			[OnDeserialized]
			private void OnDeserialized(StreamingContext context)
			{
				this.billboardFile = context.Context as CompiledBillboardFile;
			}

			internal BillboardAnimation(string name, CompiledBillboardFile billboardFile)
			{
				this.Name = name;
				this.Frames = new List<BillboardFrame>();
				this.billboardFile = billboardFile;
			}

			/// <summary>
			/// The material goes through the owning file's AddMaterial, so frames that use equal
			/// materials share one index and one texture entry.
			/// </summary>
			public void AddFrame(string name, Material material, float time)
			{
				BillboardFrame f = new BillboardFrame();
				f.Name = name;
				f.MaterialIndex = this.billboardFile.AddMaterial(material);
				f.Time = time;
				this.Frames.Add(f);
			}
			public string Name { get { return this.name; } private set { this.name = value; } }
			public List<BillboardFrame> Frames { get { return this.frames; } private set { this.frames = value; } }
		}

		public float texU;
		public float texV;
		public float texWidth;
		public float texHeight;
		/// <summary>
		/// Set only by LoadHeader. Extract reopens this path to read the blobs, so extraction needs
		/// an instance that came from LoadHeader.
		/// </summary>
		private string loadedFilePath;
		// Loaded with Header
		private Dictionary<Guid, CompressedFileHeader> textureCompressedFileHeaderMap;

		// Not Loaded with Header
		private Dictionary<Guid, CompressedFile> compressedFileDataMap;

		/// <summary>
		/// Key of the script's blob in compressedFileDataMap, next to the texture guids.
		/// </summary>
		private Guid billboardMaterialScriptFileGuid;
		private CompressedFileHeader billboardMaterialScriptFileHeader;

		private Guid assetGuid;
		private string name;
		private string description;
		private byte[] thumbnailData;

		private List<BillboardAnimation> animations;
		private List<Material> materials;

		public Guid AssetGuid { get { return this.assetGuid; } private set { this.assetGuid = value; } }
		public string Name { get { return this.name; } private set { this.name = value; } }
		public string Description { get { return this.description; } private set { this.description = value; } }
		public byte[] ThumbnailData { get { return this.thumbnailData; } private set { this.thumbnailData = value; } }
		public List<BillboardAnimation> Animations { get { return this.animations; } private set { this.animations = value; } }
		public List<Material> Materials { get { return this.materials; } private set { this.materials = value; } }

		/// <summary>
		/// Example: a file loaded from "D:\Assets\tree.cbf" gives "Billboards\tree.cbf".
		/// </summary>
		public string PathName { get { return Path.Combine("Billboards", Path.GetFileName(this.loadedFilePath)); } }
		public string MaterialDefinitionPath
		{
			get
			{
				// The result is Models\Billboards\<asset guid>\<script file name>; only the
				// file-name part of the stored script name is kept.
				string path = Path.Combine("Models", "Billboards", this.AssetGuid.ToString());
				path = Path.Combine(path, Path.GetFileName(this.billboardMaterialScriptFileHeader.FileName));
				return path;
			}
		}

		/// <summary>
		/// Written as the first record; LoadHeader throws on any other value, so a change to the
		/// record layout needs a new number.
		/// </summary>
		private static uint CurrentVersion = 1;

		private CompiledBillboardFile()
		{
		}

		/// <summary>
		/// A new billboard with its own asset guid; the texel rectangle covers the whole texture.
		/// </summary>
		public CompiledBillboardFile(string name, string description)
		{
			this.AssetGuid = Guid.NewGuid();
			this.Name = name;
			this.Description = description;
			this.Animations = new List<BillboardAnimation>();
			this.Materials = new List<Material>();
			this.textureCompressedFileHeaderMap = new Dictionary<Guid, CompressedFileHeader>();
			this.texWidth = 1.0f;
			this.texHeight = 1.0f;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CompiledBillboardFile LoadHeader(string pathName)
		{
			CompiledBillboardFile cbf = new CompiledBillboardFile();
			BinaryFormatter binFormatter = default(BinaryFormatter);
			Stream file = default(Stream);
			try
			{
				file = System.IO.File.OpenRead(pathName);
				binFormatter = new BinaryFormatter();
				binFormatter.Binder = new SavedFileBinder();
				// Passing the new instance as the context lets each deserialized
				// BillboardAnimation point back to it.
				binFormatter.Context = new StreamingContext(StreamingContextStates.All, cbf);

				// The reads must follow the exact order of Save's Serialize calls; each record is
				// cast to the type Save wrote there.
				uint version = (uint)binFormatter.Deserialize(file);
				if (version != CompiledBillboardFile.CurrentVersion) { throw new ApplicationException("Invalid CompiledEnvironmentFile version number"); }

				cbf.AssetGuid = (Guid)binFormatter.Deserialize(file);
				cbf.Name = (string)binFormatter.Deserialize(file);
				cbf.Description = (string)binFormatter.Deserialize(file);
				cbf.ThumbnailData = (byte[])binFormatter.Deserialize(file);
				cbf.Animations = (List<BillboardAnimation>)binFormatter.Deserialize(file);
				cbf.texU = (float)binFormatter.Deserialize(file);
				cbf.texV = (float)binFormatter.Deserialize(file);
				cbf.texWidth = (float)binFormatter.Deserialize(file);
				cbf.texHeight = (float)binFormatter.Deserialize(file);
                cbf.Materials = (List<Material>)binFormatter.Deserialize(file);
				cbf.textureCompressedFileHeaderMap = (Dictionary<Guid, CompressedFileHeader>)binFormatter.Deserialize(file);
				cbf.billboardMaterialScriptFileGuid = (Guid)binFormatter.Deserialize(file);
				cbf.billboardMaterialScriptFileHeader = (CompressedFileHeader)binFormatter.Deserialize(file);
				// The blob record is not read here, which keeps header loading cheap; Extract
				// fetches it on demand.
				cbf.compressedFileDataMap = null;
				cbf.loadedFilePath = pathName;
			}
			finally { if (file != null) { file.Close(); } }

			return cbf;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public BillboardAnimation CreateAnimation(string name)
		{
			BillboardAnimation animation = new BillboardAnimation(name, this);
			this.Animations.Add(animation);

			return animation;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal int AddMaterial(Material material)
		{
			// Deduplicates by CompareTo, so a material equal to one already added returns its
			// existing index and adds nothing.
			int index = this.Materials.FindIndex(delegate(Material m) { return m.CompareTo(material) == 0; });
			if (index >= 0) { return index; }

			// Texture entries are keyed by the texture's guid, so two distinct materials that use
			// one texture store a single header and, on Save, a single blob.
			if (!this.textureCompressedFileHeaderMap.ContainsKey(material.TextureMap.Value.Guid))
			{
				this.textureCompressedFileHeaderMap.Add(material.TextureMap.Value.Guid, new CompressedFileHeader(material.TextureMap.Value.Name));
			}
			this.Materials.Add(material);

			// Example: with two materials present, a new distinct material goes to position 2 and
			// 2 is returned.
			return (this.Materials.Count - 1);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetBillboardMaterialScript(Guid fileGuid, string filePath)
		{
			this.billboardMaterialScriptFileGuid = fileGuid;
			this.billboardMaterialScriptFileHeader = new CompressedFileHeader(filePath);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Extract(string texturePathName, string billboardMaterialScriptPathName)
		{
			string targetPathname;
			// A trailing separator is added here only; GetExtractPathName combines paths either
			// way.
			if (texturePathName[texturePathName.Length - 1] != Path.DirectorySeparatorChar) { texturePathName = texturePathName + Path.DirectorySeparatorChar; }

			List<Guid> filesToPull = new List<Guid>();
			foreach (KeyValuePair<Guid, CompressedFileHeader> kvp in this.textureCompressedFileHeaderMap)
			{
				targetPathname = this.GetExtractPathName(texturePathName, kvp.Value.FileName);

				// Only stale or missing targets are collected, so when all files are current the
				// archive is never reopened.
				if (!this.IsFileUpToDate(targetPathname, kvp.Value)) { filesToPull.Add(kvp.Key); }
			}

			targetPathname = this.GetExtractPathName(billboardMaterialScriptPathName, this.billboardMaterialScriptFileHeader.FileName);
			if (!this.IsFileUpToDate(targetPathname, this.billboardMaterialScriptFileHeader)) { filesToPull.Add(this.billboardMaterialScriptFileGuid); }

			if (filesToPull.Count > 0)
			{
				BinaryFormatter binFormatter = new BinaryFormatter();
				binFormatter.Binder = new SavedFileBinder();

				using (Stream file = System.IO.File.OpenRead(this.loadedFilePath))
				{
					// These fourteen reads step past every record before the blob map, in Save's
					// order; their values are discarded.
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);

					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);
					binFormatter.Deserialize(file);

					// The blob map is cached on the instance; Save later clears and rebuilds it.
					this.compressedFileDataMap = (Dictionary<Guid, CompressedFile>)binFormatter.Deserialize(file);
				}

				foreach (Guid guid in filesToPull)
				{
					targetPathname = "";
					CompressedFileHeader targetFile = null;
					// A guid that is not a texture key can only be the script's guid, since those
					// are the only two sources of filesToPull.
					if (this.textureCompressedFileHeaderMap.ContainsKey(guid))
					{
						targetFile = this.textureCompressedFileHeaderMap[guid];
						targetPathname = this.GetExtractPathName(texturePathName, targetFile.FileName);
					}
					else
					{
						targetFile = this.billboardMaterialScriptFileHeader;
						targetPathname = this.GetExtractPathName(billboardMaterialScriptPathName, targetFile.FileName);
					}

					if (targetFile != null)
					{
						this.compressedFileDataMap[guid].Extract(targetPathname);
						// Stamping the stored timestamp onto the extracted file is what lets
						// IsFileUpToDate report it as current on the next Extract.
						System.IO.File.SetLastWriteTime(targetPathname, DateTime.FromFileTime(targetFile.LastWriteFileTime));
					}
				}
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool Save(IReport errorReport, string targetPathName)
		{
			bool success = true;

			// Blobs are rebuilt from each header's original source path every time, so those
			// source files must still exist when saving.
			if (this.compressedFileDataMap == null) { this.compressedFileDataMap = new Dictionary<Guid, CompressedFile>(); }
			else { this.compressedFileDataMap.Clear(); }

			foreach (KeyValuePair<Guid, CompressedFileHeader> kvp in this.textureCompressedFileHeaderMap)
			{
				// Compression runs outside the try block below, so its failures propagate instead
				// of reaching the error report.
				this.compressedFileDataMap.Add(kvp.Key, CompressedFile.Compress(kvp.Value.OriginalPathName));
			}
			this.compressedFileDataMap.Add(this.billboardMaterialScriptFileGuid, CompressedFile.Compress(this.billboardMaterialScriptFileHeader.OriginalPathName));

			try
			{
				BinaryFormatter binFormatter = new BinaryFormatter();
				using (Stream file = File.Create(targetPathName))
				{
					// Record order here defines the format that LoadHeader and Extract read
					// positionally; the blob map must remain last.
					binFormatter.Serialize(file, CompiledBillboardFile.CurrentVersion);
					binFormatter.Serialize(file, this.AssetGuid);
					binFormatter.Serialize(file, this.Name);
					binFormatter.Serialize(file, this.Description);
					binFormatter.Serialize(file, this.ThumbnailData);
					binFormatter.Serialize(file, this.Animations);
					binFormatter.Serialize(file, this.texU);
					binFormatter.Serialize(file, this.texV);
					binFormatter.Serialize(file, this.texWidth);
					binFormatter.Serialize(file, this.texHeight);
					binFormatter.Serialize(file, this.Materials);
					binFormatter.Serialize(file, this.textureCompressedFileHeaderMap);
					binFormatter.Serialize(file, this.billboardMaterialScriptFileGuid);
					binFormatter.Serialize(file, this.billboardMaterialScriptFileHeader);
					binFormatter.Serialize(file, this.compressedFileDataMap);

					file.Close();
				}
			}
			catch (IOException ioException)
			{
				errorReport.AddError("Unable to save billboard file", ioException.Message);
				success = false;
			}
			catch (UnauthorizedAccessException unauthorizedAccessException)
			{
				errorReport.AddError("Unable to save billboard file", unauthorizedAccessException.Message);
				success = false;
			}

			return success;
		}
		private string GetExtractPathName(string basePathName, string fileName)
		{
			string folder = Path.Combine(basePathName, this.AssetGuid.ToString()) + Path.DirectorySeparatorChar;
			string pathName = folder + fileName;
			// The resolved path must stay inside that folder. Example: a stored name "..\x.dds"
			// resolves to <base>\x.dds, which lies outside <base>\<asset guid>\, so this throws
			// InvalidDataException.
			if (!Path.GetFullPath(pathName).StartsWith(Path.GetFullPath(folder), StringComparison.OrdinalIgnoreCase))
			{
				throw new InvalidDataException("Invalid file name in billboard file");
			}
			return pathName;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool IsFileUpToDate(string targetPathName, CompressedFileHeader fileHeader)
		{
			if (File.Exists(targetPathName))
			{
				// Compared as raw file times, so the match must be exact.
				long saveTime = File.GetLastWriteTime(targetPathName).ToFileTime();

				if (saveTime == fileHeader.LastWriteFileTime)
				{
					return true;
				}
				else
				{
					// A stale target is made writable so that the extraction that follows can
					// overwrite it.
					FileName.MakeFileWritable(targetPathName);
					return false;
				}
			}
			else { return false; }
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Material GetMaterial(BillboardFrame frame)
		{
			// An index outside the list gives null rather than an exception.
			if (frame.MaterialIndex >= 0 && frame.MaterialIndex < this.Materials.Count)
			{
				return this.Materials[frame.MaterialIndex];
			}
			else { return null; }
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetTexturePathname(string texName)
		{
			foreach (KeyValuePair<Guid, CompressedFileHeader> kvp in textureCompressedFileHeaderMap)
			{
				// Case-insensitive match on the stored name; the first match wins, and null comes
				// back when none matches.
				if (String.Compare(texName, kvp.Value.FileName, true) == 0)
				{
					// Example: texture guid G and file "leaf.dds" give <startup
					// folder>\Textures\G\leaf.dds. Unlike Extract, this uses the texture's guid,
					// not the asset guid, as the folder.
					return Path.Combine(Path.Combine(Application.StartupPath, "Textures"), Path.Combine(kvp.Key.ToString(), kvp.Value.FileName));
				}
			}
			return null;
		}
		public Image ThumbnailImage
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				if (this.ThumbnailData == null) { return null; }
				else
				{
					// The stream stays open for the image's lifetime, as Image.FromStream requires.
					return Image.FromStream(new MemoryStream(this.ThumbnailData));
				}
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				using (MemoryStream memStream = new MemoryStream())
				{
					// The image is stored as BMP bytes whatever its source format, and the getter
					// decodes those same bytes.
					value.Save(memStream, ImageFormat.Bmp);
					this.ThumbnailData = new byte[memStream.Length];
					memStream.Seek(0, SeekOrigin.Begin);
					memStream.Read(this.ThumbnailData, 0, ((int)memStream.Length));
					memStream.Close();
				}
			}
		}
	}
}
