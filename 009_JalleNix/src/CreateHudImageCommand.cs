/*
 * Adds a HUD image control to the layout editor as an undoable command. DoImpl wires the control's
 * change events to the canvas redraw, places it at the creation rectangle, registers it in the
 * shared control list and size map, and selects it. UndoImpl reverses each of these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.Utils;

namespace JalleNix
{
	class CreateHudImageCommand : BaseCommand
	{
		private LayoutEditorForm editorForm;
		private List<LayoutControl> controls;
		private Dictionary<Guid, Size> overSizes;
		private LayoutHudImage imageControl;
		private Rectangle creationBounds;

		public CreateHudImageCommand( LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutHudImage imageControl, Rectangle creationBounds)
		{
			this.editorForm = editorForm;
			this.controls = controls;
			this.overSizes = overSizes;
			this.imageControl = imageControl;
			this.creationBounds = creationBounds;
		}

		protected override void DoImpl()
		{
			imageControl.OnDimensionsChanged += new LayoutControl.DimensionsChanged( editorForm.RedrawCanvas );
			imageControl.OnImageChanged += new LayoutHudImage.ImageChanged( editorForm.RedrawCanvas );
			imageControl.Location = creationBounds.Location;
			imageControl.Size = creationBounds.Size;

			controls.Add( imageControl );
			// Each new control starts with an empty over-size entry keyed by its UID.
			// Dictionary.Add throws if that UID is already present, so DoImpl must not run twice
			// without an undo in between.
			overSizes.Add( imageControl.UID, Size.Empty );

			editorForm.SelectControl( imageControl );
			editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
		}

		protected override void UndoImpl()
		{
			// A new delegate over the same target and method compares equal, so this removes the
			// handler that DoImpl added.
			imageControl.OnDimensionsChanged -= new LayoutControl.DimensionsChanged( editorForm.RedrawCanvas );
			imageControl.OnImageChanged -= new LayoutHudImage.ImageChanged( editorForm.RedrawCanvas );
			controls.Remove( imageControl );
			overSizes.Remove( imageControl.UID );

			if( editorForm.SelectedControl == imageControl )
			{
				editorForm.SelectControl( null );
				editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
			}
		}
	}
}
