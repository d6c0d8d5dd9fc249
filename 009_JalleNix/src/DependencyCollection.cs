/*
 * Collects absolute paths of needed files: fixed sets found under the application's startup
 * folder, plus models, textures and animations that callers add. Each add goes through
 * AddDependantFile or AddDependantModelTextureFile. These drop duplicates, keep existing files in
 * one of two lists, and record absent files once in a shared missing list. While a prefix is
 * pushed, each newly stored file also gets an alias made from the top prefix and its bare file
 * name, so callers push before a batch of adds and pop after it. The properties hand out the live
 * lists and map.
 */
using System;
using System.Collections.Generic;

namespace JalleNix
{
    class DependencyCollection
    {
        /// <summary>
        /// Existing files added through AddDependantFile, in the order they were first added.
        /// </summary>
        private List<string> dependantFiles;
        /// <summary>
        /// Existing model textures, kept apart from dependantFiles, so one path can appear in both
        /// lists.
        /// </summary>
        private List<string> dependantModelTextureFiles;
        /// <summary>
        /// Paths that did not exist when added, from either add method, each stored once.
        /// </summary>
        private List<string> missingDependantFiles;
        /// <summary>
        /// Keyed by full path; a later alias for the same path replaces the earlier one.
        /// </summary>
        private Dictionary<string, string> fileAliases;
        /// <summary>
        /// Only the top prefix is used for aliases; outer prefixes are not joined to it.
        /// </summary>
        private Stack<string> fileAliasPefix;
        private bool parseP3Ds;

        /// <summary>
        /// Starts with the files every published journey needs. With parseP3Ds set, the textures
        /// a .p3d model refers to are collected as well.
        /// </summary>
        public DependencyCollection(bool parseP3Ds)
        {
            dependantFiles = new List<string>();
            dependantModelTextureFiles = new List<string>();
            missingDependantFiles = new List<string>();
            fileAliases = new Dictionary<string, string>();
            fileAliasPefix = new Stack<string>();
            this.parseP3Ds = parseP3Ds;

            // The prefix stack is still empty here, so none of the fixed files get an alias.
            AddFixedDependencies();
        }

        private void AddFixedDependencies()
        {
            AddFixedFontDependencies();
            AddFixedCScriptDependencies();
            AddFixedSceneGraphDependencies();
            AddFixedParticlesDependencies();
            AddFixedTextureDependencies();
        }

        private void AddFixedFontDependencies()
        {
            // The trailing separator limits the exclusion to the CustomFonts folder itself, so a
            // sibling such as Fonts\CustomFontsOld is not skipped by the prefix test.
            string tCustomFontsDir = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Fonts", "CustomFonts") + System.IO.Path.DirectorySeparatorChar;
            // Directory.GetFiles throws if the Fonts folder is absent, which makes the constructor
            // fail.
            string[] tPackedFonts = System.IO.Directory.GetFiles(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Fonts"), "*.font", System.IO.SearchOption.AllDirectories);

            for (int i = 0; i < tPackedFonts.Length; i++)
            {
                string sPackedFont = tPackedFonts[i];
                if (!sPackedFont.StartsWith(tCustomFontsDir))
                    AddDependantFile(sPackedFont);
            }

            // Same scan for .dds files, again leaving out everything under CustomFonts.
            string[] tCustomFonts = System.IO.Directory.GetFiles(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Fonts"), "*.dds", System.IO.SearchOption.AllDirectories);
            for (int i = 0; i < tCustomFonts.Length; i++)
            {
                string sCustomFont = tCustomFonts[i];
                if (!sCustomFont.StartsWith(tCustomFontsDir))
                    AddDependantFile(sCustomFont);
            }
        }

        private void AddFixedCScriptDependencies()
        {
            // Every .cscript under CScripts\Common and its subfolders is included.
            string[] tCScripts = System.IO.Directory.GetFiles(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "CScripts", "Common"), "*.cscript", System.IO.SearchOption.AllDirectories);

            for (int i = 0; i < tCScripts.Length; i++)
            {
                string sCScriptFile = tCScripts[i];
                AddDependantFile(sCScriptFile);
            }
        }

		private void AddFixedSceneGraphDependencies()
        {
            string[] tSceneGraphTextFiles = System.IO.Directory.GetFiles(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "SceneGraphs", "Common"), "*.txt", System.IO.SearchOption.AllDirectories);

            for (int i = 0; i < tSceneGraphTextFiles.Length; i++)
            {
                string sSceneGraphTextFile = tSceneGraphTextFiles[i];
                AddDependantFile(sSceneGraphTextFile);
            }
        }

