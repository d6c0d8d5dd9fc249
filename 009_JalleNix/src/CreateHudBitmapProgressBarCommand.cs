/*
 * Creates a HUD bitmap progress bar in the layout as a step that can be undone. The constructor
 * fixes the bounds once. Do attaches the control, its over-size entry and its redraw handler, then
 * selects it. Undo detaches them again and leaves the selection alone unless it is this control.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
  class CreateHudBitmapProgressBarCommand : BaseCommand
  {
    LayoutEditorForm editorForm;
    List<LayoutControl> controls;
    Dictionary<Guid, Size> overSizes;
    LayoutHudBitmapProgressBar control;
    Rectangle creationBounds;
    static readonly int minCreationWidth = 32;
    static readonly int minCreationHeight = 32;

    public CreateHudBitmapProgressBarCommand(LayoutEditorForm editorForm,
                                             List<LayoutControl> controls,
                                             Dictionary<Guid, Size> overSizes,
                                             LayoutHudBitmapProgressBar control,
                                             Rectangle creationBounds)
    {
      this.editorForm = editorForm;
      this.controls = controls;
      this.overSizes = overSizes;
      this.control = control;
      this.creationBounds = creationBounds;
      // A rectangle under 32 in both directions falls back to the image's size; one side at 32 or
      // more keeps the given rectangle, so 40x5 stays 40x5.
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
      overSizes.Add(control.UID, Size.Empty);
      editorForm.SelectControl(control);
      editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
    }

    protected override void UndoImpl()
    {
      // A new delegate for the same target and method compares equal, so this removes the handler
      // added in DoImpl.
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
