using System;
using System.Collections.Generic;

namespace TalraTec
{
	/// <summary>
	/// Stores nodes, wires, and comments that form a logic circuit, and events associated with changes to the logic circuit and other changes (such as zoom level).
	/// </summary>
	public class Canvas
	{
		public delegate void ZoomChangedEventHandler(int zoom);
		public delegate void CentreChangedEventHandler(CanvasPoint centre);
		public delegate void NodeAddedEventHandler(Node node);
		public delegate void WireAddedEventHandler(Wire wire);
		public delegate void CommentAddedEventHandler(Comment comment);
		public delegate void NodeRemovedEventHandler(Node node);
		public delegate void WireRemovedEventHandler(Wire wire);
		public delegate void CommentRemovedEventHandler(Comment comment);
		public delegate void WireConnectionChangedEventHandler(Wire wire);
		public delegate void LogicChangedEventHandler();

		#region Fields

		/// <summary>
		/// Minimum zoom level.
		/// </summary>
		public const int MinimumZoom = 1;
		/// <summary>
		/// Maximum zoom level.
		/// </summary>
		public const int MaximumZoom = 8;

		private CanvasPoint centre_;
		private int zoom_;
		private List<Node> nodes_;
		private List<Wire> wires_;
		private List<Comment> comments_;
		private CanvasPoint binPoint_;

		#endregion

		#region Events

		/// <summary>
		/// Delegate for invocation when the canvas zoom level changes.
		/// </summary>
		public event ZoomChangedEventHandler ZoomChanged;
		/// <summary>
		/// Delegate for invocation when the canvas centre changes.
		/// </summary>
		public event CentreChangedEventHandler CentreChanged;
		/// <summary>
		/// Delegate for invocation when a node is added to the canvas.
		/// </summary>
		public event NodeAddedEventHandler NodeAdded;
		/// <summary>
		/// Delegate for invocation when a wire is added to the canvas.
		/// </summary>
		public event WireAddedEventHandler WireAdded;
		/// <summary>
		/// Delegate for invocation when a comment is added to the canvas.
		/// </summary>
		public event CommentAddedEventHandler CommentAdded;
		/// <summary>
		/// Delegate for invocation when a node is removed from the canvas.
		/// </summary>
		public event NodeRemovedEventHandler NodeRemoved;
		/// <summary>
		/// Delegate for invocation when a wire is removed from the canvas.
		/// </summary>
		public event WireRemovedEventHandler WireRemoved;
		/// <summary>
		/// Delegate for invocation when a comment is removed from the canvas.
		/// </summary>
		public event CommentRemovedEventHandler CommentRemoved;
		/// <summary>
		/// Delegate for when a wire's source or target changes.
		/// </summary>
		public event WireConnectionChangedEventHandler WireConnectionChanged;
		/// <summary>
		/// Delegate for invocation when any change affecting the logic circuit within the canvas occurs.
		/// </summary>
		public event LogicChangedEventHandler LogicChanged;

		#endregion

		#region Event invokers

