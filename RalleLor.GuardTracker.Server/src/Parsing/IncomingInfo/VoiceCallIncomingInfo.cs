/*
 * Result for a voice call, built without packet data: Transport is VoiceCall, RawData is
 * string.Empty and Encrypted is false.
 */
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    internal class VoiceCallIncomingInfo : RealIncomingInfo
    {
        public VoiceCallIncomingInfo()
            : base(Transport.VoiceCall, string.Empty, false)
        {
        }

        public override void Visit(IIncomingInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
