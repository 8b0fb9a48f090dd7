// Stand-in for DevExpress.XtraGrid.Views.Layout (LayoutView and its card/field/options types): each record is
// shown as a column of field values beside the field captions, in a DataGridView.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

namespace DevExpress.XtraGrid.Views.Layout
{
    public enum CardsAlignment { Default, Near, Center, Far }
    public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow, MultiColumn, Carousel }

    public class LayoutViewOptionsBehavior
    {
        public bool AllowRuntimeCustomization { get; set; } = true;
        public ScrollVisibility ScrollVisibility { get; set; }
    }

    public class LayoutViewOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class LayoutViewOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
    }

    public class LayoutViewOptionsSingleRecordMode
    {
        public CardsAlignment CardAlignment { get; set; }
        public bool StretchCardToViewWidth { get; set; }
    }

    public class LayoutViewOptionsView
    {
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowCardExpandButton { get; set; } = true;
        public bool ShowHeaderPanel { get; set; } = true;
        public LayoutViewMode ViewMode { get; set; }
    }

    public class LayoutViewField : BaseLayoutItem
    {
        public int EditorPreferredWidth { get; set; }
    }

    public class LayoutViewCard : LayoutControlGroup
    {
        public object HeaderButtonsLocation { get; set; }
    }

    public class LayoutView : ColumnView
    {
        DataGridView grid;
        bool rebuilding;
        int fallbackFocus;

        public LayoutViewOptionsBehavior OptionsBehavior { get; } = new LayoutViewOptionsBehavior();
        public LayoutViewOptionsCustomization OptionsCustomization { get; } = new LayoutViewOptionsCustomization();
        public LayoutViewOptionsFind OptionsFind { get; } = new LayoutViewOptionsFind();
        public LayoutViewOptionsSingleRecordMode OptionsSingleRecordMode { get; } = new LayoutViewOptionsSingleRecordMode();
        public LayoutViewOptionsView OptionsView { get; } = new LayoutViewOptionsView();
        public LayoutViewCard TemplateCard { get; set; }

        DataGridView Grid { get { _ = HostControl; return grid; } }

        internal override Control FocusControl => grid;

        internal override Control CreateHost()
        {
            grid = new DataGridView {
                Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
                RowHeadersVisible = false, ColumnHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect, MultiSelect = false,
                BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None, EditMode = DataGridViewEditMode.EditOnEnter,
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None
            };
            grid.CurrentCellChanged += (s, e) => { if (!rebuilding) CheckFocusedRowChanged(); };
            grid.CellPainting += OnCellPainting;
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.Enter += (s, e) => GridControl?.OnViewEntered(this);
            grid.MouseDown += (s, e) => GridControl?.RaiseMouseDown(grid, e);
            grid.MouseUp += (s, e) => GridControl?.RaiseMouseUp(grid, e);
            grid.MouseMove += (s, e) => GridControl?.RaiseMouseMove(grid, e);
            grid.MouseLeave += (s, e) => GridControl?.RaiseMouseLeave();
            return grid;
        }

        internal override int PresentationFocusedHandle
        {
            get {
                int column = Grid.CurrentCellAddress.X;
                return column >= 1 ? column - 1 : Math.Min(fallbackFocus, Math.Max(0, RowCount - 1));
            }
            set {
                fallbackFocus = value;
                var g = Grid;
                if (value + 1 >= g.ColumnCount || g.RowCount == 0)
                    return;
                int row = Math.Max(0, g.CurrentCellAddress.Y);
                try {
                    g.CurrentCell = g[value + 1, row];
                } catch (InvalidOperationException) {
                }
            }
        }

        internal override bool PresentationRowSelected(int rowHandle) { return rowHandle == PresentationFocusedHandle; }

        internal override bool CommitEditor()
        {
            var g = Grid;
            return !g.IsCurrentCellInEditMode || g.EndEdit();
        }

        internal override void RebuildPresentation() { Fill(); }
        internal override void OnDataReset() { Fill(); }
        internal override void OnRowChanged(int listIndex) { Fill(); }

        // Rows are the visible fields; column 0 holds their captions, then one column per record.
        void Fill()
        {
            if (IsLayoutLocked)
                return;
            var g = Grid;
            rebuilding = true;
            try {
                int focused = PresentationFocusedHandle;
                if (g.IsCurrentCellInEditMode)
                    g.CancelEdit();
                g.Rows.Clear();
                g.Columns.Clear();
                // Every record becomes one plain column beside a frozen caption column, whatever
                // OptionsView.ViewMode or TemplateCard say, and no card captions, borders or
                // expand buttons are drawn, unlike DevExpress, which lays records out as cards
                // following the view mode and template card.
                var captions = new DataGridViewTextBoxColumn { ReadOnly = true, Width = 110, Frozen = true };
                captions.DefaultCellStyle.BackColor = SystemColors.Control;
                g.Columns.Add(captions);
                for (int record = 0; record < RowCount; record++)
                    g.Columns.Add(new DataGridViewColumn(new GridCell()) { Width = 180, AutoSizeMode = RowCount == 1 ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None });
                foreach (var column in VisibleColumnList) {
                    var row = new DataGridViewRow();
                    row.Cells.Add(new DataGridViewTextBoxCell { Value = column.Caption });
                    // Only fields whose ColumnEdit is exactly a RepositoryItemButtonEdit (not a
                    // subclass of it) get editable cells here, and every other field is read-only,
                    // unlike DevExpress's LayoutView, where card fields can be edited by default.
                    bool editable = column.ColumnEdit != null && column.ColumnEdit.GetType() == typeof(RepositoryItemButtonEdit);
                    for (int record = 0; record < RowCount; record++) {
                        var value = GetRowCellValue(record, column);
                        row.Cells.Add(new GridCell { Tag = column, Value = GetDisplayText(ListIndexOf(record), column, value) });
                    }
                    g.Rows.Add(row);
                    for (int i = 1; i < row.Cells.Count; i++)
                        row.Cells[i].ReadOnly = !editable;
                    row.Cells[0].ReadOnly = true;
                }
                if (focused >= 0 && focused < RowCount)
                    PresentationFocusedHandle = focused;
            } finally {
                rebuilding = false;
            }
        }

        void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 1 || !(grid[e.ColumnIndex, e.RowIndex].Tag is Columns.GridColumn column))
                return;
            var image = column.ColumnEdit?.GetDisplayImage(GetRowCellValue(e.ColumnIndex - 1, column));
            if (image == null)
                return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            var appearance = CellPaint.AppearanceOf(e.CellStyle, selected);
            CellPaint.PaintBackground(e, appearance.BackColor);
            CellPaint.PaintContent(e.Graphics, e.CellBounds, Convert.ToString(e.FormattedValue), image, appearance, e.CellStyle.Alignment);
            e.Handled = true;
        }
    }
}
