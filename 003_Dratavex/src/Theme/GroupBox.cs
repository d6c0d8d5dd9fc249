using System.Windows.Forms;

namespace Dratavex.Theme
{
    /// <summary>
    /// Represents a GroupBox.
    /// </summary>
    public class GroupBox : System.Windows.Forms.GroupBox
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
