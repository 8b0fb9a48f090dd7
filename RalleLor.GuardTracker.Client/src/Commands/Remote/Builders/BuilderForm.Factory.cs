/*
 * Turns a remote command type into the dialog that collects its parameters, then either sends the
 * commands built from it or hands back one command. CreateCommandBuilderForm picks the BuilderForm
 * subclass for each RemoteCommandType. ExecuteCommand shows that form for a set of units and sends
 * the resulting commands to the server in one call. BuildCommand shows it with no units and
 * returns the single command it produces. Both dispose the form when they leave, and both return
 * early, with nothing sent or built, when the dialog is not confirmed with OK.
 */
using System.Linq;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.ArmDisarm;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.Autotracking;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.ControlOutputs;
using DisableAutotrackingBuilderForm = RalleLor.GuardTracker.Client.Commands.Remote.Builders.Autotracking.DisableAutotrackingBuilderForm;
using EnableAutotrackingBuilderForm = RalleLor.GuardTracker.Client.Commands.Remote.Builders.Autotracking.EnableAutotrackingBuilderForm;
using SetAutotrackingPeriodBuilderForm = RalleLor.GuardTracker.Client.Commands.Remote.Builders.Autotracking.SetAutotrackingPeriodBuilderForm;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.Registrator;
using DisableRegistratorBuilderForm = RalleLor.GuardTracker.Client.Commands.Remote.Builders.Registrator.DisableRegistratorBuilderForm;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.LockInputs;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.RequestInputsState;
using LockInputsBuilderForm = RalleLor.GuardTracker.Client.Commands.Remote.Builders.LockInputs.LockInputsBuilderForm;
using RequestInputsStateBuilderForm = RalleLor.GuardTracker.Client.Commands.Remote.Builders.RequestInputsState.RequestInputsStateBuilderForm;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    /// <summary>
    /// Stateless entry point: every member is static, and each call creates and disposes its own
    /// form.
    /// </summary>
    class RemoteCommandBuilder
    {
        #region Methods

        /// <summary>
        /// Builds one command per unit that can accept it and submits them together; nothing is
        /// returned, and cancelling the dialog sends nothing.
        /// </summary>
        public static void ExecuteCommand(RemoteCommandType commandType, IUnit[] units)
        {
            using(BuilderForm form = CreateCommandBuilderForm(commandType, units, RemoteCommandPriority.Normal))
            {
                if(form.ShowDialog() != DialogResult.OK) return;

                // A unit is kept only if its device features support this command type over the
                // transport chosen in the form, so unsupported units are skipped rather than
                // reported. Commands the form returns as null are dropped too. For example, five
                // units of which two lack support give at most three commands.
                RemoteCommand[] remoteCommands = form.Units.Where(unit => unit.Device.GetFeatures().IsRemoteCommandSupported(form.CommandType, form.DeliveryTransport)).Select(unit => form.CreateCommand(unit)).Where(command => command != null).ToArray();
                // The server is called only when at least one command survived the filters, so an
                // empty batch is never sent.
                if(0 < remoteCommands.Length) GTClient.Instance.ConnectionManager.InvokeCall(server => server.RemoteCommandService.ExecuteCommands(remoteCommands));
            }
        }

        /// <summary>
        /// Returns the confirmed command, or null when the dialog is cancelled.
        /// </summary>
        public static RemoteCommand BuildCommand(RemoteCommandType commandType, RemoteCommandPriority priority, string okText)
        {
            using(BuilderForm form = CreateCommandBuilderForm(commandType, null, priority))
            {
                // A null or empty okText keeps the form's default button caption.
                if(!string.IsNullOrEmpty(okText)) form.SetOkButtonText(okText);
                
                if(form.ShowDialog() != DialogResult.OK) return null;

                // The command is built with a null unit, so it is not tied to any particular unit
                // here.
                return form.CreateCommand(null);
            }
        }

        /// <summary>
        /// Maps each supported command type to its form and passes the caller's priority through.
        /// Arm and disarm share one form class and differ only by the boolean argument.
        /// </summary>
        private static BuilderForm CreateCommandBuilderForm(RemoteCommandType commandType, IUnit[] units, RemoteCommandPriority priority)
        {
            switch(commandType)
            {
                    #region Outputs

                case RemoteCommandType.ArmUnit:
                    return new ArmDisarmUnitBuilderForm(units, priority, true);
                case RemoteCommandType.DisarmUnit:
                    return new ArmDisarmUnitBuilderForm(units, priority, false);
                case RemoteCommandType.ArmDisarmPartitions:
                    // Cases that read units[0] need a non-null array with at least one element;
                    // only the first unit is passed and any others are ignored.
                    return new ArmDisarmPartitionsBuilderForm(units[0], priority);
                case RemoteCommandType.RequestState:
                    return new RequestStateBuilderForm(units, priority);
                case RemoteCommandType.RequestLocation:
                    return new RequestLocationBuilderForm(units, priority);
                case RemoteCommandType.RequestTrack:
                    return new RequestTrackBuilderForm(units, priority);
                case RemoteCommandType.ControlOutputs:
                    return new ControlOutputsBuilderForm(units, priority);
                case RemoteCommandType.RadioSilence:
                    return new RadioSilenceBuilderForm(units, priority);
                case RemoteCommandType.TestVoiceCall:
                    return new TestVoiceCallBuilderForm(units, priority);
                case RemoteCommandType.EnableAutotracking:
                    return new EnableAutotrackingBuilderForm(units, priority);
                case RemoteCommandType.DisableAutotracking:
                    return new DisableAutotrackingBuilderForm(units, priority);
                case RemoteCommandType.SetAutotrackingPeriod:
                    return new SetAutotrackingPeriodBuilderForm(units, priority);
                case RemoteCommandType.SetRegistratorPeriod:
                    return new SetRegistratorPeriodBuilderForm(units, priority);
                case RemoteCommandType.DisableRegistrator:
                    return new DisableRegistratorBuilderForm(units, priority);
                case RemoteCommandType.SyncTime:
                    return new SyncTimeBuilderForm(units, priority);
                case RemoteCommandType.UpdateFirmware:
                    return new UpdateFirmwareBuilderForm(units[0], priority);
                case RemoteCommandType.DownloadConfiguration:
                    return new DownloadConfigurationBuilderForm(units, priority);
                case RemoteCommandType.UpdateConfiguration:
                    return new UpdateConfigurationBuilderForm(units[0], priority);
                case RemoteCommandType.LockInputs:
                    return new LockInputsBuilderForm(units[0], priority);
                case RemoteCommandType.RequestInputsState:
                    return new RequestInputsStateBuilderForm(units[0], priority);
                case RemoteCommandType.RequestConfiguratorAccess:
                    return new RequestConfiguratorAccessBuilderForm(units[0], priority);

                #endregion

                // Any command type without a case here is treated as an internal error and not as
                // user input.
                default: throw new InternalException();
            }
        }

        #endregion
    }
}
