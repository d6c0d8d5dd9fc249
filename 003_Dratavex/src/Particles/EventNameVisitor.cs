/*
 * EventNameVisitor turns a particle event into a fixed name string by double dispatch: the event's
 * Accept calls back the Visit overload for its own class, and that overload passes a constant name
 * to the OutputName delegate given at construction. GetEventName wraps this for one-off use by
 * capturing the name in a local variable through a lambda. Each name is the event class name
 * without its "Event_" prefix, so for an Event_Gravity the result is "Gravity". A new event type
 * needs its own Visit overload here, or the visitor no longer satisfies IEventVisitor.
 */
namespace Dratavex.Particles
{
    public class EventNameVisitor : IEventVisitor
    {
        /// <summary>
        /// Receives the name from whichever Visit method runs; set once in the constructor.
        /// </summary>
        private OutputName outputter_;

        public delegate void OutputName(string name);

        /// <summary>
        /// Builds a new visitor on every call, so callers share no state.
        /// </summary>
        public static string GetEventName(Event animationEvent)
        {
            // Stays null unless Accept calls some Visit method on the visitor.
            string result = null;

            // The lambda writes into result, so the name reaches this method after Accept returns,
            // with no field needed.
            EventNameVisitor visitor = new EventNameVisitor((name) => result = name);
            animationEvent.Accept(visitor);

            return result;
        }

        /// <summary>
        /// The outputter is called once for each visited event; a null outputter makes every Visit
        /// throw NullReferenceException.
        /// </summary>
        public EventNameVisitor(OutputName outputter)
        {
            this.outputter_ = outputter;
        }

        public void Visit(Event_Alpha animationEvent)
        {
            outputter_("Alpha");
        }

        public void Visit(Event_AngularSpeed animationEvent)
        {
            outputter_("AngularSpeed");
        }

        public void Visit(Event_Billboard animationEvent)
        {
            outputter_("Billboard");
        }

        public void Visit(Event_Colour animationEvent)
        {
            outputter_("Colour");
        }

        public void Visit(Event_ColourRGB animationEvent)
        {
            outputter_("ColourRGB");
        }

        public void Visit(Event_Damping animationEvent)
        {
            outputter_("Damping");
        }

        public void Visit(Event_End animationEvent)
        {
            outputter_("End");
        }

        public void Visit(Event_Gravity animationEvent)
        {
            outputter_("Gravity");
        }

        public void Visit(Event_ResetTranslation animationEvent)
        {
            outputter_("ResetTranslation");
        }

        public void Visit(Event_Rotate animationEvent)
        {
            outputter_("Rotate");
        }

        public void Visit(Event_Rotation animationEvent)
        {
            outputter_("Rotation");
        }

        public void Visit(Event_Scale animationEvent)
        {
            outputter_("Scale");
        }

        public void Visit(Event_Speed animationEvent)
        {
            outputter_("Speed");
        }

        public void Visit(Event_SpeedMultiplier animationEvent)
        {
            outputter_("SpeedMultiplier");
        }

        public void Visit(Event_Translation animationEvent)
        {
            outputter_("Translation");
        }

        public void Visit(Event_Transparency animationEvent)
        {
            outputter_("Transparency");
        }

        public void Visit(Event_Velocity animationEvent)
        {
            outputter_("Velocity");
        }

        public void Visit(Event_VelocityRotate animationEvent)
        {
            outputter_("VelocityRotate");
        }

        public void Visit(Event_Wait animationEvent)
        {
            outputter_("Wait");
        }
    }
}
