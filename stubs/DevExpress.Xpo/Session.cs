// Replacement of XPO's Session and UnitOfWork (DevExpress.Xpo: Session, UnitOfWork,
// PersistentCriteriaEvaluationBehavior, IdentityMapBehavior, LockingOption), written for this
// tree. A session keeps one object per (class, key) (identity map), tracks new, changed and
// deleted objects and the links of many-to-many associations, and stores them all in one
// transaction on CommitChanges. Loading is in SessionLoad.cs, storing in SessionCommit.cs,
// nested units of work in NestedUnitOfWork.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;

namespace DevExpress.Xpo
{
    public enum PersistentCriteriaEvaluationBehavior
    {
        /// <summary>Only what is stored.</summary>
        BeforeTransaction,
        /// <summary>Also the session's new and changed objects, without the deleted ones.</summary>
        InTransaction
    }

    public enum IdentityMapBehavior
    {
        /// <summary>Unchanged loaded objects may be collected when nothing else holds them.</summary>
        Weak,
        /// <summary>Loaded objects stay for the session's life.</summary>
        Strong
    }

    public enum LockingOption
    {
        /// <summary>Rows are written without checking OptimisticLockField.</summary>
        None,
        /// <summary>An update or delete of a row changed by someone else throws LockingException.</summary>
        Optimistic
    }

    public class UnitOfWork : Session
    {
        public UnitOfWork(IDataLayer layer)
            : base(layer)
        {
        }

        internal UnitOfWork(Session parent)
            : base(parent)
        {
        }
    }

    public partial class Session : IDisposable
    {
        private static int lastTemporaryKey;

        private readonly Dictionary<XPClassInfo, Dictionary<int, object>> identityMap = new Dictionary<XPClassInfo, Dictionary<int, object>>();
        private readonly HashSet<XPBaseObject> objectsToSaveSet = new HashSet<XPBaseObject>(ReferenceComparer.Instance);
        private readonly HashSet<XPBaseObject> objectsToDeleteSet = new HashSet<XPBaseObject>(ReferenceComparer.Instance);
        private readonly List<WeakReference> loadedCollections = new List<WeakReference>();
        private int loadedCollectionsPruneAt = 64;

        /// <summary>New and changed objects, in the order they became so.</summary>
        internal readonly List<XPBaseObject> ObjectsToSave = new List<XPBaseObject>();
        internal readonly List<XPBaseObject> ObjectsToDelete = new List<XPBaseObject>();
        /// <summary>Many-to-many links added (true) or removed (false) since the last commit.</summary>
        internal readonly Dictionary<LinkKey, bool> PendingLinks = new Dictionary<LinkKey, bool>();

        public Session(IDataLayer layer)
        {
            DataLayer = layer ?? throw new ArgumentNullException(nameof(layer));
        }

        internal Session(Session parent)
        {
            DataLayer = parent.DataLayer;
            IdentityMapBehavior = IdentityMapBehavior.Strong;
            LockingOption = parent.LockingOption;
        }

        internal IDataLayer DataLayer { get; }

        internal XPDictionary Dictionary
        {
            get { return DataLayer.Dictionary; }
        }

        internal ConnectionProviderSql Store
        {
            get { return ((BaseDataLayer)DataLayer).Store; }
        }

        public IdentityMapBehavior IdentityMapBehavior { get; set; }

        public LockingOption LockingOption { get; set; } = LockingOption.Optimistic;

        #region Schema

        /// <summary>Creates the missing tables, columns and indexes of the assemblies' persistent classes.</summary>
        public void UpdateSchema(params Assembly[] assemblies)
        {
            ConnectionProviderSql store = Store;
            if (store.AutoCreateOption == AutoCreateOption.SchemaAlreadyExists)
                return;
            lock (store.SyncRoot)
            {
                Providers.SqlGenerator.UpdateSchema(store, Dictionary.CollectClassInfos(false, assemblies));
                foreach (Assembly assembly in assemblies)
                    store.CheckedAssemblies.Add(assembly);
            }
        }

        /// <summary>Adds the XPObjectType rows (type marks) of the assemblies' persistent classes.</summary>
        public void CreateObjectTypeRecords(params Assembly[] assemblies)
        {
            foreach (XPClassInfo classInfo in Dictionary.CollectClassInfos(false, assemblies).Where(c => !c.ClassType.IsAbstract))
                Store.GetObjectTypeId(classInfo);
        }

