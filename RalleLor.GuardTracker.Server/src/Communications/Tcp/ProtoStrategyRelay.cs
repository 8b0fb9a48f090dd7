/*
 * Implements the relay link: outgoing payloads are framed and, when EncryptOutgoingData is on,
 * first encrypted and authenticated, while incoming packets are verified and decrypted once keys
 * exist. InitCryptoKeys must run before any encrypted traffic, since it creates both the challenge
 * and the session key.
 */
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Server.Communications.Tcp;

internal class ProtoStrategyRelay : ProtoStrategyBase
{
    private byte[] challenge;
    private byte[] cryptoKey;

    public ProtoStrategyRelay(ProtocolVersion protocolVersion) : base(protocolVersion)
    {
        // Outgoing data stays plain until a caller turns encryption on.
        EncryptOutgoingData = false;
    }

    public override bool IsBidirectional
    {
        get { return true; }
    }

    public override byte[] Challenge
    {
        get { return challenge; }
    }

    public override bool EncryptOutgoingData { get; set; }

    public override bool IsRelayProto
    {
        get { return true; }
    }

    public override void InitCryptoKeys(byte[] licenseKey)
    {
        if (licenseKey == null || challenge != null || cryptoKey != null)
            throw new InternalException();
        // The challenge is stored first because the key derivation reads it through the Challenge
        // property.
        challenge = RelayProtoCryptoHelper.GetChallenge();
        cryptoKey = RelayProtoCryptoHelper.CalcCryptoKey(licenseKey, Challenge);
    }

    public override bool PackData(byte[] data, byte taskDialogId, out byte[] packet)
    {
        packet = null;

        byte[] dataInPacket;
        if (EncryptOutgoingData)
        {
            // A fresh IV per packet; the ciphertext is then wrapped together with that IV by
            // AuthData.
            var iv = RelayProtoCryptoHelper.GetIV();
            var tempPacket = RelayProtoCryptoHelper.EncryptData(cryptoKey, iv, data);
            dataInPacket = RelayProtoCryptoHelper.AuthData(iv, tempPacket);
        }
        else
            dataInPacket = data;

        var finalPacket = RelayProtoHelper.PackFrame(dataInPacket);
        if (finalPacket == null)
            return false;
        packet = finalPacket;
        return true;
    }

    public override bool UnpackData(byte[] packet, out byte? packetDialogId, out byte[] data)
    {
        packetDialogId = null;
        data = null;

        byte[] tempData;
        // Decryption depends only on whether a key was set, not on EncryptOutgoingData.
        if (cryptoKey != null)
        {
            if (!RelayProtoCryptoHelper.DeauthData(packet, out var iv, out tempData))
                return false;
            tempData = RelayProtoCryptoHelper.DecryptData(cryptoKey, iv, tempData);
        }
        else
            tempData = (byte[])packet.Clone();

        if (!RelayProtoHelper.IsMessageValid(tempData))
        {
            logger.Warn(ByteArrayFormatter.Instance, "Invalid message received, data = {0}", tempData);
            return false;
        }

        var reqId = RelayProtoHelper.GetReqId(tempData);
        if (reqId != null && reqId != 0)
        {
             logger.Warn("Invalid req id received, reqId = {0}", reqId.Value);
             return false;
        }

        // A missing request id is treated as incoming traffic (128); an id of 0 stays 0, and any
        // other id was rejected above.
        packetDialogId = reqId ?? 128;
        data = tempData;
        return true;
    }

    public override bool HasDeviceErrors(byte[] data, out byte? rc)
    {
        rc = null;
        return false;
    }
}
