/*
 * Event with no data whose type is EventType.BatteryLow. Visit double-dispatches to the visitor's
 * BatteryLowEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class BatteryLowEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.BatteryLow; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
