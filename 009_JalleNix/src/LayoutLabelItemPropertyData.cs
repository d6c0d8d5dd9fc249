/*
 * Exposes a LayoutLabelItem to a property grid: its background image, plus ten slot references
 * ValidSlot01 to ValidSlot10. These map to indexes 0 to 9 of the control's ValidSlotUIDs. Each
 * slot getter turns the stored UID back into a control through the editor form, substituting a
 * LayoutNullControl when no control has that UID. Slot setters store only the chosen control's
 * UID, using a LabelItemValidSlotChangeCommand run by DoCommand. The image setter uses a
 * SetObjectPropertyCommand instead.
 */
using System;
using System.Drawing.Design;

namespace JalleNix
{
    internal class LayoutLabelItemPropertyData : NonMandatoryControlData
    {
        private LayoutLabelItem control;

        public LayoutLabelItemPropertyData(LayoutLabelItem control)
            : base(control)
        {
            this.control = control;
        }

        #region Public Properties
        //----------------------------------------------------------------
        // Public Properties
        //----------------------------------------------------------------

        [System.ComponentModel.Editor(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Appearance")]
        public string BackgroundImage
        {
            get
            {
                return control.ImagePathName;
            }
            // The property is named by string, so renaming ImagePathName on LayoutLabelItem would
            // break this setter without a compile error.
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutLabelItem), "ImagePathName", value));
            }
        }

        /// <summary>
        /// Resolves a stored slot UID against the editor's single form instance and is shared by
        /// all ten slot getters.
        /// </summary>
        private LayoutControl GetControlFromUID(Guid uid)
        {
            // The existence check comes first so that GetControl is asked only for a UID that
            // ControlExists accepts.
            if (LayoutEditorForm.TheLayoutEditorForm.ControlExists(uid))
            {
                return LayoutEditorForm.TheLayoutEditorForm.GetControl(uid);
            }
            else
            {
                // A UID with no matching control yields a placeholder rather than null. A new one
                // is built on each call, so two reads of an empty slot return different objects.
                return new LayoutNullControl();
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot01
        {
            get
            {
                // ValidSlotUIDs needs at least ten entries; with fewer, the higher slot getters
                // throw an index exception.
                return GetControlFromUID(control.ValidSlotUIDs[0]);
            }
            set
            {
                // Only the UID is passed on, so the slot holds a reference by identifier, and the
                // getter looks the control up again on every read.
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 0, value.UID);
                // DoCommand runs the change, so the slot is written through the command rather
                // than by assigning ValidSlotUIDs here.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot02
        {
            get
            {
                // The slot number in the property name is always one more than the index it uses:
                // ValidSlot02 reads and writes index 1.
                return GetControlFromUID(control.ValidSlotUIDs[1]);
            }
            set
            {
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 1, value.UID);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot03
        {
            get
            {
                return GetControlFromUID(control.ValidSlotUIDs[2]);
            }
            set
            {
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 2, value.UID);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot04
        {
            get
            {
                return GetControlFromUID(control.ValidSlotUIDs[3]);
            }
            set
            {
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 3, value.UID);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot05
        {
            get
            {
                return GetControlFromUID(control.ValidSlotUIDs[4]);
            }
            set
            {
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 4, value.UID);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot06
        {
            get
            {
                return GetControlFromUID(control.ValidSlotUIDs[5]);
            }
            set
            {
                // ValidSlot06 writes index 5, matching its getter; getter and setter must use the
                // same index, or edits land in a different slot from the one shown.
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 5, value.UID);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot07
        {
            get
            {
                return GetControlFromUID(control.ValidSlotUIDs[6]);
            }
            set
            {
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 6, value.UID);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot08
        {
            get
            {
                return GetControlFromUID(control.ValidSlotUIDs[7]);
            }
            set
            {
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 7, value.UID);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot09
        {
            get
            {
                return GetControlFromUID(control.ValidSlotUIDs[8]);
            }
            set
            {
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 8, value.UID);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [System.ComponentModel.Editor(typeof(LabelSlotRefEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Validation")]
        public LayoutControl ValidSlot10
        {
            get
            {
                return GetControlFromUID(control.ValidSlotUIDs[9]);
            }
            set
            {
                // The last slot uses index 9, the tenth entry of ValidSlotUIDs.
                LabelItemValidSlotChangeCommand command = new LabelItemValidSlotChangeCommand(control, 9, value.UID);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }
        #endregion
    }
}
