using System.Windows.Forms;

using RalleLor.GuardTracker.Common.Authentication;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Client.Authentication
{
    /// <summary>
    /// Logs a user on to the server: automatically at start (the server recognises the caller), else
    /// through the login dialog. A successful login becomes GTClient's logged-on user.
    /// </summary>
    public class LoginManager
    {
        /// <summary>
        /// With isAutoLogin the server is asked first and the dialog opens only when it declines.
        /// False when the dialog is cancelled.
        /// </summary>
        public bool Login(bool isAutoLogin)
        {
            if (isAutoLogin)
            {
                var info = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LoginService.AutoLogin());
                if (info != null && info.Result == LoginResult.Success)
                {
                    GTClient.Instance.SetLoggedOnUserId(info.UserId);
                    return true;
                }
            }

            using (var form = new LoginForm(this))
            {
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Checks the credentials with the server. Returns null when the user is logged on, else the
        /// message that says why not.
        /// </summary>
        internal string TryLogin(string username, string password)
        {
            if (string.IsNullOrEmpty(username))
                return GTLocalizer.GetString(GTStringId.Msg_LoginEmpty);
            if (string.IsNullOrEmpty(password))
                return GTLocalizer.GetString(GTStringId.Msg_PasswordEmpty);

            var credentials = new UserCredentials { Username = username, Password = password };
            var info = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LoginService.Login(credentials));
            switch (info.Result)
            {
                case LoginResult.Success:
                    GTClient.Instance.SetLoggedOnUserId(info.UserId);
                    return null;

                case LoginResult.InvalidPassword:
                    return GTLocalizer.GetString(GTStringId.Msg_LoginErrorInvalidPassword);

                default:
                    return GTLocalizer.GetString(GTStringId.Msg_LoginErrorInvalidLogin);
            }
        }
    }
}
