using System.Drawing;
using System.Windows.Forms;
namespace Dratavex.Theme
{
    /// <summary>
    /// Themed button whose colours and flat style always come from ThemeManager, so every button in
    /// a tool looks the same.
    /// </summary>
    public class Button : System.Windows.Forms.Button // this class inherits from "Button"
    {
        public Button() // this is the constructor
        {
            FlatStyle = ThemeManager.FlatStyle;
        }
        public override Color BackColor
        {
            get
            {
                // Read-only here, so a value set through the base setter is never shown.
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
        public new FlatStyle FlatStyle
        {
            get
            {
                return base.FlatStyle;
            }
            set
            {
                // The assigned value is ignored, so the style can never differ from
                // ThemeManager.FlatStyle.
                base.FlatStyle = ThemeManager.FlatStyle;
            }
        }
        /// <summary>
        /// Set by the forms' designer code; the button draws the same whatever it holds.
        /// </summary>
        public bool YesNoImageSet
        {
            get;
            set;
        }
    }
}
