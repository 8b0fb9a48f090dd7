/*
 * Login counts as present only when neither username nor password is null or empty.
 */
namespace RalleLor.GuardTracker.Common.Relay
{
    public static class RelayHelper
    {
        public static bool IsLoginNotEmpty(string username, string password)
        {
            return !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password);
        }
    }
}
