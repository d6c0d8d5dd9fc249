/*
 * Implements an abstract WinForms graph editor that paints a canvas of nodes, wires and comment
 * boxes, and that tracks which nodes and comments are selected. Every mouse handler turns the
 * client position into a CanvasPoint and hands it to the current EditMode object. That mode
 * returns either itself or a new mode, and SetEditMode installs the result, captures the mouse for
 * any mode other than normal, and repaints. Canvas events are subscribed in RegisterData; their
 * handlers repaint and drop removed items from the selections. OnPaint applies the canvas centre
 * and zoom, draws comments, wires and nodes, and lets the current mode draw its overlay last.
 * Hosts react through the public events or by overriding the virtual On... methods, which the edit
 * modes call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TalraTec
{
    public abstract partial class Control : UserControl
    { //Events
        /// <summary>
        /// Each event is raised only by its matching virtual On... method below. The edit modes
        /// call those methods, so an override that does not call base also stops the event.
        /// </summary>
        public event CanvasRightClickedEventHandler CanvasRightClicked;

        public event NodeRightClickedEventHandler NodeRightClicked;

        public event CommentRightClickedEventHandler CommentRightClicked;

        public event ContactMarkerRightClickedEventHandler ContactMarkerRightClicked;

        /// <summary>
        /// Raised on a double click over a node, from both the normal mode and the move mode.
        /// </summary>
        public event NodeDoubleClickedEventHandler NodeDoubleClicked;

        public event CommentDoubleClickedEventHandler CommentDoubleClicked;

        /// <summary>
        /// Raised after a repaint request whenever the node selection is replaced, cleared, or
        /// loses a node that the canvas removed.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;

        public event SelectedCommentsChangedEventHandler SelectedCommentsChanged;

        /// <summary>
        /// Raised with the canvas that was current before the change, which is null the first time
        /// a canvas is assigned.
        /// </summary>
        public event CanvasChangedEventHandler CanvasChanged;

        public delegate void CanvasChangedEventHandler(Canvas oldCanvas);

        public delegate void CanvasRightClickedEventHandler(CanvasPoint mouse);

        public delegate void CommentDoubleClickedEventHandler(CanvasPoint mouse, Comment coment);

        public delegate void CommentRightClickedEventHandler(CanvasPoint mouse, Comment comment);

        public delegate void ContactMarkerRightClickedEventHandler(CanvasPoint mouse, ContactMarker marker);

        public delegate void NodeDoubleClickedEventHandler(CanvasPoint mouse, Node node);

        public delegate void NodeRightClickedEventHandler(CanvasPoint mouse, Node node);

        public delegate void SelectedCommentsChangedEventHandler();

        public delegate void SelectionChangedEventHandler();

        /// <summary>
        /// A lime fill at alpha 128, laid over the wire end point that a dragged or newly created
        /// wire would attach to.
        /// </summary>
        private Brush wire_connect_highlight_brush_;
        /// <summary>
        /// A dashed black outline for the rubber-band rectangle drawn by EditMode_BoxSelect.
        /// </summary>
        private Pen box_select_pen_;
        /// <summary>
        /// An orange outline, 3 canvas units wide, drawn one unit outside each selected node's
        /// bounds; the paint transform scales it by 1/zoom.
        /// </summary>
        private Pen selection_pen_;
        /// <summary>
        /// A dotted gray pen for the previews drawn while dragging, resizing or creating a wire.
        /// </summary>
        private Pen dragging_pen_;
        /// <summary>
        /// The canvas being shown. While it is null, ControlIsValid is false, so painting stops
        /// after the background and mouse input is ignored.
        /// </summary>
        private Canvas canvas_;
        /// <summary>
        /// The bin settings are read only by IsAtBin; binPoint and binRadius are in client pixels,
        /// not canvas units.
        /// </summary>
        private bool binActive;
        private Point binPoint;
        private float binRadius;
        /// <summary>
        /// Selected returns this list itself rather than a copy, so callers that change the
        /// selection while iterating must copy it first.
        /// </summary>
        private List<Node> selected_nodes_;
        private List<Comment> selected_comments_;
        /// <summary>
        /// The current input state. Only SetEditMode replaces it during normal operation, and
        /// Dispose sets it to null.
        /// </summary>
        private EditMode edit_mode_;
        /// <summary>
        /// True while the control is subscribed to Resources.ResourcesDisposed and the shared
        /// resources are usable. OnResourcesDisposed and Dispose clear it, which makes
        /// ControlIsValid false.
        /// </summary>
        private bool resources_;
        private IContainer components = null;

        /// <summary>
        /// Called by the normal mode on a right press that finds no node, comment border or contact
        /// marker under the pointer.
        /// </summary>
        public virtual void OnCanvasRightClicked(CanvasPoint mouse)
        {
            if (null != CanvasRightClicked)
            {
                CanvasRightClicked(mouse);
            }
        }

        public virtual void OnNodeRightClicked(CanvasPoint mouse, Node node)
        {
            if (null != NodeRightClicked)
            {
                NodeRightClicked(mouse, node);
            }
        }

        public virtual void OnCommentRightClicked(CanvasPoint mouse, Comment comment)
        {
            if (null != CommentRightClicked)
            {
                CommentRightClicked(mouse, comment);
            }
        }

        public virtual void OnContactMarkerRightClicked(CanvasPoint mouse, ContactMarker marker)
        {
            if (null != ContactMarkerRightClicked)
            {
                ContactMarkerRightClicked(mouse, marker);
            }
        }

        public virtual void OnNodeDoubleClicked(CanvasPoint mouse, Node node)
        {
            if (null != NodeDoubleClicked)
            {
                NodeDoubleClicked(mouse, node);
            }
        }

        public virtual void OnCommentDoubleClicked(CanvasPoint mouse, Comment coment)
        {
            if (null != CommentDoubleClicked)
            {
                CommentDoubleClicked(mouse, coment);
            }
        }

        /// <summary>
        /// The repaint is requested before listeners run so that the orange selection outlines
        /// match the new list.
        /// </summary>
        public virtual void OnSelectionChanged()
        {
            Invalidate();

            if (null != SelectionChanged)
            {
                SelectionChanged();
            }
        }

        public virtual void OnSelectedCommentsChanged()
        {
            Invalidate();

            if (null != SelectedCommentsChanged)
            {
                SelectedCommentsChanged();
            }
        }

        /// <summary>
        /// Called by the Canvas setter after RegisterData has already switched subscriptions and
        /// cleared both selections.
        /// </summary>
        public virtual void OnCanvasChanged(Canvas oldCanvas)
        {
            Invalidate();

            if (null != CanvasChanged)
            {
                CanvasChanged(oldCanvas);
            }
        }

        /// <summary>
        /// Called by EditMode_WireCreate when it determines that
        /// the user let go of the mouse over a valid location for connecting wires.
        /// </summary>
        /// <param name="start">Start node.</param>
        /// <param name="end">End node.</param>
        /// <returns>Whether or not the wire connection was succesfull, and so the EditMode
        /// should end and return to normal operation.</returns>
        public virtual bool OnWireConnectionAttempted(NodeMarker start, NodeMarker end)
        {
            // The default accepts every attempt and adds a new Wire between the two markers.
            // EditMode_WireCreate returns to normal mode whatever this returns.
            Canvas.AddWire(new Wire(), start, end);
            return true;
        }

        /// <summary>
        /// Called by EditMode_WireDrag when the user attempts to reconnect
        /// one end of a wire. An implementing class should override this if they wish
        /// to control whether startpoint or end point can be changed.
        /// </summary>
        /// <param name="wire">The wire to be changed.</param>
        /// <param name="old_source">The marker the wire's source previously connected to.</param>
        /// <param name="old_target">The marker the wire's target previously connected to.</param>
        /// <param name="new_source">The marker the wire's source now proposes to connect to.</param>
        /// <param name="new_target">The marker the wire's target now proposes to connect to.</param>
        /// <returns>Whether or not the wire change connection was succesfull, and so 
        /// the EditMode should end and return to normal operation.</returns>
        public virtual bool OnWireChangeAttempted(Wire wire, NodeMarker old_source, NodeMarker old_target, NodeMarker new_source, NodeMarker new_target)
        {
            // Only the end whose marker differs is reassigned. EditMode_WireDrag passes the
            // untouched end as both its old and its new marker, so at most one of these two calls
            // runs for a drag.
            if (old_source != new_source)
            {
                Canvas.SetWireSource(wire, new_source);
            }

            if (old_target != new_target)
            {
                Canvas.SetWireTarget(wire, new_target);
            }

            return true;
        }

        /// <summary>
        /// Starts without a canvas, so the control paints only its background until Canvas is
        /// assigned.
        /// </summary>
        public Control() : this((Canvas)null)
        {
        }

        /// <summary>
        /// The pens and both selection lists are created before RegisterData runs, because
        /// RegisterData calls ClearSelection and ClearSelectedComments, which read the lists.
        /// </summary>
        public Control(Canvas canvas)
        {
            box_select_pen_ = new Pen(Color.Black);
            box_select_pen_.DashStyle = DashStyle.Dash;
            selection_pen_ = new Pen(Color.Orange, 3f);
            dragging_pen_ = new Pen(Color.Gray);
            dragging_pen_.DashStyle = DashStyle.Dot;
            wire_connect_highlight_brush_ = new SolidBrush(Color.FromArgb(128, Color.LimeGreen));
            selected_nodes_ = new List<Node>();
            selected_comments_ = new List<Comment>();
            edit_mode_ = new EditMode_Normal();

            InitializeComponent();

            // resources_ is set only after subscribing, so Dispose knows that a handler exists to
            // remove.
            Resources.ResourcesDisposed += new Resources.ResourcesDisposedEventHandler(OnResourcesDisposed);
            resources_ = true;

            // With a null canvas this returns at RegisterData's equality check, because canvas_ is
            // still null.
            RegisterData(canvas);
        }

        /// <summary>
        /// Pens, the brush and components are disposed only when disposing is true, but the fields
        /// are nulled on both paths. Because canvas_ becomes null and resources_ false,
        /// ControlIsValid turns false and the mouse handlers and OnPaint stop before they touch the
        /// nulled fields.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (box_select_pen_ != null)
                {
                    box_select_pen_.Dispose();
                }
                if (selection_pen_ != null)
                {
                    selection_pen_.Dispose();
                }
                if (dragging_pen_ != null)
                {
                    dragging_pen_.Dispose();
                }
                if (wire_connect_highlight_brush_ != null)
                {
                    wire_connect_highlight_brush_.Dispose();
                }
                if (resources_)
                {
                    // Any exception from removing the handler is swallowed so that base.Dispose
                    // below still runs.
                    try
                    {
                        Resources.ResourcesDisposed -= new Resources.ResourcesDisposedEventHandler(OnResourcesDisposed);
                    }
                    catch
                    {
                    }
                }
            }

            box_select_pen_ = null;
            selection_pen_ = null;
            dragging_pen_ = null;
            wire_connect_highlight_brush_ = null;
            canvas_ = null;
            selected_nodes_ = null;
            selected_comments_ = null;
            edit_mode_ = null;
            resources_ = false;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Assigning the canvas already shown does nothing. Otherwise RegisterData swaps the event
        /// subscriptions and clears both selections before CanvasChanged reports the old canvas.
        /// </summary>
        public Canvas Canvas
        {
            [DebuggerStepThrough]
            get
            {
                return canvas_;
            }
            set
            {
                if (canvas_ != value)
                {
                    Canvas old_canvas = canvas_;
                    RegisterData(value);
                    OnCanvasChanged(old_canvas);
                }
            }
        }

        /// <summary>
        /// Gives the canvas point shown at client pixel (0,0); it needs a canvas. Half the client
        /// size is scaled by zoom and subtracted from the centre. For example, centre (100,50) with
        /// zoom 2 in a 400x300 control gives (100-400, 50-300) = (-300,-250).
        /// </summary>
        public CanvasPoint TopLeft
        {
            get
            {
                CanvasPoint centre = canvas_.Centre;
                int zoom = canvas_.Zoom;
                return new CanvasPoint(centre.X - zoom * Width / 2, centre.Y - zoom * Height / 2);
            }
        }

        /// <summary>
        /// Returns the live selection list, so iterate over a copy if the loop may change the
        /// selection.
        /// </summary>
        public IEnumerable<Node> Selected
        {
            get
            {
                return selected_nodes_;
            }
        }

        public bool HasSelection
        {
            get
            {
                return selected_nodes_.Count != 0;
            }
        }

        public IEnumerable<Comment> SelectedComments
        {
            get
            {
                return selected_comments_;
            }
        }

        public bool HasSelectedComments
        {
            get
            {
                return selected_comments_.Count != 0;
            }
        }

        /// <summary>
        /// When this is false, IsAtBin answers false whatever BinPoint and BinRadius hold.
        /// </summary>
        public bool BinActive
        {
            get
            {
                return binActive;
            }
            set
            {
                binActive = value;
            }
        }

        public bool IsNodeSelected(Node node)
        {
            return selected_nodes_.Contains(node);
        }

        /// <summary>
        /// Clearing an empty selection raises no event.
        /// </summary>
        public void ClearSelection()
        {
            if (selected_nodes_.Count != 0)
            {
                selected_nodes_.Clear();
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Deletes every selected node and comment from the canvas. The canvas's removal events
        /// then reach OnNodeRemoved and OnCommentRemoved, which update the selections.
        /// </summary>
        public void RemoveSelected()
        {
            if (selected_nodes_.Count != 0)
            {
                canvas_.RemoveNodes(selected_nodes_);
            }
            if (selected_comments_.Count != 0)
            {
                // Comments are passed as a copy because each removal raises CommentRemoved, and
                // OnCommentRemoved removes that comment from selected_comments_.
                canvas_.RemoveComments(new List<Comment>(selected_comments_));
            }
        }

        /// <summary>
        /// Replaces the selection with exactly the given nodes and always raises SelectionChanged,
        /// even when the contents are unchanged. Duplicates in the input are kept.
        /// </summary>
        public void SetSelection(IEnumerable<Node> nodes)
        {
            selected_nodes_.Clear();
            foreach (Node node in nodes)
            {
                selected_nodes_.Add(node);
            }
            OnSelectionChanged();
        }

        /// <summary>
        /// Does nothing when this node is already the only selected node, which avoids raising
        /// SelectionChanged again on repeated clicks.
        /// </summary>
        public void SetSelection(Node node)
        {
            if (selected_nodes_.Count != 1 || selected_nodes_[0] != node)
            {
                var nodes = new List<Node>();
                nodes.Add(node);
                SetSelection(nodes);
            }
        }

        public bool IsCommentSelected(Comment comment)
        {
            return selected_comments_.Contains(comment);
        }

        /// <summary>
        /// Each comment's own Selected flag is cleared as well, because the normal mode reads
        /// comment.Selected to decide whether to show a resize cursor.
        /// </summary>
        public void ClearSelectedComments()
        {
            if (selected_comments_.Count != 0)
            {
                foreach (Comment comment in selected_comments_)
                {
                    comment.Selected = false;
                }
                selected_comments_.Clear();
                OnSelectedCommentsChanged();
            }
        }

        /// <summary>
        /// Clears the Selected flag on the previous comments, then flags and adds each new one, and
        /// always raises SelectedCommentsChanged. Callers in this file pass a fresh list, never
        /// selected_comments_ itself.
        /// </summary>
        public void SetSelectedComments(IEnumerable<Comment> comments)
        {
            if (selected_comments_.Count > 0)
            {
                foreach (Comment comment in selected_comments_)
                {
                    comment.Selected = false;
                }
                selected_comments_.Clear();
            }
            foreach (Comment comment in comments)
            {
                selected_comments_.Add(comment);
                comment.Selected = true;
            }
            OnSelectedCommentsChanged();
        }

        /// <summary>
        /// Skips the update when this comment is already the only selected comment.
        /// </summary>
        public void SetSelectedComment(Comment comment)
        {
            if (selected_comments_.Count != 1 || selected_comments_[0] != comment)
            {
                var comments = new List<Comment>();
                comments.Add(comment);
                SetSelectedComments(comments);
            }
        }

        public Point BinPoint
        {
            get
            {
                return binPoint;
            }
            set
            {
                binPoint = value;
            }
        }

        public float BinRadius
        {
            get
            {
                return binRadius;
            }
            set
            {
                binRadius = value;
            }
        }

        /// <summary>
        /// Converts the point to client pixels and compares the squared distance with the squared
        /// radius, which avoids a square root. A point exactly on the circle counts as outside:
        /// with the bin at (10,10), radius 5 and the point at (13,14), 9 + 16 = 25 is not less than
        /// 25, so the result is false.
        /// </summary>
        public bool IsAtBin(CanvasPoint point)
        {
            if (!binActive)
            {
                return false;
            }

            Point client_point = point.ToClient(this);
            float dx = client_point.X - binPoint.X;
            float dy = client_point.Y - binPoint.Y;
            dx *= dx;
            dy *= dy;
            float distance_squared = dx + dy;
            return distance_squared < binRadius * binRadius;
        }

        /// <summary>
        /// The background is filled before the validity check, so a control without a canvas still
        /// paints beige. The rest is layered: comments below wires below nodes, the selection
        /// outlines under the nodes, and the edit mode's overlay on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // A copy of the incoming transform is kept so that it can be restored after the canvas
            // transform is applied below.
            Matrix transform = graphics.Transform.Clone();
            graphics.FillRectangle(Brushes.Beige, new Rectangle(0, 0, Width, Height));

            if (!ControlIsValid)
            {
                return;
            }

            CanvasPoint centre = canvas_.Centre;
            float zoom = canvas_.Zoom;
            // Maps the canvas centre to the middle of the client area and then divides by zoom,
            // because the scale is appended after the translation. For example, with zoom 2, a
            // width of 400 and centre.X of 100, the offset is 400 - 100 = 300, and canvas X 100
            // maps to (100 + 300) / 2 = 200, the middle. This is the inverse of TopLeft.
            graphics.TranslateTransform(zoom * Width / 2f - centre.X, zoom * Height / 2f - centre.Y);
            graphics.ScaleTransform(1f / zoom, 1f / zoom, MatrixOrder.Append);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Node sizes are measured with this Graphics on every paint, before the selection
            // outlines below read node.Bounds.
            foreach (Node node in canvas_.Nodes)
            {
                node.CalculateDimensions(graphics);
            }

            foreach (Node node in selected_nodes_)
            {
                // The outline is inflated by one unit so that the orange pen sits just outside the
                // node's own border.
                CanvasRectangle rect = CanvasRectangle.Inflate(node.Bounds, 1, 1);
                rect.DrawRectangle(graphics, selection_pen_);
            }

            foreach (Comment comment in canvas_.Comments)
            {
                comment.CalculateDimensions(graphics);
            }

            foreach (Comment comment in canvas_.Comments)
            {
                comment.Paint(graphics);
            }

            foreach (Wire wire in canvas_.Wires)
            {
                wire.Paint(graphics);
            }

            foreach (Node node in canvas_.Nodes)
            {
                node.Paint(graphics);
            }

            // The mode draws after everything else and still under the canvas transform, so its
            // previews use canvas coordinates.
            edit_mode_.Draw(this, graphics);
            graphics.Transform = transform;
        }

        /// <summary>
        /// Dispatches the press to the current mode according to the button; other buttons, such as
        /// the extra side buttons, are ignored. The mode's return value decides the next mode.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (ControlIsValid)
            {
                CanvasPoint mouse = new CanvasPoint(this, e.Location);
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        SetEditMode(edit_mode_.OnLeftMouseButtonDown(this, mouse));
                        break;
                    case MouseButtons.Right:
                        SetEditMode(edit_mode_.OnRightMouseButtonDown(this, mouse));
                        break;
                    case MouseButtons.Middle:
                        SetEditMode(edit_mode_.OnMiddleMouseButtonDown(this, mouse));
                        break;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (ControlIsValid)
            {
                CanvasPoint mouse = new CanvasPoint(this, e.Location);
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        SetEditMode(edit_mode_.OnLeftMouseButtonUp(this, mouse));
                        break;
                    case MouseButtons.Right:
                        SetEditMode(edit_mode_.OnRightMouseButtonUp(this, mouse));
                        break;
                    case MouseButtons.Middle:
                        SetEditMode(edit_mode_.OnMiddleMouseButtonUp(this, mouse));
                        break;
                }
            }
        }

        /// <summary>
        /// WinForms raises MouseDoubleClick after the second press, so the mode that receives it is
        /// whatever that press produced, for example the move mode after pressing on a node.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (ControlIsValid)
            {
                CanvasPoint mouse = new CanvasPoint(this, e.Location);
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        SetEditMode(edit_mode_.OnLeftMouseButtonDoubleClick(this, mouse));
                        break;
                    case MouseButtons.Right:
                        SetEditMode(edit_mode_.OnRightMouseButtonDoubleClick(this, mouse));
                        break;
                    case MouseButtons.Middle:
                        SetEditMode(edit_mode_.OnMiddleMouseButtonDoubleClick(this, mouse));
                        break;
                }
            }
        }

        /// <summary>
        /// Every mode gets every move, whether or not a button is held. The normal mode uses it to
        /// choose the cursor, and the other modes use it to update their previews.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (ControlIsValid)
            {
                CanvasPoint mouse = new CanvasPoint(this, e.Location);
                SetEditMode(edit_mode_.OnMouseMove(this, mouse));
            }
        }

        /// <summary>
        /// If capture changes while any mode other than normal is active, that mode is discarded
        /// without its release logic running, so a half-finished drag, resize or wire leaves the
        /// canvas unchanged.
        /// </summary>
        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);

            if (!ControlIsValid)
            {
                return;
            }

            if (edit_mode_.GetType() != typeof(EditMode_Normal))
            {
                SetEditMode(new EditMode_Normal());
            }
            base.OnMouseCaptureChanged(e);
        }

        /// <summary>
        /// Acts only when the control can take focus and the pointer is inside the client area.
        /// Zoom moves through 1, 2, 4 and 8, and a larger value draws the canvas smaller because
        /// OnPaint scales by 1/zoom.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (Focus())
            {
                if (!ControlIsValid || !new Rectangle(new Point(0, 0), Size).Contains(e.Location))
                {
                    return;
                }

                // Scrolling toward the user (negative delta) doubles Zoom, capped at 8, and
                // scrolling away halves it, floored at 1. For example, 4 becomes 8 and stays at 8,
                // while 1 halved gives 0, which Math.Max raises back to 1.
                if (e.Delta < 0)
                {
                    canvas_.Zoom = Math.Min(canvas_.Zoom * 2, 8);
                }
                else if (e.Delta > 0)
                {
                    canvas_.Zoom = Math.Max(canvas_.Zoom / 2, 1);
                }
                Invalidate();
            }

            base.OnMouseWheel(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        /// <summary>
        /// Both a canvas and live shared resources are required before painting or handling input
        /// beyond the background.
        /// </summary>
        private bool ControlIsValid
        {
            get
            {
                return canvas_ != null && resources_;
            }
        }

        /// <summary>
        /// Subscribes to the new canvas before changing any state. If that throws, the new canvas's
        /// handlers are removed again and the exception is rethrown, which leaves canvas_ and both
        /// selections as they were.
        /// </summary>
        private void RegisterData(Canvas canvas)
        {
            if (canvas == canvas_)
            {
                return;
            }

            Canvas old_canvas = canvas_;
            if (canvas != null)
            {
                try
                {
                    RegisterEvents(canvas);
                }
                catch
                {
                    try
                    {
                        UnregisterEvents(canvas);
                    }
                    catch
                    {
                    }
                    throw;
                }
            }

            // The selections are cleared while canvas_ still refers to the old canvas, so items
            // from it never stay selected and the change listeners still see the old canvas.
            ClearSelection();
            ClearSelectedComments();
            canvas_ = canvas;

            // The old canvas is released last, after the swap, so that its events cannot reach
            // this control anymore.
            if (old_canvas != null)
            {
                UnregisterEvents(old_canvas);
            }
        }

        /// <summary>
        /// If any subscription fails, all eight handlers are removed. Removing a handler that was
        /// never added has no effect on these delegate-based events.
        /// </summary>
        private void RegisterEvents(Canvas canvas)
        {
            try
            {
                canvas.NodeAdded += new Canvas.NodeAddedEventHandler(OnNodeAdded);
                canvas.NodeRemoved += new Canvas.NodeRemovedEventHandler(OnNodeRemoved);
                canvas.WireAdded += new Canvas.WireAddedEventHandler(OnWireAdded);
                canvas.WireRemoved += new Canvas.WireRemovedEventHandler(OnWireRemoved);
                canvas.CommentAdded += new Canvas.CommentAddedEventHandler(OnCommentAdded);
                canvas.CommentRemoved += new Canvas.CommentRemovedEventHandler(OnCommentRemoved);
                canvas.CentreChanged += new Canvas.CentreChangedEventHandler(OnCentreChanged);
                canvas.ZoomChanged += new Canvas.ZoomChangedEventHandler(OnZoomChanged);
            }
            catch
            {
                UnregisterEvents(canvas);
            }
        }

        /// <summary>
        /// Removes the same eight handlers that RegisterEvents adds. The order does not matter.
        /// </summary>
        private void UnregisterEvents(Canvas canvas)
        {
            canvas.ZoomChanged -= new Canvas.ZoomChangedEventHandler(OnZoomChanged);
            canvas.CentreChanged -= new Canvas.CentreChangedEventHandler(OnCentreChanged);
            canvas.WireRemoved -= new Canvas.WireRemovedEventHandler(OnWireRemoved);
            canvas.WireAdded -= new Canvas.WireAddedEventHandler(OnWireAdded);
            canvas.NodeRemoved -= new Canvas.NodeRemovedEventHandler(OnNodeRemoved);
            canvas.NodeAdded -= new Canvas.NodeAddedEventHandler(OnNodeAdded);
            canvas.CommentAdded -= new Canvas.CommentAddedEventHandler(OnCommentAdded);
            canvas.CommentRemoved -= new Canvas.CommentRemovedEventHandler(OnCommentRemoved);
        }

        private void OnNodeAdded(Node node)
        {
            Invalidate();
        }

        /// <summary>
        /// Repaints, and raises SelectionChanged only when the removed node was actually selected.
        /// </summary>
        private void OnNodeRemoved(Node node)
        {
            Invalidate();
            if (selected_nodes_.Remove(node))
            {
                OnSelectionChanged();
            }
        }

        private void OnWireAdded(Wire wire)
        {
            Invalidate();
        }

        private void OnWireRemoved(Wire wire)
        {
            Invalidate();
        }

        private void OnCommentAdded(Comment comment)
        {
            Invalidate();
        }

        /// <summary>
        /// RemoveAll drops every copy of the comment. Its Selected flag is cleared so that a
        /// deleted comment is not left marked as selected.
        /// </summary>
        private void OnCommentRemoved(Comment comment)
        {
            Invalidate();
            if (selected_comments_.RemoveAll(c => c == comment) > 0)
            {
                comment.Selected = false;
                OnSelectedCommentsChanged();
            }
        }

        private void OnCentreChanged(CanvasPoint centre)
        {
            Invalidate();
        }

        private void OnZoomChanged(int zoom)
        {
            Invalidate();
        }

        /// <summary>
        /// Once the shared resources are gone, ControlIsValid is false and painting and input stop.
        /// A mode in progress is replaced by the normal mode, and SetEditMode releases the mouse
        /// capture.
        /// </summary>
        private void OnResourcesDisposed()
        {
            resources_ = false;
            if (edit_mode_.GetType() != typeof(EditMode_Normal))
            {
                SetEditMode(new EditMode_Normal());
            }
        }

        /// <summary>
        /// Compares references, so a mode that returns itself causes no work. A new normal
        /// instance, such as one returned at the end of a drag, still goes through and releases the
        /// capture. Every other mode holds the capture so that a release outside the control still
        /// reaches it. For example, a press on empty canvas installs EditMode_BoxSelect with
        /// capture on, and the release installs a new EditMode_Normal with capture off.
        /// </summary>
        private void SetEditMode(EditMode mode)
        {
            if (mode != edit_mode_)
            {
                Capture = mode.GetType() != typeof(EditMode_Normal);
                edit_mode_ = mode;
                Invalidate();
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "Control";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The base state. Each handler returns this, which means stay in the current mode, and
        /// Draw draws nothing. Subclasses override only the events they care about, and the control
        /// installs whatever instance a handler returns.
        /// </summary>
        private abstract class EditMode
        {
            public virtual EditMode OnLeftMouseButtonDown(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual EditMode OnMiddleMouseButtonDown(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual EditMode OnRightMouseButtonDown(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual EditMode OnLeftMouseButtonUp(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual EditMode OnMiddleMouseButtonUp(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual EditMode OnRightMouseButtonUp(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual EditMode OnLeftMouseButtonDoubleClick(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual EditMode OnMiddleMouseButtonDoubleClick(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual EditMode OnRightMouseButtonDoubleClick(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public virtual void Draw(Control control, Graphics graphics)
            {
            }
        }

        #region EditModeClasses

        /// <summary>
        /// Class for zooming the camera.
        /// </summary>
        private class EditMode_CameraZoom : EditMode
        {
            /// <summary>
            /// previous_client_y_ is the last client Y seen, and mouse_y_cache_ adds up the
            /// vertical travel since the last zoom step.
            /// </summary>
            private int previous_client_y_;
            private int mouse_y_cache_;

            /// <summary>
            /// The vertical travel, in client pixels, needed for one zoom step.
            /// </summary>
            private const int zoom_threshold_ = 8;

            public EditMode_CameraZoom(Control control, CanvasPoint mouse)
            {
                previous_client_y_ = mouse.ToClient(control).Y;
            }

            /// <summary>
            /// Moving down adds to the cache and moving up subtracts. Reaching the threshold
            /// changes Zoom by one step and resets the cache to zero, so any leftover travel is
            /// dropped. For example, at zoom 2, downward moves of 3, 3 and 3 give 3, 6 and 9; at 9
            /// the zoom becomes 4 and the cache returns to 0.
            /// </summary>
            public override EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                System.Drawing.Point point;
                int clientY;

                point = mouse.ToClient(control);
                clientY = point.Y;

                mouse_y_cache_ += clientY - previous_client_y_;
                previous_client_y_ = clientY;

                if (mouse_y_cache_ >= zoom_threshold_)
                {
                    control.Canvas.Zoom = Math.Min(control.Canvas.Zoom * 2, 8);
                    mouse_y_cache_ = 0;
                }
                else if (mouse_y_cache_ <= -zoom_threshold_)
                {
                    control.Canvas.Zoom = Math.Max(control.Canvas.Zoom / 2, 1);
                    mouse_y_cache_ = 0;
                }
                return this;
            }

            /// <summary>
            /// Only releasing the left button ends the zoom. The normal mode starts this mode on
            /// Alt+Ctrl with a left press.
            /// </summary>
            public override EditMode OnLeftMouseButtonUp(Control control, CanvasPoint mouse)
            {
                return new EditMode_Normal();
            }
        }

        /// <summary>
        /// Class for resizing a comment from one its resize points.
        /// </summary>
        private partial class EditMode_CommentResize : EditMode
        {
            //  used to save the offset from the mouse to the closest comment resize point
            private readonly CanvasPoint start_;
            /// <summary>
            /// The current drag offset from start_, recomputed on each move and again at release.
            /// </summary>
            private CanvasDirection offset_;    

            // holds the current comment used for dragging
            private Comment comment_;

            // the current Comment.ResizePoint that has been selected
            private Comment.ResizePoint resizePoint_;

            /// <summary>
            /// Applies the final offset to the dragged corner and clamps to MinWidth and MinHeight,
            /// keeping the opposite edges fixed. SetBounds is then given the centre. For example,
            /// with bounds left 0, width 100 and MinWidth 40, dragging a left handle by +80 gives
            /// 100 - 80 = 20, which is below 40. So left becomes 100 - 40 = 60, width becomes 40,
            /// and the centre X becomes 60 + 20 = 80.
            /// </summary>
            public override EditMode OnLeftMouseButtonUp(Control control, CanvasPoint mouse)
            {
                offset_ = mouse - start_;
                CanvasRectangle rect = comment_.Bounds;

                // initialize left, top, width and height
                int left = rect.Left;
                int top = rect.Top;
                int width = rect.Width;
                int height = rect.Height;

                Comment.ResizePoint.Edge edge = resizePoint_.PointEdge;

                // calculate left and width
                if (edge == Comment.ResizePoint.Edge.LeftTop || edge == Comment.ResizePoint.Edge.LeftBottom)
                {
                    // Left handles move the left edge. If the resulting width would fall below
                    // MinWidth, the edge stops MinWidth short of the fixed right edge.
                    left = (rect.Right - (rect.Left + offset_.X)) >= comment_.MinWidth ? rect.Left + offset_.X : rect.Right - comment_.MinWidth;
                    width = rect.Right - left;
                }
                else if (edge == Comment.ResizePoint.Edge.RightBottom || edge == Comment.ResizePoint.Edge.RightTop)
                {
                    // Right handles keep the left edge and grow the width by the offset, with
                    // MinWidth as the floor.
                    width += offset_.X;
                    width = width >= comment_.MinWidth ? width : comment_.MinWidth;
                }

                // calculate top and height
                if (edge == Comment.ResizePoint.Edge.LeftTop || edge == Comment.ResizePoint.Edge.RightTop)
                {
                    // Top handles move the top edge with the same clamp against the fixed bottom
                    // edge, using MinHeight.
                    top = (rect.Bottom - (rect.Top + offset_.Y)) >= comment_.MinHeight ? rect.Top + offset_.Y : rect.Bottom - comment_.MinHeight;
                    height = rect.Bottom - top;
                }
                else if (edge == Comment.ResizePoint.Edge.LeftBottom || edge == Comment.ResizePoint.Edge.RightBottom)
                {
                    height += offset_.Y;
                    height = height >= comment_.MinHeight ? height : comment_.MinHeight;
                }

                // Converts the top-left corner to the centre point that SetBounds receives.
                // Integer division rounds down, so an odd width such as 41 adds 20.
                left += width / 2;
                top += height / 2;
                comment_.SetBounds(new CanvasPoint(left, top), width, height);

                return new EditMode_Normal();
            }

            /// <summary>
            /// Only records the offset and repaints. The comment itself is not changed until
            /// release.
            /// </summary>
            public override EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                offset_ = (mouse - start_);
                control.Invalidate();
                return this;
            }

            /// <summary>
            /// Repeats the release computation on bounds inflated by one unit, so the dotted
            /// preview sits just outside the comment. Any change to the clamping belongs in both
            /// places. Nothing is drawn until the pointer has moved.
            /// </summary>
            public override void Draw(Control control, Graphics graphics)
            {
                if (offset_.X == 0 && offset_.Y == 0)
                {
                    return;
                }

                // initialize left, up corners, width and height
                CanvasRectangle rect = CanvasRectangle.Inflate(comment_.Bounds, 1, 1);
                int left = rect.Left;
                int top = rect.Top;
                int width = rect.Width;
                int height = rect.Height;

                Comment.ResizePoint.Edge edge = resizePoint_.PointEdge;

                // setup resize rectangle
                if (edge == Comment.ResizePoint.Edge.LeftTop || edge == Comment.ResizePoint.Edge.LeftBottom)
                {
                    left = (rect.Right - (rect.Left + offset_.X)) >= comment_.MinWidth ? rect.Left + offset_.X : rect.Right - comment_.MinWidth;
                    width = rect.Right - left;
                }
                else if (edge == Comment.ResizePoint.Edge.RightBottom || edge == Comment.ResizePoint.Edge.RightTop)
                {
                    width += offset_.X;
                    width = width >= comment_.MinWidth ? width : comment_.MinWidth;
                }

                if (edge == Comment.ResizePoint.Edge.LeftTop || edge == Comment.ResizePoint.Edge.RightTop)
                {
                    top = (rect.Bottom - (rect.Top + offset_.Y)) >= comment_.MinHeight ? rect.Top + offset_.Y : rect.Bottom - comment_.MinHeight;
                    height = rect.Bottom - top;
                }
                else if (edge == Comment.ResizePoint.Edge.LeftBottom || edge == Comment.ResizePoint.Edge.RightBottom)
                {
                    height += offset_.Y;
                    height = height >= comment_.MinHeight ? height : comment_.MinHeight;
                }

                graphics.DrawRectangle(control.dragging_pen_, left, top, width, height);
            }
        }

        /// <summary>
        /// Class for creating wires (a special case type of dragging).
        /// </summary>
        private partial class EditMode_WireCreate : EditMode
        {
            /// <summary>
            /// start_marker_ is the creation marker the drag began on, end_point_ is the current
            /// pointer, and node_highlight_region_ is the target end point's rectangle, or a 0x0
            /// rectangle when there is no valid target.
            /// </summary>
            private CreationMarker start_marker_;
            private CanvasPoint end_point_;
            private CanvasRectangle node_highlight_region_;

            /// <summary>
            /// Shows the No cursor unless the node under the pointer passes CanConnect, in which
            /// case the end point closest to the pointer is highlighted and the cursor becomes a
            /// cross.
            /// </summary>
            public override EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                System.Windows.Forms.Cursor cursor;

                end_point_ = mouse;
                cursor = System.Windows.Forms.Cursors.No;

                Node node = control.Canvas.GetNodeUnderPoint(mouse);
                if (CanConnect(node))
                {
                    node_highlight_region_ =
                        node.GetClosestWireEndPoint(mouse).Rectangle;
                    cursor = System.Windows.Forms.Cursors.Cross;
                }
                else
                {
                    node_highlight_region_ = new CanvasRectangle(0, 0, 0, 0);
                }

                control.Cursor = cursor;
                control.Invalidate();
                return this;
            }

            /// <summary>
            /// A connection is attempted only when the release lands on a node that passes
            /// CanConnect, with that node's closest end point as the target. The mode ends either
            /// way.
            /// </summary>
            public override EditMode OnLeftMouseButtonUp(Control control, CanvasPoint mouse)
            {
                Node node;
                node = control.Canvas.GetNodeUnderPoint(mouse);

                if (CanConnect(node))
                {
                    control.OnWireConnectionAttempted(start_marker_, node.GetClosestWireEndPoint(mouse));
                }

                return new EditMode_Normal();
            }

            /// <summary>
            /// Draws a dotted line from the start marker's contact point to the pointer, then fills
            /// the highlight, which draws nothing visible when the rectangle is 0x0.
            /// </summary>
            public override void Draw(Control control, Graphics graphics)
            {
                graphics.DrawLine(control.dragging_pen_,
                                  start_marker_.ContactPoint.X,
                                  start_marker_.ContactPoint.Y,
                                  end_point_.X,
                                  end_point_.Y);
                node_highlight_region_.FillRectangle(graphics, control.wire_connect_highlight_brush_);
            }

            /// <summary>
            /// Passes null as the wire because no wire exists yet. The to != from test also rules
            /// out connecting a node to itself.
            /// </summary>
            private bool CanConnect(Node to)
            {
                // Can connect if:
                //  A) mouse is over a node,
                //  B) that node can be the target of a wire from this one, and
                //  C) no wire between these nodes already exists.
                Node from;
                from = start_marker_.Node;
                return to != null && to != from &&
                       to.CanBeTargetOf(from, null) &&
                       !IEnumerableHelper.Contains<Node>(from.OutgoingConnections, to);
            }
        }

        /// <summary>
        /// Class for moving nodes and comment boxes.
        /// </summary>
        private partial class EditMode_ControlMove : EditMode
        {
            /// <summary>
            /// offset_ is recomputed from start_ on every move, so outlines follow the pointer
            /// without adding up rounding errors.
            /// </summary>
            private readonly CanvasPoint start_;
            private CanvasDirection offset_; // current drag offset from start_

            /// <summary>
            /// A release over the bin deletes the whole selection instead of moving it. Otherwise
            /// every selected node and comment moves by the same final offset, so their relative
            /// layout is kept.
            /// </summary>
            public override EditMode OnLeftMouseButtonUp(Control control, CanvasPoint mouse)
            {
                if (control.IsAtBin(mouse))
                {
                    control.RemoveSelected();
                    return new EditMode_Normal();
                }

                offset_ = mouse - start_;
                foreach (var selection in control.Selected)
                {
                    selection.Centre += offset_;
                }

                foreach (Comment comment in control.SelectedComments)
                {
                    comment.Centre = comment.Centre + offset_;
                }
                return new EditMode_Normal();
            }

            /// <summary>
            /// Because WinForms raises the double click after the second press, which has already
            /// put the control in this mode, double clicks on nodes and comment borders arrive
            /// here. Nodes are checked first, then comment borders. The mode continues until the
            /// button is released.
            /// </summary>
            public override EditMode OnLeftMouseButtonDoubleClick(Control control, CanvasPoint mouse)
            {
                Node clickedOnNode;

                clickedOnNode = control.Canvas.GetNodeUnderPoint(mouse);

                if (clickedOnNode != null)
                {
                    control.OnNodeDoubleClicked(mouse, clickedOnNode);
                }
                else
                {
                    Comment clickedOnComment = control.Canvas.GetCommentBorderUnderPoint(mouse);
                    if (clickedOnComment != null)
                    {
                        control.OnCommentDoubleClicked(mouse, clickedOnComment);
                    }
                }

                return this;
            }

            /// <summary>
            /// When the mouse moves we update the drag offset and repaint.
            /// </summary>
            public override EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                offset_ = (mouse - start_);
                control.Invalidate();
                return this;
            }

            /// <summary>
            /// With a zero offset nothing is drawn, so a plain click shows no ghost outlines. Each
            /// outline is the item's bounds inflated by one unit and shifted by the current offset.
            /// </summary>
            public override void Draw(Control control, Graphics graphics)
            {
                CanvasRectangle rect;

                if (offset_.X == 0 && offset_.Y == 0)
                {
                    return;
                }

                //Drag outlines for nodes
                foreach (Node node in control.Selected)
                {
                    rect = CanvasRectangle.Inflate(node.Bounds, 1, 1) + offset_;
                    graphics.DrawRectangle(control.dragging_pen_,
                                       rect.Left,
                                       rect.Top,
                                       rect.Width,
                                       rect.Height);
                }

                //Drag outlines for comment boxes

                foreach (Comment comment in control.SelectedComments)
                {
                    rect = CanvasRectangle.Inflate(comment.Bounds, 1, 1) + offset_;
                    graphics.DrawRectangle(control.dragging_pen_,
                                       rect.Left,
                                       rect.Top,
                                       rect.Width,
                                       rect.Height);
                }
            }
        }

        /// <summary>
        /// Class for dragging wire about.
        /// </summary>
        private partial class EditMode_WireDrag : EditMode
        {
            /// <summary>
            /// mouse_ is the current pointer, contact_ tells which end of wire_ is being dragged,
            /// and node_highlight_region_ is the valid end point's rectangle, or 0x0.
            /// </summary>
            private CanvasPoint mouse_;
            private Wire wire_;
            private WireContactType contact_;
            private CanvasRectangle node_highlight_region_;

            /// <summary>
            /// When the target end is dragged, the candidate node must accept a wire from the
            /// wire's source. When the source end is dragged, the candidate must be able to feed
            /// the existing target. If neither holds, the cursor is No and no highlight is shown.
            /// </summary>
            public override EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursors.Cross;

                Node node = control.Canvas.GetNodeUnderPoint(mouse);
                if (contact_ == WireContactType.Target && CanConnectSourceTo(node))
                {
                    node_highlight_region_ = node.GetClosestWireEndPoint(mouse).Rectangle;
                }
                else if (contact_ == WireContactType.Source && CanConnectTargetTo(node))
                {
                    node_highlight_region_ = node.GetClosestWireEndPoint(mouse).Rectangle;
                }
                else
                {
                    cursor = System.Windows.Forms.Cursors.No;
                    node_highlight_region_ = new CanvasRectangle(0, 0, 0, 0);
                }

                mouse_ = mouse;
                control.Cursor = cursor;
                control.Invalidate();
                return this;
            }

            /// <summary>
            /// Keeps the untouched end's marker in both the old and the new slots, so
            /// OnWireChangeAttempted moves only the dragged end. An invalid drop changes nothing,
            /// and the mode ends either way.
            /// </summary>
            public override EditMode OnLeftMouseButtonUp(Control control, CanvasPoint mouse)
            {
                Node node = control.Canvas.GetNodeUnderPoint(mouse);

                switch (contact_)
                {
                    case WireContactType.Target:
                        if (CanConnectSourceTo(node))
                        {
                            control.OnWireChangeAttempted(wire_, wire_.SourceContactMarker,
                                                          wire_.TargetContactMarker, wire_.SourceContactMarker,
                                                          node.GetClosestWireEndPoint(mouse));
                        }
                        break;

                    case WireContactType.Source:
                        if (CanConnectTargetTo(node))
                        {
                            control.OnWireChangeAttempted(wire_, wire_.SourceContactMarker,
                                                          wire_.TargetContactMarker,
                                                          node.GetClosestWireEndPoint(mouse),
                                                          wire_.TargetContactMarker);
                        }
                        break;
                }

                return new EditMode_Normal();
            }

            /// <summary>
            /// Draws the whole wire as a dotted line with the dragged end replaced by the pointer,
            /// then the highlight.
            /// </summary>
            public override void Draw(Control control, Graphics graphics)
            {
                CanvasPoint start, end;
                start = wire_.SourceContactMarker.ContactPoint;
                end = wire_.TargetContactMarker.ContactPoint;
                switch (contact_)
                {
                    case WireContactType.Source:
                        start = mouse_;
                        break;
                    case WireContactType.Target:
                        end = mouse_;
                        break;
                }

                graphics.DrawLine(control.dragging_pen_, start.X, start.Y, end.X, end.Y);

                node_highlight_region_.FillRectangle(graphics, control.wire_connect_highlight_brush_);
            }

            /// <summary>
            /// The new target must exist, must differ from the wire's source node, and must accept
            /// a wire from that source. The wire being moved is passed to CanBeTargetOf.
            /// </summary>
            private bool CanConnectSourceTo(Node target)
            {
                Node sourceNode;
                sourceNode = (wire_.Source);

                return target != null && sourceNode != target && target.CanBeTargetOf(sourceNode, wire_);
            }

            /// <summary>
            /// A new source is valid only if it is a node with wire creation markers, differs from
            /// the current target, and the target accepts a wire from it.
            /// </summary>
            private bool CanConnectTargetTo(Node source)
            {
                if (source == null || !source.HasWireCreationMarkers())
                {
                    return false;
                }

                Node targetNode;
                targetNode = (wire_.Target);

                return targetNode != source &&
                       targetNode.CanBeTargetOf(source, wire_);
            }
        }

        /// <summary>
        /// Class for moving comment boxes.
        /// </summary>
        private partial class EditMode_CommentMove : EditMode
        {
            private readonly CanvasPoint start_;
            private CanvasDirection offset_; // current drag offset from start_

            /// <summary>
            /// Moves every selected comment by the final offset. Selected nodes are not moved here.
            /// </summary>
            public override EditMode OnLeftMouseButtonUp(Control control, CanvasPoint mouse)
            {
                offset_ = mouse - start_;
                foreach (Comment comment in control.SelectedComments)
                {
                    comment.Centre += offset_;
                }
                return new EditMode_Normal();
            }

            /// <summary>
            /// Unlike the move mode, this tests the whole comment area (GetCommentUnderPoint), not
            /// just its border.
            /// </summary>
            public override EditMode OnLeftMouseButtonDoubleClick(Control control, CanvasPoint mouse)
            {
                Comment comment = control.Canvas.GetCommentUnderPoint(mouse);
                if (comment != null)
                {
                    control.OnCommentDoubleClicked(mouse, comment);
                }
                return this;
            }

            public override EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                offset_ = (mouse - start_);
                control.Invalidate();
                return this;
            }

            /// <summary>
            /// Draws nothing at zero offset; otherwise draws each selected comment's inflated
            /// bounds shifted by the offset.
            /// </summary>
            public override void Draw(Control control, Graphics graphics)
            {
                CanvasRectangle rect;

                if (offset_.X == 0 && offset_.Y == 0)
                {
                    return;
                }

                foreach (Comment comment in control.SelectedComments)
                {
                    rect = CanvasRectangle.Inflate(comment.Bounds, 1, 1) + offset_;
                    graphics.DrawRectangle(control.dragging_pen_,
                                       rect.Left,
                                       rect.Top,
                                       rect.Width,
                                       rect.Height);
                }
            }
        }

        /// <summary>
        /// Class for panning the camera.
        /// </summary>
        private partial class EditMode_CameraMove : EditMode
        {
            /// <summary>
            /// Records which button started the pan. Only releasing that same button ends it, and
            /// the other button's release is ignored.
            /// </summary>
            public enum ControlType
            {
                LeftMouseButton = 0,
                MiddleMouseButton = 1
            }

            /// <summary>
            /// canvas_centre_ and mouse_start_ are the canvas centre and the client pixel position
            /// when the pan began.
            /// </summary>
            private CanvasPoint canvas_centre_;
            private System.Drawing.Point mouse_start_;
            private ControlType control_type_;

            public override EditMode OnLeftMouseButtonUp(Control control, CanvasPoint mouse)
            {
                if (control_type_ == ControlType.LeftMouseButton)
                {
                    return new EditMode_Normal();
                }
                else
                {
                    return this;
                }
            }

            public override EditMode OnMiddleMouseButtonUp(Control control, CanvasPoint mouse)
            {
                if (control_type_ == ControlType.MiddleMouseButton)
                {
                    return new EditMode_Normal();
                }
                else
                {
                    return this;
                }
            }

            /// <summary>
            /// Computes the new centre from the starting values instead of adding up each step, so
            /// repeated moves cannot drift. The pixel delta is scaled by zoom and subtracted, so
            /// the content follows the pointer. For example, a start centre of (500,300) at zoom 2
            /// with the pointer moved 10 pixels right and 5 down gives (480,290).
            /// </summary>
            public override EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                System.Drawing.Point client_point;
                client_point = mouse.ToClient(control);

                var cameraDelta = new System.Drawing.Point(client_point.X - mouse_start_.X,
                                                           client_point.Y - mouse_start_.Y);
                control.Canvas.Centre = canvas_centre_ - new CanvasDirection(cameraDelta.X, cameraDelta.Y) * control.Canvas.Zoom;

                return this;
            }
        }

        /// <summary>
        /// Class for running in the normal editing mode.
        /// </summary>
        private class EditMode_Normal : EditMode
        {
            /// <returns> The result of the mouse down event.</returns>
            public override EditMode OnLeftMouseButtonDown(Control control, CanvasPoint mouse)
            {
                bool shift_down = false;
                bool alt_down = false;
                bool ctrl_down = false;

                // The modifier keys are read from the current keyboard state when the press is
                // handled, not from the mouse event.
                ctrl_down = ((ModifierKeys & Keys.Control) == Keys.Control);
                shift_down = ((ModifierKeys & Keys.Shift) == Keys.Shift);
                alt_down = ((ModifierKeys & Keys.Alt) == Keys.Alt);

                // Alt overrides everything under the pointer: Alt+Ctrl starts zooming and Alt
                // alone starts panning, both driven by the left button.
                if (alt_down)
                {
                    if (ctrl_down)
                    {
                        return new EditMode_CameraZoom(control, mouse);
                    }
                    return new EditMode_CameraMove(control, mouse, EditMode_CameraMove.ControlType.LeftMouseButton);
                }

                //
                // Determine what was clicked on and what should be selected.
                //
                Node clicked_on_node;
                Comment clicked_on_comment_resize_point;

                // Both hit tests run up front, and a node wins over a comment resize point in the
                // same place.
                clicked_on_node = control.Canvas.GetNodeUnderPoint(mouse);
                clicked_on_comment_resize_point = control.Canvas.GetCommentResizePointUnderPoint(mouse);


                if (clicked_on_node != null)
                {
                    // Ctrl+click toggles the node's membership and leaves the comment selection
                    // alone. No move is started.
                    if (ctrl_down)
                    {
                        var selected = new List<Node>(control.Selected);
                        if (!selected.Remove(clicked_on_node))
                        {
                            selected.Add(clicked_on_node);
                        }

                        control.SetSelection(selected);
                        return this;
                    }
                    else
                    {
                        // Clicking an unselected node replaces both selections with that node
                        // alone. Clicking an already selected node keeps the whole selection, so a
                        // group can be dragged together.
                        if (!control.IsNodeSelected(clicked_on_node))
                        {
                            control.ClearSelectedComments();
                            control.SetSelection(clicked_on_node);
                        }
                        return new EditMode_ControlMove(control, mouse);
                    }
                }

                // A resize starts only on a comment that is already selected. Otherwise the click
                // falls through to the border test below.
                if (clicked_on_comment_resize_point != null && control.IsCommentSelected(clicked_on_comment_resize_point))
                {
                    return new EditMode_CommentResize(control, clicked_on_comment_resize_point, mouse);
                }

                // Handles comment borders like nodes: Ctrl toggles, and a plain click on an
                // unselected comment selects only it, clears the node selection, and starts a
                // move.
                Comment clickedOnCommentBounderies = control.Canvas.GetCommentBorderUnderPoint(mouse);
                if (clickedOnCommentBounderies != null)
                {
                    if (ctrl_down)
                    {
                        var selected = new List<Comment>(control.SelectedComments);
                        if (!selected.Remove(clickedOnCommentBounderies))
                        {
                            selected.Add(clickedOnCommentBounderies);
                        }
                        control.SetSelectedComments(selected);
                        return this;
                    }
                    else
                    {
                        if (!control.IsCommentSelected(clickedOnCommentBounderies))
                        {
                            control.ClearSelection();
                            control.SetSelectedComment(clickedOnCommentBounderies);
                        }
                        return new EditMode_ControlMove(control, mouse);
                    }
                }

                // A click on empty space without Shift or Ctrl clears both selections. Shift keeps
                // them, so the box that follows adds to them.
                if (!shift_down && !ctrl_down)
                {
                    control.ClearSelection();
                    control.ClearSelectedComments();
                }

                ContactMarker contact_marker;
                CreationMarker creation_marker;
                // Contact markers on existing wires are checked before creation markers on nodes,
                // so dragging an existing end takes priority over starting a new wire.
                contact_marker = control.Canvas.GetContactMarkerUnderPoint(mouse);
                if (contact_marker != null)
                {
                    return new EditMode_WireDrag(contact_marker.Wire, contact_marker.Contact, mouse);
                }

                creation_marker = control.Canvas.GetCreationMarkerUnderPoint(mouse);
                if (creation_marker != null)
                {
                    return new EditMode_WireCreate(control, creation_marker, mouse);
                }

                // Ctrl makes the box toggle what it touches. Otherwise it adds, which after the
                // clearing above amounts to a fresh selection unless Shift was held.
                EditMode_BoxSelect.SelectionType type = ctrl_down ? EditMode_BoxSelect.SelectionType.ToggleSelection : EditMode_BoxSelect.SelectionType.AddToSelection;
                return new EditMode_BoxSelect(type, control, mouse);
            }

            public override EditMode OnMiddleMouseButtonDown(Control control, CanvasPoint mouse)
            {
                return new EditMode_CameraMove(control, mouse, EditMode_CameraMove.ControlType.MiddleMouseButton);
            }

            /// <summary>
            /// Tests for a node first and then the whole comment area, raising at most one
            /// double-click event.
            /// </summary>
            public override EditMode OnLeftMouseButtonDoubleClick(Control control, CanvasPoint mouse)
            {
                //
                // Determine what was clicked on and what should be selected.
                //
                Node clicked_on_node;
                clicked_on_node = control.Canvas.GetNodeUnderPoint(mouse);
                if (clicked_on_node != null)
                {
                    control.OnNodeDoubleClicked(mouse, clicked_on_node);
                }
                else
                {
                    Comment comment = control.Canvas.GetCommentUnderPoint(mouse);
                    if (comment != null)
                    {
                        control.OnCommentDoubleClicked(mouse, comment);
                    }
                }

                return this;
            }

            /// <summary>
            /// Right-clicking an unselected node makes it the only selected node before the event
            /// is raised, so handlers see it as selected. A node that is already selected keeps the
            /// multi-selection. Comments are handled the same way, without touching the node
            /// selection.
            /// </summary>
            public override EditMode OnRightMouseButtonDown(Control control, CanvasPoint mouse)
            {
                ContactMarker marker;
                Node node;
                node = control.Canvas.GetNodeUnderPoint(mouse);

                if (node != null)
                {
                    if (!control.IsNodeSelected(node))
                    {
                        control.SetSelection(node);
                    }
                    control.OnNodeRightClicked(mouse, node);
                    return this;
                }

                var clickedOnCommentBounderies = control.Canvas.GetCommentBorderUnderPoint(mouse);
                if (null != clickedOnCommentBounderies)
                {
                    if (!control.IsCommentSelected(clickedOnCommentBounderies))
                    {
                        control.SetSelectedComment(clickedOnCommentBounderies);
                    }
                    control.OnCommentRightClicked(mouse, clickedOnCommentBounderies);
                    return this;
                }

                marker = control.Canvas.GetContactMarkerUnderPoint(mouse);
                if (marker != null)
                {
                    control.OnContactMarkerRightClicked(mouse, marker);
                    return this;
                }

                //Otherwise show general right click menu
                control.OnCanvasRightClicked(mouse);
                return this;
            }

            /// <summary>
            /// Changes only the cursor, following the same priority as a left press: node, resize
            /// point, comment border, contact marker, creation marker, and otherwise the default
            /// cursor.
            /// </summary>
            public override EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                if (control.Canvas.GetNodeUnderPoint(mouse) != null)
                {
                    control.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    return this;
                }

                Comment comment = control.Canvas.GetCommentResizePointUnderPoint(mouse);
                if (comment != null)
                {
                    // Resize cursors appear only for comments that are already selected. Over an
                    // unselected comment's resize point, the cursor is left as it was.
                    if (comment.Selected)
                    {
                        Comment.ResizePoint pointUnderMouse;
                        pointUnderMouse = comment.GetResizePointUnderPoint(mouse);
                        Comment.ResizePoint.Edge pointEdge = pointUnderMouse.PointEdge;

                        switch (pointEdge)
                        {
                            case Comment.ResizePoint.Edge.LeftTop:
                                control.Cursor = System.Windows.Forms.Cursors.PanNW;
                                break;
                            case Comment.ResizePoint.Edge.LeftBottom:
                                control.Cursor = System.Windows.Forms.Cursors.PanSW;
                                break;
                            case Comment.ResizePoint.Edge.RightTop:
                                control.Cursor = System.Windows.Forms.Cursors.PanNE;
                                break;
                            case Comment.ResizePoint.Edge.RightBottom:
                                control.Cursor = System.Windows.Forms.Cursors.PanSE;
                                break;
                            default:
                                break;
                        }
                    }
                    return this;
                }

                //Checks if comment box bounderies clicked
                Comment comment_borders;
                comment_borders = control.Canvas.GetCommentBorderUnderPoint(mouse);
                if (comment_borders != null)
                {
                    control.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    return this;
                }

                ContactMarker contact_marker;
                contact_marker = control.Canvas.GetContactMarkerUnderPoint(mouse);
                if (contact_marker != null)
                {
                    control.Cursor = Resources.MoveWireCursor;
                }
                else if (control.Canvas.GetCreationMarkerUnderPoint(mouse) != null)
                {
                    control.Cursor = Resources.CreateWireCursor;
                }
                else
                {
                    control.Cursor = System.Windows.Forms.Cursors.Default;
                }

                return this;
            }
        }

        /// <summary>
        /// Class for using the mouse when a selection box is being drawn.
        /// </summary>
        private partial class EditMode_BoxSelect : EditMode
        {
            /// <summary>
            /// Chosen by EditMode_Normal: ToggleSelection when Ctrl was held, otherwise
            /// AddToSelection.
            /// </summary>
            public enum SelectionType
            {
                AddToSelection = 0,
                ToggleSelection = 1
            }

            /// <summary>
            /// rect_ spans start_ and the latest pointer position, so it is rebuilt on every move
            /// and again at release.
            /// </summary>
            private SelectionType selection_type_;
            private CanvasRectangle rect_;
            private CanvasPoint start_;
            
            /// <summary>
            /// Builds new lists from copies of the current selections and installs them at the end,
            /// so each selection event fires once. Nodes count if they intersect the box. Comments
            /// count only if they intersect it and the box is not wholly inside them, so a box
            /// dragged inside a comment selects the nodes there without the comment. For example,
            /// for a comment spanning (0,0) to (200,100), a box from (10,10) to (50,50) is nested
            /// and skipped, while one from (150,50) to (250,80) crosses the right edge and selects
            /// it.
            /// </summary>
            public override EditMode OnLeftMouseButtonUp(Control control, CanvasPoint mouse)
            {
                rect_ = new CanvasRectangle(start_, mouse);

                var selectedNodes = new List<Node>(control.Selected);
                var selectedComments = new List<Comment>(control.SelectedComments);

                CanvasRectangle nodeContainerComment;
                bool nested;

                if (selection_type_ == SelectionType.AddToSelection)
                {
                    foreach (Node node in control.Canvas.Nodes)
                    {
                        // highlight nodes that intersect with the rectangle rect_
                        CanvasRectangle node_rect = node.Bounds;
                        if (node_rect.IntersectsWith(rect_))
                        {
                            // when it is desired to add to selection, san normal, notify
                            // system of the alteration
                            if(!selectedNodes.Contains(node))
                                selectedNodes.Add(node);
                        }
                    }

                    foreach (Comment comment in control.Canvas.Comments)
                    {
                        nodeContainerComment = comment.Bounds;
                        if (!nodeContainerComment.IntersectsWith(rect_) || selectedComments.Contains(comment))
                        {
                            continue;
                        }

                        // Checks if rect_ rectangle is nested within the comment rectangle.
                        nested = rect_.Left >= nodeContainerComment.Left && rect_.Right <= nodeContainerComment.Right
                            && rect_.Top >= nodeContainerComment.Top && rect_.Bottom <= nodeContainerComment.Bottom;
                        if (!nested)
                        {
                            selectedComments.Add(comment);
                        }
                    }
                }
                else if (selection_type_ == SelectionType.ToggleSelection)
                {
                    // In toggle mode every node the box touches flips: a selected node is removed
                    // and an unselected one is added.
                    foreach (Node node in control.Canvas.Nodes)
                    {
                        // toggle selection on nodes intersecting the rect_ rectangle
                        CanvasRectangle node_rect = node.Bounds;
                        if (node_rect.IntersectsWith(rect_))
                        {
                            if (!selectedNodes.Remove(node))
                            {
                                selectedNodes.Add(node);
                            }
                        }
                    }

                    // Comments flip under the same intersect-but-not-nested rule used when adding.
                    foreach (Comment comment in control.Canvas.Comments)
                    {
                        nodeContainerComment = comment.Bounds;
                        if (!nodeContainerComment.IntersectsWith(rect_))
                        {
                            continue;
                        }

                        // Checks if rect_ rectangle is nested within the comment rectangle.
                        nested = rect_.Left >= nodeContainerComment.Left && rect_.Right <= nodeContainerComment.Right
                            && rect_.Top >= nodeContainerComment.Top && rect_.Bottom <= nodeContainerComment.Bottom;
                        if (!nested)
                        {
                            if (!selectedComments.Remove(comment))
                            {
                                selectedComments.Add(comment);
                            }
                        }
                    }
                }

                // Both selections are always replaced, so both change events fire even when
                // nothing changed.
                control.SetSelection(selectedNodes);
                control.SetSelectedComments(selectedComments);
                return new EditMode_Normal();
            }

            /// <summary>
            /// A double click during a box selection is ignored, and the box continues until
            /// release.
            /// </summary>
            public override EditMode OnLeftMouseButtonDoubleClick(Control control, CanvasPoint mouse)
            {
                return this;
            }

            public override EditMode OnMouseMove(Control control, CanvasPoint mouse)
            {
                rect_ = new CanvasRectangle(start_, mouse);
                control.Invalidate();
                return this;
            }

            /// <summary>
            /// Drawn on every paint while the mode is active, including a zero-size box right after
            /// the press.
            /// </summary>
            public override void Draw(Control control, Graphics graphics)
            { 
                rect_.DrawRectangle(graphics, control.box_select_pen_);
            }
        }

        #endregion
    }
}
