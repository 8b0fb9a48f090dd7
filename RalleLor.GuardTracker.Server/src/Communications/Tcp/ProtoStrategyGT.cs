/*
 * Frames and unframes GT device packets through TcpRawPacketHelper, keeping one session state per
 * traffic direction. Each pack or unpack picks a state by dialog id, lets the helper update it and
 * stores it back, so successive calls on one instance carry the session forward. The key given
 * once to InitCryptoKeys is passed to every helper call.
 */
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Server.Communications.Tcp;

internal class ProtoStrategyGT : ProtoStrategyBase
{
    /// <summary>
    /// Both start as fresh sessions for the version's packet format; when dialog ids are
    /// unsupported only sessionStateOut is used.
    /// </summary>
    private SessionState sessionStateOut;
    private SessionState sessionStateIn;
    private byte[] cryptoKey;

    public ProtoStrategyGT(ProtocolVersion protocolVersion) : base(protocolVersion)
    {
        var packetVersion = TcpRawPacketHelper.GetPacketVersion(ProtocolVersion);
        sessionStateOut = TcpRawPacketHelper.CreateSession(packetVersion);
        sessionStateIn = TcpRawPacketHelper.CreateSession(packetVersion);
    }
    
    public override bool IsBidirectional
    {
        get
        {
            var packetVersion = TcpRawPacketHelper.GetPacketVersion(ProtocolVersion);
            return TcpRawPacketHelper.IsDialogIdSupported(packetVersion);
        }
    }

    /// <summary>
    /// The GT protocol has no challenge or outgoing-encryption switch, so touching these properties
    /// is a usage error.
    /// </summary>
    public override byte[] Challenge
    {
        get { throw new InternalException(); }
    }

    public override bool EncryptOutgoingData
    {
        get { throw new InternalException(); }
        set { throw new InternalException(); }
    }

    public override bool IsRelayProto
    {
        get { return false; }
    }

    public override void InitCryptoKeys(byte[] licenseKey)
    {
        // Keys may be set only once and never to null; a second call throws.
        if (licenseKey == null || cryptoKey != null)
            throw new InternalException();
        cryptoKey = licenseKey;
    }

    public override bool PackData(byte[] data, byte taskDialogId, out byte[] packet)
    {
        var sessionState = GetSessionState(taskDialogId);
        try
        {
            var packetVersion = TcpRawPacketHelper.GetPacketVersion(ProtocolVersion);
            // A helper result of zero or below counts as failure here, while unpacking fails only
            // below zero.
            if (TcpRawPacketHelper.PackData(packetVersion, data, cryptoKey, taskDialogId, ref sessionState, out packet) <= 0)
                return false;
            return true;
        }
        finally
        {
            // Runs even when packing fails or throws, so the updated session state is never lost.
            SetSessionState(sessionState, taskDialogId);
        }
    }

    public override bool UnpackData(byte[] packet, out byte? packetDialogId, out byte[] data)
    {
        packetDialogId = null;
        data = null;
        if (ProtocolVersion == ProtocolVersion.GT_3)
        {
            // On GT_3 the dialog id comes from the packet, and any id other than 0 or 128 is
            // rejected before a session is touched.
            packetDialogId = (byte)RawPacket3.GetDialogId(packet);
            if (packetDialogId != 128 && packetDialogId != 0)
            {
                 logger.Warn("Invalid dialog id received, dialogId = {0}", packetDialogId.Value);
                 return false;
            }
        }
        var sessionState = GetSessionState(packetDialogId);
        try
        {
            if (TcpRawPacketHelper.UnpackData(packet, cryptoKey, ref sessionState, out data) < 0)
                return false;
            return true;
        }
        finally
        {
            SetSessionState(sessionState, packetDialogId);
        }
    }

    public override bool HasDeviceErrors(byte[] data, out byte? rc)
    {
        rc = null;
        if (!MessageHelper.IsReturnCode(data))
            return false;
        rc = MessageHelper.GetReturnCode(data);
        // Return code 6 is not counted as a device error; every other return code is.
        if (rc == 6)
            return false;
        return true;
    }

    /// <summary>
    /// With dialog ids, 0 maps to sessionStateOut and 128 to sessionStateIn, while null or any
    /// other id throws; without them every id, null included, maps to sessionStateOut.
    /// </summary>
    private SessionState GetSessionState(byte? dialogId)
    {
        if (!IsBidirectional)
            return sessionStateOut;
        if (dialogId == 0)
            return sessionStateOut;
        if (dialogId == 128)
            return sessionStateIn;
        throw new InternalException();
    }

    private void SetSessionState(SessionState sessionState, byte? dialogId)
    {
        if (!IsBidirectional)
            sessionStateOut = sessionState;
        else if (dialogId == 0)
            sessionStateOut = sessionState;
        else if (dialogId == 128)
            sessionStateIn = sessionState;
        else
            throw new InternalException();
    }
}
