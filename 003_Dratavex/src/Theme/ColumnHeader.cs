/*
 * Themed column header that only calls the Windows Forms base constructor, with inlining disabled.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

namespace Dratavex.Theme
{
  public class ColumnHeader : System.Windows.Forms.ColumnHeader
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ColumnHeader():
      base()
    {
    } 
  }
}
