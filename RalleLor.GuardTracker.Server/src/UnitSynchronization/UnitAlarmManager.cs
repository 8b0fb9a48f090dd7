/*
 * Creates and clears alarms for one unit within a given element session, and tells connected
 * clients about each change. Adding an alarm links it to the unit, commits the session and pushes
 * a copy to the unit's clients. Resetting deletes matching alarms in portions of at most 150,
 * reports each portion through a ResetAlarmLogger and raises one alarms-changed callback per
 * portion.
 */
using System;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Data.ObjectFactory;


namespace RalleLor.GuardTracker.Server.UnitSynchronization
{
    internal class UnitAlarmManager
    {
        /// <summary>
        /// Portion size for each query in ResetAlarmsCore; a portion of exactly this length means
        /// more alarms may remain.
        /// </summary>
        private const int alarmsLimit = 150;
        private readonly IElementSession session;
        private readonly IUnit unit;

        private UnitAlarmManager(IElementSession session, IUnit unit)
        {
            this.session = session;
            this.unit = unit;
        }

        public static UnitAlarmManager CreateInstance(IElementSession session, IUnit unit)
        {
            return new UnitAlarmManager(session, unit);
        }

        public void ResetAlarms(ResetAlarmLogger logger, AlarmType alarmType)
        {
            ResetAlarmsCore(logger, () => ServerObjectFactory.GetAlarmsSortedAsc(session, unit.Id, null, alarmType, alarmsLimit));
        }

        public void ResetAllAlarms(ResetAlarmLogger logger)
        {
            ResetAlarmsCore(logger, () => ServerObjectFactory.GetAlarmsSortedAsc(session, unit.Id, null, null, alarmsLimit));
        }

        public void ResetTimeoutExpiredAlarms()
        {
            // Cut-off is now minus the configured hold duration, passed as the time bound of the
            // query, where the other reset methods pass null.
            DateTime maxTime = DateTime.Now - GuardTrackerServer.Instance.ConfigManager.GetServerConfig().AlarmHoldDuration;
            ResetAlarmsCore(new ResetAlarmLoggerTimer(session, unit), () => ServerObjectFactory.GetAlarmsSortedAsc(session, unit.Id, maxTime, null, alarmsLimit));
        }

        private void ResetAlarmsCore(ResetAlarmLogger logger, Func<IAlarm[]> getAlarmsPortion)
        {
            IAlarm[] alarms;
            do
            {
                // Deleted alarms drop out of the next query, so each call returns the following
                // portion. With 320 matching alarms the loop runs on 150, 150 and 20, then stops
                // because 20 < 150. With exactly 300 the third query returns none and the method
                // returns without another callback.
                alarms = getAlarmsPortion();
                if (alarms.Length == 0)
                    return;

                foreach (IAlarm alarm in alarms)
                {
                    logger.Collect(alarm);
                }

                ServerObjectFactory.DeleteAlarms(session, alarms);

                OnAlarmsChanged(unit);

                logger.LogResult();
            } while (alarms.Length >= alarmsLimit);
        }

        public void AddAlarm(AlarmType alarmType)
        {
            IAlarm alarm = ServerObjectFactory.CreateAlarm(session, alarmType);
            AddAlarm(alarm);
        }

        public void AddAlarm(IAlarm alarm)
        {
            alarm.Unit = unit;
            // The commit comes before OnAlarm, so the alarm is saved before clients are told of
            // it.
            session.CommitChanges();
            OnAlarm(alarm);
        }

        public static void OnAlarmsChanged(IUnit unit)
        {
            GuardTrackerServer.Instance.InvokeClientCallbackUnit(unit.Id, client => client.OnAlarmsChanged(unit.Id));
        }

        public static void OnAlarm(IAlarm alarm)
        {
            // The DTO is built once, and the same instance is handed to each client callback.
            IAlarm dtoAlarm = DtoTreeCreator<IAlarm>.Create(alarm);
            GuardTrackerServer.Instance.InvokeClientCallbackUnit(alarm.UnitId, client => client.OnAlarm(dtoAlarm));
        }
    }
}
