/*
 * Finds a UnitData entry by the id of its unit, returning the first match or null. The IUnit
 * overload just passes unit.Id, so a null unit throws NullReferenceException before any search.
 */
using System.Collections.Generic;
using System.Linq;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.Extensions
{
    static class UnitDataExtensions
    {
        public static UnitData GetUnitDataByUnitId(this IList<UnitData> unitDataList, ObjectId unitId)
        {
            // A linear scan. Every entry's Unit must be non-null, or the comparison throws.
            return unitDataList.FirstOrDefault(unitData => unitData.Unit.Id == unitId);
        }

        public static UnitData GetUnitDataByUnit(this IList<UnitData> unitDataList, IUnit unit)
        {
            return unitDataList.GetUnitDataByUnitId(unit.Id);
        }
    }
}
