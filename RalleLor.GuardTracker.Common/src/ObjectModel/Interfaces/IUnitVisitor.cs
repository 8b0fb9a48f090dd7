/*
 * Visitor contract with one overload per unit kind; the compiler picks the building or vehicle
 * overload from the argument's static type.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IUnitVisitor
    {
        void Visit(IBuilding unit);
        void Visit(IVehicle unit);
    }
}
