/*
 * Builds the client-side UnitData for a guard unit from its current state on the server. The
 * explicit interface method makes a series of InvokeCall requests through
 * GTClient.Instance.ConnectionManager, which must therefore be available before any unit data is
 * created. The requests cover CSD and Modbus links, last alarms, local and remote commands, TCP
 * state and relay state. Each result is copied onto one new UnitData, which is then returned.
 */
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Client.Connection;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectModel
{
    /// <summary>
    /// Создает экземпляры класса <see cref="UnitData"/> - дополнительных данных объекта охраны на стороне клиента.
    /// </summary>
    public class UnitDataFactory : IUnitDataFactory<UnitData>
    {
        #region IUnitDataFactory<UnitData> Members

        UnitData IUnitDataFactory<UnitData>.CreateUnitData(IUnit unit)
        {
            // CSD direction and Modbus state are set in the object initializer, so they are
            // already in place before alarms and commands are loaded.
            UnitData unitData = new UnitData(unit)
            {
                CsdConnected = GTClient.Instance.ConnectionManager.InvokeCall(
                    server => server.ModemPoolService.GetUnitCsdConnectionDirection(unit.Id)),
                ConnectedByModbus = GTClient.Instance.ConnectionManager.InvokeCall(
                    server => server.ModbusNetPoolService.GetUnitModbusConnectionState(unit.Id))
            };

            var alarms = GTClient.Instance.ConnectionManager.InvokeCall(
                    server => server.UnitAlarmService.GetLastAlarms(unit.Id));
            unitData.LoadAlarms(alarms);

            // последние локальные команды
            var commands = GTClient.Instance.ConnectionManager.InvokeCall(
                server => server.RemoteCommandService.GetRemoteCommands(unit.Id, true));
            // The same boolean goes to the server query and to LoadCommands, so each list is
            // stored under the kind it was fetched as, and both lists end up in one UnitData.
            unitData.LoadCommands(commands, true);
            
            // последние дистанционные команды
            commands = GTClient.Instance.ConnectionManager.InvokeCall(
                server => server.RemoteCommandService.GetRemoteCommands(unit.Id, false));
            unitData.LoadCommands(commands, false);

            // TCP connection flag and connect time come from a single server reply, so they
            // describe the same moment.
            var tcpState = GTClient.Instance.ConnectionManager.InvokeCall(
                server => server.TcpServerService.GetUnitTcpState(unit.Id));
            unitData.TcpConnected = tcpState.Connected;
            unitData.TcpConnectTime = tcpState.ConnectTime;

            var relayState = GTClient.Instance.ConnectionManager.InvokeCall(
                server => server.UnitService.GetRelayConnectionState(unit.Id));
            // When the server returns no relay state, the relay flag, username and password keep
            // the values UnitData's constructor gave them.
            if (relayState != null)
            {
                unitData.RelayConnected = relayState.Connected;
                unitData.RelayUsername = relayState.Username;
                unitData.RelayPassword = relayState.Password;
            }

            return unitData;
        }

        #endregion
    }
}
