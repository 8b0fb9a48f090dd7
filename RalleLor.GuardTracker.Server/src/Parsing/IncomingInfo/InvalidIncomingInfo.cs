using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    /// <summary>
    /// Result that is always invalid and holds only transport and raw data. It differs from
    /// ErrorIncomingInfo only by type, so visitors can handle the two cases separately.
    /// </summary>
    class InvalidIncomingInfo : IncomingInfoBase
    {
        public InvalidIncomingInfo(Transport transport, string rawData)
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
