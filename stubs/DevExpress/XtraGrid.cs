// Stand-in for DevExpress DevExpress.XtraGrid (stubs/DevExpress), with its namespaces .Columns, .Views.Base,
// .Views.Grid and .Views.BandedGrid: GridControl shows its MainView's rows (from a DataTable
// DataSource) in a DataGridView, with an optional embedded navigator (Append / Remove / EndEdit).
// Row handles are positions in the bound DataView; GetRowCellValue reads the bound DataRow.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// GridControl hosts a DataGridView and passes each of its events to the MainView. The view
    /// reads the bound DataTable's DefaultView, rebuilds the DataGridView columns from its
    /// GridColumns whenever the layout changes, and refills the rows as display strings whenever
    /// the DataView reports a change. Writes go through SetValue, which converts a value to the
    /// DataColumn's type, or keeps the values of fields the table lacks in a dictionary for each
    /// row, and then raises CellValueChanged. BandedGridView paints band captions across the top
    /// half of the header row.
    /// </summary>
    public class BaseViewCollection : DXCollection<BaseView> { }

    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>The handle of "no row".</summary>
        public const int InvalidRowHandle = int.MinValue;

        internal readonly DataGridView Grid;
        private readonly ControlNavigator navigator;
        private object dataSource;
        internal BaseView mainView;
        private bool useEmbeddedNavigator;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Name = "dataGridView",
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                MultiSelect = false,
                RowHeadersWidth = 24,
                BackgroundColor = SystemColors.Window,
            };
            Grid.CellValueChanged += (s, e) => mainView?.GridCellValueChanged(e.RowIndex, e.ColumnIndex);
            Grid.CellMouseClick += (s, e) => mainView?.GridCellMouseClick(e);
            Grid.CurrentCellChanged += (s, e) => mainView?.GridCurrentCellChanged();
            Grid.DataError += (s, e) => e.ThrowException = false;
            Grid.Paint += (s, e) => mainView?.GridPaint(e.Graphics);

            navigator = new ControlNavigator { Name = "embeddedNavigator", Dock = DockStyle.Bottom, Visible = false };
            navigator.Perform = b => mainView?.NavigatorAction(b.ButtonType);

            ViewCollection.Added = v => { if (v != null && v.GridControl == null) v.GridControl = this; };
            Controls.Add(Grid);
            Controls.Add(navigator);
            Size = new Size(400, 200);
        }

        /// <summary>A DataTable; null empties the grid.</summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                if (mainView == null && value != null) MainView = new GridView();
                mainView?.DataSourceChanged();
                DataSourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised after DataSource is set.</summary>
        public event EventHandler DataSourceChanged;

        public BaseView MainView
        {
            get => mainView;
            set
            {
                if (ReferenceEquals(mainView, value)) return;
                var old = mainView;
                mainView = value;
                old?.DataSourceChanged();
                if (value != null)
                {
                    if (!ReferenceEquals(value.GridControl, this)) value.GridControl = this;
                    if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                    value.DataSourceChanged();
                }
                else { Grid.Rows.Clear(); Grid.Columns.Clear(); }
            }
        }

        public BaseViewCollection ViewCollection { get; } = new BaseViewCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>Shows the navigator bar (Append, Remove, EndEdit) under the rows.</summary>
        public bool UseEmbeddedNavigator
        {
            get => useEmbeddedNavigator;
            set { useEmbeddedNavigator = value; navigator.Visible = value; }
        }

        public ControlNavigator EmbeddedNavigator => navigator;

        internal DataView BoundView => (dataSource as DataTable)?.DefaultView;

        public void BeginInit() { }
        public void EndInit() { mainView?.DataSourceChanged(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl grid;
        internal bool initializing;

        public GridControl GridControl
        {
            get => grid;
            set
            {
                if (ReferenceEquals(grid, value)) return;
                var old = grid;
                grid = value;
                if (old != null && ReferenceEquals(old.mainView, this)) old.MainView = null;
                if (value != null && value.mainView == null) value.MainView = this;
            }
        }

        public string Name { get; set; }

        internal bool IsShown => grid != null && ReferenceEquals(grid.mainView, this);

        internal virtual void DataSourceChanged() { }
        internal virtual void GridCellValueChanged(int row, int column) { }
        internal virtual void GridCellMouseClick(DataGridViewCellMouseEventArgs e) { }
        internal virtual void GridCurrentCellChanged() { }
        internal virtual void GridPaint(Graphics g) { }
        internal virtual void NavigatorAction(NavigatorButtonType type) { }

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; DataSourceChanged(); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        private bool allowEdit = true;
        private bool readOnly;
        internal Action Changed;

        public bool AllowEdit { get => allowEdit; set { allowEdit = value; Changed?.Invoke(); } }
        public bool ReadOnly { get => readOnly; set { readOnly = value; Changed?.Invoke(); } }
    }

    public class GridColumn : Component
    {
        internal const int AtEnd = int.MaxValue / 2;
        private string caption = "";
        private string fieldName = "";
        private int visibleIndex = -1;
        private int width = 75;
        private RepositoryItem columnEdit;
        internal GridView View;
        internal bool IsAuto;

        public GridColumn() { OptionsColumn = new OptionsColumn { Changed = Notify }; }

        public string Caption { get => caption; set { caption = value ?? ""; Notify(); } }
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; Notify(); } }
        public string Name { get; set; }

        /// <summary>As in DevExpress, a new column is hidden until Visible = true or VisibleIndex >= 0.</summary>
        public bool Visible
        {
            get => visibleIndex >= 0;
            set { if (value == Visible) return; visibleIndex = value ? AtEnd : -1; Notify(); }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set { visibleIndex = value < 0 ? -1 : value; Notify(); }
        }

        public int Width { get => width; set { width = Math.Max(1, value); Notify(); } }

        /// <summary>The cell editor; a RepositoryItemComboBox lets the user pick one of its Items.</summary>
        public RepositoryItem ColumnEdit
        {
            get => columnEdit;
            set
            {
                if (columnEdit != null) columnEdit.Changed -= Notify;
                columnEdit = value;
                if (value != null) value.Changed += Notify;
                Notify();
            }
        }

        public OptionsColumn OptionsColumn { get; }

        internal void Notify() => View?.LayoutChanged();
    }

    public class GridColumnCollection : DXCollection<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
            Added = c => { if (c != null) c.View = view; };
            Changed = () => view.LayoutChanged();
        }

        /// <summary>The column with this FieldName. A field of the bound data that has no column gets a hidden one.</summary>
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);

        public GridColumn ColumnByFieldName(string fieldName)
        {
            if (fieldName == null) return null;
            var c = this.FirstOrDefault(x => x.FieldName == fieldName)
                 ?? this.FirstOrDefault(x => string.Equals(x.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
            if (c != null || !view.HasField(fieldName)) return c;
            c = new GridColumn { FieldName = fieldName, Caption = fieldName, IsAuto = true };
            AddQuiet(c);
            return c;
        }

        internal void AddQuiet(GridColumn c) { Items.Add(c); c.View = view; }

        internal void RemoveAutoQuiet()
        {
            for (int i = Items.Count - 1; i >= 0; i--) if (Items[i].IsAuto) Items.RemoveAt(i);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column, object cellValue = null)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class GridOptionsBehavior
    {
        private bool editable = true;
        internal Action Changed;
        /// <summary>false: read-only, whole rows are selected (RowCellClick still fires).</summary>
        public bool Editable { get => editable; set { editable = value; Changed?.Invoke(); } }
    }

    public class GridOptionsView
    {
        /// <summary>
        /// ShowGroupPanel is stored but never drawn, so no group panel appears even when it is
        /// true, unlike the DevExpress GridView, which shows one by default.
        /// </summary>
        private bool showGroupPanel = true;
        private bool columnAutoWidth = true;
        internal Action Changed;
        public bool ShowGroupPanel { get => showGroupPanel; set { showGroupPanel = value; Changed?.Invoke(); } }
        /// <summary>true: the columns share the grid's width.</summary>
        public bool ColumnAutoWidth { get => columnAutoWidth; set { columnAutoWidth = value; Changed?.Invoke(); } }
    }

    public class GridView : BaseView
    {
        private DataView data;
        private int focused = GridControl.InvalidRowHandle;
        private readonly Dictionary<DataRow, Dictionary<string, object>> unbound = new Dictionary<DataRow, Dictionary<string, object>>();
        private bool updating;
        private bool inGridEvent;
        private bool refillPending;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            OptionsBehavior = new GridOptionsBehavior { Changed = LayoutChanged };
            OptionsView = new GridOptionsView { Changed = LayoutChanged };
        }

        /// <summary>The declared columns; with none, one column per field of the data.</summary>
        public GridColumnCollection Columns { get; }
        public GridOptionsBehavior OptionsBehavior { get; }
        public GridOptionsView OptionsView { get; }

        /// <summary>Raised after a click on a cell (left or right button), once the clicked row is focused.</summary>
        public event RowCellClickEventHandler RowCellClick;

        /// <summary>Raised when a cell's value is changed by the user or by SetRowCellValue.</summary>
        public event CellValueChangedEventHandler CellValueChanged;

        // ---- rows ----------------------------------------------------------------------------

        public int DataRowCount => data?.Count ?? 0;

        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < DataRowCount;

        public int GetRowHandle(int dataRowIndex) => IsValidRowHandle(dataRowIndex) ? dataRowIndex : GridControl.InvalidRowHandle;

        public DataRow GetDataRow(int rowHandle) => IsValidRowHandle(rowHandle) ? data[rowHandle].Row : null;

        /// <summary>The focused row (GridControl.InvalidRowHandle when none). The first row is focused when data arrives.</summary>
        public int FocusedRowHandle
        {
            get => IsValidRowHandle(focused) ? focused : GridControl.InvalidRowHandle;
            set
            {
                focused = IsValidRowHandle(value) ? value : GridControl.InvalidRowHandle;
                SyncCurrentCell(null);
            }
        }

        /// <summary>Single selection: the focused row counts as selected.</summary>
        public int SelectedRowsCount => IsValidRowHandle(focused) ? 1 : 0;

        public void SelectRow(int rowHandle)
        {
            var g = GridControl?.Grid;
            if (IsShown && IsValidRowHandle(rowHandle) && rowHandle < g.Rows.Count) g.Rows[rowHandle].Selected = true;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);

        /// <summary>The bound value of the field (DBNull when empty); null for an invalid row handle.</summary>
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var row = GetDataRow(rowHandle);
            if (row == null || fieldName == null) return null;
            if (row.Table.Columns.Contains(fieldName)) return row[fieldName];
            return unbound.TryGetValue(row, out var values) && values.TryGetValue(fieldName, out var v) ? v : DBNull.Value;
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column != null) SetValue(rowHandle, column.FieldName, value, column);
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetValue(rowHandle, fieldName, value, null);

        /// <summary>Adds an empty row to the bound table and focuses it.</summary>
        public void AddNewRow()
        {
            var table = data?.Table;
            if (table == null) return;
            CloseEditor();
            // In this stub the new row goes straight into the table's Rows and gets an ordinary
            // row handle, unlike DevExpress, where it stays a new-item row with
            // GridControl.NewItemRowHandle until it is committed.
            var row = table.NewRow();
            table.Rows.Add(row);
            for (int i = 0; i < DataRowCount; i++)
                if (ReferenceEquals(data[i].Row, row)) { focused = i; SyncCurrentCell(null); break; }
        }

        public void DeleteRow(int rowHandle)
        {
            var row = GetDataRow(rowHandle);
            if (row == null) return;
            CloseEditor();
            unbound.Remove(row);
            row.Delete();
        }

        /// <summary>Commits the value being edited in a cell.</summary>
        public void CloseEditor()
        {
            var g = GridControl?.Grid;
            if (!IsShown || !g.IsCurrentCellInEditMode) return;
            try { g.EndEdit(); } catch { }
        }

        public void UpdateCurrentRow()
        {
            CloseEditor();
            var row = GetDataRow(focused);
            if (row != null && row.HasVersion(DataRowVersion.Proposed)) row.EndEdit();
        }

        /// <summary>Does what a mouse click on the cell does: focuses the row, then raises RowCellClick.</summary>
        public void PerformRowCellClick(int rowHandle, MouseButtons button, GridColumn column = null)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            int col = -1;
            var g = GridControl?.Grid;
            if (column != null && IsShown)
                foreach (DataGridViewColumn c in g.Columns) if (ReferenceEquals(c.Tag, column)) col = c.Index;
            focused = rowHandle;
            SyncCurrentCell(col >= 0 ? col : (int?)null);
            RowCellClick?.Invoke(this, new RowCellClickEventArgs(new MouseEventArgs(button, 1, 0, 0, 0), rowHandle, column,
                column == null ? null : GetRowCellValue(rowHandle, column)));
        }

        // ---- internals -----------------------------------------------------------------------

        internal bool HasField(string fieldName) => data?.Table != null && data.Table.Columns.Contains(fieldName);

        private void SetValue(int rowHandle, string fieldName, object value, GridColumn column)
        {
            var row = GetDataRow(rowHandle);
            if (row == null || fieldName == null) return;
            if (row.Table.Columns.Contains(fieldName))
                row[fieldName] = Coerce(value, row.Table.Columns[fieldName].DataType);
            else
            {
                if (!unbound.TryGetValue(row, out var values)) unbound[row] = values = new Dictionary<string, object>();
                values[fieldName] = value ?? DBNull.Value;
                UpdateRowCells(rowHandle);
            }
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column ?? Columns.FirstOrDefault(c => c.FieldName == fieldName), GetRowCellValue(rowHandle, fieldName)));
        }

        private static object Coerce(object value, Type type)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (type.IsInstanceOfType(value)) return value;
            if (value is string s && s.Length == 0) return DBNull.Value;
            if (type == typeof(string)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (type == typeof(TimeSpan)) return value is DateTime d ? d.TimeOfDay : TimeSpan.Parse(value.ToString(), CultureInfo.CurrentCulture);
            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }

        internal override void DataSourceChanged()
        {
            var dv = IsShown ? GridControl.BoundView : null;
            if (!ReferenceEquals(dv, data))
            {
                if (data != null) data.ListChanged -= OnListChanged;
                data = dv;
                if (data != null) data.ListChanged += OnListChanged;
                unbound.Clear();
                focused = DataRowCount > 0 ? 0 : GridControl.InvalidRowHandle;
            }
            ClampFocus();
            SyncAutoColumns();
            Rebuild();
        }

        private void SyncAutoColumns()
        {
            Columns.RemoveAutoQuiet();
            var table = data?.Table;
            if (Columns.Count > 0 || table == null) return;
            int i = 0;
            foreach (DataColumn dc in table.Columns)
                Columns.AddQuiet(new GridColumn { FieldName = dc.ColumnName, Caption = dc.ColumnName, VisibleIndex = i++, IsAuto = true });
        }

        private void ClampFocus()
        {
            int n = DataRowCount;
            if (n == 0) focused = GridControl.InvalidRowHandle;
            else if (focused < 0) focused = 0;
            else if (focused >= n) focused = n - 1;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    UpdateRowCells(e.NewIndex);
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    SyncAutoColumns();
                    LayoutChanged();
                    break;
                default:
                    ClampFocus();
                    RequestRefill();
                    break;
            }
        }

        internal void LayoutChanged()
        {
            if (inGridEvent) RequestRefill(); else Rebuild();
        }

        /// <summary>Columns shown, in order.</summary>
        internal virtual IEnumerable<GridColumn> DisplayColumns() =>
            Columns.Select((c, i) => (c, i)).Where(x => x.c.Visible).OrderBy(x => x.c.VisibleIndex).ThenBy(x => x.i).Select(x => x.c);

        internal virtual void ConfigureHeaders(DataGridView g)
        {
            g.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            g.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }

        private void Rebuild()
        {
            if (initializing || !IsShown) return;
            var g = GridControl.Grid;
            bool autoWidth = OptionsView.ColumnAutoWidth;
            updating = true;
            try
            {
                g.Rows.Clear();
                g.Columns.Clear();
                bool editable = OptionsBehavior.Editable;
                g.ReadOnly = !editable;
                g.SelectionMode = editable ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
                g.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                g.AutoSizeColumnsMode = autoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                foreach (var col in DisplayColumns())
                {
                    DataGridViewColumn dc = new DataGridViewTextBoxColumn();
                    dc.Name = col.FieldName;
                    dc.HeaderText = string.IsNullOrEmpty(col.Caption) ? col.FieldName : col.Caption;
                    dc.Tag = col;
                    // Header clicks never sort in this stub, unlike the DevExpress GridView, whose
                    // columns sort on a header click by default.
                    dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    dc.MinimumWidth = 20;
                    if (autoWidth) dc.FillWeight = Math.Min(col.Width, 1000); else dc.Width = col.Width;
                    if (editable && (!col.OptionsColumn.AllowEdit || col.OptionsColumn.ReadOnly
                        || (col.ColumnEdit is RepositoryItemComboBox rc && rc.TextEditStyle != DevExpress.XtraEditors.Controls.TextEditStyles.Standard))) dc.ReadOnly = true;
                    g.Columns.Add(dc);
                }
                ConfigureHeaders(g);
            }
            finally { updating = false; }
            Refill();
        }

        private void RequestRefill()
        {
            var gc = GridControl;
            if (inGridEvent && gc != null && gc.IsHandleCreated)
            {
                if (refillPending) return;
                refillPending = true;
                gc.BeginInvoke((Action)(() => { refillPending = false; Refill(); }));
            }
            else Refill();
        }

        private object DisplayValue(int rowHandle, DataGridViewColumn dc)
        {
            var v = GetRowCellValue(rowHandle, ((GridColumn)dc.Tag).FieldName);
            if (v == null || v is DBNull) return null;
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        private void Refill()
        {
            if (initializing || !IsShown) return;
            var g = GridControl.Grid;
            updating = true;
            try
            {
                if (g.IsCurrentCellInEditMode) { try { g.CancelEdit(); g.EndEdit(); } catch { } }
                g.Rows.Clear();
                if (g.Columns.Count > 0 && data != null)
                {
                    int n = DataRowCount;
                    var rows = new object[n][];
                    for (int h = 0; h < n; h++)
                    {
                        rows[h] = new object[g.Columns.Count];
                        for (int c = 0; c < g.Columns.Count; c++) rows[h][c] = DisplayValue(h, g.Columns[c]);
                    }
                    foreach (var r in rows) g.Rows.Add(r);
                }
            }
            finally { updating = false; }
            SyncCurrentCell(null);
            g.Invalidate();
        }

        private void UpdateRowCells(int rowHandle)
        {
            if (!IsShown || initializing) return;
            var g = GridControl.Grid;
            if (rowHandle < 0 || rowHandle >= g.Rows.Count || g.Rows.Count != DataRowCount) { RequestRefill(); return; }
            updating = true;
            try
            {
                foreach (DataGridViewColumn dc in g.Columns)
                {
                    var cell = g.Rows[rowHandle].Cells[dc.Index];
                    var v = DisplayValue(rowHandle, dc);
                    if (Equals(cell.Value, v) || (cell.IsInEditMode)) continue;
                    cell.Value = v;
                }
            }
            finally { updating = false; }
        }

        private void SyncCurrentCell(int? column)
        {
            if (!IsShown || initializing) return;
            var g = GridControl.Grid;
            try
            {
                if (!IsValidRowHandle(focused) || focused >= g.Rows.Count || g.Columns.Count == 0)
                {
                    if (g.CurrentCell != null) { CloseEditor(); updating = true; g.CurrentCell = null; }
                    return;
                }
                var cur = g.CurrentCell;
                if (cur != null && cur.RowIndex == focused && (column == null || cur.ColumnIndex == column)) return;
                CloseEditor();
                updating = true;
                g.CurrentCell = g.Rows[focused].Cells[column ?? (cur != null ? cur.ColumnIndex : 0)];
            }
            catch { }
            finally { updating = false; }
        }

        internal override void GridCellValueChanged(int row, int column)
        {
            if (updating || row < 0 || column < 0) return;
            var g = GridControl.Grid;
            if (!(g.Columns[column].Tag is GridColumn col)) return;
            inGridEvent = true;
            try { SetValue(row, col.FieldName, g.Rows[row].Cells[column].Value, col); }
            catch { UpdateRowCells(row); }
            finally { inGridEvent = false; }
        }

        internal override void GridCurrentCellChanged()
        {
            if (updating) return;
            var c = GridControl.Grid.CurrentCell;
            if (c != null && c.RowIndex >= 0) focused = c.RowIndex;
        }

        internal override void GridCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var g = GridControl.Grid;
            var col = g.Columns[e.ColumnIndex].Tag as GridColumn;
            focused = e.RowIndex;
            inGridEvent = true;
            try
            {
                SyncCurrentCell(e.ColumnIndex);
                RowCellClick?.Invoke(this, new RowCellClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta), e.RowIndex, col,
                    col == null ? null : GetRowCellValue(e.RowIndex, col)));
            }
            finally { inGridEvent = false; }
            if (e.Button == MouseButtons.Left && col?.ColumnEdit is RepositoryItemComboBox cb && OptionsBehavior.Editable
                && col.OptionsColumn.AllowEdit && !col.OptionsColumn.ReadOnly)
                ShowComboList(e.RowIndex, e.ColumnIndex, col, cb);
        }

        private ContextMenuStrip comboList;

        /// <summary>The cell's drop-down list: picking an item sets the cell's value.</summary>
        private void ShowComboList(int rowHandle, int column, GridColumn col, RepositoryItemComboBox cb)
        {
            var g = GridControl.Grid;
            comboList?.Dispose();
            comboList = new ContextMenuStrip { Name = "comboList" };
            IEnumerable<object> items = cb.Items.Where(i => i != null);
            if (cb.Sorted) items = items.OrderBy(i => i.ToString(), StringComparer.CurrentCulture);
            foreach (var item in items)
            {
                var value = item;
                comboList.Items.Add(item.ToString(), null, (s, e) =>
                {
                    if (!IsValidRowHandle(rowHandle)) return;
                    CloseEditor();
                    // In this stub, picking an item stores its ToString text, and the list is a
                    // context menu under the cell, whereas a DevExpress combo box cell opens an
                    // in-cell editor with a drop-down button and stores the item itself.
                    SetValue(rowHandle, col.FieldName, value.ToString(), col);
                });
            }
            if (comboList.Items.Count == 0) return;
            var r = g.GetCellDisplayRectangle(column, rowHandle, false);
            comboList.MinimumSize = new Size(r.Width, 0);
            comboList.Show(g, new Point(r.Left, r.Bottom));
        }

        internal override void NavigatorAction(NavigatorButtonType type)
        {
            switch (type)
            {
                case NavigatorButtonType.Append: AddNewRow(); break;
                case NavigatorButtonType.Remove: DeleteRow(FocusedRowHandle); break;
                case NavigatorButtonType.EndEdit: UpdateCurrentRow(); break;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        private GridBand ownerBand;

        /// <summary>The band that shows this column.</summary>
        public GridBand OwnerBand
        {
            get => ownerBand;
            set
            {
                if (ReferenceEquals(ownerBand, value)) return;
                var old = ownerBand;
                ownerBand = value;
                if (old != null && old.Columns.Contains(this)) old.Columns.Remove(this);
                if (value != null && !value.Columns.Contains(this)) value.Columns.Add(this);
                Notify();
            }
        }
    }

    public class GridBandColumnCollection : DXCollection<BandedGridColumn> { }

    /// <summary>
    /// Bands have no Children in this stub, so they never nest, unlike the DevExpress GridBand,
    /// which can hold child bands.
    /// </summary>
    public class GridBand : Component
    {
        private string caption = "";
        private int visibleIndex = GridColumn.AtEnd;
        private int width = 75;
        internal BandedGridView View;

        public GridBand()
        {
            Columns.Added = c => { if (c != null) c.OwnerBand = this; };
            Columns.Removed = c => { if (c != null && ReferenceEquals(c.OwnerBand, this)) c.OwnerBand = null; };
            Columns.Changed = () => View?.LayoutChanged();
        }

        public string Caption { get => caption; set { caption = value ?? ""; View?.LayoutChanged(); } }
        public string Name { get; set; }
        public GridBandColumnCollection Columns { get; } = new GridBandColumnCollection();

        /// <summary>false hides the band and its columns.</summary>
        public bool Visible
        {
            get => visibleIndex >= 0;
            set { if (value == Visible) return; visibleIndex = value ? GridColumn.AtEnd : -1; View?.LayoutChanged(); }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set { visibleIndex = value < 0 ? -1 : value; View?.LayoutChanged(); }
        }

        public int Width { get => width; set { width = value; View?.LayoutChanged(); } }
    }

    public class GridBandCollection : DXCollection<GridBand> { }

    /// <summary>A GridView whose columns are grouped under band headers.</summary>
    public class BandedGridView : GridView
    {
        private readonly List<(GridBand band, int first, int last)> spans = new List<(GridBand, int, int)>();

        public BandedGridView()
        {
            Bands.Added = b => { if (b != null) b.View = this; };
            Bands.Changed = LayoutChanged;
        }

        public GridBandCollection Bands { get; } = new GridBandCollection();

        internal override IEnumerable<GridColumn> DisplayColumns()
        {
            var result = new List<GridColumn>();
            foreach (var band in Bands.Select((b, i) => (b, i)).Where(x => x.b.Visible).OrderBy(x => x.b.VisibleIndex).ThenBy(x => x.i).Select(x => x.b))
                result.AddRange(band.Columns.Select((c, i) => (c, i)).Where(x => x.c.Visible).OrderBy(x => x.c.VisibleIndex).ThenBy(x => x.i).Select(x => (GridColumn)x.c));
            result.AddRange(base.DisplayColumns().Where(c => !(c is BandedGridColumn bc) || bc.OwnerBand == null));
            return result;
        }

        internal override void ConfigureHeaders(DataGridView g)
        {
            spans.Clear();
            foreach (DataGridViewColumn dc in g.Columns)
            {
                var band = (dc.Tag as BandedGridColumn)?.OwnerBand;
                if (band == null) continue;
                if (spans.Count > 0 && ReferenceEquals(spans[spans.Count - 1].band, band) && spans[spans.Count - 1].last == dc.Index - 1)
                    spans[spans.Count - 1] = (band, spans[spans.Count - 1].first, dc.Index);
                else spans.Add((band, dc.Index, dc.Index));
            }
            if (spans.Count == 0) { base.ConfigureHeaders(g); return; }
            g.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            g.ColumnHeadersHeight = 2 * (g.Font.Height + 9);
            g.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomCenter;
        }

        /// <summary>Paints the header row: band captions on top, column captions below.</summary>
        internal override void GridPaint(Graphics gr)
        {
            if (!IsShown || spans.Count == 0) return;
            var g = GridControl.Grid;
            int half = g.ColumnHeadersHeight / 2;
            var font = g.ColumnHeadersDefaultCellStyle.Font ?? g.Font;
            using (var fmt = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
            using (var back = new SolidBrush(SystemColors.Control))
            using (var fore = new SolidBrush(SystemColors.ControlText))
            {
                foreach (DataGridViewColumn dc in g.Columns)
                {
                    var cr = g.GetCellDisplayRectangle(dc.Index, -1, false);
                    if (cr.Width <= 0) continue;
                    bool banded = spans.Any(sp => dc.Index >= sp.first && dc.Index <= sp.last);
                    var r = banded ? new Rectangle(cr.X, cr.Y + half, cr.Width - 1, cr.Height - half - 1) : new Rectangle(cr.X, cr.Y, cr.Width - 1, cr.Height - 1);
                    gr.FillRectangle(back, r);
                    gr.DrawRectangle(SystemPens.ControlDark, r);
                    gr.DrawString(dc.HeaderText, font, fore, r, fmt);
                }
                foreach (var (band, first, last) in spans)
                {
                    Rectangle r = Rectangle.Empty;
                    for (int i = first; i <= last; i++)
                    {
                        var cr = g.GetCellDisplayRectangle(i, -1, false);
                        if (cr.Width > 0) r = r.IsEmpty ? cr : Rectangle.Union(r, cr);
                    }
                    if (r.IsEmpty) continue;
                    var top = new Rectangle(r.X, r.Y, r.Width - 1, half - 1);
                    gr.FillRectangle(back, top);
                    gr.DrawRectangle(SystemPens.ControlDark, top);
                    gr.DrawString(band.Caption, font, fore, top, fmt);
                }
            }
        }
    }
}
