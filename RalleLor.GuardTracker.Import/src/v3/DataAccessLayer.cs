/*
 * Wraps the typed GuardTracker table adapters around one Jet/Access database file and adds helpers
 * that run raw SQL for data updates and schema changes. The constructor creates the adapters,
 * hooks most of them so each inserted row gets its database-generated key back, and then points
 * the manager and every listed adapter at one connection string. FillMainPart loads the main
 * tables into a dataset with constraints suspended. The SetValue, Create, Add, Remove and schema
 * methods build SQL text with bracketed names and run it through ExecuteCommand, which opens the
 * connection only when it is closed and closes it again afterwards.
 */
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Import.Properties;
using RalleLor.GuardTracker.Import.v3.GuardTrackerDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace RalleLor.GuardTracker.Import.v3
{
    /// <summary>
    /// Derives from the typed TableAdapterManager, so the adapter properties assigned below and the
    /// base Connection come from it; instances attach event handlers to adapters and must be
    /// disposed to detach them.
    /// </summary>
    internal class DataAccessLayer : TableAdapterManager
    {
        /// <summary>
        /// Database path reported by FilePath; for an empty constructor argument it is the default
        /// file in the application folder and is not read back from the connection string.
        /// </summary>
        private String filePath;

        /// <summary>
        /// Executes command 'commandText' by 'command', provides connections handling
        /// </summary>
        /// <param name="command">Command to execute</param>
        /// <param name="commandText">Text of the command</param>
        /// <param name="converter">Method to execute</param>
        public static T ExecuteCommand<T>(OleDbCommand command, string commandText,
                                          Converter<OleDbCommand, T> converter)
        {
            // prevOpen is true only when this call opened the connection, so a connection the
            // caller already had open, for example during an adapter update, is left open
            // afterwards.
            bool prevOpen = false;
            if (command.Connection.State == ConnectionState.Closed)
            {
                command.Connection.Open();
                prevOpen = true;
            }
            // The command's own text is saved and restored in finally, which lets a shared command
            // such as an adapter's InsertCommand run a different statement and still run its
            // INSERT for the next row.
            String prevCommandText = command.CommandText;
            command.CommandText = commandText;
            try
            {
                // The converter does the actual execution; its result is returned only after the
                // finally block has closed a connection opened here and restored the text, and the
                // same cleanup runs if it throws.
                return converter(command);
            }
            finally
            {
                if (prevOpen)
                    command.Connection.Close();
                command.CommandText = prevCommandText;
            }
        }

        /// <summary>
        /// ExequteNonQuery(connection, commandText) executes commandText (SQL OLEDB expression)
        /// using connection, managing connection open/close
        /// </summary>
        /// <param name="connection">Connection to use for commandText expression execution</param>
        /// <param name="commandText">SQL OLEDB expression to execute</param>
        /// <returns>Number of rows affected by the query expression</returns>
        public static int ExequteNonQuery(OleDbConnection connection, String commandText)
        {
            // The temporary command is disposed after execution; the connection itself is not
            // disposed and is only closed again if ExecuteCommand opened it.
            using (OleDbCommand command = new OleDbCommand(commandText, connection))
            {
                return ExecuteCommand(command, commandText,
                                      cmd => cmd.ExecuteNonQuery());
            }
        }

        /// <summary>
        /// ExequteScalar(command, commandText) executes commandText (SQL OLEDB expression)
        /// using command, managing connection open/close
        /// </summary>
        /// <param name="command">Command to use for commandText expression execution</param>
        /// <param name="commandText">SQL OLEDB expression to execute</param>
        /// <returns>Result of the query expression</returns>
        public static Object ExequteScalar(OleDbCommand command, String commandText)
        {
            // Unlike the instance overload, this one runs on a caller-owned command and leaves it
            // undisposed; UpdateIdentity relies on that to query through an adapter's
            // InsertCommand.
            return ExecuteCommand(command,
                                  commandText,
                                  cmd => cmd.ExecuteScalar());
        }

        public static String DateTime2String(DateTime time)
        {
            // Builds a Jet date expression from the invariant culture's general pattern,
            // month/day/year followed by 24-hour time as in CDate(#MM/dd/yyyy HH:mm:ss#) with the
            // digits filled in, so the text does not depend on the user's regional settings.
            return String.Format("CDate(#{0}#)", time.ToString(DateTimeFormatInfo.InvariantInfo));
        }

        public static String CreateConnectionString(String filePath)
        {
            // A non-empty path yields a Jet 4.0 provider string for that file; null or empty falls
            // back to the connection string stored in the application settings.
            if (!String.IsNullOrEmpty(filePath))
            {
                return String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", filePath);
            }
            else
            {
                return Settings.Default.GuardTrackerConnectionString;
            }
        }

        /// <summary>
        /// DataAccessLayer(filePath) constructor
        /// </summary>
        /// <param name="filePath">Path to the file of the database to open/create</param>
        public DataAccessLayer(String filePath)
        {
            // Order matters: the adapters must exist before their Adapter objects are hooked and
            // before their connections receive the connection string.
            CreateTableAdapters();
            SusbscibeEvents();
            CreateConnections(filePath);
            // The default path is only recorded for FilePath; the connection in this case still
            // uses the settings connection string chosen in CreateConnections.
            if (String.IsNullOrEmpty(filePath))
            {
                this.filePath = Path.Combine(Application.StartupPath, "GuardTracker.mdb");
            }
            else
            {
                this.filePath = filePath;
            }
        }

        /// <summary>
        /// DataAccessLayer() Constructs DataAccessLayer using default database
        /// </summary>
        public DataAccessLayer() : this(String.Empty)
        {
        }

        public String FilePath
        {
            get
            {
                return this.filePath;
            }
        }

        public OleDbConnection Connection
        {
            get
            {
                // Throws InvalidCastException if the manager's base connection is not an
                // OleDbConnection.
                return (OleDbConnection)base.Connection;
            }
        }
        /// <summary>
        /// Creates connections for table adapters
        /// </summary>
        private void CreateConnections(String fileName)
        {
            // Each listed adapter gets the same string as the manager's Connection, so all of them
            // target one database; an adapter added to CreateTableAdapters must also be added here
            // or its connection string is not set.
            string connectionString = CreateConnectionString(fileName);
            this.Connection.ConnectionString = connectionString;
            this.UnitTableAdapter.Connection.ConnectionString = connectionString;
            this.BossTableAdapter.Connection.ConnectionString = connectionString;
            this.AddressTableAdapter.Connection.ConnectionString = connectionString;
            this.PersonTableAdapter.Connection.ConnectionString = connectionString;
            this.UserTableAdapter.Connection.ConnectionString = connectionString;
            this.CrewTableAdapter.Connection.ConnectionString = connectionString;
            this.InputTableAdapter.Connection.ConnectionString = connectionString;
            this.OutputTableAdapter.Connection.ConnectionString = connectionString;
            this.GroupTableAdapter.Connection.ConnectionString = connectionString;
            this.CarTableAdapter.Connection.ConnectionString = connectionString;
            this.BuildingTableAdapter.Connection.ConnectionString = connectionString;
            this.LineTableAdapter.Connection.ConnectionString = connectionString;
            this.MapTableAdapter.Connection.ConnectionString = connectionString;
            this.EventTableAdapter.Connection.ConnectionString = connectionString;
            this.GeoPointTableAdapter.Connection.ConnectionString = connectionString;
            this.SensorTableAdapter.Connection.ConnectionString = connectionString;
            this.Unit2BossTableAdapter.Connection.ConnectionString = connectionString;
            this.Unit2CrewTableAdapter.Connection.ConnectionString = connectionString;
            this.Unit2GroupTableAdapter.Connection.ConnectionString = connectionString;
            this.Unit2MapTableAdapter.Connection.ConnectionString = connectionString;
            this.Unit2LineTableAdapter.Connection.ConnectionString = connectionString;
            this.PerimeterTableAdapter.Connection.ConnectionString = connectionString;
            this.RawDataTableAdapter.Connection.ConnectionString = connectionString;
        }

        /// <summary>
        /// Creates TableAdapters
        /// </summary>
        private void CreateTableAdapters()
        {
            // Replaces the manager's adapter properties with new instances; this must run before
            // SusbscibeEvents and CreateConnections, which dereference each of them.
            UnitTableAdapter = new UnitTableAdapter();
            BossTableAdapter = new BossTableAdapter();
            AddressTableAdapter = new AddressTableAdapter();
            PersonTableAdapter = new PersonTableAdapter();
            UserTableAdapter = new UserTableAdapter();
            CrewTableAdapter = new CrewTableAdapter();
            InputTableAdapter = new InputTableAdapter();
            OutputTableAdapter = new OutputTableAdapter();
            GroupTableAdapter = new GroupTableAdapter();
            CarTableAdapter = new CarTableAdapter();
            BuildingTableAdapter = new BuildingTableAdapter();
            LineTableAdapter = new LineTableAdapter();
            MapTableAdapter = new MapTableAdapter();
            EventTableAdapter = new EventTableAdapter();
            GeoPointTableAdapter = new GeoPointTableAdapter();
            SensorTableAdapter = new SensorTableAdapter();
            Unit2BossTableAdapter = new Unit2BossTableAdapter();
            Unit2CrewTableAdapter = new Unit2CrewTableAdapter();
            Unit2GroupTableAdapter = new Unit2GroupTableAdapter();
            Unit2MapTableAdapter = new Unit2MapTableAdapter();
            Unit2LineTableAdapter = new Unit2LineTableAdapter();
            PerimeterTableAdapter = new PerimeterTableAdapter();
            RawDataTableAdapter = new RawDataTableAdapter();
        }


        /// <summary>
        /// Retrunes new identity to data set table
        /// </summary>
        private void UpdateIdentity(Object sender, OleDbRowUpdatedEventArgs args)
        {
            // Reacts only to a successful insert; updates, deletes, errored and skipped rows are
            // left as the adapter set them.
            if (args.Status != System.Data.UpdateStatus.Continue || args.StatementType != StatementType.Insert)
                return;
            OleDbDataAdapter adapter = (OleDbDataAdapter)sender;
            DataRow row = args.Row;
            // Only the first primary key column is written, so the table must have a primary key
            // (an empty key array throws here) and the generated value must belong to that first
            // column.
            DataColumn column = args.Row.Table.PrimaryKey[0];
            // Runs through the adapter's own InsertCommand so the identity query uses the
            // connection that just performed the insert; ExecuteCommand then restores the INSERT
            // text for the next row.
            row[column] = ExequteScalar(adapter.InsertCommand, "SELECT @@IDENTITY");
            // Marks the row Unchanged again, so writing the key does not leave it Modified and
            // send it back as an update.
            row.AcceptChanges();
        }

        /// <summary>
        /// Subscribes to OleDbDataAdapter events
        /// </summary>
        private void SusbscibeEvents(OleDbDataAdapter adapter)
        {
            // Paired with UnsubscribeEvents; adding the same handler twice would make it run twice
            // per row.
            adapter.RowUpdated += UpdateIdentity;
        }

        /// <summary>
        /// Unsubscribes to OleDbDataAdapter events
        /// </summary>
        private void UnsubscribeEvents(OleDbDataAdapter adapter)
        {
            adapter.RowUpdated -= UpdateIdentity;
        }

        /// <summary>
        /// Subscribes table adapters to events
        /// </summary>
        private void SusbscibeEvents()
        {
            // The five Unit2 adapters are not hooked, so rows they insert keep the key values set
            // in the dataset; UnsubscribeEvents must list the same adapters as this method.
            SusbscibeEvents(this.UnitTableAdapter.Adapter);
            SusbscibeEvents(this.BossTableAdapter.Adapter);
            SusbscibeEvents(this.AddressTableAdapter.Adapter);
            SusbscibeEvents(this.PersonTableAdapter.Adapter);
            SusbscibeEvents(this.UserTableAdapter.Adapter);
            SusbscibeEvents(this.CrewTableAdapter.Adapter);
            SusbscibeEvents(this.InputTableAdapter.Adapter);
            SusbscibeEvents(this.OutputTableAdapter.Adapter);
            SusbscibeEvents(this.GroupTableAdapter.Adapter);
            SusbscibeEvents(this.CarTableAdapter.Adapter);
            SusbscibeEvents(this.BuildingTableAdapter.Adapter);
            SusbscibeEvents(this.LineTableAdapter.Adapter);
            SusbscibeEvents(this.MapTableAdapter.Adapter);
            SusbscibeEvents(this.EventTableAdapter.Adapter);
            SusbscibeEvents(this.GeoPointTableAdapter.Adapter);
            SusbscibeEvents(this.SensorTableAdapter.Adapter);
            SusbscibeEvents(this.PerimeterTableAdapter.Adapter);
            SusbscibeEvents(this.RawDataTableAdapter.Adapter);
        }

        /// <summary>
        /// Unsubscribes table adapters from events
        /// </summary>
        private void UnsubscribeEvents()
        {
            UnsubscribeEvents(this.UnitTableAdapter.Adapter);
            UnsubscribeEvents(this.BossTableAdapter.Adapter);
            UnsubscribeEvents(this.AddressTableAdapter.Adapter);
            UnsubscribeEvents(this.PersonTableAdapter.Adapter);
            UnsubscribeEvents(this.UserTableAdapter.Adapter);
            UnsubscribeEvents(this.CrewTableAdapter.Adapter);
            UnsubscribeEvents(this.InputTableAdapter.Adapter);
            UnsubscribeEvents(this.OutputTableAdapter.Adapter);
            UnsubscribeEvents(this.GroupTableAdapter.Adapter);
            UnsubscribeEvents(this.CarTableAdapter.Adapter);
            UnsubscribeEvents(this.BuildingTableAdapter.Adapter);
            UnsubscribeEvents(this.LineTableAdapter.Adapter);
            UnsubscribeEvents(this.MapTableAdapter.Adapter);
            UnsubscribeEvents(this.EventTableAdapter.Adapter);
            UnsubscribeEvents(this.GeoPointTableAdapter.Adapter);
            UnsubscribeEvents(this.SensorTableAdapter.Adapter);
            UnsubscribeEvents(this.PerimeterTableAdapter.Adapter);
            UnsubscribeEvents(this.RawDataTableAdapter.Adapter);
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before the base disposal runs.
            this.UnsubscribeEvents();
            base.Dispose(disposing);
        }

        public void FillMainPart(GuardTrackerDataSet ds)
        {
            // Constraints are off while filling so the tables can be loaded in this order
            // regardless of the relations between them.
            ds.EnforceConstraints = false;
            try
            {
                // Event, GeoPoint and RawData have adapters but are not loaded by this method.
                UnitTableAdapter.Fill(ds.Unit);
                Unit2BossTableAdapter.Fill(ds.Unit2Boss);
                Unit2CrewTableAdapter.Fill(ds.Unit2Crew);
                Unit2GroupTableAdapter.Fill(ds.Unit2Group);
                Unit2MapTableAdapter.Fill(ds.Unit2Map);
                Unit2LineTableAdapter.Fill(ds.Unit2Line);
                BossTableAdapter.Fill(ds.Boss);
                CrewTableAdapter.Fill(ds.Crew);
                GroupTableAdapter.Fill(ds.Group);
                MapTableAdapter.Fill(ds.Map);
                InputTableAdapter.Fill(ds.Input);
                SensorTableAdapter.Fill(ds.Sensor);
                OutputTableAdapter.Fill(ds.Output);
                BuildingTableAdapter.Fill(ds.Building);
                CarTableAdapter.Fill(ds.Car);
                AddressTableAdapter.Fill(ds.Address);
                PersonTableAdapter.Fill(ds.Person);
                UserTableAdapter.Fill(ds.User);
                LineTableAdapter.Fill(ds.Line);
                PerimeterTableAdapter.Fill(ds.Perimeter);
            }
            finally
            {
                // Turning constraints back on checks all loaded rows at once; on a violation
                // DataHelper throws a DataException listing each row error.
                DataHelper.SetEnforceConstraintsWithErrorsCollection(ds);
            }
        }

        private ConnectionState OpenConnection()
        {
            ConnectionState prevState = this.Connection.State;
            // ConnectionState is a flag set, so the Open bit is tested: Closed (0) opens the
            // connection, Open (1) leaves it as it is.
            if ((this.Connection.State & ConnectionState.Open) != ConnectionState.Open)
            {
                this.Connection.Open();
            }
            // The state before opening is returned so CloseConnection can restore it.
            return prevState;
        }

        private void CloseConnection(ConnectionState previousState)
        {
            // Closes only if the saved state lacked Open, so only a connection opened by
            // OpenConnection is closed.
            if ((previousState & ConnectionState.Open) != ConnectionState.Open)
                this.Connection.Close();
        }

        /// <summary>
        /// Executes action provivding connection open/close handling.
        /// </summary>
        /// <param name="action">Action to execute</param>
        private void ConnectionAction(MethodInvoker action)
        {
            // The finally restores the previous connection state even when the action throws.
            ConnectionState prevState = this.OpenConnection();
            try
            {
                action();
            }
            finally
            {
                this.CloseConnection(prevState);
            }
        }

        private string[] AddBrackets(string[] strings)
        {
            String[] newStrings = new String[strings.Length];
            for (int i = 0; i < strings.Length; i++)
            {
                // Wraps each name as a Jet identifier, e.g. {"A","B"} becomes {"[A]","[B]"}; an
                // empty array yields an empty array.
                newStrings[i] = String.Format("[{0}]", strings[i]);
            }
            return newStrings;
        }

        public Object ExequteScalar(String commandText)
        {
            // Runs on the manager's Connection; the schema methods below go through this and
            // ignore the returned value.
            using (OleDbCommand command = new OleDbCommand(commandText,
                                                           this.Connection))
            {
                return ExecuteCommand(command, commandText,
                                      cmd => cmd.ExecuteScalar());
            }
        }

        public void SetValue(String tableName, String columnName, Boolean value)
        {
            // Sets the column in every row of the table, since no WHERE clause is added; e.g.
            // table T, column C and true give UPDATE [T] SET [C] = TRUE.
            String strValue = value ? "TRUE" : "FALSE";
            String query = String.Format("UPDATE [{0}] SET [{1}] = {2}",
                                          tableName, columnName, strValue);
            DataAccessLayer.ExequteNonQuery(this.Connection, query);
        }

        public void SetValue(String tableName, String columnName, Byte value)
        {
            // The number is written as a literal, e.g. 7 gives UPDATE [T] SET [C] = 7.
            String strValue = value.ToString();
            String query = String.Format("UPDATE [{0}] SET [{1}] = {2}",
                                          tableName, columnName, strValue);
            DataAccessLayer.ExequteNonQuery(this.Connection, query);
        }

        /// <summary>
        /// Sets 32-bit integer value to a columnName in the tableName
        /// </summary>
        public void SetValue(String tableName, String columnName, Int32 value)
        {
            // Like the other overloads this updates every row, and the affected-row count from
            // ExequteNonQuery is discarded.
            String strValue = value.ToString();
            String query = String.Format("UPDATE [{0}] SET [{1}] = {2}",
                                          tableName, columnName, strValue);
            DataAccessLayer.ExequteNonQuery(this.Connection, query);
        }

        /// <summary>
        /// Creates index on the table
        /// </summary>
        /// <param name="tableName">table name where index should be created</param>
        /// <param name="columnName">column name to create index on</param>
        public void CreateIndex(String tableName, String columnName)
        {
            // The index takes the column's name, so CreateIndex("T","C") runs CREATE INDEX [C] ON
            // [T] ([C]).
            string sqlSentence = String.Format("CREATE INDEX [{0}] ON [{1}] ([{2}])",
                                               columnName, tableName, columnName);
            this.ExequteScalar(sqlSentence);
        }

        /// <summary>
        /// Create new table in database
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="fieldDescriptions">field names - types - primary key flags</param>
        public void CreateTable(String tableName, FieldDescription[] fieldDescriptions)
        {
            List<String> fields = new List<String>();
            List<String> primaryKeys = new List<String>();
            foreach (FieldDescription fd in fieldDescriptions)
            {
                // Names are bracketed but the type text is inserted as written, so
                // FieldDescription.Type must be valid Jet SQL such as TEXT(50).
                String fieldDefinition = String.Format("[{0}] {1}", fd.Name, fd.Type);
                fields.Add(fieldDefinition);
                if (fd.Primary)
                {
                    primaryKeys.Add(String.Format("[{0}]", fd.Name));
                }
            }
            string _fields = StringUtils.ConcatStrings(", ", fields);
            string strPkeys = StringUtils.ConcatStrings(", ", primaryKeys);
            String sqlSentence;
            // With no primary flags the PRIMARY KEY clause is omitted; e.g. fields ID COUNTER
            // (primary) and Name TEXT(50) give CREATE TABLE [T] ([ID] COUNTER, [Name] TEXT(50),
            // PRIMARY KEY ([ID])).
            if (String.IsNullOrEmpty(strPkeys))
            {
                sqlSentence = String.Format("CREATE TABLE [{0}] ({1})",
                                            tableName, _fields);
            }
            else
            {
                sqlSentence = String.Format("CREATE TABLE [{0}] ({1}, PRIMARY KEY ({2}))",
                                          tableName, _fields, strPkeys);
            }
            this.ExequteScalar(sqlSentence);
        }

        /// <summary>
        /// Add primary index to the existing table
        /// </summary>
        /// <param name="tableName">name of the table to add index to</param>
        /// <param name="fieldNames">name of the columns to use</param>
        public void AddPrimaryKey(String tableName, string[] fieldNames)
        {
            // All given names form one composite key, e.g. {"A","B"} gives ALTER TABLE [T] ADD
            // PRIMARY KEY ([A], [B]).
            string enumeratedFields = StringUtils.ConcatStrings(", ", this.AddBrackets(fieldNames));
            string sqlSentence = String.Format("ALTER TABLE [{0}] ADD PRIMARY KEY ({1})",
                                                tableName, enumeratedFields);
            this.ExequteScalar(sqlSentence);
        }

        /// <summary>
        /// Delets table from filed
        /// </summary>
        /// <param name="tableName">name of the table to remove</param>
        public void RemoveTable(String tableName)
        {
            String sqlSentence = String.Format("DROP TABLE [{0}]", tableName);
            this.ExequteScalar(sqlSentence);
        }

        /// <summary>
        /// Removes data table column
        /// </summary>
        /// <param name="tableName">name of the table to remove column from</param>
        /// <param name="columnName">name of the column to remove</param>
        public void RemoveColumn(String tableName, String columnName)
        {
            String sqlSentence = String.Format("ALTER TABLE [{0}] DROP [{1}]", tableName, columnName);
            this.ExequteScalar(sqlSentence);
        }

        public Boolean IsTableExists(String tableName)
        {
            bool result = false;
            // result is assigned inside the delegate, which ConnectionAction runs synchronously
            // between opening and restoring the connection.
            this.ConnectionAction(delegate ()
            {
                // The restriction array is catalog, schema, table name, so only the name is
                // filtered and an object of any table type with that name counts.
                DataTable schemaTable = this.Connection.GetSchema("Tables", new String[] { null, null, tableName });
                result = schemaTable.Rows.Count > 0;
            });
            return result;
        }

        /// <summary>
        /// Get schema for the table
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <returns>DataTable with schema or null if filed occured</returns>
        public DataTable GetSchema(String tableName)
        {
            // Returns null both for a missing table and, through the catch, for any error while
            // reading the schema.
            if (!this.IsTableExists(tableName))
                return null;
            String commandText = String.Format("SELECT * FROM [{0}]", tableName);
            bool prevOpen = false;
            // Opens only a closed connection and closes it in finally only when it was opened
            // here, as ExecuteCommand does.
            if (this.Connection.State == ConnectionState.Closed)
            {
                this.Connection.Open();
                prevOpen = true;
            }
            try
            {
                using (OleDbCommand command = new OleDbCommand(commandText, this.Connection))
                {
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        // GetSchemaTable returns one row per column of the SELECT; GetColumnType
                        // and IsColumnExists search these rows.
                        return reader.GetSchemaTable();
                    }
                }
            }
            catch
            {
                return null;
            }
            finally
            {
                if (prevOpen)
                    this.Connection.Close();
            }
        }

        /// <summary>
        /// Get column type in the schema
        /// </summary>
        /// <param name="schema">Target datatable schema</param>
        /// <param name="columnName">Column name to get type for</param>
        /// <returns>Type of the column, or null if there is no such column in the schema</returns>
        public Type GetColumnType(DataTable schema, String columnName)
        {
            foreach (DataRow row in schema.Rows)
            {
                // Reads the name from index 0 and the .NET type from index 5 of each schema row;
                // the match is exact and case-sensitive, and null means no row matched.
                if ((string)row[0] == columnName)
                {
                    return (Type)row[5];
                }
            }
            return null;
        }

        /// <summary>
        /// Sets specified type to the specified column
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <param name="columnName">Column name</param>
        /// <param name="columnType">Column new type</param>
        public void SetColumnType(String tableName, String columnName, String columnType)
        {
            // columnType is raw Jet type text, e.g. SetColumnType("T","C","TEXT(100)") runs ALTER
            // TABLE [T] ALTER COLUMN [C] TEXT(100).
            String commandText = String.Format("ALTER TABLE [{0}] ALTER COLUMN [{1}] {2}",
                tableName, columnName, columnType);
            this.ExequteScalar(commandText);
        }

        /// <summary>
        /// Check whether the column with specified name exists in the schema table
        /// </summary>
        /// <param name="schema">Database table schema info</param>
        /// <param name="columnName">Column name</param>
        /// <returns>True if the column exists, otherwise false</returns>
        public Boolean IsColumnExists(DataTable schema, String columnName)
        {
            foreach (Object obj in schema.Rows)
            {
                // Uses the same exact, case-sensitive name match on index 0 of each schema row as
                // GetColumnType.
                if ((string)((DataRow)obj)[0] == columnName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Add new column to the table
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="columnName">column name to add</param>
        /// <param name="columnType">column type, differs from if we're adding string, date, boolean, etc. column</param>
        public void AddColumn(String tableName, String columnName, String columnType)
        {
            // As in SetColumnType only the names are bracketed; e.g. type BIT gives ALTER TABLE
            // [T] ADD [C] BIT.
            String commandText = String.Format("ALTER TABLE [{0}] ADD [{1}] {2}",
                tableName, columnName, columnType);
            this.ExequteScalar(commandText);
        }

        /// <summary>
        /// Creates new table using fields from existing.
        /// </summary>
        public void CreateTableFromTable(string srcTableName, string newTableName, params string[] fieldNames)
        {
            // SELECT INTO creates the new table and copies the listed columns of every source row
            // into it; e.g. fields A and B from S into N run SELECT [A], [B] INTO [N] FROM [S].
            string enumeratedFields = StringUtils.ConcatStrings(", ", this.AddBrackets(fieldNames));
            string sqlSentence = String.Format("SELECT {0} INTO [{1}] FROM [{2}]",
                                                enumeratedFields, newTableName, srcTableName);
            this.ExequteScalar(sqlSentence);
        }
    }
}
