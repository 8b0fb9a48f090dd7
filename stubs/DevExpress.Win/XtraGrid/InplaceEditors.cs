// Stand-in for the DevExpress grid's in-place editors: stand-in editors made from a column's repository item
// (with their own copy of its items, raising its events with the editor as sender), hosted by DataGridView.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid.Views.Grid
{
    internal interface IInplaceEditor
    {
        void Begin(RepositoryItem item, object value);
        object Value { get; }
    }

    // The parts of IDataGridViewEditingControl that are the same for every in-place editor.
    internal sealed class InplaceState
    {
        public DataGridView Grid;
        public int RowIndex;
        public bool ValueChanged;
        public bool Initializing;

        BaseEdit editor;

        public void Begin(BaseEdit editor, RepositoryItem item, object value)
        {
            this.editor = editor;
            Initializing = true;
            try {
                if (item != null)
                    editor.UseRepositoryItem(item);
                editor.EditValue = value;
                ValueChanged = false;
            } finally {
                Initializing = false;
            }
        }

        // The grid learns of a change before the item's EditValueChanged handlers run (they may post it).
        public void OnEditValueChanged()
        {
            var grid = Grid;
            // Mono does not always hand the grid to the editing control; it is then the editor's parent.
            for (var c = editor?.Parent; grid == null && c != null; c = c.Parent)
                grid = c as DataGridView;
            if (Initializing || grid == null)
                return;
            ValueChanged = true;
            grid.NotifyCurrentCellDirty(true);
        }

        public static bool WantsKey(Keys keyData, bool gridWantsKey, bool dropDownOpen)
        {
            switch (keyData & Keys.KeyCode) {
                case Keys.Up: case Keys.Down: return dropDownOpen || !gridWantsKey;
                case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End: return true;
                default: return !gridWantsKey;
            }
        }
    }

    internal sealed class InplaceComboBoxEdit : ComboBoxEdit, IDataGridViewEditingControl, IInplaceEditor
    {
        readonly InplaceState state = new InplaceState();

        public void Begin(RepositoryItem item, object value) { state.Begin(this, item, value); }
        public object Value => EditValue;
        internal override void OnEditValueChanged() { base.OnEditValueChanged(); state.OnEditValueChanged(); }

        public DataGridView EditingControlDataGridView { get => state.Grid; set => state.Grid = value; }
        public object EditingControlFormattedValue { get => Text; set { } }
        public int EditingControlRowIndex { get => state.RowIndex; set => state.RowIndex = value; }
        public bool EditingControlValueChanged { get => state.ValueChanged; set => state.ValueChanged = value; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
        public bool EditingControlWantsInputKey(Keys keyData, bool gridWantsKey) { return InplaceState.WantsKey(keyData, gridWantsKey, ComboBox.DroppedDown); }
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return Text; }
        public void PrepareEditingControlForEdit(bool selectAll) { }
    }

    internal sealed class InplaceImageComboBoxEdit : ImageComboBoxEdit, IDataGridViewEditingControl, IInplaceEditor
    {
        readonly InplaceState state = new InplaceState();

        public void Begin(RepositoryItem item, object value) { state.Begin(this, item, value); }
        public object Value => EditValue;
        internal override void OnEditValueChanged() { base.OnEditValueChanged(); state.OnEditValueChanged(); }

        public DataGridView EditingControlDataGridView { get => state.Grid; set => state.Grid = value; }
        public object EditingControlFormattedValue { get => Text; set { } }
        public int EditingControlRowIndex { get => state.RowIndex; set => state.RowIndex = value; }
        public bool EditingControlValueChanged { get => state.ValueChanged; set => state.ValueChanged = value; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
        public bool EditingControlWantsInputKey(Keys keyData, bool gridWantsKey) { return InplaceState.WantsKey(keyData, gridWantsKey, ComboBox.DroppedDown); }
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return Text; }
        public void PrepareEditingControlForEdit(bool selectAll) { }
    }

    internal sealed class InplaceButtonEdit : ButtonEdit, IDataGridViewEditingControl, IInplaceEditor
    {
        readonly InplaceState state = new InplaceState();

        public void Begin(RepositoryItem item, object value) { state.Begin(this, item, value); }
        public object Value => EditValue;
        internal override void OnEditValueChanged() { base.OnEditValueChanged(); state.OnEditValueChanged(); }

        public DataGridView EditingControlDataGridView { get => state.Grid; set => state.Grid = value; }
        public object EditingControlFormattedValue { get => Text; set => Text = Convert.ToString(value); }
        public int EditingControlRowIndex { get => state.RowIndex; set => state.RowIndex = value; }
        public bool EditingControlValueChanged { get => state.ValueChanged; set => state.ValueChanged = value; }
        public Cursor EditingPanelCursor => Cursors.IBeam;
        public bool RepositionEditingControlOnValueChange => false;
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
        public bool EditingControlWantsInputKey(Keys keyData, bool gridWantsKey) { return InplaceState.WantsKey(keyData, gridWantsKey, false); }
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return Text; }
        public void PrepareEditingControlForEdit(bool selectAll) { if (selectAll) TextBox?.SelectAll(); }
    }
}
