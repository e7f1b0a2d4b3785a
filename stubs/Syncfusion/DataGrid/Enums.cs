// Stand-in for the Syncfusion.WinForms.DataGrid.Enums values the screens set (Syncfusion
// WinForms is not served here).
namespace Syncfusion.WinForms.DataGrid.Enums
{
    public enum AutoSizeColumnsMode { None, AllCells, Fill }
    public enum SelectionUnit { Row, Cell }
    public enum GridSelectionMode { Single, Extended }
    public enum GridValidationMode { None, InView }
    public enum VerticalPosition { Top, Bottom }
    public enum RowPosition { None, Bottom }
    public enum RowType { DefaultRow }
    public enum AutoSizeCalculationMode { Default, SmartAll }
}
