using System;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
    /// <summary>
    /// Flags can be combined, e.g. SmsBinary | TcpBinary = 18.
    /// </summary>
    [Flags]
    public enum ProtocolFamily
    {
        SmsLegacy = 1,
        SmsBinary = 2,
        CsdLegacy = 4,
        CsdBinary = 8,
        TcpBinary = 16,
        ModbusBinary = 32,
    }
}
