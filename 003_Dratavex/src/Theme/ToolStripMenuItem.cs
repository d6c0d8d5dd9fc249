/*
 * Dratavex.Theme.ToolStripMenuItem reports its ForeColor from ThemeManager instead of the stored
 * value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dratavex.Theme
{
    public class ToolStripMenuItem : System.Windows.Forms.ToolStripMenuItem
    {
        public override Color ForeColor
        {
            get
            {
                // Reading ForeColor returns ThemeManager.MenuItemForeColor whatever was last
                // assigned.
                return ThemeManager.MenuItemForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
    }
}
