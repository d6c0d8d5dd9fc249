/*
 * Opens StreamWriters with Encoding.UCS2 from Dratavex.Text, either appending to a file or
 * overwriting it.
 */
using System.IO;

using Dratavex.Text;

namespace Dratavex.Utils
{
    public static class UCS2File
    {
        public static StreamWriter AppendText(string pathName)
        {
            return new StreamWriter(pathName, true, Encoding.UCS2);
        }

        public static StreamWriter CreateText(string pathName)
        {
            return new StreamWriter(pathName, false, Encoding.UCS2);
        }
    }
}
