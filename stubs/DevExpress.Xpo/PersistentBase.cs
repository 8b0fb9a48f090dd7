// Replacement of XPO's persistent base classes (DevExpress.Xpo: XPBaseObject, XPObject), written
// for this tree. An object carries its own persistence state (key, new/deleted marks, version,
// delayed slots, association collections); its Session tracks and stores it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public abstract class XPBaseObject
    {
        private readonly Session session;
        private XPClassInfo classInfo;
        private Dictionary<string, DelayedSlot> delayed;
        private Dictionary<string, IXPCollectionInternal> collections;

        /// <summary>Row key; a new object carries a unique negative key until its first commit.</summary>
        internal int Key;
        internal bool IsNew;
        internal bool IsDeletedMark;
        internal bool Loading;
        /// <summary>OptimisticLockField as loaded (or written) by this object's session.</summary>
        internal int? Version;
        /// <summary>Names of the persistent members changed since the last commit.</summary>
        internal HashSet<string> ChangedMembers;
        internal bool AllMembersChanged;
        /// <summary>The last known value of each association reference, to keep collections in step.</summary>
        internal Dictionary<XPMemberInfo, object> AssociationSnapshot;

        /// <summary>
        /// Loading (the session builds it from a row): IsLoading is true and AfterConstruction is not
        /// called. New: the object joins the session's objects to save and AfterConstruction runs.
        /// </summary>
        protected XPBaseObject(Session session)
        {
            this.session = session ?? throw new ArgumentNullException(nameof(session));
            if (session.TakeConstructionForLoad(this))
            {
                Loading = true;
            }
            else
            {
                session.RegisterNewObject(this);
                AfterConstruction();
            }
        }

        [Browsable(false)]
        public Session Session
        {
            get { return session; }
        }

        [Browsable(false)]
        public bool IsLoading
        {
            get { return Loading; }
        }

        internal XPClassInfo ClassInfo
        {
            get { return classInfo ?? (classInfo = XPClassInfo.Get(GetType())); }
        }

        public virtual void AfterConstruction()
        {
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void OnDeleting()
        {
        }

        protected virtual void OnDeleted()
        {
        }

        internal void RaiseLoaded()
        {
            OnLoaded();
        }

        internal void RaiseChanged(string propertyName)
        {
            OnChanged(propertyName, null, null);
        }

        internal void RaiseDeleting()
        {
            OnDeleting();
        }

        internal void RaiseDeleted()
        {
            OnDeleted();
        }

        /// <summary>Stores a new value in the caller's field; outside loading a change is reported.</summary>
        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue))
                return false;
            T oldValue = propertyValueHolder;
            propertyValueHolder = newValue;
            if (!Loading)
                OnChanged(propertyName, oldValue, newValue);
            return true;
        }

        /// <summary>The whole object changed.</summary>
        protected void OnChanged()
        {
            OnChanged(null, null, null);
        }

        protected void OnChanged(string propertyName)
        {
            OnChanged(propertyName, null, null);
        }

        /// <summary>Marks the object changed in its session (nothing while loading).</summary>
        protected virtual void OnChanged(string propertyName, object oldValue, object newValue)
        {
            if (!Loading)
                session.OnObjectChanged(this, propertyName);
        }

        protected T GetDelayedPropertyValue<T>(string propertyName)
        {
            return (T)LoadDelayed(propertyName);
        }

        protected void SetDelayedPropertyValue<T>(string propertyName, T value)
        {
            DelayedSlot slot = GetSlot(propertyName);
            object newValue = value;
            bool same = slot.Loaded
                ? ReferenceEquals(slot.Value, newValue) || (!(newValue is XPBaseObject) && Equals(slot.Value, newValue))
                : newValue == null ? slot.Key == null : newValue is XPBaseObject target && slot.Key == target.Key;
            object oldValue = slot.Loaded ? slot.Value : null;
            slot.Value = newValue;
            slot.Loaded = true;
            if (!same && !Loading)
                OnChanged(propertyName, oldValue, newValue);
        }

        /// <summary>
        /// The key a delayed reference stores, read without loading the referenced object; null
        /// when there is none.
        /// </summary>
        public int? GetDelayedPropertyKey(string propertyName)
        {
            DelayedSlot slot = GetSlot(propertyName);
            return slot.Loaded ? (slot.Value as XPBaseObject)?.Key : slot.Key;
        }

        internal object LoadDelayed(string propertyName)
        {
            DelayedSlot slot = GetSlot(propertyName);
            if (!slot.Loaded)
            {
                XPMemberInfo member = ClassInfo.FindMember(propertyName);
                slot.Value = slot.Key == null ? null : session.GetObjectByKey(member.ReferenceType, slot.Key.Value);
                slot.Loaded = true;
            }
            return slot.Value;
        }

        internal DelayedSlot GetSlot(string propertyName)
        {
            if (delayed == null)
                delayed = new Dictionary<string, DelayedSlot>();
            if (!delayed.TryGetValue(propertyName, out DelayedSlot slot))
            {
                slot = new DelayedSlot { Loaded = IsNew };
                delayed.Add(propertyName, slot);
            }
            return slot;
        }

        /// <summary>The association collection of this object; the same instance for its whole life.</summary>
        protected XPCollection<T> GetCollection<T>(string propertyName)
            where T : class
        {
            return (XPCollection<T>)GetCollection(ClassInfo.FindMember(propertyName)
                ?? throw new InvalidOperationException(propertyName + " is not an association collection of " + GetType().Name));
        }

        internal IXPCollectionInternal GetCollection(XPMemberInfo member)
        {
            if (collections == null)
                collections = new Dictionary<string, IXPCollectionInternal>();
            if (!collections.TryGetValue(member.Name, out IXPCollectionInternal collection))
            {
                collection = XPCollectionFactory.CreateAssociation(member.ReferenceType, session, this, member);
                collections.Add(member.Name, collection);
            }
            return collection;
        }

        /// <summary>The collection if it exists and is loaded, else null.</summary>
        internal IXPCollectionInternal FindLoadedCollection(XPMemberInfo member)
        {
            if (collections != null && collections.TryGetValue(member.Name, out IXPCollectionInternal collection) && collection.IsLoaded)
                return collection;
            return null;
        }

        /// <summary>Reads the object again from the store, dropping its uncommitted changes.</summary>
        public void Reload()
        {
            session.ReloadObject(this);
        }

        /// <summary>Deletes the object and its aggregated objects at the next commit.</summary>
        public void Delete()
        {
            session.Delete(this);
        }

        internal void ResetCollections()
        {
            if (collections != null)
                foreach (IXPCollectionInternal collection in collections.Values)
                    collection.Reset();
        }

        internal void ResetDelayed()
        {
            delayed = null;
        }
    }

    internal sealed class DelayedSlot
    {
        internal int? Key;
        internal bool Loaded;
        internal object Value;
    }

    public abstract class XPObject : XPBaseObject
    {
        protected XPObject(Session session)
            : base(session)
        {
        }

        /// <summary>The row key (column OID).</summary>
        public int Oid
        {
            get { return Key; }
        }
    }
}
