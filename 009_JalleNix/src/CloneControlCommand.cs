/*
 * Adds a copy of a layout control to the editor as an undoable step. The constructor makes the
 * copy once through the control handler. DoImpl puts that same instance into the shared control
 * list and size map and selects it, and UndoImpl takes it out again.
 */
using System;
using System.Collections.Generic;
using Dratavex.IO;
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
    class CloneControlCommand : BaseCommand
    {
        protected LayoutEditorForm editorForm;
        protected List<LayoutControl> controls;
        protected Dictionary<Guid, Size> overSizes;

        protected LayoutControl clonedControl;
        protected LayoutControlHandler controlhandler;

        /// <summary>
        /// The control list and size map are kept by reference, so changes made here act directly
        /// on the editor's collections.
        /// </summary>
        public CloneControlCommand(LayoutEditorForm editorForm, LayoutControlHandler controlhandler, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutControl controlToClone)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.controlhandler = controlhandler;

            LayoutControlFileData controlToCloneData = controlToClone.GetFileData();
            clonedControl = controlhandler.CloneControl(controlToClone);
        }

        protected override void DoImpl()
        {
            controls.Add(clonedControl);
            // Dictionary.Add throws if the UID is already a key, so the clone must be absent when
            // this runs; UndoImpl removes it, which lets a redo add it again.
            overSizes.Add(clonedControl.UID, System.Drawing.Size.Empty);
            editorForm.SelectControl(clonedControl);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            controls.Remove(clonedControl);
            overSizes.Remove(clonedControl.UID);
            // Selection is cleared only while the clone is still selected, so undo keeps any other
            // selection the user has made.
            if(editorForm.SelectedControl == clonedControl)
            {
                editorForm.SelectControl(null);
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }

        public LayoutControl ClonedControl
        {
            get
            {
                return this.clonedControl;
            }
        }
    }
}
