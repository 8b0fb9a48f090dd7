/*
 * Chooses the Modbus task class for a remote command by double dispatch: the command's Visit call
 * selects the matching explicit interface method, which stores a new task in a field that the
 * static entry point then returns. Seven command kinds get a task: arm, disarm, state request,
 * output control, firmware update, configuration download and configuration update. Every other
 * visit method throws NotSupportedException, which propagates to the caller of CreateTask.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
    internal class ExternalTaskFactory : IRemoteCommandVisitor
    {
        #region Public methods

        /// <summary>
        /// A fresh visitor is built on each call, so the stored result is never shared between
        /// commands; the same command data, network and device state are handed on unchanged to the
        /// chosen task.
        /// </summary>
        public static ExternalTaskBase CreateTask(ITaskRemoteCommandData commandData, ITaskModbusNet modbusNet, ModbusDeviceState deviceState)
        {
            var visitor = new ExternalTaskFactory(commandData, modbusNet, deviceState);
            // Dispatch happens inside the command, which calls back the Visit overload for its own
            // type; that overload either sets result or throws.
            commandData.Command.Visit(visitor);
            return visitor.result;
        }

        #endregion

        #region ctor

        /// <summary>
        /// Private, so instances exist only inside CreateTask.
        /// </summary>
        private ExternalTaskFactory(ITaskRemoteCommandData commandData, ITaskModbusNet modbusNet, ModbusDeviceState deviceState)
        {
            this.commandData = commandData;
            this.modbusNet = modbusNet;
            this.deviceState = deviceState;
        }

        #endregion

        #region IRemoteCommandVisitor Members

        /// <summary>
        /// Explicit implementation keeps these methods reachable only through the visitor
        /// interface, that is, from the command's Visit call.
        /// </summary>
        void IRemoteCommandVisitor.Visit(ArmUnitCommand command)
        {
            result = new ArmUnitTask(commandData, modbusNet, deviceState);
        }

        void IRemoteCommandVisitor.Visit(DisarmUnitCommand command)
        {
            result = new DisarmUnitTask(commandData, modbusNet, deviceState);
        }

        /// <summary>
        /// Partition arming has no Modbus task; the exception leaves CreateTask without a return
        /// value.
        /// </summary>
        void IRemoteCommandVisitor.Visit(ArmDisarmPartitionsCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(RequestStateCommand command)
        {
            result = new RequestStateTask(commandData, modbusNet, deviceState);
        }

        void IRemoteCommandVisitor.Visit(RequestLocationCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(RequestTrackCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(ControlOutputsCommand command)
        {
            result = new ControlOutputsTask(commandData, modbusNet, deviceState);
        }

        void IRemoteCommandVisitor.Visit(RadioSilenceCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(TestVoiceCallCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(EnableAutotrackingCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(DisableAutotrackingCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(SetAutotrackingPeriodCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(SetRegistratorPeriodCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(DisableRegistratorCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(SyncTimeCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The firmware task parses the firmware file in its constructor, so that parse happens
        /// here, when the task is created.
        /// </summary>
        void IRemoteCommandVisitor.Visit(UpdateFirmwareCommand command)
        {
            result = new UpdateFirmwareTask(commandData, modbusNet, deviceState);
        }

        void IRemoteCommandVisitor.Visit(DownloadConfigurationCommand command)
        {
            // The download task reads only the command's block length at construction.
            result = new DownloadConfigurationTask(commandData, modbusNet, deviceState);
        }

        void IRemoteCommandVisitor.Visit(UpdateConfigurationCommand command)
        {
            // The configuration update task parses Command.Data here, when it is constructed.
            result = new UpdateConfigurationTask(commandData, modbusNet, deviceState);
        }

        void IRemoteCommandVisitor.Visit(LockInputsCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(RequestInputsStateCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(SendNotificationSmsCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(RequestConfiguratorAccessCommand command)
        {
            // not support
            throw new System.NotSupportedException();
        }

        #endregion

        #region private fields

        /// <summary>
        /// The three dependencies are kept only to pass them to the task constructor.
        /// </summary>
        private readonly ITaskRemoteCommandData commandData;
        private readonly ITaskModbusNet modbusNet;
        private readonly ModbusDeviceState deviceState;
        /// <summary>
        /// Set by the Visit overload that the command calls back, and returned by CreateTask.
        /// </summary>
        private ExternalTaskBase result;

        #endregion
    }
}
