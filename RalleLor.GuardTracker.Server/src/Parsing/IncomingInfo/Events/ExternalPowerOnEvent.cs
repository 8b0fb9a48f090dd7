/*
 * Event with no data whose type is EventType.ExternalPowerOn. Visit double-dispatches to the
 * visitor's ExternalPowerOnEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class ExternalPowerOnEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.ExternalPowerOn; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
