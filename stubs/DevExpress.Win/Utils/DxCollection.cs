// Stand-in for the DevExpress collection classes behind designer AddRange calls: a plain Collection<T>
// with AddRange, BeginUpdate/EndUpdate and a change notification the owning control listens to.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.Utils
{
    public class DxCollection<T> : Collection<T>
    {
        int updateCount;
        bool changedWhileLocked;

        internal event EventHandler Changed;

        public void AddRange(T[] items)
        {
            if (items == null)
                return;
            BeginUpdate();
            try {
                foreach (var item in items)
                    Add(item);
            } finally {
                EndUpdate();
            }
        }

        public void BeginUpdate() { updateCount++; }

        public void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0 && changedWhileLocked) {
                changedWhileLocked = false;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnItemAdded(item); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnItemAdded(item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }

        protected virtual void OnItemAdded(T item) { }

        protected void OnChanged()
        {
            if (updateCount > 0)
                changedWhileLocked = true;
            else
                Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
