/*
 * Event with no data whose type is EventType.RelayConnected. Visit double-dispatches to the
 * visitor's RelayConnectedEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class RelayConnectedEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.RelayConnected; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
