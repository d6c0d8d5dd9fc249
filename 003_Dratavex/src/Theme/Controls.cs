/*
 * Theme subclasses of WinForms controls: Label always reports its colours from ThemeManager and
 * ignores set values; NumericUpDown adds nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dratavex.Theme
{
	public class NumericUpDown : System.Windows.Forms.NumericUpDown
	{
	}
	
	public class Label : System.Windows.Forms.Label
	{
		public override Color BackColor
		{
			get
			{
                return ThemeManager.LabelBackColor;
			}
		}
		
		public override Color ForeColor
		{
			get
			{
                return ThemeManager.ForeColor;
			}
		}
	}
}
