/*
 * Factory contract that builds a unit data object of type T from an IUnit.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Client.ObjectModel
{
    public interface IUnitDataFactory<T> where T : IUnitData
    {
        T CreateUnitData(IUnit unit);
    }
}
