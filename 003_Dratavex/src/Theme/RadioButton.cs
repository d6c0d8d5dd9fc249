/*
 * RadioButton whose overridden getters always return ThemeManager's radio-button back colour and
 * shared fore colour; the inherited setters still store whatever is assigned.
 */
using System.Windows.Forms;

namespace Dratavex.Theme
{
    /// <summary>
    /// Represents a RadioButton.
    /// </summary>
    public class RadioButton : System.Windows.Forms.RadioButton
    {
        public override System.Drawing.Color BackColor
        {
            get
            {
                return ThemeManager.RadioButtonBackColor;
            }
        }

        public override System.Drawing.Color ForeColor
        {
            get
            {
                return ThemeManager.ForeColor;
            }
        }
    }
}
