/*
 * Exercises LoginManager against the in-process server. TryLogin must return null for a good login
 * and a localized message for each kind of bad one. The login dialog is driven through
 * WhileAnswering: the answering callbacks inspect the open forms on each call, fill the dialog's
 * text boxes by name, and post button clicks. The wrong-password case walks a step counter through
 * the dialog, the refusal message and Cancel. It also checks that the login dialog was still open
 * when the message appeared.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Authentication;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// LoginManager against the running in-process server on a new database (user admin/admin, no
    /// automatic login): the credentials check and the login dialog (accepted, refused, cancelled).
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class LoginManagerTests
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

        private static void FillAndPress(LoginForm form, string login, string password, string button)
        {
            // Both fields are found by control name, so renaming them in the form breaks these
            // tests.
            ClientTestHelper.FindControl<TextBox>(form, "textBoxLogin").Text = login;
            ClientTestHelper.FindControl<TextBox>(form, "textBoxPassword").Text = password;
            var target = ClientTestHelper.FindControl<Button>(form, button);
            // The click is queued on the form's message loop rather than run inside the answering
            // callback.
            ClientTestHelper.Post(form, () => target.PerformClick());
        }

        [Test]
        public void TryLogin_AdminAdmin_LogsOn_WrongOrEmptyRefusedWithTheirMessages()
        {
            var manager = GTClient.Instance.LoginManager;

            // Each refusal carries its own message: an empty password, an empty login, a wrong
            // password for a known login, and an unknown login.
            Assert.That(manager.TryLogin("admin", ""), Is.EqualTo(GTLocalizer.GetString(GTStringId.Msg_PasswordEmpty)));
            Assert.That(manager.TryLogin("", "admin"), Is.EqualTo(GTLocalizer.GetString(GTStringId.Msg_LoginEmpty)));
            Assert.That(manager.TryLogin("admin", "wrong"), Is.EqualTo(GTLocalizer.GetString(GTStringId.Msg_LoginErrorInvalidPassword)));
            Assert.That(manager.TryLogin("nobody", "admin"), Is.EqualTo(GTLocalizer.GetString(GTStringId.Msg_LoginErrorInvalidLogin)));

            // Null means success, after which LoggedOnUser is the admin with admin rights.
            Assert.That(manager.TryLogin("admin", "admin"), Is.Null);
            Assert.That(GTClient.Instance.LoggedOnUser.Login, Is.EqualTo("admin"));
            Assert.That(GTClient.Instance.LoggedOnUser.AdminRights, Is.True);
        }

        [Test]
        public void Login_AtStart_NoAutoLogin_DialogAcceptsAdminAdmin()
        {
            // The callback does nothing until the LoginForm is open, then fills in admin/admin,
            // posts OK and returns true; Login(true) must then report success.
            var result = ClientTestHelper.WhileAnswering(() => GTClient.Instance.LoginManager.Login(true), forms =>
            {
                var form = forms.OfType<LoginForm>().SingleOrDefault();
                if (form == null)
                    return false;
                FillAndPress(form, "admin", "admin", "buttonOk");
                return true;
            });

            Assert.That(result, Is.True);
            Assert.That(GTClient.Instance.LoggedOnUser.Login, Is.EqualTo("admin"));
        }

        [Test]
        public void Login_WrongPassword_RefusedWithMessage_ThenCancel_ReturnsFalse()
        {
            var step = 0;
            string shownMessageOwner = null;
            string[] shownTexts = null;
            var result = ClientTestHelper.WhileAnswering(() => GTClient.Instance.LoginManager.Login(false), forms =>
            {
                // Both lookups run on every call, because which of the two is open decides whether
                // the current step can proceed.
                var form = forms.OfType<LoginForm>().SingleOrDefault();
                var messageBox = ClientTestHelper.FindMessageBox(forms);
                switch (step)
                {
                    case 0:
                        if (form == null)
                            return false;
                        // The step is advanced before the click is posted, so the next call waits
                        // for the refusal message rather than filling the form again.
                        step = 1;
                        FillAndPress(form, "admin", "wrong", "buttonOk");
                        return false;
                    case 1:
                        if (messageBox == null)
                            return false;
                        // The login dialog's Name is recorded only if the dialog is still among
                        // the open forms while the message is up.
                        shownMessageOwner = form == null ? null : form.Name;
                        shownTexts = ClientTestHelper.GetTexts(messageBox);
                        step = 2;
                        messageBox.DialogResult = DialogResult.OK;
                        return false;
                    default:
                        // Cancel is pressed only after the message box has closed and the dialog
                        // is back; cancelling makes Login return false.
                        if (messageBox != null || form == null)
                            return false;
                        var cancel = ClientTestHelper.FindControl<Button>(form, "buttonCancel");
                        ClientTestHelper.Post(form, () => cancel.PerformClick());
                        return true;
                }
            });

            Assert.That(step, Is.EqualTo(2), "the refusal was shown in a message box");
            Assert.That(shownTexts, Does.Contain(GTLocalizer.GetString(GTStringId.Msg_LoginErrorInvalidPassword)));
            Assert.That(shownMessageOwner, Is.Not.Null, "the login dialog stayed open behind the message");
            Assert.That(result, Is.False);
        }
    }
}
