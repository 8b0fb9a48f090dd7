namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    /// <summary>
    /// Event for an info message from the unit.
    /// </summary>
    internal class InfoMessageEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.InfoMessage; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
