// Stand-in for DevExpress.XtraGrid.Views.Base (BaseView, ColumnView and their event arguments): a view reads
// the bound list through its property descriptors, keeps the sort order (row handle -> list index) and the
// visible column order; GridView and LayoutView show it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Auto, Always, Never }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    /// <summary>
    /// These arguments carry no Value in this stub, unlike DevExpress, where e.Value gives the cell
    /// value being formatted. Handlers here see only the column, list index and text.
    /// </summary>
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, int listSourceRowIndex, string displayText)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            DisplayText = displayText;
        }

        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    /// <summary>
    /// Only the two row objects are passed here. DevExpress also gives Value1, Value2 and the two
    /// list source indexes.
    /// </summary>
    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object row1, object row2)
        {
            Column = column;
            RowObject1 = row1;
            RowObject2 = row2;
        }

        public GridColumn Column { get; }
        public object RowObject1 { get; }
        public object RowObject2 { get; }
        public bool Handled { get; set; }
        public int Result { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    /// <summary>
    /// These arguments are empty in this stub. The DevExpress arguments give PrevFocusedRowHandle
    /// and FocusedRowHandle.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
    }

    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);

    public class CustomDrawEventArgs : EventArgs
    {
        readonly Action defaultDraw;

        public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) : this(cache, bounds, appearance, null) { }

        internal CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, Action defaultDraw)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
            this.defaultDraw = defaultDraw;
        }

        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }

        // Draws what the grid would draw by itself (background, and for cells the value).
        public void DefaultDraw() { defaultDraw?.Invoke(); }
    }

    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        internal RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, GridColumn column, int rowHandle, string displayText, Action defaultDraw)
            : base(cache, bounds, appearance, defaultDraw)
        {
            Column = column;
            RowHandle = rowHandle;
            DisplayText = displayText;
        }

        public GridColumn Column { get; }
        public int RowHandle { get; }
        public string DisplayText { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class BaseView : System.ComponentModel.Component, ISupportInitialize
    {
        GridControl gridControl;
        Control host;

        public string Name { get; set; }
        public BaseView ParentView { get; internal set; }
        public virtual object DataSource => null;

        public GridControl GridControl
        {
            get => gridControl;
            set {
                if (gridControl == value)
                    return;
                gridControl = value;
                if (value != null && !value.ViewCollection.Contains(this))
                    value.ViewCollection.Add(this);
            }
        }

        // The panel showing this view (created on first use).
        internal Control HostControl => host ?? (host = CreateHost());

        internal virtual Control CreateHost() { return new Panel(); }

        // The control that takes the keyboard focus for this view.
        internal virtual Control FocusControl => host;

        internal virtual void SetDataSource(object source) { }
        internal virtual void RefreshData() { }
        internal virtual void RefreshLayout() { }
        internal virtual void CollapseDetails() { }

        public virtual void BeginInit() { }
        public virtual void EndInit() { RefreshLayout(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && host != null && !host.IsDisposed)
                host.Dispose();
            base.Dispose(disposing);
        }
    }

    public class ColumnView : BaseView
    {
        IList list;
        IBindingList bindingList;
        PropertyDescriptorCollection properties = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
        int[] order;
        readonly List<GridColumn> visibleOrder = new List<GridColumn>();
        int lastFocusedHandle = GridControl.InvalidRowHandle;
        object lastFocusedRow;
        int initLevel;

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; }
        public BaseListSourceDataController DataController { get; } = new BaseListSourceDataController();
        public object Images { get; set; }
        public string ViewCaption { get; set; }

        public override object DataSource => list;

        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;

        public GridColumnReadOnlyCollection VisibleColumns => new GridColumnReadOnlyCollection(visibleOrder.ToList());

        internal IList<GridColumn> VisibleColumnList => visibleOrder;

        // --- data ---

        internal int RowCount => list?.Count ?? 0;

        internal int ListIndexOf(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= RowCount)
                return -1;
            return order != null && rowHandle < order.Length ? order[rowHandle] : rowHandle;
        }

        public object GetRow(int rowHandle)
        {
            int index = ListIndexOf(rowHandle);
            return index < 0 ? null : list[index];
        }

        public int GetRowHandle(int dataSourceIndex)
        {
            if (dataSourceIndex < 0 || dataSourceIndex >= RowCount)
                return GridControl.InvalidRowHandle;
            if (order == null)
                return dataSourceIndex;
            int handle = Array.IndexOf(order, dataSourceIndex);
            return handle < 0 ? GridControl.InvalidRowHandle : handle;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) { return GetListSourceRowCellValue(ListIndexOf(rowHandle), column); }

        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column)
        {
            if (listSourceRowIndex < 0 || listSourceRowIndex >= RowCount || column == null)
                return null;
            var row = list[listSourceRowIndex];
            var property = FindProperty(column);
            return row == null || property == null ? null : property.GetValue(row);
        }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        public int GetFocusedDataSourceRowIndex() { return ListIndexOf(FocusedRowHandle); }
        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }

        public int FocusedRowHandle
        {
            get => RowCount == 0 ? GridControl.InvalidRowHandle : PresentationFocusedHandle;
            set {
                if (value >= 0 && value < RowCount)
                    PresentationFocusedHandle = value;
                CheckFocusedRowChanged();
            }
        }

        public bool IsRowSelected(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount && PresentationRowSelected(rowHandle); }

        // Writes the open in-place editor's value to the row.
        public bool PostEditor() { return CommitEditor(); }

        public virtual string GetColumnError(GridColumn column) { return GetColumnError(FocusedRowHandle, column); }

        protected virtual string GetColumnError(int rowHandle, GridColumn column)
        {
            if (column == null || !(GetRow(rowHandle) is IDXDataErrorInfo errorInfo))
                return null;
            var info = new ErrorInfo();
            errorInfo.GetPropertyError(column.FieldName, info);
            return string.IsNullOrEmpty(info.ErrorText) ? null : info.ErrorText;
        }

        internal string GetCellError(int rowHandle, GridColumn column) { return GetColumnError(rowHandle, column); }

        internal PropertyDescriptor FindProperty(GridColumn column)
        {
            return string.IsNullOrEmpty(column.FieldName) ? null : properties.Find(column.FieldName, false);
        }

        internal bool IsColumnReadOnly(GridColumn column)
        {
            var p = FindProperty(column);
            return p == null || p.IsReadOnly || column.OptionsColumn.ReadOnly || !column.OptionsColumn.AllowEdit;
        }

        internal void SetCellValue(int rowHandle, GridColumn column, object value)
        {
            int index = ListIndexOf(rowHandle);
            var property = FindProperty(column);
            if (index < 0 || property == null || property.IsReadOnly)
                return;
            var row = list[index];
            if (row != null)
                property.SetValue(row, value);
        }

        internal string GetDisplayText(int listIndex, GridColumn column, object value)
        {
            string text;
            if (column.ColumnEdit != null)
                text = column.ColumnEdit.GetDisplayText(value);
            else if (!string.IsNullOrEmpty(column.DisplayFormat.FormatString) || column.DisplayFormat.FormatType == FormatType.Custom)
                text = column.DisplayFormat.FormatValue(value);
            else
                text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
            if (CustomColumnDisplayText != null) {
                var e = new CustomColumnDisplayTextEventArgs(column, listIndex, text);
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text ?? string.Empty;
        }

        internal override void SetDataSource(object source)
        {
            if (bindingList != null)
                bindingList.ListChanged -= OnListChanged;
            list = ResolveList(source);
            bindingList = list as IBindingList;
            if (bindingList != null)
                bindingList.ListChanged += OnListChanged;
            properties = GetItemProperties(list);
            DataController.Columns.Reset(properties);
            order = null;
            CollapseDetails();
            ApplySort();
            RefreshLayout();
            OnDataReset();
            CheckFocusedRowChanged();
        }

        internal static IList ResolveList(object source)
        {
            if (source is IListSource listSource)
                return listSource.GetList();
            return source as IList;
        }

        static PropertyDescriptorCollection GetItemProperties(IList list)
        {
            if (list == null)
                return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            if (list is ITypedList typed)
                return typed.GetItemProperties(null);
            var type = list.GetType();
            var itemType = type.IsArray ? type.GetElementType() : type.GetProperty("Item", new[] { typeof(int) })?.PropertyType;
            if (itemType != null && itemType != typeof(object))
                return TypeDescriptor.GetProperties(itemType);
            if (list.Count > 0 && list[0] != null)
                return TypeDescriptor.GetProperties(list[0]);
            return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            var host = HostControl;
            if (host.IsHandleCreated && host.InvokeRequired) {
                host.BeginInvoke((Action)(() => OnListChanged(sender, e)));
                return;
            }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged) {
                properties = GetItemProperties(list);
                DataController.Columns.Reset(properties);
            }
            if (e.ListChangedType == ListChangedType.ItemChanged && order == null)
                OnRowChanged(e.NewIndex);
            else
                RefreshData();
        }

        internal override void RefreshData()
        {
            var focused = lastFocusedRow;
            ApplySort();
            OnDataReset();
            if (focused != null && list != null) {
                int index = list.IndexOf(focused);
                if (index >= 0)
                    PresentationFocusedHandle = GetRowHandle(index);
            }
            CheckFocusedRowChanged();
        }

        // --- sorting ---

        internal GridColumn SortColumn { get; private set; }
        internal bool SortDescending { get; private set; }

        /// <summary>
        /// The stub keeps a single sort column, and setting one replaces the previous one.
        /// DevExpress views can sort by several columns at once.
        /// </summary>
        internal void SortBy(GridColumn column, bool descending)
        {
            SortColumn = column;
            SortDescending = descending;
            RefreshData();
        }

        void ApplySort()
        {
            int count = RowCount;
            if (SortColumn == null || count == 0 || SortColumn.View != this) {
                order = null;
                return;
            }
            var column = SortColumn;
            var keys = new object[count];
            for (int i = 0; i < count; i++) {
                var value = GetListSourceRowCellValue(i, column);
                keys[i] = column.SortMode == ColumnSortMode.DisplayText ? GetDisplayText(i, column, value) : value;
            }
            var indexes = Enumerable.Range(0, count).ToArray();
            Comparison<int> compare = (a, b) => {
                int result;
                if (column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null) {
                    var e = new CustomColumnSortEventArgs(column, list[a], list[b]);
                    CustomColumnSort(this, e);
                    result = e.Handled ? e.Result : CompareValues(keys[a], keys[b]);
                } else
                    result = CompareValues(keys[a], keys[b]);
                if (SortDescending)
                    result = -result;
                return result != 0 ? result : a.CompareTo(b);
            };
            Array.Sort(indexes, compare);
            order = indexes;
        }

        static int CompareValues(object a, object b)
        {
            if (a == null || a == DBNull.Value)
                return b == null || b == DBNull.Value ? 0 : -1;
            if (b == null || b == DBNull.Value)
                return 1;
            if (a.GetType() == b.GetType() && a is IComparable c)
                return c.CompareTo(b);
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        // --- columns ---

        internal void OnColumnAdded(GridColumn column)
        {
            column.View?.Columns.Remove(column);
            column.View = this;
            visibleOrder.Remove(column);
            if (column.InitialVisibleIndex >= 0)
                visibleOrder.Insert(Math.Min(column.InitialVisibleIndex, visibleOrder.Count), column);
            else if (column.InitiallyVisible)
                visibleOrder.Add(column);
            RefreshLayout();
        }

        internal void OnColumnRemoved(GridColumn column)
        {
            if (column.View == this)
                column.View = null;
            visibleOrder.Remove(column);
            if (SortColumn == column)
                SortColumn = null;
            RefreshLayout();
        }

        internal bool IsColumnVisible(GridColumn column) { return visibleOrder.Contains(column); }
        internal int GetVisibleIndex(GridColumn column) { return visibleOrder.IndexOf(column); }

        internal void SetColumnVisible(GridColumn column, bool visible)
        {
            if (visible && !visibleOrder.Contains(column))
                visibleOrder.Add(column);
            else if (!visible)
                visibleOrder.Remove(column);
            RefreshLayout();
        }

        internal void SetVisibleIndex(GridColumn column, int index)
        {
            visibleOrder.Remove(column);
            if (index >= 0)
                visibleOrder.Insert(Math.Min(index, visibleOrder.Count), column);
            RefreshLayout();
        }

        internal void OnColumnChanged(GridColumn column) { RefreshLayout(); }

        // A column the user dragged to another position; the view already shows it there.
        internal void MoveVisibleColumn(GridColumn column, int index)
        {
            if (!visibleOrder.Remove(column))
                return;
            visibleOrder.Insert(Math.Max(0, Math.Min(index, visibleOrder.Count)), column);
        }

        internal bool IsLayoutLocked => initLevel > 0 || (GridControl != null && GridControl.IsUpdateLocked);

        public override void BeginInit() { initLevel++; }

        public override void EndInit()
        {
            if (initLevel > 0)
                initLevel--;
            RefreshLayout();
        }

        internal override void RefreshLayout()
        {
            if (!IsLayoutLocked)
                RebuildPresentation();
        }

        // --- focus ---

        internal void CheckFocusedRowChanged()
        {
            int handle = FocusedRowHandle;
            var row = GetRow(handle);
            bool handleChanged = handle != lastFocusedHandle;
            bool rowChanged = !ReferenceEquals(row, lastFocusedRow);
            lastFocusedHandle = handle;
            lastFocusedRow = row;
            if (handleChanged)
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
            if (handleChanged || rowChanged)
                FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs());
            if (handleChanged || rowChanged)
                OnFocusedRowMoved();
        }

        // --- presentation (GridView / LayoutView) ---

        internal virtual int PresentationFocusedHandle { get => 0; set { } }
        internal virtual bool PresentationRowSelected(int rowHandle) { return rowHandle == FocusedRowHandle; }
        internal virtual bool CommitEditor() { return true; }
        internal virtual void RebuildPresentation() { }
        internal virtual void OnDataReset() { }
        internal virtual void OnRowChanged(int listIndex) { }
        internal virtual void OnFocusedRowMoved() { }

        // --- layout text (column order, visibility, width and sorting) ---

        public void SaveLayoutToStream(Stream stream)
        {
            // This writes one tab-separated line per column: its Name or FieldName, its visible
            // index, its width, and A, D or - for the sort. DevExpress writes an XML layout
            // instead, so a stream saved by one cannot be read by the other.
            var writer = new StreamWriter(stream);
            foreach (var column in Columns) {
                if (column == null)
                    continue;
                writer.WriteLine(string.Join("\t", column.Name ?? column.FieldName, GetVisibleIndex(column).ToString(CultureInfo.InvariantCulture),
                    column.Width.ToString(CultureInfo.InvariantCulture), SortColumn == column ? (SortDescending ? "D" : "A") : "-"));
            }
            writer.Flush();
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            // Only lines with exactly four tab-separated parts are used, and a name that matches
            // no column is skipped. Filters, grouping and the other layout parts that DevExpress
            // restores have no counterpart in this format.
            var reader = new StreamReader(stream);
            var entries = new List<string[]>();
            string line;
            while ((line = reader.ReadLine()) != null) {
                var parts = line.Split('\t');
                if (parts.Length == 4)
                    entries.Add(parts);
            }
            initLevel++;
            try {
                GridColumn sort = null;
                bool descending = false;
                foreach (var parts in entries.OrderBy(p => int.TryParse(p[1], out var i) ? i : -1)) {
                    var column = Columns.FirstOrDefault(c => c != null && (c.Name ?? c.FieldName) == parts[0]);
                    if (column == null)
                        continue;
                    if (int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var index))
                        column.VisibleIndex = index;
                    if (int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out var width) && width > 0)
                        column.Width = width;
                    if (parts[3] != "-") {
                        sort = column;
                        descending = parts[3] == "D";
                    }
                }
                SortColumn = sort;
                SortDescending = descending;
            } finally {
                initLevel--;
            }
            RefreshData();
            RefreshLayout();
        }
    }
}
