/*
 * Dratavex.Theme.MenuStrip is a WinForms MenuStrip that takes its starting colours from
 * ThemeManager in its constructor. It hides the base BackColor and ForeColor with new properties
 * whose getters return the base colour.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Dratavex.Theme
{
    public class MenuStrip : global::System.Windows.Forms.MenuStrip
    {
        public MenuStrip() : base()
        {
            // Writing to base skips the hiding properties below, so the menu-strip colours from
            // ThemeManager are the ones applied.
            base.BackColor = ThemeManager.MenuStripBackColor;
            base.ForeColor = ThemeManager.MenuStripForeColor;
        }

        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = ThemeManager.BackColor;
            }
        }

        public new Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = ThemeManager.ForeColor;
            }
        }
    }
}
