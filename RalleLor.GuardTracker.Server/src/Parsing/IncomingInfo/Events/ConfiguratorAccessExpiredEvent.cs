/*
 * Event with no data whose type is EventType.ConfiguratorAccessExpired. Visit double-dispatches to
 * the visitor's ConfiguratorAccessExpiredEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class ConfiguratorAccessExpiredEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.ConfiguratorAccessExpired; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
