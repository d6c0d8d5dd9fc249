/*
 * Event_Velocity is a particle event holding Pitch, Yaw and Speed ranges, and routes visitors to
 * their Event_Velocity overload through Accept.
 */
namespace Dratavex.Particles
{
    public class Event_Velocity : Event
    {
        public OrderedFloatRange Pitch = new OrderedFloatRange();
        public OrderedFloatRange Yaw = new OrderedFloatRange();
        public OrderedFloatRange Speed = new OrderedFloatRange();

        public Event_Velocity(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        public override void Accept(IEventVisitor visitor)
        {
            // Overload resolution happens at compile time, which is why each event class repeats
            // this one-line override.
            visitor.Visit(this);
        }
    }
}
