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
    public override string FormCaption => GTLocalizer.GetString(GTStringId.UnitsEditorFormCaption);
    public override string LeftListCaption => GTLocalizer.GetString(GTStringId.UnitsEditorLeftListCaption);
    public override string RightListCaption => GTLocalizer.GetString(GTStringId.UnitsEditorRightListCaption);
    
    protected override IComparer Comparer => new UnitsComparer();
  }
}
