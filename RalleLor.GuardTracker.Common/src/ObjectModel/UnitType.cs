/*
 * Building = 0 and Vehicle = 1. Car and Patrol are aliases of Vehicle, and OnBoard is an alias of
 * Building.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
    public enum UnitType
    {
        Building,
        Vehicle,
        Car = Vehicle,
        OnBoard = Building,
        Patrol = Vehicle,
    }
}
