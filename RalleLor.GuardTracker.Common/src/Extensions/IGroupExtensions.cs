/*
 * Supplies a group's caption, which is its Name, and a name-sorted array copy of a group list.
 */
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IGroupExtensions
    {
        public static string GetCaption(this IGroup group)
        {
            return group.Name;
        }

        public static IGroup[] GetGroupsOrderedByNameAscending(this IList<IGroup> groups)
        {
            // OrderBy is stable and uses the culture-sensitive default string comparer, so equal
            // names keep their list order.
            return groups.OrderBy(group => group.Name).ToArray();
        }
    }
}
