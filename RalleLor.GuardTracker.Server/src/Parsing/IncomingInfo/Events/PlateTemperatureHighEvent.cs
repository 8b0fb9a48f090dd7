/*
 * Event with no data whose type is EventType.PlateTemperatureHigh. Visit double-dispatches to the
 * visitor's PlateTemperatureHighEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class PlateTemperatureHighEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.PlateTemperatureHigh; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
