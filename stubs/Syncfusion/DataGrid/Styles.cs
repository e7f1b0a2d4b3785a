// Stand-in for the Syncfusion.WinForms.DataGrid.Styles types the screens set (Syncfusion
// WinForms is not served here): plain holders, and the style of a row being painted, whose
// back colour the grid paints.
using System.Drawing;

namespace Syncfusion.WinForms.DataGrid.Styles
{
    public class DataGridStyle
    {
        public Color BorderColor { get; set; }
        public CheckBoxStyleInfo CheckBoxStyle { get; } = new CheckBoxStyleInfo();
        public HyperlinkStyleInfo HyperlinkStyle { get; } = new HyperlinkStyleInfo();
    }

    public class CheckBoxStyleInfo
    {
        public Color CheckedBackColor { get; set; }
        public Color CheckedBorderColor { get; set; }
        public Color IndeterminateBorderColor { get; set; }
    }

    public class HyperlinkStyleInfo
    {
        public Color DefaultLinkColor { get; set; }
    }

    public class CellStyleInfo
    {
        internal CellStyleInfo(Color backColor) { BackColor = backColor; }
        public Color BackColor { get; set; }
    }
}
