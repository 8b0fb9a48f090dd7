/*
 * Drives the data editor from the running main window through a step counter in the answering
 * callback. The steps are the demo message, the editor opened by a posted ShowDataEditor, a
 * vehicle added on the Vehicles tab and saved with OK, the save question, and the wait for the
 * splash to appear and close. After the exit question ends Application.Run, the test checks the
 * explorer, the object manager and a fresh session for the new vehicle and for the
 * data-model-updated record.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Common.DataEditor;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// Tools › Data editor of the main window: a unit added in the editor and saved with OK is
    /// committed behind the splash between the server's Begin/EndUpdateDataModel, and the hot start
    /// puts it into the explorer.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class MainFormDataEditorTests
    {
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

        [Test]
        public void DataEditorOk_SavesBehindTheSplash_AndTheHotStartShowsTheUnitInTheExplorer()
        {
            Assert.That(GTClient.Instance.LoginManager.TryLogin("admin", "admin"), Is.Null);
            GTClient.Instance.Start(client.DataSessionProvider);
            var form = GTClient.Instance.MainForm;

            var step = 0;
            var splashSeen = false;
            IUnit explorerUnit = null;
            ClientTestHelper.WhileAnswering(() =>
            {
                Application.Run(form);
                return true;
            }, forms =>
            {
                var messageBox = ClientTestHelper.FindMessageBox(forms);
                var editor = forms.OfType<DataEditorForm>().SingleOrDefault();
                // Accumulated over calls, since the splash may appear and close between two of
                // them; step 4 needs it to have been seen at least once.
                splashSeen |= forms.OfType<SplashForm>().Any();
                switch (step)
                {
                    case 0:
                        // the demo-mode message of OnLoad
                        if (messageBox == null)
                            return false;
                        messageBox.DialogResult = DialogResult.OK;
                        step = 1;
                        return false;
                    case 1:
                        if (messageBox != null || !form.Visible)
                            return false;
                        step = 2;
                        // The call is posted so the editor is opened from the main form's loop,
                        // not inside this callback.
                        ClientTestHelper.Post(form, () => form.ShowDataEditor(null, false));
                        return false;
                    case 2:
                        if (editor == null)
                            return false;
                        var page = ClientTestHelper.FindControl<XtraTabPage>(editor, "xtraTabPageVehicles");
                        var tab = page.Controls.OfType<CollectionEditorControl>().Single();
                        // The Add button is found by its localized caption anywhere under the tab;
                        // adding makes the new vehicle the tab's Current element, which is then
                        // filled in.
                        FindButton(tab, GTLocalizer.GetString(GTStringId.Caption_Add)).PerformClick();
                        var vehicle = (IVehicle)tab.Current;
                        vehicle.Name = "Truck";
                        vehicle.Device.Imei = "356938035643809";
                        vehicle.Device.MobileNumber = "+79001234567";
                        step = 3;
                        // The step is set before OK is posted, so the next call looks for the save
                        // question.
                        ClientTestHelper.Post(editor, () => ClientTestHelper.FindControl<SimpleButton>(editor, "simpleButtonOk").PerformClick());
                        return false;
                    case 3:
                        // "Save the changes?"
                        if (messageBox == null)
                            return false;
                        messageBox.DialogResult = DialogResult.Yes;
                        step = 4;
                        return false;
                    case 4:
                        // Waits until the editor is gone and the splash has been shown and closed
                        // again, so the hot start has finished before the explorer is read.
                        if (editor != null || !splashSeen || forms.OfType<SplashForm>().Any())
                            return false;
                        // The explorer's selected unit is taken while the form is still open; the
                        // test later checks it is the new vehicle.
                        explorerUnit = form.Explorer.SelectedUnit;
                        step = 5;
                        ClientTestHelper.Post(form, () => form.Close());
                        return false;
                    default:
                        // the exit question
                        if (messageBox == null)
                            return false;
                        messageBox.DialogResult = DialogResult.Yes;
                        return true;
                }
            });
            GTClient.Instance.Shutdown();

            Assert.That(explorerUnit?.Name, Is.EqualTo("Truck"));
            // The object manager must hold Truck and nothing else, so no other unit may exist in
            // the database.
            Assert.That(GTClient.Instance.ObjectManager.Units.Select(unit => unit.Name), Is.EqualTo(new[] { "Truck" }));
            using (IElementSession session = client.DataSessionProvider.CreateClientSession())
            {
                // A new session reads what was committed, including the device values set in the
                // editor.
                Assert.That(session.GetElements<IVehicle>().Single().Device.Imei, Is.EqualTo("356938035643809"));
                Assert.That(session.GetElements<IRecord>().Select(record => record.Message),
                    Does.Contain(GTLocalizer.GetString(GTStringId.Caption_DataModelUpdated)));
            }
        }

        /// <summary>
        /// Depth-first search under parent. A matching SimpleButton child wins; otherwise that
        /// child's subtree is searched before the next sibling. Null comes back when nothing under
        /// parent matches.
        /// </summary>
        private static SimpleButton FindButton(Control parent, string text)
        {
            return parent.Controls.Cast<Control>()
                .Select(child => child as SimpleButton != null && child.Text == text ? (SimpleButton)child : FindButton(child, text))
                .FirstOrDefault(button => button != null);
        }
    }
}
