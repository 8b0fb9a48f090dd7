/*
 * Wraps an IList<T> as a read-only grid data source: the constructor stores the list, and every
 * read such as Count, the indexer and enumeration goes straight to it. The grid's columns come
 * from GetItemProperties, which calls the subclass's GetItemPropertiesCore on the first request
 * and then keeps that collection. Changes to the data are announced through ListChanged, either as
 * a full Reset or as one ItemChanged row. Adding, removing, sorting and searching through IList or
 * IBindingList throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace RalleLor.GuardTracker.Client.Utils.ObjectVirtualization
{
    /// <summary>
    /// Read-only grid data source over a list of items: the columns are the property descriptors
    /// the subclass adds in GetItemPropertiesCore, changes are announced through ListChanged.
    /// </summary>
    internal abstract class VirtualListBase<T> : IList, IBindingList, ITypedList, IEnumerable<T>
    {
        /// <summary>
        /// Never null after the constructor; the subclass reaches it through InnerList.
        /// </summary>
        private readonly IList<T> innerList;
        /// <summary>
        /// Null until the first GetItemProperties call, then reused for every later call, so the
        /// columns are fixed from then on.
        /// </summary>
        private PropertyDescriptorCollection itemProperties;

        protected VirtualListBase(IList<T> list)
        {
            // A null list becomes an empty array, so Count is 0 and enumeration yields nothing
            // instead of throwing.
            innerList = list ?? new T[0];
        }

        protected IList<T> InnerList
        {
            get { return innerList; }
        }

        /// <summary>
        /// Adds the column descriptors. Called once, on the first request for the properties, so the
        /// subclass's constructor has run and InnerList is set.
        /// </summary>
        public abstract void GetItemPropertiesCore(List<PropertyDescriptor> list);

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// Reset with index -1 makes bound controls read the whole list again; use it after the
        /// inner list's contents change as a whole.
        /// </summary>
        public void RaiseListChanged()
        {
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// The index is the item's position in InnerList, so only that one row is read again.
        /// </summary>
        protected void RaiseItemChanged(int index)
        {
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        private void OnListChanged(ListChangedEventArgs e)
        {
            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave a null delegate to invoke.
            var handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }

        public int Count
        {
            get { return innerList.Count; }
        }

        public T this[int index]
        {
            get { return innerList[index]; }
        }

        public int IndexOf(T item)
        {
            return innerList.IndexOf(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        #region ITypedList

        /// <summary>
        /// The listAccessors argument is ignored, and every caller gets the same collection; the
        /// true argument makes that collection read-only.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            if (itemProperties == null)
            {
                var list = new List<PropertyDescriptor>();
                GetItemPropertiesCore(list);
                itemProperties = new PropertyDescriptorCollection(list.ToArray(), true);
            }
            return itemProperties;
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            // The list name is the runtime type's name, so each subclass reports its own name.
            return GetType().Name;
        }

        #endregion

        #region IList

        object IList.this[int index]
        {
            get { return innerList[index]; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Read-only and fixed-size tell bound controls not to offer adding or removing rows.
        /// </summary>
        bool IList.IsReadOnly
        {
            get { return true; }
        }

        bool IList.IsFixedSize
        {
            get { return true; }
        }

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        bool IList.Contains(object value)
        {
            // The `is` test is false for null and for any other type, so such a value gives false
            // without reaching the inner list.
            return value is T && innerList.Contains((T)value);
        }

        int IList.IndexOf(object value)
        {
            return value is T ? innerList.IndexOf((T)value) : -1;
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            // Copies item by item from position index onward: with 3 items and index 2 the items
            // land in slots 2, 3 and 4.
            for (int i = 0; i < innerList.Count; i++)
                array.SetValue(innerList[i], index + i);
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            // The list itself serves as the lock object.
            get { return this; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        #endregion

        #region IBindingList

        bool IBindingList.AllowNew
        {
            get { return false; }
        }

        /// <summary>
        /// Cell edits reach the items through the column descriptors' SetValue, not through the
        /// IList indexer, whose setter throws.
        /// </summary>
        bool IBindingList.AllowEdit
        {
            get { return true; }
        }

        bool IBindingList.AllowRemove
        {
            get { return false; }
        }

        /// <summary>
        /// True because ListChanged is raised by RaiseListChanged and RaiseItemChanged.
        /// </summary>
        bool IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        bool IBindingList.SupportsSearching
        {
            get { return false; }
        }

        bool IBindingList.SupportsSorting
        {
            get { return false; }
        }

        /// <summary>
        /// No sorting is kept, so IsSorted is false, SortProperty is null and SortDirection is a
        /// fixed Ascending.
        /// </summary>
        bool IBindingList.IsSorted
        {
            get { return false; }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { return null; }
        }

        ListSortDirection IBindingList.SortDirection
        {
            get { return ListSortDirection.Ascending; }
        }

        object IBindingList.AddNew()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// No indexes are kept, so AddIndex and RemoveIndex have nothing to do.
        /// </summary>
        void IBindingList.AddIndex(PropertyDescriptor property)
        {
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
        }

        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
