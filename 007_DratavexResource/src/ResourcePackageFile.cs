/*
 * Keeps a resource package as an index file at pathName_ plus a sibling folder named after the
 * package GUID, with one ".resfile" per resource GUID. Each change updates the in-memory sorted
 * map, rewrites the whole index through Save, then writes or deletes the matching resource file.
 * Resources added from disk are zip-compressed into a single "Data" entry, which ExtractResource
 * unzips. Embedded resources are written as their given bytes. Create writes an empty index at
 * once, and Load parses an existing one.
 */
namespace Dratavex.Resource
{
	using System;
	using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    using ICSharpCode.SharpZipLib.Core;
    using ICSharpCode.SharpZipLib.Zip;

	public class ResourcePackageFile
	{
		public const string FileHeader = "ResourcePackagerFile";
		public const uint CurrentVersion = 1;

		public enum Context
		{
			System = 0,
			User = 1,
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ResourcePackageFile Create(string pathName, Context context)
		{
			return new ResourcePackageFile(pathName, context);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ResourcePackageFile Load(string pathName)
		{
			return new ResourcePackageFile(pathName);
		}

		/// <summary>
		/// Yields keys lazily in GUID sort order, so changing the package while enumerating
		/// invalidates the underlying SortedDictionary enumerator.
		/// </summary>
		public IEnumerable<Guid>	ResourceGuids
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				foreach (KeyValuePair<Guid, ResourcePackageEntry> entry in resources_)
				{
					yield return entry.Key;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ResourcePackageEntry GetResourceEntry(Guid guid)
		{
			// Throws KeyNotFoundException for a GUID not in the index.
			return resources_[guid];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetResourcePathName(Guid resourceGuid)
		{
			// Built purely from the index's directory, the package GUID and the resource GUID; for
			// example, index "pkg/index" with package GUID P and resource R gives
			// "pkg/P/R.resfile", whether or not that file exists.
			string		path = Path.Combine(Path.GetDirectoryName(pathName_), guid_.ToString(), resourceGuid + ".resfile");

			return path;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Guid AddResource(string pathName)
		{
			bool			dummy;

			return AddResource(pathName, out dummy);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Guid AddResource(string pathName, out bool resourceAdded)
		{
			return AddResource(pathName, out resourceAdded, ResourcePackageEntry.FileTimeLocation.CurrentTime);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Guid AddResource(string pathName, out bool resourceAdded, ResourcePackageEntry.FileTimeLocation fileTimeLocation)
		{
			ResourcePackageEntry	entry = new ResourcePackageEntry(pathName, fileTimeLocation);
			Guid					resourceGuid;

			//	Figure out whether this is a new or existing resource?
			foreach (KeyValuePair<Guid, ResourcePackageEntry> pair in resources_)
			{
				// Linear scan; an entry equal under ResourcePackageEntry's == returns the existing
				// GUID and writes nothing.
				if (entry == pair.Value)
				{
					resourceAdded = false;

					return pair.Key;
				}
			}

			resourceGuid = Guid.NewGuid();

			resources_[resourceGuid] = entry;

			// The index is saved before the compressed copy exists, so if WriteResourceFile
			// throws, the index still lists the new GUID.
			Save();

			WriteResourceFile(pathName, resourceGuid);

			resourceAdded = true;

			return resourceGuid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteResourceFile(string pathName, Guid guid)
		{
			string				folderName;
			string				resourcePathName;

			folderName = Path.Combine(Path.GetDirectoryName(pathName_), guid_.ToString());
			resourcePathName = Path.Combine(folderName, guid.ToString() + ".resfile");

			Directory.CreateDirectory(Path.GetDirectoryName(resourcePathName));

			using (ZipOutputStream compressedOut = new ZipOutputStream(File.Create(resourcePathName)))
			{
				// Zip64 is disabled and level 9 is the strongest compression.
				compressedOut.UseZip64 = UseZip64.Off;
				compressedOut.SetLevel(9);

				// ExtractResource reads only the first entry, so each resource file holds this
				// single entry.
				ZipEntry contentsEntry = new ZipEntry(compressedFileEntryName_);
				// The entry's timestamp is the write time; the source's file time is kept in the
				// index instead.
				contentsEntry.DateTime = DateTime.Now;
				compressedOut.PutNextEntry(contentsEntry);

				using (FileStream uncompressedSource = File.OpenRead(pathName))
				{
					// Transfer bytes from the uncompressed source to the compressed stream.
					byte[] buffer = new byte[fileBufferSize_];
					int bytesRead = uncompressedSource.Read(buffer, 0, buffer.Length);
					while (bytesRead > 0)
					{
						compressedOut.Write(buffer, 0, bytesRead);
						bytesRead = uncompressedSource.Read(buffer, 0, buffer.Length);
					}
				}

				// Finish writes the zip's closing records before the stream is disposed.
				compressedOut.Finish();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddEmbeddedResourceIfNewer(Guid guid, EmbeddedResource embeddedResource)
		{
			string					resourcePathName;

			if (resources_.ContainsKey(guid))
			{
				// Overwrite the existing resource if the embedded resource is newer.
				if (embeddedResource.FileTime > resources_[guid].FileTime)
				{
					resources_[guid] = new ResourcePackageEntry(embeddedResource.Name, embeddedResource.FileTime, embeddedResource.FileSize);

					Save();
					resourcePathName = GetResourcePathName(guid);

					Directory.CreateDirectory(Path.GetDirectoryName(resourcePathName));

					using (FileStream uncompressedDest = File.Create(resourcePathName))
					{
						uncompressedDest.Write(embeddedResource.ResourceData, 0, embeddedResource.ResourceData.Length);
					}
				}
			}
			else
			{
				// Create and write an entry in the index
				ResourcePackageEntry resource = new ResourcePackageEntry(embeddedResource.Name, embeddedResource.FileTime, embeddedResource.FileSize);
				// For a new GUID the file is written before the entry is added and saved; the
				// earlier ContainsKey check keeps Add from throwing.
				string resourcePathName2 = GetResourcePathName(guid);

				Directory.CreateDirectory(Path.GetDirectoryName(resourcePathName2));

				using (FileStream out2 = File.Create(resourcePathName2))
				{
					out2.Write(embeddedResource.ResourceData, 0, embeddedResource.ResourceData.Length);
				}

				resources_.Add(guid, resource);

				Save();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateResource(Guid guid, string pathName)
		{
			// Inserts or overwrites unconditionally, using the single-argument entry constructor
			// rather than a FileTimeLocation.
			resources_[guid] = new ResourcePackageEntry(pathName);

			Save();

			WriteResourceFile(pathName, guid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ResourceExists(Guid guid)
		{
			return resources_.ContainsKey(guid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Guid LookupResourceGuid(string resourcePathName)
		{
			foreach (KeyValuePair<Guid, ResourcePackageEntry> pair in resources_)
			{
				// Matches only on the file name part; "dir/a.png" finds an entry whose Name is
				// "a.png". The first match in GUID order wins, and Guid.Empty means none.
				if (pair.Value.Name == Path.GetFileName(resourcePathName))
				{
					return pair.Key;
				}
			}

			return Guid.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveResource(Guid guid)
		{
			string		folderName;
			string		resourcePathName;

			folderName = Path.Combine(Path.GetDirectoryName(pathName_), guid_.ToString());
			resourcePathName = Path.Combine(folderName, guid.ToString() + ".resfile");

			// Removing an unknown GUID leaves the map unchanged, but the index is still rewritten.
			resources_.Remove(guid);

			Save();

			File.Delete(resourcePathName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExtractResource(Guid guid, string pathName, bool alwaysOverwrite)
		{
			if (alwaysOverwrite == false)
			{
				if (File.Exists(pathName))
				{
					FileInfo fileInfo = new System.IO.FileInfo(pathName);
					DateTime modifiedTimeStamp = fileInfo.LastWriteTime;

					// Skips extraction when the existing file's last-write time, as a FILETIME,
					// equals the stored one; the timestamps set at the end make this check hit on
					// the next call.
					if (modifiedTimeStamp.ToFileTime() == resources_[guid].FileTime)
					{
						return;
					}
				}
			}

			Directory.CreateDirectory(Path.GetDirectoryName(pathName));

			string folderName = Path.Combine(Path.GetDirectoryName(pathName_), guid_.ToString());
			string resourcePathName = Path.Combine(folderName, guid.ToString() + ".resfile");

			using (ZipInputStream input = new ZipInputStream(File.OpenRead(resourcePathName)))
			{
				ZipEntry entry = input.GetNextEntry();

				// The buffer is sized from the entry's recorded uncompressed size and filled
				// completely before anything is written.
				byte[] entryData = new byte[entry.Size];
				StreamUtils.ReadFully(input, entryData);

				using (FileStream uncompressedOut = File.Create(pathName))
				{
					uncompressedOut.Write(entryData, 0, (int)entry.Size);
				}
			}

			// Both timestamps take the stored FileTime, so later non-forced extractions can detect
			// an unchanged file.
			File.SetCreationTime(pathName, DateTime.FromFileTime(resources_[guid].FileTime));
			File.SetLastWriteTime(pathName, DateTime.FromFileTime(resources_[guid].FileTime));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ResourcePackageFile(string pathName, Context context)
		{
			pathName_ = pathName;
			// A fresh GUID names this package's resource folder, and Save creates or truncates the
			// index file immediately.
			guid_ = Guid.NewGuid();
			context_ = context;
			resources_ = new SortedDictionary<Guid, ResourcePackageEntry>();

			Save();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ResourcePackageFile(string pathName)
		{
			pathName_ = pathName;

			// Reads must mirror Save exactly: length-prefixed header, uint version, 16 GUID bytes,
			// context name, int count, then per entry the GUID bytes, name, Int64 file time and
			// Int64 size.
			using (BinaryReader input = new BinaryReader(File.OpenRead(pathName_)))
			{
				string header = input.ReadString();
				if (header != FileHeader)
				{
					throw new ApplicationException("File is not a valid resource package index file");
				}

				uint version = input.ReadUInt32();
				if (version != CurrentVersion)
				{
					throw new ApplicationException("Resource package index file is not a supported version");
				}

				guid_ = new Guid(input.ReadBytes(16));

				string contextString = input.ReadString();
				// Context is stored as the enum's name text, matching context_.ToString() in Save.
				if (contextString == "System")
				{
					context_ = Context.System;
				}
				else if (contextString == "User")
				{
					context_ = Context.User;
				}
				else
				{
					throw new ApplicationException("Resource package index file has unsupported context");
				}

				int numResources = input.ReadInt32();

				resources_ = new SortedDictionary<Guid, ResourcePackageEntry>();

				for (int i = 0; i < numResources; i++)
				{
					Guid guid = new Guid(input.ReadBytes(16));
					string resourcePathName = input.ReadString();
					long filetimeStamp = input.ReadInt64();
					long fileSize = input.ReadInt64();

					resources_.Add(guid, new ResourcePackageEntry(resourcePathName, filetimeStamp, fileSize));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Save()
		{
			// File.Create truncates, so every call rewrites the whole index, and entries come out
			// in GUID order because the map is sorted.
			using (BinaryWriter output = new BinaryWriter(File.Create(pathName_)))
			{
				output.Write(FileHeader);
				output.Write(CurrentVersion);
				output.Write(guid_.ToByteArray());
				output.Write(context_.ToString());
				output.Write(resources_.Count);
				foreach (KeyValuePair<Guid, ResourcePackageEntry> entry in resources_)
				{
					output.Write(entry.Key.ToByteArray());
					output.Write(entry.Value.Name);
					output.Write(entry.Value.FileTime);
					output.Write(entry.Value.FileSize);
				}
			}
		}

		private	const string	compressedFileEntryName_ = "Data";
		/// <summary>
		/// A 1 MiB copy buffer for streaming the source into the zip.
		/// </summary>
		private	const uint		fileBufferSize_ = 1024 * 1024;

		private string			pathName_;
		private Guid		guid_;
		private Context			context_;

		/// <summary>
		/// Keyed by resource GUID; the sorting gives a stable order for Save and ResourceGuids.
		/// </summary>
		private SortedDictionary<Guid, ResourcePackageEntry>	resources_;
	};
}
