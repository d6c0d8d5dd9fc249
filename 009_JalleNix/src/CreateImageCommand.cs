/*
 * Adds an image control to the layout editor as one undoable step and takes it out again on undo.
 * Do links the control's size and image change events to the canvas redraw and places it at the
 * creation rectangle. It then adds the control to the shared control list and the oversize map
 * under its UID, and selects it. Undo reverses these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.IO;

namespace JalleNix
{
   internal class CreateImageCommand : Dratavex.Utils.BaseCommand
   {
      private LayoutEditorForm editorForm;
      private List<LayoutControl> controls;
      private Dictionary<Guid, Size> overSizes;
      private LayoutImage imageControl;

      private Rectangle creationBounds;

      public CreateImageCommand(
         LayoutEditorForm editorForm,
         List<LayoutControl> controls,
         Dictionary<Guid, Size> overSizes,
         LayoutImage imageControl,
         Rectangle creationBounds)
      {
         this.editorForm = editorForm;
         this.controls = controls;
         this.overSizes = overSizes;
         this.imageControl = imageControl;
         this.creationBounds = creationBounds;
      }

      protected override void DoImpl()
      {
         imageControl.OnDimensionsChanged += editorForm.RedrawCanvas;
         imageControl.OnImageChanged += editorForm.RedrawCanvas;

         imageControl.Location = creationBounds.Location;
         imageControl.Size = creationBounds.Size;

         controls.Add((LayoutControl)imageControl);
         // Dictionary.Add throws if this UID is already a key, so Do must not run twice without an
         // Undo in between.
         overSizes.Add(imageControl.UID, Size.Empty);
         editorForm.SelectControl(imageControl);

         editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
      }

      protected override void UndoImpl()
      {
         // Unhooking the redraw handlers stops a removed control from still repainting the canvas
         // when its size or image changes.
         imageControl.OnDimensionsChanged -= editorForm.RedrawCanvas;
         imageControl.OnImageChanged -= editorForm.RedrawCanvas;
         controls.Remove(imageControl);
         overSizes.Remove(imageControl.UID);

         // Selection and mouse mode are reset only when this control is still selected, so a
         // selection made later on another control is left as it is.
         if (editorForm.SelectedControl == imageControl)
         {
            editorForm.SelectControl(null);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
         }
      }
   }
}
