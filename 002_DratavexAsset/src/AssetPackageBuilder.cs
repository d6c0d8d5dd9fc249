/*
 * Builds an asset package file from a list of compiled asset files. Build first passes every
 * source path through AddAsset, which rejects repeated paths and dispatches on the file extension
 * to a per-kind loader. Through shared lists, the loaders also reject repeated asset GUIDs and
 * fill one path-keyed map per asset kind. Build then turns each accepted file into an AssetHeader
 * plus its raw bytes, both keyed by GUID, and serializes a file ID, a version and the two
 * dictionaries to the target path. Problems are added to the IReport rather than thrown, and a
 * progress task tracks validation, each asset and the final write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;

using Dratavex.Error;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Progress;

namespace Dratavex.Asset
{
    public static class AssetPackageBuilder
    {
        /// <summary>
        /// Validates one source path and routes it by extension. The path list and GUID list are
        /// shared by all four kinds, so a path or GUID already accepted under any kind blocks the
        /// new one. On error, nothing is added to any collection; the problem is only reported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddAsset(string assetPathName, IReport errorReport, ICollection<Guid> assetGuids, ICollection<CIString> assetPathNames,
            IDictionary<CIString, CompiledCharacterFile> characterFileMap, IDictionary<CIString, CompiledEnvironmentFile> environmentFileMap,
            IDictionary<CIString, CompiledObjectFile> objectFileMap, IDictionary<CIString, CompiledBillboardFile> billboardFileMap)
        {
            var p = new CIString(assetPathName);

            // The check runs on the CIString wrapper, so a repeat is whatever CIString equality
            // counts as equal, not the raw string comparison.
            if (assetPathNames.Contains(p))
            {
                errorReport.AddError("Unable to add duplicate asset", String.Format("Unable to add file {0} to package as it has already been added", assetPathName));
            }
            else
            {
                // Path.GetExtension returns the extension with its leading dot, and the == tests
                // below are ordinal and case-sensitive. For example, "a.compiledobject" goes to
                // AddObjectAsset, while "a.CompiledObject" falls through to the
                // unrecognised-extension error.
                var extension = Path.GetExtension(assetPathName);

                if (extension == ".compiledcharacter")
                {
                    AddCharacterAsset(p, errorReport, assetGuids, assetPathNames, characterFileMap);
                }
                else if (extension == ".compiledenvironment")
                {
                    AddEnvironmentAsset(p, errorReport, assetGuids, assetPathNames, environmentFileMap);
                }
                else if (extension == ".compiledobject")
                {
                    AddObjectAsset(p, errorReport, assetGuids, assetPathNames, objectFileMap);
                }
                else if (extension == ".compiledbillboard")
                {
                    AddBillboardAsset(p, errorReport, assetGuids, assetPathNames, billboardFileMap);
                }
                else
                {
                    errorReport.AddError("Unrecognised asset extension", String.Format("Unable to add file {0} to package as is has an unrecognised extension", assetPathName));
                }
            }
        }

        /// <summary>
        /// Loads the character file to learn its GUID, then records the path, the GUID and the
        /// loaded file together so the three collections stay in step. The three Add calls run only
        /// when the GUID is new.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddCharacterAsset(CIString assetPathName, IReport errorReport, ICollection<Guid> assetGuids, ICollection<CIString> assetPathNames,
            IDictionary<CIString, CompiledCharacterFile> characterFileMap)
        {
            // Any exception from loading or from the Add calls is swallowed and reported as a load
            // failure, so one unreadable file does not stop the remaining sources from being
            // validated.
            try
            {
                var characterFile = CompiledCharacterFile.LoadHeader(assetPathName.ToString());

                if (assetGuids.Contains(characterFile.AssetGuid))
                {
                    errorReport.AddError("Character asset addition failure", String.Format("Error adding character file at {0}, an asset with the same guid already exists", assetPathName.ToString()));
                }
                else
                {
                    assetPathNames.Add(assetPathName);
                    assetGuids.Add(characterFile.AssetGuid);
                    characterFileMap.Add(assetPathName, characterFile);
                }
            }
            catch
            {
                errorReport.AddError("Character asset load failure", String.Format("Error opening character file at {0}", assetPathName.ToString()));
            }
        }

        /// <summary>
        /// Follows the same steps as AddCharacterAsset for environment files and fills
        /// environmentFileMap. The GUID check uses the shared list, so an environment file cannot
        /// reuse a GUID already taken by a character, object or billboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddEnvironmentAsset(CIString assetPathName, IReport errorReport, ICollection<Guid> assetGuids, ICollection<CIString> assetPathNames,
            IDictionary<CIString, CompiledEnvironmentFile> environmentFileMap)
        {
            try
            {
                var environmentFile = CompiledEnvironmentFile.LoadHeader(assetPathName.ToString());

                if (assetGuids.Contains(environmentFile.AssetGuid))
                {
                    errorReport.AddError("Environment asset addition failure", String.Format("Error adding environment file at {0}, an asset with the same guid already exists", assetPathName.ToString()));
                }
                else
                {
                    assetPathNames.Add(assetPathName);
                    assetGuids.Add(environmentFile.AssetGuid);
                    environmentFileMap.Add(assetPathName, environmentFile);
                }
            }
            catch
            {
                errorReport.AddError("Environment asset load failure", String.Format("Error opening environment file at {0}", assetPathName.ToString()));
            }
        }

        /// <summary>
        /// Follows the same steps as AddCharacterAsset for object files and fills objectFileMap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddObjectAsset(CIString assetPathName, IReport errorReport, ICollection<Guid> assetGuids, ICollection<CIString> assetPathNames,
            IDictionary<CIString, CompiledObjectFile> objectFileMap)
        {
            try
            {
                var objectFile = CompiledObjectFile.LoadHeader(assetPathName.ToString());

                if (assetGuids.Contains(objectFile.AssetGuid))
                {
                    errorReport.AddError("Object asset addition failure", String.Format("Error adding object file at {0}, an asset with the same guid already exists", assetPathName.ToString()));
                }
                else
                {
                    assetPathNames.Add(assetPathName);
                    assetGuids.Add(objectFile.AssetGuid);
                    objectFileMap.Add(assetPathName, objectFile);
                }
            }
            catch
            {
                errorReport.AddError("Object asset load failure", String.Format("Error opening object file at {0}", assetPathName.ToString()));
            }
        }

        /// <summary>
        /// Follows the same steps as AddCharacterAsset for billboard files and fills
        /// billboardFileMap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddBillboardAsset(CIString assetPathName, IReport errorReport, ICollection<Guid> assetGuids, ICollection<CIString> assetPathNames,
            IDictionary<CIString, CompiledBillboardFile> billboardFileMap)
        {
            try
            {
                var billboardFile = CompiledBillboardFile.LoadHeader(assetPathName.ToString());

                if (assetGuids.Contains(billboardFile.AssetGuid))
                {
                    errorReport.AddError("Billboard asset addition failure", String.Format("Error adding billboard file at {0}, an asset with the same guid already exists", assetPathName.ToString()));
                }
                else
                {
                    assetPathNames.Add(assetPathName);
                    assetGuids.Add(billboardFile.AssetGuid);
                    billboardFileMap.Add(assetPathName, billboardFile);
                }
            }
            catch
            {
                errorReport.AddError("Billboard asset load failure", String.Format("Error opening billboard file at {0}", assetPathName.ToString()));
            }
        }

        /// <summary>
        /// Passes an empty application root, which leaves the original relative path of every
        /// header as the empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Build(IReport errorReport, IEnumerable<string> sourcePathNames, string targetPathName)
        {
            Build(errorReport, "", sourcePathNames, targetPathName);
        }

        /// <summary>
        /// Runs validation, header and data collection, and writing inside one try, so any
        /// unexpected exception becomes a single report entry instead of propagating to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Build(IReport errorReport, string applicationRoot, IEnumerable<string> sourcePathNames, string targetPathName)
        {
            // sourcePathNames is enumerated twice, once here to count and once to validate, so it
            // must yield the same sequence both times.
            var sourcePathCount = 0;

            foreach (var path in sourcePathNames)
            {
                ++sourcePathCount;
            }

            // One step for validation, one per source path and one for writing; with three
            // sources, the task total is 5.
            var taskTotalSteps = 1 + sourcePathCount + 1;

            // AddAsset fills these six collections during validation, and the loops below read the
            // four maps. The two lists exist only to detect repeated paths and GUIDs.
            var assetPathNames = new List<CIString>();
            var assetGuids = new List<Guid>();
            var characterFileMap = new Dictionary<CIString, CompiledCharacterFile>();
            var environmentFileMap = new Dictionary<CIString, CompiledEnvironmentFile>();
            var objectFileMap = new Dictionary<CIString, CompiledObjectFile>();
            var billboardFileMap = new Dictionary<CIString, CompiledBillboardFile>();

            IProgressReport task = null;

            try
            {
                // Start receives the total computed above, and each later Step call advances
                // through it.
                task = ProgressTask.Start("Building asset package...", taskTotalSteps);

                task.UpdateStatus("Validating source assets");

                foreach (var source in sourcePathNames)
                {
                    AddAsset(source, errorReport, assetGuids, assetPathNames, characterFileMap, environmentFileMap, objectFileMap, billboardFileMap);
                }

                // Validation counts as one step, however many sources there were.
                task.Step();

                // Both dictionaries are keyed by asset GUID. Dictionary.Add throws on a repeated
                // key, but AddAsset has already refused any repeated GUID across all four kinds,
                // so each Add below sees a new key.
                var assetHeaderMap = new Dictionary<Guid, AssetHeader>();
                var assetDataMap = new Dictionary<Guid, byte[]>();

                foreach (var assetFile in characterFileMap)
                {
                    task.UpdateStatus(String.Format("Adding {0} to package", assetFile.Key.ToString()));

                    var originalRelativePathName = "";

                    // With a non-empty root, the relative path is made by cutting
                    // applicationRoot.Length characters off the front of the full path, so paths
                    // are expected to start with the root. For root "C:\app\" (7 characters) and
                    // "C:\app\chars\a.compiledcharacter", the result is
                    // "chars\a.compiledcharacter". A path shorter than the root makes Substring
                    // throw, and the outer catch reports it.
                    if (applicationRoot.Length > 0)
                    {
                        originalRelativePathName = assetFile.Key.ToString();
                        originalRelativePathName = originalRelativePathName.Substring(applicationRoot.Length);
                    }

                    // Name, description and thumbnail come from the loaded file object, while the
                    // data stored below is the whole source file read again from disk as raw
                    // bytes.
                    var assetHeader = new AssetHeader(originalRelativePathName, assetFile.Value.Name, assetFile.Value.Description, assetFile.Value.ThumbnailData, AssetHeader.AssetType.Character);

                    assetHeaderMap.Add(assetFile.Value.AssetGuid, assetHeader);
                    assetDataMap.Add(assetFile.Value.AssetGuid, File.ReadAllBytes(assetFile.Key.ToString()));

                    task.Step();
                }

                // The environment, object and billboard loops repeat the character loop step for
                // step; they differ only in the source map they read and the AssetType they
                // record.
                foreach (var assetFile in environmentFileMap)
                {
                    task.UpdateStatus(String.Format("Adding {0} to package", assetFile.Key.ToString()));

                    var originalRelativePathName = "";

                    if (applicationRoot.Length > 0)
                    {
                        originalRelativePathName = assetFile.Key.ToString();
                        originalRelativePathName = originalRelativePathName.Substring(applicationRoot.Length);
                    }

                    var assetHeader = new AssetHeader(originalRelativePathName, assetFile.Value.Name, assetFile.Value.Description, assetFile.Value.ThumbnailData, AssetHeader.AssetType.Environment);

                    assetHeaderMap.Add(assetFile.Value.AssetGuid, assetHeader);
                    assetDataMap.Add(assetFile.Value.AssetGuid, File.ReadAllBytes(assetFile.Key.ToString()));

                    task.Step();
                }

                foreach (var assetFile in objectFileMap)
                {
                    task.UpdateStatus(String.Format("Adding {0} to package", assetFile.Key.ToString()));

                    var originalRelativePathName = "";

                    if (applicationRoot.Length > 0)
                    {
                        originalRelativePathName = assetFile.Key.ToString();
                        originalRelativePathName = originalRelativePathName.Substring(applicationRoot.Length);
                    }

                    var assetHeader = new AssetHeader(originalRelativePathName, assetFile.Value.Name, assetFile.Value.Description, assetFile.Value.ThumbnailData, AssetHeader.AssetType.Object);

                    assetHeaderMap.Add(assetFile.Value.AssetGuid, assetHeader);
                    assetDataMap.Add(assetFile.Value.AssetGuid, File.ReadAllBytes(assetFile.Key.ToString()));

                    task.Step();
                }

                foreach (var assetFile in billboardFileMap)
                {
                    task.UpdateStatus(String.Format("Adding {0} to package", assetFile.Key.ToString()));

                    var originalRelativePathName = "";

                    if (applicationRoot.Length > 0)
                    {
                        originalRelativePathName = assetFile.Key.ToString();
                        originalRelativePathName = originalRelativePathName.Substring(applicationRoot.Length);
                    }

                    var assetHeader = new AssetHeader(originalRelativePathName, assetFile.Value.Name, assetFile.Value.Description, assetFile.Value.ThumbnailData, AssetHeader.AssetType.Billboard);

                    assetHeaderMap.Add(assetFile.Value.AssetGuid, assetHeader);
                    assetDataMap.Add(assetFile.Value.AssetGuid, File.ReadAllBytes(assetFile.Key.ToString()));

                    task.Step();
                }

                // Headers and data are now complete in memory, and nothing touches the target path
                // until this point.
                task.UpdateStatus(String.Format("Writing package to {0}", targetPathName));

                // BinaryFormatter writes each Serialize call as a separate object graph in
                // sequence, so a reader has to deserialize the file ID, the version, the header
                // map and the data map in this same order. The headers serialize through
                // AssetHeader.GetObjectData.
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                // File.Create replaces any existing file at the target path, and the using block
                // closes the stream before the final step is counted.
                using (var targetStream = File.Create(targetPathName))
                {
                    formatter.Serialize(targetStream, AssetPackageFile.FileID);
                    formatter.Serialize(targetStream, AssetPackageFile.CurrentVersion);
                    formatter.Serialize(targetStream, assetHeaderMap);
                    formatter.Serialize(targetStream, assetDataMap);
                }

                task.Step();
            }
            catch (Exception e)
            {
                // Only the exception message is kept, so the report does not say which stage
                // (reading, trimming the path or writing) failed.
                errorReport.AddError("Asset package creation failure", String.Format("The asset package creation failed unexpectedly - {0}", e.Message));
            }
            finally
            {
                // The finally block closes the progress task opened at the start, both after a
                // completed write and after a reported failure.
                task.End();
            }
        }
    }
}
