/*
 * Declares a rotation event on EventWithDuration, built from a centre point, with an Angle range;
 * Accept dispatches it to the visitor's matching Visit overload.
 */
using Dratavex.Maths;

namespace Dratavex.Particles
{
	public class Event_Rotation : EventWithDuration
	{
		public OrderedFloatRange Angle = new OrderedFloatRange();

		public Event_Rotation(TalraTec.CanvasPoint centre)
			: base(centre)
		{
		}

		public override void Accept(IEventVisitor visitor) { visitor.Visit(this); }

	}

}
