using System;
using System.Collections.Generic;

// TalraTec


namespace Dratavex.IO
{
    /// <summary>
    /// data written to and from a .logicTemplate file.
    /// </summary>
    [Serializable]
    public class LogicTemplateFileData
    {
        // vcurrent version number - increment this when moving data around or deleting fields.
        private static int currentVersionNumber = 2;
        // version of this data in memory
        private int versionNumber;
        // short name of this logic setup.
        private string name;
        // description of this logic setup.
        private string description;
        // list of serialised logic nodes.
        private List<LogicNodeSaveData> nodes = new List<LogicNodeSaveData>();
        // list of serialised logic wires.
        private List<LogicWireSaveData> wires = new List<LogicWireSaveData>();
        // list of serialised comments.
        private List<LogicCommentSaveData> comments = new List<LogicCommentSaveData>();

        /// <summary>
        /// LogicTemplateFileData constructor.
        /// </summary>
        /// <param name="name">short name of this logic setup.</param>
        /// <param name="description">description of this logic setup.</param>
        /// <param name="nodes">list of serialised logic nodes.</param>
        /// <param name="wires">list of serialised logic wires.</param>
        /// <param name="comments">list of serialised logic comments.</param>
        public LogicTemplateFileData()
        {
            this.versionNumber = currentVersionNumber;
        }

        public LogicTemplateFileData(string name, string description, List<LogicNodeSaveData> nodes, List<LogicWireSaveData> wires, List<LogicCommentSaveData> comments)
        {
            // New data is stamped with the current version, so UpdateToLatestVersion leaves it
            // unchanged.
            this.versionNumber = currentVersionNumber;
            this.name = name;
            this.description = description;
            // The lists are kept by reference, not copied. Passing null replaces the empty list
            // the field initializer made.
            this.nodes = nodes;
            this.wires = wires;
            this.comments = comments;
        }

        /// <summary>
        /// Returns version number of this data file in memory.
        /// </summary>
        public int VersionNumber
        {
            get
            {
                return versionNumber;
            }
        }

        /// <summary>
        /// Get and set the name of this template data.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Get and set the description of this template data.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Get and set the list of nodes in this template data.
        /// </summary>
        public List<LogicNodeSaveData> Nodes
        {
            get
            {
                return nodes;
            }
            set
            {
                nodes = value;
            }
        }

        /// <summary>
        /// Get and set the list of wires in this template data.
        /// </summary>
        public List<LogicWireSaveData> Wires
        {
            get
            {
                return wires;
            }
            set
            {
                wires = value;
            }
        }

        /// <summary>
        /// Get and set the list of comments in this template data.
        /// </summary>
        public List<LogicCommentSaveData> Comments
        {
            get
            {
                return comments;
            }
            set
            {
                comments = value;
            }
        }

        /// <summary>
        /// convert this data to the latest version.
        /// </summary>
        public void UpdateToLatestVersion()
        {
            // Only data read from an older file can carry a lower number here. Each older version
            // needs its own case.
            switch(versionNumber)
            {
                // Version 1 data gets a fresh empty comment list, so callers can iterate Comments
                // without a null check.
                case 1:
                    {
                        comments = new List<LogicCommentSaveData>();
                    }
                    break;
            }
            // The number is restamped after any conversion, so calling this twice does no further
            // work.
            versionNumber = currentVersionNumber;
        }
    }
}
