/*
 * Tracks TCP server state on the client: the server state info, the number of connected units and
 * each unit's TCP connection. Both counters are loaded by direct calls when the object is
 * constructed. After that, each server notification triggers a fresh query through
 * ProcessCallback, and the result is stored before an event is raised. Unit results are written to
 * that unit's UnitData, so listeners read the values from there rather than from the event
 * arguments.
 */
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Communications.Tcp;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ServiceModel;
using System;

namespace RalleLor.GuardTracker.Client.Communications.Tcp
{
    internal class TcpServerCallback : ITcpServerCallback
    {
        private TcpServerStateInfo tcpServerStateInfo;
        private int connectedUnitsCount;

        // Raised when TCP server state is changed
        public event EventHandler TcpServerStateChanged;

        // Raised when the unit connect flag has changed
        public event EventHandler<UnitEventArgs> UnitTcpConnectionChanged;

        public TcpServerCallback()
        {
            tcpServerStateInfo = GTClient.Instance.ConnectionManager.InvokeCall(server => server.TcpServerService.GetTcpServerStateInfo());
            // Loaded together with the state info so that ConnectedUnitsCount has a value before
            // any notification arrives.
            connectedUnitsCount = GTClient.Instance.ConnectionManager.InvokeCall(server => server.TcpServerService.GetTcpConnectedUnitsCount());
        }

        public TcpServerStateInfo TcpServerStateInfo => tcpServerStateInfo;

        public int ConnectedUnitsCount => connectedUnitsCount;

        void ITcpServerCallback.OnTcpServerStateChanged()
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(
                server => server.TcpServerService.GetTcpServerStateInfo(),
                info =>
                {
                    tcpServerStateInfo = info;
                    RaiseTcpServerStateChanged();
                });
        }

        void ITcpServerCallback.OnTcpConnectedUnitsChanged()
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(
                server => server.TcpServerService.GetTcpConnectedUnitsCount(),
                count =>
                {
                    connectedUnitsCount = count;
                    // A change in the connected count raises the server state event rather than a
                    // separate event, so subscribers to TcpServerStateChanged should reread both
                    // TcpServerStateInfo and ConnectedUnitsCount.
                    RaiseTcpServerStateChanged();
                });
        }

        void ITcpServerCallback.OnUnitTcpConnectionChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(
                server => server.TcpServerService.GetUnitTcpState(unitId),
                unitTcpInfo =>
                {
                    // A null reply from the server, or a unit unknown to the object manager,
                    // leaves UnitData unchanged and raises no event.
                    if (unitTcpInfo == null)
                        return;
                    Common.ObjectModel.Interfaces.IUnit unit =
                        GTClient.Instance.ObjectManager.GetUnitById(unitId);
                    if (unit == null)
                        return;
                    UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);
                    // Both the connected flag and the connect time are written before the event,
                    // so listeners see a consistent pair.
                    unitData.TcpConnected = unitTcpInfo.Connected;
                    unitData.TcpConnectTime = unitTcpInfo.ConnectTime;
                    RaiseUnitTcpConnectionChanged(unit.Id);
                });
        }

        private void RaiseTcpServerStateChanged()
        {
            TcpServerStateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseUnitTcpConnectionChanged(ObjectId unitId)
        {
            UnitTcpConnectionChanged?.Invoke(this, new UnitEventArgs(unitId));
        }
    }
}
