/*
 * Compares user logins and returns a user's display name.
 */
namespace RalleLor.GuardTracker.Common.Extensions {
  using System;

  using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

  public static class IUserExtensions {

    #region Methods
    /// <summary>
    /// A user with an empty login never matches, even when the given login is also empty. Otherwise
    /// the match ignores case under the current culture.
    /// </summary>
    public static bool AreLoginsEquals(this IUser user, string login) {
      return !string.IsNullOrEmpty(user.Login) &&
        string.Equals(user.Login, login, StringComparison.CurrentCultureIgnoreCase);
    }

    /// <summary>
    /// A null user gives an empty name, but a null Person is not guarded.
    /// </summary>
    public static string GetName(this IUser user) {
      return user == null ? string.Empty : user.Person.GetFullName();
    }
    #endregion
  }
}
