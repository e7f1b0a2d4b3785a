// Stand-in for Syncfusion's SfDataGrid column and summary types (Syncfusion WinForms is not
// served here): each column describes one DataGridView column of the stand-in SfDataGrid.
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid.Enums;

namespace Syncfusion.WinForms.DataGrid
{
    public abstract class GridColumn
    {
        SfDataGrid owner;
        string mappingName;
        string headerText;
        double width = double.NaN;
        bool visible = true;
        bool? allowEditing;

        public string MappingName { get => mappingName; set { mappingName = value; Changed(); } }
        public string HeaderText { get => headerText ?? mappingName; set { headerText = value; Changed(); } }
        public double Width { get => double.IsNaN(width) ? 0 : width; set { width = value; Changed(); } }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        /// <summary>Editable unless set false; when set, it wins over the grid's own AllowEditing.</summary>
        public bool AllowEditing { get => allowEditing ?? true; set { allowEditing = value; Changed(); } }
        internal bool? OwnAllowEditing => allowEditing;
        public bool AllowFocus { get; set; } = true;

        internal virtual string FormatString => null;

        internal void Attach(SfDataGrid grid, DataGridViewColumn column) { owner = grid; }

        protected void Changed() => owner?.ApplyColumnSettings();
    }

    public class GridTextColumn : GridColumn
    {
        string format;
        public string Format { get => format; set { format = value; Changed(); } }
        internal override string FormatString => format;
    }

    public class GridNumericColumn : GridColumn
    {
        string format;
        public string Format { get => format; set { format = value; Changed(); } }
        internal override string FormatString => format;
    }

    public class GridDateTimeColumn : GridColumn
    {
        /// <summary>
        /// Dates always show in the short date pattern; the library's date column lets the pattern
        /// be chosen, which this class gives no way to do.
        /// </summary>
        internal override string FormatString => "d";
    }

    public class GridCheckBoxColumn : GridColumn
    {
        /// <summary>The bound value that shows as ticked (true when not set).</summary>
        public object TrueValue { get; set; }
        /// <summary>The bound value that shows as not ticked (false when not set).</summary>
        public object FalseValue { get; set; }
    }

    public class GridImageColumn : GridColumn
    {
    }

    /// <summary>A summary row: each summary column's Format has {Count}, {Sum}, {Average}, {Min} or {Max}.</summary>
    public class GridSummaryRow
    {
        public string Name { get; set; }
        public bool ShowSummaryInRow { get; set; }
        public ObservableCollection<GridSummaryColumn> SummaryColumns { get; } = new ObservableCollection<GridSummaryColumn>();

        internal string Summarize(IList<object> records)
        {
            var parts = new List<string>();
            foreach (var c in SummaryColumns)
            {
                var values = records.Select(r => SfDataGrid.ReadValue(r, c.MappingName)).ToList();
                // Every aggregate is computed whatever SummaryType says, and each is written with
                // two decimals; a token with its own format, such as {Sum:c} in the library's
                // syntax, stays as typed here.
                var numbers = values.Where(v => v != null && !(v is string)).Select(v => { try { return (double?)Convert.ToDouble(v, CultureInfo.CurrentCulture); } catch (Exception) { return null; } })
                    .Where(v => v.HasValue).Select(v => v.Value).ToList();
                var text = (c.Format ?? "{Sum}")
                    .Replace("{Count}", values.Count.ToString(CultureInfo.CurrentCulture))
                    .Replace("{Sum}", numbers.Sum().ToString("N2", CultureInfo.CurrentCulture))
                    .Replace("{Average}", (numbers.Count > 0 ? numbers.Average() : 0).ToString("N2", CultureInfo.CurrentCulture))
                    .Replace("{Min}", (numbers.Count > 0 ? numbers.Min() : 0).ToString("N2", CultureInfo.CurrentCulture))
                    .Replace("{Max}", (numbers.Count > 0 ? numbers.Max() : 0).ToString("N2", CultureInfo.CurrentCulture));
                // Each part gets the column's Name or MappingName as a prefix, which the library's
                // summary text does not add.
                parts.Add((c.Name ?? c.MappingName) + ": " + text);
            }
            return string.Join("   ", parts);
        }
    }

    public class GridTableSummaryRow : GridSummaryRow
    {
        public VerticalPosition Position { get; set; } = VerticalPosition.Bottom;
    }

    public class GridSummaryColumn
    {
        public string Name { get; set; }
        public string MappingName { get; set; }
        public string Format { get; set; }
        public SummaryType SummaryType { get; set; }
    }
}
