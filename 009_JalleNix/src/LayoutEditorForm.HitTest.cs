/*
 * Turns left-button releases on the layout editor canvas into edits, and answers hit-test
 * questions about which controls or resize grips lie under a point. The mouse-up handler branches
 * on the shared mouseMode: it finishes a drag-move, a resize, a new-control rectangle or a
 * rubber-band selection. Each finished edit is wrapped in a command object and passed to
 * DoCommand. Around the move and resize branches, refreshEnabled is cleared so RedrawCanvas skips
 * repainting. The hit-test helpers walk the shared controls list in list order; single-result
 * lookups let the last match win, and the grip lookup returns the first match.
 */
using System;
using System.Collections.Generic;
using Dratavex.Theme;
using System.Windows.Forms;
using Dratavex.Utils;
using System.Drawing;
using System.Drawing.Imaging;
using Dratavex.IO;

namespace JalleNix
{
    public partial class LayoutEditorForm : Dratavex.Theme.Form
    {
        #region UI Event Handlers

        /// <summary>
        /// Completes the current mouse operation when the left mouse button is released
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">mouse event args</param>
        void pictureBoxEditor_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a left-button release finishes an operation. lastKnownMousePosition is still
            // updated at the end for every button.
            if (e.Button == MouseButtons.Left)
            {
                // mouseMode is set by the other mouse handlers; each branch that finishes an edit
                // sets it back to a selection mode.
                switch (mouseMode)
                {
                    // A plain selection click has nothing to finish on release.
                    case MouseMode.SelectingControl:
                        break;
                    case LayoutEditorForm.MouseMode.ControlSelected:
                        break;
                    case LayoutEditorForm.MouseMode.MovingSelectedControl:
                        // Offset moved during the drag, measured on SelectedControl only. Example:
                        // it started at (10,20) and is now at (25,18), giving a size of (15,-2).
                        Size size = new Size(SelectedControl.X - locationAtStartOfMove.X, SelectedControl.Y - locationAtStartOfMove.Y);
                        // Avoid adding a command if it's just a single click
                        if (size.Height != 0 || size.Width != 0)
                        {
                            // While false, RedrawCanvas does nothing, so the controls are not
                            // repainted while they are temporarily moved back.
                            refreshEnabled = false;
                            List<LayoutControl> selectedNewControls = new List<LayoutControl>();
                            // Each selected control is put back at its pre-drag position before
                            // the command is built; the command is given the same size offset.
                            // With the example, X becomes 25-15=10 and Y becomes 18-(-2)=20. This
                            // assumes every selected control moved by the same offset as
                            // SelectedControl.
                            foreach (LayoutControl control in selectedControls)
                            {
                                control.X = control.X - size.Width;
                                control.Y = control.Y - size.Height;
                                selectedNewControls.Add(control);
                            }
                            // With more than one control selected, the whole list goes into one
                            // command. Otherwise only SelectedControl is used.
                            if (selectedControls.Count > 1)
                            {
                                BaseCommand moveCommand = new MultiControlMoveCommand(selectedNewControls, size);
                                DoCommand(moveCommand);
                            }
                            else
                            {
                                BaseCommand moveCommand = new ControlMoveCommand(SelectedControl, size);
                                DoCommand(moveCommand);
                            }
                            refreshEnabled = true;
                        }
                        // The selection is kept, so a further drag can start straight away. This
                        // also applies to the zero-offset click that created no command.
                        mouseMode = LayoutEditorForm.MouseMode.ControlSelected;
                        break;
                    case LayoutEditorForm.MouseMode.ResizingSelectedControl:
                        // Unlike the move branch, there is no check for an unchanged size, so a
                        // resize command is issued even when the bounds did not change.
                        refreshEnabled = false;
                        int counter;
                        LayoutControl control1;
                        List<LayoutControl> newControls = new List<LayoutControl>();
                        List<Rectangle> newSizes = new List<Rectangle>();
                        // originalControlBounds is read by the same index as selectedControls, so
                        // it must hold one entry per selected control, in the same order.
                        // Otherwise the lookup is out of range or applies the wrong bounds.
                        for (counter = 0; counter < selectedControls.Count; counter++)
                        {
                            control1 = selectedControls[counter];
                            Rectangle originalBounds = originalControlBounds[counter];
                            // The bounds reached during the drag are saved first, and then the
                            // control is given back its original bounds. The command therefore
                            // starts from the pre-drag state and receives the final rectangles
                            // separately.
                            newSizes.Add(control1.Bounds);
                            control1.Bounds = originalBounds;
                            newControls.Add(control1);
                        }
                        BaseCommand resizeCommand;
                        if (selectedControls.Count > 1)
                        {
                            resizeCommand = new MultiControlResizeCommand(newControls, newSizes);
                        }
                        else
                        {
                            // Single selection passes the first recorded size together with
                            // SelectedControl, which is assumed to be the only entry in
                            // selectedControls.
                            resizeCommand = new ControlResizeCommand(SelectedControl, newSizes[0]);
                        }
                        DoCommand(resizeCommand);
                        refreshEnabled = true;
                        mouseMode = LayoutEditorForm.MouseMode.ControlSelected;
                        break;
                    case LayoutEditorForm.MouseMode.CreatingControl:
                        // The flag guards against a release that arrives without a creation drag
                        // having started; it is cleared before any command runs.
                        if (controlCreationInProgress)
                        {
                            // Builds a normalised rectangle from the two corners, whichever way
                            // the user dragged. Start (50,40) and last position (20,70) give X 20,
                            // Y 40, width 30, height 30. lastKnownMousePosition here still holds
                            // the previous mouse event's position, because this handler updates it
                            // only at its end.
                            Rectangle rect = new Rectangle(FirstSmallerThanSecond(creationStartPos.X, lastKnownMousePosition.X), FirstSmallerThanSecond(creationStartPos.Y, lastKnownMousePosition.Y), Math.Abs(creationStartPos.X - lastKnownMousePosition.X), Math.Abs(creationStartPos.Y - lastKnownMousePosition.Y));
                            controlCreationInProgress = false;
                            // Each case picks a unique name from a base name, builds the layout
                            // control and runs a matching create command with the shared controls
                            // and overSizes lists.
                            switch (currentControlType)
                            {
                                case ToolboxControlType.HudBitmapImage:
                                    string imageName4 = GetUniqueControlName("Image1");
                                    // The HUD bitmap image is given
                                    // MainForm.CurrentJourneyFile.HUDGuid as its id, not a fresh
                                    // Guid.
                                    LayoutHudBitmapImage hudImage4 = new LayoutHudBitmapImage(MainForm.CurrentJourneyFile.HUDGuid, imageName4, false);
                                    CreateHudBitmapImageCommand createHudImageCommand4 = new CreateHudBitmapImageCommand(this, controls, overSizes, hudImage4, rect);
                                    DoCommand(createHudImageCommand4);
                                    break;
                                case ToolboxControlType.HudAdvancedImage:
                                    string imageName3 = GetUniqueControlName("Image1");
                                    LayoutHudAdvancedImage hudImage3 = new LayoutHudAdvancedImage(Guid.NewGuid(), imageName3, false);
                                    CreateHudAdvancedImageCommand createHudAdvancedImageCommand = new CreateHudAdvancedImageCommand(this, controls, overSizes, hudImage3, rect);
                                    DoCommand(createHudAdvancedImageCommand);
                                    break;
                                case ToolboxControlType.HudLocalisedTextBox:
                                    string hudLocalisedTextBoxName = GetUniqueControlName("TextBox1");
                                    // Localised text boxes start with Guid.Empty as their third
                                    // argument. Their command also receives the scene's string
                                    // table and the journey's current locale.
                                    LayoutHudLocalisedTextBox hudLocalisedTextBox = new LayoutHudLocalisedTextBox(Guid.NewGuid(), hudLocalisedTextBoxName, Guid.Empty);
                                    LocalisedStringTable hudLocalisedStringTable = MainForm.CurrentSceneFile.LocalisedStringTable;
                                    Guid hudCurrentLocaleGuid = MainForm.CurrentJourneyFile.CurrentLocaleGuid;
                                    CreateHudLocalisedTextBoxCommand createHudLocalisedTextBoxCommand = new CreateHudLocalisedTextBoxCommand(hudLocalisedStringTable, hudCurrentLocaleGuid, this, controls, overSizes, hudLocalisedTextBox, rect);
                                    DoCommand(createHudLocalisedTextBoxCommand);
                                    break;
                                case ToolboxControlType.HudTextBox:
                                    string hudTextBoxName = GetUniqueControlName("TextBox1");
                                    LayoutHudTextBox hudTextBox = new LayoutHudTextBox(Guid.NewGuid(), hudTextBoxName, false, hudTextBoxName);
                                    CreateHudTextBoxCommand createHudTextBoxCommand = new CreateHudTextBoxCommand(this, controls, overSizes, hudTextBox, rect);
                                    DoCommand(createHudTextBoxCommand);
                                    break;
                                case ToolboxControlType.HudImage:
                                    string imageName2 = GetUniqueControlName("Image1");
                                    LayoutHudImage hudImage2 = new LayoutHudImage(Guid.NewGuid(), imageName2, false);
                                    CreateHudImageCommand createHudImageCommand2 = new CreateHudImageCommand(this, controls, overSizes, hudImage2, rect);
                                    DoCommand(createHudImageCommand2);
                                    break;
                                case ToolboxControlType.LabelItem:
                                    string labelItemName = GetUniqueControlName("LabelItem1");
                                    LayoutLabelItem labelItem = new LayoutLabelItem(Guid.NewGuid(), labelItemName, false);
                                    CreateLabelItemCommand createLabelItemCommand = new CreateLabelItemCommand(this, controls, overSizes, labelItem, rect);
                                    DoCommand(createLabelItemCommand);
                                    break;
                                case ToolboxControlType.LabelSlot:
                                    string labelSlotName = GetUniqueControlName("LabelSlot1");
                                    LayoutLabelSlot labelSlot = new LayoutLabelSlot(Guid.NewGuid(), labelSlotName, false);
                                    CreateLabelSlotCommand createLabelSlotCommand = new CreateLabelSlotCommand(this, controls, overSizes, labelSlot, rect);
                                    DoCommand(createLabelSlotCommand);
                                    break;
                                case ToolboxControlType.LocalisedTextBox:
                                    string localisedTextBoxName = GetUniqueControlName("TextBox1");
                                    // Same pattern as the HUD case above, using the same scene
                                    // string table and current locale.
                                    LayoutLocalisedTextBox localisedTextBox = new LayoutLocalisedTextBox(Guid.NewGuid(), localisedTextBoxName, Guid.Empty);
                                    LocalisedStringTable localisedStringTable = MainForm.CurrentSceneFile.LocalisedStringTable;
                                    Guid currentLocaleGuid = MainForm.CurrentJourneyFile.CurrentLocaleGuid;
                                    CreateLocalisedTextBoxCommand createLocalisedTextBoxCommand = new CreateLocalisedTextBoxCommand(localisedStringTable, currentLocaleGuid, this, controls, overSizes, localisedTextBox, rect);
                                    DoCommand(createLocalisedTextBoxCommand);
                                    break;
                                case ToolboxControlType.TextBox:
                                    string textBoxName = GetUniqueControlName("TextBox1");
                                    LayoutTextBox textBox = new LayoutTextBox(Guid.NewGuid(), textBoxName, false, textBoxName);
                                    CreateTextBoxCommand createTextBoxCommand = new CreateTextBoxCommand(this, controls, overSizes, textBox, rect);
                                    DoCommand(createTextBoxCommand);
                                    break;
                                case ToolboxControlType.BitmapImage:
                                    string imageName = GetUniqueControlName("Image1");
                                    LayoutBitmapImage bitmapImage = new LayoutBitmapImage(Guid.NewGuid(), imageName, false);
                                    CreateBitmapImageCommand createBitmapImageCommand = new CreateBitmapImageCommand(this, controls, overSizes, bitmapImage, rect);
                                    DoCommand(createBitmapImageCommand);
                                    break;
                                case ToolboxControlType.AdvancedImage:
                                    string imageName1 = GetUniqueControlName("Image1");
                                    LayoutAdvancedImage advancedImage = new LayoutAdvancedImage(Guid.NewGuid(), imageName1, false);
                                    CreateAdvancedImageCommand createAdvancedImageCommand = new CreateAdvancedImageCommand(this, controls, overSizes, advancedImage, rect);
                                    DoCommand(createAdvancedImageCommand);
                                    break;
                                case ToolboxControlType.Image:
                                    string physicalImageName = GetUniqueControlName("Image1");
                                    LayoutImage physicalImage = new LayoutImage(Guid.NewGuid(), physicalImageName, false);
                                    CreateImageCommand createImageCommand = new CreateImageCommand(this, controls, overSizes, physicalImage, rect);
                                    DoCommand(createImageCommand);
                                    break;
                                case ToolboxControlType.Button:
                                    string buttonName = GetUniqueControlName("OptionButton1");
                                    // The rectangle is only ever enlarged, width and height
                                    // separately, so a small or zero-size drag still gives a
                                    // button at least as large as its image.
                                    LayoutButton button = new LayoutButton(Guid.NewGuid(), buttonName, false);
                                    // Firstly, potentially increase width of button bounding rect to fit image width
                                    if (button.Image.Width > rect.Width)
                                        rect.Width = button.Image.Width;
                                    // Secondly, potentially increase height of button bounding rect to fit image height
                                    if (button.Image.Height > rect.Height)
                                        rect.Height = button.Image.Height;
                                    CreateButtonCommand createButtonCommand = new CreateButtonCommand(this, controls, overSizes, button, rect);
                                    DoCommand(createButtonCommand);
                                    break;
                                case ToolboxControlType.ProgressBar:
                                    string progressBarName = GetUniqueControlName("ProgressBar1");
                                    LayoutProgressBar progressBar = new LayoutProgressBar(Guid.NewGuid(), progressBarName, false);
                                    CreateProgressBarCommand createProgressBarCommand = new CreateProgressBarCommand(this, controls, overSizes, progressBar, rect);
                                    DoCommand(createProgressBarCommand);
                                    break;
                                case ToolboxControlType.BitmapProgressBar:
                                    string bitmapProgressBarName = GetUniqueControlName("ProgressBar1");
                                    LayoutBitmapProgressBar bitmapProgressBar = new LayoutBitmapProgressBar(Guid.NewGuid(), bitmapProgressBarName, false);
                                    CreateBitmapProgressBarCommand createBitmapProgressBarCommand = new CreateBitmapProgressBarCommand(this, controls, overSizes, bitmapProgressBar, rect);
                                    DoCommand(createBitmapProgressBarCommand);
                                    break;
                                case ToolboxControlType.TextInput:
                                    string textInputName = GetUniqueControlName("TextInput1");
                                    LayoutTextInput textInput = new LayoutTextInput(Guid.NewGuid(), textInputName, false);
                                    CreateTextInputCommand createTextInputCommand = new CreateTextInputCommand(this, controls, overSizes, textInput, rect);
                                    DoCommand(createTextInputCommand);
                                    break;
                                case ToolboxControlType.HudProgressBar:
                                    string hudProgressBarName = GetUniqueControlName("ProgressBar1");
                                    // Like the HUD bitmap image, this takes the journey's HUDGuid
                                    // as its id.
                                    LayoutHudProgressBar hudProgressBar = new LayoutHudProgressBar(MainForm.CurrentJourneyFile.HUDGuid, hudProgressBarName, false);
                                    CreateHudProgressBarCommand createHudProgressBarCommand = new CreateHudProgressBarCommand(this, controls, overSizes, hudProgressBar, rect);
                                    DoCommand(createHudProgressBarCommand);
                                    break;
                                case ToolboxControlType.HudBitmapProgressBar:
                                    string hudBitmapProgressBarName = GetUniqueControlName("ProgressBar1");
                                    LayoutHudBitmapProgressBar hudBitmapProgressBar = new LayoutHudBitmapProgressBar(Guid.NewGuid(), hudBitmapProgressBarName, false);
                                    CreateHudBitmapProgressBarCommand createHudBitmapProgressBarCommand = new CreateHudBitmapProgressBarCommand(this, controls, overSizes, hudBitmapProgressBar, rect);
                                    DoCommand(createHudBitmapProgressBarCommand);
                                    break;
                                default:
                                    // Reached for any toolbox type without a case above.
                                    // controlCreationInProgress has already been cleared, so the
                                    // exception leaves the form out of creation mode.
                                    throw new ApplicationException("Unable to create unrecognised control type");
                            }
                            // Creating one control switches the toolbox back to the select tool.
                            radioButtonSelect.Checked = true;
                            pictureBoxEditor.Invalidate();
                        }
                        break;
                    case LayoutEditorForm.MouseMode.DragSelecting:
                        // The release point closes the rubber-band rectangle that began at
                        // dragSelectStartPoint.
                        dragSelectEndPoint = e.Location;
                        // First, clear selection
                        SelectControl(null);
                        Rectangle selectionRect = BuildRectangleFromBoundingPoints(dragSelectStartPoint, dragSelectEndPoint);
                        // Next, find controls within the selection rect and add them
                        for (int i = controls.Count - 1; i >= 0; i--)
                        {
                            // Iterates from the end of the list towards the start. Each control
                            // whose Pick accepts the rectangle is added to the selection.
                            LayoutControl control3 = controls[i];
                            if (control3.Pick(selectionRect))
                            {
                                AddSelectedControl(control3);
                            }
                        }
                        // Brings the list view in line with the new selection.
                        HighlightSelectedItemsInListView();

                        // An empty rubber band leaves nothing selected, and the mode drops back to
                        // plain selecting.
                        if (selectedControls.Count > 0)
                            mouseMode = MouseMode.ControlSelected;
                        else
                            mouseMode = MouseMode.SelectingControl;
                        pictureBoxEditor.Invalidate();

                        break;
                    default:
                        break;
                }
            }
            // Recorded for every mouse button and every mode; the creation branch reads this value
            // on the next release.
            lastKnownMousePosition = e.Location;
        }

