using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Data.ObjectFactory;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleLor.GuardTracker.Data.Utils
{
    /// <summary>
    /// Helper for database queries.
    /// </summary>
    public static class DBQueryHelper
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Name of record table.
        /// </summary>
        public const string TableNameRecord = "XPRecord";

        /// <summary>
        /// Name of geopoint table.
        /// </summary>
        public const string TableNameGeoPoint = "XPGeoPoint";

        /// <summary>
        /// Name of alarm table.
        /// </summary>
        public const string TableNameAlarm = "XPAlarm";

        /// <summary>
        /// Name of of responsible table.
        /// </summary>
        public const string TableNameResponsible = "XPResponsible";





        /// <summary>
        /// Gets purge statements for records.
        /// </summary>
        /// <param name="maxTime">Max record time</param>
        /// <param name="portion">Portion</param>
        /// <param name="countStatement">Count statement</param>
        /// <param name="deleteStatement">Delete statement</param>
        public static void GetPurgeStatementsForRecords(DateTime maxTime, int portion, out string countStatement, out string deleteStatement)
        {
            string selectStatement = GetPurgeSelectStatementForRecords(maxTime, portion);
            // The count wraps the same limited select, so it returns at most portion. A caller can
            // repeat count and delete until the count reaches zero, clearing old rows in batches.
            countStatement = string.Format("SELECT COUNT(*) FROM ({0})", selectStatement);
            // The delete reuses the select, so it removes exactly the rows that were counted,
            // oldest first, at most portion per run.
            deleteStatement = string.Format("DELETE FROM {0} WHERE OID IN({1})", TableNameRecord, selectStatement);
        }

        /// <summary>
        /// Gets purge statement for records.
        /// </summary>
        /// <param name="maxTime">Max record time</param>
        /// <param name="portion">Portion</param>
        /// <returns></returns>
        public static string GetPurgeSelectStatementForRecords(DateTime maxTime, int portion)
        {
            // The sortable format "s" gives, for example, 2024-01-31T13:45:00. SQLite datetime()
            // accepts this form, and both sides are normalised through datetime() so the
            // comparison does not depend on the exact stored text.
            var maxTimeStr = maxTime.ToString("s");
            // LIMIT caps one batch. ORDER BY TimeStamp makes each batch remove the oldest rows
            // first.
            return string.Format("SELECT OID FROM {0} WHERE datetime(TimeStamp) < datetime('{1}') ORDER BY TimeStamp ASC LIMIT {2}", TableNameRecord, maxTimeStr, portion);
        }

        /// <summary>
        /// Gets purge statements for geopoints.
        /// </summary>
        /// <param name="maxTime">Max record time</param>
        /// <param name="portion">Portion</param>
        /// <param name="countStatement">Count statement</param>
        /// <param name="deleteStatement">Delete statement</param>
        public static void GetPurgeStatementsForGeoPoints(DateTime maxTime, int portion, out string countStatement, out string deleteStatement)
        {
            string selectStatement = GetPurgeSelectStatementForGeoPoints(maxTime, portion);
            countStatement = string.Format("SELECT COUNT(*) FROM ({0})", selectStatement);
            deleteStatement = string.Format("DELETE FROM {0} WHERE OID IN({1})", TableNameGeoPoint, selectStatement);
        }

        /// <summary>
        /// Gets purge statement for geopoints.
        /// </summary>
        /// <param name="maxTime">Max record time</param>
        /// <param name="portion">Portion</param>
        /// <returns></returns>
        public static string GetPurgeSelectStatementForGeoPoints(DateTime maxTime, int portion)
        {
            var maxTimeStr = maxTime.ToString("s");
            return string.Format("SELECT OID FROM {0} WHERE datetime(TimeStamp) < datetime('{1}') ORDER BY TimeStamp ASC LIMIT {2}", TableNameGeoPoint, maxTimeStr, portion);
        }





        /// <summary>
        /// Gets purge statements for lost alarms.
        /// </summary>
        /// <param name="portion">Portion</param>
        /// <param name="countStatement">Count statement</param>
        /// <param name="deleteStatement">Delete statement</param>
        public static void GetPurgeStatementsForLostAlarms(int portion, out string countStatement, out string deleteStatement)
        {
            string selectStatement = GetPurgeSelectStatementForLostAlarms(portion);
            countStatement = string.Format("SELECT COUNT(*) FROM ({0})", selectStatement);
            deleteStatement = string.Format("DELETE FROM {0} WHERE OID IN({1})", TableNameAlarm, selectStatement);
        }

        /// <summary>
        /// Gets purge statement for lost alarms.
        /// </summary>
        /// <param name="portion">Portion</param>
        /// <returns></returns>
        public static string GetPurgeSelectStatementForLostAlarms(int portion)
        {
            // A lost alarm is one whose Unit has no matching row in XPUnit. Such alarms are purged
            // oldest first by ReceiveTime, at most portion per batch.
            return string.Format("SELECT OID FROM {0} WHERE NOT EXISTS (SELECT 1 FROM XPUnit WHERE XPUnit.Oid = {0}.Unit) ORDER BY ReceiveTime ASC LIMIT {1}", TableNameAlarm, portion);
        }





        /// <summary>
        /// Gets statement to purge deleted objects.
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <returns>SQL-statement</returns>
        public static string GetPurgeDeletedOjectsStatement(string tableName)
        {
            // XPO marks deleted objects by setting GCRecord instead of removing the row. This
            // statement physically removes every such row in the table.
            return string.Format("DELETE FROM {0} WHERE GCRecord IS NOT NULL", tableName);
        }

        /// <summary>
        /// Gets existing external unread records statement.
        /// </summary>
        /// <param name="recordTypes">Record types</param>
        /// <returns>SQL-statement</returns>
        public static string GetExtUnreadRecordsExistsStatement(RecordType[] recordTypes)
        {
            string recordTypeClause = GetRecordTypeClause(recordTypes);

            // Only visible rows that are marked ExtUnread and whose unit still exists are counted.
            // The type filter is kept in parentheses so its OR terms do not mix with the AND
            // conditions.
            string selectStatement = string.Format
            (
                "SELECT 1 FROM {0} WHERE Hidden = 0 AND ExtUnread = 1 AND EXISTS (SELECT 1 FROM XPUnit WHERE XPUnit.Oid = {0}.Unit) AND ({1})",
                TableNameRecord,
                recordTypeClause
            );

            // SELECT EXISTS returns 0 or 1 as an integer, which fits GetBoolResult.
            return string.Format("SELECT EXISTS ({0})", selectStatement);
        }

        /// <summary>
        /// Gets external unread unit numbers statement.
        /// </summary>
        /// <param name="recordTypes">Record types</param>
        /// <returns>SQL-statement</returns>
        public static string GetExtUnreadUnitNumbersStatement(RecordType[] recordTypes)
        {
            string recordTypeClause = GetRecordTypeClause(recordTypes);

            // Each unit number appears once, however many matching records that unit has, because
            // the filter is an EXISTS subquery rather than a join.
            return string.Format
            (
                "SELECT Number FROM XPUnit WHERE EXISTS (SELECT 1 FROM {0} WHERE Hidden = 0 AND ExtUnread = 1 AND Unit = XPUnit.Oid AND ({1}))",
                TableNameRecord,
                recordTypeClause
            );
        }

        /// <summary>
        /// Gets statement to reset external unread records.
        /// </summary>
        /// <param name="recordIds">Record identifiers</param>
        /// <returns>SQL-statement</returns>
        public static string GetResetExtUnreadRecordsStatement(int[] recordIds)
        {
            string oidClause = GetOidClause(recordIds);
            // The OID list is an OR chain built from integers, so no quoting is needed.
            return string.Format("UPDATE {0} SET ExtUnread = FALSE WHERE {1}", TableNameRecord, oidClause);
        }

        /// <summary>
        /// Gets statement to read unit identifiers.
        /// </summary>
        /// <returns>SQL-statement</returns>
        public static string GetReadUnitIdsStatement()
        {
            return string.Format("SELECT OID FROM XPUnit");
        }

        /// <summary>
        /// Gets statement to delete alarms.
        /// </summary>
        /// <param name="alarmIds">Alarm identifiers</param>
        /// <returns>SQL-statement</returns>
        public static string GetDeleteAlarmsStatement(int[] alarmIds)
        {
            string oidClause = GetOidClause(alarmIds);
            return string.Format("DELETE FROM {0} WHERE {1}", TableNameAlarm, oidClause);
        }





        /// <summary>
        /// Gets record type clause.
        /// </summary>
        /// <param name="recordTypes">Record types</param>
        /// <returns>SQL-fragment</returns>
        private static string GetRecordTypeClause(RecordType[] recordTypes)
        {
            if (MiscUtils.IsArrayNullOrEmpty(recordTypes))
                return string.Empty;

            // For example, types 2 and 5 give "RecordType = 2 OR RecordType = 5". An empty or null
            // array gives an empty string, which leaves "()" in the calling statements.
            return recordTypes.Aggregate(string.Empty, (result, recordType) => StringUtils.ConcatStrings(" OR ", result, string.Format("RecordType = {0}", (int)recordType)));
        }

        /// <summary>
        /// Gets OID clause.
        /// </summary>
        /// <param name="ids">Record identifiers</param>
        /// <returns>SQL-fragment</returns>
        private static string GetOidClause(int[] ids)
        {
            if (MiscUtils.IsArrayNullOrEmpty(ids))
                return string.Empty;

            // For example, ids 3 and 7 give "Oid = 3 OR Oid = 7". An empty or null array gives an
            // empty string, so the caller's WHERE has no condition after it.
            return ids.Aggregate(string.Empty, (result, id) => StringUtils.ConcatStrings(" OR ", result, string.Format("Oid = {0}", id)));
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL literal.
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>Escaped value</returns>
        private static string EscapeLiteral(string value)
        {
            // Doubling single quotes is the SQL literal escape, so a name that contains a quote
            // stays inside the '...' literal. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }





        /// <summary>
        /// Determines whether the index exists.
        /// </summary>
        /// <param name="connWrapper">Connection wrapper</param>
        /// <param name="indexName">Index name</param>
        /// <returns>Whether the index exists</returns>
        public static bool IsIndexExists(SQLiteConnectionWrapper connWrapper, string indexName)
        {
            string selectStatement = string.Format("SELECT COUNT(*) FROM sqlite_master WHERE type = 'index' AND name = '{0}'", EscapeLiteral(indexName));
            return GetBoolResult(connWrapper, selectStatement);
        }

        /// <summary>
        /// Determines whether the column exists.
        /// </summary>
        /// <param name="connWrapper">Connection wrapper</param>
        /// <param name="tableName">Table name</param>
        /// <param name="columnName">Column name</param>
        /// <returns>Whether the column exists</returns>
        public static bool IsColumnExists(SQLiteConnectionWrapper connWrapper, string tableName, string columnName)
        {
            string selectStatement = string.Format("SELECT COUNT(*) FROM pragma_table_info('{0}') WHERE name = '{1}'", EscapeLiteral(tableName), EscapeLiteral(columnName));
            return GetBoolResult(connWrapper, selectStatement);
        }

        /// <summary>
        /// Gets Boolean result.
        /// </summary>
        /// <param name="connWrapper">Connection wrapper</param>
        /// <param name="selectStatement">Select statement</param>
        /// <returns>Result</returns>
        public static bool GetBoolResult(ISQLiteConnectionWrapper connWrapper, string selectStatement)
        {
            // SQLite returns COUNT(*) and EXISTS results as Int64, so the unboxing cast to long
            // matches them. A statement that returns some other type would make this cast throw.
            long result = (long)connWrapper.ExecuteScalar(selectStatement);
            return result > 0;
        }

        /// <summary>
        /// Creates index.
        /// </summary>
        /// <param name="connWrapper">Connection wrapper</param>
        /// <param name="indexName">Index name</param>
        /// <param name="tableName">Table name</param>
        /// <param name="columns">Columns</param>
        public static void CreateIndex(SQLiteConnectionWrapper connWrapper, string indexName, string tableName, IEnumerable<string> columns)
        {
            string columnsStr = StringUtils.ConcatStrings(", ", columns);
            // IF NOT EXISTS turns a repeat call into a no-op instead of an error. The index and
            // table names are inserted as they are, without escaping.
            string statement = string.Format("CREATE INDEX IF NOT EXISTS {0} ON {1}({2})", indexName, tableName, columnsStr);
            logger.Info(statement);
            connWrapper.ExecuteNonQuery(statement);
        }

        /// <summary>
        /// Drops index.
        /// </summary>
        /// <param name="connWrapper">Connection wrapper</param>
        /// <param name="indexName">Index name</param>
        public static void DropIndex(SQLiteConnectionWrapper connWrapper, string indexName)
        {
            // There is no IF EXISTS, so dropping an index that does not exist throws.
            string statement = string.Format("DROP INDEX {0}", indexName);
            logger.Info(statement);
            connWrapper.ExecuteNonQuery(statement);
        }

        /// <summary>
        /// Renamed column.
        /// </summary>
        /// <param name="connWrapper">Connection wrapper</param>
        /// <param name="tableName">Table name</param>
        /// <param name="columnName">Column name</param>
        /// <param name="newColumnName">New column name</param>
        public static void RenameColumn(SQLiteConnectionWrapper connWrapper, string tableName, string columnName, string newColumnName)
        {
            // RENAME COLUMN needs an SQLite version that supports it; older engines reject the
            // statement.
            string statement = "ALTER TABLE " + tableName + " RENAME COLUMN " + columnName + " TO " + newColumnName;
            logger.Info(statement);
            connWrapper.ExecuteNonQuery(statement);
        }

        /// <summary>
        /// Gets table index name array.
        /// </summary>
        /// <param name="connWrapper">Connection wrapper</param>
        /// <param name="tableName">Table name</param>
        public static string[] GetTableIndexNameArray(SQLiteConnectionWrapper connWrapper, string tableName)
        {
            string selectStatement = string.Format("SELECT name FROM sqlite_master WHERE type = 'index' AND tbl_name = '{0}'", EscapeLiteral(tableName));
            return connWrapper.ReadColumn0<string>(selectStatement);
        }
    }
}
