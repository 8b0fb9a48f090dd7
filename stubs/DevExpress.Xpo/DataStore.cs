// Replacement of XPO's data stores (DevExpress.Xpo.DB: IDataStore, AutoCreateOption,
// ConnectionProviderSql, SQLiteConnectionProvider, InMemoryDataStore, STASafeDataStore,
// DataCacheNode, SortingDirection), written for this tree. A store owns one open
// System.Data.SQLite connection; every statement runs under the store's lock, is logged through
// DevExpress.Xpo.Logger and reports failures as SqlExecutionErrorException.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Logger;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption
    {
        /// <summary>Creates the database file, tables, columns and indexes that are missing.</summary>
        DatabaseAndSchema,
        /// <summary>The schema is taken as it is; nothing is created or altered.</summary>
        SchemaAlreadyExists
    }

    public enum SortingDirection
    {
        Ascending,
        Descending
    }

    public interface IDataStore
    {
        AutoCreateOption AutoCreateOption { get; }
    }

    public abstract class ConnectionProviderSql : IDataStore, IDisposable
    {
        private IDbTransaction transaction;
        private Dictionary<string, int> objectTypeIds;

        protected ConnectionProviderSql(IDbConnection connection, AutoCreateOption autoCreateOption)
        {
            Connection = connection;
            AutoCreateOption = autoCreateOption;
            if (connection.State != ConnectionState.Open)
                connection.Open();
        }

        /// <summary>The store's own open connection.</summary>
        public IDbConnection Connection { get; }

        public AutoCreateOption AutoCreateOption { get; }

        /// <summary>Held around every statement and around a whole commit.</summary>
        internal object SyncRoot { get; } = new object();

        /// <summary>Assemblies whose tables this store has created or checked.</summary>
        internal HashSet<System.Reflection.Assembly> CheckedAssemblies { get; } = new HashSet<System.Reflection.Assembly>();

        internal abstract long LastInsertRowId { get; }

        internal List<object[]> Select(string sql, IList<object> parameters)
        {
            lock (SyncRoot)
            {
                return Run(sql, parameters, command =>
                {
                    var rows = new List<object[]>();
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                    }
                    return rows;
                });
            }
        }

        internal int Execute(string sql, IList<object> parameters)
        {
            lock (SyncRoot)
                return Run(sql, parameters, command => command.ExecuteNonQuery());
        }

        private T Run<T>(string sql, IList<object> parameters, Func<IDbCommand, T> action)
        {
            parameters = parameters ?? new object[0];
            LogManager.LogCommand(sql, parameters);
            try
            {
                using (IDbCommand command = Connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.Transaction = transaction;
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        IDbDataParameter parameter = command.CreateParameter();
                        parameter.ParameterName = "@p" + i;
                        parameter.Value = parameters[i] ?? DBNull.Value;
                        command.Parameters.Add(parameter);
                    }
                    return action(command);
                }
            }
            catch (Exception ex)
            {
                throw new SqlExecutionErrorException(sql, string.Join(",", parameters), ex);
            }
        }

        /// <summary>Runs <paramref name="work"/> in one transaction, under the store's lock.</summary>
        internal void InTransaction(Action work)
        {
            lock (SyncRoot)
            {
                transaction = Connection.BeginTransaction();
                try
                {
                    work();
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    // Type marks added inside the transaction are gone with it.
                    objectTypeIds = null;
                    throw;
                }
                finally
                {
                    transaction.Dispose();
                    transaction = null;
                }
            }
        }

        /// <summary>Column names of a table; empty when the table does not exist.</summary>
        internal HashSet<string> GetColumns(string table)
        {
            return new HashSet<string>(
                Select("select name from pragma_table_info('" + table.Replace("'", "''") + "')", null).Select(r => (string)r[0]),
                StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The XPObjectType row of a class (the type mark stored in ObjectType), added when missing.
        /// </summary>
        internal int GetObjectTypeId(XPClassInfo classInfo)
        {
            lock (SyncRoot)
            {
                if (objectTypeIds == null)
                {
                    if (AutoCreateOption == AutoCreateOption.DatabaseAndSchema)
                        Execute(Providers.SqlGenerator.CreateObjectTypeTable, null);
                    objectTypeIds = Select("select \"OID\",\"TypeName\" from \"XPObjectType\"", null)
                        .Where(r => r[1] is string)
                        .GroupBy(r => (string)r[1])
                        .ToDictionary(g => g.Key, g => Convert.ToInt32(g.First()[0]));
                }
                string typeName = classInfo.ClassType.FullName;
                if (!objectTypeIds.TryGetValue(typeName, out int id))
                {
                    Execute("insert into \"XPObjectType\"(\"TypeName\",\"AssemblyName\") values(@p0,@p1)",
                        new object[] { typeName, classInfo.ClassType.Assembly.GetName().Name });
                    id = (int)LastInsertRowId;
                    objectTypeIds.Add(typeName, id);
                }
                return id;
            }
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public class SQLiteConnectionProvider : ConnectionProviderSql
    {
        public SQLiteConnectionProvider(IDbConnection connection, AutoCreateOption autoCreateOption)
            : base(connection, autoCreateOption)
        {
        }

        /// <summary>Connection string of a database file; further keys may be appended after ';'.</summary>
        public static string GetConnectionString(string database)
        {
            return "Data Source=" + database;
        }

        internal override long LastInsertRowId
        {
            get { return ((SQLiteConnection)Connection).LastInsertRowId; }
        }
    }

    /// <summary>A private SQLite database in memory, created on demand.</summary>
    public class InMemoryDataStore : SQLiteConnectionProvider
    {
        public InMemoryDataStore()
            : base(new SQLiteConnection("Data Source=:memory:"), AutoCreateOption.DatabaseAndSchema)
        {
        }
    }

    /// <summary>
    /// Hands every call to the store it wraps; the wrapped store's lock already serialises them,
    /// so the UI thread may share it with the server.
    /// </summary>
    public class STASafeDataStore : IDataStore
    {
        public STASafeDataStore(IDataStore dataStore)
        {
            DataStore = dataStore;
        }

        internal IDataStore DataStore { get; }

        public AutoCreateOption AutoCreateOption
        {
            get { return DataStore.AutoCreateOption; }
        }
    }

    /// <summary>A node in front of a store. It keeps no cache of its own, so CatchUp has nothing to drop.</summary>
    public class DataCacheNode : IDataStore
    {
        public DataCacheNode(IDataStore dataStore)
        {
            DataStore = dataStore;
        }

        internal IDataStore DataStore { get; }

        public AutoCreateOption AutoCreateOption
        {
            get { return DataStore.AutoCreateOption; }
        }

        public void CatchUp()
        {
        }

        /// <summary>The SQL store under any wrappers.</summary>
        internal static ConnectionProviderSql Resolve(IDataStore store)
        {
            while (true)
            {
                switch (store)
                {
                    case ConnectionProviderSql sql:
                        return sql;
                    case STASafeDataStore sta:
                        store = sta.DataStore;
                        break;
                    case DataCacheNode node:
                        store = node.DataStore;
                        break;
                    default:
                        throw new NotSupportedException("Unknown data store " + store);
                }
            }
        }
    }
}
