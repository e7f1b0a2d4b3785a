// Stand-in for FastReport's Report (a report renderer, not served here and not rebuilt). It
// reads a layout's named objects from its .frx XML so the code can find and change them, keeps
// the registered data and parameters, and where the code shows, prints or exports the prepared
// report it gives that data as plain text.
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Export;

namespace FastReport
{
    public class Report : Base, IDisposable
    {
        readonly Dictionary<string, DataSourceBase> dataSources = new Dictionary<string, DataSourceBase>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly StringBuilder prepared = new StringBuilder();

        public PrintSettings PrintSettings { get; } = new PrintSettings();

        /// <summary>The layout's pages.</summary>
        public ObjectCollection Pages { get; } = new ObjectCollection();

        /// <summary>Text of the prepared report: the registered data and parameters.</summary>
        internal string PreparedText => prepared.ToString();

        List<string> PreparedLines() => PreparedText.Split('\n').Select(l => l.TrimEnd('\r')).ToList();

        public void Load(string fileName) => LoadFromString(File.ReadAllText(fileName));

        public void LoadFromString(string layout)
        {
            Pages.Clear();
            ChildObjects.Clear();
            dataSources.Clear();
            parameters.Clear();
            var root = XDocument.Parse(layout).Root;
            foreach (var element in root.Elements())
            {
                var obj = FromXml(element);
                if (obj is ReportPage) Pages.Add(obj);
                AddChild(obj);
            }
        }

        static Base FromXml(XElement element)
        {
            var type = typeof(Report).Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == element.Name.LocalName && typeof(Base).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
            // An element whose name matches no class here becomes a bare LayoutObject, and only
            // string, float, bool, int and enum attributes are set, so other settings in the
            // layout are dropped; FastReport restores every object and property the layout holds.
            var obj = type == null ? new LayoutObject(element.Name.LocalName) : (Base)Activator.CreateInstance(type);
            foreach (var attribute in element.Attributes())
            {
                var prop = obj.GetType().GetProperty(attribute.Name.LocalName);
                if (prop == null || !prop.CanWrite) continue;
                try
                {
                    if (prop.PropertyType == typeof(string)) prop.SetValue(obj, attribute.Value);
                    else if (prop.PropertyType == typeof(float)) prop.SetValue(obj, float.Parse(attribute.Value, CultureInfo.InvariantCulture));
                    else if (prop.PropertyType == typeof(bool)) prop.SetValue(obj, bool.Parse(attribute.Value));
                    else if (prop.PropertyType == typeof(int)) prop.SetValue(obj, int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                    else if (prop.PropertyType.IsEnum && Enum.IsDefined(prop.PropertyType, attribute.Value)) prop.SetValue(obj, Enum.Parse(prop.PropertyType, attribute.Value));
                }
                catch (FormatException) { }
            }
            foreach (var child in element.Elements()) obj.AddChild(FromXml(child));
            return obj;
        }

        public Base FindObject(string name) => Find(this, name);

        static Base Find(Base parent, string name)
        {
            foreach (Base child in parent.ChildObjects)
            {
                if (child.Name == name) return child;
                var found = Find(child, name);
                if (found != null) return found;
            }
            return null;
        }

        public void RegisterData(IEnumerable data, string name) => RegisterData(data, name, 0);

        /// <summary>
        /// maxNestingLevel is ignored, so the collections nested in business objects are not
        /// registered as child sources as they are in FastReport; Prepare also leaves
        /// collection-valued properties out of the text.
        /// </summary>
        public void RegisterData(IEnumerable data, string name, int maxNestingLevel)
        {
            dataSources[name] = new DataSourceBase(name, data);
        }

        public void RegisterData(DataTable table, string name)
        {
            dataSources[name] = new DataSourceBase(name, table?.DefaultView);
        }

        public DataSourceBase GetDataSource(string name) => dataSources.TryGetValue(name, out var ds) ? ds : null;

        public void SetParameterValue(string name, object value)
        {
            parameters[name] = value;
        }

        public bool Prepare() => Prepare(false);

        /// <summary>Writes the registered data and parameters as text; append keeps what was prepared before.</summary>
        public bool Prepare(bool append)
        {
            if (!append) prepared.Clear();
            foreach (var p in parameters) prepared.AppendLine(p.Key + ": " + Text(p.Value));
            foreach (var ds in dataSources.Values)
            {
                prepared.AppendLine("[" + ds.Name + "]");
                int row = 0;
                foreach (var item in ds.Rows)
                {
                    row++;
                    prepared.AppendLine("  #" + row);
                    foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(item))
                    {
                        object value;
                        try { value = p.GetValue(item); }
                        catch (Exception) { continue; }
                        if (value is IEnumerable && !(value is string)) continue;
                        prepared.AppendLine("    " + p.Name + ": " + Text(value));
                    }
                }
            }
            prepared.AppendLine();
            return true;
        }

