using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GuardTracker.Stubs.TrackerDevice;
using Microsoft.Extensions.DependencyInjection;
using NUnit.Framework;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Communications.Tcp;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Data.DatabaseService;
using RalleLor.GuardTracker.Server;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Extensions;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Tests.Server
{
    /// <summary>
    /// The TCP worker with the device stand-in (stubs/TrackerDevice) on 127.0.0.1, in the server as the client
    /// starts it, on a data folder of its own with one unit whose device has the stand-in's IMEI.
    /// </summary>
    [TestFixture]
    public class TcpDeviceTests
    {
        private const string Imei = "356938035643809";
        /// <summary>
        /// Bytes 7, 14, … 112 (i × 7 for i = 1..16). KeyedTcpServer gives every channel this key,
        /// so a device must connect with it to be understood.
        /// </summary>
        private static readonly byte[] TestKey = Enumerable.Range(1, 16).Select(i => (byte)(i * 7)).ToArray();
        private string dataHome;
        private string savedDataHome;
        private IServer server;
        private ObjectId unitId;
        private int port;

        [SetUp]
        public void SetUp()
        {
            savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            dataHome = Path.Combine(Path.GetTempPath(), "gt-tcp-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);

            // Created before the server starts, so the server opens a database that already holds
            // the vehicle.
            using (var provider = DatabaseInitializer.InitializeDatabase("GuardTracker.db", false, true, null, dsp => null))
            using (IElementSession session = provider.CreateServerSession())
            {
                var vehicle = session.CreateElement<IVehicle>();
                vehicle.Device.Imei = Imei;
                session.CommitChanges();
                unitId = vehicle.Id;
            }

            server = GTServerStartup.Start(null, null, new GTServerStartupOptions(true, true, null, 30)).Item1;
            // Binding port 0 makes the OS pick a free port. The listener is stopped at once so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The config is changed after Start but before any worker starts, so the TCP worker
            // picks up this address and port.
            ServerConfig config = server.ConfigService.GetServerConfig();
            config.TcpServerConfig.Enabled = true;
            config.TcpServerConfig.IP = "127.0.0.1";
            config.TcpServerConfig.Port = port;
            config.LogTcpConnStatuses = true;
            server.ConfigService.SetServerConfig(config);
        }

        [TearDown]
        public void TearDown()
        {
            // Closes before deleting the folder, since the server still holds the database in it.
            GTServerStartup.CloseAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            Directory.Delete(dataHome, true);
        }

        private static void WaitFor(Func<bool> condition, string what)
        {
            // Up to 100 polls 100 ms apart, about 10 s. The last check asserts, so a failure names
            // what was awaited.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            Assert.That(condition(), Is.True, what);
        }

        /// <summary>
        /// The worker reports Listening (= Started) before its listener has started.
        /// </summary>
        private TrackerDevice Connect(byte[] key)
        {
            // Retries only a SocketException, 100 ms apart. The 101st failure (i == 100) no longer
            // matches the filter and propagates.
            for (int i = 0; ; i++)
            {
                try
                {
                    return new TrackerDevice("127.0.0.1", port, key);
                }
                catch (SocketException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static T GetService<T>()
        {
            // Reads GTServerStartup's private static provider by reflection. It is set only while
            // the server runs, and renaming the field makes GetField return null.
            var provider = (IServiceProvider)typeof(GTServerStartup).GetField("serviceProvider", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return provider.GetRequiredService<T>();
        }

        private string[] GetUnitRecords()
        {
            using (IElementSession session = GetService<IDataSessionProvider>().CreateServerSession())
                return session.GetElements<IRecord>().Where(record => record.Unit?.Id == unitId).Select(record => record.Message).ToArray();
        }

        [Test]
        public void DemoMode_ServerListensOnSettingsAddress_RefusesTheDeviceAfterItsDeviceInfo()
        {
            Assert.That(server.TcpServerService.GetHostIpAddresses(), Does.Contain("127.0.0.1"));
            server.WorkerServiceManagerService.StartWorkerService(WorkerServiceKind.TcpServer);
            // Listening is reported before the listener starts, hence Connect's retry loop.
            WaitFor(() => server.TcpServerService.GetTcpServerStateInfo().State == TcpServerState.Listening, "listening");
            IPEndPointInfo endPoint = server.TcpServerService.GetTcpServerStateInfo().EndPointInfo;
            Assert.That(endPoint.IP + ":" + endPoint.Port, Is.EqualTo("127.0.0.1:" + port));

            using (TrackerDevice device = Connect(null))
                Assert.That(device.Handshake(Imei, 1), Is.False);

            Assert.That(server.TcpServerService.GetTcpConnectedUnitsCount(), Is.EqualTo(0));
            string refused = GTLocalizer.GetString(GTStringId.Msg_HandshakeFailed);
            using (IElementSession session = GetService<IDataSessionProvider>().CreateServerSession())
                WaitFor(() => session.GetElements<IRecord>().Any(record => record.Message.StartsWith(refused)), "handshake-failed record");
        }

        [Test]
        public void PastTheGate_EventAndStatePackets_UpdateUnitStateAndRecords_CloseFromClientEndsTheConnection()
        {
            var handler = (IServiceIncomingInfoHandler)GetService<IncomingInfoHandler>();
            var client = new ClientRecorder();
            // Connected before any traffic so the recorder receives every callback.
            server.ConnectionService.Connect(client);
            // A separate TCP server that skips the licence gate. This test never starts the
            // server's own TCP worker.
            var tcpServer = new KeyedTcpServer(GetService<TcpServerServices>(), GetService<IDataSessionProvider>(), handler);
            tcpServer.Start();
            try
            {
                var tcpService = (ITcpServerService)tcpServer;
                using (TrackerDevice device = Connect(TestKey))
                {
                    // Set before the handshake so the username travels with the device info.
                    device.State.RelayUsername = "relay1";
                    Assert.That(device.Handshake(Imei, 1), Is.True);
                    WaitFor(() => tcpService.GetUnitTcpState(unitId).Connected, "unit connected");
                    WaitFor(() => server.UnitService.GetRelayConnectionState(unitId).Username == "relay1", "relay connection state");

                    device.State.ExternalPower = false;
                    device.SendEvents(19, 28);
                    // The power state set just above reaches the unit only through the events.
                    WaitFor(() => server.UnitService.GetDeviceState(unitId).PowerState == false, "power state from the events");

                    device.State.ExternalPower = true;
                    device.State.Voltage = 12.3;
                    device.State.Armed = true;
                    // The system info is fed straight to the handler rather than sent over the
                    // socket, so the state can be read back as soon as GetResult returns.
                    using (IElementSession session = GetService<IDataSessionProvider>().CreateServerSession())
                    {
                        IUnit unit = session.GetElement<IUnit>(unitId);
                        IncomingInfoBase info = ParseHelper.ParseTcp(DeviceMessages.SysInfo(device.State), true, false, unit);
                        handler.HandleIncomingInfoAsync(unit, null, info, Direction.Incoming, CancellationToken.None).GetAwaiter().GetResult();
                    }
                    IDeviceState state = server.UnitService.GetDeviceState(unitId);
                    Assert.That(state.Arm, Is.True);
                    Assert.That(state.PowerState, Is.True);
                    Assert.That(state.Power, Is.EqualTo(12.3).Within(0.01));

                    tcpService.CloseTcpConnection(new[] { unitId });
                    // The device sees the connection close instead of a message within the wait.
                    Assert.That(device.Receive(5000), Is.Null);
                }
                WaitFor(() => !tcpService.GetUnitTcpState(unitId).Connected, "unit disconnected");

                Assert.That(GetUnitRecords(), Has.Some.Contains(GTLocalizer.GetString(GTStringId.Msg_ConnectionEstablished))
                    .And.Some.Contains(GTLocalizer.GetString(GTStringId.Caption_ExternalPowerOff))
                    .And.Some.Contains(GTLocalizer.GetString(GTStringId.Caption_TestMessageReceived)));
                // Two calls for the unit: the connection and its end. The list is read under the
                // same lock the callbacks take.
                WaitFor(() => { lock (client.TcpConnectionChanges) return client.TcpConnectionChanges.Count(id => id == unitId) == 2; }, "client told of the connection and its end");
                Assert.That(client.Records.Where(record => record.UnitId == unitId), Is.Not.Empty);
            }
            finally
            {
                // Closed in finally so the port is free before TearDown closes the server.
                tcpServer.CloseAsync().GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// The TCP worker past the licence gate: the device info and the device's messages go to the handler chain
        /// behind the check (IServiceIncomingInfoHandler) and the channel gets the test's key, no licence.
        /// </summary>
        private sealed class KeyedTcpServer : TcpServer
        {
            private readonly IDataSessionProvider data;
            private readonly IServiceIncomingInfoHandler handler;

            public KeyedTcpServer(TcpServerServices services, IDataSessionProvider data, IServiceIncomingInfoHandler handler)
                : base(services)
            {
                this.data = data;
                this.handler = handler;
            }

            protected override async Task<Tuple<byte[], ChannelId>> GetChannelInfoAsync(TcpMessage tcpMessage, CancellationToken ct)
            {
                // The first message on a channel is cast to device info. Anything else throws
                // InvalidCastException.
                var info = (RealIncomingInfo)ParseHelper.ParseTcp(tcpMessage.Data, tcpMessage.Encrypted, tcpMessage.RelayProto);
                using (IElementSession session = data.CreateServerSession())
                {
                    IUnit unit = session.GetElements<IUnit>().GetUnitByImei(info.DeviceInfo.Imei);
                    await handler.HandleIncomingInfoAsync(unit, null, info, Direction.Incoming, ct);
                    // The channel's IMEI, version, relay flags and location flag come from the
                    // device info, and the relay-connection feature from the unit's device.
                    var channelId = new ChannelId(unit.Id, info.DeviceInfo.Imei, info.DeviceInfo.GTVersionCode, unit.Device.GetFeatures().RelayConn, tcpMessage.RelayProto, info.DeviceInfo.HasLocation);
                    return Tuple.Create(TestKey, channelId);
                }
            }

            protected override async Task HandleMessageAsync(TcpChannel channel, GeoPointCollector geoPointCollector, TcpMessage tcpMessage, CancellationToken ct)
            {
                // One session per message, disposed once the chain returns.
                using (IElementSession session = data.CreateServerSession())
                {
                    IUnit unit = session.GetElement<IUnit>(channel.ChannelId.UnitId);
                    IncomingInfoBase info = ParseHelper.ParseTcp(tcpMessage.Data, tcpMessage.Encrypted, tcpMessage.RelayProto, unit);
                    await handler.HandleIncomingInfoAsync(unit, geoPointCollector, info, Direction.Incoming, ct);
                }
            }
        }

        /// <summary>
        /// A client of the server that keeps the TCP connection changes and the log records it is told of.
        /// </summary>
        private sealed class ClientRecorder : IClient, ITcpServerCallback, ILogCallback
        {
            /// <summary>
            /// Callbacks arrive on server threads. Both lists are guarded by locking the list
            /// itself, and readers must do the same.
            /// </summary>
            public readonly List<ObjectId> TcpConnectionChanges = new List<ObjectId>();
            public readonly List<IRecord> Records = new List<IRecord>();

            public ITcpServerCallback TcpServerCallback => this;
            public ILogCallback LogCallback => this;
            /// <summary>
            /// Callbacks the tests do not watch return null.
            /// </summary>
            public IUnitCallback UnitCallback => null;
            public IUnitAlarmCallback UnitAlarmCallback => null;
            public IRemoteCommandCallback RemoteCommandCallback => null;
            public IModemPoolCallback ModemPoolCallback => null;
            public IModbusNetPoolCallback ModbusNetPoolCallback => null;
            public IDatabaseBackuperCallback DatabaseBackuperCallback => null;
            public IDatabasePurgerCallback DatabasePurgerCallback => null;
            public ILicenseCallback LicenseCallback => null;
            public IMapCallback MapCallback => null;
            public IHttpServerCallback HttpServerCallback => null;
            public IUdpNotifierCallback UdpNotifierCallback => null;

            void ITcpServerCallback.OnTcpServerStateChanged() { }
            void ITcpServerCallback.OnTcpConnectedUnitsChanged() { }
            void ITcpServerCallback.OnUnitTcpConnectionChanged(ObjectId unitId) { lock (TcpConnectionChanges) TcpConnectionChanges.Add(unitId); }
            void ILogCallback.OnRecordAdded(IRecord record) { lock (Records) Records.Add(record); }
            void ILogCallback.OnRecordsAdded(IRecord[] records) { lock (Records) Records.AddRange(records); }
        }
    }
}
