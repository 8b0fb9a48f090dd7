/*
 * Compares notifications by their unit's Number, so notifications of the same unit compare as
 * equal.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

internal class NotificationsComparer : ComparerBase<INotification>
{
  protected override int Compare(INotification x, INotification y)
  {
    return x.Unit.Number.CompareTo(y.Unit.Number);
  }
}
