/*
 * Holds the identity and capability flags of one connected unit: its ObjectId, IMEI, version code,
 * two relay flags and an optional location flag. All values are set once in the constructor and
 * only read afterwards through properties. IsRemoteCommandSupported uses RelayProto to pick
 * between a short and a long list of allowed command types. NLogPushIMEI passes the IMEI to
 * NLogHelper so it becomes a logging property.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
    internal class ChannelId
    {
        readonly ObjectId unitId;
        readonly string imei;
        readonly int gtVersionCode;
        readonly bool relayConnSupport;
        readonly bool relayProto;
        /// <summary>
        /// Nullable flag: in the relay branch of IsRemoteCommandSupported a null value counts the
        /// same as false.
        /// </summary>
        readonly bool? hasLocation;

        public ChannelId(ObjectId unitId, string imei, int gtVersionCode, bool relayConnSupport, bool relayProto, bool? hasLocation)
        {
            this.unitId = unitId;
            this.imei = imei;
            this.gtVersionCode = gtVersionCode;
            this.relayConnSupport = relayConnSupport;
            this.relayProto = relayProto;
            this.hasLocation = hasLocation;
        }

        public ObjectId UnitId => unitId;

        public string Imei => imei;

        public int GTVersionCode => gtVersionCode;

        public bool RelayConnSupport => relayConnSupport;

        public bool RelayProto => relayProto;

        public bool? HasLocation => hasLocation;

        /// <summary>
        /// Delegates entirely to NLogHelper with the stored Imei, so a null or empty IMEI is passed
        /// through unchanged.
        /// </summary>
        public void NLogPushIMEI()
        {
            NLogHelper.PushPropertyIMEI(Imei);
        }

        /// <summary>
        /// The answer depends only on RelayProto, HasLocation and the command type; GTVersionCode
        /// and RelayConnSupport are not consulted here.
        /// </summary>
        public bool IsRemoteCommandSupported(RemoteCommandType commandType)
        {

            // Relay-protocol devices never accept firmware or configuration commands, because
            // those fall to the default branch.
            if (RelayProto)
            {
                switch (commandType)
                {
                    case RemoteCommandType.ArmUnit: /* Intentional fallthrough */
                    case RemoteCommandType.DisarmUnit: /* Intentional fallthrough */
                    case RemoteCommandType.ArmDisarmPartitions: /* Intentional fallthrough */
                    case RemoteCommandType.RequestState: /* Intentional fallthrough */
                    case RemoteCommandType.RequestTrack: /* Intentional fallthrough */
                    case RemoteCommandType.ControlOutputs: /* Intentional fallthrough */
                    case RemoteCommandType.RequestConfiguratorAccess: /* Intentional fallthrough */
                        return true;
                    case RemoteCommandType.RequestLocation:
                        // GetValueOrDefault maps null to false, so HasLocation null or false
                        // refuses RequestLocation and only true allows it.
                        return HasLocation.GetValueOrDefault();
                    default:
                        return false;
                }
            }
            else
            {
                // Without the relay protocol, location requests are allowed whatever HasLocation
                // holds.
                switch (commandType)
                {
                    case RemoteCommandType.ArmUnit:
                    case RemoteCommandType.DisarmUnit:
                    case RemoteCommandType.ArmDisarmPartitions:
                    case RemoteCommandType.RequestState:
                    case RemoteCommandType.RequestLocation:
                    case RemoteCommandType.RequestTrack:
                    case RemoteCommandType.ControlOutputs:
                    case RemoteCommandType.RequestConfiguratorAccess:
                    case RemoteCommandType.UpdateFirmware:
                    case RemoteCommandType.DownloadConfiguration:
                    case RemoteCommandType.UpdateConfiguration:
                        return true;
                    // Any RemoteCommandType value not listed above is refused, in this branch as
                    // in the relay one.
                    default:
                        return false;
                }
            }
        }
    }
}