        /// <summary>With DatabaseAndSchema, the first use of a class creates its assembly's tables.</summary>
        internal void EnsureSchema(XPClassInfo classInfo)
        {
            ConnectionProviderSql store = Store;
            if (store.AutoCreateOption != AutoCreateOption.DatabaseAndSchema)
                return;
            Assembly assembly = classInfo.ClassType.Assembly;
            lock (store.SyncRoot)
            {
                if (store.CheckedAssemblies.Add(assembly))
                    Providers.SqlGenerator.UpdateSchema(store, Dictionary.CollectClassInfos(false, assembly));
            }
        }

        #endregion

        #region Public API

        public object FindObject(PersistentCriteriaEvaluationBehavior criteriaEvaluationBehavior, Type classType, CriteriaOperator criteria)
        {
            return QueryObjects(XPClassInfo.Get(classType), criteria, null, 0,
                criteriaEvaluationBehavior == PersistentCriteriaEvaluationBehavior.InTransaction).FirstOrDefault();
        }

        /// <summary>The object of the class (or a subclass) with the key, or null.</summary>
        public object GetObjectByKey(Type classType, object id)
        {
            XPClassInfo classInfo = XPClassInfo.Get(classType);
            int key = Convert.ToInt32(id);
            XPBaseObject obj = FindInMap(classInfo.Root, key) ?? LoadObjectByKey(classInfo, key);
            return obj != null && classType.IsInstanceOfType(obj) ? obj : null;
        }

        public T GetObjectByKey<T>(object id)
        {
            return (T)GetObjectByKey(typeof(T), id);
        }

        public Task CommitChangesAsync(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return Task.FromCanceled(cancellationToken);
            try
            {
                CommitChanges();
                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                return Task.FromException(ex);
            }
        }

        /// <summary>A unit of work whose commit goes into this session only.</summary>
        public NestedUnitOfWork BeginNestedUnitOfWork()
        {
            return new NestedUnitOfWork(this);
        }

        public ICollection GetObjectsToSave()
        {
            return ObjectsToSave.ToList();
        }

        public ICollection GetObjectsToDelete()
        {
            return ObjectsToDelete.ToList();
        }

        public bool IsObjectMarkedDeleted(object theObject)
        {
            return theObject is XPBaseObject obj && objectsToDeleteSet.Contains(obj);
        }

        /// <summary>Forgets the loaded objects that have no pending change.</summary>
        public void DropIdentityMap()
        {
            identityMap.Clear();
            foreach (XPBaseObject obj in ObjectsToSave.Concat(ObjectsToDelete))
                AddToMap(obj);
        }

        /// <summary>
        /// Deleted rows are removed at commit (no deferred deletion mark is kept), so there is
        /// nothing left to purge.
        /// </summary>
        public void PurgeDeletedObjects()
        {
        }

        /// <summary>Loads the named collections (and delayed properties) of the objects now.</summary>
        public void PreFetch<T>(IEnumerable<T> objects, params string[] propertyNames)
        {
            foreach (XPBaseObject obj in objects.OfType<XPBaseObject>())
            {
                foreach (string name in propertyNames)
                {
                    XPMemberInfo member = obj.ClassInfo.FindMember(name);
                    if (member == null)
                        throw new ArgumentException(name + " is not a member of " + obj.GetType().Name);
                    if (member.IsCollection)
                        obj.GetCollection(member).Objects.ToList();
                    else if (member.IsDelayed)
                        obj.LoadDelayed(name);
                }
            }
        }

        /// <summary>Runs a statement on the store, outside the object tracking.</summary>
        public int ExecuteNonQuery(string sql)
        {
            return Store.Execute(sql, null);
        }

        /// <summary>Drops every uncommitted change and forgets the loaded objects.</summary>
        public void Dispose()
        {
            identityMap.Clear();
            ObjectsToSave.Clear();
            objectsToSaveSet.Clear();
            ObjectsToDelete.Clear();
            objectsToDeleteSet.Clear();
            PendingLinks.Clear();
            loadedCollections.Clear();
        }

        #endregion

        #region Identity map and tracking

        internal XPBaseObject FindInMap(XPClassInfo root, int key)
        {
            if (!identityMap.TryGetValue(root, out Dictionary<int, object> objects) || !objects.TryGetValue(key, out object entry))
                return null;
            if (entry is WeakReference weak)
            {
                var target = (XPBaseObject)weak.Target;
                if (target == null)
                    objects.Remove(key);
                return target;
            }
            return (XPBaseObject)entry;
        }

