// Stand-in for Zuby.ADGV's AdvancedDataGridView and AdvancedDataGridViewSearchToolBar (the
// package is not served here): a DataGridView and a ToolStrip with the members the program
// calls. Translations come from a flat {"key": "text"} JSON file.
using System.Text.Json;
using System.Windows.Forms;

namespace Zuby.ADGV
{
    public class AdvancedDataGridView : DataGridView
    {
        static IDictionary<string, string> translations = new Dictionary<string, string>();

        /// <summary>The texts the grid's menus use, by key.</summary>
        public static IDictionary<string, string> Translations => translations;

        public static void SetTranslations(IDictionary<string, string> texts)
        {
            translations = Translation.Merge(translations, texts);
        }

        public static IDictionary<string, string> LoadTranslationsFromFile(string fileName) => Translation.Load(fileName);

        /// <summary>Drops the filter and the sort of the bound data.</summary>
        public void CleanFilterAndSort()
        {
            if (DataSource is BindingSource bs)
            {
                bs.RemoveFilter();
                bs.RemoveSort();
            }
            else if (DataSource is System.Data.DataTable table)
            {
                table.DefaultView.RowFilter = "";
                table.DefaultView.Sort = "";
            }
            else if (DataSource is System.Data.DataView view)
            {
                view.RowFilter = "";
                view.Sort = "";
            }
            foreach (DataGridViewColumn c in Columns) c.HeaderCell.SortGlyphDirection = SortOrder.None;
        }
    }

    public class AdvancedDataGridViewSearchToolBar : ToolStrip
    {
        static IDictionary<string, string> translations = new Dictionary<string, string>();

        /// <summary>The texts the tool bar uses, by key.</summary>
        public static IDictionary<string, string> Translations => translations;

        public static void SetTranslations(IDictionary<string, string> texts)
        {
            translations = Translation.Merge(translations, texts);
        }

        public static IDictionary<string, string> LoadTranslationsFromFile(string fileName) => Translation.Load(fileName);
    }

    static class Translation
    {
        internal static IDictionary<string, string> Merge(IDictionary<string, string> current, IDictionary<string, string> texts)
        {
            var merged = new Dictionary<string, string>(current);
            if (texts != null)
                foreach (var pair in texts) merged[pair.Key] = pair.Value;
            return merged;
        }

        /// <summary>
        /// Reads a flat {"key": "text"} JSON file; a relative name is looked for in the current
        /// folder, then beside the program. A missing file gives no texts.
        /// </summary>
        internal static IDictionary<string, string> Load(string fileName)
        {
            var path = fileName;
            if (!Path.IsPathRooted(path) && !File.Exists(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!File.Exists(path)) return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }
    }
}
