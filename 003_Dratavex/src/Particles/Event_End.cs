/*
 * A plain Event with no data of its own. Accept routes visitors to their Event_End overload.
 */
using TalraTec;
using SysDraw = System.Drawing;

namespace Dratavex.Particles
{
    public class Event_End : Event
    {
        public Event_End(CanvasPoint centre)
            : base(centre)
        { }

        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
