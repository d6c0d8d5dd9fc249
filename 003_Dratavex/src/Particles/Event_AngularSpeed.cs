namespace Dratavex.Particles
{
    public abstract class EventWithDuration : Event
    {
        public OrderedFloatRange Duration;
    }

    public class Event_AngularSpeed : EventWithDuration
    {
        public OrderedFloatRange AngularSpeed;

        /// <summary>
        /// Double dispatch selects the angular speed overload of the visitor.
        /// </summary>
        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
