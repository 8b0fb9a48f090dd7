/*
 * The fixture runs the full client main window against an in-process server built by
 * ClientTestHelper and checks two flows. In the first, an alarm added through the server's alarm
 * manager opens the alarm form, is accepted there and is then reset from the unit's context menu.
 * In the second, File › Clean up and Back up write their progress into status bar captions. Both
 * tests go through RunMainForm, whose 200 ms timer calls a step delegate that advances its own
 * stage counter and returns true once it has seen what it waits for. Observed values are kept in
 * locals and asserted only after RunMainForm returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.UnitAlarms;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.UnitAlarms;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// The main window (admin, demo mode) with the server's notifications: an alarm raised through
    /// the server's alarm manager opens the alarm form and is reset from the unit's menu; File ›
    /// Clean up / Back up database show their progress in the status bar.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class AlarmAndUpkeepUiTests
    {
        /// <summary>
        /// A new helper per test gives each test its own server and data folder; TearDown disposes
        /// it, disconnecting the client and restoring the environment variables.
        /// </summary>
        private ClientTestHelper client;

        [SetUp]
        public void SetUp()
        {
            client = new ClientTestHelper();
        }

        [TearDown]
        public void TearDown()
        {
            client.Dispose();
        }

        /// <summary>
        /// Logs in, opens the main window, answers the demo-mode message, runs step on each tick
        /// until it returns true, then closes the window and answers the exit question.
        /// </summary>
        private void RunMainForm(Func<MainForm, Form[], bool> step)
        {
            // Mono's WindowsFormsSynchronizationContext posts through one control, made on the first
            // thread that made a control (in a full run another fixture's worker thread): the
            // server's callbacks reach this window's thread only through a control of its own.
            var invoker = new Control();
            // CreateControl makes the handle on this thread, the one that later runs
            // Application.Run, so work posted through this control runs on the window's thread.
            invoker.CreateControl();
            // The private static field is Mono's; where it is absent GetField returns null and
            // SetValue throws before the window opens.
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, invoker);
            Assert.That(GTClient.Instance.LoginManager.TryLogin("admin", "admin"), Is.Null);
            GTClient.Instance.Start(client.DataSessionProvider);
            var form = GTClient.Instance.MainForm;
            // stage 0 waits for the demo-mode message box, 1 calls step on each tick, 2 closes the
            // window; closing keeps Close from being posted on every tick.
            int stage = 0;
            bool closing = false;
            Exception failure = null;
            // The 60 seconds count from before Application.Run, so startup and the demo-mode
            // message use part of them.
            DateTime deadline = DateTime.Now.AddSeconds(60);
            ClientTestHelper.WhileAnswering(() =>
            {
                Application.Run(form);
                return true;
            }, forms =>
            {
                var messageBox = ClientTestHelper.FindMessageBox(forms);
                if (stage == 0 && messageBox != null)
                {
                    messageBox.DialogResult = DialogResult.OK;
                    stage = 1;
                }
                else if (stage == 1 && messageBox == null && form.Visible)
                {
                    bool done;
                    try
                    {
                        // step runs inside the timer's tick on the window's thread, so it may
                        // touch controls directly.
                        done = step(form, forms);
                        // The deadline is checked only while step keeps returning false, so a step
                        // that finishes late still counts as done.
                        if (!done && DateTime.Now > deadline)
                            throw new TimeoutException("the main window's step did not finish");
                    }
                    catch (Exception e)
                    {
                        // Any exception, the timeout included, moves to stage 2 so the window
                        // still closes; it is rethrown after Shutdown.
                        failure = e;
                        done = true;
                    }
                    if (done)
                        stage = 2;
                }
                else if (stage == 2)
                {
                    // a failed step may leave the alarm form open: accept it, then close the window
                    var alarmForm = forms.OfType<AlarmForm>().FirstOrDefault();
                    if (alarmForm != null)
                    {
                        var accept = ClientTestHelper.FindControl<SimpleButton>(alarmForm, "buttonAccept");
                        ClientTestHelper.Post(accept, () => accept.PerformClick());
                        // Cleared so that a Close posted while the alarm form was open is posted
                        // again once that form is gone.
                        closing = false;
                    }
                    else if (messageBox != null)
                    {
                        // Yes answers the exit question; returning true stops the answering, and
                        // Application.Run returns when the window has closed.
                        messageBox.DialogResult = DialogResult.Yes;
                        return true;
                    }
                    else if (!closing)
                    {
                        closing = true;
                        // Posted rather than called, because Close opens the modal exit question,
                        // which would hold up the timer's handler.
                        ClientTestHelper.Post(form, () => form.Close());
                    }
                }
                return false;
            });
            GTClient.Instance.Shutdown();
            if (failure != null)
                throw new AssertionException("step failed: " + failure, failure);
        }

        /// <summary>
        /// Looks up the field on the runtime type only, so a private field declared in a base class
        /// is not found and GetValue throws.
        /// </summary>
        private static object Private(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// The menu item is matched by the bar item's caption among the second-level items of the
        /// form's MenuStrip; First throws InvalidOperationException if none has that text.
        /// </summary>
        private static void Click(Form form, string barItem)
        {
            var caption = ((BarItem)Private(form, barItem)).Caption;
            var item = form.Controls.OfType<MenuStrip>().SelectMany(strip => strip.Items.OfType<ToolStripMenuItem>())
                .SelectMany(menu => menu.DropDownItems.OfType<ToolStripItem>()).First(i => i.Text == caption);
            ClientTestHelper.Post(form, () => item.PerformClick());
        }

        /// <summary>
        /// A fresh session on each call reads what has been committed since the last one, which
        /// lets the steps poll for new records.
        /// </summary>
        private string[] UnitRecords(ObjectId unitId)
        {
            using (IElementSession session = client.DataSessionProvider.CreateClientSession())
                return session.GetElements<IRecord>().Where(record => record.Unit != null && record.Unit.Id == unitId).Select(record => record.Message).ToArray();
        }

        [Test]
        public void AlarmRaisedOnTheServer_OpensTheAlarmForm_AcceptedThere_ResetFromTheUnitMenu()
        {
            // The building is saved in its own session before the window opens, so the client
            // loads it with the rest of the data.
            ObjectId unitId;
            using (IElementSession session = client.DataSessionProvider.CreateClientSession())
            {
                var building = session.CreateElement<IBuilding>();
                building.Name = "Depot";
                session.CommitChanges();
                unitId = building.Id;
            }
            // The alarm manager is taken from the server's private service provider, so the alarm
            // enters on the server side and reaches the client as a notification.
            var manager = (IUnitAlarmManager)((IServiceProvider)Private(client.Server, "serviceProvider")).GetService(typeof(IUnitAlarmManager));
            // Both log lines are built from the localized formats with the user "admin" and the
            // alarm text, the same values the server is expected to record.
            string accepted = string.Format(GTLocalizer.GetString(GTStringId.LogMsgFmt_UserAcceptedAlarm), "admin", "Input 1 active");
            string reset = string.Format(GTLocalizer.GetString(GTStringId.LogMsgFmt_UserResetAlarm), "admin", "Input 1 active");

            int stage = 0;
            IUnit unit = null;
            string[] alarmTexts = null;
            bool shownInExplorer = false, selected = false, clearedInExplorer = false;
            RunMainForm((form, forms) =>
            {
                switch (stage)
                {
                    case 0:
                        unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                        // AddAlarm runs on a pool thread; its notification reaches this window
                        // only through the invoke control set in RunMainForm.
                        Task.Run(() => manager.AddAlarm(unitId, "Input 1 active", AlarmType.Input));
                        stage = 1;
                        return false;
                    case 1:
                        var alarmForm = forms.OfType<AlarmForm>().FirstOrDefault();
                        if (alarmForm == null)
                            return false;
                        alarmTexts = new[] { "labelUnit", "labelAlarmDescription" }.Select(name => ClientTestHelper.FindControl<LabelControl>(alarmForm, name).Text).ToArray();
                        // The explorer flag and the selection are read while the alarm form is
                        // still open, before the accept clears anything.
                        shownInExplorer = UnitAlarmHelper.GetInputsAlarmsAndAlarmCallsValue(unit);
                        selected = form.Explorer.SelectedUnit?.Id == unitId;
                        var accept = ClientTestHelper.FindControl<SimpleButton>(alarmForm, "buttonAccept");
                        ClientTestHelper.Post(alarmForm, () => accept.PerformClick());
                        stage = 2;
                        return false;
                    case 2:
                        // Waits until the alarm form has closed and the accept record has been
                        // committed before resetting.
                        if (forms.OfType<AlarmForm>().Any() || !UnitRecords(unitId).Contains(accepted))
                            return false;
                        // The unit's DXPopupMenu is turned into a WinForms ContextMenuStrip
                        // through its non-public method so that the reset item can be found by its
                        // localized caption; Single throws if none or several match.
                        var strip = (ContextMenuStrip)typeof(DXPopupMenu).GetMethod("CreateContextMenu", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(unit.GetContextMenu(), null);
                        var item = strip.Items.OfType<ToolStripItem>().Single(i => i.Text == GTLocalizer.GetString(GTStringId.Caption_ResetInputsAlarmsAndAlarmCalls));
                        ClientTestHelper.Post(form, () => item.PerformClick());
                        stage = 3;
                        return false;
                    default:
                        // Polls until the explorer no longer shows the alarm and the reset record
                        // has been committed.
                        clearedInExplorer = !UnitAlarmHelper.GetInputsAlarmsAndAlarmCallsValue(unit);
                        return clearedInExplorer && UnitRecords(unitId).Contains(reset);
                }
            });

            Assert.That(alarmTexts, Is.EqualTo(new[] { string.Format(GTLocalizer.GetString(GTStringId.ALARM_UnitCaption), "1. Depot"), "Input 1 active" }));
            Assert.That(shownInExplorer, Is.True, "alarm shown for the unit");
            Assert.That(selected, Is.True, "unit selected in the explorer");
            Assert.That(clearedInExplorer, Is.True, "alarm gone after the reset");
            // An exact match: the accept record before the reset record, and no other records for
            // the unit.
            Assert.That(UnitRecords(unitId), Is.EqualTo(new[] { accepted, reset }));
        }

        [Test]
        public void FileMenu_CleanUpAndBackUp_ShowTheirProgressInTheStatusBarUntilDone()
        {
            // Seven records dated 51 to 57 days back (i = 1 gives −51, i = 7 gives −57) go
            // straight into the SQLite file; the purge caption is expected to count all 7.
            Server.UpkeepServer.Execute(AppHelper.GetDatabaseFullPath("GuardTracker.db"),
                "INSERT INTO XPRecord (TimeStamp, Message, RecordType, Hidden, ExtUnread, OptimisticLockField) VALUES (?, 'old', 0, 0, 0, 0)",
                Enumerable.Range(1, 7).Select(i => new object[] { DateTime.Now.AddDays(-50 - i) }).ToArray());
            var purgeTexts = new List<string>();
            var backupTexts = new List<string>();

            int stage = 0;
            RunMainForm((form, forms) =>
            {
                switch (stage)
                {
                    case 0:
                        // Each handler stores what the status bar item shows at the moment of the
                        // event, giving the sequence of captions the user would see.
                        GTClient.Instance.DatabasePurgerCallback.DatabasePurgerStateChanged += (s, e) => purgeTexts.Add(((BarItem)Private(form, "barStaticItemDatabasePurger")).Caption);
                        GTClient.Instance.DatabaseBackuperCallback.DatabaseBackupProgressChanged += (s, e) => backupTexts.Add(((BarItem)Private(form, "barStaticItemDatabaseBackupProgress")).Caption);
                        Click(form, "biPurgeDB");
                        stage = 1;
                        return false;
                    case 1:
                        // An empty caption marks the end of the purge; with no event yet
                        // LastOrDefault is null, which also keeps the step waiting.
                        if (purgeTexts.LastOrDefault() != string.Empty)
                            return false;
                        // The backup starts only once the purge has finished, so the two captions
                        // never change at the same time.
                        Click(form, "biBackupDB");
                        stage = 2;
                        return false;
                    default:
                        return backupTexts.LastOrDefault() == string.Empty;
                }
            });

            // Exactly two captions: the count of 7 records, then empty.
            Assert.That(purgeTexts, Is.EqualTo(new[] { string.Format(GTLocalizer.GetString(GTStringId.Caption_CleanupStatusBarFormat), 7), string.Empty }));
            string backupFormat = GTLocalizer.GetString(GTStringId.CaptionFormat_DatabaseBackupProgress);
            // At least one progress caption must come before the final empty one.
            Assert.That(backupTexts.Count, Is.GreaterThan(1));
            // Compares only the literal text before the first placeholder, because the numbers
            // differ from one event to the next; a format without '{' makes IndexOf return −1 and
            // Substring throw.
            Assert.That(backupTexts.Take(backupTexts.Count - 1), Is.All.StartsWith(backupFormat.Substring(0, backupFormat.IndexOf('{'))));
            Assert.That(backupTexts.Last(), Is.Empty);
        }
    }
}