        internal void AddToMap(XPBaseObject obj)
        {
            XPClassInfo root = obj.ClassInfo.Root;
            if (!identityMap.TryGetValue(root, out Dictionary<int, object> objects))
                identityMap.Add(root, objects = new Dictionary<int, object>());
            objects[obj.Key] = IdentityMapBehavior == IdentityMapBehavior.Strong ? obj : (object)new WeakReference(obj);
        }

        internal void RemoveFromMap(XPBaseObject obj)
        {
            if (ReferenceEquals(FindInMap(obj.ClassInfo.Root, obj.Key), obj))
                identityMap[obj.ClassInfo.Root].Remove(obj.Key);
        }

        /// <summary>A new object: a unique temporary (negative) key, and it is to be saved.</summary>
        internal void RegisterNewObject(XPBaseObject obj)
        {
            obj.Key = Interlocked.Decrement(ref lastTemporaryKey);
            obj.IsNew = true;
            AddToMap(obj);
            MarkChanged(obj);
        }

        internal void MarkChanged(XPBaseObject obj)
        {
            if (objectsToSaveSet.Add(obj))
                ObjectsToSave.Add(obj);
        }

        internal void MarkDeleted(XPBaseObject obj)
        {
            obj.IsDeletedMark = true;
            if (objectsToDeleteSet.Add(obj))
                ObjectsToDelete.Add(obj);
            ForEachLoadedCollection(c => c.RemoveLoaded(obj));
        }

        internal void ClearTracking()
        {
            foreach (XPBaseObject obj in ObjectsToSave)
            {
                obj.ChangedMembers = null;
                obj.AllMembersChanged = false;
            }
            ObjectsToSave.Clear();
            objectsToSaveSet.Clear();
            ObjectsToDelete.Clear();
            objectsToDeleteSet.Clear();
            PendingLinks.Clear();
        }

        internal void UnmarkChanged(XPBaseObject obj)
        {
            if (objectsToSaveSet.Remove(obj))
                ObjectsToSave.Remove(obj);
            obj.ChangedMembers = null;
            obj.AllMembersChanged = false;
        }

        /// <summary>OnChanged of an object: it is to be saved, its collections and views hear of it.</summary>
        internal void OnObjectChanged(XPBaseObject obj, string propertyName)
        {
            MarkChanged(obj);
            if (propertyName == null)
            {
                obj.AllMembersChanged = true;
            }
            else
            {
                XPMemberInfo member = obj.ClassInfo.FindMember(propertyName);
                if (member != null && !member.IsCollection && !member.IsKey)
                {
                    if (obj.ChangedMembers == null)
                        obj.ChangedMembers = new HashSet<string>();
                    obj.ChangedMembers.Add(propertyName);
                    if (member.IsReference && member.IsAssociation)
                        SyncReference(obj, member);
                }
            }
            NotifyItemChanged(obj);
        }

        internal void NotifyItemChanged(XPBaseObject obj)
        {
            ForEachLoadedCollection(c => c.NotifyItemChanged(obj));
        }

        internal void RegisterLoadedCollection(IXPCollectionInternal collection)
        {
            if (loadedCollections.Count >= loadedCollectionsPruneAt)
            {
                loadedCollections.RemoveAll(w => !w.IsAlive);
                loadedCollectionsPruneAt = Math.Max(64, loadedCollections.Count * 2);
            }
            loadedCollections.Add(new WeakReference(collection));
        }

        private void ForEachLoadedCollection(Action<IXPCollectionInternal> action)
        {
            foreach (WeakReference weak in loadedCollections.ToList())
                if (weak.Target is IXPCollectionInternal collection && collection.IsLoaded)
                    action(collection);
        }

        /// <summary>The object of this session that stands for <paramref name="obj"/>.</summary>
        internal virtual XPBaseObject GetObjectInSession(XPBaseObject obj)
        {
            if (obj == null || obj.Session == this)
                return obj;
            throw new InvalidOperationException("The object belongs to another session.");
        }

        #endregion

        #region Deletion and associations

