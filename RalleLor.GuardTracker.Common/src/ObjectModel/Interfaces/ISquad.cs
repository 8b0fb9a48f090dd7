/*
 * Describes a squad: its contact details, address, chief and comments, plus its units, reachable
 * as an editable element list, an array or ids.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface ISquad : IElement, ICopyable
    {
        string Name { get; set; }
        string Phone { get; set; }
        string CallSign { get; set; }
        IAddress Address { get; set; }
        IPerson Chief { get; set; }
        string Comments { get; set; }

        IElementList<IUnit> EditorUnits { get; }
        IUnit[] Units { get; set; } // may be slow
        ObjectId[] UnitIds { get; set; }
    }
}
