/*
 * Turns parsed device events for one unit into server actions by implementing IEventVisitor.
 * Alarm-type events go to a new UnitAlarmManager; arm, disarm and protect events go to a
 * UnitStateSynchronizer; relay events update the unit manager. Several handlers first check the
 * device's feature flags. Events with empty handlers, such as test messages and temperature
 * reports, are accepted and ignored.
 */
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;


namespace RalleLor.GuardTracker.Server.UnitSynchronization
{
    internal class UnitEventSynchronizer : IEventVisitor
    {
        private readonly IElementSession session;
        private readonly IUnit unit;

        private UnitEventSynchronizer(IElementSession session, IUnit unit)
        {
            this.session = session;
            this.unit = unit;
        }

        public static UnitEventSynchronizer CreateInstance(IElementSession session, IUnit unit)
        {
            return new UnitEventSynchronizer(session, unit);
        }

        /// <summary>
        /// Tells the unit's clients of an arm or disarm. It is used only as the callback handed to
        /// UnitStateSynchronizer in ProcessArmDisarmEvent.
        /// </summary>
        private void OnDeviceArmChanged(bool value)
        {
            if (value)
                GuardTrackerServer.Instance.InvokeClientCallbackUnit(unit.Id, client => client.OnArm(unit.Id));
            else
                GuardTrackerServer.Instance.InvokeClientCallbackUnit(unit.Id, client => client.OnDisarm(unit.Id));
        }

        void IEventVisitor.Visit(AlarmCallEvent evnt)
        {
            // Each handler creates its own UnitAlarmManager over the same session and unit; the
            // manager holds no other state.
            UnitAlarmManager.CreateInstance(session, unit).AddAlarm(AlarmType.Call);
        }

        void IEventVisitor.Visit(InputActiveEvent evnt)
        {
            // No alarm is raised for an input number the device does not know, or for an input
            // whose event mode is not Aware.
            IInput input = unit.Device.GetInputByNumber(evnt.Number);
            if (input == null)
                return;
            if (input.EventMode != InputEventModeType.Aware)
                return;

            IAlarm alarm = ServerObjectFactory.CreateAlarm(session, AlarmType.Input);
            alarm.InputNumber = input.Number;
            // Keeps only the event partition numbers that exist among the device's partitions,
            // without repeats. For example, device partitions 1 and 2 with event numbers 2, 2 and
            // 5 give [2].
            alarm.PartitionNumbers = unit.Device.Partitions.Join(evnt.PartitionNumbers, partition => partition.Number, number => number,
                                        (partition, number) => number).Distinct().ToArray();

            UnitAlarmManager.CreateInstance(session, unit).AddAlarm(alarm);
        }

        void IEventVisitor.Visit(InputPassiveEvent evnt)
        {
        }

        void IEventVisitor.Visit(ExternalPowerOffEvent evnt)
        {
            UnitAlarmManager.CreateInstance(session, unit).AddAlarm(AlarmType.PowerOff);
        }

        void IEventVisitor.Visit(ExternalPowerOnEvent evnt)
        {
        }

        void IEventVisitor.Visit(BatteryLowEvent evnt)
        {
            UnitAlarmManager.CreateInstance(session, unit).AddAlarm(AlarmType.BatteryLow);
        }

        void IEventVisitor.Visit(BatteryLowLevel1Event evnt)
        {
            UnitAlarmManager.CreateInstance(session, unit).AddAlarm(AlarmType.BatteryLowLevel1);
        }

        void IEventVisitor.Visit(BatteryLowLevel2Event evnt)
        {
            UnitAlarmManager.CreateInstance(session, unit).AddAlarm(AlarmType.BatteryLowLevel2);
        }

        void IEventVisitor.Visit(CaseOpenEvent evnt)
        {
            // Case-open events from devices without a case-open sensor are ignored.
            if (!unit.Device.GetFeatures().CaseOpenSensor)
                return;

            UnitAlarmManager.CreateInstance(session, unit).AddAlarm(AlarmType.CaseOpen);
        }

