// Stand-in for DevExpress ListBoxControl and CheckedListBoxControl: a hosted ListBox / CheckedListBox showing
// the Items or the bound DataSource, with CustomItemDisplayText for the shown text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public class CustomItemDisplayTextEventArgs : EventArgs
    {
        public CustomItemDisplayTextEventArgs(object item, string displayText) { Item = item; DisplayText = displayText; }
        public object Item { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomItemDisplayTextEventHandler(object sender, CustomItemDisplayTextEventArgs e);

    public class BaseListBoxControl : BaseStyleControl
    {
        // What the hosted list shows for one source item.
        internal sealed class Entry
        {
            public Entry(object item, string text) { Item = item; Text = text; }
            public object Item { get; }
            public string Text { get; }
            public override string ToString() { return Text; }
        }

        object dataSource;
        IBindingList boundList;
        BorderStyles borderStyle;

        public BaseListBoxControl()
        {
            ListBox = CreateListBox();
            ListBox.IntegralHeight = false;
            HostInner(ListBox);
            ListBox.SelectedIndexChanged += (s, e) => { if (!Rebuilding) SelectedIndexChanged?.Invoke(this, EventArgs.Empty); };
            ItemsCore = CreateItems();
            ItemsCore.Changed += (s, e) => { if (dataSource == null) Rebuild(); };
            ViewInfo = new BaseListBoxViewInfo(ListBox);
            Size = new Size(120, 95);
        }

        internal ListBox ListBox { get; }
        internal bool Rebuilding { get; private set; }
        internal ListBoxItemCollection ItemsCore { get; }

        internal virtual ListBox CreateListBox() { return new ListBox(); }
        internal virtual ListBoxItemCollection CreateItems() { return new ListBoxItemCollection(); }

        protected BaseListBoxViewInfo ViewInfo { get; }

        public BorderStyles BorderStyle
        {
            get => borderStyle;
            set { borderStyle = value; ListBox.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        }

        public object DataSource
        {
            get => dataSource;
            set {
                if (boundList != null)
                    boundList.ListChanged -= OnBoundListChanged;
                dataSource = value;
                boundList = SourceList as IBindingList;
                if (boundList != null)
                    boundList.ListChanged += OnBoundListChanged;
                Rebuild();
            }
        }

        public event EventHandler SelectedIndexChanged;
        public event CustomItemDisplayTextEventHandler CustomItemDisplayText;

        public int ItemCount => ListBox.Items.Count;

        public int SelectedIndex
        {
            get => ListBox.SelectedIndex;
            set => ListBox.SelectedIndex = value >= -1 && value < ListBox.Items.Count ? value : -1;
        }

        public object SelectedItem
        {
            get => (ListBox.SelectedItem as Entry)?.Item;
            set => SelectedIndex = IndexOf(value);
        }

        public void ForceInitialize() { Rebuild(); }

        IList SourceList
        {
            get {
                if (dataSource == null)
                    return ItemsCore;
                if (dataSource is IListSource ls)
                    return ls.GetList();
                return dataSource as IList ?? new ArrayList();
            }
        }

        internal int IndexOf(object item)
        {
            for (int i = 0; i < ListBox.Items.Count; i++)
                if (Equals(((Entry)ListBox.Items[i]).Item, item))
                    return i;
            return -1;
        }

        internal object ItemAt(int index) { return ((Entry)ListBox.Items[index]).Item; }

        void OnBoundListChanged(object sender, ListChangedEventArgs e) { Rebuild(); }

        internal void Rebuild()
        {
            var selected = SelectedItem;
            Rebuilding = true;
            try {
                ListBox.BeginUpdate();
                ListBox.Items.Clear();
                foreach (var item in SourceList) {
                    // The shown text is asked for once per rebuild and kept in the Entry, so a
                    // handler's later change shows only after the next rebuild; DevExpress raises
                    // CustomItemDisplayText whenever it draws an item.
                    var args = new CustomItemDisplayTextEventArgs(item, Convert.ToString(item) ?? string.Empty);
                    CustomItemDisplayText?.Invoke(this, args);
                    ListBox.Items.Add(new Entry(item, args.DisplayText ?? string.Empty));
                }
                OnRebuilt();
                ListBox.EndUpdate();
                if (selected != null)
                    ListBox.SelectedIndex = IndexOf(selected);
            } finally {
                Rebuilding = false;
            }
        }

        internal virtual void OnRebuilt() { }
    }

    public class ListBoxControl : BaseListBoxControl
    {
        public ListBoxItemCollection Items => ItemsCore;
    }

    public class BaseCheckedListBoxControl : ListBoxControl, ISupportInitialize
    {
        /// <summary>
        /// Both calls do nothing here, so items show as soon as they are added, unlike DevExpress,
        /// which holds back initialization until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    // Items added with a check state keep it in their CheckedListBoxItem; CheckedItems yields the checked values.
    public class CheckedListBoxControl : BaseCheckedListBoxControl
    {
        public CheckedListBoxControl()
        {
            CheckedList.CheckOnClick = true;
            CheckedList.ItemCheck += OnListItemCheck;
            CheckedItems = new CheckedItemCollection(this);
        }

        CheckedListBox CheckedList => (CheckedListBox)ListBox;

        internal override ListBox CreateListBox() { return new CheckedListBox(); }
        internal override ListBoxItemCollection CreateItems() { return new CheckedListBoxItemCollection(); }

        public new CheckedListBoxItemCollection Items => (CheckedListBoxItemCollection)ItemsCore;

        public CheckedItemCollection CheckedItems { get; }

        public event Controls.ItemCheckEventHandler ItemCheck;

        public void CheckAll() { SetAll(true); }
        public void UnCheckAll() { SetAll(false); }

        void SetAll(bool value)
        {
            for (int i = 0; i < CheckedList.Items.Count; i++)
                SetItemChecked(i, value);
        }

        public void SetItemChecked(int index, bool value)
        {
            if (index >= 0 && index < CheckedList.Items.Count)
                CheckedList.SetItemChecked(index, value);
        }

        internal IEnumerable<object> GetCheckedValues()
        {
            for (int i = 0; i < CheckedList.Items.Count; i++) {
                if (!CheckedList.GetItemChecked(i))
                    continue;
                var item = ItemAt(i);
                yield return item is ListBoxItem li ? li.Value : item;
            }
        }

        internal override void OnRebuilt()
        {
            for (int i = 0; i < CheckedList.Items.Count; i++)
                if (ItemAt(i) is CheckedListBoxItem item)
                    CheckedList.SetItemCheckState(i, item.CheckState);
        }

        void OnListItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if (e.Index < 0 || e.Index >= CheckedList.Items.Count)
                return;
            if (Rebuilding)
                return;
            if (ItemAt(e.Index) is CheckedListBoxItem item) {
                if (!item.Enabled) {
                    e.NewValue = e.CurrentValue;
                    return;
                }
                item.CheckState = e.NewValue;
            }
            // This runs inside the WinForms ItemCheck, before the box changes, so CheckedItems
            // read in a handler still gives the old state; DevExpress raises ItemCheck after the
            // state has changed.
            ItemCheck?.Invoke(this, new Controls.ItemCheckEventArgs(e.Index, e.NewValue));
        }
    }

    public class CheckedItemCollection : IEnumerable
    {
        readonly CheckedListBoxControl owner;

        internal CheckedItemCollection(CheckedListBoxControl owner) { this.owner = owner; }

        public IEnumerator GetEnumerator() { return owner.GetCheckedValues().GetEnumerator(); }
    }
}
