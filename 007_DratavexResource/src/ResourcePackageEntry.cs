/*
 * Describes one packaged file by its name, time stamp and size, and treats two descriptions as the
 * same when all three values match. The internal constructors read the name and size from an
 * existing file. They take the stamp either from the file's last write or from the clock at
 * construction, as chosen by FileTimeLocation. The public constructor takes all three values
 * directly. Equals and GetHashCode both follow the three-value comparison of the == operator.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Dratavex.Resource {
  public partial class ResourcePackageEntry {

    private string name_;

    private long filetime_;
    private long filesize_;

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal ResourcePackageEntry(string pathName) : this(pathName, FileTimeLocation.CurrentTime) {
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal ResourcePackageEntry(string pathName, FileTimeLocation fileTimeLocation) {
      // Only the final path segment is kept, so files with the same name, stamp and size in
      // different folders compare equal.
      this.name_ = Path.GetFileName(pathName);
      this.filesize_ = new FileInfo(pathName).Length;
      if (fileTimeLocation == FileTimeLocation.FileWriteTime) {
        this.filetime_ = File.GetLastWriteTime(pathName).ToFileTime();
      }
      else {
        // CurrentTime stamps the entry with the moment it was built, not with the file's own age.
        this.filetime_ = DateTime.Now.ToFileTime();
      }
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public ResourcePackageEntry(string name, long fileTime, long filesize) {
      this.filesize_ = filesize;
      this.name_ = name;
      this.filetime_ = fileTime;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public static bool operator==(ResourcePackageEntry lhs, ResourcePackageEntry rhs) {
      // Compares by value, not by reference, so separately built entries with equal fields are
      // equal.
      return lhs.name_ == rhs.name_ && lhs.filetime_ == rhs.filetime_ && lhs.filesize_ == rhs.filesize_;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public static bool operator!=(ResourcePackageEntry lhs, ResourcePackageEntry rhs) {
      // This is the exact negation of ==, field by field.
      return lhs.name_ != rhs.name_ || lhs.filetime_ != rhs.filetime_ || !(lhs.filesize_ == rhs.filesize_); 
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public override bool Equals(object obj) {
      // A null argument or any other type fails this test and gives false.
      if (obj is ResourcePackageEntry) {
        ResourcePackageEntry lhs = (ResourcePackageEntry)obj;
        return this == lhs;
      }
      return false;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public override int GetHashCode() {
      // Hashes the same three fields that == compares, so entries that are equal also hash
      // equally.
      return name_.GetHashCode() ^ filetime_.GetHashCode() ^ filesize_.GetHashCode();
    }

    public string Name {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get { 
        return name_;
      }
    }

    public long FileTime {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get {
        return filetime_;
      }
    }

    public long FileSize {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get {
        return filesize_;
      }
    }

    public enum FileTimeLocation {
      CurrentTime,
      FileWriteTime
    };
  }

}
