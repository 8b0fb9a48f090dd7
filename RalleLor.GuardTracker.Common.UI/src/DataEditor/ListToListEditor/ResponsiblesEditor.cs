/*
 * Binds the two-list assignment editor to IResponsible items. It supplies a localized form
 * caption, captions for the left (not assigned) and right (assigned) lists, and a comparer.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

/// <summary>
/// Assign-between-two-lists editor for responsible persons, sorted by caption.
/// </summary>
public class ResponsiblesEditor : ListToListEditorBase<IResponsible>
{
  public override string FormCaption => GTLocalizer.GetString(GTStringId.Caption_AssignResponsibles);
  public override string LeftListCaption => GTLocalizer.GetString(GTStringId.Caption_NotAssignedResponsibles);
  public override string RightListCaption => GTLocalizer.GetString(GTStringId.Caption_AssignedResponsibles);
  
  /// <summary>
  /// A fresh ResponsibleComparer is built on every access rather than cached.
  /// </summary>
  protected override IComparer Comparer => new ResponsibleComparer();
}
