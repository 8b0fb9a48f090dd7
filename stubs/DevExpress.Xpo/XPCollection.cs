// Replacement of XPO's collections (DevExpress.Xpo: XPCollection<T>, SortProperty,
// SortingCollection, XPCollectionChangedEventArgs, XPCollectionChangedType), written for this
// tree. A collection loads lazily on first access, so Criteria, Sorting and TopReturnedObjects
// set after the constructor apply. Three kinds: a query over a class (criteria in SQL), an
// association collection of an object, and a view over another collection (filtered in memory).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public sealed class SortProperty
    {
        public SortProperty(string propertyName, SortingDirection direction)
        {
            PropertyName = (propertyName ?? string.Empty).Trim().TrimStart('[').TrimEnd(']');
            Direction = direction;
        }

        /// <summary>Property or path ("Person.Surname"), without brackets.</summary>
        public string PropertyName { get; }

        public SortingDirection Direction { get; }
    }

    public sealed class SortingCollection : Collection<SortProperty>
    {
        internal event EventHandler Changed;

        protected override void InsertItem(int index, SortProperty item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, SortProperty item)
        {
            base.SetItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// This stub has only AfterAdd and AfterRemove, and XPCollection raises them only after the
    /// list has changed. XPO's XPCollectionChangedType also has BeforeAdd and BeforeRemove, which
    /// are raised before the change.
    /// </summary>
    public enum XPCollectionChangedType
    {
        AfterAdd,
        AfterRemove
    }

    public class XPCollectionChangedEventArgs : EventArgs
    {
        public XPCollectionChangedEventArgs(XPCollectionChangedType collectionChangedType, object changedObject)
        {
            CollectionChangedType = collectionChangedType;
            ChangedObject = changedObject;
        }

        public XPCollectionChangedType CollectionChangedType { get; }

        public object ChangedObject { get; }
    }

    public delegate void XPCollectionChangedEventHandler(object sender, XPCollectionChangedEventArgs e);

    /// <summary>What the session needs of a collection whatever its item type.</summary>
    internal interface IXPCollectionInternal
    {
        bool IsLoaded { get; }

        IEnumerable<XPBaseObject> Objects { get; }

        bool ContainsObject(XPBaseObject obj);

        /// <summary>Adds an item to a loaded collection, without linking it.</summary>
        void AddLoaded(XPBaseObject obj);

        /// <summary>Removes an item from a loaded collection, without unlinking it.</summary>
        void RemoveLoaded(XPBaseObject obj);

        void NotifyItemChanged(XPBaseObject obj);

        /// <summary>Forgets the items; the next access loads them again.</summary>
        void Reset();
    }

    internal static class XPCollectionFactory
    {
        internal static IXPCollectionInternal CreateAssociation(Type itemType, Session session, XPBaseObject owner, XPMemberInfo member)
        {
            return (IXPCollectionInternal)Activator.CreateInstance(typeof(XPCollection<>).MakeGenericType(itemType),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { session, owner, member }, null);
        }
    }

    public class XPCollection<T> : IList, IBindingList, ICollection<T>, IXPCollectionInternal
        where T : class
    {
        private readonly Session session;
        private readonly bool inTransaction;
        private readonly XPBaseObject owner;
        private readonly XPMemberInfo member;
        private readonly XPCollection<T> source;
        private readonly bool isView;
        private CriteriaOperator criteria;
        private CriteriaOperator filter;
        private int topReturnedObjects;
        private List<T> items;

        /// <summary>Committed objects of T matching Criteria.</summary>
        public XPCollection(Session session)
        {
            this.session = session ?? throw new ArgumentNullException(nameof(session));
            Sorting.Changed += SortingChanged;
        }

        public XPCollection(PersistentCriteriaEvaluationBehavior criteriaEvaluationBehavior, Session session)
            : this(criteriaEvaluationBehavior, session, null)
        {
        }

        /// <summary>InTransaction: also the unit of work's new and changed objects, not the deleted ones.</summary>
        public XPCollection(PersistentCriteriaEvaluationBehavior criteriaEvaluationBehavior, Session session, CriteriaOperator condition)
            : this(session)
        {
            inTransaction = criteriaEvaluationBehavior == PersistentCriteriaEvaluationBehavior.InTransaction;
            criteria = condition;
        }

        /// <summary>The objects of <paramref name="originalCollection"/> in <paramref name="session"/>, filtered in memory.</summary>
        public XPCollection(Session session, XPCollection<T> originalCollection, CriteriaOperator filter)
            : this(session)
        {
            source = originalCollection;
            this.filter = filter;
            isView = true;
        }

        public XPCollection(XPCollection<T> originalCollection, CriteriaOperator filter)
            : this(originalCollection.Session, originalCollection, filter)
        {
        }

        public XPCollection(XPCollection<T> originalCollection)
            : this(originalCollection.Session, originalCollection, null)
        {
        }

        internal XPCollection(Session session, XPBaseObject owner, XPMemberInfo member)
            : this(session)
        {
            this.owner = owner;
            this.member = member;
        }

        public event XPCollectionChangedEventHandler CollectionChanged;

        public event ListChangedEventHandler ListChanged;

        public Session Session
        {
            get { return session; }
        }

        public CriteriaOperator Criteria
        {
            get { return criteria; }
            set
            {
                criteria = value;
                ResetItems();
            }
        }

        /// <summary>The in-memory filter given to a view collection.</summary>
        public CriteriaOperator Filter
        {
            get { return filter; }
        }

        /// <summary>Row limit; 0 means none.</summary>
        public int TopReturnedObjects
        {
            get { return topReturnedObjects; }
            set
            {
                topReturnedObjects = value;
                ResetItems();
            }
        }

        public SortingCollection Sorting { get; } = new SortingCollection();

        public int Count
        {
            get { return Items.Count; }
        }

        public T this[int index]
        {
            get { return Items[index]; }
        }

        private List<T> Items
        {
            get
            {
                if (items == null)
                    Load();
                return items;
            }
        }

        private void Load()
        {
            List<XPBaseObject> loaded;
            if (isView)
                loaded = source.Items.Select(o => session.GetObjectInSession((XPBaseObject)(object)o)).ToList();
            else if (owner != null)
                loaded = session.LoadAssociation(owner, member);
            else
                loaded = session.QueryObjects(XPClassInfo.Get(typeof(T)), criteria, Sorting, topReturnedObjects, inTransaction);
            IEnumerable<T> result = loaded.Cast<T>();
            if (filter != null)
                result = result.Where(o => CriteriaEvaluator.Fit(o, filter));
            List<T> list = result.ToList();
            if ((isView || owner != null) && Sorting.Count > 0)
                list = StableSort(list);
            items = list;
            session.RegisterLoadedCollection(this);
        }

        private List<T> StableSort(List<T> list)
        {
            Comparison<T> comparison = CriteriaEvaluator.GetComparison<T>(Sorting);
            return list.Select((item, index) => new KeyValuePair<int, T>(index, item))
                .OrderBy(p => p, Comparer<KeyValuePair<int, T>>.Create((a, b) =>
                {
                    int c = comparison(a.Value, b.Value);
                    return c != 0 ? c : a.Key.CompareTo(b.Key);
                }))
                .Select(p => p.Value)
                .ToList();
        }

        private void SortingChanged(object sender, EventArgs e)
        {
            if (items == null)
                return;
            if (owner == null && !isView && topReturnedObjects > 0)
            {
                ResetItems();
                return;
            }
            items = StableSort(items);
            RaiseListChanged(ListChangedType.Reset, -1);
        }

        private void ResetItems()
        {
            if (items == null)
                return;
            items = null;
            RaiseListChanged(ListChangedType.Reset, -1);
        }

        /// <summary>Forgets the loaded objects; the next access reads them again.</summary>
        public void Reload()
        {
            items = null;
            RaiseListChanged(ListChangedType.Reset, -1);
        }

        /// <summary>Adds an object; in an association collection this links it to the owner.</summary>
        public int Add(T newObject)
        {
            int index = Items.IndexOf(newObject);
            if (index >= 0)
                return index;
            items.Add(newObject);
            index = items.Count - 1;
            RaiseAdded(newObject, index);
            if (owner != null)
                session.Link(owner, member, (XPBaseObject)(object)newObject, true);
            return index;
        }

        public void AddRange(IEnumerable<T> newObjects)
        {
            foreach (T obj in newObjects.ToList())
                Add(obj);
        }

        /// <summary>Removes an object; in an association collection this unlinks it from the owner.</summary>
        public bool Remove(T theObject)
        {
            int index = Items.IndexOf(theObject);
            if (index < 0)
                return false;
            items.RemoveAt(index);
            RaiseRemoved(theObject, index);
            if (owner != null)
                session.Link(owner, member, (XPBaseObject)(object)theObject, false);
            return true;
        }

        public int IndexOf(T theObject)
        {
            return Items.IndexOf(theObject);
        }

        public bool Contains(T theObject)
        {
            return Items.Contains(theObject);
        }

        public void Clear()
        {
            foreach (T obj in Items.ToList())
                Remove(obj);
        }

        public void Insert(int index, T theObject)
        {
            int added = Add(theObject);
            if (added != index && index >= 0 && index < items.Count)
            {
                items.RemoveAt(added);
                items.Insert(index, theObject);
                RaiseListChanged(ListChangedType.Reset, -1);
            }
        }

        public void RemoveAt(int index)
        {
            Remove(Items[index]);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)Items.ToArray()).GetEnumerator();
        }

        private void RaiseAdded(T obj, int index)
        {
            CollectionChanged?.Invoke(this, new XPCollectionChangedEventArgs(XPCollectionChangedType.AfterAdd, obj));
            RaiseListChanged(ListChangedType.ItemAdded, index);
        }

        private void RaiseRemoved(T obj, int index)
        {
            CollectionChanged?.Invoke(this, new XPCollectionChangedEventArgs(XPCollectionChangedType.AfterRemove, obj));
            RaiseListChanged(ListChangedType.ItemDeleted, index);
        }

        private void RaiseListChanged(ListChangedType type, int index)
        {
            ListChanged?.Invoke(this, new ListChangedEventArgs(type, index));
        }

        #region IXPCollectionInternal

        bool IXPCollectionInternal.IsLoaded
        {
            get { return items != null; }
        }

        void IXPCollectionInternal.Reset()
        {
            ResetItems();
        }

        IEnumerable<XPBaseObject> IXPCollectionInternal.Objects
        {
            get { return Items.Cast<XPBaseObject>().ToList(); }
        }

        bool IXPCollectionInternal.ContainsObject(XPBaseObject obj)
        {
            return items != null && items.Contains(obj as T);
        }

        void IXPCollectionInternal.AddLoaded(XPBaseObject obj)
        {
            if (items == null || !(obj is T item) || items.Contains(item))
                return;
            items.Add(item);
            RaiseAdded(item, items.Count - 1);
        }

        void IXPCollectionInternal.RemoveLoaded(XPBaseObject obj)
        {
            int index = items == null || !(obj is T item) ? -1 : items.IndexOf(item);
            if (index < 0)
                return;
            items.RemoveAt(index);
            RaiseRemoved((T)(object)obj, index);
        }

        void IXPCollectionInternal.NotifyItemChanged(XPBaseObject obj)
        {
            int index = items == null || !(obj is T item) ? -1 : items.IndexOf(item);
            if (index >= 0)
                RaiseListChanged(ListChangedType.ItemChanged, index);
        }

        #endregion

        #region IList, ICollection<T>

        object IList.this[int index]
        {
            get { return Items[index]; }
            set
            {
                RemoveAt(index);
                Insert(index, (T)value);
            }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        int IList.Add(object value)
        {
            return Add((T)value);
        }

        bool IList.Contains(object value)
        {
            return value is T item && Contains(item);
        }

        int IList.IndexOf(object value)
        {
            return value is T item ? IndexOf(item) : -1;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        void IList.Remove(object value)
        {
            if (value is T item)
                Remove(item);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)Items).CopyTo(array, index);
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IBindingList

        bool IBindingList.AllowEdit
        {
            get { return true; }
        }

        bool IBindingList.AllowNew
        {
            get { return !typeof(T).IsAbstract; }
        }

        bool IBindingList.AllowRemove
        {
            get { return true; }
        }

        bool IBindingList.IsSorted
        {
            get { return Sorting.Count > 0; }
        }

        ListSortDirection IBindingList.SortDirection
        {
            get { return Sorting.Count > 0 && Sorting[0].Direction == SortingDirection.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending; }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { return Sorting.Count > 0 ? TypeDescriptor.GetProperties(typeof(T))[Sorting[0].PropertyName] : null; }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        bool IBindingList.SupportsSearching
        {
            get { return true; }
        }

        bool IBindingList.SupportsSorting
        {
            get { return true; }
        }

        /// <summary>Creates a T in the collection's unit of work and adds it.</summary>
        object IBindingList.AddNew()
        {
            var obj = (T)Activator.CreateInstance(typeof(T), session);
            Add(obj);
            return obj;
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            Sorting.Clear();
            Sorting.Add(new SortProperty(property.Name, direction == ListSortDirection.Descending ? SortingDirection.Descending : SortingDirection.Ascending));
        }

        void IBindingList.RemoveSort()
        {
            Sorting.Clear();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            List<T> list = Items;
            for (int i = 0; i < list.Count; i++)
                if (Equals(property.GetValue(list[i]), key))
                    return i;
            return -1;
        }

        #endregion
    }
}
