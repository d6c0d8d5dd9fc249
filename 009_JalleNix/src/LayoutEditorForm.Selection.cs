/*
 * Handles selection in the layout editor: which controls are selected, the resize gizmos tied to
 * them, mouse-down picking, rubber-band drawing, and saving or handing back the layout when the
 * form closes. Selection changes go through SelectControl, AddSelectedControl and
 * RemoveSelectedControl. These keep selectedControls, resizeGizmos, overSizes, the property grid
 * and the tool and menu states in step. pictureBoxEditor_MouseDown reads and switches mouseMode
 * and uses these methods to start a move, a resize or a drag-select.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace JalleNix
{
	public partial class LayoutEditorForm : Dratavex.Theme.Form
	{
		#region Functions

		#region Common Functions

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SelectControl(LayoutControl control)
		{
			// Gizmos are kept and only detached, so resizeGizmos never shrinks and
			// AddSelectedControl can reuse them by index.
			selectedControls.Clear();

			foreach (var i in resizeGizmos)
			{
				i.Control = null;
			}

			if (control != null)
			{
				AddSelectedControl(control);

				// Offset of the mouse from the control's origin; e.g. mouse (120,80) on a control
				// at (100,50) gives (20,30).
				controlSelectPoint = new Point();
				controlSelectPoint.X = lastKnownMousePosition.X - control.X;
				controlSelectPoint.Y = lastKnownMousePosition.Y - control.Y;
			}
			else
			{
				EnableManipulateControlTools(false);
			}

			ValidateMenus();
			pictureBoxEditor.Invalidate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void AddSelectedControl(LayoutControl control)
		{
			// Index of the new entry. The list grows by at most one per call, so resizeGizmos
			// always has a gizmo at this index.
			int i = selectedControls.Count;

			selectedControls.Add(control);
			if (resizeGizmos.Count < selectedControls.Count)
			{
				resizeGizmos.Add(new ResizeGizmo());
			}

			resizeGizmos[i].Control = control;
			pictureBoxEditor.Invalidate();

			// Resets any stored overflow for this control so a new resize or move starts from
			// zero.
			overSizes[control.UID] = Size.Empty;

			// A single selection shows its own property data; a multi-selection clears the grid
			// rather than show one control's values.
			if (selectedControls.Count <= 1)
			{
				propertyGridMain.SelectedObject = control.GetPropertyData();
				EnableManipulateControlTools(true, false);
			}
			else
			{
				propertyGridMain.SelectedObject = null;
				EnableManipulateControlTools(true, true);
			}

			foreach (var selected in selectedControls)
			{
				selected.SnappedX = false;
				selected.SnappedY = false;
			}

			ValidateMenus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateOrderControls()
		{
			bool moveUp = true;
			bool moveDown = true;

			// Reordering is offered only for a single selection. In the controls list, index 0 is
			// the back and the last index is the front, which decides which direction gets
			// disabled.
			if (selectedControls.Count > 1 || SelectedControl == null)
			{
				moveUp = false;
				moveDown = false;
			}

			if (moveDown && controls.IndexOf(SelectedControl) == 0)
			{
				moveDown = false;
			}

			if (moveUp && controls.IndexOf(SelectedControl) == controls.Count - 1)
			{
				moveUp = false;
			}

			contextBringToFront.Enabled = moveUp;
			contextSendToBack.Enabled = moveDown;
			contextBringForward.Enabled = moveUp;
			contextSendBackward.Enabled = moveDown;

			buttonBottom.Enabled = moveDown;
			buttonDown.Enabled = moveDown;
			buttonTop.Enabled = moveUp;
			buttonUp.Enabled = moveUp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RemoveSelectedControl(LayoutControl control)
		{
			// Survivors are matched by UID, not reference. The selection is then rebuilt from
			// scratch so gizmo indices, the property grid and tool states come out as for a fresh
			// selection. If nothing is left, the tools stay disabled from SelectControl(null).
			var newSelectedControls = new List<LayoutControl>();
			foreach (var i in selectedControls)
			{
				if (i.UID != control.UID)
				{
					newSelectedControls.Add(i);
				}
			}

			// Cleared here because AddSelectedControl only resets the flags of controls still
			// selected.
			control.SnappedX = false;
			control.SnappedY = false;

			SelectControl(null);
			foreach (var i in newSelectedControls)
			{
				AddSelectedControl(i);
			}
		}

		#endregion Common Functions

		#region Miscellaneous Functions

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Rectangle BuildRectangleFromBoundingPoints(Point pt1, Point pt2)
		{
			// Normalises any two corners; e.g. (10,40) and (30,5) give top-left (10,5) and size
			// 20×35, so dragging in any direction works.
			Point topLeft = new Point(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y));
			Point bottomRight = new Point(Math.Max(pt1.X, pt2.X), Math.Max(pt1.Y, pt2.Y));
			Size size = new Size(bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
			return new Rectangle(topLeft, size);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawDragSelectRegion(Graphics graphics)
		{
			Rectangle selectionRectangle = BuildRectangleFromBoundingPoints(dragSelectStartPoint, dragSelectEndPoint);

			graphics.DrawRectangle(dragSelectPen, selectionRectangle);

			// A second pass in white, one pixel down-right, gives a two-tone outline. The pen's
			// colour is restored so the next draw starts from the original.
			Color prevColor = dragSelectPen.Color;
			{
				dragSelectPen.Color = Color.White;
				selectionRectangle.X += 1;
				selectionRectangle.Y += 1;
				graphics.DrawRectangle(dragSelectPen, selectionRectangle);
				dragSelectPen.Color = prevColor;
			}
		}

		/// <summary>
		/// Releases the brush this form made for the creation rubber band; the drag-select pen is
		/// shared by every editor and is kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetGraphicsObjects()
		{
			controlCreationRegionBrush.Dispose();
		}

		#endregion Miscellaneous Functions

		#region Event Handlers

		#region pictureBoxEditor Event Handlers

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void pictureBoxEditor_MouseDown(object sender, MouseEventArgs e)
		{
			bool unselected = false;

			// This local hides the form's controls field. Inside this method it holds only the
			// controls under the click.
			List<LayoutControl> controls;
			LayoutControl control = null;

			ValidateMenus();

			if (e.Button == MouseButtons.Left)
			{
				if (mouseMode == MouseMode.SelectingControl)
				{
					dragSelectStartPoint = e.Location;
					dragSelectEndPoint = e.Location;

					SelectControlAtLocation(e.Location);

					if (SelectedControl != null)
					{
						locationAtStartOfMove = SelectedControl.Location;
						SetControlsMouseOffset(SelectedControl, e.Location);
						mouseMode = MouseMode.MovingSelectedControl;
						HighlightSelectedItemsInListView();
					}
					else
					{
						propertyGridMain.SelectedObject = null;
						pictureBoxEditor.Invalidate();
					}
				}
				else if (mouseMode == MouseMode.ControlSelected)
				{
					unselected = false;

					controls = GetControlsAtLocation(e.Location);
					// A grip on a selected control takes priority over picking the controls
					// beneath it.
					currentResizeGizmo = GetResizeGizmoWithGripAtPoint(e.Location);

					if (currentResizeGizmo != null)
					{
						pickOffset = 0;
						// One bounds entry is stored per selected control, in selectedControls
						// order, as the base for the resize.
						originalControlBounds.Clear();
						foreach (var selected in selectedControls)
						{
							originalControlBounds.Add(selected.Bounds);
							overSizes[selected.UID] = Size.Empty;
						}

						edgeAtStartOfResize = currentResizeGizmo.GetEdgeUnderPoint(e.Location);
						mouseMode = MouseMode.ResizingSelectedControl;
					}
					else if (controls.Count > 0)
					{
						// Repeated clicks on the same point step down through stacked controls and
						// wrap. With 3 hits, pickOffset goes 2, 1, 0, 2. A click elsewhere
						// restarts at the last hit.
						if (previousMouseDownPosition.X == e.Location.X && previousMouseDownPosition.Y == e.Location.Y)
						{
							pickOffset = pickOffset - 1;
							if (pickOffset < 0)
							{
								pickOffset = controls.Count - 1;
							}
						}
						else
						{
							pickOffset = controls.Count - 1;
						}

						control = controls[pickOffset];

						KeyStateInfo  keyState = KeyboardInfo.GetKeyState(Keys.ControlKey);

						// With Ctrl held, a click toggles the control's membership. Without it,
						// clicking an already selected control keeps a multi-selection intact so
						// the whole group can be dragged.
						if (keyState.IsPressed)
						{
							if (selectedControls.Contains(control))
							{
								RemoveSelectedControl(control);
							}
							else
							{
								AddSelectedControl(control);
							}
						}
						else if (!selectedControls.Contains(control))
						{
							SelectControl(control);
						}

						if (SelectedControl != null)
						{
							controlSelectPoint.X = lastKnownMousePosition.X - SelectedControl.X;
							controlSelectPoint.Y = lastKnownMousePosition.Y - SelectedControl.Y;
							locationAtStartOfMove = SelectedControl.Location;

							mouseMode = MouseMode.MovingSelectedControl;
						}
						else
						{
							// Reached when a Ctrl-click removed the last selected control; the
							// press then becomes a drag-select.
							unselected = true;
						}
					}
					else
					{
						unselected = true;
					}

					// Every selected control records its own offset from the press point so the
					// group moves together.
					foreach (var i in selectedControls)
					{
						SetControlsMouseOffset(i, e.Location);
					}

					if (unselected)
					{
						dragSelectStartPoint = e.Location;
						dragSelectEndPoint = e.Location;
						SetSelectingControlMode();
					}

					HighlightSelectedItemsInListView();
				}
				else if (mouseMode == MouseMode.CreatingControl)
				{
					creationStartPos = e.Location;
					controlCreationInProgress = true;
				}
			}

			lastKnownMousePosition = e.Location;
			previousMouseDownPosition = e.Location;
		}

		#endregion pictureBoxEditor Event Handlers


		#region contextMenuStripSelected Event Handlers
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void contextMenuStripSelected_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ValidateMenus();

			// No menu without a selection. ValidateMenus has already refreshed the items either
			// way.
			if (SelectedControl == null)
			{
				e.Cancel = true;
			}
		}
		#endregion contextMenuStripSelected Event Handlers

		#region Main Event Handlers

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutEditorForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// In data-based mode the edits are written into the in-memory data objects and nothing
			// is saved to disk. Otherwise the matching file is saved to its stored path.
			if (formMode == FormMode.DataBasedLayout)
			{
				if (userControls == UserControls.Hud)
				{
					BuildHudDataFromForm(hudFileData);
					return;
				}

				if (userControls == UserControls.LoadingScreen)
				{
					BuildLoadingScreenDataFromForm(loadingScreenFileData);
					return;
				}

				BuildLayoutDataFromForm(layoutFileData);
				return;
			}

			if (userControls == UserControls.Hud)
			{
				SaveHudFile(hudPathName);
			}
			else if (userControls == UserControls.LoadingScreen)
			{
				SaveLoadingScreenFile(loadingScreenPathName);
			}
			else
			{
				SaveLayoutFile(layoutPathName);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutEditorForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Controls are released once the form is closed, after FormClosing has read them out.
			foreach (var i in controls)
			{
				i.Dispose();
			}

			ResetGraphicsObjects();
			// OK is reported however the form was closed.
			DialogResult = DialogResult.OK;
		}

		#endregion Main Event Handlers

		#endregion Event Handlers

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SaveLayoutFile(string pathName)
		{
			Dratavex.IO.LayoutFile file = new Dratavex.IO.LayoutFile();

			// The interaction type and name are set on the file before the layout data is built
			// into file.Data.
			file.Data.InteractionType = currentInteractionType;
			file.Name = currentInteractionName;

			BuildLayoutDataFromForm(file.Data as Dratavex.IO.LayoutFileData);

			file.Save(pathName);

			// The path is stored only after Save returns, so a failed save leaves the previous
			// path in place.
			layoutPathName = pathName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SaveHudFile(string pathName)
		{
			Dratavex.IO.HUDFile file = new Dratavex.IO.HUDFile();
			file.Name = currentInteractionName;

			BuildHudDataFromForm(file.Data);

			file.Save(pathName);

			// As with layouts, the HUD path is updated only after a successful save.
			hudPathName = pathName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SaveLoadingScreenFile(string pathName)
		{
			var file = new Dratavex.IO.LoadingScreenFile();
			file.Name = currentInteractionName;

			BuildLoadingScreenDataFromForm(file.Data);

			file.Save(pathName);

			// The loading-screen path is likewise kept only once Save has completed.
			loadingScreenPathName = pathName;
		}
		#endregion Functions
	}
}
