/*
 * Runs the main window from login to shutdown and checks what the user sees along the way. The
 * config file is deleted first, so its presence afterwards shows that this run wrote it. A step
 * counter in the answering callback collects the demo message first. Once the form is visible, it
 * reads the caption and the visibility of the explorer, maps, pool and log panels. It then posts
 * Close and answers the exit question with Yes. The assertions run after Application.Run has
 * returned and Shutdown has run.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// The main window as the program opens it after the login (admin) on a new database without a
    /// licence: loaded in demo mode with its four panels, closed through its confirmation, the config
    /// written by the shutdown.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class MainFormTests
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
        public void MainForm_LoadsInDemoModeWithItsFourPanels_ClosesAfterConfirmation()
        {
            var configFile = AppHelper.GetUserConfigFullPath("config.xml");
            File.Delete(configFile);
            Assert.That(GTClient.Instance.LoginManager.TryLogin("admin", "admin"), Is.Null);
            GTClient.Instance.Start(client.DataSessionProvider);
            var form = GTClient.Instance.MainForm;

            var step = 0;
            string[] demoTexts = null;
            string[] quitTexts = null;
            bool[] panelsVisible = null;
            string caption = null;
            ClientTestHelper.WhileAnswering(() =>
            {
                Application.Run(form);
                return true;
            }, forms =>
            {
                var messageBox = ClientTestHelper.FindMessageBox(forms);
                switch (step)
                {
                    case 0:
                        // the demo-mode message of OnLoad
                        if (messageBox == null)
                            return false;
                        demoTexts = ClientTestHelper.GetTexts(messageBox);
                        messageBox.DialogResult = DialogResult.OK;
                        step = 1;
                        return false;
                    case 1:
                        // Waits until the demo message has closed and the form is shown before
                        // reading the caption and panels.
                        if (messageBox != null || !form.Visible)
                            return false;
                        caption = form.Text;
                        // The communications panel has no property on the form and is found by its
                        // control name, pool.
                        panelsVisible = new Control[] { form.Explorer, form.Maps, ClientTestHelper.FindControl<Control>(form, "pool"), form.Log }
                            .Select(panel => panel.Visible)
                            .ToArray();
                        step = 2;
                        // Close is posted so it runs from the form's loop; the exit question it
                        // raises is handled by the next step.
                        ClientTestHelper.Post(form, () => form.Close());
                        return false;
                    default:
                        // the exit question
                        if (messageBox == null)
                            return false;
                        quitTexts = ClientTestHelper.GetTexts(messageBox);
                        messageBox.DialogResult = DialogResult.Yes;
                        return true;
                }
            });

            // Shutdown is what writes config.xml, so it must run before the file check.
            GTClient.Instance.Shutdown();

            Assert.That(demoTexts.Any(text => text.Contains(GTLocalizer.GetString(GTStringId.Caption_RunningInDemoMode))), Is.True, "demo-mode message");
            Assert.That(caption, Does.StartWith(AppHelper.AppInfo).And.Contain(GTLocalizer.GetString(GTStringId.Caption_DemoMode)));
            Assert.That(panelsVisible, Is.EqualTo(new[] { true, true, true, true }), "explorer, maps, communications, log");
            Assert.That(quitTexts, Does.Contain(GTLocalizer.GetString(GTStringId.Msg_QuitProgramQuestion)));
            // Answering the exit question with Yes lets the form close, after which it must be
            // disposed.
            Assert.That(form.IsDisposed, Is.True, "main window disposed");
            Assert.That(File.Exists(configFile), Is.True, "config.xml written");
        }
    }
}
