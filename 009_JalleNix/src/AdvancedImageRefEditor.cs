/*
 * Supplies a modal dialog for editing an AdvancedImageProperties value. GetEditStyle asks the
 * property grid to offer a button that opens a dialog. EditValue opens AdvancedImagePropertyEditor
 * seeded with the current value and returns the edited properties only when the dialog is
 * confirmed.
 */
using System;
using System.Drawing.Design;

namespace JalleNix
{
    internal class AdvancedImageRefEditor : UITypeEditor
    {
        #region Constructors
        //-----------------------------------------------------------------------
        // Constructors
        //-----------------------------------------------------------------------

        public AdvancedImageRefEditor()
        {

        }
        #endregion

        #region Public Methods
        //-----------------------------------------------------------------------
        // Public Methods
        //-----------------------------------------------------------------------

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
                                   IServiceProvider provider,
                                   object value)
        {
            // The cast throws InvalidCastException if the grid passes a non-null object of another
            // type; a null value reaches the dialog constructor as is.
            AdvancedImageProperties initProps = ((AdvancedImageProperties)value);

            AdvancedImagePropertyEditor Editor = new AdvancedImagePropertyEditor(initProps);
            try
            {
                // Any result other than OK, such as Cancel or closing the window, hands back the
                // original object, so the grid records no change.
                if (Editor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return Editor.ImageProperties;
                }
                return initProps;
            }
            finally
            {
                // The finally block disposes the dialog on both return paths and also when
                // ShowDialog throws.
                if (Editor != null)
                {
                    Editor.Dispose();
                }
            }
        }

        #endregion
    }
}
