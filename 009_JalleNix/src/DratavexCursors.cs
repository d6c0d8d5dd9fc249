using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// The editor's own cursors, which are not among the system Cursors; they are read once from
    /// the DratavexCursors resources embedded in this assembly.
    /// </summary>
    internal static class DratavexCursors
    {
        private static Cursor printCursor;

        static DratavexCursors()
        {
            ResourceManager resources = new ResourceManager(typeof(DratavexCursors));
            printCursor = new Cursor(new MemoryStream((byte[])resources.GetObject("PrintCursor")));
        }

        public static Cursor PrintCursor
        {
            get { return printCursor; }
        }
    }
}
