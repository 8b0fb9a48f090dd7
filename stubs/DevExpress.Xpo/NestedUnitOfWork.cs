// Replacement of XPO's NestedUnitOfWork (DevExpress.Xpo), written for this tree: a unit of work
// over a parent session. The parent's objects (its uncommitted ones included) appear here as
// copies of their own; CommitChanges copies the new, changed and deleted objects and the link
// changes into the parent only; Dispose without commit discards them.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Copies each parent object into this unit of work on first use and, on commit, writes new,
    /// changed and deleted objects and link changes back into the parent only. Here Parent is
    /// internal and the mapping from a copy to its parent object is private, unlike XPO, whose
    /// NestedUnitOfWork has a public Parent property and public GetNestedObject and GetParentObject
    /// methods.
    /// </summary>
    public class NestedUnitOfWork : UnitOfWork
    {
        /// <summary>Copy in this unit of work → object of the parent.</summary>
        private readonly Dictionary<XPBaseObject, XPBaseObject> parentObjects = new Dictionary<XPBaseObject, XPBaseObject>(ReferenceComparer.Instance);

        internal NestedUnitOfWork(Session parent)
            : base(parent)
        {
            Parent = parent;
        }

        internal Session Parent { get; }

        internal override XPBaseObject GetObjectInSession(XPBaseObject obj)
        {
            if (obj == null || obj.Session == this)
                return obj;
            return GetNestedObject(Parent.GetObjectInSession(obj));
        }

        /// <summary>The copy of a parent object, made on first need.</summary>
        private XPBaseObject GetNestedObject(XPBaseObject parentObject)
        {
            if (parentObject == null)
                return null;
            XPBaseObject obj = FindInMap(parentObject.ClassInfo.Root, parentObject.Key);
            if (obj != null)
                return obj;
            BeginLoad();
            try
            {
                obj = Construct(parentObject.GetType());
                obj.Key = parentObject.Key;
                AddToMap(obj);
                parentObjects[obj] = parentObject;
                CopyFromParent(parentObject, obj);
            }
            finally
            {
                EndLoad();
            }
            return obj;
        }

        /// <summary>Copies the parent's values into a loading copy; delayed references keep only their key.</summary>
        private void CopyFromParent(XPBaseObject parentObject, XPBaseObject obj)
        {
            foreach (XPMemberInfo member in obj.ClassInfo.Members)
            {
                if (member.IsDelayed)
                {
                    DelayedSlot source = parentObject.GetSlot(member.Name);
                    DelayedSlot target = obj.GetSlot(member.Name);
                    target.Loaded = !member.IsReference && source.Loaded;
                    target.Value = target.Loaded ? source.Value : null;
                    target.Key = member.IsReference ? parentObject.GetDelayedPropertyKey(member.Name) : null;
                    continue;
                }
                object value = member.Property.GetValue(parentObject, null);
                if (member.IsReference)
                    value = GetNestedObject(value as XPBaseObject);
                member.Property.SetValue(obj, value, null);
            }
            obj.Version = parentObject.Version;
            obj.IsNew = false;
            SnapshotAssociations(obj);
        }

        internal override List<XPBaseObject> QueryObjects(XPClassInfo classInfo, CriteriaOperator criteria, IList<SortProperty> sorting, int top, bool inTransaction)
        {
            List<XPBaseObject> loaded = Parent.QueryObjects(classInfo, criteria, sorting, top, true).Select(GetNestedObject).ToList();
            return FinishQuery(loaded, classInfo, criteria, sorting, top, true, true);
        }

        internal override XPBaseObject LoadObjectByKey(XPClassInfo classInfo, int key)
        {
            return GetNestedObject(Parent.GetObjectByKey(classInfo.ClassType, key) as XPBaseObject);
        }

        internal override List<XPBaseObject> LoadAssociationBase(XPBaseObject owner, XPMemberInfo member)
        {
            if (!parentObjects.TryGetValue(owner, out XPBaseObject parentOwner))
                return new List<XPBaseObject>();
            return parentOwner.GetCollection(member).Objects.Select(GetNestedObject).ToList();
        }

        internal override void ReloadObject(XPBaseObject obj)
        {
            if (!parentObjects.TryGetValue(obj, out XPBaseObject parentObject))
                return;
            BeginLoad();
            try
            {
                obj.Loading = true;
                AddPendingLoaded(obj);
                CopyFromParent(parentObject, obj);
                UnmarkChanged(obj);
                obj.ResetCollections();
            }
            finally
            {
                EndLoad();
            }
        }

        /// <summary>Copies this unit of work's changes into the parent session.</summary>
        public override void CommitChanges()
        {
            List<XPBaseObject> saved = ObjectsToSave.Where(o => !o.IsDeletedMark).ToList();
            Parent.BeginLoad();
            try
            {
                // New objects first get their parent counterparts, so references can be mapped.
                foreach (XPBaseObject obj in saved.Where(o => o.IsNew))
                {
                    XPBaseObject parentObject = Parent.Construct(obj.GetType());
                    parentObject.Key = obj.Key;
                    parentObject.IsNew = true;
                    Parent.AddToMap(parentObject);
                    Parent.MarkChanged(parentObject);
                    parentObjects[obj] = parentObject;
                }
                foreach (XPBaseObject obj in saved)
                    CopyToParent(obj, parentObjects[obj]);
            }
            finally
            {
                Parent.EndLoad();
            }
            foreach (KeyValuePair<LinkKey, bool> link in PendingLinks)
            {
                if (link.Key.First.IsDeletedMark || link.Key.Second.IsDeletedMark)
                    continue;
                XPBaseObject first = parentObjects[link.Key.First];
                XPBaseObject second = parentObjects[link.Key.Second];
                XPMemberInfo member = link.Key.Link.First;
                IXPCollectionInternal collection = first.FindLoadedCollection(member);
                if (collection != null)
                {
                    if (link.Value)
                        collection.AddLoaded(second);
                    else
                        collection.RemoveLoaded(second);
                }
                Parent.Link(first, member, second, link.Value);
            }
            foreach (XPBaseObject obj in ObjectsToDelete.Where(o => !o.IsNew))
            {
                XPBaseObject parentObject = parentObjects[obj];
                if (!parentObject.IsDeletedMark)
                {
                    Parent.MarkDeleted(parentObject);
                    parentObject.RaiseDeleted();
                }
            }
            foreach (XPBaseObject obj in saved)
                obj.IsNew = false;
            ClearTracking();
        }

        /// <summary>
        /// Copies the changed members (all of a new object) into the parent object, then reports
        /// each change there as its own OnChanged would.
        /// </summary>
        private void CopyToParent(XPBaseObject obj, XPBaseObject parentObject)
        {
            bool all = obj.IsNew || obj.AllMembersChanged;
            var copied = new List<string>();
            bool wasLoading = parentObject.Loading;
            parentObject.Loading = true;
            try
            {
                foreach (XPMemberInfo member in obj.ClassInfo.Members)
                {
                    if (!all && (obj.ChangedMembers == null || !obj.ChangedMembers.Contains(member.Name)))
                        continue;
                    if (member.IsDelayed)
                    {
                        DelayedSlot source = obj.GetSlot(member.Name);
                        DelayedSlot target = parentObject.GetSlot(member.Name);
                        target.Loaded = source.Loaded;
                        target.Value = source.Loaded && member.IsReference ? ToParent(source.Value as XPBaseObject) : source.Value;
                        target.Key = source.Key;
                    }
                    else
                    {
                        object value = member.Property.GetValue(obj, null);
                        if (member.IsReference)
                            value = ToParent(value as XPBaseObject);
                        member.Property.SetValue(parentObject, value, null);
                    }
                    copied.Add(member.Name);
                }
            }
            finally
            {
                parentObject.Loading = wasLoading;
            }
            Parent.MarkChanged(parentObject);
            if (!parentObject.Loading)
            {
                if (obj.AllMembersChanged)
                    parentObject.RaiseChanged(null);
                foreach (string name in copied)
                    parentObject.RaiseChanged(name);
            }
            Parent.SyncAssociations(parentObject);
        }

        private XPBaseObject ToParent(XPBaseObject obj)
        {
            if (obj == null)
                return null;
            return parentObjects.TryGetValue(obj, out XPBaseObject parentObject) ? parentObject : obj;
        }
    }
}
