/*
 * A person responsible for units, with touch key details and comments. Units are linked both as
 * objects and as ids, and INotification lists responsibles back, which forms a many-to-many link.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IResponsible : IElement, ICopyable
    {
        IPerson Person { get; set; }
        
        string TouchKeyCode { get; set; }
        string TouchKeyName { get; set; }
        
        string Comments  { get; set; }

        IUnit[] Units { get; set; }
        ObjectId[] UnitIds { get; set; }
        IElementList<INotification> Notifications { get; }
    }
}
