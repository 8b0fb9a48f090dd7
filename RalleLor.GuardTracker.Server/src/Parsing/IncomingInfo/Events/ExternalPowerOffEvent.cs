namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    /// <summary>
    /// Event for the external power going off.
    /// </summary>
    internal class ExternalPowerOffEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.ExternalPowerOff; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
