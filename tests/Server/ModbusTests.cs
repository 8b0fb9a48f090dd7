using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NUnit.Framework;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Communications.Modbus;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Server.Communications.Modbus;
using RalleLor.GuardTracker.Server.Communications.Modbus.Tasks;
using RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Tests.Server
{
    /// <summary>
    /// Modbus nets against the Modbus device stand-in (stubs/ModbusDevice, address 5) on a pseudo-terminal, through
    /// Debian's libmodbus.
    /// </summary>
    [TestFixture, Timeout(60000)]
    public class ModbusTests : SerialDeviceTestBase
    {
        /// <summary>
        /// The handler below authorises only this IMEI, and AddNet gives the building's device the
        /// same one, so only a device sending it passes.
        /// </summary>
        private const string Imei = "356938035643809";
        private const string Key = "0a141e28323c46505a646e78828c96a0";

        protected override string[] StandIn => new[] { "ModbusDevice", "5", Imei, Key };

        /// <summary>Runs the net's worker steps one at a time instead of in its loop.</summary>
        private class StepNet : ModbusNet
        {
            public StepNet(ObjectId id, string port, IModbusNetListener listener, ModbusNetServices services)
                : base(id, port, listener, services)
            {
            }

            /// <summary>
            /// Exposes the protected steps so a test can assert the net's state between single
            /// worker iterations.
            /// </summary>
            public Task InitialiseAsync(CancellationToken ct) => DoInitializationAsync(ct);

            public Task StepAsync(CancellationToken ct) => DoWorkAsync(ct);

            public void Close() => DisposeResources();
        }

        /// <summary>
        /// Takes the place of the code's handler, which stops at the licence check: authorises the device by a test
        /// key source and hands what it sends to the chain behind that check.
        /// </summary>
        private class Handler : IModbusIncomigInfoHandler
        {
            private readonly IDataSessionProvider data;
            private readonly IServiceIncomingInfoHandler chain;

            public Handler(IDataSessionProvider data, IServiceIncomingInfoHandler chain)
            {
                this.data = data;
                this.chain = chain;
            }

            /// <summary>
            /// Only messages given to HandleIncomingModbusMessageAsync land here, in arrival order.
            /// Device info passed to the authorisation method is not recorded, so the sync step
            /// adds nothing.
            /// </summary>
            public List<byte[]> Messages { get; } = new List<byte[]>();

            public Task<Tuple<bool, bool, string>> HandleIncomingModbusDeviceInfoMessageAsync(ObjectId unitId, byte[] message,
                bool encrypted, IKeySource keySource, bool keyAbsentProcessed, CancellationToken ct)
            {
                // The cast throws InvalidCastException if the device info does not parse to
                // RealIncomingInfo.
                string imei = ((RealIncomingInfo)ParseHelper.ParseModbus(message, encrypted)).DeviceInfo.Imei;
                // The first item is true only for the test IMEI. The key source and
                // keyAbsentProcessed are ignored.
                return Task.FromResult(Tuple.Create(imei == Imei, false, imei));
            }

            public async Task HandleIncomingModbusMessageAsync(ObjectId unitId, byte[] message, bool encrypted, CancellationToken ct)
            {
                // Recorded before the chain runs, so the message is kept even if the chain throws.
                Messages.Add(message);
                using (IElementSession session = data.CreateServerSession())
                {
                    IUnit unit = session.GetElement<IUnit>(unitId);
                    await chain.HandleIncomingInfoAsync(unit, null, ParseHelper.ParseModbus(message, encrypted, unit), Direction.Outgoing, ct);
                }
            }

            /// <summary>
            /// Configuration messages are dropped.
            /// </summary>
            public Task HandleIncomingModbusConfigurationAsync(ObjectId unitId, byte[] data, bool encrypted, CancellationToken ct) =>
                Task.CompletedTask;
        }

        /// <summary>
        /// Commits a net on the test port and a building whose device has the test IMEI at the
        /// given bus address. Returns both ids.
        /// </summary>
        private (ObjectId net, ObjectId unit) AddNet(byte address)
        {
            using (IElementSession session = Data.CreateServerSession())
            {
                var net = session.CreateElement<IModbusNet>();
                net.Name = "Line 1";
                net.PortName = Port;
                var building = session.CreateElement<IBuilding>();
                building.Name = "Depot";
                IDevice device = building.Device;
                device.DeviceType = DeviceType.CCU825;
                device.DeviceModification = DeviceModification.S;
                device.FirmwareVersion = FirmwareVersion.v0213;
                device.ExtBoard = ExtBoard.E031;
                device.Imei = Imei;
                device.ModbusNet = net;
                device.ModbusNetAddress = address;
                session.CommitChanges();
                return (net.Id, building.Id);
            }
        }

        private string[] UnitMessages(ObjectId unitId) =>
            ReadRecords().Where(record => record.UnitId == unitId).Select(record => record.Message).ToArray();

        [Test]
        public void ModbusNetPool_NetOnStandIn_SyncsTheDeviceButItsAuthorisationIsRefusedInDemoMode()
        {
            var (_, unitId) = AddNet(5);
            // The pool uses the server's own handler, so authorisation goes through the licence
            // check, which refuses it without a licence.
            Server.WorkerServiceManagerService.StartWorkerService(WorkerServiceKind.ModbusNetPool);

            string refused = GTLocalizer.GetString(GTStringId.Phrase_ModbusErrorReason_AuthorizationError);
            WaitUntil(() => UnitMessages(unitId).Any(message => message.Contains(refused)), 30, "the refused authorisation");
            Assert.That(Server.ModbusNetPoolService.GetUnitModbusConnectionState(unitId), Is.False);
            Assert.That(StandInLog, Does.Contain("SYN -> SYN-ACK").And.Contains("0101 -> 02"));
        }

        [Test]
        public async Task ModbusNet_PastTheGate_SyncsPollsEventsAndAnswersAStateRequest()
        {
            var (netId, unitId) = AddNet(5);
            // Written before the net connects, so the events step finds content. The test then
            // expects exactly one handler message.
            File.WriteAllText(Path.Combine(StateDir, "events"), "16\n");
            var handler = new Handler(Data, (IServiceIncomingInfoHandler)GetService<IncomingInfoHandler>());
            // A `with` copy of the registered services that differs only in the device-state
            // services, which route through the test handler.
            ModbusNetServices services = GetService<ModbusNetServices>() with
            {
                ModbusDeviceStateServices = new ModbusDeviceStateServices(handler, GetService<IClientInvoker>(), GetService<IServerLogger>())
            };
            var net = new StepNet(netId, Port, GetService<ModbusNetPool>(), services);
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60)))
            {
                try
                {
                    await net.InitialiseAsync(cts.Token);
                    // The tests call each step explicitly, so the expected state after each
                    // numbered step is fixed.
                    await net.StepAsync(cts.Token); // connect
                    Assert.That(net.FsmState, Is.EqualTo(ModbusNetFsmState.Work));
                    await net.StepAsync(cts.Token); // sync and authorisation
                    ModbusDeviceState device = net.GetDeviceState(unitId);
                    Assert.That(device.Connected, Is.True);

                    await net.StepAsync(cts.Token);
                    await net.StepAsync(cts.Token); // events
                    // Exactly one message so far: the events answer.
                    Assert.That(handler.Messages.Single()[0], Is.EqualTo(0x04));
                    Assert.That(ReadRecords().Where(record => record.UnitId == unitId).Select(record => record.RecordType), Does.Contain(RecordType.Arm));

                    // Runs the task directly against this net and device state instead of through
                    // a command queue.
                    var request = new RequestStateTask(new CommandData(new RequestStateCommand(unitId, Transport.ModbusRelays, RemoteCommandPriority.Normal)), net, device);
                    TaskResult result = await request.DoActionAsync(cts.Token);
                    Assert.That(result.EndStatus, Is.EqualTo(TaskEndStatus.Ok));
                    Assert.That(handler.Messages.Last().Length, Is.EqualTo(28));
                    Assert.That(handler.Messages.Last()[0], Is.EqualTo(0x03));
                }
                finally
                {
                    // In finally so the port is released even when an assertion fails.
                    net.Close();
                }
            }
        }

        [Test]
        public async Task ModbusNet_SilentDevice_TimesOutAndLogsTheTimeout()
        {
            // errno is read where the native call's task continues: not on a UI test thread's context
            SynchronizationContext.SetSynchronizationContext(null);
            // Address 6 has no device behind it, so the sync request goes unanswered.
            var (netId, unitId) = AddNet(6);
            var net = new StepNet(netId, Port, GetService<ModbusNetPool>(), GetService<ModbusNetServices>());
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60)))
            {
                try
                {
                    await net.InitialiseAsync(cts.Token);
                    await net.StepAsync(cts.Token); // connect
                    await net.StepAsync(cts.Token); // sync: no answer
                    // After an unanswered sync the net is back in Init.
                    Assert.That(net.FsmState, Is.EqualTo(ModbusNetFsmState.Init));
                }
                finally
                {
                    net.Close();
                }
            }

            string timeout = GTLocalizer.GetString(GTStringId.Phrase_ModbusWriteReadRC_TimeoutExpired);
            // The timeout record is looked for after Close, so logging it does not depend on the
            // net still being open.
            WaitUntil(() => UnitMessages(unitId).Any(message => message.Contains(timeout)), 10, "the logged timeout");
        }
    }
}
