/*
 * Raises an alarm whose note is the standard text for its alarm type.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Server.UnitAlarms;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Server.UnitSyncing;

internal static class UnitSyncerHelper
{

    public static void AddSimpleAlarm(ObjectId unitId, IUnitAlarmManager unitAlarmManager, AlarmType alarmType)
    {
        // The text depends only on the alarm type, so every simple alarm of one type carries the
        // same wording.
        var noteText = TextHelper.GetSimpleAlarmText(alarmType);
        unitAlarmManager.AddAlarm(unitId, noteText, alarmType);
    }
}
