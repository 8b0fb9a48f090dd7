/*
 * Parse result that the SMS parsers' ParseInternal returns, fixed to Transport.Sms with the
 * caller's encrypted flag.
 */
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    internal class SmsIncomingInfo : RealIncomingInfo
    {
        public SmsIncomingInfo(string rawData, bool encrypted)
            : base(Transport.Sms, rawData, encrypted)
        {
        }

        public override void Visit(IIncomingInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
