/*
 * A modal dialog that takes a new password in two masked boxes and lets OK close it only when both
 * hold the same non-empty text. The OK and Cancel buttons carry DialogResult values, so Enter or
 * Escape closes the form, and OnClosing checks the entries before an OK close goes through. The
 * caller reads Password after OK; it is computed from the first box on every read.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.Password
{
    /// <summary>
    /// Asks for a new password twice; Password gives its stored (hashed) form.
    /// </summary>
    public class PasswordForm : XtraForm
    {
        /// <summary>
        /// Both boxes mask their input; the confirmation box is only compared in OnClosing and
        /// never feeds Password.
        /// </summary>
        private readonly TextBox passwordBox = new TextBox { UseSystemPasswordChar = true, Width = 220 };
        private readonly TextBox confirmationBox = new TextBox { UseSystemPasswordChar = true, Width = 220 };

        public PasswordForm()
        {
            Text = GTLocalizer.GetString(GTStringId.Caption_Password);
            var okButton = new SimpleButton { Text = GTLocalizer.GetString(GTStringId.Caption_OK), DialogResult = DialogResult.OK };
            var cancelButton = new SimpleButton { Text = GTLocalizer.GetString(GTStringId.Caption_Cancel), DialogResult = DialogResult.Cancel };
            // With two columns the controls fill row by row: each caption sits left of its box,
            // and OK sits left of Cancel on the last row.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = GTLocalizer.GetString(GTStringId.Caption_Password), AutoSize = true });
            layout.Controls.Add(passwordBox);
            layout.Controls.Add(new Label { Text = GTLocalizer.GetString(GTStringId.Caption_PasswordConfirmation), AutoSize = true });
            layout.Controls.Add(confirmationBox);
            layout.Controls.Add(okButton);
            layout.Controls.Add(cancelButton);
            Controls.Add(layout);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 120);
        }

        public string Password => CryptoUtils.EncryptPassword(passwordBox.Text);

        /// <summary>
        /// OK is refused while the password is empty or the two entries differ.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK close is checked; any other result closes without these tests.
            if (DialogResult == DialogResult.OK)
            {
                string error = null;
                if (string.IsNullOrEmpty(passwordBox.Text))
                    error = GTLocalizer.GetString(GTStringId.Msg_PasswordEmpty);
                else if (passwordBox.Text != confirmationBox.Text)
                    error = GTLocalizer.GetString(GTStringId.Msg_PasswordsDontMatch);
                if (error != null)
                {
                    MsgHelper.Error(this, error);
                    // Cancelling the close keeps the dialog open with the entries as typed, so the
                    // user can correct them.
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }
    }
}
