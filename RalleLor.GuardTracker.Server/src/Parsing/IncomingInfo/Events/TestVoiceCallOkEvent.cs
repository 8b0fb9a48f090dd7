/*
 * Event with no data whose type is EventType.TestVoiceCallOk. Visit double-dispatches to the
 * visitor's TestVoiceCallOkEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class TestVoiceCallOkEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.TestVoiceCallOk; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
