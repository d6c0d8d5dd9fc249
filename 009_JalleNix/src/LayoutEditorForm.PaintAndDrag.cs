/*
 * Handles Delete-key removal, painting, and mouse-move dragging for the layout editor surface.
 * Paint draws every layout control, then the resize gizmos on top, then one overlay chosen by
 * mouseMode: the drag-select region, the rubber band for a new control, or blue snap guide lines.
 * MouseMove picks the cursor by hit testing and moves the mouseMode state machine from
 * SelectingControl to DragSelecting. It also moves the selected controls, with optional snapping
 * to unselected controls, or sends resizing to a helper chosen by the edge grabbed at resize
 * start. The two handlers share mouseMode, lastKnownMousePosition (stored at the end of every
 * move) and snappedXToControl/snappedYToControl, which MouseMove sets and Paint reads to place the
 * guides.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Xsl;

using Dratavex;
using Dratavex.Asset;
using Dratavex.Maths;
using Dratavex.Theme;

namespace JalleNix
{
    public partial class LayoutEditorForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Delete removes the selection only when the PropertyGrid does not have focus, so pressing
        /// Delete while editing a property value stays with the grid. It also needs the Delete menu
        /// item to be enabled, so the menu's enabled state decides whether deleting is allowed.
        /// </summary>
        private void LayoutEditorForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete &&
                !(ActiveControl is PropertyGrid))
            {

                if (menuEditDelete.Enabled)
                {
                    DeleteSelectedControls();
                }
            }
        }

        /// <summary>
        /// Draw order sets the stacking: controls first, gizmos over them, then the mode overlay,
        /// and the debug text last so nothing covers it.
        /// </summary>
        private void pictureBoxEditor_Paint(object sender, PaintEventArgs e)
        {
            // Set once on this Graphics, so it applies to text drawn by the controls and to the
            // debug string.
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            foreach (LayoutControl control in controls)
            {
                control.Draw(e.Graphics);
            }

            foreach (ResizeGizmo gizmo in resizeGizmos)
            {
                gizmo.Draw(e.Graphics);
            }

            // The overlays exclude each other, because only the branch for the current mouseMode
            // draws.
            if (mouseMode == MouseMode.DragSelecting)
            {
                DrawDragSelectRegion(e.Graphics);
            }
            else if (mouseMode == MouseMode.CreatingControl)
            {
                if (controlCreationInProgress)
                {
                    // The two corners are normalized so dragging up or left still gives a positive
                    // size; start (50,40) and mouse (20,70) give X 20, Y 40, width 30, height 30.
                    Rectangle region = new Rectangle(
                        Math.Min(creationStartPos.X, lastKnownMousePosition.X),
                        Math.Min(creationStartPos.Y, lastKnownMousePosition.Y),
                        Math.Abs(creationStartPos.X - lastKnownMousePosition.X),
                        Math.Abs(creationStartPos.Y - lastKnownMousePosition.Y));

                    // The fill goes first so the black outline is drawn over its edge.
                    e.Graphics.FillRectangle(controlCreationRegionBrush, region);

                    e.Graphics.DrawRectangle(Pens.Black, region);
                }
            }
            else if (mouseMode == MouseMode.MovingSelectedControl)
            {
                // Guides appear only while snapping is on and MouseMove has recorded a reference
                // control for that axis.
                if (snapEnabled)
                {
                    if (snappedXToControl != null)
                    {
                        // The box spans both the selected and the reference control, so each
                        // vertical guide runs from the higher top to the lower bottom; a selection
                        // at Y 100 with height 20 and a reference at Y 10 with height 30 give top
                        // 10 and bottom 120.
                        int right = Math.Max(SelectedControl.X + SelectedControl.Width,
                                    snappedXToControl.X + snappedXToControl.Width);
                        int left = Math.Min(SelectedControl.X, snappedXToControl.X);
                        int bottom = Math.Max(SelectedControl.Y + SelectedControl.Height,
                                        snappedXToControl.Y + snappedXToControl.Height);
                        int top = Math.Min(SelectedControl.Y, snappedXToControl.Y);

                        if (SelectedControl.SnappedX)
                        {
                            // The four tests match the four X snap cases in MouseMove: left to
                            // left, right to right, left to the reference's right, and right to
                            // the reference's left. More than one can hold at once, and each draws
                            // its own line.
                            if (SelectedControl.X == snappedXToControl.X)
                            {
                                e.Graphics.DrawLine(Pens.Blue, left, top, left, bottom);
                            }

                            if (SelectedControl.X + SelectedControl.Width == snappedXToControl.X + snappedXToControl.Width)
                            {
                                e.Graphics.DrawLine(Pens.Blue, right, top, right, bottom);
                            }

                            if (SelectedControl.X == snappedXToControl.X + snappedXToControl.Width)
                            {
                                e.Graphics.DrawLine(Pens.Blue, SelectedControl.X, top, SelectedControl.X, bottom);
                            }

                            if (SelectedControl.X + SelectedControl.Width == snappedXToControl.X)
                            {
                                e.Graphics.DrawLine(Pens.Blue, snappedXToControl.X, top, snappedXToControl.X, bottom);
                            }
                        }
                    }

                    // This mirrors the X guides, but draws horizontal lines from the shared left
                    // to the shared right at the edge that matched.
                    if (snappedYToControl != null)
                    {
                        int right = Math.Max(SelectedControl.X + SelectedControl.Width,
                                    snappedYToControl.X + snappedYToControl.Width);
                        int left = Math.Min(SelectedControl.X, snappedYToControl.X);
                        int bottom = Math.Max(SelectedControl.Y + SelectedControl.Height,
                                        snappedYToControl.Y + snappedYToControl.Height);
                        int top = Math.Min(SelectedControl.Y, snappedYToControl.Y);

                        if (SelectedControl.SnappedY)
                        {
                            if (SelectedControl.Y == snappedYToControl.Y)
                            {
                                e.Graphics.DrawLine(Pens.Blue, left, top, right, top);
                            }

                            if (SelectedControl.Y + SelectedControl.Height == snappedYToControl.Y + snappedYToControl.Height)
                            {
                                e.Graphics.DrawLine(Pens.Blue, left, bottom, right, bottom);
                            }

                            if (SelectedControl.Y == snappedYToControl.Y + snappedYToControl.Height)
                            {
                                e.Graphics.DrawLine(Pens.Blue, left, SelectedControl.Y, right, SelectedControl.Y);
                            }

                            if (SelectedControl.Y + SelectedControl.Height == snappedYToControl.Y)
                            {
                                e.Graphics.DrawLine(Pens.Blue, left, snappedYToControl.Y, right, snappedYToControl.Y);
                            }
                        }
                    }
                }
            }

            // The debug text is drawn at the top-left corner of the editor surface.
            e.Graphics.DrawString(debugString, this.Font, Brushes.Black, new PointF(0f, 0));
        }

        private void pictureBoxEditor_MouseMove(object sender, MouseEventArgs e)
        {
            // The delta is measured from the previous MouseMove event, because
            // lastKnownMousePosition is only overwritten at the end of this handler.
            Point delta = new Point(e.Location.X - lastKnownMousePosition.X,
                                    e.Location.Y - lastKnownMousePosition.Y);

            // Cursor priority is a resize grip first, then any control body, then the default. The
            // mode branches below can still override it with SizeAll, the edge cursor or Cross.
            ResizeGizmo gizmoAtMousePoint = GetResizeGizmoWithGripAtPoint(e.Location);

            if (gizmoAtMousePoint != null)
            {
                this.Cursor = gizmoAtMousePoint.GetResizeGripCursorAtPoint(e.Location);
            }
            else if (AnyControlAtPoint(e.Location))
            {
                this.Cursor = Cursors.SizeAll;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }

            if (mouseMode == MouseMode.SelectingControl)
            {
                // A left-button move away from dragSelectStartPoint turns a pending click-select
                // into a rectangle drag-select; a move to the same point stays a click.
                if (e.Button == MouseButtons.Left &&
                    dragSelectStartPoint != e.Location)
                {
                    mouseMode = MouseMode.DragSelecting;
                    dragSelectEndPoint = e.Location;
                    pictureBoxEditor.Invalidate();
                }
            }
            else if (mouseMode == MouseMode.DragSelecting)
            {
                dragSelectEndPoint = e.Location;
                pictureBoxEditor.Invalidate();
            }
            else if (mouseMode == MouseMode.ControlSelected)
            {
            }
            else if (mouseMode == MouseMode.MovingSelectedControl)
            {
                // This starts as the raw delta. The snap logic for SelectedControl overwrites a
                // component when it snaps, and the other selected controls add this value, so
                // those visited after SelectedControl in selectedControls follow its snapped jump.
                Point deltaAccountSnap = new Point(delta.X, delta.Y);

                this.Cursor = Cursors.SizeAll;

                // This stays false while positions change and is set true again just before the
                // single Invalidate at the end of the branch.
                refreshEnabled = false;

                // Zero-movement events skip all position work, so they also neither set nor
                // release a snap.
                if (delta.X != 0 || delta.Y != 0)
                {
                    foreach (LayoutControl control in selectedControls)
                    {
                        if (snapEnabled)
                        {
                            // Only SelectedControl is tested against reference controls; the rest
                            // of the selection just adds deltaAccountSnap.
                            if (control == SelectedControl)
                            {
                                bool didSnapX = false;
                                bool didSnapY = false;

                                Point snappedPosition = new Point();

                                snappedPosition.X = control.X;
                                snappedPosition.Y = control.Y;

                                if (delta.X != 0)
                                {
                                    foreach (LayoutControl refControl in controls)
                                    {
                                        // Selected controls are never used as references, so the
                                        // group cannot snap to its own members.
                                        if (selectedControls.Contains(refControl))
                                        {
                                            continue;
                                        }

                                        // e.Location.X minus MouseOffset.X is where the left edge
                                        // would be if it followed the mouse. Snapping is tried
                                        // only while that point is within snapDistance of the
                                        // current X. With X 100, MouseOffset.X 10 and the mouse at
                                        // 115, the unsnapped X is 105, only 5 away.
                                        if (Math.Abs(e.Location.X - control.MouseOffset.X - control.X) < snapDistance)
                                        {
                                            // The cases are tried in order: left to left (strict
                                            // <), left to the reference's right, right to the
                                            // reference's left, then right to right. Only the
                                            // first match per reference applies, and a later
                                            // matching reference in controls overwrites an earlier
                                            // one.
                                            if (Math.Abs(control.X - refControl.X) < snapDistance)
                                            {
                                                snappedXToControl = refControl;
                                                // The jump is the distance onto the reference; X 103
                                                // against a reference at 100 gives -3 and a new X of
                                                // 100.
                                                deltaAccountSnap.X = refControl.X - control.X;
                                                snappedPosition.X = refControl.X;
                                                control.SnappedX = true;
                                            }
                                            else if (Math.Abs(control.X - (refControl.X + refControl.Width)) <= snapDistance)
                                            {
                                                control.SnappedX = true;

                                                snappedXToControl = refControl;
                                                // The left edge snaps to the reference's right edge;
                                                // a reference at X 50 with width 40 places the
                                                // control at 90.
                                                deltaAccountSnap.X = refControl.X - control.X + refControl.Width;
                                                snappedPosition.X = refControl.X + refControl.Width;
                                            }
                                            else if ((Math.Abs((control.X + control.Width) - refControl.X) <= snapDistance))
                                            {
                                                control.SnappedX = true;
                                                snappedXToControl = refControl;
                                                // The right edge snaps to the reference's left edge,
                                                // so the control sits at reference X minus its own
                                                // width.
                                                deltaAccountSnap.X = refControl.X - control.Width - control.X;
                                                snappedPosition.X = refControl.X - control.Width;
                                            }
                                            else if (Math.Abs(control.X + control.Width - (refControl.X + refControl.Width)) <= snapDistance)
                                            {
                                                control.SnappedX = true;
                                                snappedXToControl = refControl;

                                                deltaAccountSnap.X = refControl.X + refControl.Width - control.Width - control.X;
                                                snappedPosition.X = refControl.X + refControl.Width - control.Width;
                                            }
                                        }
                                        else if (control.SnappedX)
                                        {
                                            control.SnappedX = false;
                                            didSnapX = true;
                                            snappedXToControl = null;
                                            deltaAccountSnap.X = e.Location.X - control.MouseOffset.X - control.X;
                                            snappedPosition.X = e.Location.X - control.MouseOffset.X;
                                        }
                                    }

                                    // While SnappedX stays true, X is not advanced by delta, so
                                    // the control holds on the guide until the mouse leaves the
                                    // snapDistance window.
                                    if (!didSnapX && !control.SnappedX)
                                    {
                                        snappedPosition.X += delta.X;
                                    }
                                }

                                // The Y pass mirrors X but uses strict < in every case and
                                // continues to the next reference after each of the first three
                                // matches.
                                if (delta.Y != 0)
                                {
                                    foreach (LayoutControl refControl in controls)
                                    {
                                        if (selectedControls.Contains(refControl))
                                        {
                                            continue;
                                        }

                                        if (Math.Abs(e.Location.Y - control.MouseOffset.Y - control.Y) < snapDistance)
                                        {
                                            if (Math.Abs((control.Y) - (refControl.Y)) < snapDistance)
                                            {
                                                control.SnappedY = true;
                                                snappedYToControl = refControl;
                                                deltaAccountSnap.Y = refControl.Y - control.Y;
                                                snappedPosition.Y = refControl.Y;
                                                // The continue statements matter because the
                                                // bottom-edge checks at the next if are separate,
                                                // not else-if. Without them, a top-edge match could
                                                // be overwritten by a bottom-edge match on the same
                                                // reference.
                                                continue;
                                            }
                                            else if (Math.Abs(control.Y - (refControl.Y + refControl.Height)) < snapDistance)
                                            {
                                                control.SnappedY = true;
                                                snappedYToControl = refControl;
                                                deltaAccountSnap.Y = refControl.Y + refControl.Height - control.Y;
                                                snappedPosition.Y = refControl.Y + refControl.Height;
                                                continue;
                                            }

                                            if (Math.Abs(control.Y + control.Height - refControl.Y) < snapDistance)
                                            {
                                                control.SnappedY = true;
                                                snappedYToControl = refControl;
                                                deltaAccountSnap.Y = refControl.Y - control.Height - control.Y;
                                                snappedPosition.Y = refControl.Y - control.Height;
                                                continue;
                                            }
                                            else if (Math.Abs(control.Y + control.Height - (refControl.Y + refControl.Height)) < snapDistance)
                                            {
                                                control.SnappedY = true;
                                                snappedYToControl = refControl;
                                                deltaAccountSnap.Y = refControl.Y + refControl.Height - control.Height - control.Y;
                                                snappedPosition.Y = refControl.Y + refControl.Height - control.Height;
                                            }
                                        }
                                        else if (control.SnappedY)
                                        {
                                            control.SnappedY = false;
                                            didSnapY = true;
                                            snappedYToControl = null;
                                            deltaAccountSnap.Y = e.Location.Y - control.MouseOffset.Y - control.Y;
                                            snappedPosition.Y = e.Location.Y - control.MouseOffset.Y;
                                        }
                                    }

                                    if (!didSnapY && !control.SnappedY)
                                    {
                                        snappedPosition.Y += delta.Y;
                                    }
                                }

                                // The whole location is set at once, after both axes have been
                                // decided.
                                control.Location = snappedPosition;
                            }
                            else
                            {
                                // The other selected controls move by SelectedControl's adjusted
                                // delta, which keeps the group's spacing while it snaps.
                                control.X += deltaAccountSnap.X;
                                control.Y = control.Y + deltaAccountSnap.Y;
                            }
                        }
                        else
                        {
                            // With snapping off, every selected control moves by the raw mouse
                            // delta.
                            control.X += delta.X;
                            control.Y += delta.Y;
                        }
                    }
                }

                refreshEnabled = true;
                pictureBoxEditor.Invalidate();
            }
            else if (mouseMode == MouseMode.ResizingSelectedControl)
            {
                LayoutControl control = SelectedControl;

                refreshEnabled = false;

                // With no active gizmo nothing is resized, but the refresh flag is still restored
                // and the surface repainted.
                if (currentResizeGizmo != null)
                {
                    // The cursor comes from the edge captured at resize start, so it stays the
                    // same even after the pointer leaves the grip.
                    Cursor = currentResizeGizmo.GetCursorFromEdge(edgeAtStartOfResize);

                    // Each Resize helper gets the raw delta for this event, chosen by the edge
                    // grabbed when the resize began.
                    if (edgeAtStartOfResize == ResizeGizmo.Edge.Top)
                    {
                        ResizeTop(delta);
                    }
                    else if (edgeAtStartOfResize == ResizeGizmo.Edge.TopRight)
                    {
                        ResizeTopRight(delta);
                    }
                    else if (edgeAtStartOfResize == ResizeGizmo.Edge.Right)
                    {
                        ResizeRight(delta);
                    }
                    else if (edgeAtStartOfResize == ResizeGizmo.Edge.BottomRight)
                    {
                        ResizeBottomRight(delta);
                    }
                    else if (edgeAtStartOfResize == ResizeGizmo.Edge.Bottom)
                    {
                        ResizeBottom(delta);
                    }
                    else if (edgeAtStartOfResize == ResizeGizmo.Edge.BottomLeft)
                    {
                        ResizeBottomLeft(delta);
                    }
                    else if (edgeAtStartOfResize == ResizeGizmo.Edge.Left)
                    {
                        ResizeLeft(delta);
                    }
                    else if (edgeAtStartOfResize == ResizeGizmo.Edge.TopLeft)
                    {
                        ResizeTopLeft(delta);
                    }
                }

                refreshEnabled = true;
                pictureBoxEditor.Invalidate();
            }
            else if (mouseMode == MouseMode.CreatingControl)
            {
                // Invalidate only queues a repaint, which runs after this handler has stored
                // e.Location. Paint therefore draws the rubber band from creationStartPos to the
                // current mouse position.
                Cursor = Cursors.Cross;
                pictureBoxEditor.Invalidate();
            }

            // This is stored last, so every branch above measured delta against the previous
            // event's position.
            lastKnownMousePosition = e.Location;
        }
    }
}
