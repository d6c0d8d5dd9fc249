/*
 * Menu and layout actions for the layout editor's canvas, where every change to the controls is
 * wrapped in a command object and handed to DoCommand. The four vertical-spacing methods share one
 * pattern: SortSelectedByY fills a list, the entries before SelectedControl's index are treated as
 * lying above it and those after as below, and SelectedControl itself stays fixed as the anchor.
 * Each method builds a per-control vertical offset (target Y minus current Y, carried in a Size's
 * Height) and passes the controls and offsets to a MultiControlMoveCommand. Clone, copy, paste,
 * delete, select-all and z-order handlers act on the same selection state. DoCommand wires
 * redraws, runs the command through commandManager and resyncs the controls list view.
 */
namespace JalleNix
{
        using System;
        using System.Collections.Generic;
        using System.Drawing;
        using System.Windows.Forms;

        using Dratavex.IO;
        using Dratavex.Utils;

        /// <summary>
        /// Layout/Template Editor Form
        /// </summary>
        public partial class LayoutEditorForm
        {
                /// <summary>
                /// Sets the toolbox layout constants (left margin, first row offset, row gap and
                /// button size, all in pixels) and the black pen used for the drag-select
                /// rectangle, once for all editor instances.
                /// </summary>
                static LayoutEditorForm()
                {
                        toolboxControlX = 6;
                        toolboxControlBaseY = 6;
                        toolboxControlPaddingY = 6;
                        toolboxControlSize = new Size(199, 24);
                        dragSelectPen = new Pen(Brushes.Black);
                }

                #region ControlLayout

                /// <summary>
                /// Makes every gap between neighbouring selected controls exactly defaultSpacing,
                /// packing them outward from SelectedControl. Worked example with defaultSpacing 10
                /// and the anchor at Y=100, height 20: a control above with height 30 at Y=40 gets
                /// target 100-10-30=60, offset +20, so its bottom sits at 90, 10 above the anchor.
                /// A control below at Y=150 gets target 100+10+20=130, offset -20. Unlike
                /// DecreaseVerticalSpacing, the command is issued even when there is nothing to
                /// move.
                /// </summary>
                private void MakeVerticalSpacingEqual()
                {
                        List<LayoutControl> sortedControls;
                        List<Size> sizes;
                        List<LayoutControl> newProps;

                        int startIndex;
                        int yPos;
                        int i;

                        LayoutControl newControl;
                        Size size;
                        BaseCommand command;

                        // Cleared while offsets are computed and the command runs, then set back
                        // before one Invalidate repaints the editor.
                        refreshEnabled = false;

                        sortedControls = new List<LayoutControl>();
                        SortSelectedByY(sortedControls);
                        sizes = new List<Size>();
                        newProps = new List<LayoutControl>();

                        // Running bottom edge for the upward walk: starts one gap above the
                        // anchor's top.
                        yPos = SelectedControl.Y - defaultSpacing;

                        // If SelectedControl is not in the list IndexOf gives -1, so this loop
                        // starts at -2 and does nothing, while the downward loop below starts at 0
                        // and processes every entry.
                        startIndex = sortedControls.IndexOf(SelectedControl) - 1;
                        for (i = startIndex; i >= 0; i--)
                        {
                                size = new Size();
                                // Subtracting the height first turns the running bottom edge into
                                // this control's target top, so the control ends exactly one gap
                                // above the control handled before it.
                                yPos -= sortedControls[i].Height;
                                size.Height = yPos - sortedControls[i].Y;

                                newProps.Add(sortedControls[i]);
                                sizes.Add(size);

                                // Leaves a gap above the control just placed, ready for the next
                                // control up.
                                yPos -= defaultSpacing;
                        }

                        startIndex = sortedControls.IndexOf(SelectedControl) + 1;
                        // Running top edge for the downward walk: one gap below the anchor's
                        // bottom edge.
                        yPos = SelectedControl.Y + defaultSpacing + SelectedControl.Height;

                        for (i = startIndex; i < sortedControls.Count; i++)
                        {
                                newControl = sortedControls[i];
                                size = new Size();
                                size.Height = yPos - newControl.Y;
                                newProps.Add(newControl);
                                sizes.Add(size);

                                // The next control's target top is this control's target top plus
                                // its height and one gap.
                                yPos += defaultSpacing + newControl.Height;
                        }

                        command = new MultiControlMoveCommand(newProps, sizes);

                        DoCommand(command);

                        refreshEnabled = true;
                        pictureBoxEditor.Invalidate();
                }

