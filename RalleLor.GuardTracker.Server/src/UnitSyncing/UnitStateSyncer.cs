using System;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Authentication;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.UnitSyncing
{
	internal class UnitStateSyncer
	{
		private readonly IElementSession session;
		private readonly IUnit unit;
		private readonly UnitStateSyncerServices svcs;

		public static UnitStateSyncer Create(IElementSession session, IUnit unit,
			UnitStateSyncerServices unitStateSyncerServices)
		{
			return new UnitStateSyncer(session, unit, unitStateSyncerServices);
		}

		private UnitStateSyncer(IElementSession session, IUnit unit,
			UnitStateSyncerServices unitStateSyncerServices)
		{
			this.session = session;
			this.unit = unit;
			svcs = unitStateSyncerServices;
		}

		public void Sync(RealIncomingInfo info)
		{
			SyncInputsState(info.InputsInfo);
			SyncOutputsState(info.OutputsInfo);
			SyncPartitionsState(info.PartitionsInfo);

			// Each device-level method below sets changed by ref when it writes anything. A report
			// holding only BatteryInfo gives one commit and one notification, and a report with
			// none of these parts gives neither.
			bool changed = false;
			SyncArmState(info.ArmInfo, ref changed);
			SyncAutotrackingState(info.AutotrackingInfo, ref changed);
			SyncRegistratorState(info.RegistratorInfo, ref changed);
			SyncBalanceState(info.BalanceInfo, ref changed);
			SyncCaseState(info.CaseState, ref changed);
			SyncTemperatureState(info.PlateTemperatureInfo, ref changed);
			SyncPowerState(info.PowerInfo, ref changed);
			SyncBatteryState(info.BatteryInfo, ref changed);

			if (changed)
			{
				session.CommitChanges();

				OnDeviceStateChanged(unit.Id);
			}

			// These run whether or not changed was set, and each handles its own commit and
			// notification, if any.
			SyncGeoReceiverState(info.GeoInfo, info.Transport);
			SyncDeviceInfo(info.DeviceInfo);
			SyncConfiguration(info.Configuration);
			SyncRelayInfo(info.RelayConnected, info.RelayLoginInfo);
		}

		/// <summary>
		/// Updates both the persisted state and the mutable unit data kept by UnitDataManager, so
		/// the two stay the same.
		/// </summary>
		public void SetAutopollEnabled(bool enable)
		{
			unit.Device.State.AutopollEnabled = enable;
			session.CommitChanges();

			svcs.UnitDataManager.GetUnitDataMutable(unit.Id).AutopollEnabled = enable;

			OnDeviceStateChanged(unit.Id);
		}

		public void SetAutopollTime(DateTime autopollTime)
		{
			unit.Device.State.AutopollTime = autopollTime;
			session.CommitChanges();

			// Unlike SetAutopollEnabled, this sends no client notification.
			svcs.UnitDataManager.GetUnitDataMutable(unit.Id).AutopollTime = autopollTime;
		}

		public void SetPartitionsArm(bool arm, Action changedAction)
		{
			// changed becomes true as soon as the device has one partition, and every partition
			// gets the same value. A device with no partitions gets no commit, no notification and
			// no callback.
			bool changed = false;
			foreach (IPartition partition in unit.Device.Partitions)
			{
				partition.State.Arm = arm;
				changed = true;
			}

			if (changed)
			{
				session.CommitChanges();

				OnPartitionsStateChanged(unit.Id);

				if (changedAction != null) changedAction();
			}
		}

		public void SetPartitionArm(int number, bool arm, Action changedAction)
		{
			IPartition partition = unit.Device.GetPartitionByNumber(number);
			// An unknown partition number returns before the commit, so changedAction is never run
			// for it.
			if (partition == null) return;

			partition.State.Arm = arm;
			session.CommitChanges();

			OnPartitionsStateChanged(unit.Id);

			if (changedAction != null) changedAction();
		}

		public void SetDeviceArm(bool arm, Action changedAction)
		{
			// No feature check here: the device-level flag is written even on partitioned devices.
			unit.Device.State.Arm = arm;
			session.CommitChanges();

			OnDeviceStateChanged(unit.Id);

			if (changedAction != null) changedAction();
		}

		public void SetInvalidLicense(string imei)
		{
			unit.Device.State.InvalidLicense = true;
			// The IMEI is stored with the flag, and ResetInvalidLicense clears both together.
			unit.Device.State.InvalidLicenseImei = imei;
			session.CommitChanges();

			OnDeviceStateChanged(unit.Id);
		}

		public void ResetInvalidLicense()
		{
			unit.Device.State.InvalidLicense = false;
			unit.Device.State.InvalidLicenseImei = null;
			session.CommitChanges();

			OnDeviceStateChanged(unit.Id);
		}
		
		private void SyncInputsState(IList<InputIncomingInfo> infoList)
		{
			if (MiscUtils.IsListNullOrEmpty(infoList)) return;

			// changed is set only when at least one number matches an input, so a list of unknown
			// numbers causes no commit or notification. The incoming Value is stored as the
			// input's Voltage.
			bool changed = false;
			foreach (var info in infoList)
			{
				IInput input = unit.Device.GetInputByNumber(info.Number);
				if (input == null) continue;

				input.State.Active = info.Active;
				input.State.Voltage = info.Value;
				changed = true;
			}

			if (changed)
			{
				session.CommitChanges();

				OnInputsStateChanged(unit.Id);
			}
		}

		private void SyncOutputsState(IList<OutputIncomingInfo> infoList)
		{
			if (MiscUtils.IsListNullOrEmpty(infoList)) return;

			bool changed = false;
			foreach (var info in infoList)
			{
				IOutput output = unit.Device.GetOutputByNumber(info.Number);
				if (output == null) continue;

				output.State.Active = info.Active;
				changed = true;
			}

			if (changed)
			{
				session.CommitChanges();

				OnOutputsStateChanged(unit.Id);
			}
		}

		private void SyncPartitionsState(IList<PartitionIncomingInfo> infoList)
		{
			if (MiscUtils.IsListNullOrEmpty(infoList)) return;
			// Partition reports are ignored entirely on devices without the Partitions feature.
			if (!unit.Device.GetFeatures().Partitions) return;

			bool changed = false;
			foreach (var info in infoList)
			{
				IPartition partition = unit.Device.GetPartitionByNumber(info.Number);
				if (partition == null) continue;

				partition.State.Arm = info.Arm;
				changed = true;
			}

			if (changed)
			{
				session.CommitChanges();

				OnPartitionsStateChanged(unit.Id);
			}
		}

		private void SyncArmState(ArmIncomingInfo info, ref bool changed)
		{
			if (info == null) return;
			// This is the inverse of the partition gate: the device-level arm flag is synced only
			// on devices without partitions, whose arm state comes through SyncPartitionsState.
			if (unit.Device.GetFeatures().Partitions) return;

			unit.Device.State.Arm = info.Value;
			changed = true;
		}

		private void SyncAutotrackingState(AutotrackingIncomingInfo info, ref bool changed)
		{
			if (info == null) return;
			if (!unit.Device.GetFeatures().Autotracking) return;

			unit.Device.State.AutotrackingEnabled = info.Enabled;
			unit.Device.State.AutotrackingTransport = info.Transport;
			unit.Device.State.AutotrackingPeriod = info.Period;
			unit.Device.State.AutotrackingTimeUnits = info.TimeUnits;
			changed = true;
		}

		private void SyncRegistratorState(RegistratorIncomingInfo info, ref bool changed)
		{
			if (info == null) return;
			if (!unit.Device.GetFeatures().Registrator) return;

			unit.Device.State.RegistratorEnabled = info.Enabled;
			unit.Device.State.RegistratorTimeUnits = info.TimeUnits;
			unit.Device.State.RegistratorPeriod = info.Period;
			changed = true;
		}

		private void SyncBalanceState(BalanceIncomingInfo info, ref bool changed)
		{
			// Balance, temperature, power and battery have no feature gate, only a null check.
			if (info == null) return;

			unit.Device.State.BalanceState = info.State;
			unit.Device.State.Balance = info.Value;
			changed = true;
		}

		private void SyncCaseState(bool? caseState, ref bool changed)
		{
			// caseState is a nullable bool, and only a report that carries a value is stored.
			if (!caseState.HasValue) return;
			if (!unit.Device.GetFeatures().CaseOpenSensor) return;

			unit.Device.State.CaseState = caseState;
			changed = true;
		}

		private void SyncTemperatureState(TemperatureIncomingInfo info, ref bool changed)
		{
			if (info == null) return;

			unit.Device.State.TemperatureState = info.State;
			unit.Device.State.Temperature = info.Value;
			changed = true;
		}

		private void SyncPowerState(PowerIncomingInfo info, ref bool changed)
		{
			if (info == null) return;

			unit.Device.State.PowerState = info.State;
			unit.Device.State.Power = info.Voltage;
			changed = true;
		}

		private void SyncBatteryState(BatteryIncomingInfo info, ref bool changed)
		{
			if (info == null) return;

			unit.Device.State.BatteryState = info.State;
			unit.Device.State.BatteryCharge = info.Charge;
			changed = true;
		}

		private void SyncGeoReceiverState(GeoIncomingInfo info, Transport transport)
		{
			if (info == null) return;
			if (!unit.Device.GetFeatures().GeoReceiver) return;

			// Only the Invalid receiver status has an effect, raising a Geozone alarm; nothing is
			// persisted here.
			if (info.ReceiverStatus == GeoReceiverStatus.Invalid)
			{
				UnitSyncerHelper.AddSimpleAlarm(unit.Id, svcs.UnitAlarmManager, AlarmType.Geozone);
			}
		}

		private void SyncDeviceInfo(DeviceInfoIncomingInfo info)
		{
			if (info == null) return;
			if (!unit.Device.GetFeatures().DeviceInfo) return;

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
			// ReceiveTime is the server's local time when the report is applied. These fields are
			// committed and notified apart from the device state.
			deviceInfo.ReceiveTime = DateTime.Now;

			session.CommitChanges();

			OnDeviceInfoChanged(unit.Id);
		}

		private void SyncConfiguration(byte[] data)
		{
			// The byte array is stored as received, and null or empty arrays leave the stored
			// configuration untouched.
			if (MiscUtils.IsArrayNullOrEmpty(data)) return;
			if (!unit.Device.GetFeatures().UpdateConfiguration) return;

			IConfigurationInfo configInfo = unit.Device.ConfigurationInfo;
			configInfo.Data = data;
			configInfo.ReceiveTime = DateTime.Now;

			session.CommitChanges();

			OnConfigurationInfoChanged(unit.Id);
		}

		private void SyncRelayInfo(bool? relayConnected, LoginIncomingInfo info)
		{
			// Runs when either part is present. For example, relayConnected true with no login
			// info calls SetRelayConnectionState(id, true, null), and login info alone passes a
			// null connection state with credentials.
			if (!relayConnected.HasValue && info == null) return;
			if (!unit.Device.GetFeatures().RelayConn) return;

			svcs.UnitDataManager.SetRelayConnectionState(unit.Id, relayConnected,
				info != null
					? new UserCredentials
					{
						Username = info.Username,
						Password = info.Password
					}
					: null);
		}

		/// <summary>
		/// Each of these helpers forwards one UnitCallback method with the unit id to clients
		/// through ClientInvoker.
		/// </summary>
		private void OnInputsStateChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.UnitCallback.OnInputsStateChanged(unitId));
		}

		private void OnOutputsStateChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.UnitCallback.OnOutputsStateChanged(unitId));
		}

		private void OnPartitionsStateChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.UnitCallback.OnPartitionsStateChanged(unitId));
		}

		private void OnDeviceStateChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.UnitCallback.OnDeviceStateChanged(unitId));
		}

		private void OnDeviceInfoChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.UnitCallback.OnDeviceInfoChanged(unitId));
		}

		private void OnConfigurationInfoChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.UnitCallback.OnConfigurationInfoChanged(unitId));
		}
	}
}
