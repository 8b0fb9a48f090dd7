// Stand-in for DevExpress.XtraVerticalGrid: a DataGridView turned on its side - one row per editor row (field),
// the captions in the first column and one column per record of the bound list.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.ViewInfo;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class VGridOptionsRow
    {
        public bool AllowFocus { get; set; } = true;
    }

    public class RowProperties
    {
        internal event EventHandler Changed;
        string caption, fieldName;
        bool? readOnly;

        public string Caption { get => caption; set { caption = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public string FieldName { get => fieldName; set { fieldName = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool? ReadOnly { get => readOnly; set { readOnly = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    /// <summary>
    /// Rows here are flat: BaseRow has no child rows, so Fill shows only the direct members of
    /// Rows, whereas DevExpress rows can nest other rows through ChildRows.
    /// </summary>
    public class BaseRow
    {
        internal virtual RowProperties RowProperties => null;
        internal virtual bool AllowFocus => true;
    }

    public class EditorRow : BaseRow
    {
        public VGridOptionsRow OptionsRow { get; } = new VGridOptionsRow();
        public RowProperties Properties { get; } = new RowProperties();

        internal override RowProperties RowProperties => Properties;
        /// <summary>
        /// In this stub a row whose OptionsRow.AllowFocus is false can still get the current cell,
        /// and IsReadOnly only makes its value cells read-only; in DevExpress such a row cannot be
        /// focused.
        /// </summary>
        internal override bool AllowFocus => OptionsRow.AllowFocus;
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class IndexChangedEventArgs : EventArgs
    {
        public IndexChangedEventArgs(int newIndex) { NewIndex = newIndex; }
        public int NewIndex { get; }
    }

    public delegate void IndexChangedEventHandler(object sender, IndexChangedEventArgs e);

    /// <summary>
    /// These arguments carry only the row and an appearance, and they are raised from the grid's
    /// CellFormatting, so a handler can change only colours and font. The DevExpress arguments also
    /// give the graphics, the bounds and a Handled flag, so a handler can paint the cell itself.
    /// </summary>
    public class CustomDrawRowHeaderCellEventArgs : EventArgs
    {
        public CustomDrawRowHeaderCellEventArgs(BaseRow row, AppearanceObject appearance) { Row = row; Appearance = appearance; }
        public BaseRow Row { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void CustomDrawRowHeaderCellEventHandler(object sender, CustomDrawRowHeaderCellEventArgs e);

    public class CustomDrawRowValueCellEventArgs : EventArgs
    {
        public CustomDrawRowValueCellEventArgs(BaseRow row, AppearanceObject appearance) { Row = row; Appearance = appearance; }
        public BaseRow Row { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void CustomDrawRowValueCellEventHandler(object sender, CustomDrawRowValueCellEventArgs e);
}

namespace DevExpress.XtraVerticalGrid.ViewInfo
{
    public class VGridAppearanceCollection
    {
        internal VGridAppearanceCollection()
        {
            RecordValue.BackColor = SystemColors.Window;
            RecordValue.ForeColor = SystemColors.WindowText;
            RowHeaderPanel.BackColor = SystemColors.Control;
            RowHeaderPanel.ForeColor = SystemColors.ControlText;
            FocusedRecord.BackColor = SystemColors.Highlight;
            FocusedRecord.ForeColor = SystemColors.HighlightText;
            FocusedRow.BackColor = SystemColors.ControlDark;
            FocusedRow.ForeColor = SystemColors.ControlLightLight;
        }

        public AppearanceObject RecordValue { get; } = new AppearanceObject();
        public AppearanceObject RowHeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FocusedRecord { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
    }

    public class ViewRects
    {
        readonly VGridControlBase owner;

        internal ViewRects(VGridControlBase owner) { this.owner = owner; }

        // Width of the header column and all record columns together.
        public int CommonWidth => owner.CommonWidth;
    }

    public class BaseViewInfo
    {
        internal BaseViewInfo(VGridControlBase owner) { ViewRects = new ViewRects(owner); }

        public VGridAppearanceCollection PaintAppearance { get; } = new VGridAppearanceCollection();
        public ViewRects ViewRects { get; }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    public class VGridOptionsBehavior
    {
        public bool ResizeHeaderPanel { get; set; } = true;
        public bool ResizeRowHeaders { get; set; } = true;
        public bool ResizeRowValues { get; set; } = true;
    }

    public class VGridRows : DxCollection<BaseRow>
    {
    }

    public class VGridControlBase : Control, ISupportInitialize
    {
        readonly DataGridView grid;
        object dataSource;
        IList list;
        IBindingList bindingList;
        PropertyDescriptorCollection properties;
        int recordWidth = 100;
        int leftVisibleRecord;
        int initLevel;
        bool filling;

        public VGridControlBase()
        {
            grid = new DataGridView {
                Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, ColumnHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect, MultiSelect = false, BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None,
                EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2
            };
            Controls.Add(grid);
            Size = new Size(300, 200);
            ViewInfo = new BaseViewInfo(this);
            Rows.Changed += (s, e) => Fill();
            grid.CellFormatting += OnCellFormatting;
            grid.CellParsing += OnCellParsing;
            grid.CellValueChanged += OnCellValueChanged;
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.CurrentCellChanged += (s, e) => grid.Invalidate();
            grid.Scroll += (s, e) => UpdateLeftVisibleRecord();
        }

        public VGridRows Rows { get; } = new VGridRows();
        public VGridOptionsBehavior OptionsBehavior { get; } = new VGridOptionsBehavior();
        public BaseViewInfo ViewInfo { get; }

        public event CustomDrawRowHeaderCellEventHandler CustomDrawRowHeaderCell;
        public event CustomDrawRowValueCellEventHandler CustomDrawRowValueCell;
        public event IndexChangedEventHandler LeftVisibleRecordChanged;

        public object DataSource
        {
            get => dataSource;
            set {
                if (bindingList != null)
                    bindingList.ListChanged -= OnListChanged;
                dataSource = value;
                list = value is IListSource ls ? ls.GetList() : value as IList;
                bindingList = list as IBindingList;
                if (bindingList != null)
                    bindingList.ListChanged += OnListChanged;
                properties = list is ITypedList typed ? typed.GetItemProperties(null)
                    : list != null && list.Count > 0 && list[0] != null ? TypeDescriptor.GetProperties(list[0]) : null;
                Fill();
            }
        }

        public BaseRow FocusedRow
        {
            get {
                int row = grid.CurrentCellAddress.Y;
                return row >= 0 && row < grid.RowCount ? grid.Rows[row].Tag as BaseRow : null;
            }
        }

        public int RecordWidth
        {
            get => recordWidth;
            set {
                recordWidth = Math.Max(10, value);
                for (int i = 1; i < grid.ColumnCount; i++)
                    grid.Columns[i].Width = recordWidth;
            }
        }

        public int RowHeaderWidth => grid.ColumnCount > 0 ? grid.Columns[0].Width : 100;

        public int LeftVisibleRecord
        {
            get => leftVisibleRecord;
            set {
                if (value < 0 || value + 1 >= grid.ColumnCount)
                    return;
                try {
                    grid.FirstDisplayedScrollingColumnIndex = value + 1;
                } catch (InvalidOperationException) {
                }
                UpdateLeftVisibleRecord();
            }
        }

        internal int CommonWidth => RowHeaderWidth + recordWidth * Math.Max(0, grid.ColumnCount - 1);

        public void BestFit()
        {
            if (grid.ColumnCount == 0)
                return;
            grid.AutoResizeColumn(0, DataGridViewAutoSizeColumnMode.AllCells);
            for (int i = 1; i < grid.ColumnCount; i++)
                grid.AutoResizeColumn(i, DataGridViewAutoSizeColumnMode.AllCells);
        }

        public void LayoutChanged()
        {
            RecordWidth = recordWidth;
            grid.Invalidate();
        }

        public void BeginInit() { initLevel++; }

        public void EndInit()
        {
            if (initLevel > 0 && --initLevel == 0)
                Fill();
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke((Action)(() => Fill()));
            else
                Fill();
        }

        void UpdateLeftVisibleRecord()
        {
            int index = Math.Max(0, grid.FirstDisplayedScrollingColumnIndex - 1);
            if (index == leftVisibleRecord)
                return;
            leftVisibleRecord = index;
            LeftVisibleRecordChanged?.Invoke(this, new IndexChangedEventArgs(index));
        }

        PropertyDescriptor FindProperty(BaseRow row)
        {
            var name = row?.RowProperties?.FieldName;
            return properties == null || string.IsNullOrEmpty(name) ? null : properties.Find(name, false);
        }

        bool IsReadOnly(BaseRow row)
        {
            var p = FindProperty(row);
            return p == null || p.IsReadOnly || row.RowProperties.ReadOnly == true || !row.AllowFocus;
        }

        // Reads every value again from the bound list.
        void Fill()
        {
            if (initLevel > 0)
                return;
            filling = true;
            try {
                if (grid.IsCurrentCellInEditMode)
                    grid.CancelEdit();
                grid.Rows.Clear();
                grid.Columns.Clear();
                int records = list?.Count ?? 0;
                var header = new DataGridViewTextBoxColumn { ReadOnly = true, Width = 120, Frozen = true, Resizable = OptionsBehavior.ResizeHeaderPanel ? DataGridViewTriState.True : DataGridViewTriState.False };
                grid.Columns.Add(header);
                for (int i = 0; i < records; i++)
                    grid.Columns.Add(new DataGridViewTextBoxColumn { Width = recordWidth, Resizable = OptionsBehavior.ResizeRowValues ? DataGridViewTriState.True : DataGridViewTriState.False });
                grid.AllowUserToResizeRows = OptionsBehavior.ResizeRowHeaders;
                foreach (var row in Rows.Where(r => r != null)) {
                    var props = row.RowProperties;
                    var gridRow = new DataGridViewRow { Tag = row };
                    gridRow.Cells.Add(new DataGridViewTextBoxCell { Value = props?.Caption ?? props?.FieldName ?? string.Empty });
                    var property = FindProperty(row);
                    for (int i = 0; i < records; i++)
                        gridRow.Cells.Add(new DataGridViewTextBoxCell { Value = property == null || list[i] == null ? null : property.GetValue(list[i]) });
                    grid.Rows.Add(gridRow);
                    bool readOnly = IsReadOnly(row);
                    for (int i = 1; i < gridRow.Cells.Count; i++)
                        gridRow.Cells[i].ReadOnly = readOnly;
                }
            } finally {
                filling = false;
            }
        }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            var row = grid.Rows[e.RowIndex].Tag as BaseRow;
            var appearance = new AppearanceObject();
            if (e.ColumnIndex == 0) {
                appearance.Assign(row == FocusedRow ? ViewInfo.PaintAppearance.FocusedRow : ViewInfo.PaintAppearance.RowHeaderPanel);
                CustomDrawRowHeaderCell?.Invoke(this, new CustomDrawRowHeaderCellEventArgs(row, appearance));
            } else {
                appearance.Assign(row == FocusedRow && e.ColumnIndex == grid.CurrentCellAddress.X ? ViewInfo.PaintAppearance.FocusedRecord : ViewInfo.PaintAppearance.RecordValue);
                CustomDrawRowValueCell?.Invoke(this, new CustomDrawRowValueCellEventArgs(row, appearance));
            }
            if (!appearance.BackColor.IsEmpty)
                e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = appearance.BackColor;
            if (!appearance.ForeColor.IsEmpty)
                e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = appearance.ForeColor;
            if (appearance.HasFont)
                e.CellStyle.Font = appearance.Font;
            if (e.ColumnIndex > 0 && e.Value != null && !(e.Value is string)) {
                e.Value = Convert.ToString(e.Value, CultureInfo.CurrentCulture);
                e.FormattingApplied = true;
            }
        }

        void OnCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            var property = FindProperty(grid.Rows[e.RowIndex].Tag as BaseRow);
            if (property == null || !(e.Value is string text))
                return;
            try {
                e.Value = property.PropertyType == typeof(string) ? text : property.Converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
            } catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException || ex is OverflowException) {
                // If the text cannot be converted, this stub quietly puts back the cell's old
                // value. DevExpress by default keeps the editor open and reports the value as
                // invalid.
                e.Value = grid[e.ColumnIndex, e.RowIndex].Value;
            }
            e.ParsingApplied = true;
        }

        void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (filling || e.RowIndex < 0 || e.ColumnIndex < 1)
                return;
            var property = FindProperty(grid.Rows[e.RowIndex].Tag as BaseRow);
            var record = list != null && e.ColumnIndex - 1 < list.Count ? list[e.ColumnIndex - 1] : null;
            if (property != null && record != null && !property.IsReadOnly)
                property.SetValue(record, grid[e.ColumnIndex, e.RowIndex].Value);
        }
    }

    public class VGridControl : VGridControlBase
    {
    }
}
