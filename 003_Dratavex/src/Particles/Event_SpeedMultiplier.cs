namespace Dratavex.Particles
{
    public class Event_SpeedMultiplier : Event
    {
        public OrderedFloatRange SpeedMultiplier;

        /// <summary>
        /// Double dispatch: selects the visitor's Event_SpeedMultiplier overload.
        /// </summary>
        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
