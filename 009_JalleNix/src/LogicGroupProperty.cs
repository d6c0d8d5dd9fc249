/*
 * Defines a serializable node property that holds a logic database and a group name. When edited,
 * it switches the main form's logic editor down into that database for the group. Its display text
 * is a fixed prompt to double-click. Its custom serialization stores the base fields together with
 * the database and the group name.
 */
using System;
using System.Runtime.Serialization;
using Dratavex.IO;
using Dratavex.Engine;
using System.Windows.Forms;
using TalraTec;

namespace JalleNix
{
    [Serializable]
    public class LogicGroupProperty : NodeProperty, ISerializable
    {
        private LogicDatabase logicDatabase;
        private string groupName;

        public LogicGroupProperty(string name, LogicDatabase logicDatabase, string groupName)
            : base(name, "Logic Group")
        {
            this.logicDatabase = logicDatabase;
            this.groupName = groupName;
        }

        /// <summary>
        /// Reads back what GetObjectData writes.
        /// </summary>
        protected LogicGroupProperty(SerializationInfo info, StreamingContext context)
        {
            // The keys must match those written in GetObjectData, and "typeName" carries
            // propertyName.
            customDraw = info.GetBoolean("customDraw");
            propertyName = info.GetString("typeName");
            name = info.GetString("name");
            // The database is read back as an object of type LogicDatabase, matching the object
            // added on save.
            logicDatabase = (LogicDatabase)info.GetValue("logicDatabase", typeof(LogicDatabase));
            groupName = info.GetString("groupName");
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("customDraw", customDraw);
            info.AddValue("typeName", this.propertyName);
            info.AddValue("name", this.name);
            // The database object itself is added, not a name or key for it.
            info.AddValue("logicDatabase", logicDatabase);
            info.AddValue("groupName", groupName);
        }

        /// <summary>
        /// Always returns OK. The effect is the editor's switch to this LogicDatabase, passing
        /// Direction.Down and the group name.
        /// </summary>
        public override DialogResult Edit()
        {
            LogicEditorForm logicEditor = MainForm.TheMainForm.LogicEditorForm;

            logicEditor.ChangeDatabase(this.LogicDatabase, LogicEditorForm.Direction.Down, this.GroupName);
            return DialogResult.OK;
        }

        public override void RemoveDeadReferences()
        {
        }

        public override string ToString()
        {
            return "Double-click to expand";
        }

        public LogicDatabase LogicDatabase
        {
            get { return logicDatabase; }
            set { logicDatabase = value; }
        }
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }
    }
}
