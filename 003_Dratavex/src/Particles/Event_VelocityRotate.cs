namespace Dratavex.Particles
{
    /// <summary>
    /// A velocity rotation with pitch and yaw ranges, applied over the event's duration.
    /// </summary>
    public class Event_VelocityRotate : EventWithDuration
    {
        public OrderedFloatRange Pitch;
        public OrderedFloatRange Yaw;

        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
