/*
 * Configures ListToListEditorBase for ISquad items through four overrides: three text captions
 * fetched from GTLocalizer, and the IComparer returned by Comparer.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

/// <summary>
/// Assign-between-two-lists editor for squads, sorted by name.
/// </summary>
public class SquadsEditor : ListToListEditorBase<ISquad>
{
  /// <summary>
  /// Captions are looked up through GTLocalizer on each read rather than stored in fields.
  /// </summary>
  public override string FormCaption => GTLocalizer.GetString(GTStringId.Caption_AssignSquads);
  public override string LeftListCaption => GTLocalizer.GetString(GTStringId.Caption_NotAssignedSquads);
  public override string RightListCaption => GTLocalizer.GetString(GTStringId.Caption_AssignedSquads);

  protected override IComparer Comparer => new SquadsComparer();
}
