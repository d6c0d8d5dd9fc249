using System.Windows.Forms;

namespace Dratavex.Theme
{
    /// <summary>
    /// Represents a Control.
    /// </summary>
    public class Control : System.Windows.Forms.Control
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
