/*
 * Keeps, for one circuit node, the wires attached to each of its four borders and turns them into
 * markers and connection geometry. AddWire and RemoveWire edit one border's wire list and rebuild
 * that border's markers: a creation marker in every gap and a contact marker on every wire, spaced
 * evenly along the edge. Moving Centre shifts the existing markers by the same offset, while
 * changing Width or Height rebuilds them all and then raises DimensionsChanged.
 * GetClosestWireEndPoint recomputes the gap positions to pick where a new wire would attach, and
 * Paint draws the subclass body before the markers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;


namespace TalraTec
{
	// This is the base class of every node in the logical circuit.
	public abstract class Node
	{
		#region Public Members

		/// <summary>
		/// Handlers receive the node whose Centre changed; the Centre setter raises it only after
		/// every marker has been shifted.
		/// </summary>
		public delegate void CentreChangedEventHandler(Node node);
		public event CentreChangedEventHandler CentreChanged;

		/// <summary>
		/// Handlers receive the node whose Width or Height changed; the setters raise it only after
		/// the markers were rebuilt for the new size.
		/// </summary>
		public delegate void DimensionsChangedEventHandler(Node node);
		public event DimensionsChangedEventHandler DimensionsChanged;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void OnCentreChanged(Node node)
        {
			// The argument is ignored and handlers always receive this node; with no subscriber
			// nothing happens.
			if (CentreChanged != null)
			{
				CentreChanged.Invoke(this);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void OnDimensionsChanged(Node node)
        {
			// Follows the same pattern as OnCentreChanged: the argument is ignored and nothing is
			// raised without subscribers.
			if (DimensionsChanged != null)
			{
				DimensionsChanged.Invoke(this);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public abstract bool HasWireCreationMarkers();

		// Canvas that owns this node (Can only be set by the canvas)
		public Canvas Canvas { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] internal set; }
        // Enumerates all the markers attached to this node
        public IEnumerable<NodeMarker> Markers
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
				// Creation markers of all borders are yielded before any contact marker, so Paint
				// draws contact markers over creation markers where they overlap.
				foreach (CreationMarker marker in CreationMarkers)
                {
                    yield return marker;
                }
				foreach (ContactMarker cmarker in ContactMarkers)
                {
                    yield return cmarker;
                }
            }
        }
        // Enumerates all the wires where this node is the target
        public IEnumerable<Wire> IncomingWires
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
				// Scans the wires of every border; a wire with both ends on this node is yielded
				// here and also by OutgoingWires.
				foreach (Wire potential_wire in Wires)
                {
                    if (potential_wire.Target == this)
                    {
                        yield return potential_wire;
                    }
                }
            }
        }
        public IEnumerable<Wire> OutgoingWires
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
				foreach (Wire potential_wire in Wires)
                {
                    if (potential_wire.Source == this)
                    {
                        yield return potential_wire;
                    }
                }
            }
        }

        // Return number of (existing or potential) wires attached to this node, where this node is the target
        public int IncomingWireCount
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
				int count = 0;
                // Counts with the same filter as IncomingWires; a wire stored on two borders of
                // this node is counted once per border.
                foreach (Wire potential_wire in Wires)
                {
                    if (potential_wire.Target == this)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        // Return number of (existing or potential) wires attached to this node, where this node is the source
        public int OutgoingWireCount
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
				int count = 0;
                foreach (Wire potential_wire in Wires)
                {
                    if (potential_wire.Source == this)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        // Enumerates all the nodes connected (also potentially connected) to this node (by wires where this node is the target)
        public IEnumerable<Node> IncomingConnections
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
				// Yields the source once per wire, so a node linked by two wires appears twice.
				foreach (Wire potential_wire in Wires)
                {
                    if (potential_wire.Target == this)
                    {
                        yield return potential_wire.Source;
                    }
                }
            }
        }
        // Enumerates all the nodes connected (also potentially connected) to this node (by wires where this node is the source)
        public IEnumerable<Node> OutgoingConnections
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
				foreach (Wire potential_wire in Wires)
                {
                    if (potential_wire.Source == this)
                    {
                        yield return potential_wire.Target;
                    }
                }
            }
        }

        // The location of this node on the canvas
        CanvasPoint centre_;
		public CanvasPoint Centre { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return centre_; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				// Assigning the current value returns early, so no marker moves and no event
				// fires.
				if (value == centre_)
					return;
				// Moving from (10,10) to (15,8) gives an offset of (5,-2), which is added to every
				// marker. Shifting is enough because GetBorderPoint measures from Bounds, which
				// moves with Centre by exactly that amount.
				CanvasDirection offset = value - centre_;
				centre_ = value;
				
				foreach (NodeMarker marker in Markers)
                {
					marker.Offset(offset);
                }
				OnCentreChanged(this);
			}
		}
		// The dimensions of this node
		int width_;
		public int Width { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return width_; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				// Every border's markers are rebuilt because GetBorderPoint spaces them by Width
				// and Height; setting Width and then Height rebuilds and notifies twice.
				if (value == width_)
					return;
				width_ = value;
				RecreateMarkers();
				OnDimensionsChanged(this);
			}
		}
		int height_;
		public int Height { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return height_; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				if (value == height_)
					return;
				height_ = value;
				RecreateMarkers();
				OnDimensionsChanged(this);
			}
		}

		// Returns the rectangle bounding this node in the canvas
		public CanvasRectangle Bounds { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return new CanvasRectangle(Centre - new CanvasDirection(Width / 2, Height / 2), Width, Height); } }

		// Returns whether this node is connected to the given node
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool IsConnectedTo(Node node)
		{
			// Either direction counts: the first wire whose ends are this node and the given node,
			// in either order, returns true.
			foreach (Wire potential_wire in Wires)
            {
                if (potential_wire.Source == node && potential_wire.Target == this)
                {
                    return true;
                }
                if (potential_wire.Source == this && potential_wire.Target == node)
                {
                    return true;
                }
            }
			return false;
		}

		// Paints this node and its markers on the given graphics device
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Paint(Graphics graphics)
		{
			// The subclass body is drawn first, so the markers always end up on top of it.
			AbstractPaint(graphics);
			foreach (NodeMarker marker in Markers)
            {
				marker.Draw(graphics);
            }
		}

		/// <summary>
		/// If an implementation assigns a new Width or Height, each changed value rebuilds all
		/// markers and raises DimensionsChanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public abstract void CalculateDimensions(Graphics graphics);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public abstract void AbstractPaint(Graphics graphics);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CreationMarker GetAnyCreationMarker() { return GetAnyCreationMarker(NodeBorder.Bottom); }// Returns a creation marker on the bottom border
		/// <summary>
		/// Builds a fresh marker with zero indices at point (0,0) instead of returning one from
		/// CreationMarkers, so it is not placed on the border and Paint does not draw it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CreationMarker GetAnyCreationMarker(NodeBorder border) { return new CreationMarker(this, border, 0, 0, new CanvasPoint(0, 0)); }// Returns any creation marker

		// Checks whether the given node can be the target of the given wire which is connected to the given source
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public abstract bool CanBeTargetOf(Node source, Wire moving);

		// Returns the connection point on the borders of this node that is closest to the given point
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public WireEndPoint GetClosestWireEndPoint(CanvasPoint point)
        {
			// Enumerating all potential contact points and their wire directions
            NodeBorder best_border = NodeBorder.Bottom;
            // These values start as a fallback; the first candidate whose squared distance is
            // below int.MaxValue replaces them, and the strict less-than keeps the earliest
            // candidate on ties: the earlier border in enumeration order, then the lower index.
            int best_index = 0;
            CanvasPoint best_point = new CanvasPoint();
            int best_dist = int.MaxValue;

            CanvasRectangle rect = Bounds;
            // Top and Left both start at the top-left corner; Top and Bottom run rightwards across
            // the width, Left and Right run downwards across the height.
            EnumArray<CanvasPoint, NodeBorder> starting_points = new EnumArray<CanvasPoint, NodeBorder>
            {
                [NodeBorder.Top] = rect.TopLeft,
                [NodeBorder.Bottom] = rect.BottomLeft,
                [NodeBorder.Left] = rect.TopLeft,
                [NodeBorder.Right] = rect.TopRight
            };
            EnumArray<CanvasDirection, NodeBorder> deltas = new EnumArray<CanvasDirection, NodeBorder>();

            deltas[NodeBorder.Top] = new CanvasDirection(rect.Width, 0);
            deltas[NodeBorder.Bottom] = new CanvasDirection(rect.Width, 0);
            deltas[NodeBorder.Left] = new CanvasDirection(0, rect.Height);
            deltas[NodeBorder.Right] = new CanvasDirection(0, rect.Height);

            foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
            {
                CanvasPoint starting_point = starting_points[border];
                CanvasDirection delta = deltas[border];

                int wire_count = Wires.wires_[border].Count;
                // A border with n wires has n+1 gaps, so the inclusive bound visits indices 0
                // through n; an empty border still offers one candidate.
                for (int index = 0; index <= wire_count; ++index)
                {
                    // Candidate i lies at (2i+1)/(2(n+1)) of the edge, the centre of the i-th of
                    // n+1 equal segments. Width 100 with one wire gives 25 and 75, the same points
                    // GetBorderPoint gives creation slots 0 and 2 when three markers share the
                    // edge.
                    CanvasPoint contact = starting_point + delta * (index * 2 + 1) / (2 * (wire_count + 1));

                    CanvasDirection to_point = point - contact;
                    // Comparing squared lengths avoids a square root and orders candidates the
                    // same way as true distance.
                    int dist = to_point.SquaredLength;
                    if (dist < best_dist)
                    {
                        best_dist = dist;
                        best_border = border;
                        best_index = index;
                        best_point = contact;
                    }
                }
            }

            // The gap index is passed for both index arguments; gap i is where inserting into the
            // border's list places a new wire between existing wires i-1 and i.
            return new WireEndPoint(this, best_border, best_index, best_index, best_point);
        }

        #endregion

        #region Internal Members

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddWire(Wire wire, NodeBorder border, int index)
        {
			// Index must lie in 0..Count for that border or List.Insert throws
			// ArgumentOutOfRangeException. Only this border's markers are rebuilt, and no event is
			// raised.
			Wires.wires_[border].Insert(index, wire);
			RecreateMarkers(border);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void RemoveWire(Wire wire)
		{
			foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
            {
                // Removes the first occurrence on the first border holding the wire and stops, so
                // a wire stored on two borders needs two calls; a wire not found changes nothing.
                if (Wires.wires_[border].Remove(wire))
                {
                    RecreateMarkers(border);
                    return;
                }
            }
		}

		/// <summary>
		/// Has the same effect as the internal Canvas setter.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void SetCanvas(Canvas canvas) { Canvas = canvas; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void RecreateMarkers()
		{
			foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
            {
                RecreateMarkers(border);
            }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RecreateMarkers(NodeBorder border)
		{
			List<CreationMarker> creation_markers = new List<CreationMarker>();
			List<ContactMarker> contact_markers = new List<ContactMarker>();
			// Markers alternate creation, contact, creation; two wires give five slots laid out as
			// C W C W C.
			int num_markers = Wires.wires_[border].Count * 2 + 1;

			for (int index = 0; index < num_markers; ++index)
			{
				// Odd slot k holds wire (k-1)/2; index / 2 gives that same value for odd slots and
				// numbers the even creation slots 0, 1, 2.
				if (index % 2 == 1)// Contact marker
				{
					Wire wire = Wires.wires_[border][(index - 1) / 2];
					// The contact type is Source only when this node is the wire's source; every
					// other wire on the border is marked Target.
					contact_markers.Add(new ContactMarker(this, border, index, index / 2, GetBorderPoint(border, index, num_markers), wire, wire.Source == this ? WireContactType.Source : WireContactType.Target));
				}
				else// Creation marker
					creation_markers.Add(new CreationMarker(this, border, index, index / 2, GetBorderPoint(border, index, num_markers)));
			}

			// The lists are replaced rather than cleared, so an enumerable taken earlier from
			// CreationMarkers[border] or ContactMarkers[border] keeps the old markers.
			CreationMarkers.markers_[border] = creation_markers;
			ContactMarkers.markers_[border] = contact_markers;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CanvasPoint GetBorderPoint(NodeBorder border, int index, int num_markers)
        {
			CanvasRectangle rect = Bounds;
			// Slot index of num_markers sits at (index+1)/(num_markers+1) along the edge with
			// integer division; width 100 and three markers give offsets 25, 50 and 75 from the
			// left. A value outside the four borders yields the origin.
			switch (border)
			{
				case NodeBorder.Top: return new CanvasPoint(rect.Left + (1 + index) * rect.Width / (num_markers + 1), rect.Top);
				case NodeBorder.Bottom: return new CanvasPoint(rect.Left + (1 + index) * rect.Width / (num_markers + 1), rect.Bottom);
				case NodeBorder.Left: return new CanvasPoint(rect.Left, rect.Top + (1 + index) * rect.Height / (num_markers + 1));
				case NodeBorder.Right: return new CanvasPoint(rect.Right, rect.Top + (1 + index) * rect.Height / (num_markers + 1));
				default: return new CanvasPoint(0, 0);
			}
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Point GetMarkerDrawPoint(Image marker, NodeBorder border, int index, int num_markers)
		{
			// Shifts the image so it lies outside the node: above a Top point, below a Bottom
			// point, left of a Left point, right of a Right point, centred on the border point
			// along the edge.
			CanvasPoint p = GetBorderPoint(border, index, num_markers);

			switch (border)
			{
				case NodeBorder.Top: return new Point(p.X - marker.Width / 2, p.Y - marker.Height);
				case NodeBorder.Bottom: return new Point(p.X - marker.Width / 2, p.Y);
				case NodeBorder.Left: return new Point(p.X - marker.Width, p.Y - marker.Height / 2);
				case NodeBorder.Right: return new Point(p.X, p.Y - marker.Height / 2);
				default: return new Point(0, 0);
			}
		}
		

		public class CreationMarkersIndexer : IEnumerable<CreationMarker>
		{
			internal EnumArray<List<CreationMarker>, NodeBorder> markers_ = new EnumArray<List<CreationMarker>, NodeBorder>();

			/// <summary>
			/// Returns the stored list itself typed as IEnumerable, so it does not follow a later
			/// replacement of that border's list by RecreateMarkers.
			/// </summary>
			public IEnumerable<CreationMarker> this[NodeBorder border] { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return markers_[border]; } }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			IEnumerator<CreationMarker> IEnumerable<CreationMarker>.GetEnumerator() { return BuildGenericEnumerator(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			IEnumerator IEnumerable.GetEnumerator() { return BuildGenericEnumerator(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private IEnumerator<CreationMarker> BuildGenericEnumerator()
            {
				// Yields each border's markers in the order markers_ enumerates its lists.
				foreach (List<CreationMarker> border_markers in markers_)
                {
					foreach (CreationMarker marker in border_markers)
                    {
                        yield return marker;
                    }
                }
            }

			public int Count
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					int count = 0;
					foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
					{
						// Relies on every border having a list, which the Node constructor ensures
						// by calling RecreateMarkers.
						count += markers_[border].Count;
					}
					return count;
				}
			}
		}

		public class ContactMarkersIndexer : IEnumerable<ContactMarker>
		{
			internal EnumArray<List<ContactMarker>, NodeBorder> markers_ = new EnumArray<List<ContactMarker>, NodeBorder>();

			public IEnumerable<ContactMarker> this[NodeBorder border] { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return markers_[border]; } }

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			IEnumerator<ContactMarker> IEnumerable<ContactMarker>.GetEnumerator() { return BuildGenericEnumerator(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			IEnumerator IEnumerable.GetEnumerator() { return BuildGenericEnumerator(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private IEnumerator<ContactMarker> BuildGenericEnumerator()
            {
				foreach (List<ContactMarker> border_markers in markers_)
                {
					foreach (ContactMarker marker in border_markers)
                    {
                        yield return marker;
                    }
                }
            }

			public int Count
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					int count = 0;
					foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
					{
						count += markers_[border].Count;
					}
					return count;
				}
			}
		}

		public class WiresIndexer : IEnumerable<Wire>
		{
			/// <summary>
			/// Each border's list is created by the Node constructor and afterwards only edited in
			/// place by AddWire and RemoveWire.
			/// </summary>
			internal EnumArray<List<Wire>, NodeBorder> wires_ = new EnumArray<List<Wire>, NodeBorder>();

			public WireBorderEnumerator this[NodeBorder border]
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get { return new WireBorderEnumerator(wires_[border]); }
			}

			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			IEnumerator<Wire> IEnumerable<Wire>.GetEnumerator() { return BuildGenericEnumerator(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			IEnumerator IEnumerable.GetEnumerator() { return BuildGenericEnumerator(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private IEnumerator<Wire> BuildGenericEnumerator()
            {
				// IncomingWires, OutgoingWires, the counts and IsConnectedTo all walk this
				// enumerator, so they cover every border.
				foreach (List<Wire> border_wires in wires_)
                {
					foreach (Wire wire in border_wires)
                    {
						yield return wire;
                    }
                }
            }

			public int Count
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					int count = 0;
					foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
					{
						count += wires_[border].Count;
					}
					return count;
				}
			}

			public class WireBorderEnumerator : IEnumerable<Wire>
			{
				private List<Wire> border_wires_;

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				public WireBorderEnumerator(List<Wire> border_wires) { border_wires_ = border_wires; }

				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				IEnumerator<Wire> IEnumerable<Wire>.GetEnumerator() { return border_wires_.GetEnumerator(); }
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				IEnumerator IEnumerable.GetEnumerator() { return border_wires_.GetEnumerator(); }

				/// <summary>
				/// Counts only the wires on the wrapped border, read from the live list at call
				/// time.
				/// </summary>
				public int Count { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return border_wires_.Count; } }
			}
		}
        #endregion

		// Starts every border with no wires and with its single creation marker
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected Node()
		{
			// Field initializers run before this body, so Wires already exists; the lists must be
			// created before RecreateMarkers reads their counts. With no wires, each border gets
			// one creation marker at the middle of its edge.
			foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
			{
				Wires.wires_[border] = new List<Wire>();
			}
			RecreateMarkers();
		}

        /// <summary>
        /// Readonly fixes only the indexer objects; their per-border lists are still replaced or
        /// edited by the methods above.
        /// </summary>
        public readonly CreationMarkersIndexer CreationMarkers = new CreationMarkersIndexer();
		public readonly ContactMarkersIndexer ContactMarkers = new ContactMarkersIndexer();
		public readonly WiresIndexer Wires = new WiresIndexer();
	}
}
