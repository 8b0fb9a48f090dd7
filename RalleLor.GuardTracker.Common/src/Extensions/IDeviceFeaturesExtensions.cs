/*
 * Decides whether a device can accept a remote command, in three layers: the device's transport
 * flags, its per-command feature flags, and the device-independent transport table in
 * RemoteCommandTypeExtensions. The two-argument checks stand alone, while the three-argument
 * overload chains all three in order and adds a protocol check for partition commands over CSD.
 * Enum values that no case handles raise InternalException rather than returning false.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IDeviceFeaturesExtensions
    {
        /// <summary>
        /// Поддерживается ли указанный способ отправки команды.
        /// </summary>
        public static bool IsRemoteCommandDeliveryTransportSupported(this DeviceFeatures features, Transport transport)
        {
            // Each transport maps to one feature flag; VoiceCall is gated by the TestVoiceCall
            // flag, as no separate voice flag is read.
            switch (transport)
            {
                case Transport.SMS:
                    return features.SMS;
                case Transport.CSD:
                    return features.CSD;
                case Transport.TCP:
                    return features.TCP;
                case Transport.VoiceCall:
                    return features.TestVoiceCall;
                case Transport.Modbus:
                    return features.Modbus;
                default:
                    throw new InternalException();
            }
        }

        /// <summary>
        /// Поддерживается ли указанная удаленная команда.
        /// </summary>
        public static bool IsRemoteCommandSupported(this DeviceFeatures features, RemoteCommandType commandType)
        {
            // RequestState, ControlOutputs and SendNotificationSms have no gating flag and always
            // return true here; transport limits still apply in the combined check.
            switch (commandType)
            {
                // Базовые команды управления.
                case RemoteCommandType.ArmUnit:
                    // Whole-unit arming and partition arming exclude each other: a device with
                    // Partitions = true gets false for ArmUnit and DisarmUnit but true for
                    // ArmDisarmPartitions, and the reverse when Partitions is false.
                    return !features.Partitions;
                case RemoteCommandType.DisarmUnit:
                    return !features.Partitions;
                case RemoteCommandType.ArmDisarmPartitions:
                    return features.Partitions;
                case RemoteCommandType.RequestState:
                    return true;
                case RemoteCommandType.RequestLocation:
                    return features.GeoReceiver;
                case RemoteCommandType.RequestTrack:
                    // Needs both flags, so a device with GeoReceiver but CSD = false cannot take a
                    // track request even over TCP, although the transport table allows TCP.
                    return features.GeoReceiver && features.CSD;
                case RemoteCommandType.RadioSilence:
                    return features.RadioSilence;
                case RemoteCommandType.ControlOutputs:
                    return true;

                // Команды управления автотрекингом.
                case RemoteCommandType.EnableAutotracking:
                    return features.Autotracking;
                case RemoteCommandType.DisableAutotracking:
                    return features.Autotracking;
                case RemoteCommandType.SetAutotrackingPeriod:
                    return features.Autotracking;

                // Команды управления регистратором.
                case RemoteCommandType.SetRegistratorPeriod:
                    return features.Registrator;
                case RemoteCommandType.DisableRegistrator:
                    return features.Registrator;

                // Прочие команды.
                case RemoteCommandType.TestVoiceCall:
                    return features.TestVoiceCall;
                case RemoteCommandType.UpdateFirmware:
                    return features.UpdateFirmware;
                case RemoteCommandType.SyncTime:
                    return features.SyncTime;
                // Download shares the UpdateConfiguration flag, so both configuration commands are
                // enabled or disabled together.
                case RemoteCommandType.DownloadConfiguration:
                    return features.UpdateConfiguration;
                case RemoteCommandType.UpdateConfiguration:
                    return features.UpdateConfiguration;
                case RemoteCommandType.LockInputs:
                    return features.LockInputs;
                case RemoteCommandType.RequestInputsState:
                    return features.RequestInputsState;
                case RemoteCommandType.SendNotificationSms:
                    return true;

                case RemoteCommandType.RequestConfiguratorAccess:
                    return features.RelayConn;

                default:
                    // A command type with no case here makes this check throw, and the combined
                    // overload throws too whenever the transport check passes first.
                    throw new InternalException();
            }
        }

        /// <summary>
        /// Поддерживается ли указанная удаленная команда и способ отправки.
        /// </summary>
        public static bool IsRemoteCommandSupported(this DeviceFeatures features, RemoteCommandType commandType, Transport transport)
        {
            // Поддерживается ли способ отправки.
            if (!features.IsRemoteCommandDeliveryTransportSupported(transport))
                return false;

            // Поддерживается ли команда.
            if (!features.IsRemoteCommandSupported(commandType))
                return false;

            // Поддерживается ли команда для данного способа отправки.
            if (!commandType.IsDeliveryTransportSupported(transport))
                return false;

            // Reaching here means all three checks passed. Because the transport check runs first,
            // an unhandled command sent over an unsupported transport yields false instead of
            // throwing. Partition arming over CSD also needs the CsdBinary protocol family.
            if (commandType == RemoteCommandType.ArmDisarmPartitions && transport == Transport.CSD)
            {
                return features.IsProtocolSupported(ProtocolFamily.CsdBinary);
            }

            // Example: ArmDisarmPartitions over SMS, on a device with Partitions and SMS set,
            // passes all checks and returns true here.
            return true;
        }
    }
}
