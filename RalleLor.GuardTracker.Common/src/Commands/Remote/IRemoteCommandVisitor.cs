/*
 * A visitor contract for remote commands, with one Visit overload for each of the 22 command types
 * imported from the namespaces above. An implementer handles each concrete command in its own
 * method, so type-specific work needs no casts or type checks. Adding a command type means adding
 * an overload here, and every implementer must then supply it.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion;
using RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    public interface IRemoteCommandVisitor
    {
        /// <summary>
        /// The overload is chosen at compile time from the argument's static type. A command held
        /// only through a base type cannot be passed to these methods without first converting it
        /// to its concrete type.
        /// </summary>
        void Visit(ArmUnitCommand command);

        void Visit(DisarmUnitCommand command);

        void Visit(ArmDisarmPartitionsCommand command);

        void Visit(RequestStateCommand command);

        void Visit(RequestLocationCommand command);

        void Visit(RequestTrackCommand command);

        void Visit(ControlOutputsCommand command);

        void Visit(RadioSilenceCommand command);

        void Visit(TestVoiceCallCommand command);

        void Visit(EnableAutotrackingCommand command);

        void Visit(DisableAutotrackingCommand command);

        void Visit(SetAutotrackingPeriodCommand command);

        void Visit(SetRegistratorPeriodCommand command);

        void Visit(DisableRegistratorCommand command);

        void Visit(SyncTimeCommand command);

        void Visit(UpdateFirmwareCommand command);

        void Visit(DownloadConfigurationCommand command);

        void Visit(UpdateConfigurationCommand command);

        void Visit(LockInputsCommand command);

        void Visit(RequestInputsStateCommand command);

        void Visit(SendNotificationSmsCommand command);

        void Visit(RequestConfiguratorAccessCommand command);
    }
}
