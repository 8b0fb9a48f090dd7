/*
 * Result that is always invalid and holds only the transport and raw data. Visitors receive it
 * through an overload separate from InvalidIncomingInfo.
 */
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    class ErrorIncomingInfo : IncomingInfoBase
    {
        public ErrorIncomingInfo(Transport transport, string rawData)
            : base(transport, rawData)
        {
        }

        public override bool IsValid
        {
            get { return false; }
        }

        public override void Visit(IIncomingInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
