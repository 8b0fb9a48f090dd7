/*
 * Records when the server last purged, vacuumed and backed up the database and purged alarms. Only
 * members marked DataMember take part in DataContract serialization.
 */
using System;
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Config;

namespace RalleLor.GuardTracker.Server.State
{
    [DataContract]
    internal class ServerState : ConfigBase
    {
        #region Constructor
        public ServerState()
            : base()
        {
        }
        #endregion

        #region Properties
        [DataMember]
        public DateTime DbLastPurgeTime { get; set; }

        [DataMember]
        public DateTime DbLastVacuumTime { get; set; }

        [DataMember]
        public DateTime DbLastBackupTime { get; set; }

        [DataMember]
        public DateTime AlarmLastPurgeTime { get; set; }
        #endregion

        #region ConfigBase overrides
        /// <summary>
        /// DateTime.Now is read once, so the three "now" values match exactly. The vacuum time
        /// starts at DateTime.MinValue, so it reads as never done.
        /// </summary>
        protected override void SetDefaultValues()
        {
            var dateTimeNow = DateTime.Now;
            DbLastPurgeTime = dateTimeNow;
            DbLastVacuumTime = DateTime.MinValue;
            DbLastBackupTime = dateTimeNow;
            AlarmLastPurgeTime = dateTimeNow;
        }
        #endregion
    }
}