        /// <summary>
        /// Selects the control found at the given location
        /// </summary>
        /// <param name="location">where the mouse was clicked</param>
        void SelectControlAtLocation(Point location)
        {
            // First, check for and assign valid click-view control selection
            LayoutControl controlToSelect = GetControlAtLocation(location);
            // A click on empty canvas gives null here, which clears the selection.
            SelectControl(controlToSelect);
        }

        /// <summary>
        /// Hit-tests against all controls, with nothing excluded.
        /// </summary>
        LayoutControl GetControlAtLocation(Point location)
        {
            return GetControlAtLocation(location, new List<LayoutControl>());
        }

        /// <summary>
        /// Searches the form's own controls list, skipping the given controls.
        /// </summary>
        LayoutControl GetControlAtLocation(Point location, List<LayoutControl> controlsToExclude)
        {
            return GetControlAtLocation(location, controls, controlsToExclude);
        }

        /// <summary>
        /// The controls parameter hides the field of the same name, so callers can hit-test any
        /// list.
        /// </summary>
        LayoutControl GetControlAtLocation(Point location, List<LayoutControl> controls, List<LayoutControl> controlsToExclude)
        {
            // Stays null when no control matches, so the method returns null.
            LayoutControl controlToSelect = null;
            foreach (LayoutControl control in controls)
            {
                // The loop does not stop at the first hit, so the last matching control in list
                // order is returned.
                if (!controlsToExclude.Contains(control) && control.Pick(location))
                {
                    controlToSelect = control;
                }
            }
            return controlToSelect;
        }

