/*
 * Converts between lists of rows of string fields and comma separated UTF-8 files. ExportCSV
 * quotes any field that needs it and ends each row with CR LF. ImportCSV reverses this with a
 * character-by-character loop that tracks whether it is inside quotes, so commas and line breaks
 * inside a quoted field stay part of that field.
 */
namespace Dratavex.Utils
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Reads and writes comma separated values files as lists of rows. A field holding a comma,
    /// a quote or a line break is written in quotes, with its quotes doubled.
    /// </summary>
    public static class CSVParser
    {
        public class CSVRow
        {
            public List<string> RowData = new List<string>();
        }

        public static void ExportCSV(string pathName, List<CSVRow> rows)
        {
            using (StreamWriter writer = new StreamWriter(pathName, false, Encoding.UTF8))
            {
                foreach (CSVRow row in rows)
                {
                    for (int i = 0; i < row.RowData.Count; i++)
                    {
                        if (i > 0)
                            writer.Write(',');
                        // A null field is written as an empty one, so re-importing gives "" in its
                        // place.
                        string field = row.RowData[i] ?? "";
                        // Example: the field a"b is written as "a""b"; a field without any of
                        // these four characters is written unchanged.
                        if (field.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                            field = "\"" + field.Replace("\"", "\"\"") + "\"";
                        writer.Write(field);
                    }
                    // A row with no fields writes just the line break.
                    writer.Write("\r\n");
                }
            }
        }

        public static List<CSVRow> ImportCSV(string pathName)
        {
            List<CSVRow> rows = new List<CSVRow>();
            // The whole file is read into one string, so the loop can look one character ahead for
            // doubled quotes and CR LF pairs.
            string text = File.ReadAllText(pathName, Encoding.UTF8);
            CSVRow row = new CSVRow();
            StringBuilder field = new StringBuilder();
            bool quoted = false;

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // Inside quotes, a doubled quote adds one quote character and a single quote ends
                // the quoted part. Characters after the closing quote are appended to the same
                // field.
                if (quoted)
                {
                    if (c != '"')
                        field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                        field.Append(text[++i]);
                    else
                        quoted = false;
                }
                else if (c == '"')
                    quoted = true;
                else if (c == ',')
                {
                    row.RowData.Add(field.ToString());
                    field.Length = 0;
                }
                else if (c == '\r' || c == '\n')
                {
                    // CR LF counts as one break, and a lone CR or LF also ends the row. A blank
                    // line therefore yields a row with one empty field.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    row.RowData.Add(field.ToString());
                    field.Length = 0;
                    rows.Add(row);
                    row = new CSVRow();
                }
                else
                    field.Append(c);
            }

            // A last line with no line break after it
            if (field.Length > 0 || row.RowData.Count > 0)
            {
                row.RowData.Add(field.ToString());
                rows.Add(row);
            }
            // An empty file gives an empty list, and a final line break adds no extra empty row.
            return rows;
        }
    }
}
