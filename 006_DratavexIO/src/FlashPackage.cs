/*
 * Bundles one Flash movie and a list of extra files into a single binary package, then writes them
 * back to disk. The public constructor reads each file's bytes, last-write time and size and keeps
 * a name or relative path for it. Save serializes the object with BinaryFormatter, which calls
 * GetObjectData. Load deserializes through FlashPackageBinder and the version-checking private
 * constructor. ExtractFiles writes each file under a target folder, skipping files already there
 * that are at least as new.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dratavex.IO
{
	[Serializable]
	public class FlashPackage : ISerializable
	{
		/// <summary>
		/// Written as "version" by GetObjectData. The deserializing constructor accepts only 1
		/// through this value.
		/// </summary>
		private static uint currentVersion = 1;

		[Serializable]
		private struct FlashFileHeader
		{
			/// <summary>
			/// Holds a Windows file time from LastWriteTime.ToFileTime(), which ExtractFiles
			/// compares against the file already on disk.
			/// </summary>
			public long FileTime;
			public long FileSize;
			public string FilePath;

			public FlashFileHeader(string filePath, long fileTime, long fileSize)
			{
				FilePath = filePath;
				FileSize = fileSize;
				FileTime = fileTime;
			}
		};

		/// <summary>
		/// Maps each type name in the stream to a Type and throws SerializationException unless the
		/// type is in allowedTypes.
		/// </summary>
		private sealed class FlashPackageBinder : SerializationBinder
		{
			private static readonly Type[] allowedTypes = new Type[]
			{
				typeof(FlashPackage), typeof(FlashFileHeader), typeof(FlashFileHeader[]),
				typeof(List<FlashFileHeader>), typeof(List<byte[]>), typeof(byte[]), typeof(byte[][])
			};

			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
				// A name that fails to resolve gives null and is rejected the same way as an
				// unlisted type.
				if (type == null || Array.IndexOf(allowedTypes, type) < 0)
					throw new SerializationException("encountered unexpected type when loading flash package");
				return type;
			}
		}

		public FlashPackage(string swiffFilePath, List<string> additionalFiles)
		{
			// The movie's header keeps only the bare name, so C:\games\menu.swf becomes menu;
			// ExtractFiles adds .swf back.
			FileInfo fileInfo = new FileInfo(swiffFilePath);
			long fileTime = fileInfo.LastWriteTime.ToFileTime();
			long fileSize = fileInfo.Length;
			string fileName = Path.GetFileNameWithoutExtension(swiffFilePath);

			swiffFileHeader = new FlashFileHeader(fileName, fileTime, fileSize);
			swiffFileData = File.ReadAllBytes(swiffFilePath);

			additionalFileHeaders = new List<FlashFileHeader>();
			additionalFileData = new List<byte[]>();

			foreach (string additionalFile in additionalFiles)
			{
				// Strips the movie's folder plus a backslash: with the movie in C:\games,
				// C:\games\art\a.png is stored as art\a.png. A file outside that folder keeps its
				// absolute path.
				string directory = string.Format("{0}\\", Directory.GetParent(swiffFilePath).FullName);
				string fileRelativePath = additionalFile.Replace(directory, "");

				fileInfo = new FileInfo(additionalFile);
				fileTime = fileInfo.LastWriteTime.ToFileTime();
				fileSize = fileInfo.Length;

				// Headers and data are appended in step, so index i in both lists refers to the
				// same file; ExtractFiles relies on this.
				additionalFileHeaders.Add(new FlashFileHeader(fileRelativePath, fileTime, fileSize));

				byte[] fileData = File.ReadAllBytes(additionalFile);
				additionalFileData.Add(fileData);
			}
		}

		private FlashPackage(SerializationInfo info, StreamingContext streamingContext)
		{
			uint version = info.GetUInt32("version");

			// With currentVersion at 1, only version 1 passes, and the check runs before any field
			// is read.
			if (version < 1 || version > currentVersion)
				throw new ApplicationException("encountered unsupported version when loading flash package");

			// These keys must match the names written in GetObjectData.
			swiffFileData = (byte[])info.GetValue("swiffFileData", typeof(byte[]));
			swiffFileHeader = (FlashFileHeader)info.GetValue("swiffFileHeader", typeof(FlashFileHeader));
			additionalFileData = (List<byte[]>)info.GetValue("additionalFileData", typeof(List<byte[]>));
			additionalFileHeaders = (List<FlashFileHeader>)info.GetValue("additionalFileHeaders", typeof(List<FlashFileHeader>));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("version", currentVersion);
			info.AddValue("swiffFileData", swiffFileData);
			info.AddValue("swiffFileHeader", swiffFileHeader);
			info.AddValue("additionalFileData", additionalFileData);
			info.AddValue("additionalFileHeaders", additionalFileHeaders);
		}

		public void Save(string pathName)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			using (Stream out_stream = File.Create(pathName))
			{
				formatter.Serialize(out_stream, this);
			}
		}

		/// <summary>
		/// Writes a file when alwaysOverwrite is true, when the target is missing, or when the
		/// target's write time is older than the stored one. If the stored time is T and the disk
		/// copy was written after T, that file is skipped.
		/// </summary>
		public void ExtractFiles(string location, bool alwaysOverwrite)
		{
			bool performWrite;

			string swiffPath = ResolveExtractPath(location, string.Format("{0}.swf", swiffFileHeader.FilePath));
			performWrite = true;

			if (alwaysOverwrite == false && File.Exists(swiffPath))
			{
				FileInfo info = new FileInfo(swiffPath);
				if (info.LastWriteTime.ToFileTime() >= swiffFileHeader.FileTime)
					performWrite = false;
			}

			if (performWrite)
				File.WriteAllBytes(swiffPath, swiffFileData);

			for(int i = 0; i < additionalFileHeaders.Count; ++i)
			{
				FlashFileHeader header = additionalFileHeaders[i];
				string filePath = ResolveExtractPath(location, header.FilePath);
				performWrite = true;

				if (alwaysOverwrite == false && File.Exists(filePath))
				{
					FileInfo info = new FileInfo(filePath);
					if (info.LastWriteTime.ToFileTime() >= header.FileTime)
						performWrite = false;
				}

				if (performWrite)
					File.WriteAllBytes(filePath, additionalFileData[i]);
			}
		}

		/// <summary>
		/// Resolves relativePath under location, or under the current directory when location is
		/// null or empty. Throws when the result lies outside that folder, as with ..\x.png.
		/// </summary>
		private static string ResolveExtractPath(string location, string relativePath)
		{
			string baseDirectory = string.IsNullOrEmpty(location) ? Directory.GetCurrentDirectory() : Path.GetFullPath(location);
			// The trailing separator keeps C:\out from matching C:\output\x in the prefix test.
			if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseDirectory += Path.DirectorySeparatorChar;

			string fullPath = Path.GetFullPath(Path.Combine(baseDirectory, relativePath));
			if (!fullPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
				throw new ApplicationException("encountered invalid file path when extracting flash package");

			return fullPath;
		}

		public string RelativeSwiffFilePath()
		{
			return swiffFileHeader.FilePath;
		}

		/// <summary>
		/// Builds a new list on each call, in package order, so changing it leaves the package as
		/// it was.
		/// </summary>
		public List<string> RelativeAdditionalFilePaths()
		{
			List<string> relativeFilePaths = new List<string>();
			foreach(FlashFileHeader fileHeader in additionalFileHeaders)
				relativeFilePaths.Add(fileHeader.FilePath);
			return relativeFilePaths;
		}

		public static FlashPackage LoadAndExtract(string pathName, bool alwaysOverwrite)
		{
			FlashPackage flashPackage = Load(pathName);
			// Cuts the file name to leave its folder, so C:\pk\menu.pkg gives C:\pk\. A bare file
			// name gives an empty string, which extracts to the current directory.
			string rootLocation = pathName.Replace(Path.GetFileName(pathName), "");
			flashPackage.ExtractFiles(rootLocation, alwaysOverwrite);

			return flashPackage;
		}

		public static FlashPackage Load(string pathName)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			// The binder must be set before Deserialize so that types in the stream pass through
			// BindToType.
			formatter.Binder = new FlashPackageBinder();
			using (Stream inStream = File.OpenRead(pathName))
			{
				return (FlashPackage)formatter.Deserialize(inStream);
			}
		}

		private FlashFileHeader swiffFileHeader;
		private List<FlashFileHeader> additionalFileHeaders;

		private byte[] swiffFileData;
		private List<byte[]> additionalFileData;
	}
}