        void IEventVisitor.Visit(TestMessageEvent evnt)
        {
        }

        void IEventVisitor.Visit(InfoMessageEvent evnt)
        {
        }

        void IEventVisitor.Visit(PlateTemperatureLowEvent evnt)
        {
        }

        void IEventVisitor.Visit(PlateTemperatureHighEvent evnt)
        {
        }

        void IEventVisitor.Visit(PlateTemperatureNormEvent evnt)
        {
        }

        void IEventVisitor.Visit(BalansLowEvent evnt)
        {
        }

        void IEventVisitor.Visit(ProfileActiveEvent evnt)
        {
        }

        void IEventVisitor.Visit(ArmEvent evnt)
        {
            ProcessArmDisarmEvent(evnt, true);
        }

        void IEventVisitor.Visit(DisarmEvent evnt)
        {
            ProcessArmDisarmEvent(evnt, false);
        }

        private void ProcessArmDisarmEvent(ArmModeEvent evnt, bool value)
        {
            var sync = UnitStateSynchronizer.CreateInstance(session, unit);

            // When the event names a partition, that partition is set only if the device supports
            // partitions; otherwise the event is dropped. Without a partition number,
            // SetPartitionsArm is used on partition-capable devices and SetDeviceArm on the
            // others.
            if (evnt.PartitionNumber.HasValue)
            {
                if (unit.Device.GetFeatures().Partitions)
                {
                    sync.SetPartitionArm(evnt.PartitionNumber.Value, value, () => { OnDeviceArmChanged(value); });
                }
            }
            else
            {
                if (unit.Device.GetFeatures().Partitions)
                {
                    sync.SetPartitionsArm(value, () => { OnDeviceArmChanged(value); });
                }
                else
                {
                    sync.SetDeviceArm(value, () => { OnDeviceArmChanged(value); });
                }
            }
        }

        void IEventVisitor.Visit(ProtectEvent evnt)
        {
            // A null callback is passed, so unlike ArmEvent, this handler hands over no OnArm
            // notification.
            UnitStateSynchronizer.CreateInstance(session, unit).SetDeviceArm(true, null);
        }

        void IEventVisitor.Visit(TestVoiceCallFailEvent evnt)
        {
            UnitAlarmManager.CreateInstance(session, unit).AddAlarm(AlarmType.TestVoiceCallFail);
        }

        void IEventVisitor.Visit(TestVoiceCallOkEvent evnt)
        {
            // A successful test call clears earlier TestVoiceCallFail alarms, using
            // ResetAlarmLogger.Empty as the logger.
            UnitAlarmManager.CreateInstance(session, unit).ResetAlarms(ResetAlarmLogger.Empty, AlarmType.TestVoiceCallFail);
        }

        void IEventVisitor.Visit(RelayConnectedEvent evnt)
        {
            // Relay state is changed only on devices whose features report RelayConn.
            if (!unit.Device.GetFeatures().RelayConn)
                return;

            GuardTrackerServer.Instance.UnitManager.SetRelayConnected(unit.Id, true);
        }

        void IEventVisitor.Visit(RelayDisconnectedEvent evnt)
        {
            if (!unit.Device.GetFeatures().RelayConn)
                return;

            GuardTrackerServer.Instance.UnitManager.SetRelayConnected(unit.Id, false);
        }

        void IEventVisitor.Visit(ConfiguratorAccessExpiredEvent evnt)
        {
            // When configurator access expires, both relay login values are cleared to empty
            // strings, again only for RelayConn devices.
            if (!unit.Device.GetFeatures().RelayConn)
                return;

            GuardTrackerServer.Instance.UnitManager.SetRelayLogin(unit.Id, string.Empty, string.Empty);
        }

        void IEventVisitor.Visit(FirmwareUpdatedEvent evnt)
        {
        }
    }
}
