/*
 * Builds a game media file from a text template. It reads the template, replaces the project and
 * world placeholders and then any tags the caller supplies, and writes the result to the target
 * path. The short overload passes an empty tag set to the full one. Before writing, the full
 * overload creates the target directory and calls FileName.MakeFileWritable, and it writes through
 * WinLatinFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dratavex.Utils;

namespace JalleNix
{
    static class GameMediaFileTemplator
    {
        static public void CreateFileFromTemplate(
                            string templatePathName,
                            string targetPathName,
                            string learningJourneyName,
                            string sceneName)
        {
            Dictionary<string, string> tags = new Dictionary<string, string>();
            CreateFileFromTemplate(templatePathName, targetPathName, learningJourneyName, sceneName, tags);
        }

        static public void CreateFileFromTemplate(
                            string templatePathName,
                            string targetPathName,
                            string learningJourneyName,
                            string sceneName,
                            Dictionary<string, string> tags)
        {
            string templateText = "";
            using (StreamReader reader = File.OpenText(templatePathName))
            {
                templateText = reader.ReadToEnd();
            }

            // The fixed placeholders are replaced before the custom tags. A tag key is therefore
            // matched against text that already holds the substituted names.
            templateText = templateText.Replace("<ProjectName>", learningJourneyName);
            templateText = templateText.Replace("<WorldName>", sceneName);

            // Tags apply in dictionary enumeration order, and each Replace is ordinal and hits
            // every occurrence, so a later tag can match text produced by an earlier one; an empty
            // tag key makes Replace throw.
            foreach (KeyValuePair<string, string> TagKeyValue in tags)
            {
                templateText = templateText.Replace(TagKeyValue.Key, TagKeyValue.Value);
            }

            // Make sure the directory has been created
            Directory.CreateDirectory(Path.GetDirectoryName(targetPathName));

			FileName.MakeFileWritable(targetPathName);
			StreamWriter w = WinLatinFile.CreateText(targetPathName);
            // The finally block closes the writer even if Write throws, which releases the target
            // file.
            try
            {
                w.Write(templateText);
            }
            finally
            {
                w.Close();
            }
        }
    }
}
