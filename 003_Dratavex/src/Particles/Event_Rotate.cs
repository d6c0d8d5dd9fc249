using TalraTec;

namespace Dratavex.Particles
{
	/// <summary>
	/// A particle event that lasts for a duration and carries an angle range, read and written
	/// under its own "Rotate" keyword; Accept dispatches to the visitor's Rotate overload.
	/// </summary>
	public class Event_Rotate : EventWithDuration
	{
		public OrderedFloatRange Angle = new OrderedFloatRange();

		public Event_Rotate(CanvasPoint centre)
			: base(centre)
		{
		}

		public override void Accept(IEventVisitor visitor) { visitor.Visit(this); }
	}
}