                /// <summary>
                /// Widens every gap by defaultSpacing without changing control heights: the k-th
                /// control away from the anchor moves k*defaultSpacing outward. With defaultSpacing
                /// 10, the three controls above move by -10, -20 and -30, and the two below move by
                /// +10 and +20, so each neighbouring pair drifts 10 further apart.
                /// </summary>
                private void IncreaseVerticalSpacing()
                {
                        List<LayoutControl> sortedControls;
                        List<Size> sizes;
                        List<LayoutControl> newProps;

                        int startIndex;
                        int yPos;
                        int i;

                        LayoutControl newControl;
                        Size size;
                        BaseCommand command;

                        refreshEnabled = false;

                        sortedControls = new List<LayoutControl>();
                        SortSelectedByY(sortedControls);
                        sizes = new List<Size>();
                        newProps = new List<LayoutControl>();

                        startIndex = sortedControls.IndexOf(SelectedControl);

                        // Here yPos is a step counter, not a coordinate: it is the distance in
                        // controls from the anchor.
                        yPos = 1;

                        for (i = startIndex - 1; i >= 0; i--)
                        {
                                size = new Size();
                                // A negative offset moves controls above the anchor further up.
                                size.Height = -defaultSpacing * yPos;

                                newProps.Add(sortedControls[i]);
                                sizes.Add(size);

                                yPos++;
                        }

                        // The counter restarts so the first control below the anchor also moves by
                        // a single step.
                        yPos = 1;

                        for (i = startIndex + 1; i < sortedControls.Count; i++)
                        {
                                newControl = sortedControls[i];
                                size = new Size();
                                size.Height = defaultSpacing * yPos;
                                newProps.Add(newControl);
                                sizes.Add(size);

                                yPos++;
                        }

                        command = new MultiControlMoveCommand(newProps, sizes);

                        DoCommand(command);

                        refreshEnabled = true;
                        pictureBoxEditor.Invalidate();
                }

                /// <summary>
                /// Narrows gaps by moving the k-th control on each side k*defaultSpacing toward the
                /// anchor. Each move is clamped so a control's top never crosses the anchor's top.
                /// Example with defaultSpacing 10 and the anchor at Y=100: a control above at Y=95
                /// would move +10 to 105, which is past 100, so its offset becomes 5 and it stops
                /// at Y=100. Controls whose Y already equals the anchor's are skipped and do not
                /// advance the step count.
                /// </summary>
                private void DecreaseVerticalSpacing()
                {
                        List<LayoutControl> sortedControls;
                        List<Size> sizes;
                        List<LayoutControl> newProps;

                        int startIndex;
                        int yPos;
                        int i;

                        LayoutControl current;
                        Size size;
                        BaseCommand command;

                        refreshEnabled = false;

                        sortedControls = new List<LayoutControl>();
                        SortSelectedByY(sortedControls);
                        sizes = new List<Size>();
                        newProps = new List<LayoutControl>();

                        startIndex = sortedControls.IndexOf(SelectedControl);

                        yPos = 1;

                        for (i = startIndex - 1; i >= 0; i--)
                        {
                                current = sortedControls[i];

                                // Controls level with the anchor are left out entirely, so the
                                // next one is still treated as the first step.
                                if (current.Y != SelectedControl.Y)
                                {
                                        size = new Size();
                                        size.Height = defaultSpacing * yPos;

                                        yPos++;

                                        // The clamp compares top edges only. Heights are ignored,
                                        // so a tall control can still end up overlapping the
                                        // anchor.
                                        if (current.Y + size.Height >= SelectedControl.Y)
                                        {
                                                // Sets the offset so the control's top lands exactly
                                                // on the anchor's Y.
                                                size.Height = SelectedControl.Y - current.Y;
                                        }

                                        newProps.Add(current);
                                        sizes.Add(size);
                                }
                        }

                        yPos = 1;

                        for (i = startIndex + 1; i < sortedControls.Count; i++)
                        {
                                current = sortedControls[i];

                                if (current.Y != SelectedControl.Y)
                                {
                                        size = new Size();
                                        size.Height = -defaultSpacing * yPos;

                                        yPos++;

                                        // Mirror of the upward clamp: a control below is stopped
                                        // at the anchor's Y rather than moving past it.
                                        if (current.Y + size.Height <= SelectedControl.Y)
                                        {
                                                size.Height = SelectedControl.Y - current.Y;
                                        }

                                        newProps.Add(current);
                                        sizes.Add(size);
                                }
                        }

                        // When every other control shares the anchor's Y, no offsets exist and no
                        // command is issued, so nothing reaches the undo history.
                        if (sizes.Count > 0)
                        {
                                command = new MultiControlMoveCommand(newProps, sizes);

                                DoCommand(command);
                        }

                        refreshEnabled = true;
                        pictureBoxEditor.Invalidate();
                }

