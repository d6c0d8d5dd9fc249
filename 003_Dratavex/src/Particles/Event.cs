/*
 * Base for particle-system event nodes, drawn as fixed 80×50 labelled boxes on a canvas and linked
 * by wires. CanBeTargetOf uses IsReachable to walk outgoing wires and rejects a wire that would
 * close a cycle. It also rejects one where the target already has a different incoming wire or the
 * source already has another outgoing one. Subclasses report edits through OnMemberChanged, which
 * raises Changed, and reach visitors through Accept; the displayed name also comes from a visitor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TalraTec;

namespace Dratavex.Particles
{
	public abstract class Event : Node
	{
		public delegate void EventChangedHandler();

		/// <summary>
		/// Backing delegate for Changed; null while no handler is subscribed.
		/// </summary>
		private EventChangedHandler changed_;

		public event EventChangedHandler Changed

		{

			// Synchronized locks the instance during add and remove, so concurrent subscriptions
			// don't drop each other's handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { changed_ = (EventChangedHandler) Delegate.Combine(changed_, value); }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { changed_ = (EventChangedHandler) Delegate.Remove(changed_, value); }
		}

		private const int box_width_ = 80;
		private const int box_height_ = 50;

		private const int spacing_x_ = 110;
		private const int spacing_y_ = 100;

		protected Event(CanvasPoint centre)
		{
			Centre = centre;
			Width = box_width_;
			Height = box_height_;
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return EventNameVisitor.GetEventName(this); }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool HasWireCreationMarkers()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanBeTargetOf(Node source, Wire moving)
		{
			// Rejects the wire when source can be reached from this box, because the wire would
			// close a cycle; the moving wire is skipped in that walk.
			if (IsReachable(source, this, moving))
				return false;

			// A single existing incoming wire that isn't being moved allows only the same
			// source-to-this link again.
			if (IncomingWireCount == 1)
			{
				var w = IncomingWires.AtIndex(0);
				if (w != moving)
					return (w.Source == source) && (w.Target == this);
			}

			if (source.OutgoingWireCount == 1)
			{
				var o = source.OutgoingWires.AtIndex(0);
				if (o != moving)
					return false;
			}

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void CalculateDimensions(Graphics graphics)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void AbstractPaint(Graphics graphics)
		{
			CanvasRectangle b = Bounds;
			CanvasPoint c = b.Centre;

			b.DrawRectangle(graphics, Pens.Black);
			b.FillRectangle(graphics, Brushes.White);

			using (Font f = new Font("Arial", 8))
			{
				SizeF s = graphics.MeasureString(Name, f);

				graphics.DrawString(Name, f, Brushes.Black,
				                    c.X - s.Width/2, c.Y - s.Height/2);
			}
		}

		public abstract void Accept(IEventVisitor visitor);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CanvasPoint DefaultCentrePosition(int timeline, int index)
		{
			// Timelines run along X and indices down Y, e.g. timeline 2, index 3 gives (220, 300).
			return new CanvasPoint(timeline*spacing_x_,
			                       index*spacing_y_);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnMemberChanged()
		{
			if (changed_ != null)
				changed_();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsReachable(Node node, Node start, Wire moving)
		{
			if (node == start)
				return true;

			foreach (var w in start.OutgoingWires)
			{
				if (w == moving)
					continue;

				if (IsReachable(node, w.Target, moving))
					return true;
			}

			return false;
		}
	}
}
