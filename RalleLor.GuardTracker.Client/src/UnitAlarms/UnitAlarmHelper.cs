/*
 * Derives display values and tooltips for a guard unit's alarms from the alarm list cached in the
 * client's UnitData. Every query starts from GetAlarms(unit), which reads the unit's data from
 * GTClient.Instance.ObjectManager. Results are then filtered by alarm type and, for partitions and
 * inputs, by number. Each alarm group pairs a Value method, returning bool or TetraState, with a
 * ToolTip method that formats the matching alarms as "date time - message" lines. Where the device
 * lacks a feature, the TetraState methods report NotSupported and the tooltip shows a
 * not-supported caption instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView;
using RalleLor.GuardTracker.Client.Utils;

using DevExpress.Utils;

namespace RalleLor.GuardTracker.Client.UnitAlarms {
    /// <summary>
    /// Содержит статические вспомогательные методы для работы с тревогами объекта охраны.
    /// </summary>
    static class UnitAlarmHelper {
        /// <summary>
        /// Возвращает значение признака использования указанного типа тревоги указанным оборудованием.
        /// </summary>
        /// <param name="unit">
        /// Объект охраны, для которого определяется признак использования.
        /// </param>
        /// <param name="alarmType">
        /// Тип тревоги, для которого определяется признак использования.
        /// </param>
        /// <returns>
        /// Признак использования.
        /// </returns>
        public static bool IsAlarmSupported(this IUnit unit, AlarmType alarmType) {
            // Types that any device can raise return true. GeoReceiver, the two battery-level
            // types and CaseOpen depend on the device's feature flags, and any other value throws.
            switch (alarmType) {
                case AlarmType.Input:
                    return true;
                case AlarmType.AlarmCall:
                    return true;
                case AlarmType.GeoReceiver:
                    return unit.Device.GetFeatures().GeoReceiver;
                case AlarmType.ExternalPowerOff:
                    return true;
                case AlarmType.BatteryLow:
                    return true;
                case AlarmType.BatteryLowLevelInitialization:
                    return unit.Device.GetFeatures().BatteryLowLevelAlarm;
                case AlarmType.BatteryLowLevelOperational:
                    return unit.Device.GetFeatures().BatteryLowLevelAlarm;
                case AlarmType.TestVoiceCall:
                    return true;
                case AlarmType.CaseOpen:
                    return unit.Device.GetFeatures().CaseOpenSensor;
                default:
                    throw GuardEx.GetDefaultSwitchEnum(alarmType);
            }
        }

        /// <summary>
        /// Возвращает значение признака наличия указанных тревог объекта охраны.
        /// </summary>
        /// <param name="unit">
        /// Объект охраны, для которого определяется признак наличия тревог.
        /// </param>
        /// <param name="alarmTypes">
        /// Список типов тревог, для которых определяется признак наличия.
        /// </param>
        /// <returns>
        /// Значение <c>true</c> тревоги с указанными типами присутствуют у объекта охраны.
        /// </returns>
        public static bool ContainsAlarms(IUnit unit, params AlarmType[] alarmTypes) {
            // True as soon as one cached alarm has one of the given types. With an empty
            // alarmTypes array the result is false, because Contains never matches.
            return GetAlarms(unit).FirstOrDefault(alarm => alarmTypes.Contains(alarm.AlarmType)) != null;
        }

        /// <summary>
        /// Возвращает текст ToolTip-а для тревоги объекта охраны.
        /// </summary>
        /// <param name="unit">Объект охраны, для тревоги которого получается текст ToolTip-а.</param>
        /// <param name="predicate">
        /// Функция-предикат, определяющая необходимость включения тревоги в ToolTip.
        /// </param>
        /// <param name="noAlarmsText">Текст при отсутствии тревог.</param>
        /// <param name="alarmTypes">Список типов тревог объекта охраны.</param>
        /// <returns>Текст ToolTip-а.</returns>
        public static string GetAlarmsToolTipText(
            this IUnit unit, Func<IAlarm, bool> predicate, string noAlarmsText, params AlarmType[] alarmTypes) {
            // The type filter runs first, then the caller's predicate; the order of the cached
            // list is kept in the output.
            IAlarm[] alarms = GetAlarms(unit, alarmTypes).Where(predicate).ToArray();
            if (alarms.Length == 0)
                return noAlarmsText;

            List<string> texts = new List<string>();
            for (int i = 0; i < alarms.Length; i++) {
                // At most 100 lines are listed. Indexes 0 to 99 are formatted and the loop stops
                // at index 100, so 150 matching alarms still give a 100-line tooltip.
                if (i >= 100)
                    break;

                string dateTime = GetReceiveTimeText(alarms[i].ReceiveTime);
                string text = alarms[i].Message;
                texts.Add(string.Format("{0} - {1}", dateTime, text));
            }

            // The collected lines are passed to ConcatStrings with a CR LF separator, one alarm
            // per line.
            return StringUtils.ConcatStrings("\r\n", texts);
        }

        /// <summary>
        /// Most tooltips use this overload: its predicate accepts every alarm, so only the type
        /// filter applies.
        /// </summary>
        static string GetAlarmsToolTipText(IUnit unit, string noAlarmsText, params AlarmType[] alarmTypes) {
            return GetAlarmsToolTipText(unit, _ => true, noAlarmsText, alarmTypes);
        }

        static string GetReceiveTimeText(DateTime receiveTime) {
            // Uses the current culture's short date and short time patterns, joined by a single
            // space.
            return receiveTime.ToShortDateString() + " " + receiveTime.ToShortTimeString();
        }

        static IEnumerable<IAlarm> GetAlarms(IUnit unit, params AlarmType[] alarmTypes) {
            // An alarm passes when its type is in alarmTypes; if no types are passed, nothing
            // passes.
            return GetAlarms(unit).Where(alarm => alarmTypes.Contains(alarm.AlarmType));
        }

        /// <summary>
        /// Возвращает список последних тревог объекта охраны.
        /// </summary>
        /// <param name="unit">
        /// Объект охраны, для которого получается список последних тревог.
        /// </param>
        /// <returns>
        /// Список последних тревог.
        /// </returns>
        static IReadOnlyList<IAlarm> GetAlarms(IUnit unit) {
            // No server call is made; values and tooltips show only what is already cached in the
            // unit's UnitData.
            return GTClient.Instance.ObjectManager.GetUnitData(unit).Alarms;
        }

        #region Отказ голосовной связи

        /// <summary>
        /// True when at least one cached TestVoiceCall alarm exists.
        /// </summary>
        public static bool GetTestVoiceCallFailAlarmValue(IUnit unit) {
            return ContainsAlarms(unit, AlarmType.TestVoiceCall);
        }

        public static SuperToolTip GetTestVoiceCallFailAlarmToolTip(IUnit unit) {
            return ToolTipHelper.GetSimpleSuperTip(
                GetAlarmsToolTipText(
                    unit, GTLocalizer.GetString(GTStringId.Caption_NoTestVoiceCallFailAlarms), AlarmType.TestVoiceCall));
        }

        #endregion

        #region Открытие контейнера

        public static TetraState GetCaseOpenAlarmsValue(IUnit unit) {
            // A device without the sensor reports NotSupported even if CaseOpen alarms are cached.
            // Otherwise the result is On when at least one is present and Off when none are.
            if (!unit.Device.GetFeatures().CaseOpenSensor)
                return TetraState.NotSupported;

            return ContainsAlarms(unit, AlarmType.CaseOpen) ? TetraState.On : TetraState.Off;
        }

        public static SuperToolTip GetCaseOpenAlarmsToolTip(IUnit unit) {
            // The sensor check comes first, so an unsupported device never gets alarm text in its
            // tooltip.
            if (!unit.Device.GetFeatures().CaseOpenSensor)
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_CaseOpenSensorNotSupported);

            return ToolTipHelper.GetSimpleSuperTip(
                GetAlarmsToolTipText(
                    unit, GTLocalizer.GetString(GTStringId.Caption_NoCaseOpenAlarms), AlarmType.CaseOpen));
        }

        #endregion

        #region Пропало питание

        public static bool GetExternalPowerAlarmsValue(IUnit unit) {
            return ContainsAlarms(unit, AlarmType.ExternalPowerOff);
        }

        public static SuperToolTip GetExternalPowerAlarmsToolTip(IUnit unit) {
            AlarmType[] alarmTypes = new[] { AlarmType.ExternalPowerOff };

            // When no power-off alarm is cached, the caption is returned directly by its string
            // id, without building any alarm text.
            if (!ContainsAlarms(unit, alarmTypes))
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_NoExternalPowerAlarms);

            return ToolTipHelper.GetSimpleSuperTip(
                GetAlarmsToolTipText(unit, GTLocalizer.GetString(GTStringId.Caption_NoExternalPowerAlarms), alarmTypes));
        }

        #endregion

        #region Battery

        public static bool GetBatteryAlarmsValue(IUnit unit) {
            // Three battery alarm types feed one flag, and any one of them sets it.
            return ContainsAlarms(unit, AlarmType.BatteryLow, AlarmType.BatteryLowLevel1, AlarmType.BatteryLowLevel2);
        }

        public static SuperToolTip GetBatteryAlarmsToolTip(IUnit unit) {
            AlarmType[] alarmTypes = new[] { AlarmType.BatteryLow, AlarmType.BatteryLowLevel1, AlarmType.BatteryLowLevel2 };

            // Same shortcut as the power tooltip: with no matching battery alarm, only the caption
            // is shown.
            if (!ContainsAlarms(unit, alarmTypes))
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_NoBatteryAlarms);

            return ToolTipHelper.GetSimpleSuperTip(
                GetAlarmsToolTipText(unit, GTLocalizer.GetString(GTStringId.Caption_NoBatteryAlarms), alarmTypes));
        }

        #endregion

        #region Вторжение в зону геозоны М-65

        public static TetraState GetGeoReceiverAlarmValue(IUnit unit) {
            // Same three-way logic as the case-open value: NotSupported without the geo receiver
            // feature, otherwise On or Off.
            if (!unit.Device.GetFeatures().GeoReceiver)
                return TetraState.NotSupported;

            return ContainsAlarms(unit, AlarmType.GeoReceiver) ? TetraState.On : TetraState.Off;
        }

        public static SuperToolTip GetGeoReceiverAlarmToolTip(IUnit unit) {
            if (!unit.Device.GetFeatures().GeoReceiver)
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_GpsReceiverNotSupported);

            return ToolTipHelper.GetSimpleSuperTip(
                GetAlarmsToolTipText(
                    unit, GTLocalizer.GetString(GTStringId.Caption_NoGpsReceiverAlarms), AlarmType.GeoReceiver));
        }

        #endregion

        #region Входы и вызовы тревожной кнопки

        public static bool GetInputsAlarmsAndAlarmCallsValue(IUnit unit) {
            // Input alarms and alarm calls share one indicator, and either type sets it.
            return ContainsAlarms(unit, AlarmType.Input, AlarmType.AlarmCall);
        }

        public static SuperToolTip GetInputsAlarmsAndAlarmCallsToolTip(IUnit unit) {
            return ToolTipHelper.GetSimpleSuperTip(
                GetAlarmsToolTipText(
                    unit,
                    GTLocalizer.GetString(GTStringId.Caption_NoInputsAlarmsAndAlarmCalls),
                    AlarmType.Input,
                    AlarmType.AlarmCall));
        }

        #endregion

        #region Входы и тревоги раздела

        public static bool GetPartitionAlarmsValue(IPartition partition) {
            // Only Input alarms count here, and only those whose partition list includes this
            // partition's number. The unit is reached through the partition's device.
            return GetAlarms(partition.Device.Unit).FirstOrDefault(
                alarm => alarm.AlarmType == AlarmType.Input && alarm.ContainsPartition(partition.Number)) != null;
        }

        /// <summary>
        /// The partition filter is applied as the predicate on top of the Input type filter, so the
        /// tooltip lists the same alarms the value method looks for.
        /// </summary>
        public static SuperToolTip GetPartitionAlarmsToolTip(IPartition partition) {
            return ToolTipHelper.GetSimpleSuperTip(
                GetAlarmsToolTipText(
                    partition.Device.Unit, alarm => alarm.ContainsPartition(partition.Number),
                    GTLocalizer.GetString(GTStringId.Caption_NoPartitionAlarms), AlarmType.Input));
        }

        public static bool GetInputAlarmsValue(IInput input) {
            // Matches cached Input alarms whose InputNumber value equals this input's number.
            return GetAlarms(input.Device.Unit).FirstOrDefault(
                alarm => alarm.AlarmType == AlarmType.Input && alarm.InputNumber.Value == input.Number) != null;
        }

        /// <summary>
        /// Uses the same filter as GetInputAlarmsValue, split between the Input type argument and
        /// the number predicate.
        /// </summary>
        public static SuperToolTip GetInputAlarmsToolTip(IInput input) {
            return ToolTipHelper.GetSimpleSuperTip(
                GetAlarmsToolTipText(
                    input.Device.Unit, alarm => alarm.InputNumber.Value == input.Number,
                    GTLocalizer.GetString(GTStringId.Caption_NoInputAlarms), AlarmType.Input));
        }

        #endregion
    }
}
