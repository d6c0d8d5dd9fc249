/*
 * Defines two duration events that each carry a float range, plus a canvas whose nodes are events
 * joined by wires. Builder treats each node with no incoming wire as the start of a timeline. It
 * follows each node's first outgoing wire to build a Timeline. It relays every event's Changed
 * notification through its own EventChanged, subscribing when a node is added and unsubscribing
 * when one is removed.
 */
using System.Collections;
using System.Collections.Generic;

using TalraTec;
using SysMatrix = System.Drawing.Drawing2D.Matrix;

namespace Dratavex.Particles
{
    public class Event_Transparency : EventWithDuration
    {
        public OrderedFloatRange Transparency = new OrderedFloatRange();

        public Event_Transparency(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        /// <summary>
        /// This is double dispatch: the static type of this picks the visitor's Event_Transparency
        /// overload, so no type tests are needed.
        /// </summary>
        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class Event_Speed : EventWithDuration
    {
        public OrderedFloatRange Speed = new OrderedFloatRange();

        public Event_Speed(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        public override void Accept(IEventVisitor visitor) { visitor.Visit(this); }
    }

    public class Builder : Canvas
    {
        public delegate void EventChangedEventHandler();

        private string name;
        public event EventChangedEventHandler EventChanged;
        public Builder(string name)
        {
            this.Name = name;
        }

        public virtual void OnEventChanged()
        {
            if (EventChanged != null)
                EventChanged();
        }

       
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Counts nodes with no incoming wire, which is the same test Timelines uses, so this
        /// equals the number of timelines it yields.
        /// </summary>
        public int TimelineCount
        {
            get
            {
                int count = 0;
                foreach (var node in this.Nodes)
                    if (node.IncomingWireCount == 0)
                        count++;
                return count;
            }
        }
        public IEnumerable<Timeline> Timelines
        {

            
            // Built lazily, so each enumeration walks the nodes as they are at that moment. Only
            // the first outgoing wire is followed. Example: wires A→B→C and a lone D yield [A,B,C]
            // and then [D]. Every node must be an Event or the cast throws.
            get
            {
                    foreach (Node node in this.Nodes)
                    {
                        if (node.IncomingWireCount == 0)
                        {
                            Timeline timeline = new Timeline();
                            timeline.AddEvent((Event)node);
                            Node n = node;
                            while (n.OutgoingWireCount > 0)
                            {
                                Wire wire = n.OutgoingWires.AtIndex(0);
                                n = wire.Target;
                                timeline.AddEvent((Event)n);
                            }
                            yield return timeline;
                        }
                    }
            }
        }

        /// <summary>
        /// Every added node must be an Event. Removal detaches an equal handler, because delegates
        /// to the same method on the same target compare equal.
        /// </summary>
        public override void OnNodeAdded(Node node)
        {
            ((Event)node).Changed += new Event.EventChangedHandler(OnEventChanged);
            base.OnNodeAdded(node);
        }
        public override void OnNodeRemoved(Node node)
        {
            ((Event)node).Changed -= new Event.EventChangedHandler(OnEventChanged);
            base.OnNodeRemoved(node);
        }
    }
}
