/*
 * Undoable editor commands that change the layout's control list. One command adds a new advanced
 * image control, positions it, wires it to the canvas redraw, registers it in the over-size map
 * and selects it; its undo reverses each step. The other moves a control one place earlier in the
 * shared list and, on undo, swaps it back.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using TalraTec;
using System.Windows.Forms;
using System.Drawing;

namespace JalleNix
{
	#region CreateAdvancedImageCommand
	/// <summary>
	/// Shares the editor's control list and over-size map by reference, so Do and Undo change the
	/// editor's state directly.
	/// </summary>
	internal class CreateAdvancedImageCommand : BaseCommand
	{
		private LayoutEditorForm editorForm;
		List<LayoutControl> controls;
		Dictionary<Guid, Size> overSizes;
		LayoutAdvancedImage imageControl;
		Rectangle creationBounds;

		public CreateAdvancedImageCommand( LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutAdvancedImage imageControl, Rectangle creationBounds )
		{
			this.editorForm = editorForm;
			this.controls = controls;
			this.overSizes = overSizes;
			this.imageControl = imageControl;
			this.creationBounds = creationBounds;
		}

		protected override void DoImpl()
		{
			// Redraw handlers are removed again in UndoImpl, so a redo does not attach them twice.
			imageControl.OnDimensionsChanged += editorForm.RedrawCanvas;
			imageControl.OnImageChanged += editorForm.RedrawCanvas;
			imageControl.Location = creationBounds.Location;
			imageControl.Size = creationBounds.Size;
			controls.Add( imageControl );
			// Dictionary.Add throws if the UID is already present, so DoImpl must not run twice
			// without UndoImpl in between.
			overSizes.Add( imageControl.UID, Size.Empty );
			editorForm.SelectControl( imageControl );
			editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
		}

		protected override void UndoImpl()
		{
			imageControl.OnDimensionsChanged -= editorForm.RedrawCanvas;
			imageControl.OnImageChanged -= editorForm.RedrawCanvas;
			controls.Remove( imageControl );
			overSizes.Remove( imageControl.UID );
			// Only clears the selection when the removed image is still selected, leaving any
			// later selection alone.
			if ( editorForm.SelectedControl == imageControl )
			{
				editorForm.SelectControl( null );
				editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
			}
		}


	}
	#endregion

	#region ControlSendBackwardCommand
	internal class ControlSendBackwardCommand : BaseCommand
	{
		private List<LayoutControl> controls;
		private LayoutControl control;

		/// <summary>
		/// Set in DoImpl; -1 marks that nothing was moved, so UndoImpl does nothing.
		/// </summary>
		private int originalIndex;

		public ControlSendBackwardCommand( List<LayoutControl> controls, LayoutControl control )
		{
			this.controls = controls;
			this.control = control;
		}

		/// <summary>
		/// Swaps the control with its predecessor; a control already first or not in the list is
		/// not moved.
		/// </summary>
		protected override void DoImpl()
		{
			//Update the original index. We need to do this in-case another command has 
			//affected the original value.
			originalIndex = controls.IndexOf( control );
			// Catches both index 0 (already first) and -1 (not in the list).
			if ( originalIndex < 1 )
			{
				originalIndex = -1;
				return;
			}
			LayoutControl temp = controls[ originalIndex - 1 ];
			controls[ originalIndex - 1 ] = control;
			controls[ originalIndex ] = temp;
		}

		protected override void UndoImpl()
		{
			if ( originalIndex < 0 )
				return;
			// Assumes the list is unchanged since DoImpl: with [A,C,B] and originalIndex 2, this
			// gives back [A,B,C].
			LayoutControl temp = controls[ originalIndex ];
			controls[ originalIndex - 1 ] = temp;
			controls[ originalIndex ] = control;
		}
	}
	#endregion
}
