/*
 * Event with no data whose type is EventType.BalansLow. Visit double-dispatches to the visitor's
 * BalansLowEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class BalansLowEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.BalansLow; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
