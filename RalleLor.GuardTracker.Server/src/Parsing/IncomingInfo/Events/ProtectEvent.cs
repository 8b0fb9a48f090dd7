namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    /// <summary>
    /// Protect ("non-departmental" arming) event. The details of the arming come from ArmModeEvent.
    /// </summary>
    internal class ProtectEvent : ArmModeEvent
    {
        public override EventType EventType
        {
            get { return EventType.Protect; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
