using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IPersonExtensions
    {
        /// <summary>
        /// Surname, first name and middle name; empty parts are left out.
        /// </summary>
        public static string GetFullName(this IPerson person)
        {
            return StringUtils.ConcatStrings(" ", person.Surname, person.FirstName, person.MiddleName);
        }

        public static string GetCaption(this IPerson person)
        {
            return person.GetFullName();
        }
    }
}
