/*
 * Runs the data editor against a real database file, created per test under a temporary XDG data
 * home that TearDown restores and deletes. RunEditor opens the launcher on a client session, lets
 * a test delegate add or change elements through the editor's tabs, presses OK and answers message
 * boxes. When the launcher returns true, it records the database's vehicle count and then commits
 * the session. Tests open server sessions to check what was stored, and exceptions on the UI
 * thread are collected through Application.ThreadException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using NUnit.Framework;
using RalleLor.GuardTracker.Common.DataEditor;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor;
using RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor;
using RalleLor.GuardTracker.Data.DatabaseService;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Tests.Client;

namespace RalleLor.GuardTracker.Tests.Data
{
    /// <summary>
    /// The data editor as MainForm.ShowDataEditor opens it: DataEditorLauncher over a client session of the
    /// database, the editor's tabs used through their Add buttons and current elements, closed with OK
    /// (and its question) or Cancel; the caller's session is then committed as MainForm does.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class DataEditorLauncherTests
    {
        private string dataHome;
        private string savedDataHome;
        private DataSessionProvider provider;
        /// <summary>
        /// Filled by OnThreadException and asserted empty at the end of the first test.
        /// </summary>
        private readonly List<Exception> uiErrors = new List<Exception>();
        /// <summary>
        /// Stays -1 until RunEditor commits. It is set from a separate server session just before
        /// the commit.
        /// </summary>
        private int vehiclesBeforeCommit = -1;

        [SetUp]
        public void SetUp()
        {
            savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            dataHome = Path.Combine(Path.GetTempPath(), "gt-editor-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            // Runs after XDG_DATA_HOME points at the temp folder, so the database file is created
            // there.
            provider = DatabaseInitializer.InitializeDatabase("GuardTracker.db", false, true, null, dsp => null);
            // Collects exceptions thrown in UI event handlers so the test can assert on them. It
            // is unsubscribed first in TearDown.
            Application.ThreadException += OnThreadException;
        }

        [TearDown]
        public void TearDown()
        {
            Application.ThreadException -= OnThreadException;
            // The provider is disposed before the folder that holds the database file is deleted.
            provider.Dispose();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            Directory.Delete(dataHome, true);
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            uiErrors.Add(e.Exception);
        }

        private static CollectionEditorControl GetTab(Form editor, string tabName)
        {
            var page = ClientTestHelper.FindControl<XtraTabPage>(editor, tabName);
            // Selects the page before its collection control is returned for use.
            ClientTestHelper.FindControl<XtraTabControl>(editor, "xtraTabControl").SelectedTabPage = page;
            return page.Controls.OfType<CollectionEditorControl>().Single();
        }

        private static T Add<T>(CollectionEditorControl tab)
        {
            // Finds the Add button by its localized caption anywhere under the tab and returns the
            // element the click made current. The cast fails if the tab holds another type.
            AllControls(tab).OfType<SimpleButton>()
                .First(button => button.Text == GTLocalizer.GetString(GTStringId.Caption_Add)).PerformClick();
            return (T)tab.Current;
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            // Yields descendants only, depth-first. The parent itself is not included.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(AllControls(child)));
        }

        /// <summary>
        /// Opens the editor on a new client session, lets edit work in it and presses OK, answering its
        /// questions with Yes. An error message is collected in errors and the editor then left with
        /// Cancel. Returns what the launcher returned, the session committed when that was true (the
        /// vehicles the database held before that in vehiclesBeforeCommit).
        /// </summary>
        private bool RunEditor(Action<Form> edit, List<string> errors)
        {
            using (IElementSession session = ((IClientDataSessionProvider)provider).CreateClientSession())
            {
                DataEditorForm editor = null;
                bool result = ClientTestHelper.WhileAnswering(() => DataEditorLauncher.EditData(session, null, null, null), forms =>
                {
                    var messageBox = ClientTestHelper.FindMessageBox(forms);
                    if (messageBox != null)
                    {
                        var texts = ClientTestHelper.GetTexts(messageBox);
                        // A box counts as a question when any of its texts ends with "?". Anything
                        // else is treated as an error message.
                        var question = texts.Any(text => text.EndsWith("?"));
                        if (!question)
                        {
                            errors.AddRange(texts);
                            // After an error the editor is left with Cancel, posted so it runs
                            // from the editor's loop, and the launcher then returns false.
                            ClientTestHelper.Post(editor, () => ClientTestHelper.FindControl<SimpleButton>(editor, "simpleButtonCancel").PerformClick());
                        }
                        // Questions get Yes so OK can go ahead. Error boxes are only dismissed.
                        messageBox.DialogResult = question ? DialogResult.Yes : DialogResult.OK;
                        return false;
                    }
                    // Once the editor has been seen, answering ends as soon as it is no longer
                    // among the open forms.
                    if (editor != null)
                        return !forms.Contains(editor);
                    editor = forms.OfType<DataEditorForm>().SingleOrDefault();
                    if (editor == null)
                        return false;
                    // The edit runs once, on the first callback that finds the editor. OK is then
                    // posted so it is pressed from the editor's own loop.
                    edit(editor);
                    ClientTestHelper.Post(editor, () => ClientTestHelper.FindControl<SimpleButton>(editor, "simpleButtonOk").PerformClick());
                    return false;
                });
                if (result)
                {
                    // Counted through a separate server session before the commit, so the test can
                    // check whether OK alone stored anything.
                    using (IElementSession other = provider.CreateServerSession())
                        vehiclesBeforeCommit = other.GetElements<IVehicle>().Length;
                    // Waited on synchronously, so the server sessions opened afterwards see the
                    // committed data.
                    session.CommitChangesAsync().Wait();
                }
                return result;
            }
        }

        [Test]
        public void AddedAndLinkedElements_AreSavedOnOk_ThenRenamedAndDeletedOnTheNextOk()
        {
            var errors = new List<string>();
            Assert.That(RunEditor(editor =>
            {
                var group = Add<IGroup>(GetTab(editor, "xtraTabPageGroups"));
                group.Name = "North";
                var responsible = Add<IResponsible>(GetTab(editor, "xtraTabPageResponsibles"));
                responsible.Person.Surname = "Nowak";
                var vehicle = Add<IVehicle>(GetTab(editor, "xtraTabPageVehicles"));
                vehicle.Name = "Truck";
                // A fifteen-digit IMEI and a valid mobile number, so validation raises no error
                // box on OK.
                vehicle.Device.Imei = "356938035643809";
                vehicle.Device.MobileNumber = "+79001234567";
                vehicle.EditorGroups.Add(group);
                vehicle.EditorResponsibles.Add(responsible);
            }, errors), Is.True);
            Assert.That(errors, Is.Empty);
            Assert.That(vehiclesBeforeCommit, Is.EqualTo(0), "the editor's OK leaves the commit to the caller");

            using (IElementSession session = provider.CreateServerSession())
            {
                var vehicle = session.GetElements<IVehicle>().Single();
                Assert.That(vehicle.Name, Is.EqualTo("Truck"));
                Assert.That(vehicle.Device.Imei, Is.EqualTo("356938035643809"));
                Assert.That(vehicle.EditorGroups.Single().Name, Is.EqualTo("North"));
                Assert.That(vehicle.EditorResponsibles.Single().Person.Surname, Is.EqualTo("Nowak"));
            }

            Assert.That(RunEditor(editor =>
            {
                ((IVehicle)GetTab(editor, "xtraTabPageVehicles").Current).Name = "Lorry";
                GetTab(editor, "xtraTabPageGroups").Current.Delete();
            }, errors), Is.True);
            Assert.That(errors, Is.Empty);
            Assert.That(uiErrors, Is.Empty);

            using (IElementSession session = provider.CreateServerSession())
            {
                var vehicle = session.GetElements<IVehicle>().Single();
                Assert.That(vehicle.Name, Is.EqualTo("Lorry"));
                // Deleting the group must also remove the vehicle's link to it, while the
                // responsible remains.
                Assert.That(vehicle.EditorGroups, Is.Empty);
                Assert.That(session.GetElements<IGroup>(), Is.Empty);
                Assert.That(session.GetElements<IResponsible>().Length, Is.EqualTo(1));
            }
        }

        [Test]
        public void EmptyGroupName_ShowsItsErrorAndBlocksOk_CancelLeavesTheDatabaseUnchanged()
        {
            var errors = new List<string>();
            Assert.That(RunEditor(editor =>
            {
                // The group is left without a name, which must produce the invalid-group-name
                // error on OK.
                Add<IGroup>(GetTab(editor, "xtraTabPageGroups"));
                var sensor = Add<ISensor>(GetTab(editor, "xtraTabPageSensors"));
                sensor.Name = "RTD-10";
                sensor.Expression = "U / 2";
            }, errors), Is.False);

            Assert.That(errors, Does.Contain(GTLocalizer.GetString(GTStringId.Msg_InvalidGroupName)));
            using (IElementSession session = provider.CreateServerSession())
            {
                Assert.That(session.GetElements<IGroup>(), Is.Empty);
                // Cancel drops the whole session, so neither the nameless group nor the new sensor
                // is stored. 4 is the sensor count expected without the new one.
                Assert.That(session.GetElements<ISensor>().Length, Is.EqualTo(4));
            }
        }
    }
}
