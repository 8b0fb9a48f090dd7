/*
 * Turns a remote command and the TCP channel it should run on into the matching ExternalTaskBase
 * subclass. CreateTask first checks that the channel supports the command type and stores both
 * arguments in fields. It then lets the command dispatch itself back to one of the explicit
 * IRemoteCommandVisitor.Visit methods. Each Visit either writes a newly built task into the result
 * field, which CreateTaskCore returns, or throws InternalException for command kinds that have no
 * TCP task here. Because the arguments travel through fields rather than parameters, one factory
 * instance can serve only one CreateTask call at a time.
 */
using System;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion;
using RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
    internal class ExternalTaskFactory : IRemoteCommandVisitor
    {
        /// <summary>
        /// Set by CreateTask and read by every Visit overload, since those overloads cannot take
        /// extra parameters; each call overwrites these fields.
        /// </summary>
        private ITaskRemoteCommandData commandData;
        private ITaskTcpChannel channel;
        private ExternalTaskBase result;

        public ExternalTaskFactory()
        {
        }

        public ExternalTaskBase CreateTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel)
        {
            // Throws InternalException before any field is touched when the channel's id reports
            // the command type as unsupported, so such a command never reaches the visitor.
            if (!channel.ChannelId.IsRemoteCommandSupported(commandData.Command.Type)) throw new InternalException();

            // Both fields must be set before dispatch, because the Visit overloads build the tasks
            // from them.
            this.channel = channel;
            this.commandData = commandData;
            return CreateTaskCore(commandData.Command);
        }

        protected virtual ExternalTaskBase CreateTaskCore(RemoteCommand command)
        {
            // Double dispatch: command.Visit(this) picks the overload for the command's runtime
            // type. Clearing result first means a task built by an earlier call is never returned
            // again.
            result = null;
            command.Visit(this);
            return result;
        }

        void IRemoteCommandVisitor.Visit(ArmUnitCommand command)
        {
            result = new ArmUnitTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(DisarmUnitCommand command)
        {
            result = new DisarmUnitTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(ArmDisarmPartitionsCommand command)
        {
            result = new ArmDisarmPartitionsTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(Common.Commands.Remote.RequestStateCommand command)
        {
            result = new RequestStateTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(RequestLocationCommand command)
        {
            result = new RequestLocationTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(RequestTrackCommand command)
        {
            result = new RequestTrackTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(ControlOutputsCommand command)
        {
            result = new ControlOutputsTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(Common.Commands.Remote.RadioSilence.RadioSilenceCommand command)
        {
            // Radio silence has no TCP task, so the throw aborts CreateTask and no task is
            // returned; the other throwing overloads below follow the same rule.
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(Common.Commands.Remote.TestVoiceCallCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(Common.Commands.Remote.Autotracking.EnableAutotrackingCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(Common.Commands.Remote.Autotracking.DisableAutotrackingCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(Common.Commands.Remote.Autotracking.SetAutotrackingPeriodCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(SetRegistratorPeriodCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(DisableRegistratorCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(Common.Commands.Remote.SyncTimeCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(UpdateFirmwareCommand command)
        {
            // Firmware and configuration commands get TCP tasks, unlike the time, input and SMS
            // commands around them.
            result = new UpdateFirmwareTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(DownloadConfigurationCommand command)
        {
            result = new DownloadConfigurationTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(UpdateConfigurationCommand command)
        {
            result = new UpdateConfigurationTask(commandData, channel);
        }

        void IRemoteCommandVisitor.Visit(Common.Commands.Remote.LockInputsCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(RequestInputsStateCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(SendNotificationSmsCommand command)
        {
            throw new InternalException();
        }

        void IRemoteCommandVisitor.Visit(RequestConfiguratorAccessCommand command)
        {
            result = new RequestConfiguratorAccessTask(commandData, channel);
        }
    }
}
