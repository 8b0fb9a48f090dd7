/*
 * Lists the twenty record types the HTTP integration API exposes.
 */
using RalleLor.GuardTracker.Common.Logging;

namespace RalleLor.GuardTracker.Server.Communications.Http
{
    internal sealed partial class RequestHandler
    {
        /// <summary>
        /// The record types the integration API serves: exactly those HandleGetStateAndEvents
        /// turns into events.
        /// </summary>
        internal static RecordType[] GetRecordTypes()
        {
            // A new array is built on every call, so one caller's changes never reach the next
            // caller; a type added here must also be handled in HandleGetStateAndEvents.
            return new[]
            {
                RecordType.AlarmCall, RecordType.InputAlarm, RecordType.InputReserveAlarm, RecordType.InputAlarmReset,
                RecordType.PowerFault, RecordType.PowerRecovery, RecordType.BatteryLow, RecordType.BatteryLow1,
                RecordType.BatteryLow2, RecordType.BalanceLow, RecordType.TempLow, RecordType.TempHigh,
                RecordType.TempNormal, RecordType.CaseOpen, RecordType.Test, RecordType.Info,
                RecordType.Arm, RecordType.Protect, RecordType.Disarm, RecordType.ProfileApplied
            };
        }
    }
}