                /// <summary>
                /// Closes all gaps, stacking the selected controls edge to edge around the anchor.
                /// Example with the anchor at Y=100, height 20: a control above with height 30 gets
                /// target top 70, and the next one above with height 10 gets 60. The first control
                /// below gets target 120, and the next gets 120 plus the first one's height.
                /// </summary>
                private void RemoveVerticalSpacing()
                {
                        List<LayoutControl> sortedControls;
                        List<Size> sizes;
                        List<LayoutControl> newProps;

                        int startIndex;
                        int yPos;
                        int i;

                        Size size;
                        LayoutControl newControl;
                        BaseCommand command;

                        refreshEnabled = false;

                        sortedControls = new List<LayoutControl>();
                        SortSelectedByY(sortedControls);
                        sizes = new List<Size>();
                        newProps = new List<LayoutControl>();

                        startIndex = sortedControls.IndexOf(SelectedControl);

                        yPos = (int)SelectedControl.Y;

                        for (i = startIndex - 1; i >= 0; i--)
                        {
                                size = new Size();
                                newControl = sortedControls[i];

                                // Subtracting the height converts the running top edge into this
                                // control's target top, so its bottom touches the control placed
                                // before it.
                                yPos -= newControl.Height;

                                size.Height = yPos - newControl.Y;

                                newProps.Add(newControl);
                                sizes.Add(size);
                        }

                        // The downward walk starts at the anchor's bottom edge, with no gap.
                        yPos = (int)(SelectedControl.Y + SelectedControl.Height);

                        for (i = startIndex + 1; i < sortedControls.Count; i++)
                        {
                                size = new Size();
                                newControl = sortedControls[i];

                                size.Height = yPos - newControl.Y;

                                newProps.Add(newControl);
                                sizes.Add(size);

                                yPos += newControl.Height;
                        }

                        command = new MultiControlMoveCommand(newProps, sizes);

                        DoCommand(command);

                        refreshEnabled = true;
                        pictureBoxEditor.Invalidate();
                }

                #endregion

                #region ControlMenu

                /// <summary>
                /// Chooses a clone command by selection shape. More than one selected control gives
                /// a multi-clone. A single localised text box is cloned with the current scene's
                /// string table and the journey's current locale, so its text entries can be
                /// handled too. Anything else uses the plain clone. With a selection count of 0 or
                /// 1, the decision rests on SelectedControl alone.
                /// </summary>
                private void CloneSelectedControls()
                {
                        BaseCommand command;

                        if (selectedControls.Count > 1)
                        {
                                command = new MultiCloneControlCommand(this, controlHandler, controls, overSizes, selectedControls);
                        }
                        else if (SelectedControl is LayoutLocalisedTextBox)
                        {
                                LocalisedStringTable lst = MainForm.CurrentSceneFile.LocalisedStringTable;
                                Guid     currLocaleGuid = MainForm.CurrentJourneyFile.CurrentLocaleGuid;

                                command = new CloneLocalisedTextBoxCommand(this, controlHandler, 
                                   controls, overSizes, lst, currLocaleGuid, (LayoutLocalisedTextBox)SelectedControl);
                        }
                        else
                        {
                                command = new CloneControlCommand(this, controlHandler, controls, overSizes, SelectedControl);
                        }

                        DoCommand(command);
                }

                /// <summary>
                /// The clipboard is emptied first, so a copy replaces rather than extends any
                /// earlier copy. After that, Paste is enabled.
                /// </summary>
                private void CopySelectedControls()
                {
                        controlHandler.ClearClipboard();
                        controlHandler.AddControlsToClipboard(selectedControls);
                        menuEditPaste.Enabled = true;
                }

                /// <summary>
                /// Pastes the controls returned by controlHandler.CloneClipboard() as a single
                /// undoable add, so one undo removes the whole paste.
                /// </summary>
                private void PasteSelectedControls()
                {
                        BaseCommand command;

                        command = new MultiAddControlCommand(this, controls, overSizes, controlHandler.CloneClipboard());

                        DoCommand(command);
                }

                /// <summary>
                /// Delete selected control(s)
                /// </summary>
                private void DeleteSelectedControls()
                {
                        MultiControlDeleteCommand command;
                        LabelSlotDeleteCommand labelSlotCommand;
                        ControlDeleteCommand controlCommand;

                        // Multi-selection is deleted as a group. A single label slot gets its own
                        // delete command, and every other single control uses the generic one. In
                        // each branch the command is built before the selection is cleared, and
                        // the selection is cleared before DoCommand rebuilds and highlights the
                        // list view.
                        if (selectedControls.Count > 1)
                        {
                                command = new MultiControlDeleteCommand(controls, overSizes, selectedControls);
                                SelectControl(null);
                                DoCommand(command);
                        }
                        else
                        {
                                if (SelectedControl is LayoutLabelSlot)
                                {
                                        labelSlotCommand = new LabelSlotDeleteCommand(controls, overSizes, (LayoutLabelSlot)SelectedControl);
                                        SelectControl(null);
                                        DoCommand(labelSlotCommand);
                                }
                                else
                                {
                                        controlCommand = new ControlDeleteCommand(controls, overSizes, SelectedControl);
                                        SelectControl(null);
                                        DoCommand(controlCommand);
                                }
                        }

                        // With nothing selected after a delete, the mouse goes back to selection
                        // mode.
                        mouseMode = MouseMode.SelectingControl;
                }

