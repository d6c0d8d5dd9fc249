/*
 * Themed list box whose back and fore colours are always read from ThemeManager, ignoring any
 * values assigned to them.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Dratavex.Theme
{
	public class ListBox : System.Windows.Forms.ListBox
	{
		public ListBox()
		{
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
	}
}
