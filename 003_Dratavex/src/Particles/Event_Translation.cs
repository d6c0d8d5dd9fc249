using Dratavex.Maths;
namespace Dratavex.Particles
{
    public class Event_Translation : Event
    {
        public OrderedFloatRange X;
        public OrderedFloatRange Y;
        public OrderedFloatRange Z;
        /// <summary>
        /// Lets a visitor handle translation events without type checks.
        /// </summary>
        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
        public Event_Translation()
        {
            // Any change to one axis range marks the whole event as changed.
            X.Changed += this.UpdateChanged;
            Y.Changed += this.UpdateChanged;
            Z.Changed += this.UpdateChanged;
        }
    }
}
