/*
 * Moves a control to index 0 of the shared layout list on Do and, on Undo, returns it to the
 * position recorded during Do.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;

namespace JalleNix
{
  class ControlSendToBackCommand : BaseCommand
  {
    List<LayoutControl> controls;
    LayoutControl control;
    int originalIndex;

    public ControlSendToBackCommand(List<LayoutControl> controls, LayoutControl control)
    {
      this.controls = controls;
      this.control = control;
    }

    protected override void DoImpl()
    {
      originalIndex = controls.IndexOf(control);
      if (originalIndex < 0)
        return;
      controls.Remove(control);
      controls.Insert(0, control);
    }

    protected override void UndoImpl()
    {
      // originalIndex is only set by DoImpl, so Undo must follow Do; -1 means the control was
      // absent and nothing was moved.
      if (originalIndex < 0)
        return;
      controls.Remove(control);
      controls.Insert(originalIndex, control);
    }
  }
}
