/*
 * Applies a parsed incoming report from one unit to its stored device model and tells that unit's
 * connected clients what changed. Sync walks the report section by section. Inputs, outputs and
 * partitions each commit and notify on their own. Arm, autotracking, registrator, balance, case,
 * temperature, power and battery only edit device state and share a single commit and device-state
 * notification. Geo, device info, configuration and relay data are handled afterwards. Public
 * setters change arm, autopoll and license flags directly, committing through the same session
 * before notifying. Device feature flags decide whether many sections are applied or dropped.
 */
using System;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.ObjectModel;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.UnitSynchronization {
	class UnitStateSynchronizer {
		/// <summary>
		/// Every change this class makes to the device model is persisted through this session's
		/// CommitChanges.
		/// </summary>
		readonly IElementSession session;
		readonly IUnit unit;

		UnitStateSynchronizer(IElementSession session, IUnit unit) {
			this.session = session;
			this.unit = unit;
		}

		/// <summary>
		/// Each call builds a fresh instance bound to the given session and unit; nothing is cached
		/// between calls.
		/// </summary>
		public static UnitStateSynchronizer CreateInstance(IElementSession session, IUnit unit) {
			return new UnitStateSynchronizer(session, unit);
		}

		public void Sync(RealIncomingInfo info) {
			SyncInputsState(info.InputsInfo);
			SyncOutputsState(info.OutputsInfo);
			SyncPartitionsState(info.PartitionsInfo);

			// Shared through ref by the eight calls below, so they cost at most one commit and one
			// device-state notification; e.g. a report with only battery data sets it true once
			// and commits once, while a report with none of them commits nothing here.
			bool changed = false;
			SyncArmState(info.ArmInfo, ref changed);
			SyncAutotrackingState(info.AutotrackingInfo, ref changed);
			SyncRegistratorState(info.RegistratorInfo, ref changed);
			SyncBalanceState(info.BalanceInfo, ref changed);
			SyncCaseState(info.CaseState, ref changed);
			SyncTemperatureState(info.PlateTemperatureInfo, ref changed);
			SyncPowerState(info.PowerInfo, ref changed);
			SyncBatteryState(info.BatteryInfo, ref changed);

			if(changed) {
				session.CommitChanges();
				OnDeviceStateChanged(unit.Device.State);
			}

			// These run after the batched commit and persist or lock on their own, so their
			// changes are not covered by the device-state notification above.
			SyncGeoReceiverState(info.GeoInfo, info.Transport);
			SyncDeviceInfo(info.DeviceInfo);
			SyncConfiguration(info.Configuration);
			SyncRelayInfo(info.RelayConnected, info.RelayLoginInfo);
		}

		public void SetAutopollEnabled(bool enable) {
			unit.Device.State.AutopollEnabled = enable;
			session.CommitChanges();
			OnDeviceStateChanged(unit.Device.State);
		}

		/// <summary>
		/// The flag turns true only when the device has at least one partition; with none, nothing
		/// is committed, no clients are notified and changedAction is not invoked.
		/// </summary>
		public void SetPartitionsArm(bool value, System.Action changedAction) {
			bool changed = false;
			foreach(IPartition partition in unit.Device.Partitions) {
				partition.State.Arm = value;
				changed = true;
			}

			if(changed) {
				session.CommitChanges();
				OnPartitionsStateChanged(unit.Id);

				if(changedAction != null)
					changedAction();
			}
		}

		/// <summary>
		/// An unknown partition number returns silently, so changedAction is skipped as well.
		/// </summary>
		public void SetPartitionArm(int number, bool value, System.Action changedAction) {
			IPartition partition = unit.Device.GetPartitionByNumber(number);
			if(partition == null)
				return;

			partition.State.Arm = value;
			session.CommitChanges();
			OnPartitionsStateChanged(unit.Id);

			if(changedAction != null)
				changedAction();
		}

		/// <summary>
		/// Sets the device-level arm flag even on devices with the Partitions feature, unlike
		/// SyncArmState.
		/// </summary>
		public void SetDeviceArm(bool value, System.Action changedAction) {
			unit.Device.State.Arm = value;
			session.CommitChanges();
			OnDeviceStateChanged(unit.Device.State);

			if(changedAction != null)
				changedAction();
		}

		/// <summary>
		/// The IMEI is stored alongside the flag; ResetInvalidLicense clears only the flag and
		/// leaves the stored IMEI in place.
		/// </summary>
		public void SetInvalidLicense(string imei) {
			unit.Device.State.InvalidLicense = true;
			unit.Device.State.InvalidLicenseImei = imei;
			session.CommitChanges();
			OnDeviceStateChanged(unit.Device.State);
		}

		public void ResetInvalidLicense() {
			unit.Device.State.InvalidLicense = false;
			session.CommitChanges();
			OnDeviceStateChanged(unit.Device.State);
		}

		/// <summary>
		/// Entries whose number matches no input on the device are skipped, and a commit happens
		/// only if at least one matched; the reported Value becomes the input's Voltage.
		/// </summary>
		void SyncInputsState(IList<InputIncomingInfo> inputInfoList) {
			if(inputInfoList.IsListNullOrEmpty())
				return;

			bool inputChanged = false;
			foreach(InputIncomingInfo inputInfo in inputInfoList) {
				IInput input = unit.Device.GetInputByNumber(inputInfo.Number);
				if(input == null)
					continue;

				input.State.Active = inputInfo.Active;
				input.State.Voltage = inputInfo.Value;
				inputChanged = true;
			}

			if(inputChanged) {
				session.CommitChanges();
				OnInputsStateChanged(unit.Id);
			}
		}

		void SyncOutputsState(IList<OutputIncomingInfo> outputInfoList) {
			if(outputInfoList.IsListNullOrEmpty())
				return;

			bool outputChanged = false;
			foreach(OutputIncomingInfo outputInfo in outputInfoList) {
				IOutput output = unit.Device.GetOutputByNumber(outputInfo.Number);
				if(output == null)
					continue;

				output.State.Active = outputInfo.Active;
				outputChanged = true;
			}

			if(outputChanged) {
				session.CommitChanges();
				OnOutputsStateChanged(unit.Id);
			}
		}

		void SyncPartitionsState(IList<PartitionIncomingInfo> partitionInfoList) {
			if(partitionInfoList.IsListNullOrEmpty())
				return;

			// Partition data is dropped for devices without the Partitions feature.
			if(!unit.Device.GetFeatures().Partitions)
				return;

			bool _partitionChanged = false;
			foreach(PartitionIncomingInfo partitionInfo in partitionInfoList) {
				IPartition partition = unit.Device.GetPartitionByNumber(partitionInfo.Number);
				if(partition == null)
					continue;

				partition.State.Arm = partitionInfo.Arm;
				_partitionChanged = true;
			}

			if(_partitionChanged) {
				session.CommitChanges();
				OnPartitionsStateChanged(unit.Id);
			}
		}

		void SyncArmState(ArmIncomingInfo info, ref bool changed) {
			if(info == null)
				return;

			// Device-level arm is taken only when the device lacks partitions; otherwise arm state
			// is kept per partition by SyncPartitionsState.
			if(unit.Device.GetFeatures().Partitions)
				return;

			unit.Device.State.Arm = info.Value;
			changed = true;
		}

		/// <summary>
		/// Applied only for devices with the Autotracking feature; enabled flag, transport, period
		/// and time units are copied together.
		/// </summary>
		void SyncAutotrackingState(AutotrackingIncomingInfo info, ref bool changed) {
			if(info == null)
				return;

			if(!unit.Device.GetFeatures().Autotracking)
				return;

			unit.Device.State.AutotrackingEnabled = info.Enabled;
			unit.Device.State.AutotrackingTransport = info.Transport;
			unit.Device.State.AutotrackingPeriod = info.Period;
			unit.Device.State.AutotrackingTimeUnits = info.TimeUnits;
			changed = true;
		}

		void SyncRegistratorState(RegistratorIncomingInfo info, ref bool changed) {
			if(info == null)
				return;

			if(!unit.Device.GetFeatures().Registrator)
				return;

			unit.Device.State.RegistratorEnabled = info.Enabled;
			unit.Device.State.RegistratorTimeUnits = info.TimeUnits;
			unit.Device.State.RegistratorPeriod = info.Period;
			changed = true;
		}

		/// <summary>
		/// Balance, temperature, power and battery are applied without any feature check.
		/// </summary>
		void SyncBalanceState(BalanceIncomingInfo info, ref bool changed) {
			if(info == null)
				return;

			unit.Device.State.BalanceState = info.State;
			unit.Device.State.Balance = info.Value;
			changed = true;
		}

		/// <summary>
		/// Null means the report carried no case reading; the nullable value is stored as is.
		/// </summary>
		void SyncCaseState(bool? caseState, ref bool changed) {
			if(caseState == null)
				return;

			if(!unit.Device.GetFeatures().CaseOpenSensor)
				return;

			unit.Device.State.CaseState = caseState;
			changed = true;
		}

		void SyncTemperatureState(TemperatureIncomingInfo info, ref bool changed) {
			if(info == null)
				return;

			unit.Device.State.TemperatureState = info.State;
			unit.Device.State.Temperature = info.Value;
			changed = true;
		}

		void SyncPowerState(PowerIncomingInfo info, ref bool changed) {
			if(info == null)
				return;

			unit.Device.State.PowerState = info.State;
			unit.Device.State.Power = info.Voltage;
			changed = true;
		}

		void SyncBatteryState(BatteryIncomingInfo info, ref bool changed) {
			if(info == null)
				return;

			unit.Device.State.BatteryState = info.State;
			unit.Device.State.BatteryCharge = info.Charge;
			changed = true;
		}

		void SyncGeoReceiverState(GeoIncomingInfo info, Transport transport) {
			if(info == null)
				return;

			if(!unit.Device.GetFeatures().GeoReceiver)
				return;

			// Only the NoSatellitesAvaliable status raises an alarm, through a new
			// UnitAlarmManager for this session and unit; other statuses leave state untouched.
			if(info.ReceiverStatus == GeoReceiverStatus.NoSatellitesAvaliable)
				UnitAlarmManager.CreateInstance(session, unit).AddAlarm(AlarmType.ReceiverStateError);
		}

		void SyncDeviceInfo(DeviceInfoIncomingInfo info) {
			if(info == null)
				return;

			if(!unit.Device.GetFeatures().DeviceInfo)
				return;

			// Every identification field is overwritten from the report, including ones the report
			// may leave unset.
			IDeviceInfo deviceInfo = unit.Device.DeviceInfo;
			deviceInfo.DeviceType = info.DeviceType;
			deviceInfo.DeviceModification = info.DeviceModification;
			deviceInfo.HardwareVersion = info.HardwareVersion;
			deviceInfo.FirmwareVersion = info.FirmwareVersion;
			deviceInfo.BootLoaderVersion = info.BootLoaderVersion;
			deviceInfo.FirmwareBuildDate = info.FirmwareBuildDate;
			deviceInfo.CountryCode = info.CountryCode;
			deviceInfo.SerialNumber = info.SerialNumber;
			deviceInfo.Imei = info.Imei;
			// The receive time is the server's local clock at sync time, not a time taken from the
			// report.
			deviceInfo.ReceiveTime = DateTime.Now;
			session.CommitChanges();

			OnDeviceInfoChanged(unit.Id);
		}

		/// <summary>
		/// A null or empty array is skipped, so stored configuration is never replaced with empty
		/// data.
		/// </summary>
		void SyncConfiguration(byte[] data) {
			if(data.IsArrayNullOrEmpty())
				return;

			if(!unit.Device.GetFeatures().UpdateConfiguration)
				return;

			IConfigurationInfo configInfo = unit.Device.ConfigurationInfo;
			configInfo.Data = data;
			configInfo.ReceiveTime = DateTime.Now;
			session.CommitChanges();

			OnConfigurationInfoChanged(unit.Id);
		}

		/// <summary>
		/// Either value alone is enough to proceed; each one is applied only when present.
		/// </summary>
		void SyncRelayInfo(bool? relayConnected, LoginIncomingInfo loginInfo) {
			if(relayConnected == null && loginInfo == null)
				return;

			if(!unit.Device.GetFeatures().RelayConn)
				return;

			// Relay details live in the server's shared unit data store rather than the session,
			// so there is no commit; access is serialized by the store's lock, and the client
			// notification is sent while the lock is still held.
			lock(GuardTrackerServer.Instance.UnitDataStorageLocker) {
				UnitData unitData = GuardTrackerServer.Instance.GetUnitData(unit.Id);
				if(relayConnected != null)
					unitData.RelayConnected = relayConnected.Value;

				if(loginInfo != null) {
					unitData.RelayUsername = loginInfo.Username;
					unitData.RelayPassword = loginInfo.Password;
				}

				OnRelayConnectionChanged(unit.Id);
			}
		}

		#region Unit Client Callbacks

		/// <summary>
		/// Each callback below forwards the unit id to the clients of that unit through
		/// InvokeClientCallbackUnit.
		/// </summary>
		static void OnInputsStateChanged(ObjectId unitId) {
			GuardTrackerServer.Instance.InvokeClientCallbackUnit(unitId, client => client.OnInputsStateChanged(unitId));
		}

		static void OnOutputsStateChanged(ObjectId unitId) {
			GuardTrackerServer.Instance.InvokeClientCallbackUnit(unitId, client => client.OnOutputsStateChanged(unitId));
		}

		static void OnPartitionsStateChanged(ObjectId unitId) {
			GuardTrackerServer.Instance.InvokeClientCallbackUnit(unitId, client => client.OnPartitionsStateChanged(unitId));
		}

		/// <summary>
		/// Takes the device state and reaches the unit id through state.Device.Unit.
		/// </summary>
		static void OnDeviceStateChanged(IDeviceState state) {
			GuardTrackerServer.Instance.InvokeClientCallbackUnit(state.Device.Unit.Id, client => client.OnDeviceStateChanged(state.Device.Unit.Id));
		}

		static void OnDeviceInfoChanged(ObjectId unitId) {
			GuardTrackerServer.Instance.InvokeClientCallbackUnit(unitId, client => client.OnDeviceInfoChanged(unitId));
		}

		static void OnConfigurationInfoChanged(ObjectId unitId) {
			GuardTrackerServer.Instance.InvokeClientCallbackUnit(unitId, client => client.OnConfigurationInfoChanged(unitId));
		}

		static void OnRelayConnectionChanged(ObjectId unitId) {
			GuardTrackerServer.Instance.InvokeClientCallbackUnit(unitId, client => client.OnRelayConnectionChanged(unitId));
		}
		#endregion
	}
}
