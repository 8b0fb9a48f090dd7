/*
 * Turns service commands into simulated device data and pushes it through
 * IncomingInfoHandler.HandleIncomingInfo, the same entry point used for a unit's real messages, so
 * that outputs, inputs, alarms, arming and settings can be triggered on the server. Each task
 * wraps one command. DoAction forwards to the subclass's DoActionInternal, which casts the stored
 * command back to its concrete type, fills an incoming-info object with state or events, and hands
 * it over with the unit's session. Output and input tasks whose command carries no Active value
 * skip the handler and reset the stored state through the unit manager instead.
 */
using System;
using RalleLor.GuardTracker.Common.Commands.Service;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Bll;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Commands.Service
{
    /// <summary>
    /// Base for all service tasks. Each subclass constructor accepts only its own command type, so
    /// the downcast of Command inside DoActionInternal matches the type the constructor received.
    /// </summary>
    internal abstract class ServiceTask
    {
        private readonly ServiceCommand command;

        protected ServiceTask(ServiceCommand command)
        {
            this.command = command;
        }

        public ServiceCommand Command
        {
            get { return command; }
        }

        /// <summary>
        /// Public entry point. It adds nothing beyond the virtual call, so all per-command
        /// behaviour lives in DoActionInternal.
        /// </summary>
        public void DoAction(IUnit unit)
        {
            DoActionInternal(unit);
        }

        protected abstract void DoActionInternal(IUnit unit);
    }

    internal class ServiceOutputTask : ServiceTask
    {
        public ServiceOutputTask(ServiceOutputCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            // This cast matches the ServiceOutputCommand taken by the constructor.
            var serviceCommand = (ServiceOutputCommand) Command;
            // A missing Active value means the command forces no state. The stored output state
            // for this number is reset, and nothing is sent to the handler.
            if (!serviceCommand.Active.HasValue)
            {
                GuardTrackerServer.Instance.UnitManager.ResetOutputState(unit.Id, serviceCommand.Number);
                return;
            }

            // A single output entry is wrapped in a CSD info object. That object is built with the
            // same empty-string and true arguments as every other CSD-based task here.
            var output = new OutputIncomingInfo(serviceCommand.Number, serviceCommand.Active.Value);
            var calssideDevice = new CsdIncomingInfo(string.Empty, true);
            calssideDevice.OutputsInfo.Add(output);
            calssideDevice.SysInfo = true;
            // The unit's own session and the unit are passed. The other three handler arguments
            // are null, as in every task in this file.
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, calssideDevice, null);
        }
    }

    internal class ServiceAutotrackingTask : ServiceTask
    {
        public ServiceAutotrackingTask(ServiceAutotrackingCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            var serviceCommand = (ServiceAutotrackingCommand) Command;

            var calssideDevice = new CsdIncomingInfo(string.Empty, true);
            // The command's Enable, Transport, Period and TimeUnits values are copied unchanged
            // into the autotracking info.
            calssideDevice.AutotrackingInfo = new AutotrackingIncomingInfo(serviceCommand.Enable, serviceCommand.Transport,
                                                                           serviceCommand.Period,
                                                                           serviceCommand.TimeUnits);
            calssideDevice.SysInfo = true;
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, calssideDevice, null);
        }
    }

    internal class ServiceExternalPowerOffAlarmTask : ServiceTask
    {
        public ServiceExternalPowerOffAlarmTask(ServiceExternalPowerOffAlarmCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            // This alarm task carries only an event and leaves SysInfo unset, unlike the tasks
            // that push settings or output/input state. The same holds for the other CSD alarm
            // tasks below.
            var incomingInfo = new CsdIncomingInfo(string.Empty, true);
            incomingInfo.Events.Add(new ExternalPowerOffEvent());
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, incomingInfo, null);
        }
    }

    internal class ServiceCallFailAlarmTask : ServiceTask
    {
        public ServiceCallFailAlarmTask(ServiceTestVoiceCallFailAlarmCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            // Voice-call test results travel in a VoiceCallIncomingInfo rather than in a CSD
            // object.
            var incomingInfo = new VoiceCallIncomingInfo();
            incomingInfo.Events.Add(new TestVoiceCallFailEvent());
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, incomingInfo, null);
        }
    }

    internal class ServiceRegistratorTask : ServiceTask
    {
        public ServiceRegistratorTask(ServiceRegistratorCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            var serviceCommand = (ServiceRegistratorCommand) Command;

            var calssideDevice = new CsdIncomingInfo(string.Empty, true);
            // Enable, Period and TimeUnits come straight from the command.
            calssideDevice.RegistratorInfo = new RegistratorIncomingInfo(serviceCommand.Enable, serviceCommand.Period,
                                                                         serviceCommand.TimeUnits);
            calssideDevice.SysInfo = true;
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, calssideDevice, null);
        }
    }

    internal class ServiceInputTask : ServiceTask
    {
        public ServiceInputTask(ServiceInputCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            var serviceCommand = (ServiceInputCommand) Command;
            // This works the same way as the output task: without Active, the stored input state
            // is reset and no info is sent.
            if (!serviceCommand.Active.HasValue)
            {
                GuardTrackerServer.Instance.UnitManager.ResetInputState(unit.Id, serviceCommand.Number);
                return;
            }

            // Unlike outputs, an input entry also carries the command's Voltage.
            var inputInfo = new InputIncomingInfo(serviceCommand.Number, serviceCommand.Active.Value,
                                                  serviceCommand.Voltage);
            var calssideDevice = new CsdIncomingInfo(string.Empty, true);
            calssideDevice.InputsInfo.Add(inputInfo);
            calssideDevice.SysInfo = true;
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, calssideDevice, null);
        }
    }

    internal class ServiceCaseOpenAlarmTask : ServiceTask
    {
        public ServiceCaseOpenAlarmTask(ServiceCaseOpenAlarmCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            var incomingInfo = new CsdIncomingInfo(string.Empty, true);
            incomingInfo.Events.Add(new CaseOpenEvent());
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, incomingInfo, null);
        }
    }

    internal class ServiceGeoReceiverAlarmTask : ServiceTask
    {
        public ServiceGeoReceiverAlarmTask(ServiceGeoReceiverAlarmCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            var serviceCommand = (ServiceGeoReceiverAlarmCommand) Command;

            // Only the receiver and data status come from the command. The timestamp is the
            // server's local current time, and all remaining numeric fields are zero.
            var geoInfo = new GeoIncomingInfo(serviceCommand.ReceiverStatus, serviceCommand.DataStatus,
                                              DateTime.Now,
                                              0, 0,
                                              0, 0,
                                              0);

            var calssideDevice = new CsdIncomingInfo(string.Empty, true);
            calssideDevice.GeoInfo = geoInfo;
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, calssideDevice, null);
        }
    }

    internal class ServiceBatteryLowAlarmTask : ServiceTask
    {
        public ServiceBatteryLowAlarmTask(ServiceBatteryLowAlarmCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            var serviceCommand = (ServiceBatteryLowAlarmCommand) Command;

            var incomingInfo = new CsdIncomingInfo(string.Empty, true);
            // Level selects the event. Any negative value gives the generic BatteryLowEvent, while
            // 1 and 2 give the level-specific events. For example, Level -3 yields BatteryLowEvent
            // and Level 2 yields BatteryLowLevel2Event.
            if (serviceCommand.Level < 0)
            {
                incomingInfo.Events.Add(new BatteryLowEvent());
            }
            else if (serviceCommand.Level == 1)
            {
                incomingInfo.Events.Add(new BatteryLowLevel1Event());
            }
            else if (serviceCommand.Level == 2)
            {
                incomingInfo.Events.Add(new BatteryLowLevel2Event());
            }
            else
            {
                // Level 0 or anything above 2 throws before the handler call, so nothing is sent
                // for those values.
                throw new InternalException();
            }
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, incomingInfo, null);
        }
    }

    internal class ServiceCallOkTask : ServiceTask
    {
        public ServiceCallOkTask(ServiceTestVoiceCallOkCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            var incomingInfo = new VoiceCallIncomingInfo();
            incomingInfo.Events.Add(new TestVoiceCallOkEvent());
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, incomingInfo, null);
        }
    }
    
    internal class ServiceArmTask : ServiceTask
    {
        public ServiceArmTask(ServiceArmCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            var serviceCommand = (ServiceArmCommand)Command;

            var incomingInfo = new CsdIncomingInfo(string.Empty, true);

            // Disarm is checked after Arm, so if both flags are true the DisarmEvent replaces the
            // ArmEvent. If neither flag is set, no unit-wide event is added.
            ArmModeEvent armEvent = null;
            if (serviceCommand.Arm)
            {
                armEvent = new ArmEvent();                
            }
            if (serviceCommand.Disarm)
            {
                armEvent = new DisarmEvent();
            }
            if (armEvent != null)
            {
                // The unit-wide event is marked as coming from SMS and carries a fixed phone
                // string.
                armEvent.Source = ArmDisarmSource.Sms;                
                armEvent.Phone = "+71234567890";
                incomingInfo.Events.Add(armEvent);
            }

            // Each pair adds one partition-level event: Value true arms and Value false disarms
            // the partition numbered by Key. These events are marked as touch-memory with a fixed
            // key identifier.
            if (serviceCommand.PartitionInfoArray != null)
            {
                foreach (var pair in serviceCommand.PartitionInfoArray)
                {
                    var partitionEvent = !pair.Value
                                             ? (ArmModeEvent) new DisarmEvent()
                                             : new ArmEvent();
                    partitionEvent.PartitionNumber = pair.Key;
                    partitionEvent.Source = ArmDisarmSource.TouchMemory;
                    partitionEvent.TouchKeyIdentifier = "Vasya";
                    incomingInfo.Events.Add(partitionEvent);
                }
            }

            // All collected events go in one call. When no flags and no partitions are given, the
            // info is still sent with an empty event list.
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, incomingInfo, null);
        }
    }

    class ServiceInvalidLicenseTask : ServiceTask
    {
        public ServiceInvalidLicenseTask(ServiceInvalidLicenseCommand command)
            : base(command)
        {
        }

        protected override void DoActionInternal(IUnit unit)
        {
            var serviceCommand = (ServiceInvalidLicenseCommand)Command;
            // Transport and Imei come from the command, and the third constructor argument is
            // null. No CSD object is involved.
            var incomingInfo = new InvalidLicenseIncomingInfo(serviceCommand.Transport, serviceCommand.Imei, null);
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, incomingInfo, null);
        }
    }
}
