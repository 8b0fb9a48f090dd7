// Replacement of XPO's SQL generation for SQLite (the work of DevExpress.Xpo.Providers and the
// SQLite connection provider), written for this tree: table and column DDL for UpdateSchema,
// select statements with criteria as parameters (@p0, @p1, …), and conversion of values between
// properties and columns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;

namespace DevExpress.Xpo.Providers
{
    /// <summary>Criterion "OID in (keys)": loads a batch of rows by key.</summary>
    internal sealed class KeysOperator : CriteriaOperator
    {
        internal KeysOperator(IEnumerable<int> keys)
        {
            Keys = keys.ToList();
        }

        internal List<int> Keys { get; }
    }

    /// <summary>Criterion "OID in the items linked to an owner" of a many-to-many collection.</summary>
    internal sealed class LinkOperator : CriteriaOperator
    {
        internal LinkOperator(XPMemberInfo collection, int ownerKey)
        {
            Collection = collection;
            OwnerKey = ownerKey;
        }

        internal XPMemberInfo Collection { get; }

        internal int OwnerKey { get; }
    }

    internal enum SlotKind
    {
        Key,
        Presence,
        Member,
        Version
    }

    /// <summary>One selected column: what it holds and for which table of the class chain.</summary>
    internal struct ColumnSlot
    {
        internal SlotKind Kind;
        internal XPClassInfo Table;
        internal XPMemberInfo Member;
    }

    internal sealed class SelectStatement
    {
        internal string Sql;
        internal List<object> Parameters = new List<object>();
        internal List<ColumnSlot> Slots = new List<ColumnSlot>();
        /// <summary>False when a sort property is a path: the caller sorts in memory.</summary>
        internal bool SortedInSql = true;
    }

    internal static class SqlGenerator
    {
        internal const string CreateObjectTypeTable =
            "create table if not exists \"XPObjectType\" (\"OID\" integer primary key autoincrement, \"TypeName\" nvarchar(254), \"AssemblyName\" nvarchar(254))";

        internal static string Quote(string name)
        {
            return "\"" + name + "\"";
        }

        /// <summary>
        /// select N0."OID",N0."col",… from "Root" N0 [join "Sub" N1 …] where (…) order by … limit n.
        /// The class's own chain is inner-joined, its persistent subclasses left-joined, so a row of
        /// any kind comes back with all its columns.
        /// </summary>
        internal static SelectStatement BuildSelect(XPClassInfo classInfo, CriteriaOperator criteria, IList<SortProperty> sorting, int top)
        {
            var statement = new SelectStatement();
            var aliases = new Dictionary<XPClassInfo, string>();
            var from = new StringBuilder();
            var columns = new List<string>();
            XPClassInfo root = classInfo.Root;
            foreach (XPClassInfo table in classInfo.Chain.Concat(classInfo.Descendants))
            {
                string alias = "N" + aliases.Count;
                aliases.Add(table, alias);
                if (table == root)
                {
                    from.Append(Quote(table.TableName)).Append(' ').Append(alias);
                    columns.Add(alias + ".\"OID\"");
                    statement.Slots.Add(new ColumnSlot { Kind = SlotKind.Key, Table = table });
                }
                else
                {
                    from.Append(classInfo.Chain.Contains(table) ? " inner join " : " left join ")
                        .Append(Quote(table.TableName)).Append(' ').Append(alias)
                        .Append(" on ").Append(alias).Append(".\"OID\" = N0.\"OID\"");
                    columns.Add(alias + ".\"OID\"");
                    statement.Slots.Add(new ColumnSlot { Kind = SlotKind.Presence, Table = table });
                }
                foreach (XPMemberInfo member in table.OwnMembers)
                {
                    columns.Add(alias + "." + Quote(member.MappingField));
                    statement.Slots.Add(new ColumnSlot { Kind = SlotKind.Member, Table = table, Member = member });
                }
                if (table == root && root.OptimisticLocking)
                {
                    columns.Add(alias + ".\"OptimisticLockField\"");
                    statement.Slots.Add(new ColumnSlot { Kind = SlotKind.Version, Table = table });
                }
            }

            var sql = new StringBuilder("select ");
            sql.Append(string.Join(",", columns)).Append(" from ").Append(from);
            string where = Where(criteria, classInfo, aliases, statement.Parameters);
            if (where != null)
                sql.Append(" where ").Append(where.StartsWith("(") ? where : "(" + where + ")");
            if (sorting != null && sorting.Count > 0)
            {
                var order = new List<string>();
                foreach (SortProperty sort in sorting)
                {
                    XPMemberInfo member = FindColumnMember(classInfo, sort.PropertyName);
                    if (member == null)
                    {
                        statement.SortedInSql = false;
                        break;
                    }
                    order.Add(Column(member, aliases) + (sort.Direction == SortingDirection.Descending ? " desc" : " asc"));
                }
                if (statement.SortedInSql)
                    sql.Append(" order by ").Append(string.Join(",", order));
            }
            if (top > 0 && statement.SortedInSql)
                sql.Append(" limit ").Append(top.ToString(CultureInfo.InvariantCulture));
            statement.Sql = sql.ToString();
            return statement;
        }

