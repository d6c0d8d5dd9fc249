/*
 * Colour particle event with red, green, blue and alpha ranges. Accept hands the event to the
 * visitor's Visit overload.
 */
namespace Dratavex.Particles
{
	public class Event_Colour : EventWithDuration
	{
		public OrderedFloatRange Red = new OrderedFloatRange();
		public OrderedFloatRange Green = new OrderedFloatRange();
		public OrderedFloatRange Blue = new OrderedFloatRange();
		public OrderedFloatRange Alpha = new OrderedFloatRange();

		public Event_Colour(TalraTec.CanvasPoint centre)
			: base(centre)
		{
		}

		public override void Accept( IEventVisitor visitor )
		{
			visitor.Visit( this );
		}
	}
}
