/*
 * Carries an alpha range for an event that has a duration.
 */
using Dratavex.Maths;
namespace Dratavex.Particles
{
    public class Event_Alpha : EventWithDuration
    {
        public OrderedFloatRange Alpha = new OrderedFloatRange();

        public Event_Alpha(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        public override void Accept(IEventVisitor visitor)
        {
            // Passing this typed as Event_Alpha makes the compiler pick the visitor's Event_Alpha
            // overload.
            visitor.Visit(this);
        }
    }
}