        /// <summary>A member with a column in the class's tables (or its subclasses'), or null.</summary>
        private static XPMemberInfo FindColumnMember(XPClassInfo classInfo, string name)
        {
            // A path such as "Customer.Name" has no column in this stub, so a criterion on it
            // throws and a sort on it falls back to memory, whereas XPO joins the referenced
            // tables to reach a path.
            if (name.Contains("."))
                return null;
            XPMemberInfo member = classInfo.FindMember(name)
                ?? classInfo.Descendants.Select(d => d.FindMember(name)).FirstOrDefault(m => m != null);
            return member != null && !member.IsCollection ? member : null;
        }

        private static string Column(XPMemberInfo member, Dictionary<XPClassInfo, string> aliases)
        {
            return member.IsKey ? "N0.\"OID\"" : aliases[member.Owner] + "." + Quote(member.MappingField);
        }

        private static string Where(CriteriaOperator criteria, XPClassInfo classInfo, Dictionary<XPClassInfo, string> aliases, List<object> parameters)
        {
            // Only null, group, not, binary, property, key-list and link criteria are translated
            // in this stub, whereas XPO also turns in, between, function and aggregate criteria
            // into SQL.
            switch (criteria)
            {
                case null:
                    return null;
                case GroupOperator group:
                    List<string> parts = group.Operands
                        .Select(o => Where(o, classInfo, aliases, parameters))
                        .Where(p => p != null)
                        .ToList();
                    if (parts.Count == 0)
                        return null;
                    if (parts.Count == 1)
                        return parts[0];
                    return "(" + string.Join(group.OperatorType == GroupOperatorType.And ? " and " : " or ", parts) + ")";
                case UnaryNotOperator not:
                    string inner = Where(not.Operand, classInfo, aliases, parameters);
                    return inner == null ? null : "not (" + inner + ")";
                case BinaryOperator binary:
                    string left = Operand(binary.LeftOperand, classInfo, aliases, parameters);
                    string right = Operand(binary.RightOperand, classInfo, aliases, parameters);
                    if (right == "null" || left == "null")
                    {
                        string operand = right == "null" ? left : right;
                        if (binary.OperatorType == BinaryOperatorType.Equal)
                            return operand + " is null";
                        if (binary.OperatorType == BinaryOperatorType.NotEqual)
                            return operand + " is not null";
                    }
                    return left + " " + SqlOperator(binary.OperatorType) + " " + right;
                case OperandProperty property:
                    return Operand(property, classInfo, aliases, parameters) + " = " + Parameter(true, parameters);
                case KeysOperator keys:
                    return "N0.\"OID\" in (" + string.Join(",", keys.Keys.Select(k => Parameter(k, parameters))) + ")";
                case LinkOperator link:
                    LinkTableInfo table = link.Collection.Link;
                    return string.Format("N0.\"OID\" in (select {0} from {1} where {2} = {3})",
                        Quote(table.ItemColumn(link.Collection)), Quote(table.TableName),
                        Quote(table.OwnerColumn(link.Collection)), Parameter(link.OwnerKey, parameters));
                default:
                    return Operand(criteria, classInfo, aliases, parameters);
            }
        }

        private static string Operand(CriteriaOperator operand, XPClassInfo classInfo, Dictionary<XPClassInfo, string> aliases, List<object> parameters)
        {
            switch (operand)
            {
                case OperandProperty property:
                    XPMemberInfo member = FindColumnMember(classInfo, property.PropertyName);
                    if (member == null)
                        throw new NotSupportedException(string.Format("'{0}' is not a column of {1}", property.PropertyName, classInfo.TableName));
                    return Column(member, aliases);
                case OperandValue value:
                    return value.Value == null ? "null" : Parameter(ToParameterValue(value.Value), parameters);
                default:
                    return Where(operand, classInfo, aliases, parameters);
            }
        }

        private static string SqlOperator(BinaryOperatorType type)
        {
            switch (type)
            {
                case BinaryOperatorType.Equal: return "=";
                case BinaryOperatorType.NotEqual: return "<>";
                case BinaryOperatorType.Greater: return ">";
                case BinaryOperatorType.Less: return "<";
                case BinaryOperatorType.LessOrEqual: return "<=";
                // Every operator not listed, the arithmetic and bitwise ones included, comes out
                // as ">=" in this stub, whereas XPO writes each as its own SQL operator.
                default: return ">=";
            }
        }

        /// <summary>Adds a parameter and returns its name; a null value is written as null.</summary>
        internal static string Parameter(object value, List<object> parameters)
        {
            if (value == null)
                return "null";
            parameters.Add(value);
            return "@p" + (parameters.Count - 1).ToString(CultureInfo.InvariantCulture);
        }

        private static object ToParameterValue(object value)
        {
            if (value is XPBaseObject obj)
                return obj.Key;
            if (value is Enum)
                return Convert.ToInt32(value);
            return value;
        }

