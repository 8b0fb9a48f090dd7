namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    /// <summary>
    /// Event for the battery reaching the second low level.
    /// </summary>
    internal class BatteryLowLevel2Event : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.BatteryLowLevel2; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
