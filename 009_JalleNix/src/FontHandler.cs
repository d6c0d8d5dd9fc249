using System;
using System.Collections.Generic;
using Dratavex.IO;
using Dratavex.Font;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Textures;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    /// <summary>
    /// 
    /// FontHandler creates any fonts needed by the content. It does this by figuring out which characters are needed in the
    /// content from the Text & Background PageObjects and Variable<string> objects. It then creates fonts with only these
    /// characters to use them.
    /// </summary>
    internal class FontHandler
    {
        /// <summary>
        /// Every character a numeric variable can show when displayed: minus sign, digits, decimal
        /// point and comma.
        /// </summary>
        private const string numberGlyphs = "-1234567890.,";

        #region Privates
        private List<DratavexFont> fonts;
        private Dictionary<DratavexFont,List<int>> glyphValues;
        private Size textureSize;
        private string learningJourneyName;
        private Dictionary<string, List<DratavexFont>> variablesFonts;
        private List<int> allFontsGlyphValues;
        private Dictionary<string, List<DratavexFont>> propagatedVariableFonts;
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FontHandler(string learningJourneyName)
        {
            this.learningJourneyName = learningJourneyName;
            fonts = new List<DratavexFont>();
            glyphValues = new Dictionary<DratavexFont,List<int>>();
            // Every font that has a glyph list is built onto a texture of this size.
            textureSize = new Size(512, 512);
            variablesFonts = new Dictionary<string, List<DratavexFont>>();
            allFontsGlyphValues = new List<int>();
            propagatedVariableFonts = new Dictionary<string, List<DratavexFont>>();
        }

        /// <summary>
        /// Adds the font to the collection of fonts and sets up the inital glyph values.
        /// </summary>
        /// <param name="font"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFont (DratavexFont font)
        {
            foreach( DratavexFont oldFont in fonts)
            {
                // This matches on the underlying Font alone. ListContainsFont matches on
                // DratavexFont.Equals instead. A duplicate is given the existing font's Location
                // but is not added to the list, so it gets no glyph list of its own.
                if( font.Font.Equals( oldFont.Font))
                {
                    // Font already exists so don't add it just copy the location over
                    font.Location = oldFont.Location;
                    return;
                }
            }

            // The file base path is numbered by position, starting at 1. For a journey named
            // "Intro" with two fonts already added, this gives "CustomFonts\Intro\Font3".
            // CreateFonts and AddFontsAsDependencies both add extensions to this path.
            font.Location = Path.Combine("CustomFonts", learningJourneyName, "Font" + (fonts.Count + 1));

            fonts.Add(font);
            glyphValues[font] = new List<int>();
            // Every new font is seeded with codes 0 to 255, so those are always built along with
            // the glyphs gathered from used strings.
            for (int i = 0; i < 256; i++)
            {
                glyphValues[font].Add(i);
            }
        }

        /// <summary>
        /// Use where the text can't belong to a single font
        /// </summary>
        /// <param name="usedString"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddUsedString (string usedString)
        {
            foreach (char g in usedString)
            {
                // Each char is stored as its integer code. The Contains check keeps codes unique.
                if (!allFontsGlyphValues.Contains(g))
                {
                    // These codes are only merged into each font's list when CreateFonts runs, so
                    // they reach every font added before then.
                    allFontsGlyphValues.Add(g);
                }
            }
        }


        /// <summary>
        /// Used to add strings that can belong to multiple fonts;
        /// </summary>
        /// <param name="fonts"></param>
        /// <param name="usedString"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddUsedString(List<DratavexFont> fonts, string usedString)
        {
            foreach (DratavexFont font in fonts)
            {
                AddUsedString(font, usedString);
            }
        }

        /// <summary>
        /// Adds the string that will be displayed by the font to the used strings for that font. This is used to make fonts only contain
        /// glyphs used by text objects.
        /// </summary>
        /// <param name="font"></param>
        /// <param name="usedString"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddUsedString(DratavexFont font, string usedString)
        {
            int length, variableOpenBraceIndex;
            // Here we go looking for substrings of the referenced strings which might contains variables such as "{MyVariable}" 
            if (usedString.Contains("{") && usedString.Contains("LogicVariableValue}"))
            {
                // This is the index of the suffix, not a length. Only the first occurrence of the
                // suffix in the string is examined.
                length = usedString.IndexOf("LogicVariableValue}");

                variableOpenBraceIndex = -1;
                // Scans backwards from the suffix to the nearest '{', so earlier braces in the
                // text are ignored.
                for (int i = length; i >= 0; i--)
                {
                    if (usedString[i] == '{')
                    {
                        variableOpenBraceIndex = i;
                        break;
                    }
                }

                //If we found a variable we add it to the collection of fonts so the engine knows which fonts need updating
                // when the variables value changes.
                if (variableOpenBraceIndex >= 0)
                {
                    // The name is the text between the brace and the suffix. For
                    // "{XLogicVariableValue}" the brace is at 0 and the suffix at 2, so this takes
                    // Substring(1, 1), which is "X".
                    string variableName = usedString.Substring(variableOpenBraceIndex + 1, length - 1 - variableOpenBraceIndex);

                    // Add the variabels and which fonts it will be displayed on to the dictionary of variables
                    AddUsedVariable(font, variableName);
                }
            }

            DratavexFont matchingFont = null;
            // Reuses an already known equal font so its glyphs collect in one list. A font not yet
            // known is registered first.
            if (!ListContainsFont(fonts, font, out matchingFont))
            {
                AddFont(font);
                matchingFont = font;
            }

            // Check if the font already has a string list so we don't get duplicates
            if (!glyphValues.ContainsKey(matchingFont))
            {
                glyphValues[matchingFont] = new List<int>();
            }

            // Every character of the string is added, including the braces and variable-name text.
            foreach (char g in usedString)
            {
                if (!glyphValues[matchingFont].Contains(g))
                {
                    glyphValues[matchingFont].Add(g);
                }
            }
        }

        /// <summary>
        /// Record which fonts a given variable will need to be displayed on
        /// </summary>
        /// <param name="font"></param>
        /// <param name="variableName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddUsedVariable(DratavexFont font, string variableName)
        {
            // If there isn't a list already associated with the variable create one
            if (!variablesFonts.ContainsKey(variableName))
            {
                variablesFonts.Add(variableName, new List<DratavexFont>());
            }

            // Add the font to the variable's list
            variablesFonts[variableName].Add(font);
        }

        /// <summary>
        /// Figure out which fonts each variable is associated with and add them to the list of strings or glyphs which need to be included in the fonts
        /// </summary>
        /// <param name="logicDatabase"></param>
        /// <param name="variableCollection"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddVariableUsedStrings(LogicDatabase logicDatabase, VariableCollection variableCollection)
        {
            // This first pass only covers logic variables, whose numeric type is read from the
            // variable collection. Node-driven values are gathered afterwards.
            foreach (KeyValuePair<string, List<DratavexFont>> usedFont in variablesFonts)
            {

                // If it isn't a logic variable, skip it and continue on.
                if (!variableCollection.IsLogicVariable(usedFont.Key))
                {
                    continue;
                }
                Variable v = variableCollection.GetLogicVariable(usedFont.Key);
                if (v is FloatVariable || v is IntVariable)
                {
                    AddUsedString(usedFont.Value, numberGlyphs);
                }
            }
            propagatedVariableFonts.Clear();
            AddVariableUsedStrings(logicDatabase, variablesFonts);
        }

        /// <summary>
        /// This adds the glyphs for the variables string to the fonts list. This is done so when the variables changes we don't need to recreate the fonts with the new glyphs
        /// </summary>
        /// <param name="logicDatabase"></param>
        /// <param name="variablesFonts"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVariableUsedStrings(LogicDatabase logicDatabase, Dictionary<string, List<DratavexFont>> variablesFonts)
        {
            // This collects source variables found while walking the set nodes. Values copied from
            // another variable can reach the target's fonts, so that source also needs glyphs for
            // those fonts.
            Dictionary<string, List<DratavexFont>> newVariables = new Dictionary<string, List<DratavexFont>>();

            foreach (VariableSetNode varNode in logicDatabase.ConnectedNodesOfType<VariableSetNode>())
            {
                // Properties[0] is expected to be the variable being set, and Properties[1] the
                // value assigned to it.
                if (varNode.Properties[0] is VariableProperty)
                {
                    VariableProperty varProp = (VariableProperty)varNode.Properties[0];
                    // If it doesn't have the variable then it doesnt need to be put in the variablesFonts dictionary.
                    if (!variablesFonts.ContainsKey(varProp.VariableName))
                    {
                        continue;
                    }

                    List<DratavexFont> fonts = variablesFonts[varProp.VariableName];

                    // Add number glyphs for numerical variables since they should be displayed in a number format.
                    if (varProp.ValidTypes.Contains(LogicVariableData.VariableType.DecimalNumber) || varProp.ValidTypes.Contains(LogicVariableData.VariableType.WholeNumber))
                    {
                        AddNumberGlyphsToUsedGlyphs(fonts);
                    }

                    // Only literal text values can be added directly. A value taken from another
                    // variable is followed up on the next pass.
                    if (varProp.ValidTypes.Contains(LogicVariableData.VariableType.Text) && variablesFonts.ContainsKey(varProp.VariableName))
                    {

                        if (varNode.Properties[1] is TextOrVariableProperty)
                        {
                            TextOrVariableProperty valueProp = (TextOrVariableProperty)varNode.Properties[1];
                            if (valueProp.ValueMode == TextOrVariableProperty.Mode.Value)
                            {
                                AddUsedString(fonts, valueProp.Value);
                            }
                            else if (varProp.VariableName != valueProp.VariableName)
                            {
                                if (!propagatedVariableFonts.ContainsKey(valueProp.VariableName))
                                    propagatedVariableFonts.Add(valueProp.VariableName, new List<DratavexFont>());
                                foreach (DratavexFont sourceFont in fonts)
                                {
                                    if (propagatedVariableFonts[valueProp.VariableName].Contains(sourceFont))
                                        continue;
                                    propagatedVariableFonts[valueProp.VariableName].Add(sourceFont);
                                    if (!newVariables.ContainsKey(valueProp.VariableName))
                                        newVariables.Add(valueProp.VariableName, new List<DratavexFont>());
                                    newVariables[valueProp.VariableName].Add(sourceFont);
                                }
                            }
                        }
                    }

                }
            }

            // Recursion ends once a pass finds no source variable and font pair not already followed. Each pass reruns over
            // every set node, but only for the variables named in that pass.
            if (newVariables.Count > 0)
            {
                AddVariableUsedStrings(logicDatabase, newVariables);
            }
        }

        /// <summary>
        /// Adds to the usedStrings list number glpyhs since varaibles are diplayed in a number format
        /// </summary>
        /// <param name="font"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddNumberGlyphsToUsedGlyphs(List<DratavexFont> fonts)
        {
            AddUsedString(fonts, numberGlyphs);
        }

        /// <summary>
        /// Adds to the usedStrings list number glpyhs since varaibles are diplayed in a number format
        /// </summary>
        /// <param name="font"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddNumberGlyphsToUsedGlyphs(DratavexFont font)
        {
            AddUsedString(font, numberGlyphs);
        }
        
        /// <summary>
        /// Used so fonts with the same font name will be counted as the same
        /// </summary>
        /// <param name="fontList"></param>
        /// <param name="targetFont"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ListContainsFont(List<DratavexFont> fontList, DratavexFont targetFont)
        {
            DratavexFont unused;
            return ListContainsFont(fontList, targetFont, out unused);
        }

        /// <summary>
        /// Used so fonts with the same font name will be counted as the same
        /// </summary>
        /// <param name="fontList"></param>
        /// <param name="targetFont"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ListContainsFont(List<DratavexFont> fontList, DratavexFont targetFont, out DratavexFont matchingFont)
        {
            // The out value is null whenever the method returns false.
            matchingFont = null;

            foreach (DratavexFont font in fontList)
            {
                if (font.Equals(targetFont))
                {
                    matchingFont = font;
                    return true;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddCommonGlyphsToFonts()
        {
            // Merges the glyphs from AddUsedString(string) into every registered font, without
            // adding duplicates.
            foreach (int glyphValue in this.allFontsGlyphValues)
            {
                foreach (DratavexFont font in this.fonts)
                {
                    if (glyphValues[font].Contains(glyphValue))
                    {
                        continue;
                    }
                    glyphValues[font].Add(glyphValue);
                }
            }
        }

        /// <summary>
        /// Builds the fonts needed for the content with only the glyphs needed in that font
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateFonts()
        {
            // The merge must happen before building, or the shared glyphs would be missing from
            // the output files.
            AddCommonGlyphsToFonts();

            string fontFilesLocation = Path.Combine(Application.StartupPath, "Fonts");

            string outputLocation = Path.Combine("CustomFonts", learningJourneyName);

            // The output folder must exist before the .font and .dds files are saved under it.
            if (!Directory.Exists(Path.Combine(fontFilesLocation, outputLocation)))
            {
                Directory.CreateDirectory(Path.Combine(fontFilesLocation, outputLocation));
            }

            foreach (DratavexFont font in fonts)
            {
                // The font's Location already includes the journey folder, so this is the full
                // path without an extension.
                string outputFolderLocation = Path.Combine(fontFilesLocation, font.Location);

                Dratavex.Font.Font fontDesc;
                Bitmap fontTexture;
                if (glyphValues.ContainsKey(font))
                {
                    // A font is never built with an empty glyph list. It falls back to code 32,
                    // the space character.
                    if (glyphValues[font].Count == 0)
                        glyphValues[font].Add(32);

                    FontFactory.BuildFont(out fontDesc, out fontTexture, font.Font, Color.White, false, Color.Black, SizeF.Empty, textureSize.Width, textureSize.Height, glyphValues[font], true);
                }
                else
                {
                    // A font without a glyph entry is built without a glyph list, using a small 32
                    // by 32 texture.
                    FontFactory.BuildFont(out fontDesc, out fontTexture, font.Font, Color.White, false, Color.Black, SizeF.Empty, 32, 32, true);
                }

                Dratavex.Font.Font.Save(outputFolderLocation + ".font", ref fontDesc);

                // The bitmap is converted to DDS and saved next to the .font file, under the same
                // base name.
                DDSFile texture = new DDSFile();
                texture.GetBitmapAsDDS(ref fontTexture);
                DDSFile.Save(outputFolderLocation + ".dds", ref texture);
            }
        }


        /// <summary>
        /// Adds the font and texture files needed for the font system as dependenices for the content so they will be distributed with the content
        /// </summary>
        /// <param name="dependancyCollection"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFontsAsDependencies(DependencyCollection dependancyCollection)
        {
            // These paths must match those written by CreateFonts, so they are built the same way
            // from the startup folder and each font's Location.
            string location = Path.Combine(Application.StartupPath, "Fonts");
            foreach (DratavexFont font in fonts)
            {
                dependancyCollection.AddDependantFile(Path.Combine(location, font.Location + ".dds"));

                dependancyCollection.AddDependantFile(Path.Combine(location, font.Location + ".font"));
            }
        }
    }
}
