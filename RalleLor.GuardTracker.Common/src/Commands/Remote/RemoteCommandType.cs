/*
 * Kinds of remote command, numbered from ArmUnit = 0 through RequestConfiguratorAccess = 21, then
 * alias names that add no new values.
 */
namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    /// <summary>
    /// The member order fixes the numeric values, so new members should go at the end.
    /// </summary>
    public enum RemoteCommandType
    {
        ArmUnit,
        DisarmUnit,
        ArmDisarmPartitions,
        RequestState,
        RequestLocation,
        RequestTrack,
        ControlOutputs,
        RadioSilence,
        TestVoiceCall,
        EnableAutotracking,
        DisableAutotracking,
        SetAutotrackingPeriod,
        SetRegistratorPeriod,
        DisableRegistrator,
        SyncTime,
        UpdateFirmware,
        DownloadConfiguration,
        UpdateConfiguration,
        LockInputs,
        RequestInputsState,
        SendNotificationSms,
        RequestConfiguratorAccess,
        /// <summary>
        /// Several names can share a value: Arm equals ArmUnit (0), and State and
        /// RequestDeviceState both equal RequestState (3), so ToString on such a value may return
        /// any of its names.
        /// </summary>
        Arm = ArmUnit,
        ArmDisarm = ArmDisarmPartitions,
        Disarm = DisarmUnit,
        Location = RequestLocation,
        RequestDeviceState = RequestState,
        State = RequestState,
        Track = RequestTrack,
    }
}
