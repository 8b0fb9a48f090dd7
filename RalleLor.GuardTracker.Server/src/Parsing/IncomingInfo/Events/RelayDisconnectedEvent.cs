/*
 * Event with no data whose type is EventType.RelayDisconnected. Visit double-dispatches to the
 * visitor's RelayDisconnectedEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class RelayDisconnectedEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.RelayDisconnected; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
