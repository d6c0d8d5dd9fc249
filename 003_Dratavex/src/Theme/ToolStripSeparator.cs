/*
 * Separator that reads its back and fore colours from ThemeManager once, when it is constructed.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Dratavex.Theme
{
	public class ToolStripSeparator : System.Windows.Forms.ToolStripSeparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ToolStripSeparator()
		{
			BackColor = ThemeManager.BackColor;
			ForeColor = ThemeManager.ForeColor;
		}
	}
}
