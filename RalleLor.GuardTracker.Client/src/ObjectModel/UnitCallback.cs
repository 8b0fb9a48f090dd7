/*
 * Receives per-unit change notifications from the server and mirrors them into the client's local
 * object model. Most handlers go through ConnectionManager.ProcessCallback with two delegates: one
 * asks the server's UnitService for fresh data, and the other takes that result. The second
 * delegate looks up the unit in ObjectManager, copies the values onto it and raises one of this
 * class's events so listeners can react. Arm and disarm notifications fetch nothing and only play
 * a sound when the unit is known locally. Relay state is written to the UnitData that
 * ObjectManager keeps for the unit, not to the unit itself.
 */
using System;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.ObjectModel
{
    internal class UnitCallback : IUnitCallback
    {
        #region Events

        public event EventHandler<UnitEventArgs> UnitChanged;

        /// <summary>
        /// Listeners get only the unit id, so they read the updated values back from the unit
        /// themselves; every state handler below raises this after writing into the unit.
        /// </summary>
        private void RaiseUnitChanged(ObjectId unitId)
        {
            if (UnitChanged != null)
                UnitChanged(this, new UnitEventArgs(unitId));
        }

        public event EventHandler<UnitEventArgs> DeviceInfoChanged;

        private void RaiseDeviceInfoChanged(ObjectId unitId)
        {
            if (DeviceInfoChanged != null)
                DeviceInfoChanged(this, new UnitEventArgs(unitId));
        }

        public event EventHandler<UnitEventArgs> ConfigurationInfoChanged;

        private void RaiseConfigurationInfoChanged(ObjectId unitId)
        {
            if (ConfigurationInfoChanged != null)
                ConfigurationInfoChanged(this, new UnitEventArgs(unitId));
        }

        /// <summary>
        /// Unlike the other events, this one carries a map item instead of a unit id, because it is
        /// built from the building's map item once its coordinates are updated.
        /// </summary>
        public event EventHandler<MapItemEventArgs> AddressLocationChanged;

        private void RaiseAddressLocationChanged(IMapItem mapItem)
        {
            if (AddressLocationChanged != null)
                AddressLocationChanged(this, new MapItemEventArgs(mapItem));
        }

        public event EventHandler<UnitEventArgs> RelayConnectionChanged;

        private void RaiseRelayConnectionChanged(ObjectId unitId)
        {
            if (RelayConnectionChanged != null)
                RelayConnectionChanged(this, new UnitEventArgs(unitId));
        }
        #endregion

        #region IUnitCallback Members

        public void OnInputsStateChanged(ObjectId unitId)
        {
            // The first delegate queries the server and its result is handed to the second, which
            // applies it to the local model.
            GTClient.Instance.ConnectionManager.ProcessCallback(server => server.UnitService.GetInputsState(unitId), states =>
            {
                // A null or empty result leaves the model untouched and raises nothing.
                if (MiscUtils.IsArrayNullOrEmpty(states))
                    return;

                // Notifications for a unit the client does not hold are ignored.
                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                bool isDataChanged = false;

                // Example: states arrive for inputs 1 and 5 on a device that only has input 1.
                // Input 5 is skipped, input 1 gets its Active flag and voltage, and UnitChanged
                // fires once after the loop, not once per input.
                foreach (IInputState state in states)
                {
                    IInput input = unit.Device.GetInputByNumber(state.InputNumber);
                    if (input == null)
                        continue;

                    input.State.Active = state.Active;
                    input.State.Voltage = state.Voltage;
                    isDataChanged = true;
                }

                // Raised only if at least one state matched an input on the device, so a batch
                // made only of unknown numbers produces no event.
                if (isDataChanged)
                    RaiseUnitChanged(unitId);
            });
        }

        public void OnOutputsStateChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(server => server.UnitService.GetOutputsState(unitId), states =>
            {
                if (MiscUtils.IsArrayNullOrEmpty(states))
                    return;

                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                bool isDataChanged = false;

                // Matched by output number in the same way as inputs; only the Active flag is
                // copied for outputs.
                foreach (IOutputState state in states)
                {
                    IOutput output = unit.Device.GetOutputByNumber(state.OutputNumber);
                    if (output == null)
                        continue;

                    output.State.Active = state.Active;
                    isDataChanged = true;
                }

                if (isDataChanged)
                    RaiseUnitChanged(unitId);
            });
        }

        public void OnPartitionsStateChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(server => server.UnitService.GetPartitionsState(unitId), states =>
            {
                if (MiscUtils.IsArrayNullOrEmpty(states))
                    return;

                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                bool isDataChanged = false;

                foreach (IPartitionState state in states)
                {
                    // Partitions are matched by number, and only their arm state is copied.
                    IPartition partition = unit.Device.GetPartitionByNumber(state.PartitionNumber);
                    if (partition == null)
                        continue;

                    partition.State.Arm = state.Arm;
                    isDataChanged = true;
                }

                if (isDataChanged)
                    RaiseUnitChanged(unitId);
            });
        }

        public void OnDeviceStateChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(server => server.UnitService.GetDeviceState(unitId), state =>
            {
                if (state == null)
                    return;

                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                // The whole device state is overwritten field by field, and UnitChanged fires
                // whenever the state is non-null and the unit is known, without comparing against
                // the old values.
                unit.Device.State.Arm = state.Arm;
                unit.Device.State.AutopollEnabled = state.AutopollEnabled;
                unit.Device.State.AutopollTime = state.AutopollTime;
                unit.Device.State.AutotrackingEnabled = state.AutotrackingEnabled;
                unit.Device.State.AutotrackingPeriod = state.AutotrackingPeriod;
                unit.Device.State.AutotrackingTimeUnits = state.AutotrackingTimeUnits;
                unit.Device.State.AutotrackingTransport = state.AutotrackingTransport;
                unit.Device.State.Balance = state.Balance;
                unit.Device.State.BalanceState = state.BalanceState;
                unit.Device.State.RegistratorEnabled = state.RegistratorEnabled;
                unit.Device.State.RegistratorPeriod = state.RegistratorPeriod;
                unit.Device.State.RegistratorTimeUnits = state.RegistratorTimeUnits;
                unit.Device.State.InvalidLicense = state.InvalidLicense;
                unit.Device.State.InvalidLicenseImei = state.InvalidLicenseImei;

                RaiseUnitChanged(unitId);
            });
        }

        public void OnDeviceInfoChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(server => server.UnitService.GetDeviceInfo(unitId), info =>
            {
                if (info == null)
                    return;

                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                // Device info is applied only when the device's features report DeviceInfo
                // support; otherwise the fetched data is dropped and no event fires.
                if (!unit.Device.GetFeatures().DeviceInfo)
                    return;

                unit.Device.DeviceInfo.BootLoaderVersion = info.BootLoaderVersion;
                unit.Device.DeviceInfo.CountryCode = info.CountryCode;
                unit.Device.DeviceInfo.DeviceModification = info.DeviceModification;
                unit.Device.DeviceInfo.DeviceType = info.DeviceType;
                unit.Device.DeviceInfo.FirmwareBuildDate = info.FirmwareBuildDate;
                unit.Device.DeviceInfo.FirmwareVersion = info.FirmwareVersion;
                unit.Device.DeviceInfo.HardwareVersion = info.HardwareVersion;
                unit.Device.DeviceInfo.Imei = info.Imei;
                unit.Device.DeviceInfo.ReceiveTime = info.ReceiveTime;
                unit.Device.DeviceInfo.SerialNumber = info.SerialNumber;

                RaiseDeviceInfoChanged(unitId);
            });
        }

        public void OnConfigurationInfoChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(server => server.UnitService.GetConfigurationInfo(unitId), info =>
            {
                if (info == null)
                    return;

                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                // Configuration is applied only to devices whose features allow
                // UpdateConfiguration; others keep their current data and raise nothing.
                if (!unit.Device.GetFeatures().UpdateConfiguration)
                    return;

                unit.Device.ConfigurationInfo.Data = info.Data;
                unit.Device.ConfigurationInfo.ReceiveTime = info.ReceiveTime;

                RaiseConfigurationInfoChanged(unitId);
            });
        }

        public void OnAddressLocationChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(server => server.UnitService.GetAddress(unitId), address =>
            {
                if (address == null)
                    return;

                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                // Only buildings take address coordinates, and the cast to IBuilding below depends
                // on this check.
                if (unit.UnitType != UnitType.Building)
                    return;

                IBuilding building = (IBuilding)unit;

                building.Address.Latitude = address.Latitude;
                building.Address.Longitude = address.Longitude;

                // GetMapItem supplies the item so map listeners receive it directly.
                RaiseAddressLocationChanged(unit.GetMapItem());
            });
        }

        public void OnArm(ObjectId unitId)
        {
            // This overload takes a single action, so nothing is fetched from the server.
            GTClient.Instance.ConnectionManager.ProcessCallback(() =>
            {
                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                // The unit is neither changed nor announced by an event; its presence in
                // ObjectManager only decides whether the sound plays.
                Client.Utils.SoundUtils.Play(Config.SoundId.Arm);
            });
        }

        public void OnDisarm(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(() =>
            {
                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                Client.Utils.SoundUtils.Play(Config.SoundId.Disarm);
            });
        }

        public void OnRelayConnectionChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(server => server.UnitService.GetRelayConnectionState(unitId), relayState =>
            {
                if (relayState == null)
                    return;

                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;

                // Relay connection flag and credentials are kept in the per-unit UnitData from
                // ObjectManager rather than on IUnit, and RelayConnectionChanged tells listeners
                // to re-read them there.
                UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);

                unitData.RelayConnected = relayState.Connected;
                unitData.RelayUsername = relayState.Username;
                unitData.RelayPassword = relayState.Password;

                RaiseRelayConnectionChanged(unitId);
            });
        }

        #endregion
    }
}
