using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dratavex.Utils
{
    /// <summary>
    /// Writes and reads rows of text as a comma separated values file.
    /// </summary>
    public static class CSVParser
    {
        /// <summary>
        /// One line of a CSV file, a cell per entry.
        /// </summary>
        public class CSVRow
        {
            public List<string> RowData = new List<string>();
        }

        /// <summary>
        /// Writes the rows to the file, quoting cells that hold a comma, quote or line break.
        /// </summary>
        public static void ExportCSV(string pathName, List<CSVRow> rows)
        {
            using (StreamWriter writer = new StreamWriter(pathName, false, Encoding.UTF8))
            {
                foreach (CSVRow row in rows)
                {
                    List<string> cells = new List<string>();
                    foreach (string cell in row.RowData)
                    {
                        string text = cell ?? "";
                        if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                        {
                            text = "\"" + text.Replace("\"", "\"\"") + "\"";
                        }
                        cells.Add(text);
                    }
                    writer.Write(String.Join(",", cells.ToArray()));
                    writer.Write("\r\n");
                }
            }
        }

        /// <summary>
        /// Reads the rows of the file back, as written by ExportCSV.
        /// </summary>
        public static List<CSVRow> ImportCSV(string pathName)
        {
            string text = File.ReadAllText(pathName, Encoding.UTF8);
            List<CSVRow> rows = new List<CSVRow>();
            CSVRow row = new CSVRow();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        cell.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.RowData.Add(cell.ToString());
                    cell.Length = 0;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    row.RowData.Add(cell.ToString());
                    cell.Length = 0;
                    rows.Add(row);
                    row = new CSVRow();
                }
                else
                {
                    cell.Append(c);
                }
            }
            if (cell.Length > 0 || row.RowData.Count > 0)
            {
                row.RowData.Add(cell.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
