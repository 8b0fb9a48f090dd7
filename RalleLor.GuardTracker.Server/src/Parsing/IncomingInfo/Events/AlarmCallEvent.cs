/*
 * Event with no data whose type is EventType.UnitAlarm. Visit double-dispatches so the visitor's
 * AlarmCallEvent overload handles it.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class AlarmCallEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.UnitAlarm; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
