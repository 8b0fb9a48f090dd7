/*
 * Compares squads by Name using culture-sensitive string.Compare; a null name sorts first.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

internal class SquadsComparer : ComparerBase<ISquad>
{
  protected override int Compare(ISquad x, ISquad y)
  {
    return string.Compare(x.Name, y.Name);
  }
}
