/*
 * A particle event holding an ordered float range for damping, which passes itself to the
 * visitor's Visit overload for its own type.
 */
namespace Dratavex.Particles
{
    public class Event_Damping : Event
    {
        public OrderedFloatRange Damping = new OrderedFloatRange();

        public Event_Damping(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
