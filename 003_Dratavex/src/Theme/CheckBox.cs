/*
 * Check box whose colours are read from ThemeManager; the BackColor and ForeColor overrides
 * replace only the getters, so the inherited setters remain.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Dratavex.Theme
{
	public class CheckBox : System.Windows.Forms.CheckBox
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CheckBox()
		{
			// Goes through the inherited setter, yet reads still return CheckBoxBackColor from the
			// override.
			BackColor = ThemeManager.BackColor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Control.ControlCollection CreateControlsInstance()
		{
			return base.CreateControlsInstance();
		}

		public override Color BackColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ThemeManager.CheckBoxBackColor;
			}
		}

		public override Color ForeColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ThemeManager.ForeColor; }
		}
	}
}
