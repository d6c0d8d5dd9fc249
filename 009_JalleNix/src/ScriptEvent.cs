/*
 * Ties a logic node to one of its named events and, when resolved, gathers the script items of
 * every action wired to that event. Resolve walks the node's outgoing wires and keeps those whose
 * event name matches. It asks each target node for the script items of that wire's action and
 * flattens them into one list in wire order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    public class ScriptEvent : ScriptItem
    {
        public ScriptEvent(LogicNode node, string eventName)
        {
            Node = node;
            EventName = eventName;
        }

        /// <summary>
        /// Node and EventName are set only by the constructor, so an event cannot be retargeted
        /// after creation.
        /// </summary>
        public LogicNode Node
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public string EventName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ScriptItem> Resolve(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase logicDatabase)
        {
            // Get the script items that are attached to the event
            List<ScriptItem> scriptItems = new List<ScriptItem>();
            foreach (LogicWire wire in Node.OutgoingWires)
            {
                // String == is an ordinal, case-sensitive comparison, so the event names must
                // match exactly.
                if (wire.EventName == EventName)
                {
                    foreach (ScriptItem scriptItem in ((LogicNode)(object)wire.Target).GetActionScriptItems(platform, wire.ActionName, variableCollection, logicDatabase).ScriptItems)
                    {
                        scriptItems.Add(scriptItem);
                    }
                }
            }

            // If no wire carries this event, the result is an empty list rather than null.
            return scriptItems;
        }
    }
}
