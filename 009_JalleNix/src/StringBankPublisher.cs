/*
 * Writes per-scene string bank text files under the application's Strings folder and registers
 * each file it writes with the caller's dependency collection. For generated banks,
 * CreateStringBankFile opens a UCS-2 writer and hands it to PublishStringTable. That method first
 * rewrites the variable tags in the shared StringTable through UpdateVariableTags and
 * UpdateStringTags, then escapes each value with ValidateString and writes one quoted line per
 * entry. The StringTable passed in is modified in place. A hand-written bank is created with only
 * a header when it is absent and is not overwritten when it exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dratavex.IO;
using System.IO;
using Dratavex.Utils;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Publishes the stringbanks for all languages used in a learning journey.
    /// </summary>
    class StringBankPublisher
    {
        /// <summary>
        /// Creates the appropriate string bank files for the given learning journey.
        /// </summary>
        /// <param name="dependancyCollection">Collection of dependant files.</param>
        /// <param name="learningJourneyName">Name of the learning journey.</param>
        /// <param name="sceneFile">Scene file.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateStringBankFile(String learningJourneyName, SceneFile sceneFile, StringTable stringBank, DependencyCollection dependancyCollection,
            VariableCollection variableCollection)
        {
            // For example, journey "Intro" and scene "Hall" give
            // <startup>\Strings\Intro\HallStringBank.txt; the folder is created first so that
            // opening the file does not fail for a new journey or scene.
            String filePath = Path.Combine(Application.StartupPath, "Strings", learningJourneyName, sceneFile.Name + "StringBank.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));

            FileName.MakeFileWritable(filePath);
            HierarchicalTextWriter writer = new HierarchicalTextWriter(UCS2File.CreateText(filePath));
            PublishStringTable(writer, stringBank, variableCollection);
            // The writer is closed before the file is registered, so all buffered text has reached
            // the file by the time it is recorded as a dependency.
            writer.Close();

            dependancyCollection.AddDependantFile(filePath);
        }

        /// <summary>
        /// Publishes the string table to the indicated text writer.
        /// </summary>
        /// <param name="writer">The text writer to output to.</param>
        /// <param name="stringBank">The stringbank of strings to publish.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void PublishStringTable(HierarchicalTextWriter writer, StringTable stringBank, VariableCollection variableCollection)
        {
            // This must run before the loop because it rewrites values inside stringBank itself,
            // so the lines written below carry the flattened variable names.
            UpdateVariableTags(stringBank, variableCollection);

            writer.WriteLine("//-----------------------------------------------------------------------------");
            writer.WriteLine("// Strings");
            writer.WriteLine("//-----------------------------------------------------------------------------");

            foreach (KeyValuePair<String, String> pair in stringBank.StringMap)
            {
                // Windows line breaks become the two characters backslash and n, and
                // ValidateString passes backslashes through unchanged, so each entry stays on one
                // output line.
                String value = pair.Value.Replace("\r\n", "\\n");

                String comp = ValidateString(value);

                writer.WriteLine("\"{0}\" \"{1}\"",
                    pair.Key, comp);
            }
        }

        /// <summary>Replaces speical windows chars with English compatible versions</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ValidateString(string unvalidatedString)
        {
            // The result is built one character at a time, and an empty input yields an empty
            // string. For example, a double quote becomes a backslash plus a quote, so say "hi" is
            // written as say \"hi\".
            String validString = "";

            for (int i = 0; i < unvalidatedString.Length; i++)
            {
                // Character 8230 expands to three dots and 8211 becomes a hyphen. Codes 130, 132,
                // 133, 146 and 147 each become a question mark, while 8217 and the backtick become
                // an apostrophe. All other characters are copied as they are.
                if ((int)unvalidatedString[i] == 8230)
                    validString = string.Format("{0}...", validString);
                else if ((int)unvalidatedString[i] == 8211)
                    validString = string.Format("{0}-", validString);
                else if (unvalidatedString[i] == 130 || unvalidatedString[i] == 132 || unvalidatedString[i] == 133 || unvalidatedString[i] == 146)
                    validString = string.Format("{0}?", validString);
                else if ((int)unvalidatedString[i] == 147)
                    validString = string.Format("{0}?", validString);
                else if (unvalidatedString[i] == '"')
                    validString = string.Format("{0}\\\"", validString);
                else if (unvalidatedString[i] == '\\')
                    validString = string.Format("{0}\\", validString);
                else if (unvalidatedString[i] == 8217 || unvalidatedString[i] == '`')
                    validString = string.Format("{0}'", validString);
                else
                    validString = string.Format("{0}{1}", validString, unvalidatedString[i]);
            }

            return validString;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void UpdateVariableTags(StringTable stringBank, VariableCollection variableCollection)
        {
            // Despite its name, this map holds the new values keyed by string id, and it stores
            // only the entries whose text actually changed.
            Dictionary<String, String> oldMap = new Dictionary<String, string>();

            foreach (KeyValuePair<String, String> pair in stringBank.StringMap)
            {
                String newValue = UpdateStringTags(pair.Value, variableCollection);
                if (newValue != pair.Value)
                {
                    oldMap[pair.Key] = newValue;
                }
            }

            // The updates are applied after enumeration has finished, so StringMap is not changed
            // while it is being iterated.
            foreach (KeyValuePair<String, String> pair in oldMap)
            {
                stringBank.UpdateValue(pair.Key, pair.Value);
            }
        }


        /// <summary>
        /// Exchanges all the instances of named varualbes into their expanded flat variable names.
        /// </summary>
        /// <param name="str">String to update.</param>
        /// <param name="variableCollection">Collection of variables in the runtime.</param>
        /// <returns>New string.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String UpdateStringTags(String str, VariableCollection variableCollection)
        {
            String newStr = str;
            // This collects the text found between each pair of curly braces; when there are no
            // tokens, the loop does nothing and the input is returned as it is.
            List<String> variables = Dratavex.Text.StringHelper.TokeniseString(str, '{', '}');

            foreach (String variable in variables)
            {
                String trimmedVariable = variable;
                String suffix = "";
                // The token is split at its first colon into a variable name and a suffix that
                // keeps the colon; for example, score:0 gives score and :0.
                if (trimmedVariable.Contains(":"))
                {
                    int index = variable.IndexOf(":");
                    trimmedVariable = variable.Substring(0, index);
                    suffix = variable.Substring(index, variable.Length - index);
                }

                // Tokens that do not name a logic variable are left as written.
                if (!variableCollection.IsLogicVariable(trimmedVariable))
                    continue;

                String variableName = variableCollection.GetLogicVariable(trimmedVariable).Name;
                // Every occurrence of the original token, suffix included, is replaced with the
                // variable's Name followed by the same suffix.
                newStr = Dratavex.Text.StringHelper.ReplaceAllInstancesOfToken(newStr, variable, variableName + suffix, '{', '}');
            }

            return newStr;
        }


        /// <summary>
        /// Creates the appropriate string bank files for the given learning journey.
        /// </summary>
        /// <param name="learningJourneyName">Name of the learning journey.</param>
        /// <param name="sceneFile">Scene file.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateHandWrittenStringBankFile(String learningJourneyName, SceneFile sceneFile, DependencyCollection dependancyCollection)
        {
            String filePath;
            String postData;

            filePath = Path.Combine(Application.StartupPath, "Strings", learningJourneyName, sceneFile.Name + "HandWrittenStringBank.txt");

            // An existing file is only registered and never rewritten, so edits made to it are
            // kept between publishes.
            if (File.Exists(filePath))
            {
                dependancyCollection.AddDependantFile(filePath);
            }
            else
            {
                // A new file gets only a header comment block, in the same style as the generated
                // bank.
                postData = "";
                postData += "//--------------------------------------------------------------------------\r\n";
                postData += "// Hand written Strings\r\n";
                postData = postData + "//--------------------------------------------------------------------------\r\n";

                Directory.CreateDirectory(Path.GetDirectoryName(filePath));

                FileName.MakeFileWritable(filePath);
                StreamWriter sw = UCS2File.CreateText(filePath);
                try
                {
                    sw.Write(postData);
                }
                finally
                {
                    if (sw != null)
                        sw.Dispose();
                }

                // The new file is registered as a dependency in the same way as an existing one.
                dependancyCollection.AddDependantFile(filePath);
            }
        }
    }
}
