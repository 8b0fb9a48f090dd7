/*
 * Caption and ordering helpers for units.
 */
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IUnitExtension
    {
        /// <summary>
        /// Number and name, e.g. "12. Warehouse".
        /// </summary>
        public static string GetCaption(this IUnit unit)
        {
            return StringUtils.ConcatStrings(". ", unit.Number.ToString(), unit.Name);
        }

        public static IUnit[] GetUnitsOrderedByNumberAscending(this IList<IUnit> units)
        {
            // OrderBy is stable, so units with equal numbers keep their list order; the result is
            // a new array and the list is untouched.
            return units.OrderBy(unit => unit.Number).ToArray();
        }
    }
}
