using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IUnit : IElement, ICopyable
    {
        /// <summary>
        /// Must not be negative.
        /// </summary>
        int Number { get; set; } // >= 0
        string Name { get; set; }
        IDevice Device { get; set; } // may be slow
        string Comments { get; set; }

        /// <summary>
        /// Set this before adding states or events through EditHelper, and expect ArgumentException
        /// on a rejected value.
        /// </summary>
        UnitType UnitType { get; set; } // may throw ArgumentException, must be setted before EditHelper.AddState() or EditHelper.AddEvent() calls

        /// <summary>
        /// Each relation has an editor list plus a settable array; the arrays may be slow, so read
        /// them sparingly.
        /// </summary>
        IElementList<ISquad> EditorSquads { get; }
        ISquad[] Squads { get; set; } // may be slow
        IElementList<IGroup> EditorGroups { get; }
        IGroup[] Groups { get; set; } // may be slow
        IElementList<IResponsible> EditorResponsibles { get; }
        IResponsible[] Responsibles { get; set; } // may be slow
        IElementList<INotification> Notifications { get; }
        IModem[] Modems { get; set; } // may be slow

        bool Blocked { get; set; }
    }
}
