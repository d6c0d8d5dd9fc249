/*
 * Resolves .p3d model names to file paths and builds lists of bare model names by recursively
 * scanning folders under the startup path's VBS2 tree, plus folders listed in user settings. Name
 * lookups keep scanning after a match, so the last matching file in enumeration order wins, and a
 * miss yields an empty string. The relative-path variants call the absolute lookups, then express
 * the result relative to Application.StartupPath. GetTrimmedP3DCharacterNames creates and extends
 * the VBSCharacterDirectories setting, which GetAbsoluteP3DCharacterFilePath iterates, so that
 * setting must be non-null before a character path lookup.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.Resource;

using JalleNix.Properties;


namespace JalleNix
{
    class VBSModelHelper
    {
        #region Static Methods

        public static string GetAbsoluteP3DObjectFilePath(string p3dObjectName) 
        {
            string retValue = "";
            // Each found path is cut to its file name without ".p3d" and compared both as is and
            // with every "bia_" removed; for example "...\structures\bia_house.p3d" gives
            // "bia_house" and "house", so either name matches that file.
            string [] retValues = Directory.GetFiles( Application.StartupPath + @"\VBS2\", "*.p3d", SearchOption.AllDirectories );

            foreach(string path in retValues)
            {
                String tempPath = path;
                // Paths from GetFiles always contain a backslash, so index + 1 starts the file
                // name.
                int index = tempPath.LastIndexOf(@"\");
                tempPath = tempPath.Remove(0,index+1);
                tempPath = tempPath.Replace(".p3d", "");
                String rPath = tempPath.Replace("bia_", "");

                if(tempPath.Equals( p3dObjectName ))
                {
                    retValue = path;
                }
                else if(rPath.Equals( p3dObjectName ))
                {
                    retValue = path;
                }

            }
            return retValue;
        }

        public static string GetRelativeP3DObjectFilePath(string p3dObjectName) 
        {
            // An unmatched name gives an empty rPath here.
            string rPath = GetAbsoluteP3DObjectFilePath( p3dObjectName );
            string retValue = "";
            Dratavex.IO.RelativePath.GetPathRelativeToRoot(rPath, Application.StartupPath, ref retValue);
            return retValue;
        }

        public static string GetAbsoluteP3DCharacterFilePath(string p3dCharacterName)
        {
            string retValue = "";
            string[] characterPaths = Directory.GetFiles(Application.StartupPath + @"\VBS2\people\", "*.p3d", SearchOption.AllDirectories);

            foreach (string characterPath in characterPaths)
            {
                // Contains is a case-sensitive substring test, so "rifle" also matches
                // "rifleman.p3d"; because the settings folders are searched afterwards, a match
                // there replaces any match from the people folder.
                if (characterPath.Contains(p3dCharacterName))
                {
                    retValue = characterPath;
                }
            }

            // check other character directories
            foreach (string characterDirectory in Settings.Default.VBSCharacterDirectories)
            {
                string[] retValues = Directory.GetFiles(characterDirectory, "*.p3d", SearchOption.AllDirectories);

                foreach (string path in retValues)
                {
                    if (path.Contains(p3dCharacterName))
                    {
                        retValue = path;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// The path is resolved through the character lookup, not the object lookup.
        /// </summary>
        public static string GetRelativeP3DFilePath(string p3dCharacterName)
        {
            string fullFilePath = GetAbsoluteP3DCharacterFilePath(p3dCharacterName);

            string retValue = "";
            Dratavex.IO.RelativePath.GetPathRelativeToRoot(fullFilePath, Application.StartupPath, ref retValue);
            return retValue;
        }

        public static string[] GetTrimmedP3DCharacterNames()
        {
            List<string> retValues = new List<string>();
            string[] p3dPaths = Directory.GetFiles(Application.StartupPath + @"\VBS2\people\", "*.p3d", SearchOption.AllDirectories);

            foreach (string path in p3dPaths)
            {
                // get just filenames minus extension
                string p3dName = path.Replace(Application.StartupPath + @"\VBS2\people\", "");
                p3dName = p3dName.Replace(".p3d", "");

                // remove everything that for directories
                int lastSlashIndex = p3dName.LastIndexOf(@"\");
                p3dName = p3dName.Remove(0, lastSlashIndex + 1);

                // check that name isn't "textures" a fake character that seems to exist
                if (p3dName != "textures")
                {
                    retValues.Add(p3dName);
                }
            }

            // add available directories
            if (Settings.Default.VBSCharacterDirectories == null)
            {
                Settings.Default.VBSCharacterDirectories = new StringCollection();
            }

            // add default plugin directory as default
            if (!Settings.Default.VBSCharacterDirectories.Contains(Application.StartupPath + @"\VBS2\importDir\"))
            {
                Settings.Default.VBSCharacterDirectories.Add(Application.StartupPath + @"\VBS2\importDir\");
            }

            try
            {
                foreach (string characterDirectory in Settings.Default.VBSCharacterDirectories)
                {
                    string[] models = Directory.GetFiles(characterDirectory, "*.p3d", SearchOption.AllDirectories);

                    foreach (string model in models)
                    {
                        // Files in these folders are listed only when they carry bone data,
                        // whereas every people-folder file except "textures" is listed; names are
                        // not deduplicated, so a model found in both places appears twice.
                        if (P3DHelper.CheckForBoneData(model))
                        {
                            retValues.Add(Path.GetFileNameWithoutExtension(model));
                        }
                    }
                }
            }
            catch (System.NullReferenceException)
            {
                // if setting is null, it will break
                Settings.Default.VBSCharacterDirectories = new StringCollection();
            }

            return retValues.ToArray();
        }

        public static string [] GetTrimmedP3DObjectsFromDirectory(string directoryPath)
        {
            List<string> retValues = new List<string>();
            string [] p3dObjectPaths = Directory.GetFiles(directoryPath, "*.p3d", SearchOption.AllDirectories);

            foreach (string path in p3dObjectPaths)
            {
                // get just filenames minus extension
                string p3dName = path.Replace(".p3d", "");
                // "bia_" is removed anywhere in the path, but only the file-name part survives the
                // trim below.
                p3dName = p3dName.Replace("bia_", "");

                // remove everything that for directories
                int lastSlashIndex = p3dName.LastIndexOf(@"\");
                p3dName = p3dName.Remove(0, lastSlashIndex + 1);

                // check that name isn't "textures" a fake character that seems to exist
                if (p3dName != "textures")
                {
                    // MLOD models and models with bone data are both excluded, which keeps
                    // character models out of object lists.
                    if (!Dratavex.Utils.P3DHelper.CheckIfMLOD(path) && !Dratavex.Utils.P3DHelper.CheckForBoneData(path))
                    {
                        retValues.Add(p3dName);
                    }
                }
            }
            return retValues.ToArray();
        }

        /// <summary>
        /// Results are the default structures, vehicles and weapons folders followed by each user
        /// object folder, concatenated in that order without removing duplicates.
        /// </summary>
        public static string[] GetTrimmedP3DObjectNames()
        {
            List<string> retValues = new List<string>();

            // Get default structures
            retValues.AddRange(GetTrimmedP3DObjectsFromDirectory(Application.StartupPath + @"\VBS2\structures\"));
            retValues.AddRange( GetTrimmedP3DObjectsFromDirectory( Application.StartupPath + @"\VBS2\vehicles\" ));
            retValues.AddRange( GetTrimmedP3DObjectsFromDirectory( Application.StartupPath + @"\VBS2\weapons\" ) );

            // add structures where user specifies
            foreach (string directory in Settings.Default.VBSObjectDirectories)
            {
                retValues.AddRange( GetTrimmedP3DObjectsFromDirectory( directory));
            }


            return retValues.ToArray();
        }

        #endregion Static Methods
    }
}
