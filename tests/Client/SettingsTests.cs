/*
 * Drives the settings dialog end to end against a helper-provided server and database. Each test
 * gets a fresh ClientTestHelper and shuts the client singleton down afterwards, and one-time setup
 * gives the test domain an entry assembly. Forms are answered through a step counter: each
 * callback inspects the open forms, acts only when the form expected for the current step is
 * present, then advances. This handles message boxes, the settings dialog and the command builder
 * in the order they appear. Results are checked by reading the stored ServerConfig back from the
 * database and, for HTTP, the server's live state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Settings;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// Tools › Settings on the running client: the pages show the server config, OK stores it through
    /// ConfigService (read back from the database) and the main window restarts the HTTP server.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class SettingsTests
    {
        private ClientTestHelper client;

        [OneTimeSetUp]
        public void OneTimeSetUp()
        {
            // The general page lists the languages beside the program's exe (Assembly.GetEntryAssembly);
            // the runner's test domain has no entry assembly until one is executed in it, so a
            // program without languages of its own is run once.
            if (Assembly.GetEntryAssembly() != null)
                return;
            // Emits a minimal exe whose Main only returns, into a new temp folder named with a
            // fresh Guid so separate runs use separate folders.
            var name = new AssemblyName("SettingsTestsEntry");
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gt-entry-" + Guid.NewGuid().ToString("N"))).FullName;
            // Save access is needed because the assembly is written to disk and then executed from
            // that file.
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, folder);
            var program = assembly.DefineDynamicModule(name.Name, name.Name + ".exe").DefineType("Program");
            var main = program.DefineMethod("Main", MethodAttributes.Static | MethodAttributes.Public, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(OpCodes.Ret);
            program.CreateType();
            // The entry point must be set before Save so the written exe has one for
            // ExecuteAssembly to run.
            assembly.SetEntryPoint(main);
            assembly.Save(name.Name + ".exe");
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(folder, name.Name + ".exe"));
        }

        [SetUp]
        public void SetUp()
        {
            // A fresh helper per test, because tests change the stored config. TearDown shuts down
            // the client each test starts before disposing the helper.
            client = new ClientTestHelper();
        }

        [TearDown]
        public void TearDown()
        {
            GTClient.Instance.Shutdown();
            client.Dispose();
        }

        /// <summary>
        /// Opens a new session, takes the single IServerConfigData element and deserializes its
        /// bytes. Single fails the test if there is none or more than one.
        /// </summary>
        private ServerConfig ReadStoredConfig()
        {
            using (IElementSession session = client.DataSessionProvider.CreateClientSession())
                return DataContractSerializeHelper<ServerConfig>.DeserializeFromArray(session.GetElements<IServerConfigData>().Single().Data);
        }

        /// <summary>
        /// Searches every tool strip under the parent, including nested drop-down items, for an
        /// exact text match. First throws when nothing matches.
        /// </summary>
        private static ToolStripItem FindMenuItem(Control parent, string text)
        {
            return AllControls(parent).OfType<ToolStrip>()
                .SelectMany(strip => strip.Items.Cast<ToolStripItem>().SelectMany(AllItems))
                .First(item => item.Text == text);
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control control)
        {
            // Yields the control itself, then each of its descendants recursively, depth-first.
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(AllControls));
        }

        private static System.Collections.Generic.IEnumerable<ToolStripItem> AllItems(ToolStripItem item)
        {
            var children = item is ToolStripDropDownItem dropDown ? dropDown.DropDownItems.Cast<ToolStripItem>() : Enumerable.Empty<ToolStripItem>();
            // Only drop-down items have children. Any other item yields just itself.
            return new[] { item }.Concat(children.SelectMany(AllItems));
        }

        private static int FreePort()
        {
            // Port 0 makes the OS pick a free loopback port. The listener is stopped at once so
            // the port can be handed to the HTTP server settings.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Test]
        public void ServerPage_ShowsStoredConfig_OkStoresHttpPortThroughConfigService_HttpServerRestartsOnIt()
        {
            // Seeds a notify address and port through ConfigService before the client starts, so
            // the page has to show 60123 from storage.
            var config = client.Server.ConfigService.GetServerConfig();
            config.HttpServerConfig.NotifyIP = "127.0.0.1";
            config.HttpServerConfig.NotifyPort = 60123;
            client.Server.ConfigService.SetServerConfig(config);
            int port = FreePort();

            Assert.That(GTClient.Instance.LoginManager.TryLogin("admin", "admin"), Is.Null);
            GTClient.Instance.Start(client.DataSessionProvider);
            var form = GTClient.Instance.MainForm;
            // step drives the callback below as a state machine. shownNotifyPort and clock are
            // written inside the callback and read after the message loop ends.
            var step = 0;
            decimal shownNotifyPort = 0;
            var clock = Stopwatch.StartNew();
            ClientTestHelper.WhileAnswering(() =>
            {
                // Application.Run blocks in the main form's message loop until the form closes, so
                // every later step happens inside the answering callback.
                Application.Run(form);
                return true;
            }, forms =>
            {
                var messageBox = ClientTestHelper.FindMessageBox(forms);
                var settings = forms.OfType<FormSettings>().FirstOrDefault();
                switch (step)
                {
                    case 0:
                        // the demo-mode message of OnLoad
                        if (messageBox == null)
                            return false;
                        // Setting DialogResult on a modal form closes it.
                        messageBox.DialogResult = DialogResult.OK;
                        step = 1;
                        return false;
                    case 1:
                        // Waits until the box has gone and the main window is visible before
                        // opening Settings from its menu.
                        if (messageBox != null || !form.Visible)
                            return false;
                        step = 2;
                        // The click is posted to the form rather than made inline, so the modal
                        // dialog it opens runs from the form's loop and not inside this callback.
                        ClientTestHelper.Post(form, () => FindMenuItem(form, "Settings").PerformClick());
                        return false;
                    case 2:
                        if (settings == null)
                            return false;
                        var page = ClientTestHelper.FindControl<ServerSettings>(settings, "serverSettings1");
                        // Read before anything on the page changes, so it reflects what the page
                        // loaded from the stored config.
                        shownNotifyPort = ClientTestHelper.FindControl<SpinEdit>(page, "spinNotifyPort").Value;
                        ClientTestHelper.FindControl<CheckEdit>(page, "checkEditHttpServerEnabled").Checked = true;
                        ClientTestHelper.FindControl<SpinEdit>(page, "spinEditHttpServerPort").Value = port;
                        step = 3;
                        // The clock is restarted just before OK, so step 3's 20-second limit
                        // covers only the save and the HTTP restart.
                        clock.Restart();
                        ClientTestHelper.FindControl<SimpleButton>(settings, "buttonOk").PerformClick();
                        return false;
                    case 3:
                        var http = client.Server.HttpServerService.GetHttpServerStateInfo();
                        // Keeps waiting while the dialog is still open or the HTTP server is not
                        // yet running on the new port. After 20 seconds it moves on anyway, and
                        // the asserts below report the state found.
                        if ((settings != null || http.State != WorkerServiceState.Running || http.Port != port) && clock.Elapsed.TotalSeconds < 20)
                            return false;
                        step = 4;
                        // Closing the main form raises the exit question that the default case
                        // answers.
                        ClientTestHelper.Post(form, () => form.Close());
                        return false;
                    default:
                        // the exit question
                        if (messageBox == null)
                            return false;
                        // Yes lets the main form close, which ends Application.Run. Returning true
                        // ends the answering.
                        messageBox.DialogResult = DialogResult.Yes;
                        return true;
                }
            });

            // The HTTP state is read after the main loop has ended and before TearDown shuts the
            // client down.
            var httpState = client.Server.HttpServerService.GetHttpServerStateInfo();
            var stored = ReadStoredConfig();
            // SpinEdit.Value is a decimal, and NUnit compares it numerically with the int 60123.
            Assert.That(shownNotifyPort, Is.EqualTo(60123), "the page shows the stored notify port");
            Assert.That(stored.HttpServerConfig.Enabled, Is.True);
            Assert.That(stored.HttpServerConfig.Port, Is.EqualTo(port));
            // The notify port must survive the save unchanged, although the test edited only the
            // HTTP fields.
            Assert.That(stored.HttpServerConfig.NotifyPort, Is.EqualTo(60123));
            Assert.That(httpState.State, Is.EqualTo(WorkerServiceState.Running));
            Assert.That(httpState.Port, Is.EqualTo(port));
        }

        [Test]
        public void SoundsPage_EntryTickedOffWhileAnotherIsSelected_OkStoresItForThatEntry()
        {
            // The dialog is shown modally inside WhileAnswering, and its ShowDialog result becomes
            // result.
            GTClient.Instance.Start(client.DataSessionProvider);
            var result = ClientTestHelper.WhileAnswering(() =>
            {
                using (var settings = new FormSettings())
                    return settings.ShowDialog();
            }, forms =>
            {
                var settings = forms.OfType<FormSettings>().FirstOrDefault();
                if (settings == null)
                    return false;
                // the first entry (inputs alarm) is selected; the fourth (battery low) is ticked off
                ClientTestHelper.FindControl<CheckedListBoxControl>(settings, "listSounds").SetItemChecked(3, false);
                ClientTestHelper.FindControl<SimpleButton>(settings, "buttonOk").PerformClick();
                return true;
            });

            var sounds = GTClient.Instance.Config.Settings.Sound;
            Assert.That(result, Is.EqualTo(DialogResult.OK));
            // The unticked fourth entry must end up disabled while the selected first entry stays
            // enabled, so the tick is stored for the entry it belongs to and not for the selected
            // one.
            Assert.That(sounds.GetSoundConfig(SoundId.BatteryLowAlarm).Enabled, Is.False);
            Assert.That(sounds.GetSoundConfig(SoundId.InputsAlarm).Enabled, Is.True);
        }

        [Test]
        public void BackupPeriodTypedAtItsMinimum_AutopollPatternCommandFromItsBuilder_OkStoresThem()
        {
            GTClient.Instance.Start(client.DataSessionProvider);
            // Three steps: edit the pages and open the builder, execute the builder, then press OK
            // once the builder has closed.
            var step = 0;
            decimal shownBackupPeriod = 0;
            var result = ClientTestHelper.WhileAnswering(() =>
            {
                using (var settings = new FormSettings())
                    return settings.ShowDialog();
            }, forms =>
            {
                var settings = forms.OfType<FormSettings>().FirstOrDefault();
                var builder = forms.OfType<BuilderForm>().FirstOrDefault();
                switch (step)
                {
                    case 0:
                        if (settings == null)
                            return false;
                        // "Back up every" opens at its minimum, 1 day; 3 is typed into it
                        var backupPeriod = ClientTestHelper.FindControl<SpinEdit>(settings, "spinEditDbBackupPeriod");
                        shownBackupPeriod = backupPeriod.Value;
                        // The text is set on the inner NumericUpDown to mimic typing rather than
                        // assigning Value. shownBackupPeriod was captured first so the opening
                        // value can be checked.
                        backupPeriod.Controls.OfType<NumericUpDown>().Single().Text = "3";
                        ClientTestHelper.FindControl<XtraTabControl>(settings, "tabControl").SelectedTabPage =
                            ClientTestHelper.FindControl<XtraTabPage>(settings, "tabPageAutopoll");
                        ClientTestHelper.FindControl<CheckEdit>(settings, "checkEditEnabled").Checked = true;
                        // The value 7 is asserted below as 7 minutes of AutopollPeriod.
                        ClientTestHelper.FindControl<SpinEdit>(settings, "spinEditPeriod").Value = 7;
                        // the fifth type: synchronize time
                        ClientTestHelper.FindControl<ComboBoxEdit>(settings, "comboBoxCommandType").SelectedIndex = 4;
                        var add = ClientTestHelper.FindControl<SimpleButton>(settings, "buttonAdd");
                        step = 1;
                        // Posted, so the builder the click opens appears on a later callback and
                        // is handled in step 1.
                        ClientTestHelper.Post(settings, () => add.PerformClick());
                        return false;
                    case 1:
                        if (builder == null)
                            return false;
                        // Executing the builder adds the pattern command, and step 2 then waits
                        // for the builder to close.
                        ClientTestHelper.FindControl<SimpleButton>(builder, "buttonExecute").PerformClick();
                        step = 2;
                        return false;
                    default:
                        // OK is pressed only once the builder has gone and the settings dialog is
                        // still open.
                        if (builder != null || settings == null)
                            return false;
                        ClientTestHelper.FindControl<SimpleButton>(settings, "buttonOk").PerformClick();
                        return true;
                }
            });

            // stored comes from one read of the config, and the backup period below from a second
            // read of the same stored element.
            var stored = ReadStoredConfig().AutopollConfig;
            Assert.That(result, Is.EqualTo(DialogResult.OK));
            Assert.That(shownBackupPeriod, Is.EqualTo(1));
            // The 3 typed into the day spin must be stored as a 3-day TimeSpan.
            Assert.That(ReadStoredConfig().DatabaseSrvConfig.BackupPeriod.TotalDays, Is.EqualTo(3));
            Assert.That(stored.AutopollEnabled, Is.True);
            Assert.That(stored.AutopollPeriod.TotalMinutes, Is.EqualTo(7));
            // Exactly one pattern command must be stored, of the type picked at combo index 4,
            // with Auto priority.
            Assert.That(stored.PatternCommands.Select(command => command.Type), Is.EqualTo(new[] { RemoteCommandType.SyncTime }));
            Assert.That(stored.PatternCommands[0].Priority, Is.EqualTo(RemoteCommandPriority.Auto));
        }
    }
}
