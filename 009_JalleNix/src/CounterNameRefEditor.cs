/*
 * Property-grid editor that opens a modal counter picker and stores the chosen counter name. If
 * the dialog is not confirmed with OK, the incoming value is returned unchanged.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;

namespace JalleNix
{
    class CounterNameRefEditor : UITypeEditor
    {
        public CounterNameRefEditor()
        {

        }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The form is disposed when the using block ends, after its selection has been read.
            using (CounterNameRefForm selectCounterForm = new CounterNameRefForm())
            {
                if (selectCounterForm.ShowDialog() == DialogResult.OK)
                {
                    value = selectCounterForm.SelectedCounterName;
                }
            }

            return value;
        }
    }
}
