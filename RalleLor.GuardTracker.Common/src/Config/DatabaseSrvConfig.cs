/*
 * Database maintenance settings for retention, backup period and backup history count. It also
 * holds fixed class-wide limits for hold duration, purge period and vacuum period.
 */
using System;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
    [DataContract]
    public class DatabaseSrvConfig : ConfigBase
    {
		/// <summary>
		/// Upper bound that GetClampedDataHoldDuration applies to the configurable
		/// DataHoldDuration.
		/// </summary>
		public static readonly TimeSpan MaxDataHoldDuration = TimeSpan.FromDays(90);
		public static readonly TimeSpan PurgePeriod = TimeSpan.FromDays(1);
		public static readonly TimeSpan VacuumPeriod = TimeSpan.FromDays(7);

		public DatabaseSrvConfig() {}

        [DataMember]
		public TimeSpan DataHoldDuration { get; set; }

        [DataMember]
		public TimeSpan BackupPeriod { get; set; }

		[DataMember]
		public int BackupMaxHistoryItems { get; set; }

		protected override void SetDefaultValues()
		{
			DataHoldDuration = TimeSpan.FromDays(45);
			BackupPeriod = TimeSpan.FromDays(1);
			BackupMaxHistoryItems = 10;
		}

        /// <summary>
        /// Caps DataHoldDuration at 90 days, so a configured 120 days yields 90 and 45 stays 45.
        /// There is no lower bound.
        /// </summary>
        public TimeSpan GetClampedDataHoldDuration()
        {
            return this.DataHoldDuration > MaxDataHoldDuration ? MaxDataHoldDuration : this.DataHoldDuration;
        }
    }
}
