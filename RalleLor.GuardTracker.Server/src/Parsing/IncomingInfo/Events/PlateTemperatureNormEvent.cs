/*
 * Event with no data whose type is EventType.PlateTemperatureNorm. Visit double-dispatches to the
 * visitor's PlateTemperatureNormEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class PlateTemperatureNormEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.PlateTemperatureNorm; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
