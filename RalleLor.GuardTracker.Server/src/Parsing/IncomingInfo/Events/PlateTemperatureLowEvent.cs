/*
 * Event with no data whose type is EventType.PlateTemperatureLow. Visit double-dispatches to the
 * visitor's PlateTemperatureLowEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class PlateTemperatureLowEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.PlateTemperatureLow; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
