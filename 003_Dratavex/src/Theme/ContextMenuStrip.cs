using System.ComponentModel;
using System.Drawing;

namespace Dratavex.Theme
{
    public class ContextMenuStrip : global::System.Windows.Forms.ContextMenuStrip
    {
        /// <summary>
        /// Applies the menu theme colours as soon as the strip is created.
        /// </summary>
        public ContextMenuStrip(IContainer container) : base(container)
        {
            base.BackColor = ThemeManager.MenuStripBackColor;
            base.ForeColor = ThemeManager.MenuStripForeColor;
        }
    }
}
