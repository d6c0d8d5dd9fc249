/*
 * Panel whose colour getters report ThemeManager values, the panel back colour and the shared fore
 * colour, while setters stay with the base class.
 */
using System.Windows.Forms;

namespace Dratavex.Theme
{
    /// <summary>
    /// Represents a Panel.
    /// </summary>
    public class Panel : System.Windows.Forms.Panel
    {
        public override System.Drawing.Color BackColor
        {
            get
            {
                return ThemeManager.PanelBackColor;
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
