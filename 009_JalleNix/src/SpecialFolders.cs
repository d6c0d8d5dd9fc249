using System;
using System.IO;

namespace JalleNix
{
    /// <summary>
    /// Static class to define methods to retrieve path locations of
    /// special folders used by Dratavex.
    /// </summary>
    static class SpecialFolders
    {
        /// <summary>
        /// Directory where all exported Learning Journey projects will be located.
        /// </summary>
        internal static string ExportedJourneysDirectory
        {
            // Builds the personal documents folder, then the tool folder, then this folder, with a
            // trailing separator, for example "C:\Users\x\Documents\Dratavex\Exported Journeys\".
            get
            {
                // The platform separator ends the path, so file names can be appended directly.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    ToolDataFolderName, ExportedJourneysFolderName) + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Name of the directory (on Dratavex HQ) where all the exported Learning Journeys will be placed.
        /// </summary>
        internal static string ExportedJourneysFolderName
        {
            get
            {
                return "Exported Journeys";
            }
        }

        /// <summary>
        /// Directory where all authored HUDs will be stored.
        /// </summary>
        internal static string HUDsDirectory
        {
            // Same layout as the other directories: documents, tool folder, then "Huds", ending in
            // a separator so file names can be appended directly.
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                  ToolDataFolderName, HUDsFolderName) + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Folder name (on Dratavex HQ) where all Learning Journey's HUD will be stored.
        /// </summary>
        internal static string HUDsFolderName
        {
            get
            {
                return "Huds";
            }
        }

        /// <summary>
        /// Directory where all authored Learning Journeys will be stored.
        /// </summary>
        internal static string JourneysDirectory
        {
            // Ends in a separator, so callers append file names directly without adding a
            // separator.
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    ToolDataFolderName, JourneysFolderName) + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Name of the directory (on Dratavex HQ) where all the Learning Journeys will be placed.
        /// </summary>
        internal static string JourneysFolderName
        {
            get
            {
                return "Journeys";
            }
        }

        /// <summary>
        /// Directory where all HUD layouts will be stored.
        /// </summary>
        internal static string LayoutsDirectory
        {
            // Built from the same parts as the other directories, so renaming ToolDataFolderName
            // moves every one of them together.
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    ToolDataFolderName, LayoutsFolderName) + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Name of the directory (on Dratavex HQ) where all the HUD Layouts will be placed.
        /// </summary>
        internal static string LayoutsFolderName
        {
            get
            {
                return "Layouts";
            }
        }

        /// <summary>
        /// Directory where all the LogicTemplates will be stored.
        /// </summary>
        internal static string LogicTemplatesDirectory
        {
            // Folder and tool names are joined with Path.Combine, so a folder name that holds a
            // separator would add extra path levels.
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    ToolDataFolderName, LogicTemplatesFolderName) + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Folder name (on Dratavex HQ) where all Logic Templates will be stored.
        /// </summary>
        internal static string LogicTemplatesFolderName
        {
            get
            {
                return "Logic Templates";
            }
        }

        /// <summary>
        /// Directory where all the subfolders will reside. Currently this is not used since the Project Directory
        /// is stored in settings file.
        /// </summary>
        internal static string MyDocumentsDirectory
        {
            // Only the documents folder with a trailing separator, without the tool folder that
            // the other directories add.
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Name of the directory on My Documents where custom data will be stored.
        /// </summary>
        internal static string ToolDataFolderName
        {
            // Shared parent folder name under the documents folder for every directory above;
            // changing it leaves files already saved under the old name behind.
            get
            {
                return "Dratavex";
            }
        }
    }
}
