/*
 * Receives alarm notifications pushed by the server and applies them to the client's cached unit
 * data. Both callback methods run their work through ConnectionManager.ProcessCallback. When all
 * of a unit's alarms change, its last alarms are fetched again from the server and replace the
 * cached list. A single added alarm arrives with the notification and is appended directly. Either
 * path then raises UnitAlarmsChanged with the unit id; an added alarm also selects the unit and
 * opens an alarm form, or plays a sound, depending on its type.
 */
using System;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.Utils;

namespace RalleLor.GuardTracker.Client.UnitAlarms {
    class UnitAlarmCallback : IUnitAlarmCallback {
        public UnitAlarmCallback() {
        }

        /// <summary>
        /// Raised after a unit's cached alarms have changed; the event arguments carry only the
        /// unit id, so handlers read the alarms themselves.
        /// </summary>
        public event EventHandler<UnitEventArgs> UnitAlarmsChanged;
        void RaiseUnitAlarmsChanged(ObjectId unitId) {
            // When nobody is subscribed, raising does nothing.
            if (this.UnitAlarmsChanged != null)
                this.UnitAlarmsChanged(this, new UnitEventArgs(unitId));
        }

        #region IUnitAlarmCallback Members

        /// <summary>
        /// The first lambda queries the server and the second receives its result. If the unit id
        /// is not known to the local ObjectManager, the fetched alarms are dropped and no event is
        /// raised.
        /// </summary>
        void IUnitAlarmCallback.OnAlarmsChanged(ObjectId unitId) {
            GTClient.Instance.ConnectionManager.ProcessCallback(
                server => server.UnitAlarmService.GetLastAlarms(unitId),
                alarms => {
                    IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                    if (unit == null)
                        return;
                    UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);
                    unitData.LoadAlarms(alarms);
                    this.RaiseUnitAlarmsChanged(unitId);
                });
        }

        /// <summary>
        /// No server round trip is made here. The alarm is added to the cached list rather than
        /// replacing it, and the lookup uses the unit id carried by the alarm.
        /// </summary>
        void IUnitAlarmCallback.OnAlarmAdded(IAlarm alarm) {
            GTClient.Instance.ConnectionManager.ProcessCallback(
                () => {
                    IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(alarm.UnitId);
                    if (unit == null)
                        return;
                    UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);
                    unitData.AddAlarm(alarm);
                    this.RaiseUnitAlarmsChanged(alarm.UnitId);
                    
                    // Input and alarm-call alarms move the explorer selection to the unit and show
                    // AlarmForm over the main form. Every other listed type only plays a sound,
                    // and the three battery types share one sound.
                    switch (alarm.AlarmType) {
                        case AlarmType.Input:
                            GTClient.Instance.MainForm.Explorer.SelectedUnitId = alarm.UnitId;
                            AlarmForm.ShowForm(GTClient.Instance.MainForm, alarm);
                            break;
                        case AlarmType.AlarmCall:
                            GTClient.Instance.MainForm.Explorer.SelectedUnitId = alarm.UnitId;
                            AlarmForm.ShowForm(GTClient.Instance.MainForm, alarm);
                            break;
                        case AlarmType.GeoReceiver:
                            SoundUtils.Play(SoundId.GeoReceiverAlarm);
                            break;
                        case AlarmType.ExternalPowerOff:
                            SoundUtils.Play(SoundId.ExternalPowerOffAlarm);
                            break;
                        case AlarmType.BatteryLow:
                            SoundUtils.Play(SoundId.BatteryLowAlarm);
                            break;
                        case AlarmType.BatteryLowLevelInitialization:
                            SoundUtils.Play(SoundId.BatteryLowAlarm);
                            break;
                        case AlarmType.BatteryLowLevelOperational:
                            SoundUtils.Play(SoundId.BatteryLowAlarm);
                            break;
                        case AlarmType.TestVoiceCall:
                            SoundUtils.Play(SoundId.TestVoiceCallFailAlarm);
                            break;
                        case AlarmType.CaseOpen:
                            SoundUtils.Play(SoundId.CaseOpenAlarm);
                            break;
                        default:
                            // An unlisted AlarmType throws only after the alarm has been stored
                            // and UnitAlarmsChanged has been raised.
                            throw GuardEx.GetDefaultSwitchEnum(alarm.AlarmType);
                    }
                });
        }
        #endregion
    }
}
