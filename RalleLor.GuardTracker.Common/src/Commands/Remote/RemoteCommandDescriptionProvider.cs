/*
 * Builds a localized, readable caption for a remote command by double dispatch. GetDescription
 * creates a fresh provider, the command's Visit calls back into the matching explicit interface
 * method, and that method stores its text in the description field, which GetDescription returns.
 * Several request captions switch to autopoll wording whenever the priority is not UserAction, and
 * track requests append their limit and location options. Autotracking captions depend on the
 * command's Transport and accept only SMS and CSD.
 */
using System.Text;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    public class RemoteCommandDescriptionProvider: IRemoteCommandVisitor
    {
        /// <summary>
        /// The constructor is private, so the only way in is GetDescription, and each provider
        /// serves a single visit.
        /// </summary>
        private RemoteCommandDescriptionProvider()
        {
        }

        /// <summary>
        /// A null command throws NullReferenceException at the Visit call. Every Visit method below
        /// either sets description or throws.
        /// </summary>
        public static string GetDescription(RemoteCommand command)
        {
            var provider = new RemoteCommandDescriptionProvider();
            command.Visit(provider);
            return provider.description;
        }

        /// <summary>
        /// Holds the result of the single visit and is written only by the Visit methods.
        /// </summary>
        private string description;

        /// <summary>
        /// Arm, like the other fixed captions below, uses no field of the command.
        /// </summary>
        void IRemoteCommandVisitor.Visit(ArmUnitCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_Arm);
        }

        void IRemoteCommandVisitor.Visit(DisarmUnitCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_Disarm);
        }

        void IRemoteCommandVisitor.Visit(ArmDisarmPartitionsCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_ArmDisarmPartitions);
        }

        /// <summary>
        /// Any priority other than UserAction counts as an automatic poll and gets the autopoll
        /// caption.
        /// </summary>
        void IRemoteCommandVisitor.Visit(RequestStateCommand command)
        {
            description = command.Priority == RemoteCommandPriority.UserAction
                ? GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RequestState)
                : GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollRequestState);
        }

        void IRemoteCommandVisitor.Visit(RequestLocationCommand command)
        {
            description = command.Priority == RemoteCommandPriority.UserAction
                ? GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RequestLocation)
                : GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollRequestLocation);
        }

        /// <summary>
        /// Starts from the same user-or-autopoll caption as the other request commands, then
        /// appends optional parameters after a colon.
        /// </summary>
        void IRemoteCommandVisitor.Visit(RequestTrackCommand command)
        {
            description = command.Priority == RemoteCommandPriority.UserAction
                ? GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RequestTrack)
                : GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollRequestTrack);

            // A positive TrackLimit becomes a phrase holding the number and a short points unit.
            // For example, 50 gives the localized "not more than last" text, a space, then 50
            // followed directly by the unit. A limit of zero or less adds nothing.
            string limit = command.TrackLimit > 0
                ? string.Format("{0} {1}{2}",
                    GTLocalizer.GetString(GTStringId.Caption_RemoteCommandRequestTrackDescription_NotMoreThanLast),
                    command.TrackLimit.ToString(),
                    GTLocalizer.GetString(GTStringId.Caption_Units_PointsShort))
                : string.Empty;

            string locationAfter = command.RequestLocation 
                ? GTLocalizer.GetString(GTStringId.Caption_RemoteCommandRequestTrackDescription_LocationAfter) 
                : string.Empty;

            string paramsDescription = StringUtils.ConcatStrings(", ", limit, locationAfter);

            // When the combined parameter text is empty, as with limit 0 and no location request,
            // the caption is left without a colon.
            if (!string.IsNullOrEmpty(paramsDescription))
                description = string.Format("{0}: {1}", description, paramsDescription);
        }

        void IRemoteCommandVisitor.Visit(Common.Commands.Remote.ControlOutputsCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_ControlOutputs);
        }

        void IRemoteCommandVisitor.Visit(RadioSilenceCommand command)
        {
            // Time is cast to int and printed with the minutes unit directly after it. For
            // example, 15 gives the radio silence caption, " - 15", then the unit.
            description = string.Format("{0} - {1}{2}",
                GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RadioSilence),
                ((int)command.Time).ToString(),
                GTLocalizer.GetString(GTStringId.Caption_Units_Minutes));
        }

        void IRemoteCommandVisitor.Visit(TestVoiceCallCommand command)
        {
            // Uses the same UserAction-versus-autopoll split as the request commands, and SyncTime
            // below does the same.
            description = command.Priority == RemoteCommandPriority.UserAction
                ? GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_TestVoiceCall)
                : GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollTestVoiceCall);
        }

        void IRemoteCommandVisitor.Visit(EnableAutotrackingCommand command)
        {
            // Only SMS and CSD have captions, and any other transport throws InternalException. A
            // new transport value therefore needs a case here before such a command can be
            // described.
            switch (command.Transport)
            {
                case Transport.SMS:
                    description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_EnableAutotrackingBySms);
                    break;
                case Transport.CSD:
                    description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_EnableAutotrackingByCsd);
                    break;
                default:
                    throw new InternalException();
            }
        }

        void IRemoteCommandVisitor.Visit(DisableAutotrackingCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_DisableAutotracking);
        }
        void IRemoteCommandVisitor.Visit(SetAutotrackingPeriodCommand command)
        {
            // Follows the same transport rule as enabling autotracking: any other transport throws
            // InternalException.
            switch (command.Transport)
            {
                case Transport.SMS:
                    description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_SetAutotrackingPeriodBySms);
                    break;
                case Transport.CSD:
                    description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_SetAutotrackingPeriodByCsd);
                    break;
                default:
                    throw new InternalException();
            }
        }

        void IRemoteCommandVisitor.Visit(SetRegistratorPeriodCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_SetRegistratorPeriod);
        }

        void IRemoteCommandVisitor.Visit(DisableRegistratorCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_DisableRegistrator);
        }

        void IRemoteCommandVisitor.Visit(SyncTimeCommand command)
        {
            description = command.Priority == RemoteCommandPriority.UserAction
                ? GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_SyncTime)
                : GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_AutopollSyncTime);
        }

        void IRemoteCommandVisitor.Visit(UpdateFirmwareCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_UpdateFirmware);
        }

        void IRemoteCommandVisitor.Visit(DownloadConfigurationCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_DownloadConfiguration);
        }

        void IRemoteCommandVisitor.Visit(UpdateConfigurationCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_UpdateConfiguration);
        }

        /// <summary>
        /// Only the command type is shown; the lists of inputs to lock or unlock are not part of
        /// the caption.
        /// </summary>
        void IRemoteCommandVisitor.Visit(LockInputsCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_LockInputs);
        }

        void IRemoteCommandVisitor.Visit(RequestInputsStateCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RequestInputsState);
        }

        /// <summary>
        /// The caption leaves out both the SMS text and the responsible id.
        /// </summary>
        void IRemoteCommandVisitor.Visit(SendNotificationSmsCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_SendNotificationSms);
        }

        void IRemoteCommandVisitor.Visit(RequestConfiguratorAccessCommand command)
        {
            description = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RequestConfiguratorAccess);
        }
    }
}
