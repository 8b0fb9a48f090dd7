/*
 * Describes a user account with a login, password, admin and auto-login flags, a linked person and
 * comments.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IUser : IElement, ICopyable
    {
        string Login { get; set; }
        string Password { get; set; }
        bool AdminRights { get; set; }
        bool AutoLogin { get; set; }

        IPerson Person { get; set; } // may be slow
        string Comments { get; set; }
    }
}
