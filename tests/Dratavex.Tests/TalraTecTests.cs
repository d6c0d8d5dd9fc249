/*
 * Drives the TalraTec canvas editor with simulated mouse drags on a shown WinForms form, and
 * builds wires straight from per-border connection lists in one test that needs no form. The small
 * subclasses give nodes and comments plain box geometry, so the expected coordinates in each test
 * can be worked out by hand. InForm builds the canvas and hosts it, runs the test body, then
 * repaints before the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TalraTec;
using Xunit;

namespace Dratavex.Tests
{
    public class TalraTecTests
    {
        /// <summary>
        /// A 60x40 box centred on the given point; every border offers creation markers and accepts
        /// any wire, so only position decides a drag's outcome. At (100,100) it spans x 70..130 and
        /// y 80..120, which puts the bottom border at y=120.
        /// </summary>
        class BoxNode : Node
        {
            public BoxNode(int x, int y) { Centre = new CanvasPoint(x, y); Width = 60; Height = 40; }
            public override bool HasWireCreationMarkers() { return true; }
            public override void CalculateDimensions(Graphics graphics) { }
            public override void AbstractPaint(Graphics graphics) { Bounds.FillRectangle(graphics, Brushes.White); }
            public override bool CanBeTargetOf(Node source, Wire moving) { return true; }
        }

        /// <summary>
        /// A comment with a minimum size of 20x20 and a single radius-6 resize handle at its
        /// bottom-right corner.
        /// </summary>
        class BoxComment : Comment
        {
            public BoxComment() { MinWidth = MinHeight = 20; resizePoints.Add(new ResizePoint { Radius = 6, PointEdge = ResizePoint.Edge.RightBottom }); }
            /// <summary>
            /// The handle is moved whenever dimensions are recalculated, so it tracks Bounds;
            /// bounds 180,150,100,40 put it at (280,190).
            /// </summary>
            public override void CalculateDimensions(Graphics graphics) { resizePoints[0].SetPosition(Bounds.Right, Bounds.Bottom); }
            public override void AbstractPaint(Graphics graphics) { Bounds.DrawRectangle(graphics, Pens.Black); }
        }

        class Editor : TalraTec.Control
        {
            public Editor(Canvas canvas) : base(canvas) { }
            // Client point == canvas point: the canvas centre is the middle of the 400x300 control.
            public void Drag(int x0, int y0, int x1, int y1)
            {
                // A press, one move reported with no buttons held, and a release, so no
                // intermediate positions are delivered.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x1, y1, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            }
        }

        /// <summary>
        /// Flattens a rectangle into Left, Top, Width and Height so that Assert.Equal can compare
        /// plain arrays.
        /// </summary>
        static int[] Box(CanvasRectangle r) { return new[] { r.Left, r.Top, r.Width, r.Height }; }

        static void InForm(Action<Canvas, Editor> test)
        {
            var canvas = new Canvas { Centre = new CanvasPoint(200, 150) };
            using (var form = new Form { ClientSize = new Size(400, 300) })
            {
                var editor = new Editor(canvas) { Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                // Showing the form and pumping pending messages lets the docked editor take its
                // 400x300 size before the simulated events arrive.
                form.Show();
                Application.DoEvents();
                test(canvas, editor);
                // Paints the final state while the form still exists.
                editor.Refresh();
            }
        }

        [Fact]
        public void MouseCreatesWireBetweenMarkersAndDragsItsTarget()
        {
            InForm((canvas, editor) =>
            {
                Node a = new BoxNode(100, 100), b = new BoxNode(300, 100), c = new BoxNode(300, 240);
                canvas.AddNodes(new[] { a, b, c });
                // From the creation marker under a's bottom border (100,120) onto b.
                editor.Drag(100, 123, 300, 100);

                Wire wire = canvas.Wires.Single();
                Assert.Same(a, wire.Source);
                Assert.Same(b, wire.Target);
                Assert.Equal(WireType.SourceToTarget, wire.WireType);
                Assert.Equal(NodeBorder.Bottom, wire.SourceContactMarker.Border);
                Assert.Equal(NodeBorder.Top, wire.TargetContactMarker.Border);
                Assert.Same(b, a.OutgoingConnections.AtIndex(0));
                editor.Refresh();

                // A second wire between the same nodes is refused.
                editor.Drag(85, 123, 300, 100);
                Assert.Equal(1, canvas.WireCount);

                // The target end sits on b's top border at (300,80); drag it onto c.
                editor.Drag(300, 77, 300, 240);
                Assert.Same(c, wire.Target);
                // Retargeting detaches the wire from b completely and gives c exactly one marker,
                // of target kind.
                Assert.Equal(0, b.Wires.Count);
                Assert.Equal(WireContactType.Target, c.ContactMarkers.Single().Contact);
            });
        }

        [Fact]
        public void BoxSelectThenMoveSelectedNodes()
        {
            InForm((canvas, editor) =>
            {
                Node a = new BoxNode(100, 100), b = new BoxNode(300, 100), far = new BoxNode(200, 250);
                canvas.AddNodes(new[] { a, b, far });
                // This wire is added directly between a marker on a and b's top marker, with no
                // mouse involved.
                canvas.AddWire(new Wire(), a.GetAnyCreationMarker(), b.GetAnyCreationMarker(NodeBorder.Top));

                // The band 10..390 x 10..150 encloses a and b (y 80..120) but not far, whose box
                // spans y 230..270.
                editor.Drag(10, 10, 390, 150);
                Assert.Equal(new[] { a, b }, editor.Selected.ToArray());

                CanvasPoint contact = a.ContactMarkers.Single().ContactPoint;
                // The press lands on a's centre, so the whole selection moves by (10,30) while far
                // stays put; a's contact point shifts by the same amount.
                editor.Drag(100, 100, 110, 130);
                Assert.Equal(new CanvasPoint(110, 130), a.Centre);
                Assert.Equal(new CanvasPoint(310, 130), b.Centre);
                Assert.Equal(new CanvasPoint(200, 250), far.Centre);
                Assert.Equal(new CanvasPoint(contact.X + 10, contact.Y + 30), a.ContactMarkers.Single().ContactPoint);
            });
        }

        [Fact]
        public void SelectedCommentIsResizedFromItsHandle()
        {
            InForm((canvas, editor) =>
            {
                var comment = new BoxComment();
                // A centre of (200,150) with a size of 100x40 gives Left 150 and Top 130, which
                // places the handle at (250,170), within the radius-6 handle of the press at
                // (248,168).
                comment.SetBounds(new CanvasPoint(200, 150), 100, 40);
                canvas.AddComment(comment);
                editor.Refresh();

                // The handle of an unselected comment does not resize: the press on its border
                // selects it and the drag moves it.
                editor.Drag(248, 168, 278, 188);
                Assert.True(comment.Selected);
                // The (30,20) move shifts the comment from 150,130 to 180,150 without changing its
                // size.
                Assert.Equal(new[] { 180, 150, 100, 40 }, Box(comment.Bounds));
                editor.Refresh();

                // The press lands exactly on the moved handle. The release x of 300 gives a width
                // of 300-180=120, and y=100 lies above the top edge at 150.
                editor.Drag(280, 190, 300, 100);
                // Right edge follows the mouse, height is held at MinHeight.
                Assert.Equal(new[] { 180, 150, 120, 20 }, Box(comment.Bounds));
            });
        }

        [Fact]
        public void SelectedCommentDroppedOnTheBinIsDeleted()
        {
            InForm((canvas, editor) =>
            {
                var comment = new BoxComment();
                comment.SetBounds(new CanvasPoint(200, 150), 100, 40);
                canvas.AddComment(comment);
                // The release point (360,260) is the bin's exact centre, well within its radius of
                // 20.
                editor.BinActive = true;
                editor.BinPoint = new Point(360, 260);
                editor.BinRadius = 20;
                editor.Refresh();

                // The press on its border selects the comment; the release is on the bin.
                editor.Drag(248, 168, 360, 260);
                Assert.Equal(0, canvas.CommentCount);
                Assert.Empty(editor.SelectedComments);
            });
        }

        [Fact]
        public void WireTypeFollowsSetEndsAndRemoveDetachesOnlyThose()
        {
            // Connections are grouped per node and per border before they reach the canvas; the
            // wire named none is never given a contact.
            var canvas = new Canvas();
            Node a = new BoxNode(0, 0), b = new BoxNode(200, 0);
            canvas.AddNodes(new[] { a, b });
            Wire both = new Wire(), fromA = new Wire(), toB = new Wire(), none = new Wire();
            var ca = new Canvas.WireConnections(a);
            var cb = new Canvas.WireConnections(b);
            ca[NodeBorder.Right].Add(new Canvas.WireConnections.Contact(both, WireContactType.Source));
            ca[NodeBorder.Bottom].Add(new Canvas.WireConnections.Contact(fromA, WireContactType.Source));
            cb[NodeBorder.Left].Add(new Canvas.WireConnections.Contact(both, WireContactType.Target));
            cb[NodeBorder.Top].Add(new Canvas.WireConnections.Contact(toB, WireContactType.Target));
            canvas.AddWires(new[] { ca, cb });

            Assert.Equal(new[] { WireType.SourceToTarget, WireType.SourceToNowhere, WireType.NowhereToTarget, WireType.NowhereToNowhere },
                         new[] { both.WireType, fromA.WireType, toB.WireType, none.WireType });
            // Only the three wires with at least one contact are counted.
            Assert.Equal(3, canvas.WireCount);
            Assert.Equal(WireContactType.Target, b.ContactMarkers[NodeBorder.Left].Single().Contact);

            // The list includes none, which was never added, and removal must leave the wire named
            // both attached to both nodes.
            canvas.RemoveWires(new[] { fromA, toB, none });
            Assert.Equal(new[] { both }, a.Wires.ToArray());
            Assert.Equal(new[] { both }, b.Wires.ToArray());
            canvas.RemoveWire(both);
            Assert.Equal(0, a.Wires.Count + b.Wires.Count + canvas.WireCount);
        }
    }
}
