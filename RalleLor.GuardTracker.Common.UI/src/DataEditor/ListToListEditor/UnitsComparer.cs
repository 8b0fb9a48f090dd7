/*
 * Compares units by Number alone; units with equal numbers compare as equal.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor
{
  internal class UnitsComparer : ComparerBase<IUnit>
  {
    protected override int Compare(IUnit x, IUnit y)
    {
      return x.Number.CompareTo(y.Number);
    }
  }
}
