// Stand-in for DevExpress.XtraGrid.GridControl and its small companions (level tree, view collections, summary
// items, GridStringId): a control that shows its main view (a DataGridView) over the bound list and hands
// master-detail levels to the views.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    /// <summary>
    /// Carries no data in this stub, while the DevExpress ViewFocusEventArgs reports the newly
    /// focused view and the previous one.
    /// </summary>
    public class ViewFocusEventArgs : EventArgs
    {
    }

    public delegate void ViewFocusEventHandler(object sender, ViewFocusEventArgs e);

    public class GridSummaryItem
    {
        public GridSummaryItem() { }

        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }

        /// <summary>
        /// These three are internal in this stub but public in DevExpress. Code outside the
        /// assembly can set them only through the constructor.
        /// </summary>
        internal SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        internal string FieldName { get; set; }
        internal string DisplayFormat { get; set; }
    }

    // Group summaries are kept for the view; the stand-in grid does not group rows.
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }

        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
            : base(summaryType, fieldName, displayFormat)
        {
            ShowInGroupColumnFooter = showInGroupColumnFooter;
        }

        /// <summary>
        /// Internal here but a public property in DevExpress.
        /// </summary>
        internal GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridLevelNodeCollection : DxCollection<GridLevelNode>
    {
    }

    // One master-detail level: the view used as template for the detail list named RelationName.
    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();

        internal GridLevelNode Find(BaseView view)
        {
            if (LevelTemplate == view)
                return this;
            foreach (var node in Nodes) {
                var found = node?.Find(view);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class BaseViewCollection : DxCollection<BaseView>
    {
    }

    public class ViewRepositoryCollection : DxCollection<BaseView>
    {
    }

    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        object dataSource;
        BaseView mainView;
        BaseView focusedView;
        int updateLevel;

        public GridControl()
        {
            Size = new Size(400, 200);
            ViewCollection.Changed += (s, e) => { foreach (var v in ViewCollection) if (v != null) v.GridControl = this; };
            ToolTipController.DefaultController.Watch(this);
        }

        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public BaseViewCollection Views { get; } = new BaseViewCollection();
        public GridLevelNode LevelTree { get; } = new GridLevelNode();

        public event ViewFocusEventHandler FocusedViewChanged;

        public object DataSource
        {
            get => dataSource;
            set {
                dataSource = value;
                mainView?.SetDataSource(value);
            }
        }

        public BaseView MainView
        {
            get => mainView;
            set {
                if (mainView == value)
                    return;
                var old = mainView;
                if (old != null) {
                    old.CollapseDetails();
                    if (old.HostControl.Parent == this)
                        Controls.Remove(old.HostControl);
                }
                mainView = value;
                Views.Clear();
                if (mainView != null) {
                    mainView.GridControl = this;
                    mainView.ParentView = null;
                    Views.Add(mainView);
                    mainView.HostControl.Dock = DockStyle.Fill;
                    Controls.Add(mainView.HostControl);
                    mainView.SetDataSource(dataSource);
                }
                FocusedView = mainView;
            }
        }

        public BaseView FocusedView
        {
            get => focusedView;
            set {
                if (focusedView == value)
                    return;
                focusedView = value;
                var control = value?.FocusControl;
                if (control != null && control.CanFocus && !control.ContainsFocus)
                    control.Focus();
                FocusedViewChanged?.Invoke(this, new ViewFocusEventArgs());
            }
        }

        public void BeginUpdate() { updateLevel++; }

        public void EndUpdate()
        {
            if (updateLevel > 0 && --updateLevel == 0)
                foreach (var view in Views.ToArray())
                    view?.RefreshLayout();
        }

        internal bool IsUpdateLocked => updateLevel > 0;

        // The deepest shown view whose area holds the point (in this control's coordinates).
        public BaseView GetViewAt(Point p)
        {
            var screen = PointToScreen(p);
            foreach (var view in Views.Reverse()) {
                var c = view?.FocusControl;
                if (c != null && c.Visible && c.IsHandleCreated && c.ClientRectangle.Contains(c.PointToClient(screen)))
                    return view;
            }
            return null;
        }

        public void RefreshDataSource()
        {
            foreach (var view in Views.ToArray())
                view?.RefreshData();
        }

        internal void OnViewEntered(BaseView view) { FocusedView = view; }

        // Mouse input over a view is reported as this control's own, in this control's coordinates.
        internal MouseEventArgs ToGridCoordinates(Control source, MouseEventArgs e)
        {
            var p = PointToClient(source.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        internal void RaiseMouseDown(Control source, MouseEventArgs e) { OnMouseDown(ToGridCoordinates(source, e)); }
        internal void RaiseMouseUp(Control source, MouseEventArgs e) { OnMouseUp(ToGridCoordinates(source, e)); }
        internal void RaiseMouseMove(Control source, MouseEventArgs e) { OnMouseMove(ToGridCoordinates(source, e)); }
        internal void RaiseMouseLeave() { OnMouseLeave(EventArgs.Empty); }

        public void BeginInit() { }

        public void EndInit()
        {
            if (mainView != null)
                mainView.SetDataSource(dataSource);
        }

        // The views go with the grid, those not shown now included: their windows would stay
        // behind and still be painted.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (var view in ViewCollection.Concat(new[] { mainView }).ToArray())
                    view?.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    /// <summary>
    /// Holds only a few of the menu string IDs that the DevExpress GridStringId enum defines.
    /// </summary>
    public enum GridStringId
    {
        MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnBestFit, MenuColumnBestFitAllColumns,
        MenuColumnRemoveColumn, MenuColumnColumnCustomization, MenuFileCopy, MenuFileSelectAll
    }
}
