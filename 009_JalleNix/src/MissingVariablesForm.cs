using System.Windows.Forms;
using Dratavex.IO;
namespace JalleNix
{
    public partial class MissingVariablesForm : Dratavex.Theme.Form
    {

    }
}
