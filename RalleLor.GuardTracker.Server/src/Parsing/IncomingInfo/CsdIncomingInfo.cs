/*
 * Parse result for packets received over CSD, fixed to Transport.Csd with the caller's encrypted
 * flag and dispatched to its own visitor overload.
 */
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    internal class CsdIncomingInfo : RealIncomingInfo
    {
        public CsdIncomingInfo(string rawData, bool encrypted)
            : base(Transport.Csd, rawData, encrypted)
        {
        }

        public override void Visit(IIncomingInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
