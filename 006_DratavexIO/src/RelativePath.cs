using System;
using System.Collections.Generic;
using System.Collections;

namespace Dratavex.IO
{
    /// <summary>
    /// Path helpers that split on either separator and join with the platform's own.
    /// </summary>
    public class RelativePath
    {
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string DetermineRelativePath(string absolutePath, string relativeTo)
        {
            return DetermineRelativePath(absolutePath, relativeTo, false);
        }

        /// <summary>
        /// Determines the relative path of an asset from the root
        /// </summary>
        /// <param name="absolutePath">absolute path of object</param>
        /// <param name="relativeTo">where path is relative to </param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string DetermineRelativePath(string absolutePath, string relativeTo, bool ignoreCase)
        {
            string s = relativeTo;
            if (ignoreCase)
            {
                // Only relativeTo is lowered; the comparison below ignores case, so the result
                // keeps the case of absolutePath.
                s = relativeTo.ToLower();
            }

            string[] absoluteDirectories = absolutePath.Split('\\', '/');
            string[] relativeDirectories = s.Split('\\', '/');

            // Segments are compared only up to the shorter path's length.
            int length = absoluteDirectories.Length < relativeDirectories.Length ? absoluteDirectories.Length : relativeDirectories.Length;
            int lastCommonRoot = -1;
            for (int index = 0; index < length; index++)
            {
                // Comparison is ordinal per segment, so "C:" and "c:" differ unless ignoreCase is
                // set.
                if (string.Equals(absoluteDirectories[index], relativeDirectories[index], ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                {
                    lastCommonRoot = index;
                }
                else
                {
                    break;
                }
            }

            // Check that the common roots are the same.
            if (lastCommonRoot == -1)
            {
                const string exceptionString = "Paths do not have a common base";

                // Thrown when even the first segment differs, for example paths on different
                // drives.
                throw new ArgumentException(exceptionString);
            }

            // Find the network difference between the two folders
            ArrayList builder = new ArrayList();

            for (int index = lastCommonRoot + 1; index < relativeDirectories.Length; index++)
            {
                // Empty segments, such as one after a trailing separator, add no "..\" step.
                if (relativeDirectories[index].Length > 0)
                {
                    builder.Add(".." + System.IO.Path.DirectorySeparatorChar);
                }
            }

            // Every remaining segment gets a trailing separator, so a file path comes back ending
            // in one.
            for (int index = lastCommonRoot + 1; index < absoluteDirectories.Length; index++)
            {
                builder.Add(absoluteDirectories[index] + System.IO.Path.DirectorySeparatorChar);
            }

            // Example: "C:\a\b\f.txt" relative to "C:\a\c" gives "..\b\f.txt\".
            return String.Concat(builder.ToArray());
        }

        /// <summary>
        /// Converts a path relative to sourcePath to an absolute one
        /// Note that relative path can contain path relative subfoldings (..\)
        /// </summary>
        /// <param name="relativePath">Path relative to sourcePath</param>
        /// <param name="sourcePath">Path used to compute absPath</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string RelativePathToAbsolutePath(string relativePath, string sourcePath)
        {
            List<string> relativePaths = new List<string>();
            relativePaths.AddRange(relativePath.Split('\\', '/'));

            List<string> sourcePaths = new List<string>();
            sourcePaths.AddRange(sourcePath.Split('\\', '/'));
            // Starts from every segment of sourcePath, including an empty last one if it ends with
            // a backslash.
            List<string> path = new List<string>(sourcePaths);

            // Handle directory-relative paths (e.g. ..\..\file.txt)
            foreach (string dir in relativePaths)
            {
                if (dir == "..")
                {
                    // Each ".." drops the last segment; more ".." steps than segments throw
                    // ArgumentOutOfRangeException.
                    path.RemoveAt(path.Count - 1);
                }
                else if (dir.Length > 0)
                {
                    // Empty segments and "." are treated differently: empty is skipped, "." is
                    // kept as a segment.
                    path.Add(dir);
                }
            }

            String absPath = "";
            foreach (string items in path)
                absPath += items + System.IO.Path.DirectorySeparatorChar;

            // The result always ends with a separator, even for a file name.
            return absPath;
        }

        /// <summary>
        /// Takes a pathName that is of the form:
        /// D:\Projects\DratavexEditor\Target\GameData\Materials\Projects\Unit_Tests\Road_Surfaces\D7A_Footpath.mat
        /// with a rootDir of:
        /// GameData\Materials
        /// and converts to a relativePath of:
        /// Projects\Unit_Tests\Road_Surfaces\D7A_Footpath.mat
        /// 
        /// Returns true if the new path is below the rootDir folder
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetPathRelativeToRoot(string pathName, string rootDir, ref string relativePath)
        {
            string modelName = pathName.ToLower();

            string root = rootDir.ToLower();

            // Matching is case-insensitive and may hit rootDir anywhere in the path, not only at a
            // folder boundary.
            if (!modelName.Contains(root))
            {
                return false;
            }

            // Cut off everything before rootDir
            int rootStart = modelName.IndexOf(root);
            // The lowered index is applied to the original string so the returned part keeps its
            // case; rootDir.Length equals the lowered root length for ordinary text.
            relativePath = pathName.Substring(rootStart + rootDir.Length);

            // Remove any remnants of the directory that was in pathName
            while (relativePath.Length > 0 && (relativePath[0] == '\\' || relativePath[0] == '/'))
            {
                // Leading separators are stripped so "GameData\Materials" and
                // "GameData\Materials\" give the same result.
                relativePath = relativePath.Remove(0, 1);
            }

            return true;
        }
    }
}