        /// <summary>
        /// OnDeleting, then the aggregated objects are deleted, many-to-many links and other
        /// one-to-many items released, then OnDeleted. Rows go at the next commit.
        /// </summary>
        internal void Delete(XPBaseObject obj)
        {
            if (obj.IsDeletedMark)
                return;
            obj.RaiseDeleting();
            if (obj.IsDeletedMark)
                return;
            obj.IsDeletedMark = true;
            XPClassInfo classInfo = obj.ClassInfo;
            foreach (XPMemberInfo member in classInfo.Members.Where(m => m.IsReference && m.IsAggregated))
            {
                object target = member.IsDelayed ? obj.LoadDelayed(member.Name) : member.Property.GetValue(obj, null);
                if (target is XPBaseObject aggregated)
                    Delete(aggregated);
            }
            foreach (XPMemberInfo member in classInfo.Collections)
            {
                IXPCollectionInternal collection = obj.GetCollection(member);
                XPMemberInfo partner = member.GetPartner();
                foreach (XPBaseObject item in collection.Objects)
                {
                    if (member.IsAggregated)
                    {
                        Delete(item);
                    }
                    else if (partner.IsCollection)
                    {
                        Link(obj, member, item, false);
                        collection.RemoveLoaded(item);
                    }
                    else if (ReferenceEquals(partner.Property.GetValue(item, null), obj))
                    {
                        partner.Property.SetValue(item, null, null);
                    }
                }
            }
            MarkDeleted(obj);
            obj.RaiseDeleted();
        }

        /// <summary>
        /// Adds or removes a link from an association collection: sets or clears the item's
        /// reference (one-to-many) or records the link for the link table (many-to-many).
        /// </summary>
        internal void Link(XPBaseObject owner, XPMemberInfo member, XPBaseObject item, bool linked)
        {
            XPMemberInfo partner = member.GetPartner();
            if (partner.IsReference)
            {
                object current = partner.Property.GetValue(item, null);
                if (linked && !ReferenceEquals(current, owner))
                    partner.Property.SetValue(item, owner, null);
                else if (!linked && ReferenceEquals(current, owner))
                    partner.Property.SetValue(item, null, null);
                return;
            }
            LinkTableInfo link = member.Link;
            LinkKey key = member == link.First ? new LinkKey(link, owner, item) : new LinkKey(link, item, owner);
            PendingLinks[key] = linked;
            IXPCollectionInternal other = item.FindLoadedCollection(partner);
            if (other != null)
            {
                if (linked)
                    other.AddLoaded(owner);
                else
                    other.RemoveLoaded(owner);
            }
            MarkChanged(owner);
            MarkChanged(item);
        }

        /// <summary>
        /// Keeps the loaded collection of the old and the new owner in step with an association
        /// reference that changed.
        /// </summary>
        internal void SyncReference(XPBaseObject obj, XPMemberInfo member)
        {
            XPMemberInfo partner = member.GetPartner();
            if (partner == null || !partner.IsCollection)
                return;
            object current = member.Property.GetValue(obj, null);
            if (obj.AssociationSnapshot == null)
                obj.AssociationSnapshot = new Dictionary<XPMemberInfo, object>();
            obj.AssociationSnapshot.TryGetValue(member, out object previous);
            if (ReferenceEquals(previous, current))
                return;
            obj.AssociationSnapshot[member] = current;
            if (previous is XPBaseObject oldOwner)
                oldOwner.FindLoadedCollection(partner)?.RemoveLoaded(obj);
            if (current is XPBaseObject newOwner && !obj.IsDeletedMark)
                newOwner.FindLoadedCollection(partner)?.AddLoaded(obj);
        }

        internal void SyncAssociations(XPBaseObject obj)
        {
            foreach (XPMemberInfo member in obj.ClassInfo.Members.Where(m => m.IsReference && m.IsAssociation && !m.IsDelayed))
                SyncReference(obj, member);
        }

        /// <summary>Records the association references as loaded (no collection changes).</summary>
        internal static void SnapshotAssociations(XPBaseObject obj)
        {
            foreach (XPMemberInfo member in obj.ClassInfo.Members.Where(m => m.IsReference && m.IsAssociation && !m.IsDelayed))
            {
                if (obj.AssociationSnapshot == null)
                    obj.AssociationSnapshot = new Dictionary<XPMemberInfo, object>();
                obj.AssociationSnapshot[member] = member.Property.GetValue(obj, null);
            }
        }

