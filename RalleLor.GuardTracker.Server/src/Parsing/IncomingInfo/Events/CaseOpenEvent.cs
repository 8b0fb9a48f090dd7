/*
 * Event with no data whose type is EventType.CaseOpen. Visit double-dispatches to the visitor's
 * CaseOpenEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class CaseOpenEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.CaseOpen; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
