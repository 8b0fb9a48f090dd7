namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    /// <summary>
    /// Event for a failed test voice call.
    /// </summary>
    internal class TestVoiceCallFailEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.TestVoiceCallFail; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
