/*
 * Turns parsed device events for one unit into server-side effects: alarms through the alarm
 * manager, relay data changes through the unit data manager, and arm state changes through a newly
 * created UnitStateSyncer. Each event type has its own IEventVisitor.Visit method, and several
 * event types are ignored with empty bodies. Arm and disarm events share ProcessArmDisarmEvent. It
 * picks partition-level or device-level arming from the device feature flags. It passes
 * OnDeviceArmChanged as the callback, so clients get OnArm or OnDisarm only after the state syncer
 * has committed and sent its own state notification.
 */
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

namespace RalleLor.GuardTracker.Server.UnitSyncing
{
	internal class UnitEventSyncer : IEventVisitor
	{
		private readonly IElementSession session;
		private readonly IUnit unit;
		private readonly UnitEventSyncerServices svcs;

		/// <summary>
		/// The constructor is private, so instances come only from this factory. The session, unit
		/// and services are kept and later handed to any UnitStateSyncer this visitor creates.
		/// </summary>
		public static UnitEventSyncer Create(IElementSession session, IUnit unit,
			UnitEventSyncerServices unitEventSyncerServices)
		{
			return new UnitEventSyncer(session, unit, unitEventSyncerServices);
		}

		private UnitEventSyncer(IElementSession session, IUnit unit,
			UnitEventSyncerServices unitEventSyncerServices)
		{
			this.session = session;
			this.unit = unit;
			svcs = unitEventSyncerServices;
		}

		/// <summary>
		/// Runs only as the changedAction given to UnitStateSyncer, so it fires only when that
		/// syncer actually committed an arm change.
		/// </summary>
		private void OnDeviceArmChanged(bool value)
		{
			if (value)
			{
				svcs.ClientInvoker.InvokeCall(client => client.UnitCallback.OnArm(unit.Id));
			}
			else
			{
				svcs.ClientInvoker.InvokeCall(client => client.UnitCallback.OnDisarm(unit.Id));
			}
		}

		#region Implementation of IEventVisitor

		void IEventVisitor.Visit(AlarmCallEvent evnt)
		{
			UnitSyncerHelper.AddSimpleAlarm(unit.Id, svcs.UnitAlarmManager, AlarmType.Alarm);
		}

		void IEventVisitor.Visit(InputActiveEvent evnt)
		{
			IInput input = unit.Device.GetInputByNumber(evnt.Number);
			// Event numbers with no matching input are dropped, and inputs not in Fast event mode
			// raise no alarm here.
			if (input == null) return;

			if (input.EventMode != InputEventMode.Fast) return;

			var partitions = input.Device.GetPartitionsByNumbers(evnt.PartitionNumbers, true);
			// The alarm's partition numbers come from the partitions returned for the event's
			// numbers, not straight from the event.
			int[] partitionNumbers = partitions.Select(partition => partition.Number).ToArray();

			string text = TextHelper.GetInputFrontEventText(input, partitions, true);
			svcs.UnitAlarmManager.AddAlarm(unit.Id, text, AlarmType.Input, input.Number, partitionNumbers);
		}

		void IEventVisitor.Visit(InputPassiveEvent evnt)
		{
		}

		void IEventVisitor.Visit(ExternalPowerOffEvent evnt)
		{
			UnitSyncerHelper.AddSimpleAlarm(unit.Id, svcs.UnitAlarmManager, AlarmType.External);
		}

		void IEventVisitor.Visit(ExternalPowerOnEvent evnt)
		{
		}

		void IEventVisitor.Visit(BatteryLowEvent evnt)
		{
			UnitSyncerHelper.AddSimpleAlarm(unit.Id, svcs.UnitAlarmManager, AlarmType.Battery);
		}

		void IEventVisitor.Visit(BatteryLowLevel1Event evnt)
		{
			UnitSyncerHelper.AddSimpleAlarm(unit.Id, svcs.UnitAlarmManager, AlarmType.BatteryLowLevel1);
		}

		void IEventVisitor.Visit(BatteryLowLevel2Event evnt)
		{
			UnitSyncerHelper.AddSimpleAlarm(unit.Id, svcs.UnitAlarmManager, AlarmType.BatteryLowLevel2);
		}

		void IEventVisitor.Visit(CaseOpenEvent evnt)
		{
			// The tampering alarm is raised only when the device reports the case-open sensor
			// feature.
			if (!unit.Device.GetFeatures().CaseOpenSensor) return;

			UnitSyncerHelper.AddSimpleAlarm(unit.Id, svcs.UnitAlarmManager, AlarmType.Tampering);
		}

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
			ProcessArmDisarmEvent(evnt, true);
		}

		void IEventVisitor.Visit(DisarmEvent evnt)
		{
			ProcessArmDisarmEvent(evnt, false);
		}

		/// <summary>
		/// For example, partition 3 on a partitioned device goes to SetPartitionArm(3). A partition
		/// number on a device without partitions changes nothing and notifies no one. With no
		/// partition number, all partitions are armed together, or the device-level flag if the
		/// device has no partitions.
		/// </summary>
		private void ProcessArmDisarmEvent(ArmModeEvent evnt, bool value)
		{
			var syncer = UnitStateSyncer.Create(session, unit, svcs.UnitStateSyncerServices);

			if (evnt.PartitionNumber.HasValue)
			{
				if (unit.Device.GetFeatures().Partitions)
				{
					syncer.SetPartitionArm(evnt.PartitionNumber.Value, value, () => { OnDeviceArmChanged(value); });
				}
			}
			else
			{
				if (unit.Device.GetFeatures().Partitions)
				{
					syncer.SetPartitionsArm(value, () => { OnDeviceArmChanged(value); });
				}
				else
				{
					syncer.SetDeviceArm(value, () => { OnDeviceArmChanged(value); });
				}
			}
		}

		void IEventVisitor.Visit(ProtectEvent evnt)
		{
			// Arms the device-level flag whatever the partitions feature says, and passes a null
			// callback, so clients get OnDeviceStateChanged but no OnArm.
			UnitStateSyncer.Create(session, unit, svcs.UnitStateSyncerServices)
				.SetDeviceArm(true, null);
		}

		void IEventVisitor.Visit(TestVoiceCallFailEvent evnt)
		{
			UnitSyncerHelper.AddSimpleAlarm(unit.Id, svcs.UnitAlarmManager, AlarmType.Tel);
		}

		void IEventVisitor.Visit(TestVoiceCallOkEvent evnt)
		{
			// A successful voice test clears the Tel alarms that a failed test raised.
			svcs.UnitAlarmManager.ResetAlarms(unit.Id, AlarmType.Tel);
		}

		void IEventVisitor.Visit(RelayConnectedEvent evnt)
		{
			// All three relay-related events are ignored unless the device has the RelayConn
			// feature.
			if (!unit.Device.GetFeatures().RelayConn) return;

			svcs.UnitDataManager.SetRelayConnected(unit.Id, true);
		}

		void IEventVisitor.Visit(RelayDisconnectedEvent evnt)
		{
			if (!unit.Device.GetFeatures().RelayConn) return;

			svcs.UnitDataManager.SetRelayConnected(unit.Id, false);
		}

		void IEventVisitor.Visit(ConfiguratorAccessExpiredEvent evnt)
		{
			if (!unit.Device.GetFeatures().RelayConn) return;

			svcs.UnitDataManager.ResetRelayCredentials(unit.Id);
		}

		void IEventVisitor.Visit(FirmwareUpdatedEvent evnt)
		{
		}

		#endregion
	}
}
