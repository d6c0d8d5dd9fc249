/*
 * A tool strip button whose ForeColor reads come from the theme; a value that is set goes to the
 * base but is not read back here.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dratavex.Theme
{
    public class ToolStripButton : System.Windows.Forms.ToolStripButton
    {
        public override Color ForeColor
        {
            get
            {
                return ThemeManager.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
    }
}
