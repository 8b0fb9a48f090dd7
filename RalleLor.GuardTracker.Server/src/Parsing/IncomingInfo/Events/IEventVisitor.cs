/*
 * Visitor over event classes, with one Visit overload per concrete event type, giving 25
 * overloads, as many as EventType has members. Adding an event class means adding an overload here
 * and implementing it in every visitor. Without the overload, the new event class cannot be
 * dispatched.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    // Посетитель событий.
    internal interface IEventVisitor
    {
        /// <summary>
        /// The class name here does not follow the EventType member UnitAlarm, unlike the other
        /// overloads.
        /// </summary>
        void Visit(AlarmCallEvent evnt);
        void Visit(InputActiveEvent evnt);
        void Visit(InputPassiveEvent evnt);
        void Visit(ExternalPowerOffEvent evnt);
        void Visit(ExternalPowerOnEvent evnt);
        void Visit(BatteryLowEvent evnt);
        void Visit(BatteryLowLevel1Event evnt);
        void Visit(BatteryLowLevel2Event evnt);
        void Visit(CaseOpenEvent evnt);
        void Visit(TestMessageEvent evnt);
        void Visit(InfoMessageEvent evnt);
        void Visit(PlateTemperatureLowEvent evnt);
        void Visit(PlateTemperatureHighEvent evnt);
        void Visit(PlateTemperatureNormEvent evnt);
        void Visit(BalansLowEvent evnt);
        void Visit(ProfileActiveEvent evnt);
        void Visit(ArmEvent evnt);
        void Visit(DisarmEvent evnt);
        void Visit(ProtectEvent evnt);
        void Visit(TestVoiceCallFailEvent evnt);
        void Visit(TestVoiceCallOkEvent evnt);
        void Visit(RelayConnectedEvent evnt);
        void Visit(RelayDisconnectedEvent evnt);
        void Visit(ConfiguratorAccessExpiredEvent evnt);
        void Visit(FirmwareUpdatedEvent evnt);
    }
}
