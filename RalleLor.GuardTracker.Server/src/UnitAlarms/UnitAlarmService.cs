/*
 * Server-side handlers for what a user does to a unit's alarms: accept one alarm, reset alarms of
 * one type, reset all alarms, and read the latest alarms. Each accept or reset opens its own
 * server session, looks up the user and loads the unit, and returns quietly if either is missing.
 * Callers therefore get no error for unknown ids. Resets pass the user's name to the alarm
 * manager, and acceptance only writes a localized log record.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Server.Units;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.UnitAlarms;

internal class UnitAlarmService : IUnitAlarmService
{
    private readonly UnitAlarmServiceServices svcs;

    public UnitAlarmService(UnitAlarmServiceServices unitAlarmServiceServices)
    {
        svcs = unitAlarmServiceServices;
    }

    /// <summary>
    /// The alarm must also belong to the given unit. Each failed check returns before recordText is
    /// read, so it is always assigned when it is logged. The record is added after the session is
    /// disposed.
    /// </summary>
    async Task IUnitAlarmService.AcceptAlarmAsync(ObjectId userId, ObjectId unitId, ObjectId alarmId, CancellationToken ct)
    {
        string recordText;
        using (var session = svcs.DataSessionProvider.CreateServerSession())
        {
            var dbUser = session.GetElement<IUser>(userId);
            if (dbUser is null)
                return;

            var dbUnit = await svcs.UnitManager.LoadUnitAsync(session, unitId, ct);
            if (dbUnit is null)
                return;

            var dbAlarm = session.GetElement<IAlarm>(alarmId);
            if (dbAlarm is null)
                return;

            if (dbAlarm.UnitId != unitId)
                return;

            recordText = string.Format(GTLocalizer.GetString(GTStringId.LogMsgFmt_UserAcceptedAlarm),
                dbUser.GetName(), dbAlarm.Message);
        }

        svcs.ServerLogger.AddRecord(unitId, ObjectId.DontCare, recordText);
    }

    async Task IUnitAlarmService.ResetAlarms(ObjectId userId, ObjectId unitId, AlarmType alarmType, CancellationToken ct)
    {
        using (var session = svcs.DataSessionProvider.CreateServerSession())
        {
            var user = session.GetElement<IUser>(userId);
            if (user is null)
                return;

            var unit = await svcs.UnitManager.LoadUnitAsync(session, unitId, ct);
            if (unit is null)
                return;

            // Passes the loaded unit's Id rather than the raw argument, so a reset happens only
            // for a unit that could be loaded.
            svcs.UnitAlarmManager.ResetAlarmsByUser(user.GetName(), unit.Id, alarmType);
        }
    }

    async Task IUnitAlarmService.ResetAllAlarms(ObjectId userId, ObjectId unitId, CancellationToken ct)
    {
        using (var session = svcs.DataSessionProvider.CreateServerSession())
        {
            var user = session.GetElement<IUser>(userId);
            if (user is null)
                return;

            var unit = await svcs.UnitManager.LoadUnitAsync(session, unitId, ct);
            if (unit is null)
                return;

            svcs.UnitAlarmManager.ResetAllAlarmsByUser(user.GetName(), unit.Id);
        }
    }

    /// <summary>
    /// Synchronous and opens no session here. The factory receives the provider itself and builds
    /// the alarm objects from it.
    /// </summary>
    IAlarm[] IUnitAlarmService.GetLastAlarms(ObjectId unitId)
    {
        return svcs.ClientObjectFactory.GetDtoLastAlarms(svcs.DataSessionProvider, unitId);
    }
}
