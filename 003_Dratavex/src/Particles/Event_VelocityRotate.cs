/*
 * Event_VelocityRotate is a particle event with a duration from EventWithDuration, plus Pitch and
 * Yaw ranges, and dispatches visitors to its own Visit overload.
 */
namespace Dratavex.Particles
{
    public class Event_VelocityRotate : EventWithDuration
    {
        public OrderedFloatRange Pitch = new OrderedFloatRange();
        public OrderedFloatRange Yaw = new OrderedFloatRange();

        public Event_VelocityRotate(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
