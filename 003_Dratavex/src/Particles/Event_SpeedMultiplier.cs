/*
 * Event_SpeedMultiplier is a particle event holding one OrderedFloatRange, and hands itself to
 * visitors through Accept.
 */
namespace Dratavex.Particles
{
    public class Event_SpeedMultiplier : Event
    {
        public OrderedFloatRange SpeedMultiplier = new OrderedFloatRange();

        public Event_SpeedMultiplier(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        public override void Accept(IEventVisitor visitor)
        {
            // Inside this class the static type of this selects the Event_SpeedMultiplier overload
            // of Visit.
            visitor.Visit(this);
        }
    }
}