        /// <summary>
        /// The items of an association collection: the stored ones (or the parent session's), then
        /// this session's changes (new and changed items, links added or removed, deletions).
        /// </summary>
        internal List<XPBaseObject> LoadAssociation(XPBaseObject owner, XPMemberInfo member)
        {
            List<XPBaseObject> stored = LoadAssociationBase(owner, member);
            var seen = new HashSet<XPBaseObject>(ReferenceComparer.Instance);
            var result = new List<XPBaseObject>();
            XPMemberInfo partner = member.GetPartner();
            if (partner.IsReference)
            {
                foreach (XPBaseObject item in stored.Concat(ObjectsToSave.Where(o => member.ReferenceType.IsInstanceOfType(o))))
                {
                    if (!item.IsDeletedMark && seen.Add(item) && ReferenceEquals(partner.Property.GetValue(item, null), owner))
                        result.Add(item);
                }
                return result;
            }
            foreach (XPBaseObject item in stored)
                if (!item.IsDeletedMark && seen.Add(item))
                    result.Add(item);
            LinkTableInfo link = member.Link;
            foreach (KeyValuePair<LinkKey, bool> pending in PendingLinks.Where(p => p.Key.Link == link))
            {
                XPBaseObject item = member == link.First
                    ? (ReferenceEquals(pending.Key.First, owner) ? pending.Key.Second : null)
                    : (ReferenceEquals(pending.Key.Second, owner) ? pending.Key.First : null);
                if (item == null)
                    continue;
                if (pending.Value && !item.IsDeletedMark && seen.Add(item))
                    result.Add(item);
                else if (!pending.Value && seen.Remove(item))
                    result.Remove(item);
            }
            return result;
        }

        /// <summary>
        /// The InTransaction view of a query result: the loaded objects that still fit, plus the
        /// session's new and changed ones that fit; deleted ones never. Sorts and cuts in memory
        /// where SQL could not.
        /// </summary>
        internal List<XPBaseObject> FinishQuery(List<XPBaseObject> loaded, XPClassInfo classInfo, CriteriaOperator criteria,
            IList<SortProperty> sorting, int top, bool inTransaction, bool sortInMemory)
        {
            var seen = new HashSet<XPBaseObject>(ReferenceComparer.Instance);
            var result = new List<XPBaseObject>();
            foreach (XPBaseObject obj in loaded)
                if (!obj.IsDeletedMark && (!inTransaction || CriteriaEvaluator.Fit(obj, criteria)) && seen.Add(obj))
                    result.Add(obj);
            if (inTransaction)
            {
                foreach (XPBaseObject obj in ObjectsToSave)
                    if (!obj.IsDeletedMark && classInfo.ClassType.IsInstanceOfType(obj) && !seen.Contains(obj) && CriteriaEvaluator.Fit(obj, criteria) && seen.Add(obj))
                        result.Add(obj);
            }
            if ((inTransaction || sortInMemory) && sorting != null && sorting.Count > 0)
            {
                Comparison<XPBaseObject> comparison = CriteriaEvaluator.GetComparison<XPBaseObject>(sorting);
                result = result.Select((o, i) => new KeyValuePair<int, XPBaseObject>(i, o))
                    .OrderBy(p => p, Comparer<KeyValuePair<int, XPBaseObject>>.Create((a, b) =>
                    {
                        int c = comparison(a.Value, b.Value);
                        return c != 0 ? c : a.Key.CompareTo(b.Key);
                    }))
                    .Select(p => p.Value)
                    .ToList();
            }
            if (top > 0 && result.Count > top)
                result.RemoveRange(top, result.Count - top);
            return result;
        }

        #endregion
    }

    /// <summary>One link of a many-to-many association: the owners of its first and second collection.</summary>
    internal struct LinkKey : IEquatable<LinkKey>
    {
        internal LinkKey(LinkTableInfo link, XPBaseObject first, XPBaseObject second)
        {
            Link = link;
            First = first;
            Second = second;
        }

        internal LinkTableInfo Link { get; }

        internal XPBaseObject First { get; }

        internal XPBaseObject Second { get; }

        public bool Equals(LinkKey other)
        {
            return Link == other.Link && ReferenceEquals(First, other.First) && ReferenceEquals(Second, other.Second);
        }

        public override bool Equals(object obj)
        {
            return obj is LinkKey other && Equals(other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(Link) ^ (RuntimeHelpers.GetHashCode(First) * 31) ^ (RuntimeHelpers.GetHashCode(Second) * 17);
        }
    }

    internal sealed class ReferenceComparer : IEqualityComparer<XPBaseObject>
    {
        internal static readonly ReferenceComparer Instance = new ReferenceComparer();

        public bool Equals(XPBaseObject x, XPBaseObject y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(XPBaseObject obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