        private void AddFixedParticlesDependencies()
        {
            string[] tParticleFiles = System.IO.Directory.GetFiles(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Particles", "Common"), "*.txt", System.IO.SearchOption.AllDirectories);

            for (int i = 0; i < tParticleFiles.Length; i++)
            {
                string sParticleFile = tParticleFiles[i];
                AddDependantFile(sParticleFile);
            }
        }

        private void AddFixedTextureDependencies()
        {
            // Fixed texture paths; any that do not exist end up in the missing list rather than
            // causing an error.
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "Particles", "Billboards.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "DefaultMCQ.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "UFISkinTPage.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "DialogBoxes", "InventoryPanel.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "DialogBoxes", "SimpleBlack.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "DialogBoxes", "ButtonBackground2.dds"));

            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "DialogBoxes", "ButtonHighlightBackground2.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "DialogBoxes", "ButtonBackground.dds"));

            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "Radar4Player", "Radar4Player.dds"));

            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "Radar4Player", "BlueCircle.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "Radar4Player", "CyanCircle.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "Radar4Player", "GreenCircle.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "Radar4Player", "PurpleCircle.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "Radar4Player", "RedCircle.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "Radar4Player", "WhiteCircle.dds"));
            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "Radar4Player", "YellowCircle.dds"));

            AddDependantFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", "Common", "VirtualDPad", "VirtualDPad.dds"));
        }

        /// <summary>
        /// Lookups are ordinal and case-sensitive, so the same file spelled with different case is
        /// stored twice. For example, with prefix "Data/" pushed, C:\App\Fonts\a.font is stored
        /// with the alias "Data/a.font".
        /// </summary>
        public void AddDependantFile(string pathName)
        {
            // Already-stored paths return before the alias step, so a file keeps the alias it got
            // on its first add.
            if (dependantFiles.Contains(pathName))
                return;

            if (System.IO.File.Exists(pathName))
            {
                dependantFiles.Add(pathName);

                if (fileAliasPefix.Count > 0)
                    AddFileAlias(pathName, fileAliasPefix.Peek() + System.IO.Path.GetFileName(pathName));
            }
            else if (!missingDependantFiles.Contains(pathName))
                missingDependantFiles.Add(pathName);
        }

        /// <summary>
        /// Mirrors AddDependantFile but fills the model texture list; it shares the missing list
        /// with it.
        /// </summary>
        public void AddDependantModelTextureFile(string pathName)
        {
            if (!dependantModelTextureFiles.Contains(pathName))
            {
                if (System.IO.File.Exists(pathName))
                {
                    dependantModelTextureFiles.Add(pathName);

                    if (fileAliasPefix.Count > 0)
                        AddFileAlias(pathName, fileAliasPefix.Peek() + System.IO.Path.GetFileName(pathName));
                }
                else if (!missingDependantFiles.Contains(pathName))
                    missingDependantFiles.Add(pathName);
            }
        }

        /// <summary>
        /// An empty name is ignored; any name containing ".rtm" is resolved under a separate fixed
        /// subfolder through a format string, and all others go under Animations.
        /// </summary>
        public void AddDependantAnimationFileRelative(string relativeAnimPathName)
        {
            if (relativeAnimPathName == "")
                return;

            string sAbsolutePathName;
            if (relativeAnimPathName.Contains(".rtm"))
                sAbsolutePathName = string.Format(@"{0}\VBS2\Animations\{1}", System.Windows.Forms.Application.StartupPath, relativeAnimPathName);
            else
                sAbsolutePathName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Animations", relativeAnimPathName);

            AddDependantFile(sAbsolutePathName);
        }

        /// <summary>
        /// Null or empty names are ignored. A name that already starts with its own top-level
        /// folder is joined straight to the startup path, and other names are placed under
        /// Textures.
        /// </summary>
        public void AddDependantTextureFileRelative(string relativeTexturePathName)
        {
            if (string.IsNullOrEmpty(relativeTexturePathName))
                return;

            string sAbsolutePathName;
            if (relativeTexturePathName.StartsWith(@"VBS2\"))
                sAbsolutePathName = string.Format(@"{0}\{1}", System.Windows.Forms.Application.StartupPath, relativeTexturePathName);
            else
                sAbsolutePathName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Textures", relativeTexturePathName);

            AddDependantFile(sAbsolutePathName);
        }

        /// <summary>
        /// Returns true at once for a model that is already stored, without re-reading its
        /// textures; otherwise it returns whether a material file was loaded. Example: models\car.x
        /// adds car.x and models\car.mtrl, and if that material lists "paint", it adds
        /// models\paint.dds as a model texture.
        /// </summary>
        public bool AddDependantModelFile(string modelPathName)
        {
            // Marks the model as seen before its textures are walked, so a repeat call returns
            // early.
            if (dependantFiles.Contains(modelPathName))
                return true;

            AddDependantFile(modelPathName);
            string sMaterialFile = "";
            // Non-.p3d models take their textures from a material file with the same base name.
            if (System.IO.Path.GetExtension(modelPathName) != ".p3d")
            {
                sMaterialFile = System.IO.Path.ChangeExtension(modelPathName, ".mtrl");

                AddDependantFile(sMaterialFile);
            }
            else if (parseP3Ds)
            {
                // A model outside the startup folder (case-insensitive test) has all of its
                // references resolved against the developer suite directory instead.
                bool tFixFolderPath = false;
                if (!modelPathName.StartsWith(System.Windows.Forms.Application.StartupPath,
                    StringComparison.OrdinalIgnoreCase))
                    tFixFolderPath = true;

                string[] textureReferences = Dratavex.Utils.P3DHelper.GetTextureReferences(modelPathName);

                for (int i = 0; i < textureReferences.Length; i++)
                {
                    string textureReference = textureReferences[i];

                    // These references are added without the name filters applied below.
                    if (tFixFolderPath)
                    {
                        string sDeveloperPathName = string.Format(@"{0}\{1}",
                            Dratavex.Utils.VBS2Configuration.DeveloperSuiteDirectory, textureReference);
                        AddDependantModelTextureFile(sDeveloperPathName);
                        continue;
                    }

                    // References whose names contain "_ti_" or "_ti." are skipped.
                    if (textureReference.Contains("_ti_"))
                        continue;
                    if (textureReference.Contains("_ti."))
                        continue;

                    // Candidates are tried in order: under the startup folder, then under the
                    // import extract folder, then a last path with "paa" replaced by "dds", which
                    // is added even if it does not exist and so can land in the missing list.
                    string sAbsolutePathName = string.Format(@"{0}\{1}", System.Windows.Forms.Application.StartupPath, textureReference);
                    if (System.IO.File.Exists(sAbsolutePathName))
                        AddDependantModelTextureFile(sAbsolutePathName);
                    else
                    {
                        string sParameterFilePathName = string.Format(@"{0}\VBS2\importDir\PBOExtract\{1}",
                            System.Windows.Forms.Application.StartupPath, textureReference);
                        if (System.IO.File.Exists(sParameterFilePathName))
                            AddDependantModelTextureFile(sParameterFilePathName);
                        else
                        {
                            sAbsolutePathName = sAbsolutePathName.Replace("paa", "dds");
                            AddDependantModelTextureFile(sAbsolutePathName);
                        }
                    }
                }
            }
            // A material that fails to load is treated like one that does not exist, so no
            // exception escapes and the method returns false.
            Dratavex.IO.MaterialFile mtrlfile = null;
            if (System.IO.File.Exists(sMaterialFile))
            {
                try
                {
                    mtrlfile = Dratavex.IO.MaterialFile.Load(sMaterialFile);
                }
                catch
                {
                    mtrlfile = null;
                }
            }
            if (mtrlfile != null)
            {
                foreach (string texture in mtrlfile.TextureNames)
                {
                    string texFileName = texture;

                    // Texture names without a .dds extension get one appended, and they are
                    // resolved next to the model file.
                    if (System.IO.Path.GetExtension(texFileName) != ".dds")
                        texFileName += ".dds";

                    string fileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(modelPathName), texFileName);
                    AddDependantModelTextureFile(fileName);
                }
            }
            return mtrlfile != null;
        }

        /// <summary>
        /// Adds the alias, or replaces the existing one for that path.
        /// </summary>
        public void AddFileAlias(string pathName, string alias)
        {
            if (fileAliases.ContainsKey(pathName))
                fileAliases[pathName] = alias;
            else
                fileAliases.Add(pathName, alias);
        }

        public void PushFileAliasPefix(string prefix)
        {
            fileAliasPefix.Push(prefix);
        }

        /// <summary>
        /// Must pair with an earlier push; popping an empty stack throws InvalidOperationException.
        /// </summary>
        public void PopFileAliasPefix()
        {
            fileAliasPefix.Pop();
        }

        /// <summary>
        /// Returns the internal list, so changes made by the caller change this collection.
        /// </summary>
        public List<string> PathNames
        {
            get
            {
                return dependantFiles;
            }
        }

        public List<string> ModelTexturePathNames
        {
            get
            {
                return dependantModelTextureFiles;
            }
        }

        public List<string> MissingPathNames
        {
            get
            {
                return missingDependantFiles;
            }
        }

        public Dictionary<string, string> FileAliases
        {
            get
            {
                return fileAliases;
            }
        }
    }
}
