/*
 * Text box whose BackColor and ForeColor setters ignore the assigned value and apply the
 * ThemeManager colours instead.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Dratavex.Theme
{
	public class TextBox : System.Windows.Forms.TextBox
	{
		/// <summary>
		/// Hides rather than overrides, so assignments through a base-typed reference bypass this
		/// theme-forcing setter.
		/// </summary>
		public new Color BackColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return base.BackColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.BackColor = ThemeManager.BackColor;
			}
		}

		public new Color ForeColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return base.ForeColor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.ForeColor = ThemeManager.ForeColor;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBox()
		{
		}
	}
}
