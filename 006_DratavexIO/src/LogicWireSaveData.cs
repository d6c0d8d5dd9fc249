using System;
using Dratavex.Maths;

namespace Dratavex.IO
{
    /// <summary>
    /// Represents a wire between two nodes in the logic editor
    /// </summary>
    [Serializable()]
    public class LogicWireSaveData : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// This is an index into the containing set's node list, not a reference. Removing or
        /// reordering nodes there changes which node the wire points at, and nothing here checks
        /// the range.
        /// </summary>
        private int startNodeIndex; //!< The index of the start node in the containing logic set
        private int targetNodeIndex; //!< The index of the target node in the containing logic set
        /// <summary>
        /// May be null for wires that are not Event / Action wires. AddValue and GetString carry
        /// the null through a save and load.
        /// </summary>
        private string eventName; //!< The name of the event (for Event / Action wires)
        private string actionName; //!< The name of the action (for Event / Action wires)

        private static int currentVersion = 1;

        /// <summary>
        /// Serialises object data
        /// </summary>
        /// <param name="info">The serialisation information into which the data is serialised</param>
        /// <param name="context">The serialisation context</param>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // These keys must match the names read in the deserialisation constructor, or saved
            // wires will not load.
            info.AddValue("version", currentVersion);
            info.AddValue("startNodeIndex", startNodeIndex);
            info.AddValue("targetNodeIndex", targetNodeIndex);
            info.AddValue("eventName", eventName);
            info.AddValue("actionName", actionName);
        }

        /// <summary>
        /// Creates the data for a wire from the node at startNodeIndex to the node at targetNodeIndex
        /// </summary>
        public LogicWireSaveData(int startNodeIndex, int targetNodeIndex, string eventName, string actionName)
        {
            this.startNodeIndex = startNodeIndex;
            this.targetNodeIndex = targetNodeIndex;
            this.eventName = eventName;
            this.actionName = actionName;
        }

        /// <summary>
        /// Private, because only the formatter reaches this, through ISerializable.
        /// </summary>
        private LogicWireSaveData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            startNodeIndex = info.GetInt32("startNodeIndex");
            targetNodeIndex = info.GetInt32("targetNodeIndex");
            eventName = info.GetString("eventName");
            actionName = info.GetString("actionName");
        }

        /// <summary>
        /// Gets the index of the starting node of the wire
        /// </summary>
        /// <value>The index of the starting node in the containing logic set</value>
        public int StartNodeIndex
        {
            get { return (startNodeIndex); }
        }

        /// <summary>
        /// Gets the index of the target (end) node of the wire
        /// </summary>
        /// <value>The index of the target node in the containing logic set</value>
        public int TargetNodeIndex
        {
            get { return (targetNodeIndex); }
        }

        /// <summary>
        /// Gets the name of the event that the wire encodes.
        /// </summary>
        /// <value>The name of the event, if it exists; otherwise, null if this is not an event node</value>
        public string EventName
        {
            get { return (eventName); }
        }

        /// <summary>
        /// Gets the name of the action that the wire encodes.
        /// </summary>
        /// <value>The name of the action, if it exists; otherwise, null if this is not an action node</value>
        public string ActionName
        {
            get { return (actionName); }
        }
    }
}
