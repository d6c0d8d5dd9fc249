namespace Dratavex.Utils
{
    using System.Runtime.CompilerServices;
    using System.IO;
    using System.Text;

    public static class WinLatinFile
    {
        // People (at least in the BI community) want to use Win Latin rather than UTF-8 for text files.
        // This is a hack to force it...

        public static Encoding WinLatinEncoding = Encoding.GetEncoding(1252);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StreamWriter AppendText(string pathName)
        {
            // Opens for append, creating the file if it does not exist.
            return new StreamWriter(pathName, true, WinLatinEncoding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StreamWriter CreateText(string pathName)
        {
            // Truncates any existing file.
            return new StreamWriter(pathName, false, WinLatinEncoding);
        }
    }
}
