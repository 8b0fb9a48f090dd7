/*
 * Holds the fixed table of which delivery transports each remote command type may use, regardless
 * of device. The table reads no device features. IDeviceFeaturesExtensions combines it with a
 * device's transport and command flags to reach the final answer. A command type with no case
 * throws InternalException instead of defaulting to false.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class RemoteCommandTypeExtensions
    {
        /// <summary>
        /// Поддерживается ли способ отправки команды.
        /// </summary>
        public static bool IsDeliveryTransportSupported(this RemoteCommandType commandType, Transport transport)
        {
            // Each case returns true only for the transports it lists; any other Transport value
            // yields false.
            switch (commandType)
            {
                case RemoteCommandType.ArmUnit:
                    // Arming and disarming the whole unit, like RequestState and ControlOutputs,
                    // accept all four data transports: SMS, CSD, TCP and Modbus.
                    return (transport == Transport.SMS) || (transport == Transport.CSD) || (transport == Transport.TCP) || (transport == Transport.Modbus);

                case RemoteCommandType.DisarmUnit:
                    return (transport == Transport.SMS) || (transport == Transport.CSD) || (transport == Transport.TCP) || (transport == Transport.Modbus);

                case RemoteCommandType.ArmDisarmPartitions:
                    // Unlike whole-unit arming, partition arming leaves out Modbus, so
                    // ArmDisarmPartitions over Modbus is false here.
                    return (transport == Transport.CSD) || (transport == Transport.SMS) || (transport == Transport.TCP);

                case RemoteCommandType.RequestState:
                    return (transport == Transport.SMS) || (transport == Transport.CSD) || (transport == Transport.TCP) || (transport == Transport.Modbus);

                case RemoteCommandType.RequestLocation:
                    return (transport == Transport.SMS) || (transport == Transport.CSD) || (transport == Transport.TCP);

                case RemoteCommandType.RequestTrack:
                    // Track requests are limited to CSD and TCP; SMS is excluded, unlike
                    // RequestLocation.
                    return (transport == Transport.CSD) || (transport == Transport.TCP);

                case RemoteCommandType.ControlOutputs:
                    return (transport == Transport.SMS) || (transport == Transport.CSD) || (transport == Transport.TCP) || (transport == Transport.Modbus);

                case RemoteCommandType.RadioSilence:
                    return (transport == Transport.SMS) || (transport == Transport.CSD);

                case RemoteCommandType.TestVoiceCall:
                    // VoiceCall is accepted only by this command, and this command accepts no data
                    // transport.
                    return transport == Transport.VoiceCall;

                case RemoteCommandType.EnableAutotracking:
                    return (transport == Transport.SMS) || (transport == Transport.CSD);

                case RemoteCommandType.DisableAutotracking:
                    return (transport == Transport.SMS) || (transport == Transport.CSD);

                case RemoteCommandType.SetAutotrackingPeriod:
                    return (transport == Transport.SMS) || (transport == Transport.CSD);

                case RemoteCommandType.SetRegistratorPeriod:
                    return (transport == Transport.SMS) || (transport == Transport.CSD);

                case RemoteCommandType.DisableRegistrator:
                    return (transport == Transport.SMS) || (transport == Transport.CSD);

                case RemoteCommandType.SyncTime:
                    // SyncTime is the only command limited to CSD alone.
                    return (transport == Transport.CSD);

                case RemoteCommandType.UpdateFirmware:
                    // Firmware update and both configuration commands accept only TCP or Modbus.
                    return (transport == Transport.TCP) || (transport == Transport.Modbus);

                case RemoteCommandType.DownloadConfiguration:
                    return (transport == Transport.TCP) || (transport == Transport.Modbus);

                case RemoteCommandType.UpdateConfiguration:
                    return (transport == Transport.TCP) || (transport == Transport.Modbus);

                case RemoteCommandType.LockInputs:
                    // LockInputs, RequestInputsState and SendNotificationSms accept SMS alone.
                    return (transport == Transport.SMS);

                case RemoteCommandType.RequestInputsState:
                    return (transport == Transport.SMS);

                case RemoteCommandType.SendNotificationSms:
                    return (transport == Transport.SMS);

                case RemoteCommandType.RequestConfiguratorAccess:
                    // Configurator access is the only command limited to TCP alone.
                    return (transport == Transport.TCP);

                default:
                    throw new InternalException();
            }
        }
    }
}
