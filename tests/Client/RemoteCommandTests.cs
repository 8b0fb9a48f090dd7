/*
 * Drives the client's remote-command dialogs against the in-process server and client that
 * ClientTestHelper starts anew for each test. SetUp saves four units through the data editor's
 * path and reloads them into the client's object manager. Each test opens a builder dialog through
 * RemoteCommandBuilder, and Answer fills it and presses Execute from a timer while the dialog's
 * modal loop runs. Queued then reads the server's queue back. The first test checks every command
 * type's dialog; the second checks the queue operations (cancel, fail, retry, remove), and the STA
 * apartment is what WinForms dialogs need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Commands.Remote.Builders.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// Remote commands as the unit menu issues them: RemoteCommandBuilder opens the builder dialog of the
    /// command type for the units, the dialog is filled and sent, and the server's RemoteCommandManager
    /// queues what it built. Units are added through the data editor's path (BeginUpdateDataModel, commit,
    /// EndUpdateDataModel) and loaded by the client's object manager.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class RemoteCommandTests
    {
        /// <summary>
        /// One helper per test, created in SetUp and disposed in TearDown, so each test gets its
        /// own empty data folder and a freshly started server.
        /// </summary>
        private ClientTestHelper client;
        /// <summary>
        /// The client's own unit objects, found by name after LoadObjects; their Id is the key the
        /// server's queue uses.
        /// </summary>
        private IUnit tracker, zones, unit706, relay;

        [SetUp]
        public void SetUp()
        {
            client = new ClientTestHelper();
            // The data model update must be open before the session commits and closed after it,
            // in the same order as ClientTestHelper.CreateUnits.
            client.Server.DataEditorService.BeginUpdateDataModelAsync().GetAwaiter().GetResult();
            using (IElementSession session = client.DataSessionProvider.CreateClientSession())
            {
                // The four units differ in device type, modification and firmware, so their
                // dialogs offer different inputs; "tracker" is the only vehicle (see AddUnit).
                AddUnit(session, "tracker", DeviceType.CCU6225, DeviceModification.G, FirmwareVersion.v0612);
                AddUnit(session, "zones", DeviceType.CCU6225, DeviceModification.MZ, FirmwareVersion.v0506);
                AddUnit(session, "706", DeviceType.CCU706, null, null);
                AddUnit(session, "relay", DeviceType.CCU825, DeviceModification.B, FirmwareVersion.v0213);
                session.CommitChanges();
            }
            client.Server.DataEditorService.EndUpdateDataModel();
            // Without this reload the client would not hold the committed units and Find's Single
            // would throw; Single also throws if two units share a name.
            GTClient.Instance.ObjectManager.LoadObjects();
            IUnit Find(string name) => GTClient.Instance.ObjectManager.Units.Single(unit => unit.Name == name);
            tracker = Find("tracker");
            zones = Find("zones");
            unit706 = Find("706");
            relay = Find("relay");
        }

        [TearDown]
        public void TearDown()
        {
            // The dialogs left the thread's WinForms context current; the server's close must not wait on it.
            SynchronizationContext.SetSynchronizationContext(null);
            // Disconnects the client, closes the server, restores HOME and the XDG variables and
            // deletes the data folder, ignoring an IOException on the delete.
            client.Dispose();
        }

        private static void AddUnit(IElementSession session, string name, DeviceType type, DeviceModification? modification, FirmwareVersion? firmware)
        {
            // Only the name "tracker" makes a vehicle; every other name makes a building.
            IUnit unit = name == "tracker" ? (IUnit)session.CreateElement<IVehicle>() : session.CreateElement<IBuilding>();
            unit.Name = name;
            unit.Device.DeviceType = type;
            // A null modification or firmware leaves whatever the new element holds, as for "706".
            if (modification != null)
                unit.Device.DeviceModification = modification.Value;
            if (firmware != null)
                unit.Device.FirmwareVersion = firmware.Value;
            // The IMEI and mobile number end with the last digit of the unit's number: a unit
            // numbered 12 gets the IMEI ending in 2 and the number ending in 2.
            unit.Device.Imei = "35693803564380" + unit.Number % 10;
            unit.Device.MobileNumber = "+7916123456" + unit.Number % 10;
        }

        private RemoteCommand[] Queued(IUnit unit)
        {
            // true lists the commands still queued; false, as Failed() in the second test uses it,
            // lists the failed ones.
            return client.Server.RemoteCommandService.GetRemoteCommands(unit.Id, true).Select(info => info.Command).ToArray();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return ClientTestHelper.FindControl<T>(form, name);
        }

        private static ComboBoxEdit[] Editors(Form form)
        {
            // The combo boxes of panelInputs in the panel's order; the LockInputs case shows
            // editor i standing for input i+1.
            return Find<Control>(form, "panelInputs").Controls.OfType<ComboBoxEdit>().ToArray();
        }

        private static void SetTransport(Form form, Transport transport)
        {
            // Changes the delivery transport through the dialog's own selector, as a user would.
            Find<ComboBoxTransportSelector>(form, "comboBoxDeliveryTransportSelector").Transport = transport;
        }

        /// <summary>
        /// Runs the dialog opened by open: fill sets its inputs, then Execute is pressed; with fill returning
        /// false the dialog is cancelled. Returns whether Execute was enabled as the dialog opened.
        /// </summary>
        private static bool Answer(Action open, Func<Form, bool> fill)
        {
            // enabled and error are set from the timer's handler, which runs on this thread while
            // open() blocks in the dialog's modal loop.
            bool enabled = false;
            Exception error = null;
            ClientTestHelper.WhileAnswering(() =>
            {
                open();
                return true;
            }, forms =>
            {
                // Until a builder dialog is visible the handler returns false, so the timer looks
                // again 200 ms later.
                var form = forms.OfType<BuilderForm>().FirstOrDefault();
                if (form == null)
                    return false;
                try
                {
                    // Read before fill touches the dialog, so it reports Execute's state as the
                    // dialog opened.
                    enabled = Find<SimpleButton>(form, "buttonExecute").Enabled;
                    if (fill(form))
                    {
                        Find<SimpleButton>(form, "buttonExecute").PerformClick();
                        return true;
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
                // Reached when fill returns false or throws: cancelling closes the dialog, so
                // open() returns and the modal loop ends before the error is rethrown below.
                form.DialogResult = DialogResult.Cancel;
                return true;
            });
            if (error != null)
                throw error;
            return enabled;
        }

        /// <summary>
        /// The text the GSM task of the command sends as a legacy SMS.
        /// </summary>
        private static string SmsText(RemoteCommand command)
        {
            // Builds the GSM task for a clone of the command and calls its non-public
            // GetSmsDataLegacy by reflection; if no such method exists, GetMethod returns null and
            // Invoke throws NullReferenceException.
            var task = ExternalTaskFactory.CreateTask(new RemoteCommandData(null, command.Clone(), null), null);
            return (string)task.GetType().GetMethod("GetSmsDataLegacy", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(task, null);
        }

        [Test]
        public void BuilderFactory_EachCommandType_QueuesTheCommandItsDialogBuilds()
        {
            // Each case holds the command type, the units it is issued for, how to fill the dialog
            // and a check on the commands it added.
            var cases = new List<Tuple<RemoteCommandType, IUnit[], Func<Form, bool>, Action<RemoteCommand[]>>>();
            void Case(RemoteCommandType type, IUnit[] units, Func<Form, bool> fill, Action<RemoteCommand[]> check) =>
                cases.Add(Tuple.Create(type, units, fill, check));
            // Presses Execute with the dialog's defaults.
            Func<Form, bool> send = form => true;

            // With the defaults, arming the tracker is delivered over CSD.
            Case(RemoteCommandType.ArmUnit, new[] { tracker }, send, c => Assert.That(c[0], Is.TypeOf<ArmUnitCommand>().And.Property("DeliveryTransport").EqualTo(Transport.CSD)));
            // Issued for two units, the dialog queues one command per unit, so two in all.
            Case(RemoteCommandType.DisarmUnit, new[] { tracker, unit706 }, form => { SetTransport(form, Transport.SMS); return true; }, c => Assert.That(c, Has.Length.EqualTo(2).And.All.TypeOf<DisarmUnitCommand>()));
            Case(RemoteCommandType.ArmDisarmPartitions, new[] { zones }, form => { Find<SimpleButton>(form, "simpleButtonArmAll").PerformClick(); return true; },
                c => Assert.That(c[0], Is.TypeOf<ArmDisarmPartitionsCommand>()));
            Case(RemoteCommandType.RequestState, new[] { tracker }, send, c => Assert.That(c[0], Is.TypeOf<RequestStateCommand>()));
            Case(RemoteCommandType.RequestLocation, new[] { tracker }, send, c => Assert.That(c[0], Is.TypeOf<RequestLocationCommand>()));
            Case(RemoteCommandType.RequestTrack, new[] { tracker }, send, c => Assert.That(c[0], Is.TypeOf<RequestTrackCommand>()));
            Case(RemoteCommandType.ControlOutputs, new[] { tracker }, form => { Find<SimpleButton>(form, "simpleButtonOnAll").PerformClick(); return true; },
                c => Assert.That(c[0], Is.TypeOf<ControlOutputsCommand>()));
            Case(RemoteCommandType.TestVoiceCall, new[] { tracker }, send, c => Assert.That(c[0].DeliveryTransport, Is.EqualTo(Transport.VoiceCall)));
            Case(RemoteCommandType.EnableAutotracking, new[] { tracker }, form => { Find<ComboBoxEdit>(form, "comboBoxTransport").SelectedIndex = 1; return true; }, c =>
            {
                Assert.That(((EnableAutotrackingCommand)c[0]).Transport, Is.EqualTo(Transport.CSD));
                Assert.That(SmsText(c[0]), Is.EqualTo("GPSMOD ON !"), "reporting over CSD, as the GSM task encodes it");
            });
            Case(RemoteCommandType.DisableAutotracking, new[] { tracker }, send, c => Assert.That(c[0], Is.TypeOf<DisableAutotrackingCommand>()));
            Case(RemoteCommandType.SetAutotrackingPeriod, new[] { tracker }, form =>
            {
                Find<ComboBoxEdit>(form, "comboBoxEnable").SelectedIndex = 1;
                Find<SpinEdit>(form, "spinEditPeriod").Value = 5;
                Find<ComboBoxEdit>(form, "comboBoxTimeUnits").SelectedIndex = 2;
                return true;
            }, c =>
            {
                var command = (SetAutotrackingPeriodCommand)c[0];
                Assert.That(new object[] { command.Enable, command.Transport, command.Period.Value, command.Period.TimeUnits }, Is.EqualTo(new object[] { true, Transport.SMS, 5, TimeUnits.Hour }));
                Assert.That(SmsText(command), Is.EqualTo("GPSSMS ON ! GPSSMS 05H"));
            });
            Case(RemoteCommandType.SetRegistratorPeriod, new[] { tracker }, form =>
            {
                Find<SpinEdit>(form, "spinEditPeriod").Value = 10;
                Find<ComboBoxEdit>(form, "comboBoxTimeUnits").SelectedIndex = 1;
                return true;
            }, c => Assert.That(new object[] { ((SetRegistratorPeriodCommand)c[0]).Period, ((SetRegistratorPeriodCommand)c[0]).TimeUnits }, Is.EqualTo(new object[] { 10, RegistratorTimeUnits.Min })));
            Case(RemoteCommandType.DisableRegistrator, new[] { tracker }, send, c => Assert.That(c[0], Is.TypeOf<DisableRegistratorCommand>()));
            Case(RemoteCommandType.SyncTime, new[] { tracker }, send, c => Assert.That(c[0], Is.TypeOf<SyncTimeCommand>()));
            // The configuration download for "706" is delivered over TCP.
            Case(RemoteCommandType.DownloadConfiguration, new[] { unit706 }, send, c => Assert.That(c[0].DeliveryTransport, Is.EqualTo(Transport.TCP)));
            // no file opened: the update dialogs refuse to send
            Case(RemoteCommandType.UpdateFirmware, new[] { unit706 }, form => false, c => Assert.That(c, Is.Empty));
            Case(RemoteCommandType.UpdateConfiguration, new[] { unit706 }, form => false, c => Assert.That(c, Is.Empty));
            Case(RemoteCommandType.LockInputs, new[] { tracker }, form =>
            {
                Editors(form)[1].SelectedIndex = 1;
                Editors(form)[2].SelectedIndex = 2;
                return true;
            }, c => Assert.That(new[] { ((LockInputsCommand)c[0]).InputNumbersLock, ((LockInputsCommand)c[0]).InputNumbersUnlock }, Is.EqualTo(new[] { new[] { 2 }, new[] { 3 } })));
            Case(RemoteCommandType.RequestInputsState, new[] { tracker }, form =>
            {
                // Checking the fourth check box (index 3) requests the state of input 4.
                Find<Control>(form, "panelInputs").Controls.OfType<CheckEdit>().ElementAt(3).Checked = true;
                return true;
            }, c => Assert.That(((RequestInputsStateCommand)c[0]).InputNumbers, Is.EqualTo(new[] { 4 })));
            Case(RemoteCommandType.RequestConfiguratorAccess, new[] { relay }, send, c => Assert.That(c[0], Is.TypeOf<RequestConfiguratorAccessCommand>()));

            // Sending waits for a required choice (nothing chosen, no file opened).
            var refusedAtOpen = new[] { RemoteCommandType.ArmDisarmPartitions, RemoteCommandType.ControlOutputs, RemoteCommandType.UpdateFirmware,
                RemoteCommandType.UpdateConfiguration, RemoteCommandType.LockInputs, RemoteCommandType.RequestInputsState };
            foreach (var item in cases)
            {
                // Counts each unit's queue first; Skip(before[unit]) below then takes only the
                // commands this case added, which relies on new commands joining the end of the
                // queue.
                var before = item.Item2.ToDictionary(unit => unit, unit => Queued(unit).Length);
                bool enabled = Answer(() => RemoteCommandBuilder.ExecuteCommand(item.Item1, item.Item2), item.Item3);
                // Only the types in refusedAtOpen open with Execute disabled; the others can be
                // sent as opened.
                Assert.That(enabled, Is.EqualTo(!refusedAtOpen.Contains(item.Item1)), item.Item1 + ": Execute enabled as opened");
                var added = item.Item2.SelectMany(unit => Queued(unit).Skip(before[unit])).ToArray();
                Assert.That(added.All(command => command.Type == item.Item1), Is.True, item.Item1.ToString());
                // an autopoll pattern is queued as a clone of the command
                Assert.That(added.Select(command => command.Clone().Type), Is.All.EqualTo(item.Item1), item.Item1 + ": Clone");
                item.Item4(added);
            }

            // No device has radio silence, so only the template a setting builds (no units) has it.
            RemoteCommand radioSilence = null;
            // BuildCommand with no units hands the command back instead of queueing it; choice 3
            // of comboBoxTime gives 15 minutes.
            Answer(() => radioSilence = RemoteCommandBuilder.BuildCommand(RemoteCommandType.RadioSilence, RemoteCommandPriority.Auto, null),
                form => { Find<ComboBoxEdit>(form, "comboBoxTime").SelectedIndex = 3; return true; });
            Assert.That(((RadioSilenceCommand)radioSilence).Time, Is.EqualTo(RadioSilenceTime.m15));
            // A template built without units carries ObjectId.DontCare as its unit.
            Assert.That(radioSilence.UnitId, Is.EqualTo(ObjectId.DontCare));
        }

        [Test]
        public void RemoteCommandManager_QueuedCommands_SamePatternFound_CancelFailRetryDelete()
        {
            // The same object as service, cast to call IsSameCommandQueued and UnlockCommand on
            // the manager itself.
            var manager = (RemoteCommandManager)client.Server.RemoteCommandService;
            var service = client.Server.RemoteCommandService;
            // RequestState twice, then SyncTime and DisableRegistrator, each sent with the
            // dialog's defaults.
            foreach (var type in new[] { RemoteCommandType.RequestState, RemoteCommandType.RequestState, RemoteCommandType.SyncTime, RemoteCommandType.DisableRegistrator })
                Answer(() => RemoteCommandBuilder.ExecuteCommand(type, new[] { tracker }), form => true);
            var queued = Queued(tracker);
            Assert.That(queued.Select(command => command.Type), Is.EqualTo(new[] { RemoteCommandType.RequestState, RemoteCommandType.RequestState, RemoteCommandType.SyncTime, RemoteCommandType.DisableRegistrator }),
                "a user's same command is queued again, not replaced");

            // the autopoll's rule: a pattern equal to a queued command is not queued again
            RemoteCommand pattern = null;
            // A pattern set to CSD equals the tracker's queued RequestState commands; switching it
            // to SMS below makes it differ, so the transport takes part in the comparison.
            Answer(() => pattern = RemoteCommandBuilder.BuildCommand(RemoteCommandType.RequestState, RemoteCommandPriority.User, null),
                form => { SetTransport(form, Transport.CSD); return true; });
            Assert.That(manager.IsSameCommandQueued(tracker.Id, pattern), Is.True);
            Assert.That(manager.IsSameCommandQueued(unit706.Id, pattern), Is.False);
            pattern.DeliveryTransport = Transport.SMS;
            Assert.That(manager.IsSameCommandQueued(tracker.Id, pattern), Is.False);

            // Cancelling queued[0] leaves the other three in their order.
            service.CancelQueuedRemoteCommand(tracker.Id, queued[0].Id);
            Assert.That(Queued(tracker).Select(command => command.Id), Is.EqualTo(queued.Skip(1).Select(command => command.Id)));

            // an executor that failed (none runs in demo mode) hands its command to the failed list
            foreach (var command in queued.Skip(1))
                manager.UnlockCommand(command, UnlockCommandStatus.Failed);
            // After UnlockCommand with Failed, the three remaining commands leave the queue and
            // appear in this list in the same order.
            RemoteCommandInfo[] Failed() => service.GetRemoteCommands(tracker.Id, false);
            Assert.That(Queued(tracker), Is.Empty);
            Assert.That(Failed().Select(info => info.Command.Id), Is.EqualTo(queued.Skip(1).Select(command => command.Id)));

            // The retried command keeps its Id and is back in the Queued state, leaving queued[2]
            // and queued[3] as the two failed ones.
            service.ExecuteFailedRemoteCommandAgain(tracker.Id, queued[1].Id);
            var again = service.GetRemoteCommands(tracker.Id, true).Single();
            Assert.That(again.Command.Id, Is.EqualTo(queued[1].Id));
            Assert.That(again.State.FsmState, Is.EqualTo(RemoteCommandFsmState.Queued));
            Assert.That(Failed(), Has.Length.EqualTo(2));

            // Removing queued[2] leaves only queued[3] failed.
            service.RemoveFailedRemoteCommand(tracker.Id, queued[2].Id);
            Assert.That(Failed().Single().Command.Id, Is.EqualTo(queued[3].Id));
            // The retried command fails again, so RemoveAllFailedRemoteCommands below has two
            // commands to clear.
            manager.UnlockCommand(again.Command, UnlockCommandStatus.Failed);
            service.RemoveAllFailedRemoteCommands(tracker.Id);
            Assert.That(Failed(), Is.Empty);

            // Two RequestState commands for the tracker and one for "706"; cancelling all of the
            // tracker's must leave the other unit's queue as it is.
            foreach (var unit in new[] { tracker, tracker, unit706 })
                Answer(() => RemoteCommandBuilder.ExecuteCommand(RemoteCommandType.RequestState, new[] { unit }), form => true);
            service.CancelAllQueuedRemoteCommands(tracker.Id);
            Assert.That(Queued(tracker), Is.Empty);
            Assert.That(Queued(unit706), Has.Length.EqualTo(1), "other units keep their queue");
        }
    }
}
