/*
 * Joins a system index and a user index of packaged resources behind one set of lookups keyed by
 * Guid. The constructor opens each index file if it exists and creates it otherwise, then lists
 * them with the system index first. Combined queries walk that list in order, so the system index
 * answers first when both hold a Guid. Every add, update, remove and embedded-resource call goes
 * only to the user index. System-specific and user-specific lookups reach each index directly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Dratavex.Resource {
  public class ResourcePackagePair {

    private ResourcePackageFile systemPackageFile;
    private ResourcePackageFile userPackageFile;
    /// <summary>
    /// The order here sets lookup precedence for ResourceGuids, GetResourceEntry, ResourceExists
    /// and ExtractResource.
    /// </summary>
    private List<ResourcePackageFile> packageFiles;

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public ResourcePackagePair(string systemIndexPathName, string userIndexPathName) {
      // The context argument matters only when the index file doesn't exist yet and has to be
      // created.
      this.systemPackageFile = OpenOrCreate(systemIndexPathName, ResourcePackageFile.Context.System);
      this.userPackageFile = OpenOrCreate(userIndexPathName, ResourcePackageFile.Context.User);
      this.packageFiles = new List<ResourcePackageFile>();
      this.packageFiles.Add(this.systemPackageFile);
      this.packageFiles.Add(this.userPackageFile);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    private static ResourcePackageFile OpenOrCreate(string pathName, ResourcePackageFile.Context context) {
      if (System.IO.File.Exists(pathName)) {
        return ResourcePackageFile.Load(pathName);
      }
      return ResourcePackageFile.Create(pathName, context);
    }

    /// <summary>
    /// This enum is separate from ResourcePackageFile.Context. It is the value GetResourceContext
    /// returns.
    /// </summary>
    public enum Context {
      System,
      User
    };

    public IEnumerable<System.Guid> ResourceGuids {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get {
        // Yields lazily, system Guids first and then user Guids. A Guid present in both indexes is
        // yielded twice.
        foreach (ResourcePackageFile resourcePackageFile in this.packageFiles) {
          foreach (System.Guid guid in resourcePackageFile.ResourceGuids) {
            yield return guid;
          }
        }
      }
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public ResourcePackagePair.Context GetResourceContext(System.Guid guid) {
      // Checks the system index first, so a Guid held by both reports System.
      if (this.systemPackageFile.ResourceExists(guid)) {
        return Context.System;
      }
      else if (this.userPackageFile.ResourceExists(guid)) {
        return Context.User;
      }
      else {
        // Reached only when neither index holds the Guid.
        throw new System.ApplicationException("resource doesn't exist");
      }
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public string GetUserResourcePathName(System.Guid guid) {
      return this.userPackageFile.GetResourcePathName(guid);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public string GetSystemResourcePathName(System.Guid guid) {
      return this.systemPackageFile.GetResourcePathName(guid);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public ResourcePackageEntry GetResourceEntry(System.Guid guid) {
      foreach (ResourcePackageFile resourcePackageFile in this.packageFiles) {
        if (resourcePackageFile.ResourceExists(guid)) {
          // Returns the entry from the first index that holds the Guid, the system index before
          // the user one.
          return (ResourcePackageEntry)resourcePackageFile.GetResourceEntry(guid);
        }
      }
      throw new System.ApplicationException("Invalid resource Guid");
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public System.Guid AddResource(string pathName) {
      return this.userPackageFile.AddResource(pathName);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public System.Guid AddResource(string pathName, out bool resourceAdded) {
      // resourceAdded is filled in by the user index's AddResource.
      return this.userPackageFile.AddResource(pathName, out resourceAdded);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public System.Guid AddResourceCheckFileStamp(string pathName, out bool resourceAdded) {
      // Passes FileWriteTime, the ResourcePackageEntry option that stamps from the file's last
      // write rather than the clock.
      return this.userPackageFile.AddResource(pathName, out resourceAdded, ResourcePackageEntry.FileTimeLocation.FileWriteTime);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void AddEmbeddedResourceIfNewer(System.Guid guid, EmbeddedResource embeddedResource) {
      this.userPackageFile.AddEmbeddedResourceIfNewer(guid, embeddedResource);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void UpdateResource(System.Guid guid, string pathName) {
      // Goes only to the user index, so a Guid held only by the system index is not updated here.
      this.userPackageFile.UpdateResource(guid, pathName);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public bool ResourceExists(System.Guid guid) {
      foreach (ResourcePackageFile resourcePackageFile in this.packageFiles) {
        if (resourcePackageFile.ResourceExists(guid)) {
          return true;
        }
      }
      return false;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public bool SystemResourceExists(System.Guid guid) {
      return this.systemPackageFile.ResourceExists(guid);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public System.Guid LookupSystemResourceGuid(string resourcePathName) {
      return this.systemPackageFile.LookupResourceGuid(resourcePathName);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public System.Guid LookupUserResourceGuid(string resourcePathName) {
      return this.userPackageFile.LookupResourceGuid(resourcePathName);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public bool UserResourceExists(System.Guid guid) {
      return this.userPackageFile.ResourceExists(guid);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void RemoveResource(System.Guid guid) {
      // Removes only from the user index. If the system index also holds the Guid, ResourceExists
      // still returns true afterwards.
      this.userPackageFile.RemoveResource(guid);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void ExtractResource(System.Guid guid, string pathName, bool alwaysOverwrite) {
      foreach (ResourcePackageFile resourcePackageFile in this.packageFiles) {
        if (resourcePackageFile.ResourceExists(guid)) {
          // Extracts from the first index holding the Guid. alwaysOverwrite is passed through
          // unchanged.
          resourcePackageFile.ExtractResource(guid, pathName, alwaysOverwrite);
          return;
        }
      }
      // Reached when neither index holds the Guid, so nothing is extracted.
      throw new System.ApplicationException("Invalid resource Guid");
    }
  }

}
