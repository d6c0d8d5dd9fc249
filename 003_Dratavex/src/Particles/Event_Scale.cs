/*
 * A duration event carrying a Scale range. Accept hands it to the visitor's matching Event_Scale
 * overload.
 */
using TalraTec;

namespace Dratavex.Particles
{
    public class Event_Scale : EventWithDuration
    {
        public OrderedFloatRange Scale = new OrderedFloatRange();

        public Event_Scale(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
