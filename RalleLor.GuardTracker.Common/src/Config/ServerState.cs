using System;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
	/// <summary>
	/// параметры состояния сервера
	/// </summary>
	[DataContract]
    internal class ServerState : ConfigBase
	{
		/// <summary>
		/// Persisted maintenance timestamps, stored through ServerStateManager.
		/// </summary>
		public ServerState()
		{
		}

		[DataMember]
		public DateTime DbLastPurgeTime { get; set; }

		[DataMember]
		public DateTime DbLastVacuumTime { get; set; }

		[DataMember]
		public DateTime DbLastBackupTime { get; set; }

		[DataMember]
		public DateTime AlarmLastPurgeTime { get; set; }

		protected override void SetDefaultValues()
		{
			// Setting the purge and backup times to now delays the first purge and backup by one
			// full period on a new database.
			var now = DateTime.Now;
			DbLastPurgeTime = now;
			// чтобы сработал первый VACUUM сразу после обнаружения 
			// сбоя PURGE, прописываем здесь минимальное значение
			DbLastVacuumTime = DateTime.MinValue;
			DbLastBackupTime = now;
			AlarmLastPurgeTime = now;
		}
	}
}
