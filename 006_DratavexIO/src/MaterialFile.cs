/*
 * Writes a material out as a hierarchical script and reads texture names back from such a file.
 * Save hands the layout to MaterialDefinitionPublisher through a HierarchicalTextWriter. Load does
 * not parse the hierarchy; it scans each line as plain text for a map keyword followed by a quoted
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    public class MaterialFile
    {
        #region Variables

        /// <summary>
        /// This is the list passed to the constructor itself, and TextureNames returns that same
        /// list, so a change made by either side is seen by the other.
        /// </summary>
        private List<string> textureNames;

        #endregion

        #region Static methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Save(Dratavex.Materials.Material material, string outputPath)
        {
            using (StreamWriter outputFile = new StreamWriter(outputPath))
            {
                Dratavex.Utils.HierarchicalTextWriter htWriter =
                    new Dratavex.Utils.HierarchicalTextWriter(outputFile);

                MaterialDefinitionPublisher.BuildMaterialScript("", material, htWriter, true);

                htWriter.Close();
            }

            return true;
        }      

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MaterialFile Load(string pathName)
        {
            // Now scan through the lines parsing material definitions
            List<string> textureNames = new List<string>();
            #region Loop through lines

            string[] lines = File.ReadAllLines(pathName);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];

                // Check for a "TextureMap", "NormalMap" or "ReflectionMap" substring, followed by a '"' delimited string
                int t = line.IndexOf("TextureMap");
                int n = line.IndexOf("NormalMap");
                int r = line.IndexOf("ReflectionMap");
                // Taking the maximum picks the rightmost keyword on the line, so an absent keyword
                // (-1) is ignored, and the line is skipped only when all three are -1.
                int maxcheck = Math.Max(t, n);
                maxcheck = Math.Max(maxcheck, r);
                if (maxcheck == -1)
                    continue;

                int q1 = line.IndexOf('\"', maxcheck);
                // When q1 is -1 this searches from index 0, which is valid, and the line is still
                // skipped just below.
                int q2 = line.IndexOf('\"', q1 + 1);
                if (q1 == -1)                   
                    continue;

                if (q2 == -1)
                    continue;

                // texture names are given in the file WITHOUT extension
                string texturePath = line.Substring(q1 + 1, q2 - q1 - 1);
                // For the line TextureMap "wood", maxcheck is 0, q1 is 11 and q2 is 16, so
                // Substring(12, 4) gives wood. Repeated names are dropped by exact, case-sensitive
                // comparison, so first-seen order is kept.
                if (textureNames.Contains(texturePath))
                    continue;

                textureNames.Add(texturePath);
            }
            #endregion

            return new MaterialFile(textureNames);
        }

        #endregion

        #region Properties

        public List<string> TextureNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.textureNames; }
        }

        #endregion

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MaterialFile(List<string> textureNames)
        {
            this.textureNames = textureNames;
        }

        #endregion
    }
}
