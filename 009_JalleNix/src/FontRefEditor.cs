using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using Dratavex.Forms;
using Dratavex.IO;
using System.Drawing;

namespace JalleNix
{
    /// <summary>
    /// Property-grid editor for DratavexFont values; opens a modal FontSelector seeded with the
    /// current font and anti-alias setting.
    /// </summary>
    class FontRefEditor:UITypeEditor
    {
        public FontRefEditor()
        {

        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(
            ITypeDescriptorContext context, IServiceProvider provider, 
            object value)
        {
            // The cast throws if the property holds anything other than a DratavexFont, and
            // fontRef.Font below throws on null.
            DratavexFont fontRef = (DratavexFont)value;

            using (FontSelector fontDialog = new FontSelector(fontRef.Font, 
                fontRef.AntiAlias))
            {
                if (fontDialog.ShowDialog() == DialogResult.OK)
                {
                    // check to see if we need to update the object - this
                    // ensures we don't do unncessary modifications 
                    Font newFont=fontDialog.SelectedFont;
                    Font previousFont=fontRef.Font;

                    // Only size, style and family name are compared, so other Font differences
                    // such as unit or charset reuse the existing object.
                    if (previousFont.Size != newFont.Size ||
                        previousFont.Style != newFont.Style ||
                        previousFont.FontFamily.Name != newFont.FontFamily.Name)
                    {
                        // we will return a new DratavexFont - this causes the
                        // property to be modified
                        fontRef = new DratavexFont(fontDialog.SelectedFont);
                    }
                    else
                    {
                        // we can simple change the DratavexFont's font value
                        // and return this DratavexFont - the property will not be
                        // modified!
                        fontRef.Font = fontDialog.SelectedFont;
                    }

                    // Anti-alias is set on whichever object is returned, so toggling it alone
                    // mutates the existing instance rather than producing a new value.
                    fontRef.AntiAlias = fontDialog.AntiAlias;
                }
                else
                {
                    // do nothing, since user didn't choose a font
                    return value;
                }       
            }

            // Returning a different instance is what the grid treats as a property change.
            return fontRef;
        }
    }
}
