/*
 * Base form for themed windows. The constructor pushes the ThemeManager colours through the
 * inherited setters, and the overridden getters then report ThemeManager's current colours.
 */
using System.Windows.Forms;

namespace Dratavex.Theme
{
    /// <summary>
    /// Represents a Form.
    /// </summary>
    public partial class Form : System.Windows.Forms.Form
    {
        public Form()
        {
            ApplyTheme(this);
        }

        /// <summary>
        /// Gives the control the theme colours.
        /// </summary>
        private static void ApplyTheme(System.Windows.Forms.Control control)
        {
            control.BackColor = ThemeManager.BackColor;
            control.ForeColor = ThemeManager.ForeColor;
        }

        /// <summary>
        /// Only the getter is overridden, so assignments still reach the base setter but reads
        /// ignore the stored value.
        /// </summary>
        public override System.Drawing.Color BackColor
        {
            get
            {
                return ThemeManager.BackColor;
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
