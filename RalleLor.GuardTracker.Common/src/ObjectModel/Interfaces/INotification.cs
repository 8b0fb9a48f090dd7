/*
 * Notification settings for one unit and its responsibles. UnitNumber, UnitName, UnitAddress and
 * ResponsibleInfo are bool switches rather than values, and so are the four event-category flags.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface INotification : IElement, ICopyable
    {
        IUnit Unit { get; set; }

        IElementList<IResponsible> Responsibles { get; }
        bool Enabled { get; set; }

        bool UnitNumber { get; set; }
        bool UnitName { get; set; }
        bool UnitAddress { get; set; }
        bool ResponsibleInfo { get; set; }

        bool ArmDisarmEvents { get; set; }
        bool InputAlarmsAndAlarmCalls { get; set; }
        bool PowerAlarms { get; set; }
        bool CaseOpenAlarms { get; set; }
    }
}
