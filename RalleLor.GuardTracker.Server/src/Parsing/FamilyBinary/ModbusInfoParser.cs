/*
 * Turns a Modbus packet string into a ModbusIncomingInfo. The string is turned back into bytes
 * with code page 866, and GTProtoParseHelper then fills the result object in place from those
 * bytes and the unit.
 */
using System.Text;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    internal class ModbusInfoParser : Parser
    {
        public static readonly Encoding DataEncoding = Encoding.GetEncoding(866);

        public override ProtocolFamily ProtocolFamily
        {
            get { return ProtocolFamily.Modbus; }
        }

        public override Transport Transport
        {
            get { return Transport.Modbus; }
        }

        public override IncomingInfoBase Parse(string data, IParserParameters parserParameters)
        {
            // Encrypted.Value throws InvalidOperationException when the caller left Encrypted
            // null, so Modbus callers must set it.
            ModbusIncomingInfo res = new ModbusIncomingInfo(data, parserParameters.Encrypted.Value);
            var bytes = DataEncoding.GetBytes(data);
            GTProtoParseHelper.Parse(res, bytes, parserParameters.Unit);

            return res;
        }
    }
}
