/*
 * Event node holding a gravity range, one of the concrete types an event visitor handles.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TalraTec;

namespace Dratavex.Particles
{
	public class Event_Gravity : Event
	{
		public OrderedFloatRange Gravity = new OrderedFloatRange();

		public Event_Gravity(TalraTec.CanvasPoint centre)
			: base(centre)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Accept(IEventVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
