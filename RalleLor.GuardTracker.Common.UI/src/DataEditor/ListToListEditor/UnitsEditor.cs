/*
 * Follows the same pattern as the other list-to-list editors, here for IUnit items, but declares
 * its namespace with a block instead of a file-scoped declaration.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor
{
  /// <summary>
  /// Assign-between-two-lists editor for units, sorted by number.
  /// </summary>
  public class UnitsEditor : ListToListEditorBase<IUnit>
  {
    public override string FormCaption => GTLocalizer.GetString(GTStringId.Caption_AssignUnits);
    public override string LeftListCaption => GTLocalizer.GetString(GTStringId.Caption_NotAssignedUnits);
    public override string RightListCaption => GTLocalizer.GetString(GTStringId.Caption_AssignedUnits);
    
    /// <summary>
    /// Because this is an expression body, each access returns a new UnitsComparer.
    /// </summary>
    protected override IComparer Comparer => new UnitsComparer();
  }
}
