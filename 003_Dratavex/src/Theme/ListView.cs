using System.Windows.Forms;

namespace Dratavex.Theme
{
    /// <summary>
    /// Represents a ListView.
    /// </summary>
    public class ListView : System.Windows.Forms.ListView
    {
    }
}
