/*
 * Holds the outcome of one port read: a success flag and the bytes read. Failed results carry a
 * null Data, so check Success before reading Data.
 */
namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.DataRead;

internal class DataReadResult
{
    private readonly bool success;
    private readonly byte[] data;

    public static DataReadResult GetFailed()
    {
        return new DataReadResult(false, null!);
    }

    public static DataReadResult GetSuccess(byte[] data)
    {
        return new DataReadResult(true, data);
    }

    private DataReadResult(bool success, byte[] data)
    {
        this.success = success;
        this.data = data;
    }

    public bool Success => success;

    public byte[] Data => data;
}
