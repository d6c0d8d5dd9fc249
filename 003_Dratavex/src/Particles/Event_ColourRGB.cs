/*
 * A particle event with a duration that carries ordered float ranges for red, green and blue, and
 * passes itself to the visitor's Visit overload for its own type.
 */
using TalraTec;

namespace Dratavex.Particles
{
    public class Event_ColourRGB : EventWithDuration
    {
        public OrderedFloatRange Red = new OrderedFloatRange();

        public OrderedFloatRange Green = new OrderedFloatRange();

        public OrderedFloatRange Blue = new OrderedFloatRange();

        public Event_ColourRGB(TalraTec.CanvasPoint centre)
            : base(centre)
        {
        }

        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
