/*
 * Checks two library pieces. CSVParser's export and import must give back the same rows, and
 * import must also read a file as a spreadsheet saves it. Vector3's single-axis rotations must
 * agree with a Direction multiplied by Matrix4's rotation about that axis.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dratavex.Maths;
using Dratavex.Utils;
using Xunit;

namespace Dratavex.Tests
{
    public class LibraryGapTests
    {
        [Fact]
        public void CsvExportThenImportGivesTheSameRows()
        {
            // The rows cover an empty field, embedded quotes and commas, a CRLF inside a field and
            // non-ASCII letters.
            var rows = new List<string[]>
            {
                new[] { "// Journey" },
                new[] { "", "Context", "Validation", "English", "Français" },
                new[] { "1f0c", "Say \"hi\", then wait", "", "two\r\nlines", "é, ü" },
            };
            var export = rows.Select(r => { var row = new CSVParser.CSVRow(); row.RowData.AddRange(r); return row; }).ToList();
            string path = Path.Combine(TestPaths.NewTempDirectory(), "texts.csv");
            CSVParser.ExportCSV(path, export);

            List<CSVParser.CSVRow> imported = CSVParser.ImportCSV(path);
            Assert.Equal(rows.Count, imported.Count);
            for (int i = 0; i < rows.Count; i++)
                Assert.Equal(rows[i], imported[i].RowData);

            // As a spreadsheet saves it: LF line ends, an empty last field, no line end at the end.
            File.WriteAllText(path, "a,\"b \"\"c\"\"\",\nd");
            imported = CSVParser.ImportCSV(path);
            // The doubled quotes inside the quoted field read as one quote each, and the trailing
            // comma yields a third, empty field.
            Assert.Equal(new[] { "a", "b \"c\"", "" }, imported[0].RowData);
            Assert.Equal(new[] { "d" }, imported[1].RowData);
            Assert.Equal(2, imported.Count);
        }

        [Fact]
        public void Vector3RotationsTurnAsTheRotationMatrixDoes()
        {
            // The spline publisher turns X, then Y, then Z; each step must match Matrix4's rotation about that axis.
            var v = new Vector3(1, -2, 0.5f);
            var d = new Direction(1, -2, 0.5f);
            float[] angles = { 0.7f, -1.2f, 2.1f };
            for (int axis = 0; axis < 3; axis++)
            {
                if (axis == 0) v.RotateX(angles[0]);
                if (axis == 1) v.RotateY(angles[1]);
                if (axis == 2) v.RotateZ(angles[2]);
                // Each matrix has one non-zero angle, so the ZXY order cannot change the result,
                // and d builds up the same turns as v, one step at a time.
                d = d * Matrix4.BuildZXYRotation(new Vector3(axis == 0 ? angles[0] : 0, axis == 1 ? angles[1] : 0, axis == 2 ? angles[2] : 0));
                Assert.True(Math.Abs(v.X - d.X) < 1e-4f && Math.Abs(v.Y - d.Y) < 1e-4f && Math.Abs(v.Z - d.Z) < 1e-4f, $"axis {axis}: {v} vs {d}");
            }
        }
    }
}
