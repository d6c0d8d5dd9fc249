/*
 * Subclasses the Windows Forms ToolTip, passing both constructors straight to the base.
 */
using System.Windows.Forms;

namespace Dratavex.Theme
{
	public class ToolTip : System.Windows.Forms.ToolTip
	{
		public ToolTip()
			: base()
		{
		}

		public ToolTip( System.ComponentModel.IContainer container )
			: base( container )
		{
		}
	}
}