        /// <summary>
        /// Returns every control whose Pick accepts the point, in list order, or an empty list.
        /// </summary>
        List<LayoutControl> GetControlsAtLocation(Point location)
        {
            List<LayoutControl> hoverControls = new List<LayoutControl>();
            foreach (LayoutControl control in controls)
            {
                if (control.Pick(location))
                {
                    hoverControls.Add(control);
                }
            }
            return hoverControls;
        }

        /// <summary>
        /// Tests the plain Bounds rectangle rather than Pick, and stops at the first hit.
        /// </summary>
        bool AnyControlAtPoint(Point pt)
        {
            bool anyControlAtPoint = false;
            foreach (LayoutControl control in controls)
            {
                Rectangle bounds = control.Bounds;
                if (bounds.Contains(pt))
                {
                    anyControlAtPoint = true;
                    break;
                }
            }
            return anyControlAtPoint;
        }

        /// <summary>
        /// Sets a control's mouse offset from the given location
        /// </summary>
        /// <param name="layoutControl">control for which the mouse is offset from</param>
        /// <param name="location">where the mouse was clicked</param>
        void SetControlsMouseOffset(LayoutControl layoutControl, Point location)
        {
            Point mouseOffset;
            // Point is a struct, so the property value is copied, changed and assigned back as a
            // whole.
            mouseOffset = layoutControl.MouseOffset;
            // Offset from the control's top-left corner to the click. A click at (110,205) on a
            // control at (100,200) gives (10,5).
            mouseOffset.X = location.X - layoutControl.X;
            mouseOffset.Y = location.Y - layoutControl.Y;
            layoutControl.MouseOffset = mouseOffset;
        }

