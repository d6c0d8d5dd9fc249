using System;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
	/// <summary>
	/// Header stored with a compressed file.
	/// </summary>
	[Serializable]
	internal class CompressedFileHeader : ISerializable
	{
		internal String OriginalPathName;
		internal String FileName;
		internal Int64 LastWriteFileTime;

		private static UInt32 currentVersion = 1;

		/// <summary>
		/// Describes the file at pathName: its name and last write time.
		/// </summary>
		internal CompressedFileHeader(String pathName)
		{
			OriginalPathName = pathName;
			FileName = System.IO.Path.GetFileName(pathName);
			LastWriteFileTime = System.IO.File.GetLastWriteTime(pathName).ToFileTime();
		}

		private CompressedFileHeader(SerializationInfo info, StreamingContext context)
		{
			info.GetUInt32("version");
			FileName = info.GetString("FileName");
			LastWriteFileTime = info.GetInt64("LastWriteFileTime");
		}

		///
		/// Writes the version, file name and last write time to the serialization stream.
		///
		/// <param name="info">A SerializationInfo class receiving the serialized data</param>
		/// <param name="context">A StreamingContext class containing the destination of the serialized stream</param>
		///
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The version is written first so that a reader can branch on the layout. Only the
			// version, FileName and LastWriteFileTime are written.
			info.AddValue ("version", currentVersion);
			info.AddValue ("FileName", FileName);
			info.AddValue ("LastWriteFileTime", LastWriteFileTime);
		}
	}
}
