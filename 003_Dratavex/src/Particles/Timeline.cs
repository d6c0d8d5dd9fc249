using System.Collections.Generic;

namespace Dratavex.Particles
{
    /// <summary>
    /// One chain of events, in the order they run.
    /// </summary>
    public class Timeline
    {
        private List<Event> events_ = new List<Event>();

        public IEnumerable<Event> Events
        {
            get { return events_; }
        }

        public void AddEvent(Event animationEvent)
        {
            events_.Add(animationEvent);
        }
    }
}
