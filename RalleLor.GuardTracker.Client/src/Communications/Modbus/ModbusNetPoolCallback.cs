/*
 * Handles Modbus notifications pushed by the server. Failure and connection-lost notices play a
 * sound, but only if the net or unit is known to the local object manager. Connection changes
 * fetch the unit's current Modbus state from the server, store it in that unit's UnitData and
 * raise UnitModbusConnectionChanged.
 */
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ServiceModel;
using System;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.Config;

namespace RalleLor.GuardTracker.Client.Communications.Modbus
{
    internal class ModbusNetPoolCallback : IModbusNetPoolCallback
    {
        /// <summary>
        /// Raised when connection state of Modbus net channel is changed
        /// </summary>
        public event EventHandler<UnitEventArgs> UnitModbusConnectionChanged;

        public ModbusNetPoolCallback()
        {
        }

        void IModbusNetPoolCallback.OnModbusNetPoolStateChanged()
        {
        }

        void IModbusNetPoolCallback.OnModbusNetFailed(ObjectId modbusNetId)
        {
            // This overload takes only a local action with no server query, and unknown net Ids
            // produce no sound.
            GTClient.Instance.ConnectionManager.ProcessCallback(() =>
            {
                IModbusNet modbusNet = GTClient.Instance.ObjectManager.ModbusNets.GetModbusNetById(modbusNetId);
                if (modbusNet == null)
                    return;
                SoundUtils.Play(SoundId.ModbusNetFail);
            });
        }

        void IModbusNetPoolCallback.OnUnitModbusConnectionChanged(ObjectId unitId)
        {
            // The callback carries only the unit Id, so the actual connected flag is queried from
            // the server and handed to the second lambda.
            GTClient.Instance.ConnectionManager.ProcessCallback(
                server => server.ModbusNetPoolService.GetUnitModbusConnectionState(unitId),
                connectedByModbus =>
                {
                    IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                    // A unit missing from the local object manager is skipped without updating
                    // data or raising the event.
                    if (unit == null)
                        return;
                    UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);
                    unitData.ConnectedByModbus = connectedByModbus;
                    RaiseUnitModbusConnectionChanged(unit);
                });
        }

        void IModbusNetPoolCallback.OnUnitModbusConnectionLost(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(() =>
            {
                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                if (unit == null)
                    return;
                SoundUtils.Play(SoundId.ModbusConnectionLost);
            });
        }

        private void RaiseUnitModbusConnectionChanged(IUnit unit)
        {
            UnitModbusConnectionChanged?.Invoke(this, new UnitEventArgs(unit.Id));
        }
    }
}
