/*
 * Static accessors for the persisted server maintenance timestamps held in a ServerState blob.
 * Each getter and setter takes the same static lock and loads the whole blob through
 * DatabaseFlagHelper. Setters change one field and write the entire state back. A missing, empty
 * or undeserializable blob is replaced by a new ServerState, which is saved immediately.
 */
using System;

using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Config
{
	/// <summary>
	/// менеджер, который обеспечивает доступ на чтение-запись
	/// параметрам состояния сервера <see cref="ServerState"/>
	/// </summary>
	public class ServerStateManager
	{
		/// <summary>
		/// Serializes the load-modify-save cycles of all eight public accessors within the process.
		/// It only covers code that takes this lock.
		/// </summary>
		private static readonly object stateLocker = new object();

		public static DateTime GetDbLastPurgeTime(IDataSessionProvider dataSessionProvider)
		{
			lock (stateLocker)
			{
				return LoadState(dataSessionProvider).DbLastPurgeTime;
			}
		}

		public static void SetDbLastPurgeTime(IDataSessionProvider dataSessionProvider, DateTime time)
		{
			lock (stateLocker)
			{
				var serverState = LoadState(dataSessionProvider);
				serverState.DbLastPurgeTime = time;
				SaveState(dataSessionProvider, serverState);
			}
		}


        public static DateTime GetDbLastVacuumTime(IDataSessionProvider dataSessionProvider)
        {
            lock (stateLocker)
            {
                return LoadState(dataSessionProvider).DbLastVacuumTime;
            }
        }


        public static void SetDbLastVacuumTime(IDataSessionProvider dataSessionProvider, DateTime time)
        {
            lock (stateLocker)
            {
                var serverState = LoadState(dataSessionProvider);
                serverState.DbLastVacuumTime = time;
                SaveState(dataSessionProvider, serverState);
            }
        }

		public static DateTime GetDbLastBackupTime(IDataSessionProvider dataSessionProvider)
		{
			lock (stateLocker)
			{
				return LoadState(dataSessionProvider).DbLastBackupTime;
			}
		}

		public static void SetDbLastBackupTime(IDataSessionProvider dataSessionProvider, DateTime time)
		{
			lock (stateLocker)
			{
				var serverState = LoadState(dataSessionProvider);
				serverState.DbLastBackupTime = time;
				SaveState(dataSessionProvider, serverState);
			}
		}

		public static DateTime GetAlarmLastPurgeTime(IDataSessionProvider dataSessionProvider)
		{
			lock (stateLocker)
			{
				return LoadState(dataSessionProvider).AlarmLastPurgeTime;
			}
		}

		public static void SetAlarmLastPurgeTime(IDataSessionProvider dataSessionProvider, DateTime time)
		{
			lock (stateLocker)
			{
				var serverState = LoadState(dataSessionProvider);
				serverState.AlarmLastPurgeTime = time;
				SaveState(dataSessionProvider, serverState);
			}
		}

		/// <summary>
		/// Only called with stateLocker held. Null or empty data, or a deserialization that returns
		/// null, produces a new ServerState that is written back at once. Because of this, even a
		/// getter can write to the database on first use.
		/// </summary>
		private static ServerState LoadState(IDataSessionProvider dataSessionProvider)
		{
			ServerState state = null;

			byte[] data = DatabaseFlagHelper.GetServerStateData(dataSessionProvider);

			if (! MiscUtils.IsArrayNullOrEmpty(data))
				state = DataContractSerializeHelper<ServerState>.DeserializeFromArray(data);
			
			if (state == null)
			{
				state = new ServerState();
				SaveState(dataSessionProvider, state);
			}

			return state;
		}

		/// <summary>
		/// An empty or null serialization result is not stored, which leaves the previously saved
		/// blob in place.
		/// </summary>
		private static void SaveState(IDataSessionProvider dataSessionProvider, ServerState serverState)
		{
			var data = DataContractSerializeHelper<ServerState>.SerializeToArray(serverState);
			if (! MiscUtils.IsArrayNullOrEmpty(data))
				DatabaseFlagHelper.SetServerStateData(dataSessionProvider, data);
		}
	}
}
