// Replacement of XPO's commit (part of DevExpress.Xpo.Session / UnitOfWork), written for this
// tree: one transaction stores every new, changed and deleted object and the many-to-many
// links. New rows are inserted first (references to rows not yet inserted are written once their
// keys exist), then changed rows are updated (only the changed columns), links written, deleted
// rows removed. OptimisticLockField is checked and raised where the class and LockingOption ask.
// The objects take their new keys and versions only after the transaction succeeded.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;
using DevExpress.Xpo.Providers;

namespace DevExpress.Xpo
{
    public partial class Session
    {
        public virtual void CommitChanges()
        {
            List<XPBaseObject> saved = ObjectsToSave.Where(o => !o.IsDeletedMark).ToList();
            List<XPBaseObject> deleted = ObjectsToDelete.Where(o => !o.IsNew).ToList();
            if (saved.Count == 0 && deleted.Count == 0 && PendingLinks.Count == 0)
            {
                ClearTracking();
                return;
            }
            foreach (XPBaseObject obj in saved.Concat(deleted))
                EnsureSchema(obj.ClassInfo);

            var commit = new CommitBatch(this);
            Store.InTransaction(() => commit.Run(saved, deleted));

            foreach (XPBaseObject obj in ObjectsToDelete)
                RemoveFromMap(obj);
            // Keys here are always int, read from the store's last insert row id. XPO also allows
            // other key types, such as Guid.
            foreach (KeyValuePair<XPBaseObject, int> pair in commit.NewKeys)
            {
                RemoveFromMap(pair.Key);
                pair.Key.Key = pair.Value;
                pair.Key.IsNew = false;
                AddToMap(pair.Key);
            }
            foreach (KeyValuePair<XPBaseObject, int?> pair in commit.NewVersions)
                pair.Key.Version = pair.Value;
            ClearTracking();
        }

        /// <summary>The statements of one commit; nothing in memory changes until it succeeded.</summary>
        private sealed class CommitBatch
        {
            private readonly Session session;
            private readonly ConnectionProviderSql store;

            internal CommitBatch(Session session)
            {
                this.session = session;
                store = session.Store;
            }

            internal Dictionary<XPBaseObject, int> NewKeys { get; } = new Dictionary<XPBaseObject, int>(ReferenceComparer.Instance);

            internal Dictionary<XPBaseObject, int?> NewVersions { get; } = new Dictionary<XPBaseObject, int?>(ReferenceComparer.Instance);

            private int? KeyOf(XPBaseObject obj)
            {
                if (obj == null)
                    return null;
                if (NewKeys.TryGetValue(obj, out int key))
                    return key;
                return obj.IsNew ? (int?)null : obj.Key;
            }

            private bool CheckLocking(XPClassInfo classInfo)
            {
                return classInfo.Root.OptimisticLocking && session.LockingOption == LockingOption.Optimistic;
            }

            internal void Run(List<XPBaseObject> saved, List<XPBaseObject> deleted)
            {
                NewKeys.Clear();
                NewVersions.Clear();
                var pending = new List<KeyValuePair<XPBaseObject, XPMemberInfo>>();
                foreach (XPBaseObject obj in saved.Where(o => o.IsNew))
                    Insert(obj, pending);
                foreach (IGrouping<XPBaseObject, XPMemberInfo> group in pending.GroupBy(p => p.Key, p => p.Value, ReferenceComparer.Instance))
                    foreach (IGrouping<XPClassInfo, XPMemberInfo> table in group.GroupBy(m => m.Owner))
                        UpdateColumns(group.Key, table.Key, table.ToList(), false);
                foreach (XPBaseObject obj in saved.Where(o => !o.IsNew))
                    Update(obj);
                foreach (KeyValuePair<LinkKey, bool> link in session.PendingLinks)
                    WriteLink(link.Key, link.Value);
                foreach (XPBaseObject obj in deleted)
                    Delete(obj);
            }

            /// <summary>
            /// The column value of a member. A reference to an object not inserted yet gives null
            /// and <paramref name="later"/>; a delayed reference never loaded gives its stored key.
            /// </summary>
            private object ColumnValue(XPBaseObject obj, XPMemberInfo member, out bool later)
            {
                later = false;
                if (member.IsDelayed)
                {
                    DelayedSlot slot = obj.GetSlot(member.Name);
                    if (!slot.Loaded)
                        return member.IsReference ? slot.Key : null;
                    if (!member.IsReference)
                        return SqlGenerator.ToStorage(member, slot.Value);
                    return ReferenceKey(slot.Value as XPBaseObject, out later);
                }
                object value = member.Property.GetValue(obj, null);
                return member.IsReference ? ReferenceKey(value as XPBaseObject, out later) : SqlGenerator.ToStorage(member, value);
            }

            private object ReferenceKey(XPBaseObject target, out bool later)
            {
                int? key = KeyOf(target);
                later = target != null && key == null;
                return key;
            }

