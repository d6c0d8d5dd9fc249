/*
 * Presents a modal picker of particle animations and writes the chosen name and file path back
 * into the ParticleAnimationProperty passed to the constructor. On load it searches the
 * Particles/Common folder under the application startup directory, including subfolders, for .txt
 * and .particle files. It parses each file and walks its top-level script nodes. Every node of the
 * form "ParticleAnimation <name>" becomes a list entry tagged with the file's path relative to the
 * Particles folder. The property is only changed when OK is pressed with an entry selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    public partial class ParticleAnimationPropertyForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// The property being edited. It is read on load to preselect an entry and written only by
        /// the OK handler.
        /// </summary>
        private ParticleAnimationProperty property;

        public ParticleAnimationPropertyForm(ParticleAnimationProperty property)
        {
            InitializeComponent();
            this.property = property;
            particleNodes = new List<ScriptNode>();
        }
        /// <summary>
        /// Holds the matching script nodes in the order they were found, one for each entry added
        /// to the list.
        /// </summary>
        private List<ScriptNode> particleNodes;

        private void ParticleAnimationPropertyForm_Load(object sender, EventArgs e)
        {
            BringToFront();

            List<ParticleAnimationInfo> particleAnimationInfo = new List<ParticleAnimationInfo>();

            GetAvailableParticleAnimations(particleAnimationInfo);

            foreach (ParticleAnimationInfo ai in particleAnimationInfo)
                listBoxParticleAnimations.Items.Add(ai);

            listBoxParticleAnimations.Sorted = true;

            // ListBox finds this selection by equality against the listed items, so the current
            // value is highlighted only when some entry compares equal to it.
            listBoxParticleAnimations.SelectedItem = new ParticleAnimationData(property.ParticleAnimation, property.Filepath);
        }

        private void GetAvailableParticleAnimations(List<ParticleAnimationInfo> animations)
        {
            List<string> files = new List<string>();
            string particleDir = Path.Combine(Application.StartupPath, "Particles", "Common") + Path.DirectorySeparatorChar;

            GetParticleFiles(particleDir, files);

            foreach (string fi in files)
            {
                // Strips the Particles folder prefix, so
                // "<startup>/Particles/Common/fx/a.particle" becomes "Common/fx/a.particle" using
                // the platform separator.
                string shortPath = fi.Replace(Path.Combine(Application.StartupPath, "Particles") + Path.DirectorySeparatorChar, "");

                ScriptNode node = ScriptParser.ParseScript(fi);
                while (node != null)
                {
                    // Only nodes with exactly two items qualify. Node[1] supplies the animation
                    // name, and nodes with any other item count are skipped.
                    if (node.Count == 2 && node[0].Value == "ParticleAnimation")
                    {
                        particleNodes.Add(node);
                        animations.Add(new ParticleAnimationInfo(node[1].Value, shortPath));
                    }

                    node = node.Next;
                }
            }
        }

        private void GetParticleFiles(string directory, List<string> particleFiles)
        {
            // Throws if the directory does not exist. A directory's own files are gathered before
            // its subdirectories are searched, depth first.
            string[] ff = Directory.GetFiles(directory);

            foreach (string file in ff)
            {
                // The extension test is case-sensitive, so ".TXT" or ".Particle" files are not
                // collected.
                if (Path.GetExtension(file) == ".txt" || Path.GetExtension(file) == ".particle")
                    particleFiles.Add(file);
            }

            string[] dd = Directory.GetDirectories(directory);

            foreach (string dir in dd)
                GetParticleFiles(dir, particleFiles);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ParticleAnimationInfo p = (ParticleAnimationInfo)listBoxParticleAnimations.SelectedItem;

            // With nothing selected the dialog stays open, because the OK button has no
            // DialogResult of its own.
            if (p == null)
                return;

            property.ParticleAnimation = p.Name;
            property.Filepath = p.Filepath;

            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private partial class ParticleAnimationInfo : IComparable
        {
            private string name;
            private string filepath;

            public ParticleAnimationInfo(string name, string filepath)
            {
                this.name = name;
                this.filepath = filepath;
            }

            public override string ToString()
            {
                return Name;
            }

            public string Name
            {
                get { return name; }
            }

            public string Filepath
            {
                get { return filepath; }
            }

            public int CompareTo(object obj)
            {
                // Casting throws if obj is not a ParticleAnimationInfo.
                ParticleAnimationInfo pi = (ParticleAnimationInfo)obj;

                if (Filepath == pi.Filepath && Name == pi.Name)
                    return 0;

                // Orders by name and then path, using a culture-aware comparison, so "Smoke
                // Common/a.txt" sorts before "Smoke Common/b.txt".
                return string.Compare(Name + " " + Filepath, pi.Name + " " + pi.Filepath);
            }
        }
    }
}
