/*
 * Turns one parsed unit event into a log record, or into nothing. GetLogRecord binds a fresh
 * visitor to the unit and lets the event dispatch itself to the matching Visit handler. That
 * handler fills recordInfo, which GetLogRecord then returns. Handlers that return early, and the
 * empty ones, leave the field null, so the caller gets null for those events. Input-active, arm,
 * disarm, protect and case-open handlers get their text from UnitEventLoggerHelper; a failed
 * lookup there means no record.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Utils;
using System;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

namespace RalleLor.GuardTracker.Server.Logging
{
    /// <summary>
    /// Each instance is private and serves exactly one event, because recordInfo is never reset
    /// between Visit calls.
    /// </summary>
    class UnitEventLogger : IEventVisitor
    {
        #region Static

        /// <summary>
        /// Returns null when the event's handler sets nothing, e.g. a RelayConnectedEvent or an
        /// ArmEvent naming a partition the device lacks.
        /// </summary>
        public static RecordInfo GetLogRecord(IUnit unit, EventBase evnt)
        {
            // A new logger per call keeps a record from an earlier event from leaking into this
            // result.
            var logger = new UnitEventLogger(unit);

            // Double dispatch: the event calls the Visit overload for its own concrete type, which
            // runs one handler below.
            evnt.Visit(logger);

            return logger.recordInfo;
        }

        #endregion

        private readonly IUnit unit;
        /// <summary>
        /// Null until a handler assigns it and stays null if the handler skips recording.
        /// </summary>
        private RecordInfo recordInfo;

        private UnitEventLogger(IUnit unit)
        {
            this.unit = unit;
        }

        #region IEventVisitor Members

        void IEventVisitor.Visit(AlarmCallEvent evnt)
        {
            string text = TextHelper.GetAlarmCallEventText();

            // The third constructor argument is true here, as in every handler except the
            // FirmwareUpdatedEvent one, which passes false.
            recordInfo = new RecordInfo(text, RecordType.RegularAlarm, true);
        }

        void IEventVisitor.Visit(InputActiveEvent evnt)
        {
            string text;
            IInput input;

            // The helper returns false when the event's input number matches no input on the
            // unit's device; no record is made then.
            if (!UnitEventLoggerHelper.GetInputActiveTxt(unit, evnt, out text, out input))
            {
                return;
            }

            // An input in Normal event mode is logged as InputActive, and any other mode as
            // InputAlarm.
            RecordType type = input.EventMode == InputEventMode.Normal
                ? RecordType.InputActive
                : RecordType.InputAlarm;

            recordInfo = new RecordInfo(text, type, true);
            recordInfo.InputNumber = evnt.Number;
            // A null or empty partition list is stored as null rather than an empty array;
            // otherwise the list is copied into a new array.
            recordInfo.PartitionNumbers = MiscUtils.IsListNullOrEmpty(evnt.PartitionNumbers)
                ? null
                : evnt.PartitionNumbers.ToArray();
        }

        void IEventVisitor.Visit(InputPassiveEvent evnt)
        {
            // Unlike the active case, this lookup is done inline, and an unknown input number
            // yields no record.
            IInput input = unit.Device.GetInputByNumber(evnt.Number);

            if (input == null)
            {
                return;
            }

            // Partitions are resolved through the input's own device, with the same true flag the
            // active path uses.
            IPartition[] partitions = input.Device.GetPartitionsByNumbers(evnt.PartitionNumbers, true);

            // The passive path passes false where the active path passes true for the same text
            // builder.
            string text = TextHelper.GetInputFrontEventText(input, partitions, false);

            recordInfo = new RecordInfo(text, RecordType.InputPassive, true);
            recordInfo.InputNumber = evnt.Number;
            recordInfo.PartitionNumbers = MiscUtils.IsListNullOrEmpty(evnt.PartitionNumbers)
                ? null
                : evnt.PartitionNumbers.ToArray();
        }

        void IEventVisitor.Visit(ExternalPowerOffEvent evnt)
        {
            string text = TextHelper.GetExternalPowerOffEventText();

            recordInfo = new RecordInfo(text, RecordType.LostPower, true);
        }

        void IEventVisitor.Visit(ExternalPowerOnEvent evnt)
        {
            string text = TextHelper.GetExternalPowerOnEventText();

            recordInfo = new RecordInfo(text, RecordType.RestorePower, true);
        }

        void IEventVisitor.Visit(BatteryLowEvent evnt)
        {
            string text = TextHelper.GetBatteryLowEventText();

            recordInfo = new RecordInfo(text, RecordType.BatteryLow, true);
        }

        void IEventVisitor.Visit(BatteryLowLevel1Event evnt)
        {
            string text = TextHelper.GetBatteryLowLevel1EventText();

            recordInfo = new RecordInfo(text, RecordType.BatteryLowLevel1, true);
        }

        void IEventVisitor.Visit(BatteryLowLevel2Event evnt)
        {
            string text = TextHelper.GetBatteryLowLevel2EventText();

            recordInfo = new RecordInfo(text, RecordType.BatteryLowLevel2, true);
        }

        void IEventVisitor.Visit(CaseOpenEvent evnt)
        {
            String text;

            // The helper refuses when the device's features report no case-open sensor, so such
            // units never log this event.
            if (!UnitEventLoggerHelper.GetCaseOpenEventText(unit, out text))
            {
                return;
            }

            recordInfo = new RecordInfo(text, RecordType.CaseOpen, true);
        }

        void IEventVisitor.Visit(TestMessageEvent evnt)
        {
            string text = GTLocalizer.GetString(GTStringId.Caption_TestMessageReceived);

            recordInfo = new RecordInfo(text, RecordType.MessageTest, true);
        }

        void IEventVisitor.Visit(InfoMessageEvent evnt)
        {
            string text = GTLocalizer.GetString(GTStringId.Caption_InfoMessageReceived);

            recordInfo = new RecordInfo(text, RecordType.MessageInfo, true);
        }

        void IEventVisitor.Visit(PlateTemperatureLowEvent evnt)
        {
            string text = GTLocalizer.GetString(GTStringId.Caption_PlateTemperatureLow);

            recordInfo = new RecordInfo(text, RecordType.TemperatureLow, true);
        }

        void IEventVisitor.Visit(PlateTemperatureHighEvent evnt)
        {
            string text = GTLocalizer.GetString(GTStringId.Caption_PlateTemperatureHigh);

            recordInfo = new RecordInfo(text, RecordType.TemperatureHigh, true);
        }

        void IEventVisitor.Visit(PlateTemperatureNormEvent evnt)
        {
            string text = GTLocalizer.GetString(GTStringId.Caption_PlateTemperatureNorm);

            recordInfo = new RecordInfo(text, RecordType.TemperatureNorm, true);
        }

        void IEventVisitor.Visit(BalansLowEvent evnt)
        {
            string text = GTLocalizer.GetString(GTStringId.Caption_BalansLow);

            recordInfo = new RecordInfo(text, RecordType.BalanceLow, true);
        }

        void IEventVisitor.Visit(ProfileActiveEvent evnt)
        {
            // The profile number fills the placeholder of the localized format string and is also
            // kept on the record.
            string text = String.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_ProfileActive), evnt.Number);

            recordInfo = new RecordInfo(text, RecordType.ProfileActive, true);
            recordInfo.ProfileNumber = evnt.Number;
        }

        void IEventVisitor.Visit(ArmEvent evnt)
        {
            string text;
            IPartition partition;

            // Fails only when the event names a partition number the unit's device does not have.
            if (!UnitEventLoggerHelper.GetArmText(unit, evnt, out text, out partition))
            {
                return;
            }

            recordInfo = new RecordInfo(text, RecordType.Arm, true);
            // The partition is null when the event carried no partition number, so the record then
            // has no partition number either.
            recordInfo.PartitionNumber = partition == null ? null : (int?)partition.Number;
            // Source, key code, key name and phone are copied as received, whether or not the text
            // used them.
            recordInfo.ArmDisarmSource = evnt.Source;
            recordInfo.TouchKeyCode = evnt.TouchKeyCode;
            recordInfo.TouchKeyName = evnt.TouchKeyName;
            recordInfo.Phone = evnt.Phone;
        }

        void IEventVisitor.Visit(DisarmEvent evnt)
        {
            string text;
            IPartition partition;

            if (!UnitEventLoggerHelper.GetDisarmText(unit, evnt, out text, out partition))
            {
                return;
            }

            recordInfo = new RecordInfo(text, RecordType.Disarm, true);
            recordInfo.PartitionNumber = partition == null ? null : (int?)partition.Number;
            recordInfo.ArmDisarmSource = evnt.Source;
            recordInfo.TouchKeyCode = evnt.TouchKeyCode;
            recordInfo.TouchKeyName = evnt.TouchKeyName;
            recordInfo.Phone = evnt.Phone;
        }

        void IEventVisitor.Visit(ProtectEvent evnt)
        {
            // No partition lookup happens, so the record holds only the source. It is still typed
            // as Arm, and its text may include a phone number.
            string text = UnitEventLoggerHelper.GetProtectText(evnt);

            recordInfo = new RecordInfo(text, RecordType.Arm, true);
            recordInfo.ArmDisarmSource = evnt.Source;
        }

        void IEventVisitor.Visit(TestVoiceCallFailEvent evnt)
        {
            string text = TextHelper.GetTestVoiceCallFailEventText();

            recordInfo = new RecordInfo(text, RecordType.VoiceTestFailed, true);
        }

        /// <summary>
        /// This handler and the next three record nothing, so GetLogRecord returns null for these
        /// events.
        /// </summary>
        void IEventVisitor.Visit(TestVoiceCallOkEvent evnt)
        {
        }

        void IEventVisitor.Visit(RelayConnectedEvent evnt)
        {
        }

        void IEventVisitor.Visit(RelayDisconnectedEvent evnt)
        {
        }

        void IEventVisitor.Visit(ConfiguratorAccessExpiredEvent evnt)
        {
        }

        void IEventVisitor.Visit(FirmwareUpdatedEvent evnt)
        {
            string text = GTLocalizer.GetString(GTStringId.Caption_FirmwareUpdated);

            // This is the only handler that passes false as the third argument.
            recordInfo = new RecordInfo(text, RecordType.FwUpdateSuccess, false);
        }

        #endregion
    }
}
