/*
 * Handles edit-menu and undo/redo state, builds the toolbox buttons, and resizes the selected
 * layout controls by edge or corner drags. Undo and redo run through commandManager, then
 * RefreshUndoRedoStatus syncs the toolbar and menu items and drops a selection the layout no
 * longer holds. Each resize wrapper applies one mouse delta to every control in selectedControls.
 * It reads that control's overshoot from overSizes by UID, passes it by ref to the per-edge
 * helpers, and stores it back. The overshoot lets a control stay at its minimum size until the
 * mouse comes back past the point where the minimum was reached.
 */
namespace JalleNix
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Dratavex.Engine;
    using Dratavex.IO;
    using Dratavex.Utils;

    public partial class LayoutEditorForm : Dratavex.Theme.Form
    {
        #region Menu Handlers

        #region Edit Menu Handlers

        /// <summary>
        /// Recomputes which edit items are enabled from the current selection and clipboard each
        /// time the menu is clicked, so the items never show stale state.
        /// </summary>
        private void menuEdit_Click(object sender, EventArgs e)
        {
            this.ValidateMenus();
            this.Cursor = Cursors.Default;
        }

        private void pictureBoxEditor_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = DratavexCursors.PrintCursor;
        }

        #endregion

        #endregion // Menu Handlers
        #region Toolbox Handling

        /// <summary>
        /// Adds one flat, button-styled radio button to the toolbox tab. Radio buttons in the same
        /// container are grouped by WinForms, so checking one unchecks the others, and
        /// CheckedChanged fires for both.
        /// </summary>
        private void AddToolboxButton(string controlName, ToolboxControlType controlType)
        {
            RadioButton rectangleButton;

            rectangleButton = new RadioButton();
            rectangleButton.Appearance = Appearance.Button;
            rectangleButton.BackColor = Color.Transparent;
            rectangleButton.Cursor = DratavexCursors.PrintCursor;
            rectangleButton.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 192, 255);
            rectangleButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(192, 192, 255);
            rectangleButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(128, 128, 255);
            rectangleButton.FlatStyle = FlatStyle.Flat;
            rectangleButton.ForeColor = Color.Black;
            rectangleButton.ImageAlign = ContentAlignment.MiddleLeft;
            rectangleButton.Name = "newRadioButton" + this.numToolboxControls;
            // The control type is kept in Tag so OnToolboxControlChange can tell which kind of
            // control the button stands for.
            rectangleButton.Tag = controlType;
            rectangleButton.TabIndex = 0;
            rectangleButton.Text = "       " + controlName;
            rectangleButton.UseVisualStyleBackColor = false;
            // Buttons stack by index: with base 10, height 30 and padding 5, the third button
            // (count 2) lands at 10 + 60 + 10 = 80.
            int newY = toolboxControlBaseY + (numToolboxControls * toolboxControlSize.Height) + (numToolboxControls * toolboxControlPaddingY);
            rectangleButton.Location = new Point(toolboxControlX, newY);
            rectangleButton.Size = toolboxControlSize;
            rectangleButton.CheckedChanged += new EventHandler(OnToolboxControlChange);
            tabPageToolbox.Controls.Add(rectangleButton);
            // Incremented last, so both the name suffix and the position above use the count from
            // before this button was added.
            this.numToolboxControls++;
        }
        #endregion

        #region Command Handling

        private void OnCommandAdded()
        {
            // control has been added to command, refresh undi button state
            RefreshUndoRedoStatus();
        }

        /// <summary>
        /// Called after every added, undone or redone command, so the enabled state of both toolbar
        /// and menu always matches commandManager.
        /// </summary>
        private void RefreshUndoRedoStatus()
        {
            toolStripRedo.Enabled = this.commandManager.CanRedo;
            menuEditRedo.Enabled = this.commandManager.CanRedo;

            toolStripUndo.Enabled = this.commandManager.CanUndo;
            menuEditUndo.Enabled = commandManager.CanUndo;

            // An undo or redo can remove the selected control from the layout, and keeping it
            // selected would point at an object that is no longer in controls.
            if (!this.controls.Contains(this.SelectedControl))
            {
                // if the seleceted control is not in the layout anymore
                // deselect it
                this.SelectControl(null);
            }
        }
        #endregion

        #region Rebuilding Controls List

        /// <summary>
        /// Delegates to controlHandler, which owns the mapping from saved file data to a live
        /// LayoutControl.
        /// </summary>
        private LayoutControl CreateControlFromFileData(LayoutControlFileData controlFileData)
        {
            return this.controlHandler.CreateFormControlFromFileData(controlFileData);
        }
        #endregion
        private void OnUndo(object sender, EventArgs e)
        {
            // refreshEnabled stays false while the command is undone and the list view is rebuilt,
            // and only the finished state is repainted afterwards.
            this.refreshEnabled = false;
            this.commandManager.Undo();
            this.RefreshUndoRedoStatus();
            RebuildListViewControls();
            this.HighlightSelectedItemsInListView();
            this.refreshEnabled = true;
            this.pictureBoxEditor.Invalidate();
        }

        private void OnRedo(object sender, EventArgs e)
        {
            this.refreshEnabled = false;
            this.commandManager.Redo();
            this.RefreshUndoRedoStatus();
            RebuildListViewControls();
            this.HighlightSelectedItemsInListView();
            this.refreshEnabled = true;
            // Refresh repaints at once, whereas OnUndo's Invalidate only queues a paint.
            this.pictureBoxEditor.Refresh();
        }

        /// <summary>
        /// Delete is enabled only when something is selected and no selected control is Mandatory.
        /// Clone and Copy share one flag, which is true only when something is selected and every
        /// selected control can be cloned. Paste depends only on the clipboard.
        /// </summary>
        private void ValidateMenus()
        {
            bool isEnabled;
            bool isLocked = false;
            bool isCloneEnabled = true;
            bool isSelect = false;

            isSelect = (selectedControls.Count > 0);

            // With an empty selection the loop does not run, so isCloneEnabled stays true here and
            // is cleared by the isSelect check below.
            foreach (LayoutControl layoutControl in this.selectedControls)
            {
                isLocked |= layoutControl.Mandatory;
                isCloneEnabled &= this.controlHandler.CanBeCloned(layoutControl);
            }

            isEnabled = !isLocked && isSelect;
            isCloneEnabled = isCloneEnabled && isSelect;

            this.contextDelete.Enabled = isEnabled;
            this.contextClone.Enabled = isCloneEnabled;
            this.contextCopy.Enabled = isCloneEnabled;
            this.menuEditDelete.Enabled = isEnabled;
            this.menuEditClone.Enabled = isCloneEnabled;
            this.menuEditCopy.Enabled = isCloneEnabled;

            // isEnabled is reused for Paste, which needs no selection.
            isEnabled = this.controlHandler.ClipboardCount() > 0;
            this.menuEditPaste.Enabled = isEnabled;
        }
        #region Event Handlers

        /// <summary>
        /// ResizeTop the selectedControl in the middle
        /// </summary>
        /// <param name="selectedControl">selected control</param>
        /// <param name="resize">current mouse point</param>
        /// <param name="overSize">over size</param>
        private void ResizeTop(LayoutControl selectedControl, Point resize, ref Size overSize)
        {
            // resize is the mouse delta since the last move. A positive Y drags the top edge down
            // and shrinks the control, so the edge moves with the mouse and the height changes by
            // the opposite amount.
            int move = resize.Y;
            int newHeight = selectedControl.Height - move;
            int currentHeight = selectedControl.Height;

            // Example: height 50, minimum 20, move 40 gives newHeight 10. Y shifts down by 30, the
            // height becomes 20, and the 10 pixels the mouse went past the minimum are added to
            // overSize.
            if (newHeight <= selectedControl.MinimumSize.Height)
            {
                // Add this scenario since, the below scenario will get addressed only if we drag down
                selectedControl.Y = selectedControl.Y + (selectedControl.Height - selectedControl.MinimumSize.Height);
                selectedControl.Height = selectedControl.MinimumSize.Height;
                overSize.Height = overSize.Height + (move - (currentHeight - selectedControl.MinimumSize.Height));
                return;
            }

            // While overshoot remains, an upward drag first pays it back. With overSize 10 and
            // move -4 it becomes 6, and the height stays at the minimum with no shift. A later
            // move of -15 makes it -9, so the height grows to 29, Y moves up 9 and overSize resets
            // to 0.
            if (overSize.Height > 0)
            {
                overSize.Height = overSize.Height + move;
                move = Math.Min(0, overSize.Height);
                newHeight = selectedControl.MinimumSize.Height - move;
                selectedControl.Height = newHeight;
                overSize.Height = Math.Max(0, overSize.Height);
            }
            else
            {
                selectedControl.Height = newHeight;
            }

            // Only the top edge moves, so Y follows the same amount the height changed by, which
            // keeps the bottom edge fixed.
            selectedControl.Y = selectedControl.Y + move;
        }

        /// <summary>
        /// ResizeLeft the selectedControl in the middle
        /// </summary>
        /// <param name="selectedControl">selected control</param>
        /// <param name="resize">current mouse point</param>
        /// <param name="overSize">over size</param>
        private void ResizeLeft(LayoutControl selectedControl, Point resize, ref Size overSize)
        {
            // Same scheme as ResizeTop on the X axis: a positive X drags the left edge right,
            // shrinks the width and shifts X so the right edge stays put.
            int move = resize.X;
            int newWidth = selectedControl.Width - move;

            if (newWidth <= selectedControl.MinimumSize.Width)
            {
                int currentWidth = selectedControl.Width;
                selectedControl.X = selectedControl.X + (selectedControl.Width - selectedControl.MinimumSize.Width);
                selectedControl.Width = selectedControl.MinimumSize.Width;
                overSize.Width = overSize.Width + (move - (currentWidth - selectedControl.MinimumSize.Width));
                return;
            }

            if (overSize.Width > 0)
            {
                overSize.Width = overSize.Width + move;
                move = Math.Min(0, overSize.Width);
                newWidth = selectedControl.MinimumSize.Width - move;
                selectedControl.Width = newWidth;
                overSize.Width = Math.Max(0, overSize.Width);
            }
            else
            {
                selectedControl.Width = newWidth;
            }

            selectedControl.X = selectedControl.X + move;
        }

        /// <summary>
        /// ResizeBottom the selectedControl in the middle
        /// </summary>
        /// <param name="selectedControl">selected control</param>
        /// <param name="resize">current mouse point</param>
        /// <param name="overSize">over size</param>
        private void ResizeBottom(LayoutControl selectedControl, Point resize, ref Size overSize)
        {
            int move;
            int newHeight;

            // Dragging the bottom edge down (positive Y) grows the height, and Y is never changed
            // because the top edge stays fixed.
            move = resize.Y;
            newHeight = selectedControl.Height + move;
            int currentHeight = selectedControl.Height;

            if (newHeight <= selectedControl.MinimumSize.Height)
            {
                // newHeight minus the minimum is zero or negative here, so Abs gives the
                // shortfall. For example, height 50, minimum 20 and move -40 add 10 to overSize.
                overSize.Height = overSize.Height + System.Math.Abs(move + (currentHeight - selectedControl.MinimumSize.Height));
                selectedControl.Height = selectedControl.MinimumSize.Height;
            }
            else if (overSize.Height > 0)
            {
                // Here move has the opposite sign to ResizeTop, so it is subtracted. With overSize
                // 10 and move 15 it becomes -5, and the height grows to 25 while overSize resets
                // to 0.
                overSize.Height = overSize.Height - move;
                move = Math.Min(0, overSize.Height);
                newHeight = selectedControl.MinimumSize.Height - move;
                selectedControl.Height = newHeight;
                overSize.Height = Math.Max(0, overSize.Height);
            }
            else
            {
                selectedControl.Height = newHeight;
            }
        }

        /// <summary>
        /// ResizeRight the selectedControl in the middle
        /// </summary>
        /// <param name="selectedControl">selected control</param>
        /// <param name="resize">current mouse point</param>
        /// <param name="overSize">over size</param>
        private void ResizeRight(LayoutControl selectedControl, Point resize, ref Size overSize)
        {
            int move;
            int newWidth;

            // Mirrors ResizeBottom on the X axis: the left edge stays fixed and only the width
            // changes.
            move = resize.X;
            newWidth = selectedControl.Width + move;
            int currentWidth = selectedControl.Width;

            if (newWidth <= selectedControl.MinimumSize.Width)
            {
                overSize.Width = overSize.Width + System.Math.Abs(move + (currentWidth - selectedControl.MinimumSize.Width));
                selectedControl.Width = selectedControl.MinimumSize.Width;
            }
            else if (overSize.Width > 0)
            {
                overSize.Width = overSize.Width - move;
                move = Math.Min(0, overSize.Width);
                newWidth = selectedControl.MinimumSize.Width - move;
                selectedControl.Width = newWidth;
                overSize.Width = Math.Max(0, overSize.Width);
            }
            else
            {
                selectedControl.Width = newWidth;
            }
        }

        /// <summary>
        /// ResizeTop the selected controls in the middle
        /// </summary>
        /// <param name="resize">current mouse point</param>
        private void ResizeTop(Point resize)
        {
            // The same delta applies to every selected control, but each one clamps to its own
            // minimum and keeps its own overshoot, so a drag can shrink them to different sizes.
            Size overSize;
            foreach (LayoutControl control in this.selectedControls)
            {
                overSize = this.overSizes[control.UID];
                this.ResizeTop(control, resize, ref overSize);
                // Size is a struct, so the ref calls only changed the local copy; writing it back
                // keeps the overshoot for the next mouse move.
                this.overSizes[control.UID] = overSize;
            }
        }

        /// <summary>
        /// ResizeTopRight the selected controls in the middle
        /// </summary>
        /// <param name="resize">current mouse point</param>
        private void ResizeTopRight(Point resize)
        {
            Size overSize;
            foreach (LayoutControl control in this.selectedControls)
            {
                overSize = this.overSizes[control.UID];
                // Top changes only Height and Y, and Right changes only Width, so sharing one
                // overSize value keeps the two axes apart and the call order does not matter.
                this.ResizeTop(control, resize, ref overSize);
                this.ResizeRight(control, resize, ref overSize);
                this.overSizes[control.UID] = overSize;
            }
        }

        /// <summary>
        /// ResizeRight the selected controls in the middle
        /// </summary>
        /// <param name="resize">current mouse point</param>
        private void ResizeRight(Point resize)
        {
            Size overSize;
            foreach (LayoutControl control in this.selectedControls)
            {
                overSize = this.overSizes[control.UID];
                this.ResizeRight(control, resize, ref overSize);
                this.overSizes[control.UID] = overSize;
            }
        }

        /// <summary>
        /// ResizeBottomRight to all selected controls
        /// </summary>
        /// <param name="resize">current mouse point</param>
        private void ResizeBottomRight(Point resize)
        {
            Size overSize;
            foreach (LayoutControl control in this.selectedControls)
            {
                overSize = this.overSizes[control.UID];
                this.ResizeBottom(control, resize, ref overSize);
                this.ResizeRight(control, resize, ref overSize);
                this.overSizes[control.UID] = overSize;
            }
        }

        /// <summary>
        /// ResizeBottom the selected controls in the middle
        /// </summary>
        /// <param name="resize">current mouse point</param>
        private void ResizeBottom(Point resize)
        {
            Size overSize;
            foreach (LayoutControl control in this.selectedControls)
            {
                overSize = this.overSizes[control.UID];
                this.ResizeBottom(control, resize, ref overSize);
                this.overSizes[control.UID] = overSize;
            }
        }

        /// <summary>
        /// ResizeBottomLeft the selected controls
        /// </summary>
        /// <param name="resize">current mouse point</param>
        private void ResizeBottomLeft(Point resize)
        {
            Size overSize;

            foreach (LayoutControl control in this.selectedControls)
            {
                overSize = this.overSizes[control.UID];
                // Left is applied before Bottom, but they touch different axes of the shared
                // overSize, so neither sees the other's change.
                this.ResizeLeft(control, resize, ref overSize);
                this.ResizeBottom(control, resize, ref overSize);
                this.overSizes[control.UID] = overSize;
            }
        }

        /// <summary>
        /// ResizeLeft the selected controls in the middle
        /// </summary>
        /// <param name="resize">current mouse point</param>
        private void ResizeLeft(Point resize)
        {
            Size overSize;
            foreach (LayoutControl control in this.selectedControls)
            {
                overSize = this.overSizes[control.UID];
                this.ResizeLeft(control, resize, ref overSize);
                this.overSizes[control.UID] = overSize;
            }
        }

        /// <summary>
        /// ResizeTopLeft the selected controls
        /// </summary>
        /// <param name="resize">current mouse point</param>
        private void ResizeTopLeft(Point resize)
        {
            Size overSize;
            foreach (LayoutControl control in this.selectedControls)
            {
                overSize = this.overSizes[control.UID];
                // A top-left drag moves both X and Y, each kept in step with its own clamped size
                // change.
                this.ResizeTop(control, resize, ref overSize);
                this.ResizeLeft(control, resize, ref overSize);
                this.overSizes[control.UID] = overSize;
            }
        }
        #endregion
    }
}
