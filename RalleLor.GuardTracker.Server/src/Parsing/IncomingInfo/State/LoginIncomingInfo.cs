/*
 * Immutable username and password pair, held by RealIncomingInfo.RelayLoginInfo and stored exactly
 * as passed with no null or empty checks.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    class LoginIncomingInfo
    {
        private readonly string username;
        private readonly string password;

        public LoginIncomingInfo(string username, string password)
        {
            this.username = username;
            this.password = password;
        }

        public string Username
        {
            get { return username; }
        }

        public string Password
        {
            get { return password; }
        }
    }
}
