/*
 * Parse result for Modbus packets, which GTProtoParseHelper fills for ModbusInfoParser. It is
 * fixed to Transport.Modbus with the caller's encrypted flag.
 */
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    internal class ModbusIncomingInfo : RealIncomingInfo
    {
        public ModbusIncomingInfo(string rawData, bool encrypted)
            : base(Transport.Modbus, rawData, encrypted)
        {
        }

        public override void Visit(IIncomingInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
