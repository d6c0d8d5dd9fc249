using System;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    /// <summary>
    /// Utility to create the particle file from the learning journey xml
    /// </summary>
    static class ParticleFilePublisher
    {
        /// <summary>
        /// Create the file with the specified name
        /// </summary>
        /// <param name="learningJourneyName">name of the learning journey</param>
        /// <param name="sceneFile">The Dratavex.IO.SceneFile to create the entities (from Xml)</param>
        /// <param name="dependancyCollection">The dependancy collection to add these files to </param>
        public static void CreateParticleFile(string learningJourneyName, SceneFile sceneFile, DependencyCollection dependancyCollection)
        {
            // file name
            string filename = Path.Combine(Application.StartupPath, "Particles", learningJourneyName, sceneFile.Name + "ParticleAnimations.txt");

            // Create Directory
            Directory.CreateDirectory(Path.GetDirectoryName(filename));

            // Make writable
            FileName.MakeFileWritable(filename);

            // dictionary of particle file and animation name to particle animation key
            Dictionary<KeyValuePair<string, string>, string> fileAnimationMap = new Dictionary<KeyValuePair<string, string>, string>();

            // map of file path -> list of animations to load from each file
            Dictionary<string, List<string>> props = new Dictionary<string, List<string>>();

            // Each entry is grouped by its source file path, so every particle file is parsed once
            // however many scene keys use it.
            foreach (KeyValuePair<string, Dratavex.IO.ParticleAnimationData> pair in sceneFile.ParticleAnimationData)
            {
                string path = Path.Combine(Application.StartupPath, "Particles", pair.Value.ParticleAnimationFilePath);

                if (!props.ContainsKey(path))
                    props.Add(path, new List<string>());
               
                // add it to the prop path list
                props[path].Add(pair.Value.ParticleAnimationName);

                // build the dictionary of particle file to particle animation data
                KeyValuePair<string, string> animKVP = new KeyValuePair<string, string>(path, pair.Value.ParticleAnimationName);
                // When two scene keys name the same animation in the same file, only the first key
                // is kept, and the animation is written once under that key.
                if (!fileAnimationMap.ContainsKey(animKVP))
                {
                    fileAnimationMap.Add(animKVP, pair.Key);
                }
            }

            // head and tail of the list of animation nodes to write out
            ScriptNode scriptHead = null;
            ScriptNode scriptTail = null;

            // props is <particle file path, animations wanted from that file>, looking right now in propKVP
            foreach (KeyValuePair<string, List<string>> propKVP in props)
            {
                // This list is the same instance stored in props, so removing names from it below
                // also changes props.
                List<string> animations = propKVP.Value;

                for (ScriptNode currScriptNode = ScriptParser.ParseScript(propKVP.Key); currScriptNode != null; currScriptNode = currScriptNode.Next)
                {
                    // Once a name has been removed, a later node with the same name in that file
                    // is skipped, so each animation is taken only from its first match.
                    if (currScriptNode.IsComment || !animations.Contains(currScriptNode[1].Value))
                        continue;

                    // remove animation from possible list
                    animations.Remove(((Token)currScriptNode[1]).Value);

                    KeyValuePair<string, string> animKVP = new KeyValuePair<string, string>(propKVP.Key, ((Token)currScriptNode[1]).Value);

                    // The node's line is replaced so the animation is written under the scene key
                    // instead of its name in the source file.
                    currScriptNode.Line = string.Format("ParticleAnimation \"{0}\"", fileAnimationMap[animKVP]);

                    // Add it to the list
                    if (scriptHead == null)
                    {
                        scriptHead = currScriptNode;
                        scriptTail = currScriptNode;
                    }
                    else
                    {
                        // The parsed nodes are chained in place, so each node's old Next link is
                        // overwritten. The loop still moves on to that new target, which is the
                        // next chosen node or the tail itself.
                        scriptTail.Next = currScriptNode;
                        scriptTail = currScriptNode;
                    }
                }
            }

            // Unlink them
            if (scriptTail != null)
                scriptTail.Next = null;

            // Create file
            TextWriter writer = WinLatinFile.CreateText(filename);

            // This header is always written, so the file exists and is listed as a dependency even
            // when the scene has no particle animations.
            writer.WriteLine("// Particles");

            // write out the contents
            if (scriptHead != null)
                writer.Write(ScriptParser.GetScript(scriptHead));

            // flush and close
            writer.Close();

            // Add this file to the dependancy list
            dependancyCollection.AddDependantFile(filename);
        }
    }
}
