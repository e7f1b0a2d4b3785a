// Stand-in for Syncfusion's SfDataGrid (Syncfusion WinForms is not served here): a grid
// control built on a Windows Forms DataGridView in virtual mode. It shows the rows of the
// bound list or DataTable through its columns (MappingName may be a dotted property path),
// writes edited cells back into the bound objects and raises the events the screens handle.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Styles;

namespace Syncfusion.WinForms.DataGrid
{
    public class SfDataGrid : Control, ISupportInitialize
    {
        readonly DataGridView grid;
        readonly Label summaryTop;
        readonly Label summaryBottom;
        readonly List<GridColumn> shownColumns = new List<GridColumn>();
        object dataSource;
        bool syncingSelection;
        bool generating;
        bool autoGenerateColumns = true;
        AutoSizeColumnsMode autoSizeColumnsMode = AutoSizeColumnsMode.None;

        public SfDataGrid()
        {
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToOrderColumns = true,
                AutoGenerateColumns = false,
                BackgroundColor = SystemColors.Window,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                RowHeadersWidth = 20,
            };
            summaryTop = new Label { Dock = DockStyle.Top, Visible = false, AutoSize = false, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
            summaryBottom = new Label { Dock = DockStyle.Bottom, Visible = false, AutoSize = false, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
            Controls.Add(grid);
            Controls.Add(summaryTop);
            Controls.Add(summaryBottom);

            Columns = new Columns(this);
            TableSummaryRows = new ObservableCollection<GridTableSummaryRow>();
            TableSummaryRows.CollectionChanged += (s, e) => UpdateSummaries();
            SelectedItems = new ObservableCollection<object>();
            SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
            View = new CollectionViewAdv();
            Style = new DataGridStyle();
            AutoSizeController = new GridColumnSizer();

            grid.CellValueNeeded += Grid_CellValueNeeded;
            grid.CellValuePushed += Grid_CellValuePushed;
            grid.CellFormatting += Grid_CellFormatting;
            // Both click events get argument objects built with nothing passed in, so handlers
            // learn no clicked record or column from them, unlike the library's grid, whose
            // arguments carry the row and column.
            grid.CellClick += (s, e) => { if (e.RowIndex >= 0) CellClick?.Invoke(this, new CellClickEventArgs()); };
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) CellDoubleClick?.Invoke(this, new CellClickEventArgs()); };
            grid.DoubleClick += (s, e) => OnDoubleClick(e);
            grid.Click += (s, e) => OnClick(e);
            grid.KeyDown += (s, e) => OnKeyDown(e);
            // CurrentCellKeyUp follows every key-up in the inner grid, with arguments built with
            // no key passed in, whereas the library's event passes the key data.
            grid.KeyUp += (s, e) => { OnKeyUp(e); CurrentCellKeyUp?.Invoke(this, new CurrentCellKeyEventArgs()); };
            grid.KeyPress += (s, e) => OnKeyPress(e);
            grid.Enter += (s, e) => OnEnter(e);
            grid.Leave += (s, e) => OnLeave(e);
            grid.MouseDown += (s, e) => OnMouseDown(e);
            grid.MouseUp += (s, e) => OnMouseUp(e);
            grid.SelectionChanged += Grid_SelectionChanged;
            grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell) grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
        }

        // ----- data -----

        [DefaultValue(null)]
        public object DataSource
        {
            get => dataSource;
            set
            {
                Unhook(dataSource);
                dataSource = value;
                Hook(dataSource);
                if (autoGenerateColumns && value != null) GenerateColumns();
                View.Load(ListOf(value));
                RefreshRows();
            }
        }

        [DefaultValue(true)]
        public bool AutoGenerateColumns { get => autoGenerateColumns; set => autoGenerateColumns = value; }

        public Columns Columns { get; }
        public CollectionViewAdv View { get; }
        public ObservableCollection<GridTableSummaryRow> TableSummaryRows { get; }
        public ObservableCollection<object> SelectedItems { get; }
        /// <summary>
        /// SummaryCalculationMode changes nothing here; summaries are recomputed on every row
        /// refresh, cell edit and item change, whatever mode is set.
        /// </summary>
        public CalculationMode SummaryCalculationMode { get; set; }
        public DataGridStyle Style { get; }
        /// <summary>
        /// Setting AutoSizeController.AutoSizeCalculationMode has no effect; column sizing follows
        /// AutoSizeColumnsMode alone.
        /// </summary>
        public GridColumnSizer AutoSizeController { get; }

        /// <summary>Number of rows the grid shows.</summary>
        public int RowCount => View.Records.Count;

        public object CurrentItem
        {
            get
            {
                var row = grid.CurrentCell?.RowIndex ?? -1;
                return row >= 0 && row < View.Records.Count ? View.Records[row].Data : null;
            }
        }

        public object SelectedItem
        {
            get
            {
                int i = SelectedIndex;
                return i >= 0 ? View.Records[i].Data : null;
            }
            set
            {
                int i = View.IndexOf(value);
                SelectedIndex = i;
            }
        }

        public int SelectedIndex
        {
            get
            {
                if (grid.SelectedRows.Count > 0) return grid.SelectedRows[0].Index;
                if (grid.SelectedCells.Count > 0) return grid.SelectedCells[0].RowIndex;
                return grid.CurrentCell?.RowIndex ?? -1;
            }
            set
            {
                if (value < 0 || value >= grid.RowCount) { grid.ClearSelection(); return; }
                var col = FirstVisibleColumnIndex();
                if (col >= 0) grid.CurrentCell = grid.Rows[value].Cells[col];
                grid.ClearSelection();
                SelectRow(value, true);
            }
        }

        // ----- appearance and behaviour settings -----

        bool allowEditing = true;
        public bool AllowEditing { get => allowEditing; set { allowEditing = value; ApplyColumnSettings(); } }
        /// <summary>
        /// AllowFiltering, AllowDeleting, ShowRowHeaderErrorIcon and PreviewRowHeight are only
        /// stored: no filter icons appear and the Delete key removes nothing, whereas the library's
        /// grid shows filter icons and deletes selected records when these are set.
        /// </summary>
        public bool AllowFiltering { get; set; }
        public bool AllowDeleting { get; set; }
        public bool AllowResizingColumns { get => grid.AllowUserToResizeColumns; set => grid.AllowUserToResizeColumns = value; }
        public bool AllowDraggingColumns { get => grid.AllowUserToOrderColumns; set => grid.AllowUserToOrderColumns = value; }
        public bool AllowStandardTab { get => grid.StandardTab; set => grid.StandardTab = value; }
        public bool ShowRowHeader { get => grid.RowHeadersVisible; set => grid.RowHeadersVisible = value; }
        public bool ShowRowHeaderErrorIcon { get; set; }
        public int HeaderRowHeight { get => grid.ColumnHeadersHeight; set { grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing; grid.ColumnHeadersHeight = Math.Max(4, value); } }
        public int RowHeight { get => grid.RowTemplate.Height; set => grid.RowTemplate.Height = Math.Max(3, value); }
        public double RowHeaderWidth { get => grid.RowHeadersWidth; set => grid.RowHeadersWidth = Math.Max(4, (int)value); }
        public int PreviewRowHeight { get; set; }
        int frozenColumnCount;
        public int FrozenColumnCount { get => frozenColumnCount; set { frozenColumnCount = value; ApplyColumnSettings(); } }
        /// <summary>
        /// AddNewRowText, AddNewRowPosition, NewItemPlaceholderPosition and ValidationMode are also
        /// only stored; no add-new row appears and no validation runs, while the library's grid
        /// shows an add-new row for a position other than None.
        /// </summary>
        public string AddNewRowText { get; set; }
        public RowPosition AddNewRowPosition { get; set; }
        public NewItemPlaceholderPosition NewItemPlaceholderPosition { get; set; }
        public GridValidationMode ValidationMode { get; set; }

        public SelectionUnit SelectionUnit
        {
            get => grid.SelectionMode == DataGridViewSelectionMode.CellSelect ? SelectionUnit.Cell : SelectionUnit.Row;
            set => grid.SelectionMode = value == SelectionUnit.Row ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
        }

        public GridSelectionMode SelectionMode
        {
            get => grid.MultiSelect ? GridSelectionMode.Extended : GridSelectionMode.Single;
            set => grid.MultiSelect = value == GridSelectionMode.Extended;
        }

        public AutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => autoSizeColumnsMode;
            set { autoSizeColumnsMode = value; ApplyColumnSettings(); }
        }

        public override Font Font { get => base.Font; set { base.Font = value; grid.Font = value; } }

        // ----- events -----

        public event CellClickEventHandler CellClick;
        public event CellClickEventHandler CellDoubleClick;
        public event QueryRowStyleEventHandler QueryRowStyle;
        public event QueryImageCellStyleEventHandler QueryImageCellStyle;
        public event CurrentCellKeyEventHandler CurrentCellKeyUp;

        // ----- methods -----

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            grid.ContextMenuStrip = ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            grid.Focus();
        }

        public void BeginInit() { }
        public void EndInit() { }

        public override void Refresh()
        {
            View.Load(ListOf(dataSource));
            RefreshRows();
            base.Refresh();
        }

        public void ClearSelection()
        {
            grid.ClearSelection();
        }

        /// <summary>The stand-in shows no filter row, so no filter is ever set.</summary>
        public void ClearFilters()
        {
        }

        /// <summary>The stand-in shows no groups, so there is none to clear.</summary>
        public void ClearGrouping()
        {
        }

        // ----- internals -----

        internal static IList ListOf(object source)
        {
            switch (source)
            {
                case null: return null;
                case DataTable t: return t.DefaultView;
                case DataSet ds: return ds.Tables.Count > 0 ? ds.Tables[0].DefaultView : null;
                case IListSource ls: return ls.GetList();
                case IList l: return l;
                case IEnumerable e: return e.Cast<object>().ToList();
                default: return new List<object> { source };
            }
        }

        void Hook(object source)
        {
            if (ListOf(source) is IBindingList bl) bl.ListChanged += Source_ListChanged;
            else if (source is INotifyCollectionChanged nc) nc.CollectionChanged += Source_CollectionChanged;
        }

        void Unhook(object source)
        {
            if (source == null) return;
            if (ListOf(source) is IBindingList bl) bl.ListChanged -= Source_ListChanged;
            else if (source is INotifyCollectionChanged nc) nc.CollectionChanged -= Source_CollectionChanged;
        }

        void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) { grid.Invalidate(); UpdateSummaries(); return; }
            Reload();
        }

        void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Reload();

        void Reload()
        {
            if (InvokeRequired) { BeginInvoke((Action)Reload); return; }
            View.Load(ListOf(dataSource));
            RefreshRows();
        }

        /// <summary>Adds a column for each shown property of the items that no column maps yet.</summary>
        void GenerateColumns()
        {
            foreach (PropertyDescriptor p in ItemProperties())
            {
                if (!p.IsBrowsable || Columns.Contains(p.Name)) continue;
                generating = true;
                var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                GridColumn c;
                if (t == typeof(bool)) c = new GridCheckBoxColumn();
                else if (t == typeof(DateTime)) c = new GridDateTimeColumn();
                else if (t == typeof(Image) || t == typeof(byte[])) c = new GridImageColumn();
                else if (t.IsPrimitive || t == typeof(decimal)) c = new GridNumericColumn();
                else if (t.IsClass && t != typeof(string)) continue;
                else c = new GridTextColumn();
                c.MappingName = p.Name;
                c.HeaderText = p.DisplayName;
                Columns.Add(c);
            }
            if (generating)
            {
                generating = false;
                ColumnsChanged();
            }
        }

        PropertyDescriptorCollection ItemProperties()
        {
            var list = ListOf(dataSource);
            if (list is ITypedList typed) return typed.GetItemProperties(null);
            var itemType = list?.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
            if (itemType == null || itemType == typeof(object))
            {
                var first = list?.Cast<object>().FirstOrDefault();
                if (first == null) return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
                return TypeDescriptor.GetProperties(first);
            }
            return TypeDescriptor.GetProperties(itemType);
        }

        internal void ColumnsChanged()
        {
            if (generating) return;
            grid.Columns.Clear();
            shownColumns.Clear();
            foreach (var c in Columns)
            {
                DataGridViewColumn col;
                // a tick box shows and gives a bool; the bound value is the column's true or false value
                if (c is GridCheckBoxColumn) col = new DataGridViewCheckBoxColumn();
                else if (c is GridImageColumn)
                {
                    col = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
                    col.DefaultCellStyle.NullValue = null;
                }
                else col = new DataGridViewTextBoxColumn();
                col.Name = c.MappingName;
                col.HeaderText = c.HeaderText ?? c.MappingName;
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
                c.Attach(this, col);
                grid.Columns.Add(col);
                shownColumns.Add(c);
            }
            ApplyColumnSettings();
            RefreshRows();
        }

        internal void ApplyColumnSettings()
        {
            for (int i = 0; i < shownColumns.Count && i < grid.Columns.Count; i++)
            {
                var c = shownColumns[i];
                var col = grid.Columns[i];
                col.HeaderText = c.HeaderText ?? c.MappingName;
                col.Visible = c.Visible;
                col.ReadOnly = !(c.OwnAllowEditing ?? allowEditing);
                col.DefaultCellStyle.Format = c.FormatString;
                col.DefaultCellStyle.Alignment = c is GridNumericColumn ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
                if (c is GridImageColumn) col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                if (autoSizeColumnsMode == AutoSizeColumnsMode.Fill) col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                else if (autoSizeColumnsMode == AutoSizeColumnsMode.AllCells && c.Width <= 0) col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                else col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                if (c.Width > 0 && col.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet) col.Width = Math.Max(col.MinimumWidth, (int)c.Width);
                col.Frozen = i < frozenColumnCount;
            }
        }

        internal void RefreshRows()
        {
            if (grid.IsCurrentCellInEditMode) grid.CancelEdit();
            grid.RowCount = 0;
            grid.RowCount = grid.Columns.Count > 0 ? View.Records.Count : 0;
            grid.Invalidate();
            UpdateSummaries();
        }

        /// <summary>Selects the row, or its first shown cell where the grid selects cells.</summary>
        void SelectRow(int row, bool selected)
        {
            if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect) grid.Rows[row].Selected = selected;
            else
            {
                var col = FirstVisibleColumnIndex();
                if (col >= 0) grid.Rows[row].Cells[col].Selected = selected;
            }
        }

        int FirstVisibleColumnIndex()
        {
            foreach (DataGridViewColumn c in grid.Columns) if (c.Visible) return c.Index;
            return -1;
        }

        GridColumn ColumnAt(int index) => index >= 0 && index < shownColumns.Count ? shownColumns[index] : null;

        internal static object ReadValue(object record, string path)
        {
            if (record == null || string.IsNullOrEmpty(path)) return null;
            object current = record;
            foreach (var part in path.Split('.'))
            {
                if (current == null) return null;
                if (current is DataRowView drv)
                {
                    current = drv.Row.Table.Columns.Contains(part) ? drv[part] : null;
                    if (current is DBNull) current = null;
                    continue;
                }
                var prop = TypeDescriptor.GetProperties(current).Find(part, true);
                if (prop == null) return null;
                current = prop.GetValue(current);
            }
            return current;
        }

        internal static void WriteValue(object record, string path, object value)
        {
            if (record == null || string.IsNullOrEmpty(path)) return;
            var parts = path.Split('.');
            object owner = record;
            for (int i = 0; i < parts.Length - 1 && owner != null; i++) owner = ReadValue(owner, parts[i]);
            if (owner == null) return;
            var last = parts[parts.Length - 1];
            if (owner is DataRowView drv)
            {
                if (!drv.Row.Table.Columns.Contains(last)) return;
                var t = drv.Row.Table.Columns[last].DataType;
                drv[last] = ConvertTo(value, t) ?? (object)DBNull.Value;
                return;
            }
            var prop = TypeDescriptor.GetProperties(owner).Find(last, true);
            if (prop == null || prop.IsReadOnly) return;
            prop.SetValue(owner, ConvertTo(value, prop.PropertyType));
        }

        static object ConvertTo(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull || (value is string s0 && s0.Length == 0 && target != typeof(string)))
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value)) return value;
            if (target.IsEnum) return Enum.Parse(target, value.ToString());
            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }

        void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (c == null || e.RowIndex < 0 || e.RowIndex >= View.Records.Count) return;
            var value = ReadValue(View.Records[e.RowIndex].Data, c.MappingName);
            if (c is GridImageColumn && value is byte[] bytes && bytes.Length > 0)
            {
                try { using (var ms = new MemoryStream(bytes)) using (var image = Image.FromStream(ms)) value = new Bitmap(image); }
                catch (ArgumentException) { value = null; }
            }
            if (c is GridCheckBoxColumn check) value = value != null && value.Equals(check.TrueValue ?? true);
            e.Value = value;
        }

        void Grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (c == null || e.RowIndex < 0 || e.RowIndex >= View.Records.Count) return;
            var value = e.Value;
            if (c is GridCheckBoxColumn check && value is bool ticado) value = ticado ? check.TrueValue ?? true : check.FalseValue ?? false;
            try { WriteValue(View.Records[e.RowIndex].Data, c.MappingName, value); }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }
            UpdateSummaries();
        }

        void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= View.Records.Count) return;
            var record = View.Records[e.RowIndex].Data;
            var column = ColumnAt(e.ColumnIndex);
            if (QueryRowStyle != null)
            {
                // RowIndex counts the header as row 0.
                var args = new QueryRowStyleEventArgs(e.RowIndex + 1, RowType.DefaultRow, new CellStyleInfo(e.CellStyle.BackColor));
                QueryRowStyle(this, args);
                // Only the back colour is read back from the style the handlers change; other
                // settings made in QueryRowStyle are dropped here, though the library's grid
                // applies them.
                e.CellStyle.BackColor = args.Style.BackColor;
            }
            if (QueryImageCellStyle != null && column is GridImageColumn)
            {
                var args = new QueryImageCellStyleEventArgs(record, column, e.Value as Image);
                QueryImageCellStyle(this, args);
                e.Value = args.Image;
                e.FormattingApplied = true;
            }
        }

        /// <summary>Keeps SelectedItems to the records of the selected rows.</summary>
        void Grid_SelectionChanged(object sender, EventArgs e)
        {
            syncingSelection = true;
            try
            {
                var rows = new SortedSet<int>();
                foreach (DataGridViewRow r in grid.SelectedRows) rows.Add(r.Index);
                foreach (DataGridViewCell c in grid.SelectedCells) rows.Add(c.RowIndex);
                SelectedItems.Clear();
                foreach (var r in rows)
                    if (r >= 0 && r < View.Records.Count) SelectedItems.Add(View.Records[r].Data);
            }
            finally { syncingSelection = false; }
        }

        void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (syncingSelection) return;
            if (e.Action == NotifyCollectionChangedAction.Reset) { grid.ClearSelection(); return; }
            if (e.NewItems != null)
                foreach (var item in e.NewItems)
                {
                    int i = View.IndexOf(item);
                    if (i >= 0 && i < grid.RowCount) SelectRow(i, true);
                }
            if (e.OldItems != null)
                foreach (var item in e.OldItems)
                {
                    int i = View.IndexOf(item);
                    if (i >= 0 && i < grid.RowCount) SelectRow(i, false);
                }
        }

        void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (c == null) return;
            var col = grid.Columns[e.ColumnIndex];
            bool descending = col.HeaderCell.SortGlyphDirection == SortOrder.Ascending;
            foreach (DataGridViewColumn other in grid.Columns) other.HeaderCell.SortGlyphDirection = SortOrder.None;
            View.Sort(c.MappingName, descending);
            col.HeaderCell.SortGlyphDirection = descending ? SortOrder.Descending : SortOrder.Ascending;
            RefreshRows();
        }

        /// <summary>
        /// Table summary rows show as plain text labels above and below the grid, not as rows
        /// inside it as the library draws them; each label joins the texts of all summary rows
        /// placed at that position.
        /// </summary>
        void UpdateSummaries()
        {
            summaryTop.Visible = summaryBottom.Visible = false;
            if (TableSummaryRows.Count == 0) return;
            var records = View.Records.Select(r => r.Data).ToList();
            var top = new List<string>();
            var bottom = new List<string>();
            foreach (var row in TableSummaryRows)
            {
                var text = row.Summarize(records);
                (row.Position == VerticalPosition.Top ? top : bottom).Add(text);
            }
            summaryTop.Text = string.Join("    ", top);
            summaryTop.Visible = top.Count > 0;
            summaryBottom.Text = string.Join("    ", bottom);
            summaryBottom.Visible = bottom.Count > 0;
        }
    }

    /// <summary>The rows the grid shows, in display order, after sorting and filtering.</summary>
    public class CollectionViewAdv
    {
        IList source;
        List<RecordEntry> all = new List<RecordEntry>();
        string sortPath;
        bool sortDescending;

        internal CollectionViewAdv()
        {
            Records = new RecordsList();
        }

        public RecordsList Records { get; }
        public IEnumerable SourceCollection => source;
        internal void Load(IList list)
        {
            source = list;
            all = list == null ? new List<RecordEntry>() : list.Cast<object>().Select(o => new RecordEntry(o)).ToList();
            Apply();
        }

        internal void Sort(string path, bool descending)
        {
            sortPath = path;
            sortDescending = descending;
            Apply();
        }

        internal int IndexOf(object item)
        {
            for (int i = 0; i < Records.Count; i++) if (Equals(Records[i].Data, item)) return i;
            return -1;
        }

        /// <summary>
        /// Only sorting is applied; this view has no Filter predicate, which the library's view
        /// offers together with RefreshFilter.
        /// </summary>
        void Apply()
        {
            IEnumerable<RecordEntry> rows = all;
            if (sortPath != null)
            {
                Func<RecordEntry, object> key = r => SfDataGrid.ReadValue(r.Data, sortPath);
                var comparer = Comparer<object>.Create(CompareValues);
                rows = sortDescending ? rows.OrderByDescending(key, comparer) : rows.OrderBy(key, comparer);
            }
            Records.Reset(rows);
        }

        static int CompareValues(object a, object b)
        {
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }
    }

    public class RecordsList : IReadOnlyList<RecordEntry>
    {
        readonly List<RecordEntry> items = new List<RecordEntry>();
        internal void Reset(IEnumerable<RecordEntry> rows) { items.Clear(); items.AddRange(rows); }
        public int Count => items.Count;
        public RecordEntry this[int index] => items[index];
        public IEnumerator<RecordEntry> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class RecordEntry
    {
        public RecordEntry(object data) { Data = data; }
        public object Data { get; }
    }

    public class GridColumnSizer
    {
        public AutoSizeCalculationMode AutoSizeCalculationMode { get; set; }
    }

    /// <summary>The grid's columns; a change rebuilds the shown columns.</summary>
    public class Columns : ObservableCollection<GridColumn>
    {
        readonly SfDataGrid owner;
        internal Columns(SfDataGrid owner) { this.owner = owner; }

        public GridColumn this[string mappingName] => this.FirstOrDefault(c => c.MappingName == mappingName);

        public bool Contains(string mappingName) => this.Any(c => c.MappingName == mappingName);

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            owner.ColumnsChanged();
        }
    }
}