                /// <summary>
                /// Select all controls
                /// </summary>
                private void SelectAllControls()
                {
                        // Clears any existing selection first, so the result is exactly the full
                        // control set with no duplicates from earlier selections.
                        SelectControl(null);

                        foreach (LayoutControl control in controls)
                        {
                                AddSelectedControl(control);
                        }

                        HighlightSelectedItemsInListView();

                        // An empty layout leaves nothing selected, so the mouse stays in selection
                        // mode instead of entering the control-selected state.
                        if (selectedControls.Count > 0)
                        {
                                mouseMode = MouseMode.ControlSelected;
                        }
                        else
                        {
                                mouseMode = MouseMode.SelectingControl;
                        }

                        pictureBoxEditor.Invalidate();
                }

                /// <summary>
                /// On select all event
                /// </summary>
                private void OnSelectAllControls(object sender, EventArgs e)
                {
                        SelectAllControls();
                }

                /// <summary>
                /// On delete event
                /// </summary>
                private void OnDeleteSelectedControl(object sender, EventArgs e)
                {
                        DeleteSelectedControls();
                }

                /// <summary>
                /// On clone control event
                /// </summary>
                private void OnCloneSelectedControl(object sender, EventArgs e)
                {
                        CloneSelectedControls();
                }

                /// <summary>
                /// On copy control event
                /// </summary>
                private void OnCopySelectedControl(object sender, EventArgs e)
                {
                        CopySelectedControls();
                }

                /// <summary>
                /// On paste control event
                /// </summary>
                private void OnPasteControl(object sender, EventArgs e)
                {
                        PasteSelectedControls();
                }

                /// <summary>
                /// On bring to front control event
                /// </summary>
                private void OnBringSelectedControlToFront(object sender, EventArgs e)
                {
                        // The z-order handlers here and below act on SelectedControl only, not on
                        // every member of a multi-selection.
                        BaseCommand command;

                        command = new ControlBringToFrontCommand(controls, SelectedControl);

                        DoCommand(command);
                }

                /// <summary>
                /// On send control to back event
                /// </summary>
                private void OnSendSelectedControlToBack(object sender, EventArgs e)
                {
                        BaseCommand command;

                        command = new ControlSendToBackCommand(controls, SelectedControl);

                        DoCommand(command);
                }

                private void OnBringControlForward(object sender, EventArgs e)
                {
                        BaseCommand command;

                        command = new ControlBringForwardCommand(controls, SelectedControl);

                        DoCommand(command);
                }

                private void OnSendControlBackward(object sender, EventArgs e)
                {
                        BaseCommand command;

                        command = new ControlSendBackwardCommand(controls, SelectedControl);

                        DoCommand(command);
                }

                #endregion

                /// <summary>
                /// On change tab event
                /// </summary>
                public void OnTabChange(object sender, TabControlEventArgs e)
                {
                        // The list view is rebuilt only when the Controls tab becomes visible. It
                        // is then given focus and its highlight is resynced with the canvas
                        // selection.
                        if (e.TabPage == tabPageControls)
                        {
                                RebuildListViewControls();
                                listViewControls.Select();
                                HighlightSelectedItemsInListView();
                        }
                }

                /// <summary>
                /// Handles command execution.  This method is used to process all command 
                /// updates to the UI 
                /// </summary>
                /// <param name="command"></param>
                internal void DoCommand(BaseCommand command)
                {
                        // Attaching RedrawCanvas to both events makes undo and redo repaint the
                        // canvas as well. Because the handlers are attached before the manager
                        // call, any OnDo raised during that call also reaches RedrawCanvas.
                        command.OnDo += RedrawCanvas;
                        command.OnUndo += RedrawCanvas;
                        commandManager.DoCommand(command);

                        // Every command can add, remove or reorder controls, so the list view is
                        // rebuilt from scratch and the current selection is re-highlighted after
                        // each command.
                        RebuildListViewControls();
                        listViewControls.Refresh();

                        HighlightSelectedItemsInListView();
                }
        }
}
