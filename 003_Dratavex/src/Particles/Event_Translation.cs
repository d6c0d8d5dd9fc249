/*
 * Holds X, Y and Z ranges for a translation event and hands itself to visitors by its own type.
 */
using Dratavex.Maths;
namespace Dratavex.Particles
{
    public class Event_Translation : Event
    {
        public OrderedFloatRange X = new OrderedFloatRange();
        public OrderedFloatRange Y = new OrderedFloatRange();
        public OrderedFloatRange Z = new OrderedFloatRange();
        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
        public Event_Translation(TalraTec.CanvasPoint centre)
            : base(centre)
        {
            // Each axis range sends its Changed event to the inherited OnMemberChanged handler, so
            // editing any one of them notifies this event.
            X.Changed += this.OnMemberChanged;
            Y.Changed += this.OnMemberChanged;
            Z.Changed += this.OnMemberChanged;
        }
    }
}
