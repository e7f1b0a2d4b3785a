// Stand-in for Syncfusion's PdfViewerControl (Syncfusion WinForms is not served here): a PDF
// renderer is not rebuilt; the control names the loaded file and opens it in the system's
// viewer on request.
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

namespace Syncfusion.Windows.Forms.PdfViewer
{
    public class PdfViewerControl : Control
    {
        readonly LinkLabel link;
        string file;

        public PdfViewerControl()
        {
            link = new LinkLabel { Dock = DockStyle.Top, AutoSize = false, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
            // Clicking the link hands the loaded file to the shell's default program; nothing is
            // drawn inside the control itself.
            link.LinkClicked += (s, e) => { if (file != null) Process.Start(new ProcessStartInfo(file) { UseShellExecute = true }); };
            Controls.Add(link);
        }

        /// <summary>
        /// Load only records the path and shows it as the link text; no pages are read or drawn,
        /// unlike the library's viewer, which opens and displays the document.
        /// </summary>
        public void Load(string filePath)
        {
            file = filePath;
            link.Text = filePath;
        }

        /// <summary>
        /// These settings are kept but act on nothing here; toolbar, zoom, scroll and search
        /// settings change no display, as they would in the library's control.
        /// </summary>
        public PdfViewerCursorMode CursorMode { get; set; }
        public bool EnableContextMenu { get; set; }
        public bool EnableNotificationBar { get; set; }
        public int HorizontalScrollOffset { get; set; }
        public int VerticalScrollOffset { get; set; }
        public bool IsBookmarkEnabled { get; set; }
        public bool IsTextSearchEnabled { get; set; }
        public bool IsTextSelectionEnabled { get; set; }
        public MessageBoxSettings MessageBoxSettings { get; set; }
        public int MinimumZoomPercentage { get; set; }
        public int PageBorderThickness { get; set; }
        public Syncfusion.Windows.PdfViewer.PdfViewerPrinterSettings PrinterSettings { get; set; }
        public string ReferencePath { get; set; }
        public int ScrollDisplacementValue { get; set; }
        public bool ShowHorizontalScrollBar { get; set; }
        public bool ShowVerticalScrollBar { get; set; }
        public bool ShowToolBar { get; set; }
        public int SpaceBetweenPages { get; set; }
        public TextSearchSettings TextSearchSettings { get; set; }
        public string ThemeName { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public ZoomMode ZoomMode { get; set; }
    }

    public class MessageBoxSettings
    {
        public bool EnableNotification { get; set; }
    }

    public class TextSearchSettings
    {
        public Color CurrentInstanceColor { get; set; }
        public Color OtherInstanceColor { get; set; }
        public bool HighlightAllInstance { get; set; }
    }

    public enum PdfViewerCursorMode { SelectTool }
    public enum VisualStyle { Default }
    public enum ZoomMode { Default }
}

namespace Syncfusion.Windows.PdfViewer
{
    public class PdfViewerPrinterSettings
    {
        public int Copies { get; set; }
        public PdfViewerPrintOrientation PageOrientation { get; set; }
        public PdfViewerPrintSize PageSize { get; set; }
        public PointF PrintLocation { get; set; }
        public bool ShowPrintStatusDialog { get; set; }
    }

    public enum PdfViewerPrintOrientation { Auto }
    public enum PdfViewerPrintSize { ActualSize }
}
