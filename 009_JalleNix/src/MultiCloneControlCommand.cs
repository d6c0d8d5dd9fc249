/*
 * Groups one clone command per control in a list into a single undoable step. The constructor
 * builds the localised-text-box variant for localised text boxes, giving it the current scene's
 * string table and the journey's current locale, and the plain clone command for every other
 * control. Do runs the clones, then makes them the selection; Undo undoes each clone.
 */
using System;
using System.Collections.Generic;

namespace JalleNix
{
   internal class MultiCloneControlCommand : Dratavex.Utils.BaseCommand
   {
      private LayoutEditorForm editorForm;
      /// <summary>
      /// Filled only in the constructor, in the same order as controlsToClone, and not changed
      /// afterwards.
      /// </summary>
      private List<CloneControlCommand> commands = new List<CloneControlCommand>();

      public MultiCloneControlCommand(
         LayoutEditorForm editorForm,
         LayoutControlHandler controlHandler,
         List<LayoutControl> controls,
         Dictionary<Guid, System.Drawing.Size> overSizes,
         List<LayoutControl> controlsToClone)
      {
         this.editorForm = editorForm;
         foreach (LayoutControl ctrlToClone in controlsToClone)
         {
            CloneControlCommand newClone;
            if (ctrlToClone is LayoutLocalisedTextBox)
            {
               Dratavex.IO.LocalisedStringTable currentStringTable = MainForm.CurrentSceneFile.LocalisedStringTable;
               // The locale Guid is a value copied here, when the command is built, not read again
               // on each Do.
               Guid currentLocaleGuid = MainForm.CurrentJourneyFile.CurrentLocaleGuid;
               newClone = new CloneLocalisedTextBoxCommand(
                  editorForm,
                  controlHandler,
                  controls,
                  overSizes,
                  currentStringTable,
                  currentLocaleGuid,
                  (LayoutLocalisedTextBox)ctrlToClone);
            }
            else
            {
               newClone = new CloneControlCommand(
               editorForm,
               controlHandler,
               controls,
               overSizes,
               ctrlToClone);
            }
            commands.Add(newClone);
         }
      }

      protected override void DoImpl()
      {
         // Runs from the last command to the first: with three commands, Do runs index 2, then 1,
         // then 0.
         for (int i = commands.Count - 1; i >= 0; i--)
         {
            CloneControlCommand cmd = commands[i];
            cmd.Do();
         }
         // Clearing first makes the resulting selection exactly the clones, dropping whatever was
         // selected before.
         editorForm.SelectControl(null);
         // Clones are added to the selection only after every Do has run, in list order, starting
         // with index 0.
         foreach (CloneControlCommand cmd in commands)
         {
            editorForm.AddSelectedControl(cmd.ClonedControl);
         }
         editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
      }

      protected override void UndoImpl()
      {
         // Goes in list order, the opposite of Do's order, so the last clone done is the first one
         // undone.
         foreach (CloneControlCommand cmd in commands)
         {
            cmd.Undo();
         }
      }
   }
}
