// Stand-in for DevExpress.XtraGrid.Columns: a grid column (field, caption, editor, visibility and options)
// that its view turns into a DataGridView column.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        internal event EventHandler Changed;
        bool allowEdit = true, allowFocus = true, allowSize = true, fixedWidth, readOnly, showCaption = true;
        DefaultBoolean allowSort = DefaultBoolean.Default;

        public bool AllowEdit { get => allowEdit; set { allowEdit = value; OnChanged(); } }
        public bool AllowFocus { get => allowFocus; set { allowFocus = value; OnChanged(); } }
        public bool AllowSize { get => allowSize; set { allowSize = value; OnChanged(); } }
        public DefaultBoolean AllowSort { get => allowSort; set { allowSort = value; OnChanged(); } }
        public bool FixedWidth { get => fixedWidth; set { fixedWidth = value; OnChanged(); } }
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnChanged(); } }
        public bool ShowCaption { get => showCaption; set { showCaption = value; OnChanged(); } }

        void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    public class GridColumnImageOptions
    {
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;
    }

    public class GridColumn
    {
        string caption, fieldName, toolTip;
        RepositoryItem columnEdit;
        int width = 75, minWidth = 20, imageIndex = -1;
        // Outside a view: visible unless hidden; pendingIndex is a VisibleIndex set before the column joined one.
        bool visible = true;
        int pendingIndex = -1;

        public GridColumn()
        {
            AppearanceCell.Changed += (s, e) => OnChanged();
            AppearanceHeader.Changed += (s, e) => OnChanged();
            OptionsColumn.Changed += (s, e) => OnChanged();
        }

        internal ColumnView View { get; set; }

        public string Name { get; set; }
        public string Caption { get => caption ?? fieldName ?? string.Empty; set { caption = value; OnChanged(); } }
        public string FieldName { get => fieldName ?? string.Empty; set { fieldName = value; OnChanged(); } }
        public string ToolTip { get => toolTip; set { toolTip = value; OnChanged(); } }
        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; OnChanged(); } }
        public int Width { get => width; set { width = value; OnChanged(); } }
        public int MinWidth { get => minWidth; set { minWidth = value; OnChanged(); } }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; OnChanged(); } }
        public ColumnSortMode SortMode { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public GridColumnImageOptions ImageOptions { get; } = new GridColumnImageOptions();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        /// <summary>
        /// A column not yet in a view counts as visible unless hidden, whereas DevExpress keeps a
        /// GridColumn created in code hidden until Visible is set to true or VisibleIndex is set to
        /// zero or more.
        /// </summary>
        public bool Visible
        {
            get => View != null ? View.IsColumnVisible(this) : visible;
            set {
                visible = value;
                if (!value)
                    pendingIndex = -1;
                View?.SetColumnVisible(this, value);
            }
        }

        // Position among the visible columns; a negative value hides the column.
        public int VisibleIndex
        {
            get => View != null ? View.GetVisibleIndex(this) : visible ? pendingIndex : -1;
            set {
                visible = value >= 0;
                pendingIndex = value;
                View?.SetVisibleIndex(this, value);
            }
        }

        internal bool InitiallyVisible => visible;
        internal int InitialVisibleIndex => pendingIndex;

        void OnChanged() { View?.OnColumnChanged(this); }

        // A width the user dragged; the view already shows it.
        internal void WidthFromUser(int value) { width = value; }

        public override string ToString() { return Caption; }
    }

    public class LayoutViewColumn : GridColumn
    {
        public LayoutViewField LayoutViewField { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
    }

    public class GridColumnCollection : DxCollection<GridColumn>
    {
        readonly ColumnView view;

        internal GridColumnCollection(ColumnView view) { this.view = view; }

        protected override void OnItemAdded(GridColumn item)
        {
            if (item != null)
                view.OnColumnAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            var column = this[index];
            base.RemoveItem(index);
            if (column != null)
                view.OnColumnRemoved(column);
        }

        protected override void ClearItems()
        {
            var columns = new List<GridColumn>(this);
            base.ClearItems();
            foreach (var column in columns)
                if (column != null)
                    view.OnColumnRemoved(column);
        }
    }

    public class GridColumnReadOnlyCollection : System.Collections.ObjectModel.ReadOnlyCollection<GridColumn>
    {
        internal GridColumnReadOnlyCollection(IList<GridColumn> columns) : base(columns) { }
    }
}
