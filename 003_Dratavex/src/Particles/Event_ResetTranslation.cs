/*
 * A particle event holding only a centre point, handed to visitors through double dispatch.
 */
using TalraTec;
using Dratavex.Maths;

namespace Dratavex.Particles
{
  public class Event_ResetTranslation : Event
  {
    public Event_ResetTranslation(CanvasPoint centre):
      base(centre)
    {
    }

    public override void Accept(IEventVisitor visitor)
    {
      visitor.Visit(this);
    }
  }
}
