/*
 * Chooses and defines the framing and crypto strategy for a TCP device link. GetInstance maps a
 * protocol version to a concrete strategy, and the base keeps that version for the subclasses. A
 * caller sets keys once through InitCryptoKeys, then frames outgoing bytes with PackData and turns
 * incoming packets into payloads with UnpackData, using HasDeviceErrors to check a decoded reply
 * for error codes.
 */
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Tcp;

internal abstract class ProtoStrategyBase
{
    protected static readonly Logger logger = LogManager.GetCurrentClassLogger();

    public abstract bool IsBidirectional { get; }
    public abstract byte[] Challenge { get; }
    public abstract bool EncryptOutgoingData { get; set; }
    public abstract bool IsRelayProto { get; }

    public abstract void InitCryptoKeys(byte[] licenseKey);
    public abstract bool PackData(byte[] data, byte taskDialogId, out byte[] packet);
    public abstract bool UnpackData(byte[] packet, out byte? packetDialogId, out byte[] data);
    public abstract bool HasDeviceErrors(byte[] data, out byte? rc);

    public static ProtoStrategyBase GetInstance(ProtocolVersion protocolVersion)
    {
        switch (protocolVersion)
        {
            case ProtocolVersion.GT_2:
            case ProtocolVersion.GT_3:
                return new ProtoStrategyGT(protocolVersion);

            case ProtocolVersion.Relay:
                return new ProtoStrategyRelay(protocolVersion);

            // Any other version fails here instead of yielding null.
            default:
                throw new InternalException();
        }
    }

    public ProtoStrategyBase(ProtocolVersion protocolVersion)
    {
        ProtocolVersion = protocolVersion;
    }

    public ProtocolVersion ProtocolVersion { get; private set; }
}