        /// <summary>The column value of a (non-reference) property value.</summary>
        internal static object ToStorage(XPMemberInfo member, object value)
        {
            if (member.Converter != null)
                value = member.Converter.ConvertToStorageType(value);
            if (value is Enum)
                return Convert.ToInt32(value);
            return value;
        }

        /// <summary>The property value of a (non-reference) column value.</summary>
        internal static object FromStorage(XPMemberInfo member, object value)
        {
            if (value is DBNull)
                value = null;
            if (member.Converter != null)
                return member.Converter.ConvertFromStorageType(value == null ? null : ChangeType(value, member.Converter.StorageType));
            if (value == null)
                return member.MemberType.IsValueType ? Activator.CreateInstance(member.MemberType) : null;
            return ChangeType(value, member.MemberType);
        }

        internal static object ChangeType(object value, Type type)
        {
            Type u = Nullable.GetUnderlyingType(type) ?? type;
            if (u.IsInstanceOfType(value))
                return value;
            if (u.IsEnum)
                return Enum.ToObject(u, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (u == typeof(DateTime) && value is string text)
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            if (u == typeof(bool) && value is string flag)
                return flag == "1" || string.Equals(flag, "true", StringComparison.OrdinalIgnoreCase);
            return Convert.ChangeType(value, u, CultureInfo.InvariantCulture);
        }

        private static string ColumnType(XPMemberInfo member)
        {
            if (member.IsReference)
                return "int";
            Type type = Nullable.GetUnderlyingType(member.StorageType) ?? member.StorageType;
            if (type == typeof(string))
                return member.Size <= 0 || member.Size > 4000 ? "text" : "nvarchar(" + member.Size.ToString(CultureInfo.InvariantCulture) + ")";
            if (type == typeof(bool))
                return "bit";
            if (type == typeof(byte))
                return "tinyint";
            if (type == typeof(short))
                return "smallint";
            if (type == typeof(int) || type.IsEnum)
                return "int";
            if (type == typeof(long))
                return "bigint";
            if (type == typeof(double))
                return "double";
            if (type == typeof(DateTime))
                return "datetime";
            if (type == typeof(byte[]))
                return "blob";
            // A storage type without a case here, such as decimal, float, char or Guid, throws in
            // this stub, whereas XPO gives each of these a column type.
            throw new NotSupportedException("No column type for " + member);
        }

        /// <summary>
        /// Creates the missing tables, columns, link tables and indexes of the classes; drops and
        /// alters nothing else.
        /// </summary>
        internal static void UpdateSchema(ConnectionProviderSql store, IEnumerable<XPClassInfo> classes)
        {
            store.Execute(CreateObjectTypeTable, null);
            var links = new Dictionary<string, LinkTableInfo>();
            foreach (XPClassInfo classInfo in classes.Where(c => c.IsPersistent))
            {
                var columns = classInfo.OwnMembers.Select(m => new KeyValuePair<string, string>(m.MappingField, ColumnType(m))).ToList();
                if (classInfo == classInfo.Root && classInfo.HasObjectType)
                    columns.Add(new KeyValuePair<string, string>("ObjectType", "int"));
                if (classInfo == classInfo.Root && classInfo.OptimisticLocking)
                    columns.Add(new KeyValuePair<string, string>("OptimisticLockField", "int"));
                EnsureTable(store, classInfo.TableName, classInfo == classInfo.Root, columns);
                foreach (XPMemberInfo member in classInfo.OwnMembers.Where(m => m.IsReference || m.IsIndexed))
                    EnsureIndex(store, classInfo.TableName, member.MappingField);
                foreach (XPMemberInfo collection in classInfo.Collections.Where(m => m.IsManyToMany))
                    links[collection.Link.TableName] = collection.Link;
            }
            foreach (LinkTableInfo link in links.Values)
            {
                var columns = new[] { link.First.Name, link.Second.Name }
                    .Select(c => new KeyValuePair<string, string>(c, "int")).ToList();
                EnsureTable(store, link.TableName, true, columns);
                foreach (var column in columns)
                    EnsureIndex(store, link.TableName, column.Key);
            }
        }

        private static void EnsureTable(ConnectionProviderSql store, string table, bool root, List<KeyValuePair<string, string>> columns)
        {
            HashSet<string> existing = store.GetColumns(table);
            if (existing.Count == 0)
            {
                var definitions = new List<string> { "\"OID\" integer primary key" + (root ? " autoincrement" : "") };
                definitions.AddRange(columns.Select(c => Quote(c.Key) + " " + c.Value));
                store.Execute("create table " + Quote(table) + " (" + string.Join(", ", definitions) + ")", null);
                return;
            }
            foreach (var column in columns.Where(c => !existing.Contains(c.Key)))
                store.Execute("alter table " + Quote(table) + " add column " + Quote(column.Key) + " " + column.Value, null);
        }

        private static void EnsureIndex(ConnectionProviderSql store, string table, string column)
        {
            store.Execute(string.Format("create index if not exists {0} on {1} ({2})",
                Quote("i" + column + "_" + table), Quote(table), Quote(column)), null);
        }
    }
}
