/*
 * Builds the hardware-state records for one parsed message: an inputs record, an outputs record
 * and a common record, in that order. The common record covers arm state, power, battery, case,
 * plate temperature and balance. Each helper returns null or an empty string when it has nothing
 * to show, and those results are dropped, so a section with no content produces no record. Device
 * features decide whether state is logged at all, whether arm state is shown per partition, and
 * whether the case sensor is reported.
 */
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Logging
{
    internal static class UnitStateLogger
    {
        public static RecordInfo[] GetRecords(IUnit unit, RealIncomingInfo info)
        {
            // On devices with selective state logging, state is recorded only when the message has
            // a test or info event or is a SysInfo message. For example, a message whose only
            // event is an alarm and whose SysInfo is false returns null.
            if (unit.Device.GetFeatures().SelectiveStateLogging &&
                info.Events.FirstOrDefault(evnt => 
                    evnt.EventType == EventType.TestMessage || evnt.EventType == EventType.InfoMessage) == null &&
                !info.SysInfo)
                return null;

            var result = new List<RecordInfo>();
            RecordInfo record = GetInputsRecord(unit, info.InputsInfo);
            if (record != null)
                result.Add(record);
            record = GetOutputsRecord(unit, info.OutputsInfo);
            if (record != null)
                result.Add(record);
            record = GetCommonRecord(unit, info);
            if (record != null)
                result.Add(record);

            // May be an empty array when every section produced nothing, which is different from
            // the null returned above.
            return result.ToArray();
        }

        private static RecordInfo GetInputsRecord(IUnit unit, IList<InputIncomingInfo> inputInfoList)
        {
            // A null or empty list and a list in which no input resolves to text both produce no
            // record.
            if (inputInfoList == null || inputInfoList.Count == 0)
                return null;

            var activeList = new List<string>();
            foreach (InputIncomingInfo inputInfo in inputInfoList)
            {
                var text = GetInputText(unit, inputInfo);
                if (!string.IsNullOrEmpty(text))
                    activeList.Add(text);
            }
            if (activeList.Count == 0)
                return null;

            string recordText = string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_InputsState), 
                StringUtils.ConcatStrings("; ", activeList));
            return new RecordInfo(recordText, RecordType.Hardware);
        }

        private static string GetInputText(IUnit unit, InputIncomingInfo inputInfo)
        {
            // Input numbers unknown to the device give empty text, and the caller drops that text.
            IInput input = unit.Device.GetInputByNumber(inputInfo.Number);
            if (input == null)
                return string.Empty;

            string stateText = inputInfo.Active ? input.ActiveStateDescription : input.PassiveStateDescription;
            string valueText = input.GetValueText(inputInfo.Value);
            string extText = StringUtils.ConcatStrings(": ", stateText, valueText);
            // Locked is nullable, so comparing with true treats both null and false as not locked.
            string lockedText = inputInfo.Locked == true ? GTLocalizer.GetString(GTStringId.Caption_InputLockedDuringArmSession) : string.Empty;
            // The text is the input name and a space, then the state and value text joined by ':
            // ', with the locked note appended after ', '.
            return input.Name + " " + StringUtils.ConcatStrings(", ", extText, lockedText);
        }

        private static RecordInfo GetOutputsRecord(IUnit unit, IList<OutputIncomingInfo> outputInfoList)
        {
            if (outputInfoList == null || outputInfoList.Count == 0)
                return null;

            var activeList = new List<string>();
            foreach (OutputIncomingInfo outInfo in outputInfoList)
            {
                var text = GetOutputText(unit, outInfo);
                if (!string.IsNullOrEmpty(text))
                    activeList.Add(text);
            }
            if (activeList.Count == 0)
                return null;

            string recordText = string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_OutputsState),
                StringUtils.ConcatStrings("; ", activeList));
            return new RecordInfo(recordText, RecordType.Hardware);
        }

        private static string GetOutputText(IUnit unit, OutputIncomingInfo outInfo)
        {
            // Output numbers unknown to the device are dropped, as they are for inputs.
            IOutput output = unit.Device.GetOutputByNumber(outInfo.Number);
            if (output == null)
                return string.Empty;

            string stateText = outInfo.Active ? output.ActiveStateDescription : output.PassiveStateDescription;
            // Outputs show only the name and the active or passive description; they have no value
            // or lock text.
            return output.Name + " " + stateText;
        }

        private static RecordInfo GetCommonRecord(IUnit unit, RealIncomingInfo info)
        {
            if (info == null)
                return null;

            var activeList = new List<string>();
            
            // The parts are appended in this fixed order, and any part that returns an empty
            // string is left out.
            var armText = GetArmText(unit, info.ArmInfo, info.PartitionsInfo);
            if (!string.IsNullOrEmpty(armText)) activeList.Add(armText);
            var powerText = GetPowerText(info.PowerInfo);
            if (!string.IsNullOrEmpty(powerText)) activeList.Add(powerText);
            var batteryText = GetBatteryText(info.BatteryInfo);
            if (!string.IsNullOrEmpty(batteryText)) activeList.Add(batteryText);
            var caseStateText = GetCaseStateText(unit, info.CaseState);
            if (!string.IsNullOrEmpty(caseStateText)) activeList.Add(caseStateText);
            var plateTemperatureText = GetPlateTemperatureText(info.PlateTemperatureInfo);
            if (!string.IsNullOrEmpty(plateTemperatureText)) activeList.Add(plateTemperatureText);
            var balanceText = GetBalanceText(unit, info.BalanceInfo);
            if (!string.IsNullOrEmpty(balanceText)) activeList.Add(balanceText);

            if (activeList.Count == 0)
                return null;

            string recordText = string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_UnitState),
                StringUtils.ConcatStrings("; ", activeList));
            return new RecordInfo(recordText, RecordType.Hardware);
        }

        private static string GetArmText(IUnit unit, ArmIncomingInfo armInfo,
            IList<PartitionIncomingInfo> partitionInfoList)
        {
            // Devices with partitions report arm state per partition and ignore armInfo; other
            // devices use the single armInfo and ignore the partition list.
            if (unit.Device.GetFeatures().Partitions)
            {
                // A missing partition list gives empty text, so arm state is left out of the
                // common record.
                if (partitionInfoList == null)
                    return string.Empty;

                var textList = new List<string>();
                foreach (PartitionIncomingInfo part in partitionInfoList)
                {
                    IPartition partition = unit.Device.GetPartitionByNumber(part.Number);
                    // Partitions the device does not know are skipped rather than shown without a
                    // name.
                    if (partition == null)
                        continue;

                    string armText = GTLocalizer.GetString(part.Arm ? GTStringId.Arm : GTStringId.Disarm);
                    // Each entry is the partition name followed by the localized arm or disarm
                    // word, with that word's first letter lowered.
                    string text = StringUtils.ConcatStrings(" ", partition.Name, armText.LowFirstLetter());
                    textList.Add(text);
                }
                return StringUtils.ConcatStrings("; ", textList);
            }
            else
            {
                if (armInfo == null)
                    return string.Empty;
                return GTLocalizer.GetString(armInfo.Value ? GTStringId.Arm : GTStringId.Disarm);
            }
        }

        private static string GetPowerText(PowerIncomingInfo info)
        {
            if (info == null)
                return string.Empty;

            string stateText = info.State ? 
                GTLocalizer.GetString(GTStringId.Caption_ExternalPowerStateOn) : 
                GTLocalizer.GetString(GTStringId.Caption_ExternalPowerStateOff);
            // The voltage is formatted to two decimals and given the volt unit; for example, 12.5
            // becomes 12.50 followed by the unit, with the decimal separator taken from the
            // current culture.
            string voltText = !info.Voltage.HasValue
                ? string.Empty
                : string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_ExternalPowerVoltage), (info.Voltage.Value.ToString("f2") + GTLocalizer.GetString(GTStringId.Caption_Units_VoltShort)));

            return StringUtils.ConcatStrings("; ", stateText, voltText);
        }
        
        private static string GetBatteryText(BatteryIncomingInfo info)
        {
            if (info == null)
                return string.Empty;

            // A missing charge gives empty text, so the battery part is left out of the common
            // record.
            string chargeText = !info.Charge.HasValue
                ? string.Empty
                : string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_BatteryCharge), (info.Charge + GTLocalizer.GetString(GTStringId.Caption_Units_PercentShort)));

            return chargeText;
        }
        
        private static string GetCaseStateText(IUnit unit, bool? caseState)
        {
            // Case state is reported only when the device has a case-open sensor and the message
            // carries a value; otherwise it is omitted.
            if (!unit.Device.GetFeatures().CaseOpenSensor || !caseState.HasValue)
                return string.Empty;

            return GTLocalizer.GetString(caseState.Value ? GTStringId.Caption_CaseOpened : GTStringId.Caption_CaseClosed);
        }

        private static string GetPlateTemperatureText(TemperatureIncomingInfo info)
        {
            if (info == null)
                return string.Empty;

            // The temperature value is appended with its default string form, followed by the
            // degrees unit.
            string text = !info.Value.HasValue
                ? string.Empty
                : string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_PlateTemperature), (info.Value + GTLocalizer.GetString(GTStringId.Caption_Units_DegreesСelsius)));
            return text;
        }

        private static string GetBalanceText(IUnit unit, BalanceIncomingInfo info)
        {
            if (info == null)
                return string.Empty;

            // When State is false the not-defined caption is shown, whatever Value holds.
            if (!info.State)
                return GTLocalizer.GetString(GTStringId.Caption_BalansNotDefined);

            // This relies on Value being set whenever State is true; the balance is formatted with
            // two decimals.
            return string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_Balans), info.Value.Value.ToString("f2"));
        }
    }
}
