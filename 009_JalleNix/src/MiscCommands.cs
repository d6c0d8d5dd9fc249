/*
 * Three undoable layout-editor commands, each doing its change in DoImpl and reversing it in
 * UndoImpl. They share the editor's control list and the per-UID oversize map by reference, so
 * their edits show up directly in editor state. UndoImpl relies on values that DoImpl or the
 * constructor recorded, so it expects Do to have run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.Utils;

namespace JalleNix
{
    class LabelSlotDeleteCommand : BaseCommand
    {
        private List<LayoutControl> controls;
        private Dictionary<Guid, Size> overSizes;
        private LayoutLabelSlot controlToDelete;
        private int originalIndex;
        /// <summary>
        /// One cleared slot index per label item, recorded so undo can write the deleted slot's UID
        /// back at that position.
        /// </summary>
        private Dictionary<LayoutLabelItem, int> slotReferences = new Dictionary<LayoutLabelItem, int>();

        public LabelSlotDeleteCommand(List<LayoutControl> controls, Dictionary<Guid, Size> overSizes,
            LayoutLabelSlot controlToDelete)
        {
            this.controls = controls;
            this.overSizes = overSizes;
            this.controlToDelete = controlToDelete;
        }

        protected override void DoImpl()
        {
            // The index is taken before removal so undo can reinsert at the same position. For
            // example, a slot at index 3 of five controls goes back to index 3.
            originalIndex = controls.IndexOf(controlToDelete);
            controls.Remove(controlToDelete);
            overSizes.Remove(controlToDelete.UID);

            // This is emptied on each Do so a redo after an undo starts fresh. Otherwise Add would
            // meet keys that are already present.
            slotReferences.Clear();
            foreach(LayoutControl control in controls)
            {
                if(control is LayoutLabelItem)
                {
                    LayoutLabelItem labelItem = (LayoutLabelItem)control;
                    for(int cur = 0; cur < labelItem.ValidSlotUIDs.Length; cur++)
                    {
                        if(controlToDelete.UID == labelItem.ValidSlotUIDs[cur])
                        {
                            // Guid.Empty marks the slot reference as unassigned while the slot is
                            // deleted.
                            labelItem.ValidSlotUIDs[cur] = Guid.Empty;
                            slotReferences.Add(labelItem, cur);
                        }
                    }
                }
            }
        }

        protected override void UndoImpl()
        {
            foreach(KeyValuePair<LayoutLabelItem, int> kvp in slotReferences)
            {
                kvp.Key.ValidSlotUIDs[kvp.Value] = controlToDelete.UID;
            }

            controls.Insert(originalIndex, controlToDelete);
            // The oversize entry comes back as Size.Empty, not the value Do removed.
            overSizes.Add(controlToDelete.UID, Size.Empty);
        }
    }

    class CreateHudAdvancedImageCommand : BaseCommand
    {
        private LayoutEditorForm editorForm;
        private List<LayoutControl> controls;
        private Dictionary<Guid, Size> overSizes;
        private LayoutHudAdvancedImage imageControl;
        private Rectangle creationBounds;

        public CreateHudAdvancedImageCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes,
            LayoutHudAdvancedImage imageControl, Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.imageControl = imageControl;
            this.creationBounds = creationBounds;
        }

        protected override void DoImpl()
        {
            // Handlers are attached in Do and detached in Undo, so redo and undo cycles don't pile
            // up subscriptions. Removing with a fresh delegate works because delegates compare
            // equal by target and method.
            imageControl.OnDimensionsChanged += new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            imageControl.OnImageChanged += new LayoutHudAdvancedImage.ImageChanged(editorForm.RedrawCanvas);

            // The drawn creation rectangle sets both position and size before the control joins
            // the list.
            imageControl.Location = creationBounds.Location;
            imageControl.Size = creationBounds.Size;

            controls.Add(imageControl);
            overSizes.Add(imageControl.UID, Size.Empty);
            editorForm.SelectControl(imageControl);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            imageControl.OnDimensionsChanged -= new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            imageControl.OnImageChanged -= new LayoutHudAdvancedImage.ImageChanged(editorForm.RedrawCanvas);

            controls.Remove(imageControl);
            overSizes.Remove(imageControl.UID);

            // Selection and mouse mode are reset only when the removed image is still the selected
            // control.
            if(editorForm.SelectedControl == imageControl)
            {
                editorForm.SelectControl(null);
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
    }

    class ControlRenameCommand : BaseCommand
    {
        private LayoutControl control;
        private string originalName;
        private string newName;

        public ControlRenameCommand(LayoutControl control, string newName)
        {
            this.control = control;
            // The old name is captured here, at construction, so undo restores the name the
            // control had when the command was built.
            this.originalName = control.Name;
            this.newName = newName;
        }

        protected override void DoImpl()
        {
            control.Name = newName;
        }

        protected override void UndoImpl()
        {
            control.Name = originalName;
        }
    }
}
