/*
 * Defines one shared constant, the login string "admin", named as the default administrator login.
 */
namespace RalleLor.GuardTracker.Common.Authentication
{
    public static class AuthenticationHelper
    {
        public const string DefaultAdminLogin = "admin";
    }
}
