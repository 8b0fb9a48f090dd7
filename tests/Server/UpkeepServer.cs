/*
 * Starts the real server in-process on a temporary data folder chosen through XDG_DATA_HOME,
 * connects a RecordingClient, and deletes the folder again on dispose. The constructor sets the
 * variable before the optional database preparation and Start, so both work inside the new folder.
 * Get reaches the server's internal services through its private serviceProvider field. The static
 * Execute and Read open their own SQLite connections on the database file. RecordingClient stores
 * callbacks under a lock, and tests poll them with WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Connections;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server;

namespace RalleLor.GuardTracker.Tests.Server
{
    /// <summary>
    /// The server as the client starts it, on a data folder of its own ($XDG_DATA_HOME), with a
    /// client connected that records the upkeep and alarm callbacks. Services the program keeps
    /// inside (the alarm manager, the workers) are taken from the server's own container.
    /// </summary>
    internal sealed class UpkeepServer : IDisposable
    {
        /// <summary>
        /// Restored in Dispose; if the variable was unset this is null, and setting null removes
        /// the variable again.
        /// </summary>
        private readonly string savedDataHome;
        /// <summary>
        /// Shared with StatusRecorder and locked on itself, because status reports and reads of
        /// Statuses may happen on different threads.
        /// </summary>
        private readonly List<GTServerStartupStatus> statuses = new List<GTServerStartupStatus>();

        public UpkeepServer(Action<string> prepareDatabase = null)
        {
            savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // The GUID in "N" format gives each instance its own folder, so servers from different
            // tests never share a database.
            DataHome = Path.Combine(Path.GetTempPath(), "gt-upkeep-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            // Runs after the variable is set and before Start, so it can write or change the
            // database file before the server opens it.
            prepareDatabase?.Invoke(DatabasePath);
            Start();
        }

        public string DataHome { get; }

        /// <summary>
        /// Computed on each call rather than stored.
        /// </summary>
        public string DatabasePath => AppHelper.GetDatabaseFullPath("GuardTracker.db");

        public IServer Server { get; private set; }

        public IClientDataSessionProvider Sessions { get; private set; }

        public RecordingClient Client { get; private set; }

        /// <summary>
        /// The start statuses the splash would show, of the last start.
        /// </summary>
        public GTServerStartupStatus[] Statuses
        {
            // Returns a copy so callers can enumerate it without holding the lock.
            get { lock (statuses) return statuses.ToArray(); }
        }

        public void Start()
        {
            // Cleared so Statuses shows only the last start when Start runs again after Stop.
            lock (statuses)
                statuses.Clear();
            var started = GTServerStartup.Start(null, new StatusRecorder(statuses), new GTServerStartupOptions(true, true, null, 30));
            Server = started.Item1;
            Sessions = started.Item2;
            // A new client per start, so callbacks from an earlier run are not mixed in.
            Client = new RecordingClient();
            Server.ConnectionService.Connect(Client);
        }

        public void Stop()
        {
            // The null check lets Dispose call Stop after an explicit Stop without closing twice.
            if (Server == null)
                return;
            GTServerStartup.CloseAsync().GetAwaiter().GetResult();
            Server = null;
        }

        public T Get<T>()
        {
            // GetField returns null if the field is not found under this name, and the next line
            // then throws a NullReferenceException.
            var field = typeof(GTServer).GetField("serviceProvider", BindingFlags.Instance | BindingFlags.NonPublic);
            return (T)((IServiceProvider)field.GetValue(Server)).GetService(typeof(T));
        }

        public ObjectId CreateUnit(string name)
        {
            using (IElementSession session = Sessions.CreateClientSession())
            {
                var unit = session.CreateElement<IBuilding>();
                unit.Name = name;
                session.CommitChanges();
                // Id is read after the commit, inside the session that created the unit.
                return unit.Id;
            }
        }

        public ObjectId AdminId
        {
            get
            {
                using (IElementSession session = Sessions.CreateClientSession())
                    return Array.Find(session.GetElements<IUser>(), user => user.Login == "admin").Id;
            }
        }

        /// <summary>
        /// Runs SQL on the database file with its values as parameters.
        /// </summary>
        public static void Execute(string path, string sql, params object[][] rows)
        {
            using (var connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                using (var command = new SQLiteCommand(sql, connection, transaction))
                {
                    // With no rows the statement still runs once without parameters. All rows
                    // share one transaction, and an exception disposes it uncommitted, so none of
                    // the rows are kept.
                    foreach (var row in rows.Length == 0 ? new[] { new object[0] } : rows)
                    {
                        command.Parameters.Clear();
                        foreach (var value in row)
                            command.Parameters.AddWithValue(null, value);
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        public static string[] Read(string path, string sql)
        {
            var result = new List<string>();
            using (var connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        result.Add(Convert.ToString(reader.GetValue(0)));
            }
            return result.ToArray();
        }

        public void Dispose()
        {
            // The server stops before the variable is restored. Pools are cleared so pooled SQLite
            // connections release the file before the folder is deleted recursively.
            Stop();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            SQLiteConnection.ClearAllPools();
            Directory.Delete(DataHome, true);
        }

        private sealed class StatusRecorder : IProgress<GTServerStartupStatus>
        {
            private readonly List<GTServerStartupStatus> statuses;

            public StatusRecorder(List<GTServerStartupStatus> statuses)
            {
                this.statuses = statuses;
            }

            public void Report(GTServerStartupStatus value)
            {
                lock (statuses)
                    statuses.Add(value);
            }
        }
    }

    /// <summary>
    /// A connected client that keeps what the server tells it about backups, purges and alarms.
    /// </summary>
    internal sealed class RecordingClient : IClient, IDatabaseBackuperCallback, IDatabasePurgerCallback, IUnitAlarmCallback
    {
        /// <summary>
        /// Holds mixed types: backup progress as doubles, purge counts as ints, status strings and
        /// IAlarm objects.
        /// </summary>
        private readonly List<object> events = new List<object>();

        public object[] Events
        {
            get { lock (events) return events.ToArray(); }
        }

        /// <summary>
        /// Waits until an event matches, and gives the events up to it.
        /// </summary>
        public object[] WaitFor(Func<object, bool> match, int seconds = 30)
        {
            // Polls every 50 ms. Each pass searches the whole list from the start, so it finds
            // events recorded even before the call and returns the earliest match.
            var deadline = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < deadline)
            {
                var current = Events;
                int index = Array.FindIndex(current, e => match(e));
                if (index >= 0)
                    return current.Take(index + 1).ToArray();
                Thread.Sleep(50);
            }
            throw new TimeoutException("no matching callback; got: " + string.Join(", ", Events));
        }

        private void Add(object e)
        {
            lock (events)
                events.Add(e);
        }

        /// <summary>
        /// A null progress is recorded as the string "backup done".
        /// </summary>
        void IDatabaseBackuperCallback.OnDatabaseBackupProgressChanged(double? progress) => Add(progress.HasValue ? (object)progress.Value : "backup done");
        void IDatabasePurgerCallback.OnDatabasePurgedCountChanged(int count) => Add(count);
        void IDatabasePurgerCallback.OnDatabasePurgeFinished() => Add("purge done");
        /// <summary>
        /// The unit id is folded into a string, so tests match it by plain string equality.
        /// </summary>
        void IUnitAlarmCallback.OnAlarmsChanged(ObjectId unitId) => Add("alarms changed " + unitId);
        void IUnitAlarmCallback.OnAlarmAdded(IAlarm alarm) => Add(alarm);

        public IDatabaseBackuperCallback DatabaseBackuperCallback => this;
        public IDatabasePurgerCallback DatabasePurgerCallback => this;
        public IUnitAlarmCallback UnitAlarmCallback => this;
        /// <summary>
        /// Callbacks the tests do not record are returned as null.
        /// </summary>
        public IUnitCallback UnitCallback => null;
        public IRemoteCommandCallback RemoteCommandCallback => null;
        public IModemPoolCallback ModemPoolCallback => null;
        public IModbusNetPoolCallback ModbusNetPoolCallback => null;
        public ILicenseCallback LicenseCallback => null;
        public ILogCallback LogCallback => null;
        public IMapCallback MapCallback => null;
        public ITcpServerCallback TcpServerCallback => null;
        public IHttpServerCallback HttpServerCallback => null;
        public IUdpNotifierCallback UdpNotifierCallback => null;
    }
}
