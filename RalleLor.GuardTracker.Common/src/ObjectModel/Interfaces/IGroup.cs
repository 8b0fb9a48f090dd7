/*
 * A named group of units, exposed as an object array, an id array and an editor list.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IGroup : IElement, ICopyable
    {
        string Name  { get; set; }
        string Comments { get; set; }
        IElementList<IUnit> EditorUnits { get; }
        IUnit[] Units { get; set; }
        ObjectId[] UnitIds { get; set; }
    }
}