            private void Insert(XPBaseObject obj, List<KeyValuePair<XPBaseObject, XPMemberInfo>> pending)
            {
                XPClassInfo classInfo = obj.ClassInfo;
                foreach (XPClassInfo table in classInfo.Chain)
                {
                    var columns = new List<string>();
                    var values = new List<string>();
                    var parameters = new List<object>();
                    if (table != classInfo.Root)
                    {
                        columns.Add("\"OID\"");
                        values.Add(SqlGenerator.Parameter(NewKeys[obj], parameters));
                    }
                    foreach (XPMemberInfo member in table.OwnMembers)
                    {
                        object value = ColumnValue(obj, member, out bool later);
                        if (later)
                            pending.Add(new KeyValuePair<XPBaseObject, XPMemberInfo>(obj, member));
                        columns.Add(SqlGenerator.Quote(member.MappingField));
                        values.Add(SqlGenerator.Parameter(value, parameters));
                    }
                    if (table == classInfo.Root && classInfo.HasObjectType)
                    {
                        columns.Add("\"ObjectType\"");
                        values.Add(SqlGenerator.Parameter(store.GetObjectTypeId(classInfo), parameters));
                    }
                    if (table == classInfo.Root && classInfo.Root.OptimisticLocking)
                    {
                        columns.Add("\"OptimisticLockField\"");
                        values.Add(SqlGenerator.Parameter(0, parameters));
                        NewVersions[obj] = 0;
                    }
                    string sql = columns.Count == 0
                        ? "insert into " + SqlGenerator.Quote(table.TableName) + " default values"
                        : "insert into " + SqlGenerator.Quote(table.TableName) + "(" + string.Join(",", columns) + ") values(" + string.Join(",", values) + ")";
                    store.Execute(sql, parameters);
                    if (table == classInfo.Root)
                        NewKeys[obj] = (int)store.LastInsertRowId;
                }
            }

            /// <summary>
            /// update "T" set … where "OID"=@k [and "OptimisticLockField"=@v]; returns false when the
            /// locking check found no row.
            /// </summary>
            private bool UpdateColumns(XPBaseObject obj, XPClassInfo table, List<XPMemberInfo> members, bool withVersion)
            {
                var sets = new List<string>();
                var parameters = new List<object>();
                foreach (XPMemberInfo member in members)
                    sets.Add(SqlGenerator.Quote(member.MappingField) + "=" + SqlGenerator.Parameter(ColumnValue(obj, member, out bool later), parameters));
                bool check = withVersion && CheckLocking(table);
                if (check)
                {
                    int newVersion = (obj.Version ?? 0) + 1;
                    sets.Add("\"OptimisticLockField\"=" + SqlGenerator.Parameter(newVersion, parameters));
                    NewVersions[obj] = newVersion;
                }
                if (sets.Count == 0)
                    return true;
                string where = "\"OID\"=" + SqlGenerator.Parameter(KeyOf(obj), parameters);
                if (check)
                    where += obj.Version == null ? " and \"OptimisticLockField\" is null" : " and \"OptimisticLockField\"=" + SqlGenerator.Parameter(obj.Version, parameters);
                int count = store.Execute("update " + SqlGenerator.Quote(table.TableName) + " set " + string.Join(",", sets) + " where " + where, parameters);
                return !check || count > 0;
            }

            private void Update(XPBaseObject obj)
            {
                XPClassInfo classInfo = obj.ClassInfo;
                List<XPMemberInfo> changed = classInfo.Members
                    .Where(m => obj.AllMembersChanged || (obj.ChangedMembers != null && obj.ChangedMembers.Contains(m.Name)))
                    .ToList();
                if (changed.Count == 0)
                    return;
                foreach (XPClassInfo table in classInfo.Chain)
                {
                    List<XPMemberInfo> members = changed.Where(m => m.Owner == table).ToList();
                    bool root = table == classInfo.Root;
                    if ((members.Count > 0 || (root && CheckLocking(classInfo))) && !UpdateColumns(obj, table, members, root))
                        throw new LockingException();
                }
            }

            private void WriteLink(LinkKey link, bool linked)
            {
                int? first = KeyOf(link.First);
                int? second = KeyOf(link.Second);
                if (first == null || second == null || link.First.IsDeletedMark || link.Second.IsDeletedMark)
                    return;
                LinkTableInfo table = link.Link;
                string name = SqlGenerator.Quote(table.TableName);
                string firstColumn = SqlGenerator.Quote(table.OwnerColumn(table.First));
                string secondColumn = SqlGenerator.Quote(table.OwnerColumn(table.Second));
                if (linked)
                    store.Execute(string.Format("insert into {0}({1},{2}) select @p0,@p1 where not exists (select 1 from {0} where {1}=@p0 and {2}=@p1)",
                        name, firstColumn, secondColumn), new object[] { first.Value, second.Value });
                else
                    store.Execute(string.Format("delete from {0} where {1}=@p0 and {2}=@p1", name, firstColumn, secondColumn),
                        new object[] { first.Value, second.Value });
            }

            /// <summary>
            /// Rows are removed outright here. In XPO, classes with deferred deletion, which is on
            /// by default for XPCustomObject and XPObject, only get their GCRecord column set, and
            /// the rows stay until a purge.
            /// </summary>
            private void Delete(XPBaseObject obj)
            {
                XPClassInfo classInfo = obj.ClassInfo;
                foreach (XPClassInfo table in Enumerable.Reverse(classInfo.Chain))
                {
                    var parameters = new List<object> { obj.Key };
                    string sql = "delete from " + SqlGenerator.Quote(table.TableName) + " where \"OID\"=@p0";
                    bool check = table == classInfo.Root && CheckLocking(classInfo);
                    if (check)
                        sql += obj.Version == null ? " and \"OptimisticLockField\" is null" : " and \"OptimisticLockField\"=" + SqlGenerator.Parameter(obj.Version, parameters);
                    if (store.Execute(sql, parameters) == 0 && check)
                        throw new LockingException();
                }
                foreach (XPMemberInfo collection in classInfo.Collections.Where(m => m.IsManyToMany))
                {
                    LinkTableInfo table = collection.Link;
                    store.Execute(string.Format("delete from {0} where {1}=@p0", SqlGenerator.Quote(table.TableName),
                        SqlGenerator.Quote(table.OwnerColumn(collection))), new object[] { obj.Key });
                }
            }
        }
    }
}
