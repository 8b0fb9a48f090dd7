/*
 * Holds one read payload immutably together with flags for whether it arrived encrypted, whether
 * it came over the relay protocol and whether it should be logged. The factories copy these from a
 * ReadResult.
 */
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Tcp;

internal class TcpMessage
{
    public static TcpMessage GetFromReadResult(ReadResult readResult, bool relayProto)
    {
        return new TcpMessage(readResult.Data, readResult.Encrypted, relayProto);
    }

    public static TcpMessage GetFromReadResult(ReadResult readResult, bool relayProto, bool shouldLog)
    {
        return new TcpMessage(readResult.Data, readResult.Encrypted, relayProto, shouldLog);
    }

    /// <summary>
    /// Without an explicit choice, messages are logged.
    /// </summary>
    public TcpMessage(byte[] data, bool encrypted, bool relayProto) : this(data, encrypted, relayProto, true)
    {
    }

    /// <summary>
    /// The data array is kept by reference, not copied, so later changes to it show through Data.
    /// </summary>
    public TcpMessage(byte[] data, bool encrypted, bool relayProto, bool shouldLog)
    {
        this.data = data;
        this.encrypted = encrypted;
        this.relayProto = relayProto;
        this.shouldLog = shouldLog;
    }

    private readonly byte[] data;
    private readonly bool encrypted;
    private readonly bool relayProto;
    private readonly bool shouldLog;

    public byte[] Data
    {
        get { return data; }
    }

    public bool Encrypted
    {
        get { return encrypted; }
    }

    public bool RelayProto
    {
        get { return relayProto; }
    }

    public bool ShouldLog
    {
        get { return shouldLog; }
    }

    /// <summary>
    /// An empty payload counts as no data.
    /// </summary>
    public bool HasData
    {
        get { return data.Length > 0; }
    }
}
