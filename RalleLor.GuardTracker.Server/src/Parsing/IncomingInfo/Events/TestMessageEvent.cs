/*
 * Event with no data whose type is EventType.TestMessage. Visit double-dispatches to the visitor's
 * TestMessageEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class TestMessageEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.TestMessage; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
