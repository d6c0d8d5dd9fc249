/*
 * A particle event with a duration but no data of its own, which passes itself to the visitor's
 * Visit overload for its own type.
 */
using TalraTec;

namespace Dratavex.Particles
{
    public class Event_Wait : EventWithDuration
    {
        public Event_Wait(CanvasPoint centre)
            : base(centre)
        {

        }

        #region Public_Methods

        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        #endregion
    }
}
