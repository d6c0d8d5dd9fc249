/*
 * Declares one Visit overload for each of the nineteen particle event types. Each event's Accept
 * calls Visit(this), and the compiler picks the overload from that event's own static type.
 */
using TalraTec;

using Dratavex.Maths;

namespace Dratavex.Particles
{
  /// <summary>
  /// Visitor Pattern interface for the event objects.
  /// </summary>
  public interface IEventVisitor
  {
    /// <summary>
    /// Adding a new event type means adding an overload here, which obliges every implementing
    /// visitor to handle it.
    /// </summary>
    void Visit(Event_Alpha animationEvent);

    void Visit(Event_AngularSpeed animationEvent);

    void Visit(Event_Billboard animationEvent);

    void Visit(Event_Colour  animationEvent);

    void Visit(Event_ColourRGB  animationEvent);

    void Visit(Event_Damping animationEvent);

    void Visit(Event_End animationEvent);

    void Visit(Event_Gravity animationEvent);

    void Visit(Event_ResetTranslation animationEvent);

    void Visit(Event_Rotate animationEvent);

    void Visit(Event_Rotation animationEvent);

    void Visit(Event_Scale animationEvent);

    void Visit(Event_Speed animationEvent);

    void Visit(Event_SpeedMultiplier animationEvent);

    void Visit(Event_Translation animationEvent);

    void Visit(Event_Transparency animationEvent);

    void Visit(Event_Velocity animationEvent);

    void Visit(Event_VelocityRotate animationEvent);

    void Visit(Event_Wait animationEvent);
  }
}
