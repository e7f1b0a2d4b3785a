// Stand-in for the Syncfusion.WinForms.DataGrid.Events argument types the screens handle
// (Syncfusion WinForms is not served here); the stand-in SfDataGrid raises them.
using System.Drawing;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Styles;

namespace Syncfusion.WinForms.DataGrid.Events
{
    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);
    public delegate void QueryRowStyleEventHandler(object sender, QueryRowStyleEventArgs e);
    public delegate void QueryImageCellStyleEventHandler(object sender, QueryImageCellStyleEventArgs e);
    public delegate void CurrentCellKeyEventHandler(object sender, CurrentCellKeyEventArgs e);

    /// <summary>
    /// Carries no data in this stub, unlike Syncfusion's, which gives the clicked cell's DataRow,
    /// DataColumn and MouseEventArgs.
    /// </summary>
    public class CellClickEventArgs : EventArgs
    {
    }

    public class CurrentCellKeyEventArgs : EventArgs
    {
    }

    public class QueryRowStyleEventArgs : EventArgs
    {
        internal QueryRowStyleEventArgs(int rowIndex, RowType rowType, CellStyleInfo style) { RowIndex = rowIndex; RowType = rowType; Style = style; }
        /// <summary>The row's index, the header being row 0.</summary>
        public int RowIndex { get; }
        public RowType RowType { get; }
        public CellStyleInfo Style { get; }
    }

    public class QueryImageCellStyleEventArgs : EventArgs
    {
        internal QueryImageCellStyleEventArgs(object record, GridColumn column, Image image) { Record = record; Column = column; Image = image; }
        public object Record { get; }
        public GridColumn Column { get; }
        public Image Image { get; set; }
    }
}
