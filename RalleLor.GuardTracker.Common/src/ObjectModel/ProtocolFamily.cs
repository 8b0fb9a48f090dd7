/*
 * Marks protocol families as bit flags, one bit for each base member from 1 to 32, with combined
 * or renamed sets given as aliases.
 */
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
        /// <summary>
        /// Several aliases name the same set: Gsm, Mobile, Sms, Tq102 and TrueTrack all equal 3,
        /// and Binary is 10.
        /// </summary>
        Binary = SmsBinary | CsdBinary,
        CSD = CsdLegacy,
        FamilyBinary = TcpBinary,
        FamilyBinaryCsd = CsdBinary,
        Gsm = SmsLegacy | SmsBinary,
        Legacy = SmsLegacy | CsdLegacy,
        Mobile = SmsLegacy | SmsBinary,
        Modbus = ModbusBinary,
        Protocol1 = SmsLegacy,
        Sms = SmsLegacy | SmsBinary,
        Special = CsdLegacy,
        Tq102 = SmsLegacy | SmsBinary,
        TrueTrack = SmsLegacy | SmsBinary,
    }
}
