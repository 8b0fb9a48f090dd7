using DevExpress.Xpo.DB;
using RalleLor.GuardTracker.Common.ObjectFactory;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SQLite;

namespace RalleLor.GuardTracker.Data.ObjectFactory
{
    /// <summary>
    /// Connection wrapper for SQLite data library.
    /// </summary>
    public class SQLiteConnectionWrapper : ISQLiteConnectionWrapper, IDisposable
    {
        /// <summary>
        /// Gets the connection.
        /// </summary>
        private SQLiteConnection connection;

        /// <summary>
        /// Whether the connection object is disposable.
        /// </summary>
        private readonly bool disposableConnection;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="connectionProvider">Connection provider</param>
        public SQLiteConnectionWrapper(SQLiteConnectionProvider connectionProvider)
        {
            // A connection obtained from the provider belongs to that provider, so Dispose leaves
            // it open.
            connection = (SQLiteConnection)((ConnectionProviderSql)connectionProvider).Connection;
            disposableConnection = false;
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="dbPath">Path to the database file</param>
        /// <param name="enablePooling">Is connection pooling enabled</param>
        public SQLiteConnectionWrapper(string dbPath, bool enablePooling)
        {
            // A connection opened from a path is owned and disposed by this wrapper.
            var poolingConnStr = GetPoolingConnStr(enablePooling);
            var connectionString = "Data Source=" + dbPath + ";" + poolingConnStr;
            connection = new SQLiteConnection(connectionString);
            connection.Open();
            disposableConnection = true;
        }

        /// <summary>
        /// Gets connection string part for pooling.
        /// </summary>
        /// <param name="enablePooling">Is connection pooling enabled</param>
        /// <returns></returns>
        public static string GetPoolingConnStr(bool enablePooling)
        {
            var enablePoolingStr = enablePooling ? "True" : "False";
            return "Pooling=" + enablePoolingStr;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Close()
        {
            connection.Close();
        }

        /// <summary>
        /// Backups the database.
        /// </summary>
        /// <param name="dstFilePath">Destination file path</param>
        /// <param name="stepPages">Step pages</param>
        /// <param name="stepCallback">Step callback</param>
        public void BackupDatabase(string dstFilePath, int stepPages, Func<int, int, bool> stepCallback)
        {
            // The destination is opened without pooling and disposed when the backup ends, so the
            // file is released.
            using (var dstWrapper = new SQLiteConnectionWrapper(dstFilePath, false))
            {
                // The number 250 is passed as the busy-retry wait for each step.
                int pageProgress = 250;
                // stepCallback receives the remaining pages and the total pages. Its bool result
                // decides whether the backup goes on.
                connection.BackupDatabase(dstWrapper.connection, "main", "main", stepPages, (source, sourceName, destination, destinationName, pages, remainingPages, totalPages, retry) => stepCallback.Invoke(remainingPages, totalPages), pageProgress);
            }
        }

        /// <summary>
        /// Executes a scalar statement without transaction.
        /// </summary>
        /// <param name="statement">Statement</param>
        /// <returns>Result</returns>
        public object ExecuteScalar(string statement)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = statement;
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Executes a non-query statement without transaction.
        /// </summary>
        /// <param name="statement">Statement</param>
        public void ExecuteNonQuery(string statement)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = statement;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads 0-th column without transaction.
        /// </summary>
        /// <param name="statement">Statement</param>
        /// <typepar name="T">Data type</typepar>
        /// <returns>Data</returns>
        public T[] ReadColumn0<T>(string statement)
        {
            var result = new List<object>();

            using (var command = connection.CreateCommand())
            {
                command.CommandText = statement;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(reader.GetValue(0));
                    }
                }
            }

            // Cast<T> unboxes without converting, so T must match the stored type exactly; for
            // example, integers arrive as long. DBNull values fail the cast.
            return result.Cast<T>().ToArray();
        }

        /// <summary>
        /// Reads column without transaction.
        /// </summary>
        /// <param name="statement">Statement</param>
        /// <param name="columnName">Column name</param>
        /// <typepar name="T">Data type</typepar>
        /// <returns>Data</returns>
        public T[] ReadColumn<T>(string statement, string columnName)
        {
            var result = new List<object>();

            using (var command = connection.CreateCommand())
            {
                command.CommandText = statement;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The ordinal is looked up again on every row. An unknown column name
                        // throws on the first row, and if there are no rows, no error is raised.
                        int ordinal = reader.GetOrdinal(columnName);
                        result.Add(reader.GetValue(ordinal));
                    }
                }
            }

            return result.Cast<T>().ToArray();
        }

        /// <summary>
        /// Reads 0-th column without transaction.
        /// </summary>
        /// <param name="statement">Statement</param>
        /// <typepar name="T">Data type</typepar>
        /// <returns>Data</returns>
        T[] ISQLiteConnectionWrapper.ReadColumn0<T>(string statement)
        {
            return ReadColumn0<T>(statement);
        }

        /// <summary>
        /// Executes a scalar statement without transaction.
        /// </summary>
        /// <param name="statement">Statement</param>
        /// <returns>Result</returns>
        object ISQLiteConnectionWrapper.ExecuteScalar(string statement)
        {
            return ExecuteScalar(statement);
        }

        /// <summary>
        /// Executes a non-query statement without transaction.
        /// </summary>
        /// <param name="statement">Statement</param>
        void ISQLiteConnectionWrapper.ExecuteNonQuery(string statement)
        {
            ExecuteNonQuery(statement);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            // Only an owned connection is disposed. Setting the field to null makes a second
            // Dispose do nothing.
            if (disposableConnection && connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }
    }
}
