/*
 * Gives static path helpers for locating the program folder, the folder for journeys and the scene
 * files that belong to a journey. Scene paths are turned between absolute and journey-relative
 * forms through the RelativePath helpers, using the journey file's location as the base.
 */
using System.Windows.Forms;
using System.IO;
using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;
using JalleNix.Properties;

namespace JalleNix
{
    internal static class FileSystem
    {
        /// <summary>
        /// The folder the program runs from.
        /// </summary>
        static internal string ApplicationExecutableDirectory
        {
            get { return Application.StartupPath; }
        }

        static internal string LastUsedJourneyDirectory
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The journeys folder is the fallback; the saved setting wins only when it is
                // neither null nor empty.
                string lastUsedJourneyDir = SpecialFolders.JourneysDirectory;
                if (Settings.Default.LastJourneyDirectory != null && Settings.Default.LastJourneyDirectory.Length > 0)
                    lastUsedJourneyDir = Settings.Default.LastJourneyDirectory;

                return lastUsedJourneyDir;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal string GetDefaultSceneDirectory(LearningJourneyFile journeyFile)
        {
            // Builds the path from the journey file's PathName and Name, as the string overload
            // below does.
            return GetDefaultSceneDirectory(journeyFile.PathName, journeyFile.Name);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal string GetDefaultSceneDirectory(string journeyPathName, string journeyFileName)
        {
            // Uses the journey's name as a subfolder next to the journey file, so a journey at
            // C:\J\a.x named Trip gives C:\J\Trip.
            string defaultSceneDir = Path.Combine(
                    Path.GetDirectoryName(journeyPathName),
                    journeyFileName);

            return defaultSceneDir;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal string GetAbsoluteScenePathNameFromRelative(string journeyPathName, string relativeScenePathName)
        {
            // Only the directory part is converted against the journey's folder, and the file name
            // is then appended with no separator added, so the converted directory must end in a
            // separator for the joined path to be valid.
            string absoluteScenePathName = string.Format("{0}{1}",
                RelativePath.RelativePathToAbsolutePath(
                               Path.GetDirectoryName(relativeScenePathName),
                               Path.GetDirectoryName(journeyPathName)),
                               Path.GetFileName(relativeScenePathName));
            return absoluteScenePathName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal string GetRelativeScenePathNameFromAbsolute(string journeyPathName, string absolueScenePathName)
        {
            // Starts empty, so if GetPathRelativeToRoot leaves the ref argument unchanged, an
            // empty string is returned.
            string relativeScenePathName = "";
            // Unlike the reverse conversion, the whole journey path name, not its directory, is
            // passed as the root.
            RelativePath.GetPathRelativeToRoot(absolueScenePathName, journeyPathName, ref relativeScenePathName);

            return relativeScenePathName;
        }
    }
}