		/// <summary>
		/// Event invoker for the ZoomChanged event.
		/// </summary>
		/// <param name="zoom"></param>
		public virtual void OnZoomChanged(int zoom)
		{
			if (ZoomChanged != null)
			{
				ZoomChanged(zoom);
			}
		}
		/// <summary>
		/// Event invoker for the CentreChanged event.
		/// </summary>
		/// <param name="centre"></param>
		public virtual void OnCentreChanged(CanvasPoint centre)
		{
			if (CentreChanged != null)
			{
				CentreChanged(centre);
			}
		}
		/// <summary>
		/// Event invoker for the NodeAdded event.
		/// </summary>
		/// <param name="node"></param>
		public virtual void OnNodeAdded(Node node)
		{
			// Every add, remove and reconnection notifier ends by raising LogicChanged, so one
			// change produces two notifications, with the specific event first.
			if (NodeAdded != null)
			{
				NodeAdded(node);
			}

			OnLogicChanged();
		}
		/// <summary>
		/// Event invoker for the WireAdded event.
		/// </summary>
		/// <param name="wire"></param>
		public virtual void OnWireAdded(Wire wire)
		{
			if (WireAdded != null)
			{
				WireAdded(wire);
			}

			OnLogicChanged();
		}
		/// <summary>
		/// Event invoker for the CommentAdded event.
		/// </summary>
		/// <param name="comment"></param>
		public virtual void OnCommentAdded(Comment comment)
		{
			if (CommentAdded != null)
			{
				CommentAdded(comment);
			}

			OnLogicChanged();
		}
		/// <summary>
		/// Event invoker for the NodeRemoved event.
		/// </summary>
		/// <param name="node"></param>
		public virtual void OnNodeRemoved(Node node)
		{
			if (NodeRemoved != null)
			{
				NodeRemoved(node);
			}

			OnLogicChanged();
		}
		/// <summary>
		/// Event invoker for the WireRemoved event.
		/// </summary>
		/// <param name="wire"></param>
		public virtual void OnWireRemoved(Wire wire)
		{
			if (WireRemoved != null)
			{
				WireRemoved(wire);
			}

			OnLogicChanged();
		}
		/// <summary>
		/// Event invoker for the CommentRemoved event.
		/// </summary>
		/// <param name="comment"></param>
		public virtual void OnCommentRemoved(Comment comment)
		{
			if (CommentRemoved != null)
			{
				CommentRemoved(comment);
			}

			OnLogicChanged();
		}
		/// <summary>
		/// Event invoker for the WireConnectionChanged event.
		/// </summary>
		/// <param name="wire"></param>
		public virtual void OnWireConnectionChanged(Wire wire)
		{
			if (WireConnectionChanged != null)
			{
				WireConnectionChanged(wire);
			}

			OnLogicChanged();
		}
		/// <summary>
		/// Event invoker for the LogicChanged event.
		/// </summary>
		public virtual void OnLogicChanged()
		{
			if (LogicChanged != null)
			{
				LogicChanged();
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// The canvas centre. Note that the graphical canvas coordinates of this point may depend on the current zoom level.
		/// </summary>
		public CanvasPoint Centre
		{
			get { return centre_; }
			set
			{
				// Unlike Zoom, every assignment raises CentreChanged, even when the value is the
				// same.
				centre_ = value;
				OnCentreChanged(centre_);
			}
		}

		/// <summary>
		/// The canvas zoom level. This changes the graphical coordinates of the canvas contained within the bounds of the canvas view, with the exception of any point identified as the canvas centre, which will remain fixed.
		/// </summary>
		public int Zoom
		{
			get { return zoom_; }
			set
			{
				// Setting the current value returns before validation, so ZoomChanged fires only
				// on a real change. Values outside 1 to 8 throw and leave the zoom unchanged.
				if (value == zoom_)
					return;

				if (value < MinimumZoom)
					throw new ApplicationException("Invalid zoom");
				if (value > MaximumZoom)
					throw new ApplicationException("Invalid zoom");

				zoom_ = value;
				OnZoomChanged(zoom_);
			}
		}

		/// <summary>
		/// Enumerates the nodes that have been added to the canvas.
		/// </summary>
		public IEnumerable<Node> Nodes
		{
			get { return nodes_; }
		}
		/// <summary>
		/// Enumerates the wires that have been added to the canvas.
		/// </summary>
		public IEnumerable<Wire> Wires
		{
			get { return wires_; }
		}
		/// <summary>
		/// Enumerates the comments that have been added to the canvas.
		/// </summary>
		public IEnumerable<Comment> Comments
		{
			get { return comments_; }
		}

		/// <summary>
		/// Enumerates the nodes that have been added to the canvas in reverse order.
		/// </summary>
		public IEnumerable<Node> NodesReverse
		{
			get
			{
				// Indexing from the end makes this enumerator lazy over the live list. Changing
				// the nodes while it is being iterated may skip items or throw an out-of-range
				// exception.
				for (int nodes_index = (nodes_.Count - 1); nodes_index >= 0; nodes_index--)
				{
					Node node = nodes_[nodes_index];
					yield return node;
				}
			}
		}
		/// <summary>
		/// Enumerates the wires that have been added to the canvas in reverse order.
		/// </summary>
		public IEnumerable<Wire> WiresReverse
		{
			get
			{
				for (int wires_index = (wires_.Count - 1); wires_index >= 0; wires_index--)
				{
					Wire wire = wires_[wires_index];
					yield return wire;
				}
			}
		}

		/// <summary>
		/// The number of nodes that have been added to the canvas.
		/// </summary>
		public int NodeCount
		{
			get { return nodes_.Count; }
		}
		/// <summary>
		/// The number of wires that have been added to the canvas.
		/// </summary>
		public int WireCount
		{
			get { return wires_.Count; }
		}
		/// <summary>
		/// The number of comments that have been added to the canvas.
		/// </summary>
		public int CommentCount
		{
			get { return comments_.Count; }
		}

		#endregion

		/// <summary>
		/// Returns the zero-based index of the specified node, or the value -1 if the node cannot be located.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public int NodeIndex(Node node)
		{
			return nodes_.IndexOf(node);
		}
		/// <summary>
		/// Returns the zero-based index of the specified wire, or the value -1 if the wire cannot be located.
		/// </summary>
		/// <param name="wire"></param>
		/// <returns></returns>
		public int WireIndex(Wire wire)
		{
			return wires_.IndexOf(wire);
		}
		/// <summary>
		/// Returns the node at the given zero-based index.<br />
		/// Throws an ArgumentOutOfRange exception if the specified index is not within the range 0 to (<see cref="NodeCount"/> - 1).
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Node NodeAtIndex(int index)
		{
			return nodes_[index];
		}
		/// <summary>
		/// Returns the wire at the given zero-based index.<br />
		/// Throws an ArgumentOutOfRange exception if the specified index is not within the range 0 to (<see cref="WireCount"/> - 1).
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Wire WireAtIndex(int index)
		{
			return wires_[index];
		}
		/// <summary>
		/// Returns the comment at the given zero-based index.<br />
		/// Throws an ArgumentOutOfRange exception if the specified index is not within the range 0 to (<see cref="CommentCount"/> - 1).
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Comment CommentAtIndex(int index)
		{
			return comments_[index];
		}

		/// <summary>
		/// Enumerates all nodes in the canvas that are of the specified type.
		/// </summary>
		/// <typeparam name="Type"></typeparam>
		/// <returns></returns>
		public IEnumerable<Type> NodesOfType<Type>() where Type : class
		{
			foreach (Node node in nodes_)
			{
				// The as cast requires Type to be a class, and nodes not of that type are skipped
				// without error.
				Type node_of_type = (node as Type);
				if (node_of_type != null)
					yield return node_of_type;
			}
		}
		/// <summary>
		/// Enumerates all wires in the canvas that are of the specified type.
		/// </summary>
		/// <typeparam name="Type"></typeparam>
		/// <returns></returns>
		public IEnumerable<Type> WiresOfType<Type>() where Type : class
		{
			foreach (Wire wire in wires_)
			{
				Type wire_of_type = (wire as Type);
				if (wire_of_type != null)
					yield return wire_of_type;
			}
		}

		/// <summary>
		/// Enumerates all nodes in the canvas that satisfy the given predicate.
		/// </summary>
		/// <param name="predicate"></param>
		/// <returns></returns>
		public IEnumerable<Node> NodesWhere(Predicate<Node> predicate)
		{
			foreach (Node node in Nodes)
			{
				if (predicate(node))
					yield return node;
			}
		}
		/// <summary>
		/// Enumerates all wires in the canvas that satisfy the given predicate.
		/// </summary>
		/// <param name="predicate"></param>
		/// <returns></returns>
		public IEnumerable<Wire> WiresWhere(Predicate<Wire> predicate)
		{
			foreach (Wire wire in Wires)
			{
				if (predicate(wire))
					yield return wire;
			}
		}

		/// <summary>
		/// If a node occupies the specified canvas point, that node is returned. Otherwise the value null is returned.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Node GetNodeUnderPoint(CanvasPoint point)
		{
			Node node_hit = null;
			// Nodes are searched newest first, so that when nodes overlap, the one most recently
			// added wins the hit test.
			foreach (Node node in NodesReverse)
			{
				CanvasRectangle bounds = node.Bounds;
				if (bounds.Contains(point))
				{
					node_hit = node;
					break;
				}
			}
			return node_hit;
		}
		/// <summary>
		/// If the specified canvas point is within a node input contact marker or node output contact marker, that marker is returned. Otherwise the value null is returned.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public ContactMarker GetContactMarkerUnderPoint(CanvasPoint point)
		{
			ContactMarker marker_hit = null;
			// Unlike GetNodeUnderPoint, this searches in insertion order, so where markers
			// overlap, the marker on the oldest node is returned.
			foreach (Node node in Nodes)
			{
				foreach (ContactMarker marker in node.ContactMarkers)
				{
					if (marker.Contains(point))
					{
						marker_hit = marker;
						break;
					}
				}
				if (marker_hit != null)
					break;
			}
			return marker_hit;
		}
		/// <summary>
		/// If the specified canvas point is within a creation marker, that marker is returned. Otherwise the value null is returned.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public CreationMarker GetCreationMarkerUnderPoint(CanvasPoint point)
		{
			CreationMarker marker_hit = null;
			foreach (Node node in Nodes)
			{
				foreach (CreationMarker marker in node.CreationMarkers)
				{
					if (marker.Contains(point))
					{
						marker_hit = marker;
						break;
					}
				}
				if (marker_hit != null)
					break;
			}
			return marker_hit;
		}
		/// <summary>
		/// If the specified canvas point is within a comment exclusive of the bounds of the border, that comment is returned. Otherwise the value null is returned.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Comment GetCommentUnderPoint(CanvasPoint point)
		{
			Comment comment_hit = null;
			foreach (Comment comment in Comments)
			{
				CanvasRectangle bounds = comment.Bounds;
				if (bounds.Contains(point))
				{
					comment_hit = comment;
					break;
				}
			}
			return comment_hit;
		}
		/// <summary>
		/// If the specified canvas point is within a comment, inclusive of the bounds of the border and its text, that comment is returned. Otherwise the value null is returned.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Comment GetCommentBorderUnderPoint(CanvasPoint point)
		{
			// The default border band is 20 canvas units on each side.
			return GetCommentBorderUnderPoint(point, 20);
		}
		/// <summary>
		/// If the specified canvas point is within a comment, inclusive of the bounds of the border and its text, that comment is returned. Otherwise the value null is returned.
		/// </summary>
		/// <param name="point"></param>
		/// <param name="margin">Amount to deflate comment bounds by.</param>
		/// <returns></returns>
		public Comment GetCommentBorderUnderPoint(CanvasPoint point, int margin)
		{
			Comment comment_hit = null;
			foreach (Comment comment in Comments)
			{
				CanvasRectangle bounds = comment.Bounds;
				if (bounds.Contains(point))
				{
					// The edge tests only run for points already inside the bounds. Any point
					// within the margin of an edge counts as a hit, and so does a point over the
					// comment text. Example: with a margin of 20 and a top edge at 100, Y values
					// from 100 to 120 hit the border.
					if (point.Y - bounds.Top <= margin)
					{
						comment_hit = comment;
						break;
					}
					else if (bounds.Bottom - point.Y <= margin)
					{
						comment_hit = comment;
						break;
					}
					else if (point.X - bounds.Left <= margin)
					{
						comment_hit = comment;
						break;
					}
					else if (bounds.Right - point.X <= margin)
					{
						comment_hit = comment;
						break;
					}
					else if (comment.CommentTextBounds.Contains(point))
					{
						comment_hit = comment;
						break;
					}
				}
			}
			return comment_hit;
		}
		/// <summary>
		/// If the specified canvas point is within a comment resize point, inclusive of the bounds of the resize point, that comment is returned. Otherwise the value null is returned.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Comment GetCommentResizePointUnderPoint(CanvasPoint point)
		{
			Comment comment_hit = null;
			foreach (Comment comment in Comments)
			{
				if (comment.IsResizePointUnderPoint(point))
				{
					comment_hit = comment;
					break;
				}
			}
			return comment_hit;
		}

		/// <summary>
		/// Adds the specified node to the canvas.
		/// </summary>
		/// <param name="node"></param>
		public void AddNode(Node node)
		{
			// The node is attached to the canvas before it is listed and before NodeAdded fires.
			// The list is not checked for the node already being present, so adding it twice lists
			// it twice.
			node.Canvas = this;
			nodes_.Add(node);

			OnNodeAdded(node);
		}
		/// <summary>
		/// Adds the specified nodes to the canvas.
		/// </summary>
		/// <param name="nodes"></param>
		public void AddNodes(IEnumerable<Node> nodes)
		{
			foreach (Node node in nodes)
			{
				AddNode(node);
			}
		}

		/// <summary>
		/// Adds the specified wire to the canvas, using the source and target contact markers to establish the source and target nodes of the wire, its wire contact points, and the associated contacts of those nodes.<br />
		/// This method must be used when adding wires to the canvas.
		/// </summary>
		/// <param name="wire"></param>
		/// <param name="source"></param>
		/// <param name="target"></param>
		public void AddWire(Wire wire, NodeMarker source, NodeMarker target)
		{
			// Both markers must carry a node. The Source and Target of the wire are set before the
			// nodes register it.
			wire.Source = source.Node;
			wire.Target = target.Node;
			wire.Canvas = this;

			source.Node.AddWire(wire, source.Border, source.TypeIndex);
			target.Node.AddWire(wire, target.Border, target.TypeIndex);

			// The wire joins the list only after both nodes hold it, so WireAdded handlers see a
			// fully connected wire.
			wires_.Add(wire);

			OnWireAdded(wire);
		}
		/// <summary>
		/// Adds the wires specified by the connection collection.<br />
		/// This method must be used when adding wires to the canvas.
		/// </summary>
		/// <param name="connections"></param>
		public void AddWires(IEnumerable<WireConnections> connections)
		{
			List<Wire> wires_to_add = new List<Wire>();

			foreach (WireConnections conn in connections)
			{
				Node node = conn.Node;

				// Each node's per-border wire map is filled directly, without calling
				// Node.AddWire. Because of that, the markers are recreated afterwards in a
				// separate pass, once every node's map is complete.
				foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
				{
					foreach (WireConnections.Contact contact in conn.Contacts[border])
					{
						node.Wires.wires_[border].Add(contact.Wire);

						if (contact.WireContactType == WireContactType.Source)
						{
							contact.Wire.Source = node;
						}
						else
						{
							contact.Wire.Target = node;
						}

						// A wire connecting two nodes in the collection shows up in the contacts
						// of both nodes. This check adds it to the canvas only once. The Contains
						// lookup is linear, so the loop as a whole is quadratic in the number of
						// wires.
						if (!wires_to_add.Contains(contact.Wire))
						{
							wires_to_add.Add(contact.Wire);
						}
					}
				}
			}

			// All wires are placed on the canvas before any WireAdded event fires. This means
			// handlers see the complete set of wires and nodes with their markers already rebuilt.
			foreach (Wire wire in wires_to_add)
			{
				wire.Canvas = this;
				wires_.Add(wire);
			}

			// The connections enumerable is walked a second time here, so it must produce the same
			// items on each pass.
			foreach (WireConnections conn in connections)
			{
				conn.Node.RecreateMarkers();
			}

			foreach (Wire wire in wires_to_add)
			{
				OnWireAdded(wire);
			}
		}

		/// <summary>
		/// Adds the specified comment to the canvas.
		/// </summary>
		/// <param name="comment"></param>
		public void AddComment(Comment comment)
		{
			comment.Canvas = this;
			comments_.Add(comment);

			OnCommentAdded(comment);
		}
		/// <summary>
		/// Adds the specified comments to the canvas.
		/// </summary>
		/// <param name="comments"></param>
		public void AddComment(IEnumerable<Comment> comments)
		{
			foreach (Comment comment in comments)
			{
				AddComment(comment);
			}
		}

		/// <summary>
		/// Removes the specified node from the canvas, along with any wires connected to its input contacts or output contacts.
		/// </summary>
		/// <param name="node"></param>
		public void RemoveNode(Node node)
		{
			// The node's wires are removed before the node itself, so that every wire's other
			// endpoint is detached as well and no wire is left pointing at a node that is off the
			// canvas.
			RemoveWires(node.Wires);
			// As with wires, an absent node is ignored by Remove, but the events still fire.
			nodes_.Remove(node);
			node.Canvas = null;

			OnNodeRemoved(node);
		}
		/// <summary>
		/// Removes the specified nodes from the canvas, along with any wires connected to their input contacts or output contacts.
		/// </summary>
		/// <param name="nodes_to_remove"></param>
		public void RemoveNodes(IEnumerable<Node> nodes_to_remove)
		{
			List<Node> nodes_to_remove_list = new List<Node>(nodes_to_remove);
			foreach (Node node in nodes_to_remove_list)
			{
				RemoveNode(node);
			}
		}
		/// <summary>
		/// Removes nodes from the canvas that satisfy the given predicate, along with any wires connected to their input contacts or output contacts.
		/// </summary>
		/// <param name="predicate"></param>
		public void RemoveNodesWhere(Predicate<Node> predicate)
		{
			RemoveNodes(new List<Node>(IEnumerableHelper.Filter(nodes_, predicate)));
		}

		/// <summary>
		/// Removes the specified wire from the canvas and from the source and target nodes' connections maps, if any.
		/// </summary>
		/// <param name="wire"></param>
		public void RemoveWire(Wire wire)
		{
			// Only ends that actually exist are detached from their node, based on WireType. An
			// end that is already unattached is simply set to null.
			switch (wire.WireType)
			{
				case WireType.SourceToTarget:
					wire.Source.RemoveWire(wire);
					wire.Target.RemoveWire(wire);
					break;
				case WireType.SourceToNowhere:
					wire.Source.RemoveWire(wire);
					wire.Target = null;
					break;
				case WireType.NowhereToTarget:
					wire.Source = null;
					wire.Target.RemoveWire(wire);
					break;
				case WireType.NowhereToNowhere:
					wire.Source = null;
					wire.Target = null;
					break;
			}

			// List.Remove does nothing when the wire is not in the list, but WireRemoved and
			// LogicChanged are raised regardless.
			wires_.Remove(wire);
			wire.Canvas = null;

			OnWireRemoved(wire);
		}
		/// <summary>
		/// Removes the specified wires from the canvas and from the source and target nodes' connections maps, if any.
		/// </summary>
		/// <param name="wires_to_remove"></param>
		public void RemoveWires(IEnumerable<Wire> wires_to_remove)
		{
			List<Wire> wires_to_remove_list = new List<Wire>(wires_to_remove);
			foreach (Wire wire in wires_to_remove_list)
			{
				RemoveWire(wire);
			}
		}
		/// <summary>
		/// Removes wires from the canvas that satisfy the given predicate, and removes those wires from the source and target nodes' connections maps, if any.
		/// </summary>
		/// <param name="predicate"></param>
		public void RemoveWiresWhere(Predicate<Wire> predicate)
		{
			RemoveWires(new List<Wire>(IEnumerableHelper.Filter(wires_, predicate)));
		}

		/// <summary>
		/// Removes the specified comment from the canvas.
		/// </summary>
		/// <param name="comment"></param>
		public void RemoveComment(Comment comment)
		{
			comments_.Remove(comment);
			comment.Canvas = null;

			OnCommentRemoved(comment);
		}
		/// <summary>
		/// Removes the specified comments from the canvas.
		/// </summary>
		/// <param name="comments_to_remove"></param>
		public void RemoveComments(IEnumerable<Comment> comments_to_remove)
		{
			List<Comment> comments_to_remove_list = new List<Comment>(comments_to_remove);
			foreach (Comment comment in comments_to_remove_list)
			{
				RemoveComment(comment);
			}
		}
		/// <summary>
		/// Removes comments from the canvas that satisfy the given predicate.
		/// </summary>
		/// <param name="predicate"></param>
		public void RemoveCommentsWhere(Predicate<Comment> predicate)
		{
			RemoveComments(new List<Comment>(IEnumerableHelper.Filter(comments_, predicate)));
		}

		/// <summary>
		/// Removes all nodes, wires, and comments from the current canvas and adds them to the destination canvas.
		/// </summary>
		/// <param name="destination"></param>
		public void MoveNodesAndComments(Canvas destination)
		{
			// The node list and comment list are passed live, but MoveNodes and MoveComments copy
			// them first, so removing items while moving does not disturb the enumeration.
			MoveNodes(destination, nodes_);
			MoveComments(destination, comments_);
		}

		/// <summary>
		/// Removes all nodes and their related wires from the canvas and adds them to the destination canvas.
		/// </summary>
		/// <param name="destination"></param>
		public void MoveNodes(Canvas destination)
		{
			MoveNodes(destination, nodes_);
		}
		/// <summary>
		/// Removes the specified nodes and their related wires from the canvas and adds them to the destination canvas.
		/// </summary>
		/// <param name="destination"></param>		
		public void MoveNodes(Canvas destination, IEnumerable<Node> nodes)
		{
			List<Node> nodes_to_move = new List<Node>(nodes);

			// Wires with exactly one end among the moved nodes are deleted outright, because
			// moving them would leave a wire spanning two canvases. For example, with nodes A and
			// B moved and C staying, a wire from A to C is removed, and a wire from A to B is kept
			// for the move.
			RemoveWiresWhere(wire => (nodes_to_move.Contains(wire.Source) != nodes_to_move.Contains(wire.Target)));
			// After the previous step, any wire whose source is a moved node must also have its
			// target among the moved nodes. Wires with a null source fail this test and stay
			// behind, and so do wires whose source is not being moved.
			List<Wire> wires_to_move = new List<Wire>(WiresWhere(wire => nodes_to_move.Contains(wire.Source)));
			foreach (Wire wire in wires_to_move)
			{
				// The wire is taken out of the list directly rather than through RemoveWire. That
				// keeps its Source, Target and the nodes' wire maps intact so that it can be
				// re-added to the destination with its connections unchanged.
				wires_.Remove(wire);
				OnWireRemoved(wire);
			}

			// Nodes are moved before wires, so that by the time the destination raises WireAdded,
			// both endpoint nodes are already in its node list.
			foreach (Node node in nodes_to_move)
			{
				nodes_.Remove(node);
				OnNodeRemoved(node);

				destination.nodes_.Add(node);
				// This uses SetCanvas instead of the Canvas setter that AddNode uses.
				node.SetCanvas(destination);
				destination.OnNodeAdded(node);
			}

			foreach (Wire wire in wires_to_move)
			{
				destination.wires_.Add(wire);
				wire.Canvas = destination;
				destination.OnWireAdded(wire);
			}
		}

		/// <summary>
		/// Removes comments from the canvas and adds them to the destination canvas.
		/// </summary>
		/// <param name="destination"></param>
		public void MoveComments(Canvas destination)
		{
			MoveComments(destination, comments_);
		}

		/// <summary>
		/// Removes the specified comments from the canvas and adds them to the destination canvas.
		/// </summary>
		/// <param name="comments"></param>
		public void MoveComments(Canvas destination, IEnumerable<Comment> comments)
		{
			List<Comment> comments_to_move = new List<Comment>(comments);

			foreach (Comment comment in comments_to_move)
			{
				comments_.Remove(comment);
				OnCommentRemoved(comment);

				destination.comments_.Add(comment);
				comment.SetCanvas(destination);
				destination.OnCommentAdded(comment);
			}
		}

		/// <summary>
		/// Reconnects the specified wire's source to the specified output node marker.
		/// </summary>
		/// <param name="wire"></param>
		/// <param name="new_source_marker"></param>
		public void SetWireSource(Wire wire, NodeMarker new_source_marker)
		{
			Node old_source = wire.Source;
			Node new_source = new_source_marker.Node;

			NodeBorder new_border = new_source_marker.Border;
			int new_index = new_source_marker.TypeIndex;

			// If the source remains unchanged, and the new contact type is the same as the old contact type, and the new contact index is greater than that of the old contact, the old contact will change indices when the wire is removed, so one must be subtracted from the new index.
			if (new_source == old_source)
			{
				ContactMarker source_contact = wire.SourceContactMarker;
				if ((source_contact.Border == new_border) && (source_contact.TypeIndex < new_index))
				{
					new_index--;
				}
			}

			// A null old source means the wire was unconnected at this end, so there is nothing to
			// detach. The new marker's node is always dereferenced, so the marker must carry a
			// node.
			if (old_source != null)
			{
				old_source.RemoveWire(wire);
			}
			wire.Source = new_source;
			new_source.AddWire(wire, new_border, new_index);

			OnWireConnectionChanged(wire);
		}
		/// <summary>
		/// Reconnects the specified wire's target to the specified input node marker.
		/// </summary>
		/// <param name="wire"></param>
		/// <param name="new_target_marker"></param>
		public void SetWireTarget(Wire wire, NodeMarker new_target_marker)
		{
			Node old_target = wire.Target;
			Node new_target = new_target_marker.Node;

			NodeBorder new_border = new_target_marker.Border;
			int new_index = new_target_marker.TypeIndex;

			// If the target remains unchanged, and the new contact type is the same as the old contact type, and the new contact index is greater than that of the old contact, the old contact will change indices when the wire is removed, so one must be subtracted from the new index.
			if (new_target == old_target)
			{
				ContactMarker target_contact = wire.TargetContactMarker;
				if (target_contact.Border == new_border)
				{
					if (target_contact.TypeIndex < new_index)
					{
						new_index--;
					}
				}
			}

			if (old_target != null)
			{
				old_target.RemoveWire(wire);
			}
			wire.Target = new_target;
			new_target.AddWire(wire, new_border, new_index);

			OnWireConnectionChanged(wire);
		}
		/// <summary>
		/// Removes all nodes, wires, and comments from the canvas.
		/// </summary>
		public void Clear()
		{
			RemoveWires(wires_);
			// Wires are removed first, so that each node removal finds no wires left to tear down.
			// RemoveWires, RemoveNodes and RemoveComments all copy their argument into a new list
			// before iterating, which is what allows the live collections to be passed here while
			// they are being emptied.
			RemoveNodes(nodes_);
			RemoveComments(comments_);
		}

		/// <summary>
		/// Initialises an empty canvas.
		/// </summary>
		public Canvas()
		{
			nodes_ = new List<Node>();
			wires_ = new List<Wire>();
			comments_ = new List<Comment>();

			centre_ = new CanvasPoint(0, 0);
			// The zoom starts at 1, which equals MinimumZoom, so a newly built canvas is already
			// within the valid range.
			zoom_ = 1;
			binPoint_ = new CanvasPoint(0, 0)
;		}

		/// <summary>
		/// This carries the per-border contacts for one node, used by AddWires. Its properties have
		/// only private setters.
		/// </summary>
		public class WireConnections
		{
			private Node node;
			/// <summary>
			/// The node for which this collection of connections is stored.
			/// </summary>
			public Node Node
			{
				get { return node; }
				private set { node = value; }
			}

			/// <summary>
			/// Starts with an empty contact list on every border of the node.
			/// </summary>
			/// <param name="node"></param>
			public WireConnections(Node node)
			{
				Node = node;
				Contacts = new EnumArray<List<Contact>, NodeBorder>();
				foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
				{
					Contacts[border] = new List<Contact>();
				}
			}

			private EnumArray<List<Contact>, NodeBorder> contacts;
			/// <summary>
			/// The collection of contacts attached to this node.
			/// </summary>
			public EnumArray<List<Contact>, NodeBorder> Contacts
			{
				get { return contacts; }
				private set { contacts = value; }
			}
			/// <summary>
			/// Gets the collection of contacts attached to the specified border of this node.
			/// </summary>
			/// <param name="border"></param>
			/// <returns></returns>
			public List<Contact> this[NodeBorder border]
			{
				get { return Contacts[border]; }
			}

			public class Contact
			{
				private Wire wire;
				/// <summary>
				/// The wire attached to the same contact.
				/// </summary>
				public Wire Wire
				{
					get { return wire; }
					private set { wire = value; }
				}
				private WireContactType type;
				/// <summary>
				/// The type of the wire contact.
				/// </summary>
				public WireContactType WireContactType
				{
					get { return type; }
					private set { type = value; }
				}

				/// <summary>
				/// Records which end of the wire attaches at this contact.
				/// </summary>
				/// <param name="wire"></param>
				/// <param name="wire_contact_type"></param>
				public Contact(Wire wire, WireContactType wire_contact_type)
				{
					Wire = wire;
					WireContactType = wire_contact_type;
				}
			}
		}
	}
}
