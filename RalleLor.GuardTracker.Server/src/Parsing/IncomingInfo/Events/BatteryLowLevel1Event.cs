/*
 * Event with no data whose type is EventType.BatteryLowLevel1. Visit double-dispatches to the
 * visitor's BatteryLowLevel1Event overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class BatteryLowLevel1Event : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.BatteryLowLevel1; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
