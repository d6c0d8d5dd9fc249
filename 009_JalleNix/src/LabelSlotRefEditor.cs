using System;
using System.Drawing.Design;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Modal grid editor that picks one of the layout's label slots, or "{None}". Cancelling the
    /// dialog returns the original value unchanged.
    /// </summary>
    class LabelSlotRefEditor : UITypeEditor
    {
        public LabelSlotRefEditor()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (LabelSlotRefForm selectSlotForm = new LabelSlotRefForm((LayoutControl)value))
            {
                if (selectSlotForm.ShowDialog() == DialogResult.OK)
                {
                    value = selectSlotForm.SelectedSlotRef;
                }
            }

            return value;
        }
    }
}
