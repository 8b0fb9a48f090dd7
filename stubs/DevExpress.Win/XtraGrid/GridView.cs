// Stand-in for DevExpress.XtraGrid.Views.Grid (GridView, its options, menus and custom-draw events): the view
// is shown by a virtual-mode DataGridView; master rows with detail lists open their detail level in tabs below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridMenuType { User, Summary, Column, Group, Row, Grid }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowDeleteRows { get; set; } = DefaultBoolean.Default;
        public bool AllowIncrementalSearch { get; set; }
        public bool Editable { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool AllowExpandEmptyDetails { get; set; }
        public bool ShowDetailTabs { get; set; } = true;
    }

    public class GridOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public class GridOptionsNavigation
    {
        public bool UseTabKey { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    public class GridGroupSummaryItemCollection : DxCollection<GridSummaryItem>
    {
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, DXPopupMenu menu)
        {
            MenuType = menuType;
            Menu = menu;
        }

        public GridMenuType MenuType { get; }
        public DXPopupMenu Menu { get; set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs
    {
        internal ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, GridColumn column, Action defaultDraw)
            : base(cache, bounds, appearance, defaultDraw)
        {
            Column = column;
        }

        public GridColumn Column { get; }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class GridView : ColumnView
    {
        sealed class Relation
        {
            public int Index;
            public string Name;
            public string DisplayName;
            public GridLevelNode Node;
        }

        ViewGrid grid;
        Panel host;
        Splitter detailSplitter;
        TabControl detailTabs;
        object expandedRow;
        List<Relation> expandedRelations;
        ColumnView detailView;
        bool rebuilding;
        int fallbackFocus;

        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event CustomDrawEventHandler CustomDrawEmptyForeground;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowStyleEventHandler RowStyle;

        internal ViewGrid Grid { get { _ = HostControl; return grid; } }

        internal override Control FocusControl => grid;

        internal override Control CreateHost()
        {
            host = new Panel();
            grid = new ViewGrid(this) { Dock = DockStyle.Fill };
            detailTabs = new TabControl { Dock = DockStyle.Bottom, Height = 160, Visible = false };
            detailSplitter = new Splitter { Dock = DockStyle.Bottom, Visible = false };
            host.Controls.Add(grid);
            host.Controls.Add(detailSplitter);
            host.Controls.Add(detailTabs);
            host.Resize += (s, e) => { if (!detailTabs.Visible) detailTabs.Height = Math.Max(80, host.Height * 2 / 5); };
            detailTabs.SelectedIndexChanged += (s, e) => {
                int i = detailTabs.SelectedIndex;
                if (expandedRelations != null && i >= 0 && i < expandedRelations.Count)
                    ShowDetail(expandedRelations[i]);
            };
            return host;
        }

        // --- hit testing ---

        public GridHitInfo CalcHitInfo(Point p) { return CalcHitInfo(p.X, p.Y); }

        /// <summary>
        /// The result carries only whether a data cell was hit, the row handle and the column,
        /// whereas the DevExpress GridHitInfo also tells apart headers, the row indicator and other
        /// areas (InColumn, InRow, HitTest).
        /// </summary>
        public GridHitInfo CalcHitInfo(int x, int y)
        {
            var g = Grid;
            var point = new Point(x, y);
            if (GridControl != null && GridControl.IsHandleCreated && g.IsHandleCreated)
                point = g.PointToClient(GridControl.PointToScreen(point));
            var hit = g.HitTest(point.X, point.Y);
            GridColumn column = hit.ColumnIndex >= 0 && hit.ColumnIndex < g.Columns.Count ? g.Columns[hit.ColumnIndex].Tag as GridColumn : null;
            int rowHandle = hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle;
            return new GridHitInfo(hit.Type == DataGridViewHitTestType.Cell, rowHandle, column);
        }

        // --- master-detail ---

        public void ExpandMasterRow(int rowHandle) { ExpandMasterRow(rowHandle, null); }

        /// <summary>
        /// The stub collapses any open row first, so at most one master row shows details at a
        /// time. DevExpress lets several stay expanded unless
        /// OptionsDetail.AllowOnlyOneMasterRowExpanded is set. Here, relations always open as tabs,
        /// and OptionsDetail.ShowDetailTabs is never read.
        /// </summary>
        public void ExpandMasterRow(int rowHandle, string relationName)
        {
            int index = ListIndexOf(rowHandle);
            if (index < 0)
                return;
            var relations = GetRelations(index);
            if (relations.Count == 0)
                return;
            var relation = relations.FirstOrDefault(r => r.Name == relationName) ?? relations[0];
            if (relationName != null && relation.Name != relationName)
                return;
            CollapseDetails();
            var list = (IList)DataSource;
            expandedRow = list[index];
            expandedRelations = relations;
            Grid.InvalidateRow(rowHandle);
            detailTabs.SuspendLayout();
            detailTabs.TabPages.Clear();
            foreach (var r in relations)
                detailTabs.TabPages.Add(new TabPage(r.DisplayName));
            detailTabs.ResumeLayout();
            detailTabs.Visible = detailSplitter.Visible = true;
            int selected = relations.IndexOf(relation);
            if (detailTabs.SelectedIndex != selected)
                detailTabs.SelectedIndex = selected;
            else
                ShowDetail(relation);
        }

        public BaseView GetVisibleDetailView(int rowHandle)
        {
            int index = ListIndexOf(rowHandle);
            if (index < 0 || expandedRow == null || detailView == null)
                return null;
            return ReferenceEquals(((IList)DataSource)[index], expandedRow) ? detailView : null;
        }

        internal bool IsExpanded(int rowHandle)
        {
            int index = ListIndexOf(rowHandle);
            return index >= 0 && expandedRow != null && ReferenceEquals(((IList)DataSource)[index], expandedRow);
        }

        List<Relation> GetRelations(int listIndex)
        {
            var result = new List<Relation>();
            if (!(DataSource is IRelationList relationList) || GridControl == null)
                return result;
            var node = GridControl.MainView == this ? GridControl.LevelTree : GridControl.LevelTree.Find(this);
            if (node == null)
                return result;
            var ex = relationList as IRelationListEx;
            int count = ex != null ? ex.GetRelationCount(listIndex) : relationList.RelationCount;
            for (int i = 0; i < count; i++) {
                var name = relationList.GetRelationName(listIndex, i);
                var child = node.Nodes.FirstOrDefault(n => n != null && n.RelationName == name && n.LevelTemplate is ColumnView);
                if (child == null)
                    continue;
                if (!OptionsDetail.AllowExpandEmptyDetails && relationList.IsMasterRowEmpty(listIndex, i))
                    continue;
                // An empty display name shows the detail view's caption, else the relation name.
                var displayName = ex?.GetRelationDisplayName(listIndex, i);
                if (string.IsNullOrEmpty(displayName))
                    displayName = string.IsNullOrEmpty(((ColumnView)child.LevelTemplate).ViewCaption) ? name : ((ColumnView)child.LevelTemplate).ViewCaption;
                result.Add(new Relation { Index = i, Name = name, DisplayName = displayName, Node = child });
            }
            return result;
        }

        internal bool HasDetails(int rowHandle)
        {
            int index = ListIndexOf(rowHandle);
            return index >= 0 && DataSource is IRelationList && GetRelations(index).Count > 0;
        }

        void ShowDetail(Relation relation)
        {
            var list = DataSource as IList;
            int index = list == null || expandedRow == null ? -1 : list.IndexOf(expandedRow);
            if (index < 0)
                return;
            HideDetailView();
            // The stub shows the level template itself and gives it the detail list. DevExpress
            // instead shows a clone of the pattern view and leaves the template without data.
            var view = (ColumnView)relation.Node.LevelTemplate;
            view.ParentView = this;
            view.GridControl = GridControl;
            var page = detailTabs.TabPages[expandedRelations.IndexOf(relation)];
            view.HostControl.Dock = DockStyle.Fill;
            page.Controls.Add(view.HostControl);
            detailView = view;
            GridControl?.Views.Add(view);
            view.SetDataSource(((IRelationList)DataSource).GetDetailList(index, relation.Index));
        }

        void HideDetailView()
        {
            if (detailView == null)
                return;
            var view = detailView;
            detailView = null;
            view.CollapseDetails();
            GridControl?.Views.Remove(view);
            view.HostControl.Parent?.Controls.Remove(view.HostControl);
            if (GridControl != null && GridControl.FocusedView == view)
                GridControl.FocusedView = this;
        }

        internal override void CollapseDetails()
        {
            HideDetailView();
            if (expandedRow == null && (detailTabs == null || !detailTabs.Visible))
                return;
            expandedRow = null;
            expandedRelations = null;
            if (detailTabs != null) {
                detailTabs.Visible = detailSplitter.Visible = false;
                detailTabs.TabPages.Clear();
            }
            grid?.Invalidate();
        }

        // --- presentation ---

        internal override int PresentationFocusedHandle
        {
            get {
                var g = Grid;
                int row = g.CurrentCellAddress.Y;
                if (row >= 0)
                    return row;
                return Math.Min(fallbackFocus, Math.Max(0, RowCount - 1));
            }
            set {
                var g = Grid;
                fallbackFocus = value;
                if (value < 0 || value >= g.RowCount || g.Columns.Count == 0)
                    return;
                int column = g.CurrentCellAddress.X >= 0 ? g.CurrentCellAddress.X : FirstFocusableColumn();
                try {
                    g.CurrentCell = g[column, value];
                    g.ClearSelection();
                    g.Rows[value].Selected = true;
                } catch (InvalidOperationException) {
                    // An open editor refused to close.
                } catch (ArgumentException) {
                    // Mono: the row is not laid out yet.
                }
            }
        }

        /// <summary>
        /// Only Visible is checked, so OptionsColumn.AllowFocus is ignored here, whereas DevExpress
        /// skips columns that cannot take focus.
        /// </summary>
        int FirstFocusableColumn()
        {
            for (int i = 0; i < grid.Columns.Count; i++)
                if (grid.Columns[i].Visible)
                    return i;
            return 0;
        }

        internal override bool PresentationRowSelected(int rowHandle)
        {
            var g = Grid;
            return rowHandle < g.RowCount && (g.Rows[rowHandle].Selected || g.CurrentCellAddress.Y == rowHandle);
        }

        internal override bool CommitEditor()
        {
            var g = Grid;
            if (!g.IsCurrentCellInEditMode)
                return true;
            return g.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        bool SortAllowed(GridColumn column)
        {
            return column.OptionsColumn.AllowSort == DefaultBoolean.True
                || (column.OptionsColumn.AllowSort == DefaultBoolean.Default && OptionsCustomization.AllowSort);
        }

        internal override void RebuildPresentation()
        {
            var g = Grid;
            rebuilding = true;
            try {
                if (g.IsCurrentCellInEditMode)
                    g.CancelEdit();
                int focused = PresentationFocusedHandle;
                g.SuspendLayout();
                g.RowCount = 0;
                g.Columns.Clear();
                foreach (var column in VisibleColumnList) {
                    DataGridViewColumn c = column.ColumnEdit is RepositoryItemCheckEdit
                        ? new DataGridViewCheckBoxColumn { ThreeState = false }
                        : new DataGridViewColumn(new GridCell());
                    c.Name = column.Name ?? column.FieldName;
                    c.HeaderText = column.OptionsColumn.ShowCaption ? column.Caption : string.Empty;
                    c.MinimumWidth = Math.Max(2, column.MinWidth);
                    c.Width = Math.Max(c.MinimumWidth, column.Width);
                    c.Resizable = column.OptionsColumn.AllowSize ? DataGridViewTriState.True : DataGridViewTriState.False;
                    c.ReadOnly = !OptionsBehavior.Editable || IsColumnReadOnly(column);
                    c.SortMode = SortAllowed(column) ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
                    c.ToolTipText = column.ToolTip ?? string.Empty;
                    c.Tag = column;
                    if (column.AppearanceCell.Options.UseTextOptions)
                        c.DefaultCellStyle.Alignment = column.AppearanceCell.TextOptions.ToGridAlignment();
                    if (column.AppearanceHeader.Options.UseTextOptions)
                        c.HeaderCell.Style.Alignment = column.AppearanceHeader.TextOptions.ToGridAlignment();
                    if (!column.AppearanceCell.BackColor.IsEmpty)
                        c.DefaultCellStyle.BackColor = column.AppearanceCell.BackColor;
                    if (!column.AppearanceCell.ForeColor.IsEmpty)
                        c.DefaultCellStyle.ForeColor = column.AppearanceCell.ForeColor;
                    if (column.AppearanceCell.HasFont)
                        c.DefaultCellStyle.Font = column.AppearanceCell.Font;
                    if (SortColumn == column)
                        c.HeaderCell.SortGlyphDirection = SortDescending ? SortOrder.Descending : SortOrder.Ascending;
                    g.Columns.Add(c);
                }
                g.RowHeadersVisible = OptionsView.ShowIndicator;
                g.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
                g.ReadOnly = !OptionsBehavior.Editable;
                g.EditMode = OptionsBehavior.Editable ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditProgrammatically;
                g.StandardTab = !OptionsNavigation.UseTabKey;
                g.DefaultCellStyle.SelectionBackColor = OptionsSelection.EnableAppearanceFocusedRow ? SystemColors.Highlight : g.DefaultCellStyle.BackColor;
                g.DefaultCellStyle.SelectionForeColor = OptionsSelection.EnableAppearanceFocusedRow ? SystemColors.HighlightText : g.DefaultCellStyle.ForeColor;
                if (g.Columns.Count > 0)
                    g.RowCount = RowCount;
                g.ResumeLayout();
                if (focused >= 0 && focused < g.RowCount)
                    PresentationFocusedHandle = focused;
            } finally {
                rebuilding = false;
            }
            g.Invalidate();
        }

        internal override void OnDataReset()
        {
            var g = Grid;
            rebuilding = true;
            try {
                if (g.IsCurrentCellInEditMode)
                    g.CancelEdit();
                if (g.Columns.Count > 0 && g.RowCount != RowCount)
                    g.RowCount = RowCount;
                foreach (DataGridViewColumn c in g.Columns)
                    c.HeaderCell.SortGlyphDirection = c.Tag == SortColumn && SortColumn != null ? (SortDescending ? SortOrder.Descending : SortOrder.Ascending) : SortOrder.None;
            } finally {
                rebuilding = false;
            }
            if (expandedRow != null && (!(DataSource is IList list) || list.IndexOf(expandedRow) < 0))
                CollapseDetails();
            g.Invalidate();
        }

        internal override void OnRowChanged(int listIndex)
        {
            int handle = GetRowHandle(listIndex);
            var g = Grid;
            if (handle >= 0 && handle < g.RowCount)
                g.InvalidateRow(handle);
        }

        // --- grid events ---

        internal void OnCurrentCellChanged()
        {
            if (!rebuilding)
                CheckFocusedRowChanged();
        }

        internal void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            var value = GetRowCellValue(e.RowIndex, column);
            if (grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                value = value is bool b && b;
            e.Value = value;
        }

        internal void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            if (column == null)
                return;
            SetCellValue(e.RowIndex, column, e.Value);
            grid.InvalidateRow(e.RowIndex);
        }

        internal void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            if (RowStyle != null) {
                var appearance = new AppearanceObject();
                RowStyle(this, new RowStyleEventArgs(e.RowIndex, appearance));
                if (!appearance.BackColor.IsEmpty)
                    e.CellStyle.BackColor = appearance.BackColor;
                if (!appearance.ForeColor.IsEmpty)
                    e.CellStyle.ForeColor = appearance.ForeColor;
                if (appearance.HasFont)
                    e.CellStyle.Font = appearance.Font;
            }
            if (grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                return;
            var column = ColumnAt(e.ColumnIndex);
            e.Value = GetDisplayText(ListIndexOf(e.RowIndex), column, e.Value);
            e.FormattingApplied = true;
        }

        // The value to store for what an editor holds: the in-place editor's value, or typed text converted to
        // the property's type (text that does not convert keeps the old value).
        internal object ParseCellValue(int rowIndex, int columnIndex, object formattedValue)
        {
            var column = ColumnAt(columnIndex);
            if (grid.EditingControl is IInplaceEditor editor)
                return editor.Value;
            var property = column == null ? null : FindProperty(column);
            if (property == null || !(formattedValue is string text))
                return formattedValue;
            try {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type == typeof(string))
                    return text;
                if (text.Length == 0 && (!property.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyType) != null))
                    return null;
                return property.Converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
            } catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException || ex is OverflowException) {
                // Text that fails to convert silently keeps the old value, whereas DevExpress by
                // default reports an invalid value and keeps the editor open.
                return GetRowCellValue(rowIndex, column);
            }
        }

        internal void OnCellErrorTextNeeded(DataGridViewCellErrorTextNeededEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                e.ErrorText = GetCellError(e.RowIndex, ColumnAt(e.ColumnIndex)) ?? string.Empty;
        }

        internal void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            if (e.Button != MouseButtons.Left || column == null || !SortAllowed(column))
                return;
            CommitEditor();
            // A click sorts by this single column, ascending or toggled when it is already the
            // sort column. DevExpress also adds sort columns with Shift+click and clears sorting
            // with Ctrl+click.
            SortBy(column, SortColumn == column && !SortDescending);
        }

        internal void OnRowHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !HasDetails(e.RowIndex))
                return;
            if (IsExpanded(e.RowIndex))
                CollapseDetails();
            else
                ExpandMasterRow(e.RowIndex);
        }

        internal void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            if (!rebuilding && e.Column.Tag is GridColumn column)
                column.WidthFromUser(e.Column.Width);
        }

        internal void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            if (!rebuilding && e.Column.Tag is GridColumn column)
                MoveVisibleColumn(column, e.Column.DisplayIndex);
        }

        internal GridColumn ColumnAt(int index) { return index >= 0 && index < grid.Columns.Count ? grid.Columns[index].Tag as GridColumn : null; }

        internal void OnGridMouseDown(MouseEventArgs e)
        {
            GridControl?.RaiseMouseDown(grid, e);
            if (e.Button != MouseButtons.Right)
                return;
            var hit = grid.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.ColumnHeader) {
                if (OptionsMenu.EnableColumnMenu)
                    ShowColumnMenu(ColumnAt(hit.ColumnIndex), e.Location);
                return;
            }
            if (hit.RowIndex >= 0 && hit.RowIndex < grid.RowCount && !grid.Rows[hit.RowIndex].Selected)
                FocusedRowHandle = hit.RowIndex;
            if (PopupMenuShowing != null)
                ShowGridMenu(e.Location);
        }

        DXMenuItem MenuItem(GridStringId id, string caption, EventHandler click) { return new DXMenuItem(caption, click) { Tag = id }; }

        /// <summary>
        /// This menu offers only sorting, hiding, best fit and the chooser. Its captions are fixed
        /// English text rather than GridLocalizer strings, and the GridStringId is carried only in
        /// each item's Tag. The DevExpress column menu also has grouping, group panel and filter
        /// entries.
        /// </summary>
        void ShowColumnMenu(GridColumn column, Point location)
        {
            var menu = new DXPopupMenu();
            if (column != null && SortAllowed(column)) {
                menu.Items.Add(MenuItem(GridStringId.MenuColumnSortAscending, "Sort Ascending", (s, e) => SortBy(column, false)));
                menu.Items.Add(MenuItem(GridStringId.MenuColumnSortDescending, "Sort Descending", (s, e) => SortBy(column, true)));
                menu.Items.Add(MenuItem(GridStringId.MenuColumnClearSorting, "Clear Sorting", (s, e) => SortBy(null, false)));
            }
            if (column != null && OptionsCustomization.AllowQuickHideColumns)
                menu.Items.Add(MenuItem(GridStringId.MenuColumnRemoveColumn, "Remove This Column", (s, e) => column.Visible = false));
            if (column != null) {
                var bestFit = MenuItem(GridStringId.MenuColumnBestFit, "Best Fit", (s, e) => BestFit(column));
                bestFit.BeginGroup = true;
                menu.Items.Add(bestFit);
            }
            menu.Items.Add(MenuItem(GridStringId.MenuColumnBestFitAllColumns, "Best Fit (all columns)", (s, e) => { foreach (var c in VisibleColumnList.ToList()) BestFit(c); }));
            var chooser = MenuItem(GridStringId.MenuColumnColumnCustomization, "Column Chooser", (s, e) => ShowColumnChooser());
            menu.Items.Add(chooser);
            var args = new PopupMenuShowingEventArgs(GridMenuType.Column, menu);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Menu != null)
                MenuManagerHelper.ShowMenu(args.Menu, null, null, grid, location);
        }

        void ShowGridMenu(Point location)
        {
            var menu = new DXPopupMenu();
            menu.Items.Add(MenuItem(GridStringId.MenuFileCopy, "Copy", (s, e) => CopySelection()));
            menu.Items.Add(MenuItem(GridStringId.MenuFileSelectAll, "Select All", (s, e) => grid.SelectAll()));
            var args = new PopupMenuShowingEventArgs(GridMenuType.Grid, menu);
            PopupMenuShowing(this, args);
            if (args.Menu != null)
                MenuManagerHelper.ShowMenu(args.Menu, null, null, grid, location);
        }

        void BestFit(GridColumn column)
        {
            int index = VisibleColumnList.IndexOf(column);
            if (index >= 0 && index < grid.Columns.Count)
                grid.AutoResizeColumn(index, DataGridViewAutoSizeColumnMode.AllCells);
        }

        // Copies the selected rows as tab-separated display text.
        void CopySelection()
        {
            var rows = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToList();
            if (rows.Count == 0 && grid.CurrentCellAddress.Y >= 0)
                rows.Add(grid.CurrentCellAddress.Y);
            var sb = new StringBuilder();
            foreach (var row in rows) {
                var cells = VisibleColumnList.Select(c => GetDisplayText(ListIndexOf(row), c, GetRowCellValue(row, c)));
                sb.AppendLine(string.Join("\t", cells));
            }
            if (sb.Length > 0)
                Clipboard.SetText(sb.ToString());
        }

        void ShowColumnChooser()
        {
            // The stub's chooser is a modal dialog of check boxes that applies changes on OK,
            // unlike the DevExpress Customization Form, which is non-modal and lists hidden
            // columns to drag back.
            using (var form = new Form { Text = "Columns", FormBorderStyle = FormBorderStyle.SizableToolWindow, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, Size = new Size(240, 320) }) {
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                var columns = Columns.Where(c => c != null).ToList();
                foreach (var c in columns)
                    list.Items.Add(string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption, c.Visible);
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog(grid.FindForm()) != DialogResult.OK)
                    return;
                GridControl?.BeginUpdate();
                try {
                    for (int i = 0; i < columns.Count; i++)
                        if (columns[i].Visible != list.GetItemChecked(i))
                            columns[i].Visible = list.GetItemChecked(i);
                } finally {
                    GridControl?.EndUpdate();
                }
                RefreshLayout();
            }
        }

        // --- painting ---

        internal void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex >= 0) {
                PaintHeader(e);
                return;
            }
            // Check-box columns never raise CustomDrawCell here, whereas DevExpress raises it for
            // every data cell.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                return;
            var column = ColumnAt(e.ColumnIndex);
            var value = GetRowCellValue(e.RowIndex, column);
            var image = column?.ColumnEdit?.GetDisplayImage(value);
            if (CustomDrawCell == null && image == null)
                return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            var appearance = CellPaint.AppearanceOf(e.CellStyle, selected);
            CellPaint.PaintBackground(e, appearance.BackColor);
            using (var cache = new GraphicsCache(e.Graphics)) {
                var args = new RowCellCustomDrawEventArgs(cache, e.CellBounds, appearance, column, e.RowIndex, Convert.ToString(e.FormattedValue),
                    () => CellPaint.PaintBackground(e, appearance.BackColor));
                CustomDrawCell?.Invoke(this, args);
                if (!args.Handled)
                    CellPaint.PaintContent(e.Graphics, e.CellBounds, args.DisplayText, image, args.Appearance, e.CellStyle.Alignment);
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.ErrorIcon);
            e.Handled = true;
        }

        void PaintHeader(DataGridViewCellPaintingEventArgs e)
        {
            var column = ColumnAt(e.ColumnIndex);
            var image = column == null ? null : ImageCollection.GetImage(Images, column.ImageIndex);
            if (CustomDrawColumnHeader == null && image == null)
                return;
            var appearance = new AppearanceObject();
            if (column != null)
                appearance.Assign(column.AppearanceHeader);
            if (!appearance.HasFont)
                appearance.Font = e.CellStyle.Font ?? grid.Font;
            if (appearance.ForeColor.IsEmpty)
                appearance.ForeColor = e.CellStyle.ForeColor;
            e.PaintBackground(e.ClipBounds, false);
            using (var cache = new GraphicsCache(e.Graphics)) {
                var args = new ColumnHeaderCustomDrawEventArgs(cache, e.CellBounds, appearance, column, () => e.PaintBackground(e.ClipBounds, false));
                CustomDrawColumnHeader?.Invoke(this, args);
                if (!args.Handled) {
                    var bounds = e.CellBounds;
                    if (image != null) {
                        int x = column.ImageOptions.Alignment == StringAlignment.Near ? bounds.Left + 2
                            : column.ImageOptions.Alignment == StringAlignment.Far ? bounds.Right - image.Width - 2 : bounds.Left + (bounds.Width - image.Width) / 2;
                        if (column.OptionsColumn.ShowCaption && !string.IsNullOrEmpty(column.Caption))
                            x = bounds.Left + 2;
                        e.Graphics.DrawImage(image, x, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                        if (x == bounds.Left + 2) {
                            bounds.X += image.Width + 4;
                            bounds.Width -= image.Width + 4;
                        }
                    }
                    var text = column != null && column.OptionsColumn.ShowCaption ? column.Caption : string.Empty;
                    CellPaint.PaintContent(e.Graphics, bounds, text, null, args.Appearance, e.CellStyle.Alignment);
                }
            }
            e.Handled = true;
        }

        internal void OnGridPainted(PaintEventArgs e)
        {
            if (RowCount > 0 || CustomDrawEmptyForeground == null)
                return;
            int top = grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 0;
            var bounds = new Rectangle(0, top, grid.ClientSize.Width, Math.Max(0, grid.ClientSize.Height - top));
            var appearance = new AppearanceObject { ForeColor = grid.DefaultCellStyle.ForeColor, BackColor = grid.BackgroundColor, Font = grid.Font };
            using (var cache = new GraphicsCache(e.Graphics)) {
                var args = new CustomDrawEventArgs(cache, bounds, appearance, () => cache.FillRectangle(grid.BackgroundColor, bounds));
                CustomDrawEmptyForeground(this, args);
            }
        }

        internal void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            // The expand box is drawn only in the row indicator, so hiding the indicator also
            // hides it. DevExpress draws detail buttons separately, under
            // OptionsView.ShowDetailButtons.
            if (!grid.RowHeadersVisible || !(DataSource is IRelationList) || !HasDetails(e.RowIndex))
                return;
            var box = new Rectangle(e.RowBounds.Left + 5, e.RowBounds.Top + (e.RowBounds.Height - 9) / 2, 8, 8);
            e.Graphics.FillRectangle(SystemBrushes.Window, box);
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, box);
            int mid = box.Top + 4;
            e.Graphics.DrawLine(SystemPens.ControlText, box.Left + 2, mid, box.Right - 2, mid);
            if (!IsExpanded(e.RowIndex))
                e.Graphics.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
        }
    }

    // The DataGridView showing a GridView; its events go to the view.
    internal sealed class ViewGrid : DataGridView
    {
        readonly GridView view;

        internal GridView View => view;

        public ViewGrid(GridView view)
        {
            this.view = view;
            DoubleBuffered = true;
            VirtualMode = true;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = true;
            RowHeadersWidth = 24;
            RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
            ShowCellToolTips = true;
            CellValueNeeded += (s, e) => view.OnCellValueNeeded(e);
            CellValuePushed += (s, e) => view.OnCellValuePushed(e);
            CellFormatting += (s, e) => view.OnCellFormatting(e);
            CellPainting += (s, e) => view.OnCellPainting(e);
            CellErrorTextNeeded += (s, e) => view.OnCellErrorTextNeeded(e);
            CurrentCellChanged += (s, e) => view.OnCurrentCellChanged();
            ColumnHeaderMouseClick += (s, e) => view.OnColumnHeaderMouseClick(e);
            // Mono's DataGridView raises no RowHeaderMouseClick; a click on a row header arrives as MouseClick.
            MouseClick += (s, e) => {
                var hit = HitTest(e.X, e.Y);
                if (hit.Type == DataGridViewHitTestType.RowHeader)
                    view.OnRowHeaderMouseClick(new DataGridViewCellMouseEventArgs(-1, hit.RowIndex, e.X, e.Y, e));
            };
            ColumnWidthChanged += (s, e) => view.OnColumnWidthChanged(e);
            ColumnDisplayIndexChanged += (s, e) => view.OnColumnDisplayIndexChanged(e);
            RowPostPaint += (s, e) => view.OnRowPostPaint(e);
            CurrentCellDirtyStateChanged += (s, e) => {
                if (IsCurrentCellDirty && CurrentCell is DataGridViewCheckBoxCell)
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            DataError += (s, e) => e.ThrowException = false;
            Enter += (s, e) => view.GridControl?.OnViewEntered(view);
            MouseDown += (s, e) => view.OnGridMouseDown(e);
            MouseUp += (s, e) => view.GridControl?.RaiseMouseUp(this, e);
            MouseMove += (s, e) => view.GridControl?.RaiseMouseMove(this, e);
            MouseLeave += (s, e) => view.GridControl?.RaiseMouseLeave();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            view.OnGridPainted(e);
        }
    }

    // Text cell whose in-place editor follows the column's repository item.
    internal sealed class GridCell : DataGridViewTextBoxCell
    {
        internal GridColumn GridColumn => Tag as GridColumn ?? OwningColumn?.Tag as GridColumn;

        public override Type ValueType => typeof(object);

        public override Type EditType
        {
            get {
                // Only these items get their own editor, and a subclass of
                // RepositoryItemButtonEdit edits as plain text because the type must match
                // exactly. DevExpress opens each repository item's own editor instead.
                var item = GridColumn?.ColumnEdit;
                if (item is RepositoryItemImageComboBox)
                    return typeof(InplaceImageComboBoxEdit);
                if (item is RepositoryItemComboBox)
                    return typeof(InplaceComboBoxEdit);
                if (item != null && (item.GetType() == typeof(RepositoryItemButtonEdit)))
                    return typeof(InplaceButtonEdit);
                return typeof(DataGridViewTextBoxEditingControl);
            }
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            var view = (DataGridView as ViewGrid)?.View as GridView;
            return view == null ? formattedValue : view.ParseCellValue(RowIndex, ColumnIndex, formattedValue);
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            if (DataGridView?.EditingControl is IInplaceEditor editor) {
                editor.Begin(GridColumn?.ColumnEdit, GetValue(rowIndex));
                return;
            }
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }

        public override object Clone()
        {
            var clone = (GridCell)base.Clone();
            clone.Tag = Tag;
            return clone;
        }
    }

    internal static class CellPaint
    {
        // Fills the cell and draws its grid lines (Mono's PaintBackground does not draw the selection colour).
        internal static void PaintBackground(DataGridViewCellPaintingEventArgs e, Color color)
        {
            using (var brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, e.CellBounds);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
        }

        internal static AppearanceObject AppearanceOf(DataGridViewCellStyle style, bool selected)
        {
            var a = new AppearanceObject();
            a.BackColor = selected ? style.SelectionBackColor : style.BackColor;
            a.ForeColor = selected ? style.SelectionForeColor : style.ForeColor;
            if (style.Font != null)
                a.Font = style.Font;
            return a;
        }

        internal static void PaintContent(Graphics g, Rectangle bounds, string text, Image image, AppearanceObject appearance, DataGridViewContentAlignment alignment)
        {
            var r = Rectangle.Inflate(bounds, -2, -1);
            if (image != null) {
                g.DrawImage(image, r.Left, r.Top + (r.Height - image.Height) / 2, image.Width, image.Height);
                r.X += image.Width + 3;
                r.Width -= image.Width + 3;
            }
            if (string.IsNullOrEmpty(text) || r.Width <= 0)
                return;
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            var h = appearance.Options.UseTextOptions ? appearance.TextOptions.HAlignment : HorzAlignment.Default;
            if (h == HorzAlignment.Center || (h == HorzAlignment.Default && (alignment & (DataGridViewContentAlignment.TopCenter | DataGridViewContentAlignment.MiddleCenter | DataGridViewContentAlignment.BottomCenter)) != 0))
                flags |= TextFormatFlags.HorizontalCenter;
            else if (h == HorzAlignment.Far || (h == HorzAlignment.Default && (alignment & (DataGridViewContentAlignment.TopRight | DataGridViewContentAlignment.MiddleRight | DataGridViewContentAlignment.BottomRight)) != 0))
                flags |= TextFormatFlags.Right;
            // Mono draws the whole text where little room is left beside an image: kept within the cell.
            var state = g.Save();
            g.IntersectClip(r);
            TextRenderer.DrawText(g, text, appearance.Font, r, appearance.ForeColor.IsEmpty ? SystemColors.ControlText : appearance.ForeColor, flags);
            g.Restore(state);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        internal GridHitInfo(bool inRowCell, int rowHandle, GridColumn column)
        {
            InRowCell = inRowCell;
            RowHandle = rowHandle;
            Column = column;
        }

        public bool InRowCell { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }
}
