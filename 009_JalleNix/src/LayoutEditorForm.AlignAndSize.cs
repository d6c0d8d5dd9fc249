/*
 * Moves and resizes the selected controls in the layout editor relative to the primary selection,
 * SelectedControl, which serves as the reference and, except when centring the group, stays where
 * it is. Each operation computes per-control offsets or bounds and wraps them in a single
 * MultiControlMoveCommand or MultiControlResizeCommand that is handed to DoCommand, so the whole
 * change goes through the form's command path as one command. Offsets are carried in a Size, with
 * Width as the X shift and Height as the Y shift. The align and size-matching operations plug
 * small delegate methods into two shared drivers. The centring and horizontal spacing operations
 * compute their movements inline, the spacing ones after sorting the selection by X. The drivers,
 * the centring methods and the spacing methods clear refreshEnabled for their duration, then
 * restore it and invalidate pictureBoxEditor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

using Dratavex.Engine;
using Dratavex.Theme;
using Dratavex.Utils;

namespace JalleNix
{
    public partial class LayoutEditorForm : Dratavex.Theme.Form 
    {
        /// <summary>
        /// Shared driver for the six align operations. Every selected control except the primary
        /// gets the offset that movementFunc writes into a zeroed Size, and all offsets go into one
        /// MultiControlMoveCommand whose control and offset lists stay index-matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignSelectedControls(MoveControl movementFunc)
        {
            // Held false until the command has run, then restored just before the single
            // Invalidate below.
            this.refreshEnabled = false;

            List<Size> movements = new List<Size>();

            List<LayoutControl> movedControls = new List<LayoutControl>();

            foreach (LayoutControl selectedControl in this.selectedControls)
            {
                // The primary selection is the reference for the alignment, so it is never moved
                // and gets no entry in either list.
                if (selectedControl == this.SelectedControl)
                    continue;

                // Starts as (0, 0), so a delegate that sets only Width leaves the control's Y
                // unchanged, and the reverse for Height.
                Size controlMovement = new Size();

                movementFunc(selectedControl, ref controlMovement);

                movedControls.Add(selectedControl);

                movements.Add(controlMovement);
            }

            // Built even when the loop added nothing, for example when only the primary is
            // selected.
            BaseCommand moveControlCommand = new MultiControlMoveCommand(movedControls, movements);

            this.DoCommand(moveControlCommand);

            this.refreshEnabled = true;

            this.pictureBoxEditor.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeSelectedControlsSize(SizeControl sizingFunc)
        {
            // Sizing works like aligning: the primary selection keeps its size, every other
            // selected control gets the size sizingFunc gives it, and the whole change is one
            // undoable command.
            this.refreshEnabled = false;

            List<Rectangle> newBounds = new List<Rectangle>();

            List<LayoutControl> sizedControls = new List<LayoutControl>();

            foreach (LayoutControl selectedControl in this.selectedControls)
            {
                if (selectedControl == this.SelectedControl)
                    continue;

                Size controlSize = new Size();

                // The delegate must fill both Width and Height, because a field it leaves alone
                // stays 0 and becomes a zero-sized bound.
                sizingFunc(selectedControl, ref controlSize);

                sizedControls.Add(selectedControl);

                // Each control keeps its location; only its size changes.
                newBounds.Add(new Rectangle(selectedControl.Location, controlSize));
            }

            // Entry i of newBounds belongs to entry i of sizedControls.
            BaseCommand resizeControlCommand = new MultiControlResizeCommand(sizedControls, newBounds);

            this.DoCommand(resizeControlCommand);

            this.refreshEnabled = true;

            this.pictureBoxEditor.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignLeftWithSelectedControl(LayoutControl controlToMove, ref Size controlMovement)
        {
            // Horizontal offset that puts the control's left edge on the primary's X: primary X
            // 100 and control X 40 give +60.
            controlMovement.Width = this.SelectedControl.X - controlToMove.X;
        }

        /// <summary>
        /// The six AlignSelectedControls wrappers differ only in which delegate they pass to
        /// AlignSelectedControls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignSelectedControlsLeft()
        {
            AlignSelectedControls(new MoveControl(this.AlignLeftWithSelectedControl));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignCentreWithSelectedControl(LayoutControl controlToMove, ref Size controlMovement)
        {
            // The target X is the primary's centre minus half this control's width. With primary X
            // 100 and width 50, and control X 10 and width 30, this gives 125 - 15 - 10 = +100, so
            // the control lands at X 110. Both halves use integer division, so odd widths can
            // leave a one-pixel offset.
            controlMovement.Width = (this.SelectedControl.X + (this.SelectedControl.Width / 2)) - (controlToMove.Width / 2) - controlToMove.X;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignSelectedControlsCentre()
        {
            AlignSelectedControls(new MoveControl(this.AlignCentreWithSelectedControl));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignRightWithSelectedControl(LayoutControl controlToMove, ref Size controlMovement)
        {
            // Shifts the control so both right edges match. Primary X 100 and width 50, with
            // control X 10 and width 30, give 100 + 20 - 10 = +110, putting the control at 120
            // with its right edge at 150.
            controlMovement.Width = this.SelectedControl.X + (this.SelectedControl.Width - controlToMove.Width) - controlToMove.X;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignSelectedControlsRight()
        {
            AlignSelectedControls(new MoveControl(this.AlignRightWithSelectedControl));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignTopWithSelectedControl(LayoutControl controlToMove, ref Size controlMovement)
        {
            // Vertical counterpart of the left alignment: the offset goes in Height and makes the
            // top edges equal.
            controlMovement.Height = this.SelectedControl.Y - controlToMove.Y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignSelectedControlsTop()
        {
            AlignSelectedControls(new MoveControl(this.AlignTopWithSelectedControl));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignMiddleWithSelectedControl(LayoutControl controlToMove, ref Size controlMovement)
        {
            // Same centre arithmetic as the horizontal case applied to Y and Height, with the same
            // integer rounding for odd heights.
            controlMovement.Height = (this.SelectedControl.Y + (this.SelectedControl.Height / 2)) - (controlToMove.Height / 2) - controlToMove.Y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignSelectedControlsMiddle()
        {
            AlignSelectedControls(new MoveControl(this.AlignMiddleWithSelectedControl));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignBottomWithSelectedControl(LayoutControl controlToMove, ref Size controlMovement)
        {
            // Makes the bottom edges match. Primary Y 200 and height 40, with control Y 0 and
            // height 20, give 200 + 20 - 0 = +220, so the control spans 220 to 240.
            controlMovement.Height = (this.SelectedControl.Y + (this.SelectedControl.Height - controlToMove.Height)) - controlToMove.Y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignSelectedControlsBottom()
        {
            AlignSelectedControls(new MoveControl(this.AlignBottomWithSelectedControl));
        }

        /// <summary>
        /// Centres the selection's combined horizontal extent in pictureBoxEditor. Every selected
        /// control, the primary included, moves by one shared offset, so their relative positions
        /// are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CentreSelectedHorizontally()
        {
            this.refreshEnabled = false;
            List<LayoutControl> controlsToMove = new List<LayoutControl>();

            // Both ends of the span start from the primary, so it must not be null. The loop then
            // widens the span to the leftmost left edge and the rightmost right edge.
            LayoutControl firstControl = this.SelectedControl;
            LayoutControl lastControl = this.SelectedControl;

            foreach (LayoutControl selectedControl in this.selectedControls)
            {
                if (selectedControl.X < firstControl.X)
                {
                    firstControl = selectedControl;
                }

                if (selectedControl.X + selectedControl.Width > lastControl.X + lastControl.Width)
                {
                    lastControl = selectedControl;
                }

                controlsToMove.Add(selectedControl);
            }

            // For controls spanning X 100 to 400 in an 800-wide editor, the total is 300, the
            // target left edge is (800 - 300) / 2 = 250, and the offset is +150.
            int totalControlsWidth = (lastControl.X + lastControl.Width) - firstControl.X;

            // Holds the X that the group's left edge should move to.
            int editBoxCentreX = (this.pictureBoxEditor.Width - totalControlsWidth) / 2;

            Size controlMovement = new Size();

            controlMovement.Width = editBoxCentreX - firstControl.X;

            // A group that is already centred produces no command at all.
            if (controlMovement.Width != 0)
            {
                // Uses the constructor taking one Size, so all collected controls share the same
                // offset.
                BaseCommand moveControlCommand = new MultiControlMoveCommand(controlsToMove, controlMovement);

                this.DoCommand(moveControlCommand);
            }

            this.refreshEnabled = true;
            this.pictureBoxEditor.Invalidate();
        }

        /// <summary>
        /// Same procedure as CentreSelectedHorizontally along Y, using the topmost top edge, the
        /// lowest bottom edge and the editor's height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CentreSelectedVertically()
        {
            this.refreshEnabled = false;
            List<LayoutControl> controlsToMove = new List<LayoutControl>();

            LayoutControl firstControl = this.SelectedControl;
            LayoutControl lastControl = this.SelectedControl;

            foreach (LayoutControl selectedControl in this.selectedControls)
            {
                if (selectedControl.Y < firstControl.Y)
                {
                    firstControl = selectedControl;
                }

                if (selectedControl.Y + selectedControl.Height > lastControl.Y + lastControl.Height)
                {
                    lastControl = selectedControl;
                }

                controlsToMove.Add(selectedControl);
            }

            int totalControlsHeight = (lastControl.Y + lastControl.Height) - firstControl.Y;

            int editBoxCentreY = (this.pictureBoxEditor.Height - totalControlsHeight) / 2;

            Size controlMovement = new Size();

            controlMovement.Height = editBoxCentreY - firstControl.Y;

            if (controlMovement.Height != 0)
            {
                BaseCommand moveControlCommand = new MultiControlMoveCommand(controlsToMove, controlMovement);

                this.DoCommand(moveControlCommand);
            }

            this.refreshEnabled = true;
            this.pictureBoxEditor.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeSameWidthAsSelectedControl(LayoutControl controlToSize, ref Size controlSize)
        {
            // The width comes from the primary while the control's own height is copied, since
            // MakeSelectedControlsSize builds the bounds from both fields.
            controlSize.Width = this.SelectedControl.Width;
            controlSize.Height = controlToSize.Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeSelectedControlsSameWidth()
        {
            MakeSelectedControlsSize(new SizeControl(this.MakeSameWidthAsSelectedControl));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeSameHeightAsSelectedControl(LayoutControl controlToSize, ref Size controlSize)
        {
            // Height counterpart: the control's own width is kept and only the height is taken
            // from the primary.
            controlSize.Width = controlToSize.Width;
            controlSize.Height = this.SelectedControl.Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeSelectedControlsSameHeight()
        {
            MakeSelectedControlsSize(new SizeControl(this.MakeSameHeightAsSelectedControl));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeSameSizeAsSelectedControl(LayoutControl controlToSize, ref Size controlSize)
        {
            // Both dimensions come from the primary.
            controlSize.Width = this.SelectedControl.Width;
            controlSize.Height = this.SelectedControl.Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeSelectedControlsSameSize()
        {
            MakeSelectedControlsSize(new SizeControl(this.MakeSameSizeAsSelectedControl));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int LayoutControlXComparison(LayoutControl control1, LayoutControl control2)
        {
            // Orders controls by ascending X for List.Sort. Equal X compares as 0, and List.Sort
            // is unstable, so controls sharing an X may come out in any relative order.
            if (control1.X > control2.X)
                return 1;
            else if (control1.X < control2.X)
                return -1;
            else
                return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int LayoutControlYComparison(LayoutControl control1, LayoutControl control2)
        {
            // Same ordering on Y.
            if (control1.Y > control2.Y)
                return 1;
            else if (control1.Y < control2.Y)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Appends the whole selection to the caller's list, which callers pass in empty, and sorts
        /// it left to right. Callers then look up the primary's index in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortSelectedByX(List<LayoutControl> sortedList)
        {
            foreach (LayoutControl selectedControl in this.selectedControls)
            {
                sortedList.Add(selectedControl);
            }

            Comparison<LayoutControl> comparison = LayoutControlXComparison;

            sortedList.Sort(comparison);
        }

        /// <summary>
        /// Top-to-bottom counterpart of SortSelectedByX.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortSelectedByY(List<LayoutControl> sortedList)
        {
            foreach (LayoutControl selectedControl in this.selectedControls)
            {
                sortedList.Add(selectedControl);
            }

            Comparison<LayoutControl> comparison = LayoutControlYComparison;

            sortedList.Sort(comparison);
        }

        /// <summary>
        /// Packs the selection horizontally around the primary so that neighbouring controls are
        /// separated by exactly defaultSpacing. Each control keeps its order along X, the primary
        /// stays in place, and Y is not changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeHorizontalSpacingEqual()
        {
            this.refreshEnabled = false;

            List<LayoutControl> sortedControls = new List<LayoutControl>();

            this.SortSelectedByX(sortedControls);

            List<Size> movements = new List<Size>();

            List<LayoutControl> movedControls = new List<LayoutControl>();

            // The primary's position in the sorted list splits the work into a leftward walk and a
            // rightward walk, and neither walk visits the primary itself.
            int selectedIndex = sortedControls.IndexOf(this.SelectedControl);

            // currentX tracks the right edge the next left-hand control should end at. With
            // spacing 8 and primary X 200, a 50-wide neighbour ends at 192 and starts at 142, and
            // the next one ends at 134.
            int currentX = this.SelectedControl.X - this.defaultSpacing;

            for (int i = selectedIndex - 1; i >= 0; --i)
            {
                Size controlMovement = new Size();

                LayoutControl controlToMove = sortedControls[i];

                currentX -= controlToMove.Width;

                controlMovement.Width = currentX - controlToMove.X;

                movedControls.Add(controlToMove);

                movements.Add(controlMovement);

                currentX -= this.defaultSpacing;
            }

            // On the right, currentX is the next left edge. Primary X 200 and width 60 put the
            // first neighbour at 268, and the next at 268 + 8 + that neighbour's width.
            currentX = this.SelectedControl.X + this.defaultSpacing + this.SelectedControl.Width;

            for (int i = selectedIndex + 1; i < sortedControls.Count; ++i)
            {
                LayoutControl controlToMove = sortedControls[i];

                Size controlMovement = new Size();

                controlMovement.Width = currentX - controlToMove.X;

                movedControls.Add(controlToMove);

                movements.Add(controlMovement);

                currentX += this.defaultSpacing + controlToMove.Width;
            }

            BaseCommand moveControlCommand = new MultiControlMoveCommand(movedControls, movements);

            this.DoCommand(moveControlCommand);

            this.refreshEnabled = true;

            this.pictureBoxEditor.Invalidate();
        }

        /// <summary>
        /// Widens every gap in the selection by defaultSpacing without computing positions. The
        /// k-th control away from the primary moves k spacings outward, so each adjacent pair moves
        /// apart by exactly one spacing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IncreaseHorizontalSpacing()
        {
            this.refreshEnabled = false;

            List<LayoutControl> sortedControls = new List<LayoutControl>();

            this.SortSelectedByX(sortedControls);

            List<Size> movements = new List<Size>();

            List<LayoutControl> movedControls = new List<LayoutControl>();

            int selectedIndex = sortedControls.IndexOf(this.SelectedControl);

            // With spacing 8, the nearest left neighbour moves -8 and the next -16; on the right
            // they move +8 and +16.
            int noSpaces = 1;
            for (int i = selectedIndex - 1; i >= 0; --i)
            {
                Size controlMovement = new Size();

                LayoutControl controlToMove = sortedControls[i];

                controlMovement.Width = -this.defaultSpacing * noSpaces;

                noSpaces++;

                movedControls.Add(controlToMove);

                movements.Add(controlMovement);
            }

            // Reset so the right-hand walk counts its own distance from the primary.
            noSpaces = 1;
            for (int i = selectedIndex + 1; i < sortedControls.Count; ++i)
            {
                LayoutControl controlToMove = sortedControls[i];

                Size controlMovement = new Size();

                controlMovement.Width = this.defaultSpacing * noSpaces;

                noSpaces++;

                movedControls.Add(controlToMove);

                movements.Add(controlMovement);
            }

            BaseCommand moveControlCommand = new MultiControlMoveCommand(movedControls, movements);

            this.DoCommand(moveControlCommand);

            this.refreshEnabled = true;

            this.pictureBoxEditor.Invalidate();
        }

        /// <summary>
        /// Pulls controls toward the primary by the same k-times-spacing offsets that
        /// IncreaseHorizontalSpacing pushes them out by. Any control whose left edge would reach or
        /// pass the primary's X stops at exactly that X.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DecreaseHorizontalSpacing()
        {
            this.refreshEnabled = false;

            List<LayoutControl> sortedControls = new List<LayoutControl>();

            this.SortSelectedByX(sortedControls);

            List<Size> movements = new List<Size>();

            List<LayoutControl> movedControls = new List<LayoutControl>();

            int selectedIndex = sortedControls.IndexOf(this.SelectedControl);

            int noSpaces = 1;
            for (int i = selectedIndex - 1; i >= 0; --i)
            {
                LayoutControl controlToMove = sortedControls[i];

                // Controls already level with the primary are skipped and do not advance noSpaces,
                // so the next control still gets the smaller offset.
                if (controlToMove.X == this.SelectedControl.X)
                    continue;

                Size movement = new Size();

                movement.Width = this.defaultSpacing * noSpaces;
                noSpaces++;

                // Clamp example: with primary X 200, spacing 8, and a control at X 195 with k 1,
                // 195 + 8 reaches 203, so the move becomes 200 - 195 = +5.
                if (controlToMove.X + movement.Width >= this.SelectedControl.X)
                {
                    movement.Width = this.SelectedControl.X - controlToMove.X;
                }

                movedControls.Add(controlToMove);

                movements.Add(movement);
            }

            noSpaces = 1;
            for (int i = selectedIndex + 1; i < sortedControls.Count; ++i)
            {
                LayoutControl controlToMove = sortedControls[i];

                if (controlToMove.X == this.SelectedControl.X)
                    continue;

                Size movement = new Size();

                movement.Width = -this.defaultSpacing * noSpaces;
                noSpaces++;

                // Mirror of the left clamp for controls right of the primary, whose moves are
                // negative.
                if (controlToMove.X + movement.Width <= this.SelectedControl.X)
                {
                    movement.Width = this.SelectedControl.X - controlToMove.X;
                }

                movedControls.Add(controlToMove);

                movements.Add(movement);
            }

            // When every other control was skipped there is nothing to move, and no command is
            // issued.
            if (movements.Count > 0)
            {
                BaseCommand moveControlCommand = new MultiControlMoveCommand(movedControls, movements);

                this.DoCommand(moveControlCommand);
            }

            this.refreshEnabled = true;

            this.pictureBoxEditor.Invalidate();
        }

        /// <summary>
        /// Butts the selected controls against each other in X order with no gap, working outward
        /// from the primary, which keeps its position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveHorizontalSpacing()
        {
            this.refreshEnabled = false;

            List<LayoutControl> sortedControls = new List<LayoutControl>();

            this.SortSelectedByX(sortedControls);

            List<Size> movements = new List<Size>();

            List<LayoutControl> movedControls = new List<LayoutControl>();

            int selectedIndex = sortedControls.IndexOf(this.SelectedControl);

            int currentX = this.SelectedControl.X;

            for (int i = selectedIndex - 1; i >= 0; --i)
            {
                Size movement = new Size();

                LayoutControl movedControl = sortedControls[i];

                // Each left-hand control is placed to end exactly where the previous one starts. A
                // 50-wide neighbour of a primary at X 200 goes to 150.
                currentX -= movedControl.Width;

                movement.Width = currentX - movedControl.X;

                movedControls.Add(movedControl);

                movements.Add(movement);
            }

            // Right-hand controls start at the primary's right edge. Primary X 200 and width 60
            // put the first at 260 and the next at 260 plus that neighbour's width.
            currentX = this.SelectedControl.X + this.SelectedControl.Width;

            for (int i = selectedIndex + 1; i < sortedControls.Count; ++i)
            {
                Size movement = new Size();

                LayoutControl movedControl = sortedControls[i];

                movement.Width = currentX - movedControl.X;

                currentX += movedControl.Width;

                movedControls.Add(movedControl);

                movements.Add(movement);
            }

            BaseCommand moveControlCommand = new MultiControlMoveCommand(movedControls, movements);

            this.DoCommand(moveControlCommand);

            this.refreshEnabled = true;

            this.pictureBoxEditor.Invalidate();
        }
    }
}
