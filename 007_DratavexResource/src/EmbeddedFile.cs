/*
 * Captures a file's bytes and last-write time from disk, keeps them through custom serialization,
 * and later writes the bytes back out. The path constructor reads both values from disk.
 * GetObjectData stores them under fixed keys, and the protected constructor reads them back under
 * the same keys. Extract rewrites the target only when it is missing or older than the captured
 * time.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Dratavex.Resource {

  [Serializable]
  public partial class EmbeddedFile : ISerializable {

    /// <summary>
    /// Written under the key versionNumber by GetObjectData.
    /// </summary>
    public const uint CurrentVersionNumber = 1;

    private long fileTime_;
    private byte[] resourceData_;

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public EmbeddedFile(string absolutePathName) {
      // Stored as a Windows file time, 100-nanosecond ticks in UTC, so it can be compared directly
      // with other ToFileTime values.
      this.fileTime_ = File.GetLastWriteTime(absolutePathName).ToFileTime();
      resourceData_ = File.ReadAllBytes(absolutePathName);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected EmbeddedFile(SerializationInfo info, StreamingContext context) {
      // These key names must match the ones written in GetObjectData.
      this.fileTime_ = info.GetInt64("fileTime_");
      this.resourceData_ = (byte[])info.GetValue("resourceData_", typeof(byte[]));
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
      info.AddValue("fileTime_", this.fileTime_);
      info.AddValue("resourceData_", this.resourceData_);
      info.AddValue("versionNumber", CurrentVersionNumber);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void Extract(string pathName) {

      // For example, with a captured time of 100 and a target stamped 120, nothing is written. A
      // target stamped 90 is overwritten.
      if (File.Exists(pathName) && this.fileTime_ <= File.GetLastWriteTime(pathName).ToFileTime()) {
        return;
      }

      string directoryName = Path.GetDirectoryName(pathName);
      // GetDirectoryName yields null or empty for a bare file name, and no directory is created in
      // that case.
      if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName)) {
        Directory.CreateDirectory(directoryName);
      }

      // The written file gets a fresh last-write time, so a second Extract with the same captured
      // time returns early.
      File.WriteAllBytes(pathName, this.resourceData_);
    }

    public long FileTime {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get {
        return this.fileTime_;
      }
    }

    public byte[] ResourceData {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get {
        return this.resourceData_;
      }
    }
  }

}
