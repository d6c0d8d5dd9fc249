using System.Windows.Forms;

namespace Dratavex.Theme
{
    /// <summary>
    /// Represents a TabControl.
    /// </summary>
    public class TabControl : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// Getter-only override: reads always return ThemeManager values.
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
