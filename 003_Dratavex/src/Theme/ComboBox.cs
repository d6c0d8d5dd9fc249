/*
 * A combo box that takes its look from ThemeManager: the colour getters read the theme on every
 * call, and the flat style is forced to the theme's value whatever a caller assigns.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Dratavex.Theme
{
    public partial class ComboBox : System.Windows.Forms.ComboBox
    {
        public ComboBox()
        {
            InitializeComponent();

            FlatStyle = ThemeManager.FlatStyle;
        }

        public override Color BackColor
        {
            get
            {
                return ThemeManager.BackColor;
            }
        }

        public override Color ForeColor
        {
            get
            {
                return ThemeManager.ForeColor;
            }
        }

        /// <summary>
        /// Declared with new, so the forced value applies only when the control is set through this
        /// type; a caller holding a System.Windows.Forms.ComboBox reference sets the base FlatStyle
        /// directly.
        /// </summary>
        new public FlatStyle FlatStyle
        {
            get
            {
                return base.FlatStyle;
            }
            set
            {
                // Always override specified FlatStyle
                base.FlatStyle = ThemeManager.FlatStyle;
            }
        }
    }
}
