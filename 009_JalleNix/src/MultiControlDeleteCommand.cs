using System;
using System.Collections.Generic;
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
  /// <summary>
  /// Deletes several controls as a single undoable step by grouping one delete command per control.
  /// </summary>
  class MultiControlDeleteCommand : BaseCommand
  {
    private List<LayoutControl> controls;

    private List<BaseCommand> deleteCommands = new List<BaseCommand>();

    /// <summary>
    /// Creates a delete command for each of the controls to delete.
    /// </summary>
    public MultiControlDeleteCommand(List<LayoutControl> controls,
                                     Dictionary<Guid, Size> overSizes,
                                     List<LayoutControl> controlsToDelete)
    {
      this.controls = controls;

      BaseCommand deleteControlCommand;

      // create the list of delete commands
      foreach (LayoutControl control in controlsToDelete)
      {
        // it is either a normal control or a label slot
        if (control is LayoutLabelSlot)
        {
          deleteControlCommand = new LabelSlotDeleteCommand(
                          controls, overSizes, (LayoutLabelSlot)control);
        }
        else
        {
          deleteControlCommand = new ControlDeleteCommand(
                          controls, overSizes, control);
        }
        deleteCommands.Add(deleteControlCommand);
      }
    }

    protected override void DoImpl()
    {
      foreach (BaseCommand command in deleteCommands)
      {
        command.Do();
      }
    }

    protected override void UndoImpl()
    {
      // Undo runs in reverse so each control is restored in the state its own delete saw,
      // mirroring the order of DoImpl.
      for (int i = deleteCommands.Count - 1; i >= 0; i--)
      {
        BaseCommand command = deleteCommands[i];
        command.Undo();
      }
    }
  }
}
