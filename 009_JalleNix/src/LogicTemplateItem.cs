using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// Pairs a loaded logic template with the file path it came from and whether it has unsaved
    /// edits.
    /// </summary>
    class LogicTemplateItem
    {
        string pathName;
        LogicTemplateFile logicFile;
        bool isDirty;

        public LogicTemplateItem(string pathName, LogicTemplateFile logicFile)
        {
            // A new item always starts clean; callers set IsDirty after edits.
            this.logicFile = logicFile;
            isDirty = false;
            this.pathName = pathName;
        }

        /// <summary>
        /// Returns a string that identifies the contents of this LogicTemplateItem.
        /// </summary>
        /// <returns>A string that identifies the contents of this LogicTemplateItem.</returns>
        public override string ToString()
        {
            // Throws if the file or its Data is null, so list controls showing this item need both
            // set.
            return logicFile.Data.Name;
        }

        /// <summary>
        /// The file pathname of this LogicTemplateItem.
        /// </summary>
        public string PathName
        {
            get
            {
                return pathName;
            }
        }

        /// <summary>
        /// The LogicTemplateFile of this LogicTemplateItem.
        /// </summary>
        public LogicTemplateFile File
        {
            get
            {
                return logicFile;
            }
            set
            {
                // Replacing the file leaves the dirty flag as it is.
                logicFile = value;
            }
        }

        /// <summary>
        /// The dirty flag of this LogicTemplateItem.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
            }
        }
    }
}
