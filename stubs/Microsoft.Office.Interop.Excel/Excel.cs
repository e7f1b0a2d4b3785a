// Stand-in for Microsoft.Office.Interop.Excel (there is no Excel and no COM here): the members
// the import screens call to read a workbook. Workbooks.Open reads the .xls/.xlsx file with
// ExcelDataReader; a cell's Value is what Excel gives: a double, string, DateTime or bool, or
// null when empty. As in Excel, cells of UsedRange count from the range's top-left cell.
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            var sheets = new List<Worksheet>();
            using (var stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
                        rows.Add(row);
                    }
                    sheets.Add(new Worksheet(reader.Name, rows));
                } while (reader.NextResult());
            }
            return new Workbook(sheets);
        }
    }

    public interface _Workbook
    {
        Sheets Sheets { get; }
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }

    public class Workbook : _Workbook
    {
        internal Workbook(List<Worksheet> sheets) { Sheets = new Sheets(sheets); }

        public Sheets Sheets { get; }

        /// <summary>The file was only read, so there is nothing to save.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
        }
    }

    public class Sheets
    {
        readonly List<Worksheet> sheets;
        internal Sheets(List<Worksheet> sheets) { this.sheets = sheets; }

        /// <summary>A sheet by its 1-based number or by its name.</summary>
        public dynamic this[object Index] => Index is string name ? sheets.First(s => s.Name == name) : sheets[Convert.ToInt32(Index) - 1];
    }

    public interface _Worksheet
    {
        string Name { get; }
        Range UsedRange { get; }
    }

    public class Worksheet : _Worksheet
    {
        readonly List<object[]> rows;

        internal Worksheet(string name, List<object[]> rows)
        {
            Name = name;
            this.rows = rows;
        }

        public string Name { get; }

        /// <summary>From the first to the last row and column that hold a value.</summary>
        public Range UsedRange
        {
            get
            {
                int top = 0, left = 0, bottom = -1, right = -1;
                for (int r = 0; r < rows.Count; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                    {
                        if (!HasValue(rows[r][c])) continue;
                        if (bottom < 0) { top = r; left = c; }
                        top = Math.Min(top, r);
                        left = Math.Min(left, c);
                        bottom = Math.Max(bottom, r);
                        right = Math.Max(right, c);
                    }
                if (bottom < 0) return new Range(this, 1, 1, 1, 1, RangeCount.Cells);
                return new Range(this, top + 1, left + 1, bottom - top + 1, right - left + 1, RangeCount.Cells);
            }
        }

        static bool HasValue(object value) => value != null && !(value is DBNull) && !(value is string s && s.Length == 0);

        internal object ValueAt(int row, int column)
        {
            if (row < 1 || row > rows.Count) return null;
            var cells = rows[row - 1];
            if (column < 1 || column > cells.Length) return null;
            var value = cells[column - 1];
            return HasValue(value) ? value : null;
        }
    }

    enum RangeCount { Cells, Rows }

    public class Range
    {
        readonly Worksheet sheet;
        readonly int row, column, rowCount, columnCount;
        readonly RangeCount counting;

        internal Range(Worksheet sheet, int row, int column, int rowCount, int columnCount, RangeCount counting)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            this.rowCount = rowCount;
            this.columnCount = columnCount;
            this.counting = counting;
        }

        public Range Cells => new Range(sheet, row, column, rowCount, columnCount, RangeCount.Cells);
        public Range Rows => new Range(sheet, row, column, rowCount, columnCount, RangeCount.Rows);

        public int Count => counting == RangeCount.Rows ? rowCount : rowCount * columnCount;

        /// <summary>The cell at the 1-based row and column counted from this range's top-left cell.</summary>
        public dynamic this[object RowIndex, object ColumnIndex]
            => new Range(sheet, row + Convert.ToInt32(RowIndex) - 1, column + Convert.ToInt32(ColumnIndex) - 1, 1, 1, RangeCount.Cells);

        /// <summary>A single cell's value, or the 1-based array of the range's values.</summary>
        public dynamic Value
        {
            get
            {
                if (rowCount == 1 && columnCount == 1) return sheet.ValueAt(row, column);
                var values = Array.CreateInstance(typeof(object), new[] { rowCount, columnCount }, new[] { 1, 1 });
                for (int r = 0; r < rowCount; r++)
                    for (int c = 0; c < columnCount; c++)
                        values.SetValue(sheet.ValueAt(row + r, column + c), r + 1, c + 1);
                return values;
            }
        }
    }
}
