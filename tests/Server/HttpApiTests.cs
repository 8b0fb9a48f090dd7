using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GuardTracker.Stubs.TrackerDevice;
using Microsoft.Extensions.DependencyInjection;
using NUnit.Framework;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Data.DatabaseService;
using RalleLor.GuardTracker.Server;
using RalleLor.GuardTracker.Server.Communications.Http;
using RalleLor.GuardTracker.Server.Communications.Http.Json.Info;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Tests.Server
{
    /// <summary>
    /// The HTTP integration API and the UDP notice in the server as the client starts it, on a data folder of its
    /// own with unit number 7 and two unread records; HTTP and the notice on free 127.0.0.1 ports.
    /// </summary>
    [TestFixture]
    public class HttpApiTests
    {
        private string dataHome;
        private string savedDataHome;
        private IServer server;
        private int httpPort;
        private int notifyPort;
        private int[] recordIds;

        [SetUp]
        public void SetUp()
        {
            savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            dataHome = Path.Combine(Path.GetTempPath(), "gt-http-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);

            using (var provider = DatabaseInitializer.InitializeDatabase("GuardTracker.db", false, true, null, dsp => null))
            using (IElementSession session = provider.CreateServerSession())
            {
                var vehicle = session.CreateElement<IVehicle>();
                vehicle.Number = 7;
                vehicle.Device.State.Arm = true;
                vehicle.Device.State.PowerState = true;
                vehicle.Device.State.Power = 12.5;
                vehicle.Device.State.BatteryState = BatteryState.OK;
                vehicle.Device.State.BatteryCharge = 80;
                var alarm = session.CreateElement<IRecord>();
                alarm.Unit = vehicle;
                alarm.TimeStamp = new DateTime(2024, 5, 6, 7, 8, 9);
                alarm.RecordType = RecordType.InputAlarm;
                alarm.InputNumber = 2;
                alarm.Message = "input 2";
                alarm.ExtUnread = true;
                var power = session.CreateElement<IRecord>();
                power.Unit = vehicle;
                power.TimeStamp = new DateTime(2024, 5, 6, 7, 9, 0);
                power.RecordType = RecordType.PowerFault;
                power.Message = "power";
                power.ExtUnread = true;
                session.CommitChanges();
                recordIds = new[] { (int)alarm.Id, (int)power.Id };
            }

            server = GTServerStartup.Start(null, null, new GTServerStartupOptions(true, true, null, 30)).Item1;
            httpPort = FreePort();
            notifyPort = FreePort();
            ServerConfig config = server.ConfigService.GetServerConfig();
            config.HttpServerConfig.Enabled = true;
            config.HttpServerConfig.Port = httpPort;
            config.HttpServerConfig.NotifyIP = "127.0.0.1";
            config.HttpServerConfig.NotifyPort = notifyPort;
            server.ConfigService.SetServerConfig(config);
        }

        [TearDown]
        public void TearDown()
        {
            GTServerStartup.CloseAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            Directory.Delete(dataHome, true);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static T GetService<T>()
        {
            var provider = (IServiceProvider)typeof(GTServerStartup).GetField("serviceProvider", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return provider.GetRequiredService<T>();
        }

        /// <summary>
        /// The request handler behind its licence check: the JSON command as HandleRequest hands it on, the answer
        /// serialized as HandleRequest writes it.
        /// </summary>
        private static string Handle(string json)
        {
            var handler = (RequestHandler)GetService<IRequestHandler>();
            var rootInfo = (RootInfo)typeof(RequestHandler).GetMethod("HandleJsonRequest", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(handler, new object[] { json });
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(RootInfo)).WriteObject(stream, rootInfo);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        [Test]
        public void DemoMode_HttpServerOnLoopback_AnswersLicenceRestrictions_NotifierSendsNothing()
        {
            server.WorkerServiceManagerService.StartWorkerService(WorkerServiceKind.HttpServer);
            server.WorkerServiceManagerService.StartWorkerService(WorkerServiceKind.UdpNotifier);
            string answer = null;
            for (int i = 0; i < 100 && answer == null; i++)
            {
                try
                {
                    using (var client = new WebClient())
                        answer = client.DownloadString("http://127.0.0.1:" + httpPort + "/?cmd=" + Uri.EscapeDataString("{\"Command\":\"GetUnitsUnread\"}"));
                }
                catch (WebException) when (i < 99)
                {
                    Thread.Sleep(100);
                }
            }
            Assert.That(answer, Is.EqualTo("{\"Status\":{\"Code\":8,\"Description\":\"license restrictions\"}}"));
            Assert.That(server.HttpServerService.GetHttpServerStateInfo().Port, Is.EqualTo(httpPort));

            using (var receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, notifyPort)))
            {
                receiver.Client.ReceiveTimeout = 1500;
                Assert.That(server.UdpNotifierService.GetUdpNotifierStateInfo().State, Is.Not.EqualTo(WorkerServiceState.Stopped));
                server.UdpNotifierService.ForceUdpNotify();
                IPEndPoint from = null;
                Assert.Throws<SocketException>(() => receiver.Receive(ref from));
            }
        }

        [Test]
        public void PastTheGate_Commands_AnswerUnreadUnits_StateAndEvents_AckClearsTheUnreadMark_ArmEventFromAGTDeviceGivesItsSource()
        {
            Assert.That(Handle("{\"Command\":\"GetUnitsUnread\"}"), Is.EqualTo("{\"Numbers\":[7]}"));

            string state = Handle("{\"Command\":\"GetStateAndEvents\",\"Number\":7}");
            Assert.That(state, Does.Contain("\"Battery\":{\"Charge\":80,\"State\":\"OK\"}"));
            Assert.That(state, Does.Contain("\"Events\":[{\"ID\":" + recordIds[0] + ",\"Number\":2,\"Time\":\"2024-05-06T07:08:09\",\"Type\":\"InputActive\"}"
                + ",{\"ID\":" + recordIds[1] + ",\"Time\":\"2024-05-06T07:09:00\",\"Type\":\"PowerFault\"}]"));
            Assert.That(state, Does.Contain("\"Partitions\":[\"Arm\"],\"Power\":12.5"));

            string ids = string.Join(",", recordIds);
            Assert.That(Handle("{\"Command\":\"AckEvents\",\"IDs\":[" + ids + "]}"), Is.EqualTo("{\"Status\":{\"Code\":0,\"Description\":\"ok\"}}"));
            Assert.That(Handle("{\"Command\":\"GetUnitsUnread\"}"), Is.EqualTo("{\"Numbers\":[]}"));
            Assert.That(Handle("{\"Command\":\"GetStateAndEvents\",\"Number\":7}"), Does.Not.Contain("Events"));

            using (IElementSession session = GetService<IDataSessionProvider>().CreateServerSession())
            {
                IUnit unit = session.GetElements<IUnit>().Single();
                IncomingInfoBase info = ParseHelper.ParseTcp(DeviceMessages.Events(new DeviceState(), 16), true, false, unit);
                ((IServiceIncomingInfoHandler)GetService<IncomingInfoHandler>()).HandleIncomingInfoAsync(unit, null, info, Direction.Incoming, CancellationToken.None).GetAwaiter().GetResult();
            }
            Assert.That(Handle("{\"Command\":\"GetStateAndEvents\",\"Number\":7}"), Does.Contain("\"Source\":{\"Type\":\"Keypad\"}").And.Contain("\"Type\":\"Arm\"}]"));
        }

        [Test]
        public void PastTheGate_MalformedRequests_AnswerTheirErrorCodes()
        {
            Assert.That(Handle("{\"Command\":"), Does.StartWith("{\"Status\":{\"Code\":2,\"Description\":\"json format error\""));
            Assert.That(Handle("{\"Command\":\"Reboot\"}"), Is.EqualTo("{\"Status\":{\"Code\":3,\"Description\":\"unknown command\"}}"));
            Assert.That(Handle("{\"Command\":\"GetStateAndEvents\"}"), Is.EqualTo("{\"Status\":{\"Code\":4,\"Description\":\"command format error\"}}"));
            Assert.That(Handle("{\"Command\":\"AckEvents\",\"IDs\":[]}"), Is.EqualTo("{\"Status\":{\"Code\":4,\"Description\":\"command format error\"}}"));
            Assert.That(Handle("{\"Command\":\"GetStateAndEvents\",\"Number\":99}"), Is.EqualTo("{\"Status\":{\"Code\":5,\"Description\":\"no unit\"}}"));
        }

        [Test]
        public void PastTheGate_NotifierIteration_SendsNewEventsToTheNotifyAddress()
        {
            var notifier = GetService<UdpNotifier>();
            Type type = typeof(UdpNotifier);
            var init = (Task)type.GetMethod("DoInitializationAsync", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(notifier, new object[] { CancellationToken.None });
            init.GetAwaiter().GetResult();
            using (var receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, notifyPort)))
            {
                receiver.Client.ReceiveTimeout = 5000;
                var iteration = (Task)type.GetMethod("DoTimeoutIterationAsync", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(notifier, new object[] { true, CancellationToken.None });
                iteration.GetAwaiter().GetResult();
                IPEndPoint from = null;
                Assert.That(Encoding.ASCII.GetString(receiver.Receive(ref from)), Is.EqualTo("NewEvents"));
            }
        }
    }
}
