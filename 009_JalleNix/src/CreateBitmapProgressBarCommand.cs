/*
 * Adds a bitmap progress bar to the editor's control list as a command with Do and Undo steps. The
 * constructor settles the bounds once. Do wires the redraw handler, places the control, registers
 * it and selects it. Undo reverses each step and clears the selection only if this control is
 * still the selected one.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
  class CreateBitmapProgressBarCommand : BaseCommand
  {
    LayoutEditorForm editorForm;
    List<LayoutControl> controls;
    Dictionary<Guid, Size> overSizes;
    LayoutBitmapProgressBar control;
    Rectangle creationBounds;
    static readonly int minCreationWidth = 32;
    static readonly int minCreationHeight = 32;

    public CreateBitmapProgressBarCommand(LayoutEditorForm editorForm,
                                          List<LayoutControl> controls,
                                          Dictionary<Guid, Size> overSizes, 
                                          LayoutBitmapProgressBar control,
                                          Rectangle creationBounds)
    {
      this.editorForm = editorForm;
      this.controls = controls;
      this.overSizes = overSizes;
      this.control = control;
      this.creationBounds = creationBounds;
      // Only when both width and height are under 32 is the bounds size replaced by the image's
      // own size; e.g. 10x50 keeps its bounds, 10x20 becomes the image size.
      if (creationBounds.Width < minCreationWidth && creationBounds.Height < minCreationHeight)
      {
        this.creationBounds.Width = control.Image.Width;
        this.creationBounds.Height = control.Image.Height;
      }
    }

    protected override void DoImpl()
    {
      control.OnDimensionsChanged += new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
      control.Location = creationBounds.Location;
      control.Size = creationBounds.Size;
      controls.Add(control);
      // Dictionary.Add throws on a duplicate UID, so Do must not run twice without an Undo
      // between.
      overSizes.Add(control.UID, Size.Empty);
      editorForm.SelectControl(control);
      editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
    }

    protected override void UndoImpl()
    {
      control.OnDimensionsChanged -= new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
      controls.Remove(control);
      overSizes.Remove(control.UID);
      if (editorForm.SelectedControl == control)
      {
        editorForm.SelectControl(null);
        editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
      }
    }
  }
}
