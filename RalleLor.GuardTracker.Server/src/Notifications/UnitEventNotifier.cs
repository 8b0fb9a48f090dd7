/*
 * Turns a unit event into notification text, or into an empty string when the notification is not
 * set up for that kind of event. It is a visitor over the event types: the static entry point
 * creates a notifier bound to one notification, lets the event dispatch to the matching Visit
 * method, and reads back the text that method left in the result field. Each handled event first
 * checks its category flag on the notification (input alarms and alarm calls, power alarms, case
 * open, arm/disarm) and returns early when the flag is off. Texts come from TextHelper or
 * UnitEventLoggerHelper, and for the latter the unit comes from the notification.
 */
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

namespace RalleLor.GuardTracker.Server.Notifications
{
    internal class UnitEventNotifier : IEventVisitor
    {
        readonly INotification notification;

        /// <summary>
        /// Private, so instances are only created through GeNotifyText, one per event.
        /// </summary>
        UnitEventNotifier(INotification notification)
        {
            this.notification = notification;
        }

        /// <summary>
        /// Returns string.Empty when the event's Visit method is empty or its category flag is off;
        /// callers can treat an empty result as "no notification".
        /// </summary>
        public static string GeNotifyText(INotification notification, EventBase evnt)
        {
            var notifier = new UnitEventNotifier(notification);
            evnt.Visit(notifier);

            return notifier.result;
        }

        /// <summary>
        /// Starts empty and is written by at most one Visit call, since each notifier sees a single
        /// event.
        /// </summary>
        string result = string.Empty;

        void IEventVisitor.Visit(AlarmCallEvent evnt)
        {
            if (!notification.InputAlarmsAndAlarmCalls)
                return;
            
            result = TextHelper.GetAlarmCallEventText();
        }

        void IEventVisitor.Visit(InputActiveEvent evnt)
        {
            if (!notification.InputAlarmsAndAlarmCalls)
                return;
            
            // The matched input is returned through the out parameter but discarded; only the text
            // is kept.
            UnitEventLoggerHelper.GetInputActiveTxt(notification.Unit, evnt, out result, out IInput _);
        }

        /// <summary>
        /// Inputs going passive never produce text, so result stays empty.
        /// </summary>
        void IEventVisitor.Visit(InputPassiveEvent evnt)
        {
        }

        /// <summary>
        /// External power off, battery low and both battery levels all depend on the single
        /// PowerAlarms flag.
        /// </summary>
        void IEventVisitor.Visit(ExternalPowerOffEvent evnt)
        {
            if (!notification.PowerAlarms)
                return;
            
            result = TextHelper.GetExternalPowerOffEventText();
        }

        /// <summary>
        /// Power restored produces no text, unlike power off.
        /// </summary>
        void IEventVisitor.Visit(ExternalPowerOnEvent evnt)
        {
        }

        void IEventVisitor.Visit(BatteryLowEvent evnt)
        {
            if (!notification.PowerAlarms)
                return;
            
            result = TextHelper.GetBatteryLowEventText();
        }

        void IEventVisitor.Visit(BatteryLowLevel1Event evnt)
        {
            if (!notification.PowerAlarms)
                return;
            
            result = TextHelper.GetBatteryLowLevel1EventText();
        }

        void IEventVisitor.Visit(BatteryLowLevel2Event evnt)
        {
            if (!notification.PowerAlarms)
                return;
            
            result = TextHelper.GetBatteryLowLevel2EventText();
        }

        void IEventVisitor.Visit(CaseOpenEvent evnt)
        {
            if (!notification.CaseOpenAlarms)
                return;
            
            UnitEventLoggerHelper.GetCaseOpenEventText(notification.Unit, out result);
        }

        /// <summary>
        /// This and the other empty Visit methods leave result empty, so these event types never
        /// yield notification text whatever the flags are.
        /// </summary>
        void IEventVisitor.Visit(TestMessageEvent evnt)
        {
        }

        void IEventVisitor.Visit(InfoMessageEvent evnt)
        {
        }

        void IEventVisitor.Visit(PlateTemperatureLowEvent evnt)
        {
        }

        void IEventVisitor.Visit(PlateTemperatureHighEvent evnt)
        {
        }

        void IEventVisitor.Visit(PlateTemperatureNormEvent evnt)
        {
        }

        void IEventVisitor.Visit(BalansLowEvent evnt)
        {
        }

        void IEventVisitor.Visit(ProfileActiveEvent evnt)
        {
        }

        void IEventVisitor.Visit(ArmEvent evnt)
        {
            if (!notification.ArmDisarmEvents)
                return;
            
            // The partition from the out parameter is discarded; the text already describes the
            // arm event for this unit.
            UnitEventLoggerHelper.GetArmText(notification.Unit, evnt, out result, out IPartition _);
        }

        void IEventVisitor.Visit(DisarmEvent evnt)
        {
            if (!notification.ArmDisarmEvents)
                return;
            
            UnitEventLoggerHelper.GetDisarmText(notification.Unit, evnt, out result, out IPartition _);
        }

        /// <summary>
        /// Protect events share the ArmDisarmEvents flag with arm and disarm.
        /// </summary>
        void IEventVisitor.Visit(ProtectEvent evnt)
        {
            if (!notification.ArmDisarmEvents)
                return;
            
            result = UnitEventLoggerHelper.GetProtectText(evnt);
        }

        void IEventVisitor.Visit(TestVoiceCallFailEvent evnt)
        {
        }

        void IEventVisitor.Visit(TestVoiceCallOkEvent evnt)
        {
        }

        void IEventVisitor.Visit(RelayConnectedEvent evnt)
        {
        }

        void IEventVisitor.Visit(RelayDisconnectedEvent evnt)
        {
        }

        void IEventVisitor.Visit(ConfiguratorAccessExpiredEvent evnt)
        {
        }

        void IEventVisitor.Visit(FirmwareUpdatedEvent evnt)
        {
        }
    }
}
