/*
 * Link label whose background and text colours are read from ThemeManager instead of the values
 * stored on the control.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Dratavex.Theme
{
  public class LinkLabel : System.Windows.Forms.LinkLabel
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public LinkLabel():
      base()
    {
    }

    /// <summary>
    /// Only the getter is overridden: assignments still reach the base setter, but reads always
    /// return ThemeManager.BackColor.
    /// </summary>
    public override Color BackColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get{return ThemeManager.BackColor;}
    }

    public override Color ForeColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get{return ThemeManager.ForeColor;}
    }

    /// <summary>
    /// Hides the base property; any assignment stores ThemeManager.LinkColor, whatever value was
    /// assigned.
    /// </summary>
    public System.Drawing.Color LinkColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get{return base.LinkColor;}
      [MethodImpl(MethodImplOptions.NoInlining)]
      set{base.LinkColor = ThemeManager.LinkColor;}
    }

    public System.Drawing.Color VisitedLinkColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get{return base.VisitedLinkColor;}
      [MethodImpl(MethodImplOptions.NoInlining)]
      set{base.VisitedLinkColor = ThemeManager.VisitedLinkColor;}
    }
  }
}
