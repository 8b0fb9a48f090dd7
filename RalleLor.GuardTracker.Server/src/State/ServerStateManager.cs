/*
 * Stores the server's maintenance timestamps (purge, vacuum, backup and alarm purge) as one
 * data-contract-serialized ServerState blob through DatabaseFlagHelper. Every getter loads the
 * whole blob. Every setter loads it, changes one field and writes the whole blob back. All of this
 * runs under one static lock, so concurrent read-modify-write cycles in this process cannot
 * overwrite each other's fields. The DataSessionProvider argument chooses which database is read
 * and written.
 */
using System;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.ObjectModel;

namespace RalleLor.GuardTracker.Server.State
{
    internal class ServerStateManager
    {
        /// <summary>
        /// A single lock for all calls and all providers, so even calls for different databases run
        /// one at a time.
        /// </summary>
        private static readonly object stateLocker = new object();

        public static DateTime GetDbLastPurgeTime(DataSessionProvider dataSessionProvider)
        {
            lock (stateLocker)
            {
                ServerState state = LoadState(dataSessionProvider);
                return state.DbLastPurgeTime;
            }
        }

        public static void SetDbLastPurgeTime(DataSessionProvider dataSessionProvider, DateTime time)
        {
            lock (stateLocker)
            {
                ServerState state = LoadState(dataSessionProvider);
                // Loading the full state first keeps the other fields as stored; setting the purge
                // time leaves the vacuum and backup times untouched.
                state.DbLastPurgeTime = time;
                SaveState(dataSessionProvider, state);
            }
        }

        public static DateTime GetDbLastVacuumTime(DataSessionProvider dataSessionProvider)
        {
            lock (stateLocker)
            {
                ServerState state = LoadState(dataSessionProvider);
                return state.DbLastVacuumTime;
            }
        }

        public static void SetDbLastVacuumTime(DataSessionProvider dataSessionProvider, DateTime time)
        {
            lock (stateLocker)
            {
                ServerState state = LoadState(dataSessionProvider);
                state.DbLastVacuumTime = time;
                SaveState(dataSessionProvider, state);
            }
        }

        public static DateTime GetDbLastBackupTime(DataSessionProvider dataSessionProvider)
        {
            lock (stateLocker)
            {
                ServerState state = LoadState(dataSessionProvider);
                return state.DbLastBackupTime;
            }
        }

        public static void SetDbLastBackupTime(DataSessionProvider dataSessionProvider, DateTime time)
        {
            lock (stateLocker)
            {
                ServerState state = LoadState(dataSessionProvider);
                state.DbLastBackupTime = time;
                SaveState(dataSessionProvider, state);
            }
        }

        public static DateTime GetAlarmLastPurgeTime(DataSessionProvider dataSessionProvider)
        {
            lock (stateLocker)
            {
                ServerState state = LoadState(dataSessionProvider);
                return state.AlarmLastPurgeTime;
            }
        }

        public static void SetAlarmLastPurgeTime(DataSessionProvider dataSessionProvider, DateTime time)
        {
            lock (stateLocker)
            {
                ServerState state = LoadState(dataSessionProvider);
                state.AlarmLastPurgeTime = time;
                SaveState(dataSessionProvider, state);
            }
        }

        /// <summary>
        /// LoadState is only called while the lock is held. When the data is null, empty or
        /// deserializes to null, a default ServerState is created and saved at once, so the first
        /// read of a fresh database also writes the blob.
        /// </summary>
        private static ServerState LoadState(DataSessionProvider dataSessionProvider)
        {
            ServerState state = null;

            byte[] stateData = DatabaseFlagHelper.GetServerStateData(dataSessionProvider);
            if (!MiscUtils.IsArrayNullOrEmpty(stateData))
                state = DataContractSerializeHelper<ServerState>.DeserializeFromArray(stateData);

            if (state == null)
            {
                state = new ServerState();
                SaveState(dataSessionProvider, state);
            }
           
            return state;
        }

        /// <summary>
        /// An empty serialization result is not written, so the stored data stays as it was.
        /// </summary>
        private static void SaveState(DataSessionProvider dataSessionProvider, ServerState serverState)
        {
            byte[] stateData = DataContractSerializeHelper<ServerState>.SerializeToArray(serverState);
            if (!MiscUtils.IsArrayNullOrEmpty(stateData))
                DatabaseFlagHelper.SetServerStateData(dataSessionProvider, stateData);
        }
    }
}
