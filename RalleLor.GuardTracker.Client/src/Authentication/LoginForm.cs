/*
 * Builds the login dialog entirely in code and hands the entered credentials to the LoginManager
 * it was given. That manager both checks them with the server and records the logged-on user, so
 * the form keeps no login state of its own. The only way the dialog closes with OK is through
 * OnOkClick. Cancel closes it without any server call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Resources;

namespace RalleLor.GuardTracker.Client.Authentication
{
    /// <summary>
    /// The login dialog: login and password, OK and Cancel. OK closes it only once the server has
    /// accepted the credentials; a refusal is shown and the dialog stays open.
    /// </summary>
    internal class LoginForm : XtraForm
    {
        /// <summary>
        /// Supplied by the caller. Its TryLogin returns null on success, after setting the
        /// logged-on user, and otherwise returns a message to show.
        /// </summary>
        private readonly LoginManager loginManager;

        private readonly Label labelLogin;
        private readonly Label labelPassword;
        private readonly TextBox textBoxLogin;
        private readonly TextBox textBoxPassword;
        private readonly Button buttonOk;
        private readonly Button buttonCancel;

        public LoginForm(LoginManager loginManager)
        {
            this.loginManager = loginManager;

            // This caption comes from the property-names resource via LocalizationHelper, while
            // the other captions come from GTLocalizer.
            labelLogin = new Label
            {
                Name = "labelLogin",
                Text = LocalizationHelper.GetResourceString(typeof(DummyResFinder), LocalizationHelper.PropertyNamesFileName, "User.Name"),
                Location = new Point(12, 15),
                Size = new Size(90, 20)
            };
            textBoxLogin = new TextBox
            {
                Name = "textBoxLogin",
                Location = new Point(108, 12),
                Size = new Size(180, 20)
            };
            labelPassword = new Label
            {
                Name = "labelPassword",
                Text = GTLocalizer.GetString(GTStringId.Caption_Password),
                Location = new Point(12, 45),
                Size = new Size(90, 20)
            };
            textBoxPassword = new TextBox
            {
                Name = "textBoxPassword",
                UseSystemPasswordChar = true,
                Location = new Point(108, 42),
                Size = new Size(180, 20)
            };
            // buttonOk has no DialogResult, so pressing it does not close the form by itself.
            // OnOkClick decides, and a refused login keeps the dialog open.
            buttonOk = new Button
            {
                Name = "buttonOk",
                Text = GTLocalizer.GetString(GTStringId.Caption_OK),
                Location = new Point(132, 78),
                Size = new Size(75, 25)
            };
            // Cancel sets DialogResult directly, so it closes the modal dialog without calling the
            // server, and LoginManager.Login then returns false.
            buttonCancel = new Button
            {
                Name = "buttonCancel",
                Text = GTLocalizer.GetString(GTStringId.Caption_Cancel),
                DialogResult = DialogResult.Cancel,
                Location = new Point(213, 78),
                Size = new Size(75, 25)
            };
            buttonOk.Click += OnOkClick;

            // Layout is suspended while the controls are added and the form is sized. It is
            // resumed without forcing an immediate layout pass.
            SuspendLayout();
            Controls.AddRange(new Control[] { labelLogin, textBoxLogin, labelPassword, textBoxPassword, buttonOk, buttonCancel });
            // Enter in either text box presses OK, and Escape presses Cancel.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(300, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = true;
            StartPosition = FormStartPosition.CenterScreen;
            Text = AppHelper.AppInfo;
            Icon = Icons.Keys;
            ResumeLayout(false);
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            var error = loginManager.TryLogin(textBoxLogin.Text, textBoxPassword.Text);
            if (error == null)
            {
                // Setting DialogResult on a modal form closes it, so ShowDialog in
                // LoginManager.Login returns OK.
                DialogResult = DialogResult.OK;
                return;
            }

            // Shown for any refusal, including an empty login or password caught before the server
            // is asked. The password text is then selected and focused so the user can retype it
            // at once.
            MsgHelper.Error(this, error);
            textBoxPassword.SelectAll();
            textBoxPassword.Focus();
        }
    }
}
