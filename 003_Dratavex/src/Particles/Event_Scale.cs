using TalraTec;

namespace Dratavex.Particles
{
    /// <summary>
    /// Scale change applied over the event's duration.
    /// </summary>
    public class Event_Scale : EventWithDuration
    {
        public OrderedFloatRange Scale;

        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
