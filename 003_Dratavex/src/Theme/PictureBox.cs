using System.Windows.Forms;
namespace Dratavex.Theme
{
    /// <summary>
    /// Theme picture box, kept so picture boxes share the theme namespace.
    /// </summary>
    public class PictureBox : System.Windows.Forms.PictureBox // this class inherits from "PictureBox"
    {
        public PictureBox() // this is the constructor
        {
        }
        /// <summary>
        /// Set by the forms' designer code; the box always draws through GDI+, whatever it holds.
        /// </summary>
        public bool UseOpenGL
        {
            get;
            set;
        }
    }
}
