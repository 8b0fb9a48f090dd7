/*
 * Parse result for packets received over TCP, fixed to Transport.Tcp with the caller's encrypted
 * flag and dispatched to its own visitor overload.
 */
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    internal class TcpIncomingInfo : RealIncomingInfo
    {
        public TcpIncomingInfo(string rawData, bool encrypted)
            : base(Transport.Tcp, rawData, encrypted)
        {
        }

        public override void Visit(IIncomingInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