        /// <summary>
        /// Returns the first value when it is smaller than the second, otherwise the second.
        /// </summary>
        int FirstSmallerThanSecond(int first, int second)
        {
            // Returns the lesser value; on a tie the second is returned, which is the same number.
            if (first < second)
            {
                return first;
            }
            return second;
        }
        #endregion UI Event Handlers

        /// <summary>
        /// Checks items in control list view according to currently selected scenegraph items
        /// </summary>
        void HighlightSelectedItemsInListView()
        {
            // The flag is set before and reset after the selection changes below.
            indirectControlsHighlight = true;
            foreach (ListViewItem item in listViewControls.Items)
            {
                item.Selected = false;
                // Every item's Tag is cast to LayoutControl, so each item in the list view is
                // expected to carry one.
                if (selectedControls.Contains((LayoutControl)item.Tag))
                {
                    item.Selected = true;
                }
            }
            indirectControlsHighlight = false;
        }

        /// <summary>
        /// True when any gizmo has a grip at the location.
        /// </summary>
        bool AnyResizeGizmoGripAtPoint(Point location)
        {
            if (GetResizeGizmoWithGripAtPoint(location) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first gizmo in resizeGizmos with a grip at the location, or null when none
        /// has one.
        /// </summary>
        ResizeGizmo GetResizeGizmoWithGripAtPoint(Point location)
        {
            foreach (ResizeGizmo resizeGizmo in resizeGizmos)
            {
                if (resizeGizmo.AnyResizeGripAtPoint(location))
                {
                    return resizeGizmo;
                }
            }
            return null;
        }

        /// <summary>
        /// Goes through controls list and selects a unique control name
        /// </summary>
        /// <param name="baseName">desired name before being checked for exiting scene name</param>
        /// <returns>name of newly created object</returns>
        public string GetUniqueControlName( string baseName )
        {
            // A fresh bank is filled with every current control name on each call, so names freed
            // by deleted controls can be chosen again.
            StringBank stringBank = new StringBank();
            foreach (LayoutControl control in controls)
            {
                stringBank.AddString(control.Name);
            }
            // The base name is checked against the collected names to produce the name returned.
            return stringBank.GetUniqueString(baseName);
        }

        /// <summary>
        /// Does nothing while refreshEnabled is false, such as during a move or resize commit.
        /// </summary>
        public void RedrawCanvas()
        {
            if (refreshEnabled)
            {
                propertyGridMain.Refresh();
                // Invalidate marks the canvas dirty, and Refresh then repaints it at once instead
                // of waiting for the message loop.
                pictureBoxEditor.Invalidate();
                pictureBoxEditor.Refresh();
            }
        }

        /// <summary>
        /// Returns the editor to plain selection: nothing selected, canvas repainted and the
        /// property grid emptied.
        /// </summary>
        void SetSelectingControlMode()
        {
            SelectControl(null);
            mouseMode = MouseMode.SelectingControl;
            pictureBoxEditor.Invalidate();
            propertyGridMain.SelectedObject = null;
        }
    }
}
