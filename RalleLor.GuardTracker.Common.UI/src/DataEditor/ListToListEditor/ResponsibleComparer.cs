/*
 * Compares responsibles by GetCaption text using culture-sensitive, case-sensitive string.Compare;
 * a null caption sorts before any other.
 */
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

internal class ResponsibleComparer : ComparerBase<IResponsible>
{
  protected override int Compare(IResponsible x, IResponsible y)
  {
    return string.Compare(x.GetCaption(), y.GetCaption());
  }
}
