/*
 * Login outcomes; UserNotFound shares InvalidLogin's value, so the two compare equal.
 */
namespace RalleLor.GuardTracker.Common.Authentication
{
    public enum LoginResult
    {
        Success,
        InvalidLogin,
        InvalidPassword,
        UserNotFound = InvalidLogin
    }
}
