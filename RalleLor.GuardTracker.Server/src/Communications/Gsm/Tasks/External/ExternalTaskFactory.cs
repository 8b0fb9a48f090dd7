/*
 * Maps a remote command to the task that carries it out over GSM, using double dispatch.
 * CreateTask builds a one-shot factory and lets the command's Visit call back the matching
 * overload. That overload stores a new task in result, which CreateTask then returns. Every task
 * receives the same commandData and modem the factory was given. Firmware update, configuration
 * download, configuration update and configurator access commands throw NotSupportedException, so
 * they cannot be run as GSM tasks through this factory.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Server.Commands.Remote;
using System;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    internal class ExternalTaskFactory : IRemoteCommandVisitor
    {
        /// <summary>
        /// Captured so every visit overload can pass them to the task constructor. The overloads
        /// ignore their command argument, because each task reads the command back from
        /// commandData.
        /// </summary>
        private readonly ITaskRemoteCommandData commandData;
        private readonly ITaskModem modem;

        /// <summary>
        /// Holds the task built by the visit overload and is read once by CreateTask after Visit
        /// returns.
        /// </summary>
        private ExternalTaskBase result;

        public static ExternalTaskBase CreateTask(ITaskRemoteCommandData commandData, ITaskModem modem)
        {
            // A fresh instance per call keeps the mutable result field from carrying over between
            // commands.
            var externalTaskFactory = new ExternalTaskFactory(commandData, modem);

            // The command's Visit decides which overload below runs, so a new command type needs
            // both an overload here and a matching task class.
            commandData.Command.Visit(externalTaskFactory);
                    
            return externalTaskFactory.result;
        }

        private ExternalTaskFactory(ITaskRemoteCommandData commandData, ITaskModem modem)
        {
            this.commandData = commandData;
            this.modem = modem;
        }

        #region Реализация IRemoteCommandVisitor

        /// <summary>
        /// Overloads are explicit interface implementations, so they can be reached only through
        /// IRemoteCommandVisitor, never as public members of the factory.
        /// </summary>
        void IRemoteCommandVisitor.Visit(TestVoiceCallCommand command)
        {
            result = new TestVoiceCallTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(ArmUnitCommand command)
        {
            result = new ArmUnitTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(DisarmUnitCommand command)
        {
            result = new DisarmUnitTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(ArmDisarmPartitionsCommand command)
        {
            result = new ArmDisarmPartitionsTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(EnableAutotrackingCommand command)
        {
            result = new EnableAutotrackingTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(DisableAutotrackingCommand command)
        {
            result = new DisableAutotrackingTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(SetAutotrackingPeriodCommand command)
        {
            result = new SetAutotrackingPeriodTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(RequestStateCommand command)
        {
            result = new RequestStateTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(RequestLocationCommand command)
        {
            result = new RequestLocationTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(RequestTrackCommand command)
        {
            result = new RequestTrackTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(RadioSilenceCommand command)
        {
            result = new RadioSilenceTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(SetRegistratorPeriodCommand command)
        {
            result = new SetRegistratorPeriodTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(DisableRegistratorCommand command)
        {
            result = new DisableRegistratorTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(ControlOutputsCommand command)
        {
            result = new ControlOutputsTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(SyncTimeCommand command)
        {
            result = new SyncTimeTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(UpdateFirmwareCommand command)
        {
            // The exception propagates out of CreateTask, so for this command the caller gets an
            // exception rather than a task.
            throw new NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(DownloadConfigurationCommand command)
        {
            throw new NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(UpdateConfigurationCommand command)
        {
            throw new NotSupportedException();
        }

        void IRemoteCommandVisitor.Visit(LockInputsCommand command)
        {
            result = new LockInputsTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(RequestInputsStateCommand command)
        {
            result = new RequestInputsStateTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(SendNotificationSmsCommand command)
        {
            result = new SendNotificationSmsTask(commandData, modem);
        }

        void IRemoteCommandVisitor.Visit(RequestConfiguratorAccessCommand command)
        {
            // Configurator access is rejected in the same way, with the exception passing through
            // CreateTask.
            throw new NotSupportedException();
        }

        #endregion
    }
}
