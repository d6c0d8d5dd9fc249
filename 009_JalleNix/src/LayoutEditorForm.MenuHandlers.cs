using System;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// Displays a layout in a form that visually represents the layout's
    /// controls.
    /// </summary>
    /// <remarks>This form allows creation and editing of the layout.</remarks>
    public partial class LayoutEditorForm : Dratavex.Theme.Form
    {
        #region Methods

        #region Data <--> Form

        #region BuildLayoutDataFromForm

        /// <summary>
        /// Copies the layout settings from the form to the layout file data.
        /// </summary>
        /// <param name="layoutFileData">Receives the new layout data.</param>
        private void BuildLayoutDataFromForm(LayoutFileData layoutFileData)
        {
            // The list is cleared before it is filled, so the saved data holds exactly the form's
            // current controls, in the order of controls, with nothing kept from an earlier save.
            layoutFileData.LayoutControls.Clear();

            foreach (LayoutControl control in controls)
                layoutFileData.LayoutControls.Add(control.GetFileData());
        }

        #endregion // BuildLayoutDataFromForm

        #region BuildHudDataFromForm

        /// <summary>
        /// Copies the HUD settings from the form to the HUD file data.
        /// </summary>
        /// <param name="hudFileData">Receives the new HUD data.</param>
        private void BuildHudDataFromForm(HUDFileData hudFileData)
        {
            // Like the layout save, the HUD data is rebuilt from scratch, so a control removed
            // from the form also disappears from the file data.
            hudFileData.LayoutControls.Clear();

            foreach (LayoutControl control in controls)
                hudFileData.LayoutControls.Add(control.GetFileData());
        }

        #endregion // BuildHudDataFromForm

        #region BuildLoadingScreenDataFromForm

        /// <summary>
        /// Copies the loading screen settings from the form to the loading 
        /// screen file data.
        /// </summary>
        /// <param name="loadingScreenFileData">Receives the new loading screen data.</param>
        private void BuildLoadingScreenDataFromForm(LoadingScreenFileData loadingScreenFileData)
        {
            // Clearing first means saving twice does not add every control a second time.
            loadingScreenFileData.LayoutControls.Clear();

            foreach (LayoutControl control in controls)
                loadingScreenFileData.LayoutControls.Add(control.GetFileData());
        }

        #endregion // BuildLoadingScreenDataFromForm

        #endregion // Data <--> Form

        #region Toolbox

        #region OnToolboxControlChange

        /// <summary>
        /// Called when the control type changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnToolboxControlChange(
            object sender,
            EventArgs e)
        {
            // Every control on the toolbox page is expected to be a RadioButton whose Tag holds a
            // ToolboxControlType. Any other control there makes the foreach cast throw. If no
            // button is checked, currentControlType keeps its earlier value.
            foreach (RadioButton rb in tabPageToolbox.Controls)
            {
                if (rb.Checked)
                {
                    currentControlType = (ToolboxControlType)rb.Tag;
                }
            }

            // Only the Selection tool switches the mouse to selecting; every other tool type means
            // the next click creates a control.
            if(currentControlType == ToolboxControlType.Select)
                mouseMode = MouseMode.SelectingControl;
            else
                mouseMode = MouseMode.CreatingControl;
        }

        #endregion // OnToolboxControlChange

        #endregion // Toolbox

        #region toolStripMenuItemSnapControls_Click

        /// <summary>
        /// Toggles snapping of controls to other nearby controls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemSnapControls_Click(
            object sender,
            EventArgs e)
        {
            // The menu item and the toolbar button share ToggleSnap, so their checked marks cannot
            // drift apart.
            ToggleSnap();
        }

        #endregion // toolStripMenuItemSnapControls_Click

        #region toolStripSnap_Click

        /// <summary>
        /// Toggles whether controls snap to other controls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripSnap_Click(object sender, EventArgs e)
        {
            ToggleSnap();
        }

        #endregion // toolStripSnap_Click

        #region Align Menu

        #region toolStripMenuItemAlignLeft_Click

        /// <summary>
        /// Aligns all selected controls to the left.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemAlignLeft_Click(object sender, EventArgs e)
        {
            // The menu and toolbar handlers only forward to shared methods, so any change in
            // behaviour belongs in those methods rather than in each handler.
            AlignSelectedControlsLeft();
        }

        #endregion // toolStripMenuItemAlignLeft_Click

        #region toolStripMenuItemAlignCentre_Click

        /// <summary>
        /// Aligns all selected controls to the centre (horizontal).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemAlignCentre_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsCentre();
        }

        #endregion // toolStripMenuItemAlignCentre_Click

        #region toolStripMenuItemAlignRight_Click

        /// <summary>
        /// Aligns all selected controls to the right.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemAlignRight_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsRight();
        }

        #endregion // toolStripMenuItemAlignRight_Click

        #region toolStripMenuItemAlignTop_Click

        /// <summary>
        /// Aligns all selected controls to the top.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemAlignTop_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsTop();
        }

        #endregion // toolStripMenuItemAlignTop_Click

        #region toolStripMenuItemAlignMiddle_Click

        /// <summary>
        /// Aligns all selected controls to the middle (vertical).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemAlignMiddle_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsMiddle();
        }

        #endregion // toolStripMenuItemAlignMiddle_Click

        #region toolStripMenuItemAlignBottom_Click

        /// <summary>
        /// Aligns all selected controls to the bottom.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemAlignBottom_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsBottom();
        }

        #endregion // toolStripMenuItemAlignBottom_Click

        #region toolStripAlignLeft_Click

        /// <summary>
        /// Aligns all selected controls to the left.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripAlignLeft_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsLeft();
        }

        #endregion // toolStripAlignLeft_Click

        #region toolStripAlignCentre_Click

        /// <summary>
        /// Aligns all selected controls to the centre (horizontal).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripAlignCentre_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsCentre();
        }

        #endregion // toolStripAlignCentre_Click

        #region toolStripAlignRight_Click

        /// <summary>
        /// Aligns all selected controls to the right.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripAlignRight_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsRight();
        }

        #endregion // toolStripAlignRight_Click

        #region toolStripAlignTop_Click

        /// <summary>
        /// Aligns all selected controls to the top.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripAlignTop_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsTop();
        }

        #endregion // toolStripAlignTop_Click

        #region toolStripAlignMiddle_Click

        /// <summary>
        /// Aligns all selected controls to the middle (vertical).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripAlignMiddle_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsMiddle();
        }

        #endregion // toolStripAlignMiddle_Click

        #region toolStripAlignBottom_Click

        /// <summary>
        /// Aligns all selected controls to the bottom.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripAlignBottom_Click(object sender, EventArgs e)
        {
            AlignSelectedControlsBottom();
        }

        #endregion // toolStripAlignBottom_Click

        #region toolStripSameWidth_Click

        /// <summary>
        /// Makes all selected controls the same width.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripSameWidth_Click(object sender, EventArgs e)
        {
            // Same width, height and size use the same shared methods from the toolbar and from
            // the menu, so both always act on the current selection in the same way.
            MakeSelectedControlsSameWidth();
        }

        #endregion // toolStripSameWidth_Click

        #region toolStripSameHeight_Click

        /// <summary>
        /// Makes all selected controls the same height.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripSameHeight_Click(object sender, EventArgs e)
        {
            MakeSelectedControlsSameHeight();
        }

        #endregion // toolStripSameHeight_Click

        #region toolStripSameSize_Click

        /// <summary>
        /// Makes all selected controls the same size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripSameSize_Click(object sender, EventArgs e)
        {
            MakeSelectedControlsSameSize();
        }

        #endregion // toolStripSameSize_Click

        #region makeSameWidthToolStripMenuItem_Click

        /// <summary>
        /// Makes all selected controls the same width.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void makeSameWidthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeSelectedControlsSameWidth();
        }

        #endregion // makeSameWidthToolStripMenuItem_Click

        #region makeSameHeightToolStripMenuItem_Click

        /// <summary>
        /// Makes all selected controls the same height.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void makeSameHeightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeSelectedControlsSameHeight();
        }

        #endregion // makeSameHeightToolStripMenuItem_Click

        #region makeSameSizeToolStripMenuItem_Click

        /// <summary>
        /// Makes all selected controls the same size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void makeSameSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeSelectedControlsSameSize();
        }

        #endregion // makeSameSizeToolStripMenuItem_Click

        #region toolStripHoriSpacingEqual_Click

        /// <summary>
        /// Makes the horizontal spacing between all selected controls equal.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void toolStripHoriSpacingEqual_Click(object sender, EventArgs e)
        {
            // The spacing commands from the toolbar and from the Tools menu call the same methods,
            // so both routes always behave alike.
            MakeHorizontalSpacingEqual();
        }

        #endregion // toolStripHoriSpacingEqual_Click

        #region toolStripIncreaseHoriSpacing_Click

        /// <summary>
        /// Increases the horizontal spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void toolStripIncreaseHoriSpacing_Click(object sender, EventArgs e)
        {
            IncreaseHorizontalSpacing();
        }

        #endregion // toolStripIncreaseHoriSpacing_Click

        #region toolStripDecreaseHoriSpacing_Click

        /// <summary>
        /// Decreases the horizontal spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void toolStripDecreaseHoriSpacing_Click(object sender, EventArgs e)
        {
            DecreaseHorizontalSpacing();
        }

        #endregion // toolStripDecreaseHoriSpacing_Click

        #region toolStripRemoveHoriSpacing_Click

        /// <summary>
        /// Removes the horizontal spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void toolStripRemoveHoriSpacing_Click(object sender, EventArgs e)
        {
            RemoveHorizontalSpacing();
        }

        #endregion // toolStripRemoveHoriSpacing_Click

        #region menuToolsHoriSpacingEqual_Click

        /// <summary>
        /// Makes the horizontal spacing between all selected controls equal.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void menuToolsHoriSpacingEqual_Click(object sender, EventArgs e)
        {
            MakeHorizontalSpacingEqual();
        }

        #endregion // menuToolsHoriSpacingEqual_Click

        #region menuToolsIncreaseHoriSpacing_Click

        /// <summary>
        /// Increases the horizontal spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void menuToolsIncreaseHoriSpacing_Click(object sender, EventArgs e)
        {
            IncreaseHorizontalSpacing();
        }

        #endregion // menuToolsIncreaseHoriSpacing_Click

        #region menuToolsDecreaseHoriSpacing_Click

        /// <summary>
        /// Decreases the horizontal spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void menuToolsDecreaseHoriSpacing_Click(object sender, EventArgs e)
        {
            DecreaseHorizontalSpacing();
        }

        #endregion // menuToolsDecreaseHoriSpacing_Click

        #region menuToolsRemoveHoriSpacing_Click

        /// <summary>
        /// Removes the horizontal spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void menuToolsRemoveHoriSpacing_Click(object sender, EventArgs e)
        {
            RemoveHorizontalSpacing();
        }

        #endregion // menuToolsRemoveHoriSpacing_Click

        #region toolStripVertSpacingEqual_Click

        /// <summary>
        /// Makes the vertical spacing between all selected controls equal.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void toolStripVertSpacingEqual_Click(object sender, EventArgs e)
        {
            MakeVerticalSpacingEqual();
        }

        #endregion // toolStripVertSpacingEqual_Click

        #region toolStripIncreaseVertSpacing_Click

        /// <summary>
        /// Increases the vertical spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void toolStripIncreaseVertSpacing_Click(object sender, EventArgs e)
        {
            IncreaseVerticalSpacing();
        }

        #endregion // toolStripIncreaseVertSpacing_Click

        #region toolStripDecreaseVertSpacing_Click

        /// <summary>
        /// Decreases the vertical spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void toolStripDecreaseVertSpacing_Click(object sender, EventArgs e)
        {
            DecreaseVerticalSpacing();
        }

        #endregion // toolStripDecreaseVertSpacing_Click

        #region toolStripRemoveVertSpacing_Click

        /// <summary>
        /// Removes the vertical spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void toolStripRemoveVertSpacing_Click(object sender, EventArgs e)
        {
            RemoveVerticalSpacing();
        }

        #endregion // toolStripRemoveVertSpacing_Click

        #region menuToolsVertSpacingEqual_Click

        /// <summary>
        /// Makes the vertical spacing between all selected controls equal.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void menuToolsVertSpacingEqual_Click(object sender, EventArgs e)
        {
            MakeVerticalSpacingEqual();
        }

        #endregion // menuToolsVertSpacingEqual_Click

        #region menuToolsIncreaseVertSpacing_Click

        /// <summary>
        /// Increases the vertical spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void menuToolsIncreaseVertSpacing_Click(object sender, EventArgs e)
        {
            IncreaseVerticalSpacing();
        }

        #endregion // menuToolsIncreaseVertSpacing_Click

        #region menuToolsDecreaseVertSpacing_Click

        /// <summary>
        /// Decreases the vertical spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void menuToolsDecreaseVertSpacing_Click(object sender, EventArgs e)
        {
            DecreaseVerticalSpacing();
        }

        #endregion // menuToolsDecreaseVertSpacing_Click

        #region menuToolsRemoveVertSpacing_Click

        /// <summary>
        /// Removes the vertical spacing between all selected controls.
        /// </summary>
        /// <param sender="sender"></param>
        /// <param sender="e"></param>
        private void menuToolsRemoveVertSpacing_Click(object sender, EventArgs e)
        {
            RemoveVerticalSpacing();
        }

        #endregion // menuToolsRemoveVertSpacing_Click

        #region toolStripCentreVertically_Click

        /// <summary>
        /// Centres selected controls vertically on the layout.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripCentreVertically_Click(object sender, EventArgs e)
        {
            // Centring is one of the few tools left enabled when a single control is selected, so
            // its method has to work with just one control.
            CentreSelectedVertically();
        }

        #endregion // toolStripCentreVertically_Click

        #region menuToolsCentreVertically_Click

        /// <summary>
        /// Centres selected controls vertically on the layout.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuToolsCentreVertically_Click(object sender, EventArgs e)
        {
            CentreSelectedVertically();
        }

        #endregion // menuToolsCentreVertically_Click

        #region menuToolsCentreHorizontally_Click

        /// <summary>
        /// Centres selected controls horizontall on the layout.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuToolsCentreHorizontally_Click(object sender, EventArgs e)
        {
            CentreSelectedHorizontally();
        }

        #endregion // menuToolsCentreHorizontally_Click

        #region toolStripCentreHorizontally_Click

        /// <summary>
        /// Centres selected controls horizontally on the layout.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripCentreHorizontally_Click(object sender, EventArgs e)
        {
            CentreSelectedHorizontally();
        }

        #endregion // toolStripCentreHorizontally_Click

        #endregion // Align Menu

        #region EnableManipulateControlTools

        /// <summary>
        /// Enables manipulate control tools.
        /// </summary>
        /// <param name="enable"></param>
        private void EnableManipulateControlTools(bool enable)
        {
            // Each toolbar button here has a matching item on the Tools menu below. Both must be
            // set, or one route to a command stays enabled while the other does not.
            toolStripAlignLeft.Enabled = enable;
            toolStripAlignCentre.Enabled = enable;
            toolStripAlignRight.Enabled = enable;
            toolStripAlignTop.Enabled = enable;
            toolStripAlignMiddle.Enabled = enable;
            toolStripAlignBottom.Enabled = enable;
            toolStripSameWidth.Enabled = enable;
            toolStripSameHeight.Enabled = enable;
            toolStripSameSize.Enabled = enable;

            toolStripHoriSpacingEqual.Enabled = enable;
            toolStripIncreaseHoriSpacing.Enabled = enable;
            toolStripDecreaseHoriSpacing.Enabled = enable;
            toolStripRemoveHoriSpacing.Enabled = enable;

            toolStripVertSpacingEqual.Enabled = enable;
            toolStripIncreaseVertSpacing.Enabled = enable;
            toolStripDecreaseVertSpacing.Enabled = enable;
            toolStripRemoveVertSpacing.Enabled = enable;

            toolStripCentreHorizontally.Enabled = enable;
            toolStripCentreVertically.Enabled = enable;

            menuToolsAlignLeft.Enabled = enable;
            menuToolsAlignCentre.Enabled = enable;
            menuToolsAlignRight.Enabled = enable;
            menuToolsAlignTop.Enabled = enable;
            menuToolsAlignMiddle.Enabled = enable;
            menuToolsAlignBottom.Enabled = enable;

            menuToolsMakeSameWidth.Enabled = enable;
            menuToolsMakeSameHeight.Enabled = enable;
            menuToolsMakeSameSize.Enabled = enable;

            menuToolsHoriSpacingEqual.Enabled = enable;
            menuToolsIncreaseHoriSpacing.Enabled = enable;
            menuToolsDecreaseHoriSpacing.Enabled = enable;
            menuToolsRemoveHoriSpacing.Enabled = enable;
            menuToolsVertSpacingEqual.Enabled = enable;
            menuToolsIncreaseVertSpacing.Enabled = enable;
            menuToolsDecreaseVertSpacing.Enabled = enable;
            menuToolsRemoveVertSpacing.Enabled = enable;
            menuToolsCentreHorizontally.Enabled = enable;
            menuToolsCentreVertically.Enabled = enable;
        }

        #endregion // EnableManipulateControlTools

        #region !EnableManipulateControlTools(bool enable, bool mutipleControls)

        /// <summary>
        /// Enables manipulate control tools.
        /// </summary>
        /// <param name="enable"></param>
        /// <param name="mutipleControls"></param>
        private void EnableManipulateControlTools(bool enable, bool mutipleControls)
        {
            // With several controls selected, every manipulation tool is enabled or disabled
            // together.
            if (mutipleControls)
            {
                EnableManipulateControlTools(enable);
            }
            else
            {
                // With a single control, everything is turned off first and then only the centring
                // tools follow enable, because aligning, sizing and spacing need more than one
                // control. This call must come before the four lines below, or it would switch
                // them off again.
                EnableManipulateControlTools(false);
                //Now enable certain ones.
                menuToolsCentreVertically.Enabled = enable;
                // The toolbar buttons and menu items for centring are set in pairs, so both routes
                // to the same command stay in step.
                toolStripCentreHorizontally.Enabled = enable;
                menuToolsCentreHorizontally.Enabled = enable;
                toolStripCentreVertically.Enabled = enable;
            }
        }

        #endregion // EnableManipulateControlTools

        #region ToggleSnap

        /// <summary>
        /// Toggles snapping to nearby controls.
        /// </summary>
        void ToggleSnap()
        {
            // The flag and both checked marks change together, so the toolbar button and the menu
            // item always show the same snap state.
            snapEnabled = !snapEnabled;
            toolStripSnap.Checked = snapEnabled;
            menuToolsSnapControls.Checked = snapEnabled;
        }

        #endregion // ToggleSnap
        
        #region listViewControls_SelectedIndexChanged

        /// <summary>
        /// Called when the listViewControls control selects or deselects an 
        /// item in the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewControls_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While indirectControlsHighlight is set, the list selection is changing because of a
            // selection made elsewhere, so it must not be pushed back onto the controls. Without
            // this guard the two selections would feed each other. ValidateOrderControls still
            // runs in either case.
            if (!indirectControlsHighlight)
            {
                if (listViewControls.SelectedItems.Count == 0)
                {
                    // An empty list selection returns the form to selection mode rather than
                    // keeping a control selected.
                    SetSelectingControlMode();
                }
                else if (listViewControls.SelectedItems.Count > 1)
                {
                    // Multiple items will be selected
                    SelectControl(null); // Ensure no controls are selected first
                    // Selections are added one at a time after SelectControl(null) has cleared
                    // them, so controls selected earlier are dropped rather than merged. Each
                    // item's Tag must hold a LayoutControl, or the cast throws.
                    foreach (ListViewItem item in listViewControls.SelectedItems)
                    {
                        AddSelectedControl((LayoutControl)item.Tag);
                    }
                    // The mouse mode is set only after every selected control has been added, so
                    // the form reaches ControlSelected with the whole set in place.
                    mouseMode = MouseMode.ControlSelected;
                }
                else
                {
                    // One item is selected
                    ListViewItem selectedItem = listViewControls.SelectedItems[0];
                    // SelectControl with a single control replaces any earlier selection, so no
                    // separate clear step is needed here.
                    SelectControl((LayoutControl)selectedItem.Tag);
                    mouseMode = MouseMode.ControlSelected;
                }
            }

            // This runs on every selection change, including indirect ones, so the order controls
            // always match the current selection.
            ValidateOrderControls();
        }

        #endregion // listViewControls_SelectedIndexChanged

        #region RebuildListViewControls

        /// <summary>
        /// Copies the layout controls into the listViewControls control.
        /// </summary>
        private void RebuildListViewControls()
        {
            //remove the previous items
            listViewControls.Items.Clear();

            // The list is filled from the last entry of controls to the first, so the list view
            // shows them in reverse order. Each item's Tag holds the LayoutControl itself, and the
            // selection handler casts it back from there, so every item must carry a LayoutControl
            // in its Tag.
            for (int i = controls.Count - 1; i >= 0; i--)
            {
                LayoutControl control = controls[i];
                ListViewItem item = listViewControls.Items.Add(control.Name);
                item.Tag = control;
            }

            //make sure the layout controls are correctly ordered
            ValidateOrderControls();
        }

        #endregion // RebuildListViewControls

        #endregion // Methods
    }
}
