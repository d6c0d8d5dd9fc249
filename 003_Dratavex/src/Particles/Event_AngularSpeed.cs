/*
 * Particle events that carry value ranges: an abstract base adds a duration range, and the
 * angular-speed event adds a speed range.
 */
namespace Dratavex.Particles
{
    public abstract class EventWithDuration : Event
    {
        public OrderedFloatRange Duration = new OrderedFloatRange();

        protected EventWithDuration(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }
    }

    public class Event_AngularSpeed : EventWithDuration
    {
        public OrderedFloatRange AngularSpeed = new OrderedFloatRange();

        public Event_AngularSpeed(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        public override void Accept(IEventVisitor visitor)
        {
            // Passing this selects the visitor's overload for this event type.
            visitor.Visit(this);
        }
    }
}
