/*
 * A unit kind that adds an Address to IUnit; IElementVisitor has its own overload for it.
 */
using RalleLor.GuardTracker.Common.DataEditor;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IBuilding : IUnit, IElement, ICopyable
    {
        IAddress Address { get; set; }
    }
}
