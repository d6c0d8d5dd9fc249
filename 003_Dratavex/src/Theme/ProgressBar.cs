/*
 * Progress bar in the theme namespace that adds nothing to the standard control.
 */
using System.Runtime.CompilerServices;

namespace Dratavex.Theme
{
	public class ProgressBar : System.Windows.Forms.ProgressBar
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProgressBar()
		{
		}
	}
}
