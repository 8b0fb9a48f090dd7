// Replacement of XPO's object loading (part of DevExpress.Xpo.Session), written for this tree:
// rows become objects through their (Session) constructor with IsLoading true, values go in
// through the public setters, references resolve through the identity map (batch-loading the
// missing ones), delayed references keep only their key, and OnLoaded runs once the whole
// load is done.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Providers;

namespace DevExpress.Xpo
{
    public partial class Session
    {
        private const int KeysPerStatement = 500;

        private bool constructForLoad;
        private int loadDepth;
        private readonly List<XPBaseObject> pendingLoaded = new List<XPBaseObject>();

        /// <summary>Called by the XPBaseObject constructor: is this object being built for a load?</summary>
        internal bool TakeConstructionForLoad(XPBaseObject obj)
        {
            if (!constructForLoad)
                return false;
            constructForLoad = false;
            pendingLoaded.Add(obj);
            return true;
        }

        /// <summary>The object gets OnLoaded at the end of the current load.</summary>
        internal void AddPendingLoaded(XPBaseObject obj)
        {
            pendingLoaded.Add(obj);
        }

        /// <summary>Builds an object to be filled (IsLoading true, no AfterConstruction).</summary>
        internal XPBaseObject Construct(Type type)
        {
            constructForLoad = true;
            try
            {
                return (XPBaseObject)Activator.CreateInstance(type, this);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
            finally
            {
                constructForLoad = false;
            }
        }

        internal void BeginLoad()
        {
            loadDepth++;
        }

        /// <summary>At the end of the outermost load: IsLoading off, then OnLoaded, for every object filled.</summary>
        internal void EndLoad()
        {
            if (--loadDepth > 0)
                return;
            while (pendingLoaded.Count > 0)
            {
                List<XPBaseObject> batch = pendingLoaded.ToList();
                pendingLoaded.Clear();
                foreach (XPBaseObject obj in batch)
                    obj.Loading = false;
                loadDepth++;
                try
                {
                    foreach (XPBaseObject obj in batch)
                        obj.RaiseLoaded();
                }
                finally
                {
                    loadDepth--;
                }
            }
        }

        /// <summary>
        /// Objects of the class (subclasses included) matching the criteria. Overridden by nested
        /// units of work, which ask their parent.
        /// </summary>
        internal virtual List<XPBaseObject> QueryObjects(XPClassInfo classInfo, CriteriaOperator criteria, IList<SortProperty> sorting, int top, bool inTransaction)
        {
            EnsureSchema(classInfo);
            SelectStatement statement = SqlGenerator.BuildSelect(classInfo, criteria, sorting, top);
            List<XPBaseObject> loaded = Materialize(classInfo, statement, Store.Select(statement.Sql, statement.Parameters));
            return FinishQuery(loaded, classInfo, criteria, sorting, top, inTransaction, !statement.SortedInSql);
        }

        /// <summary>
        /// The key is int only in this stub. XPO also looks objects up by keys of other types, such
        /// as Guid.
        /// </summary>
        internal virtual XPBaseObject LoadObjectByKey(XPClassInfo classInfo, int key)
        {
            if (key <= 0)
                return null;
            return QueryObjects(classInfo, new KeysOperator(new[] { key }), null, 0, false).FirstOrDefault();
        }

        /// <summary>The stored items of an association collection.</summary>
        internal virtual List<XPBaseObject> LoadAssociationBase(XPBaseObject owner, XPMemberInfo member)
        {
            if (owner.IsNew)
                return new List<XPBaseObject>();
            XPMemberInfo partner = member.GetPartner();
            CriteriaOperator criteria = partner.IsReference
                ? new BinaryOperator(new OperandProperty(partner.Name), new OperandValue(owner.Key), BinaryOperatorType.Equal)
                : (CriteriaOperator)new LinkOperator(member, owner.Key);
            return QueryObjects(member.ReferenceClass, criteria, null, 0, false);
        }

        /// <summary>Reads the object's row again; its uncommitted changes are dropped.</summary>
        internal virtual void ReloadObject(XPBaseObject obj)
        {
            if (obj.IsNew)
                return;
            XPClassInfo classInfo = obj.ClassInfo;
            SelectStatement statement = SqlGenerator.BuildSelect(classInfo, new KeysOperator(new[] { obj.Key }), null, 0);
            List<object[]> rows = Store.Select(statement.Sql, statement.Parameters);
            if (rows.Count == 0)
                return;
            BeginLoad();
            try
            {
                obj.Loading = true;
                pendingLoaded.Add(obj);
                obj.ResetDelayed();
                var created = new List<KeyValuePair<XPBaseObject, object[]>> { new KeyValuePair<XPBaseObject, object[]>(obj, rows[0]) };
                LoadReferences(created, statement.Slots);
                ApplyRow(obj, rows[0], statement.Slots);
                UnmarkChanged(obj);
                obj.ResetCollections();
            }
            finally
            {
                EndLoad();
            }
        }

        /// <summary>
        /// Objects for the rows: the identity map's instance when there is one (kept as it is),
        /// else a new one of the row's kind (the deepest subclass table that holds the key).
        /// </summary>
        private List<XPBaseObject> Materialize(XPClassInfo classInfo, SelectStatement statement, List<object[]> rows)
        {
            var result = new List<XPBaseObject>();
            var created = new List<KeyValuePair<XPBaseObject, object[]>>();
            BeginLoad();
            try
            {
                foreach (object[] row in rows)
                {
                    int key = Convert.ToInt32(row[0]);
                    XPClassInfo kind = classInfo;
                    for (int i = 0; i < statement.Slots.Count; i++)
                    {
                        ColumnSlot slot = statement.Slots[i];
                        if (slot.Kind == SlotKind.Presence && !(row[i] is DBNull) && slot.Table.Chain.Count > kind.Chain.Count)
                            kind = slot.Table;
                    }
                    XPBaseObject obj = FindInMap(classInfo.Root, key);
                    if (obj == null)
                    {
                        if (kind.ClassType.IsAbstract)
                            continue;
                        obj = Construct(kind.ClassType);
                        obj.Key = key;
                        AddToMap(obj);
                        created.Add(new KeyValuePair<XPBaseObject, object[]>(obj, row));
                    }
                    if (classInfo.ClassType.IsInstanceOfType(obj))
                        result.Add(obj);
                }
                LoadReferences(created, statement.Slots);
                foreach (KeyValuePair<XPBaseObject, object[]> pair in created)
                    ApplyRow(pair.Key, pair.Value, statement.Slots);
            }
            catch
            {
                foreach (KeyValuePair<XPBaseObject, object[]> pair in created)
                {
                    RemoveFromMap(pair.Key);
                    pendingLoaded.Remove(pair.Key);
                }
                throw;
            }
            finally
            {
                EndLoad();
            }
            return result;
        }

        /// <summary>Loads, a batch per class, the referenced objects the identity map lacks.</summary>
        private void LoadReferences(List<KeyValuePair<XPBaseObject, object[]>> created, List<ColumnSlot> slots)
        {
            var wanted = new Dictionary<XPClassInfo, HashSet<int>>();
            foreach (KeyValuePair<XPBaseObject, object[]> pair in created)
            {
                List<XPClassInfo> chain = pair.Key.ClassInfo.Chain;
                for (int i = 0; i < slots.Count; i++)
                {
                    XPMemberInfo member = slots[i].Member;
                    if (slots[i].Kind != SlotKind.Member || !member.IsReference || member.IsDelayed
                        || pair.Value[i] is DBNull || !chain.Contains(slots[i].Table))
                        continue;
                    int key = Convert.ToInt32(pair.Value[i]);
                    XPClassInfo target = member.ReferenceClass;
                    if (FindInMap(target.Root, key) != null)
                        continue;
                    if (!wanted.TryGetValue(target, out HashSet<int> keys))
                        wanted.Add(target, keys = new HashSet<int>());
                    keys.Add(key);
                }
            }
            foreach (KeyValuePair<XPClassInfo, HashSet<int>> pair in wanted)
            {
                List<int> keys = pair.Value.Where(k => FindInMap(pair.Key.Root, k) == null).ToList();
                for (int start = 0; start < keys.Count; start += KeysPerStatement)
                {
                    SelectStatement statement = SqlGenerator.BuildSelect(pair.Key,
                        new KeysOperator(keys.Skip(start).Take(KeysPerStatement)), null, 0);
                    Materialize(pair.Key, statement, Store.Select(statement.Sql, statement.Parameters));
                }
            }
        }

        /// <summary>Puts a row's values into a loading object through its setters.</summary>
        private void ApplyRow(XPBaseObject obj, object[] row, List<ColumnSlot> slots)
        {
            List<XPClassInfo> chain = obj.ClassInfo.Chain;
            for (int i = 0; i < slots.Count; i++)
            {
                ColumnSlot slot = slots[i];
                if (!chain.Contains(slot.Table))
                    continue;
                object value = row[i];
                if (slot.Kind == SlotKind.Version)
                {
                    obj.Version = value is DBNull ? (int?)null : Convert.ToInt32(value);
                }
                else if (slot.Kind == SlotKind.Member)
                {
                    XPMemberInfo member = slot.Member;
                    if (member.IsReference)
                    {
                        int? key = value is DBNull ? (int?)null : Convert.ToInt32(value);
                        if (member.IsDelayed)
                        {
                            DelayedSlot delayed = obj.GetSlot(member.Name);
                            delayed.Key = key;
                            delayed.Loaded = false;
                            delayed.Value = null;
                            continue;
                        }
                        XPBaseObject target = key == null ? null : FindInMap(member.ReferenceClass.Root, key.Value);
                        if (target != null && !member.MemberType.IsInstanceOfType(target))
                            target = null;
                        member.Property.SetValue(obj, target, null);
                    }
                    else
                    {
                        object converted = SqlGenerator.FromStorage(member, value);
                        if (member.IsDelayed)
                        {
                            DelayedSlot delayed = obj.GetSlot(member.Name);
                            delayed.Loaded = true;
                            delayed.Value = converted;
                        }
                        else
                        {
                            member.Property.SetValue(obj, converted, null);
                        }
                    }
                }
            }
            obj.IsNew = false;
            SnapshotAssociations(obj);
        }
    }
}
