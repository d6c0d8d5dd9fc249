/*
 * A ToolStrip whose BackColor and ForeColor setters ignore the value given and apply
 * ThemeManager's colours. The getters return the base control's colours.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dratavex.Theme
{
	/// <summary>
	/// Represents a themed <see cref="System.Windows.Forms.ToolStrip"/>.
	/// </summary>
	public class ToolStrip : System.Windows.Forms.ToolStrip
	{
		public ToolStrip()
			: base()
		{
		}

		public ToolStrip(ToolStripItem[] toolStripItems)
			: base(toolStripItems)
		{
		}

		public new Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// The assigned value is discarded. Because the property hides rather than
				// overrides, assignments made through a base ToolStrip reference still reach the
				// base setter.
				base.BackColor = ThemeManager.BackColor;
			}
		}

		public new Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
                base.ForeColor = ThemeManager.ForeColor;
			}
		}
	}
}
