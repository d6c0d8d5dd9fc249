/*
 * Dratavex.Theme.TrackBar adds nothing to the WinForms TrackBar; it only names it inside the Theme
 * namespace.
 */
using System.Windows.Forms;
using System.Drawing.Text;

namespace Dratavex.Theme
{
    public class TrackBar : global::System.Windows.Forms.TrackBar
    {
        public TrackBar()
        {
        }
    }
}