        static string Text(object value)
        {
            switch (value)
            {
                case null: return "";
                case DBNull _: return "";
                case IFormattable f: return f.ToString(null, CultureInfo.CurrentCulture);
                default: return value.ToString();
            }
        }

        public void Show() { Prepare(); ShowPrepared(); }

        /// <summary>Prepares the report again from its data.</summary>
        public void Refresh() => Prepare();

        /// <summary>Shows the prepared text in a window.</summary>
        public void ShowPrepared()
        {
            using (var form = new Form { Text = "Relatório", Width = 800, Height = 600, StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = string.Join(Environment.NewLine, PreparedLines()), Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9) });
                form.ShowDialog();
            }
        }

        /// <summary>Prints the prepared text on the default printer.</summary>
        public void PrintPrepared()
        {
            // Only Copies is read from PrintSettings: ShowDialog is ignored, so the text goes
            // straight to the default printer with no printer dialog, unlike FastReport when
            // ShowDialog is true.
            var lines = PreparedLines();
            using (var doc = new System.Drawing.Printing.PrintDocument())
            {
                int next = 0;
                doc.PrinterSettings.Copies = (short)Math.Max(1, PrintSettings.Copies);
                doc.PrintPage += (s, e) =>
                {
                    var font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9);
                    float y = e.MarginBounds.Top;
                    while (next < lines.Count && y + font.Height <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[next++], font, System.Drawing.Brushes.Black, e.MarginBounds.Left, y);
                        y += font.Height;
                    }
                    e.HasMorePages = next < lines.Count;
                };
                doc.Print();
            }
        }

        /// <summary>Writes the prepared text to the file; an image export draws it on a JPEG picture.</summary>
        public void Export(ExportBase export, string fileName)
        {
            // None of the export's own settings are read (PDF options, JPEG quality, resolution,
            // separate files), and every export other than an image export, PDF and ZPL included,
            // gets the UTF-8 text instead of its format; the picture's height stops at 30000
            // pixels, so lines past that are cut off.
            if (!(export is Export.Image.ImageExport))
            {
                File.WriteAllText(fileName, PreparedText, Encoding.UTF8);
                return;
            }
            var lines = PreparedLines();
            using (var font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9))
            using (var bitmap = new System.Drawing.Bitmap(800, Math.Min(30000, Math.Max(1, lines.Count) * font.Height + 20)))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.Clear(System.Drawing.Color.White);
                    for (int i = 0; i < lines.Count; i++)
                        graphics.DrawString(lines[i], font, System.Drawing.Brushes.Black, 10, 10 + i * font.Height);
                }
                bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        public void Dispose() { }
    }

    public class PrintSettings
    {
        public int Copies { get; set; } = 1;
        public bool ShowDialog { get; set; } = true;
    }
}

namespace FastReport.Data
{
    /// <summary>A registered data source: its name and rows.</summary>
    public class DataSourceBase
    {
        internal DataSourceBase(string name, IEnumerable rows) { Name = name; Rows = rows ?? new object[0]; }
        public string Name { get; }
        public bool Enabled { get; set; }
        internal IEnumerable Rows { get; }
    }
}

namespace FastReport.Export
{
    public abstract class ExportBase
    {
    }
}

namespace FastReport.Export.Pdf
{
    public class PDFExport : ExportBase
    {
        public bool InteractiveForms { get; set; }
        public bool EmbeddingFonts { get; set; }
        public bool Background { get; set; }
        public bool TextInCurves { get; set; }
        public bool Compressed { get; set; }
        public bool JpegCompression { get; set; }
        public bool PrintOptimized { get; set; }
        public string Producer { get; set; }
    }
}

namespace FastReport.Export.Image
{
    public class ImageExport : ExportBase
    {
        public ImageExportFormat ImageFormat { get; set; }
        public int JpegQuality { get; set; }
        public int Resolution { get; set; }
        public bool SeparateFiles { get; set; }
    }

    public enum ImageExportFormat { Jpeg }
}

namespace FastReport.Export.Zpl
{
    public class ZplExport : ExportBase
    {
        public bool PrintAsBitmap { get; set; }
    }
}

namespace FastReport.Utils
{
    public static class Units
    {
        /// <summary>Layout units (screen pixels at 96 dpi) in one millimetre.</summary>
        public const float Millimeters = 96f / 25.4f;
    }
}
